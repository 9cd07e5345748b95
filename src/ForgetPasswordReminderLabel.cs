/*
 * Exposes the four reminder labels of the forgot-password panel to ForgerPassword through the
 * static Instance. Awake sets Instance, and Start finds the children AccountLabel, CodeLabel,
 * PasswordLabel and PasswordCheckLabel by name, so the properties are null until this Start has
 * run.
 */
using UnityEngine;

public class ForgetPasswordReminderLabel : MonoBehaviour
{
	public static  ForgetPasswordReminderLabel Instance;

	private Transform mAccountLabel;
	private Transform mCodeLabel;
	private Transform mPasswordLabel;
	private Transform mPasswordCheckLabel;

    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
		mAccountLabel = gameObject.transform.FindChild ("AccountLabel");
		mCodeLabel = gameObject.transform.FindChild ("CodeLabel");
		mPasswordLabel = gameObject.transform.FindChild ("PasswordLabel");
		mPasswordCheckLabel = gameObject.transform.FindChild ("PasswordCheckLabel");

    }

    public Transform AccountLabel
    {
        get { return mAccountLabel; }
    }
    public Transform CodeLabel
    {
        get { return mCodeLabel; }
    }
    public Transform PasswordLabel
    {
        get { return mPasswordLabel; }
    }

    public Transform PasswordCheckLabel
    {
        get { return mPasswordCheckLabel; }
    }
}
