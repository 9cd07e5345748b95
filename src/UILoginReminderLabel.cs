/*
 * Holds the login form's account and password reminder labels as a singleton. Instance is set in
 * Awake, but the labels are found in Start, so both are null until then.
 */
using UnityEngine;

public class UILoginReminderLabel : MonoBehaviour
{
    public static UILoginReminderLabel Instance;
    public Transform mAccountLabel = null;
    public Transform mPasswordLabel = null;
	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		mAccountLabel = gameObject.transform.FindChild("AccountLabel");
		mPasswordLabel = gameObject.transform.FindChild("PasswordLabel");
	}

    public Transform AccountLabel
    {
        get { return mAccountLabel; }
    }

    public Transform PasswordLabel
	{
		get { return mPasswordLabel; }
	}
}
