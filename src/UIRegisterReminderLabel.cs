/*
 * Exposes the registration form's six reminder labels through a static Instance and read-only
 * properties. Instance is set in Awake, while the labels are found by name among the object's
 * direct children in Start. A caller that runs before Start therefore sees Instance set but every
 * property null.
 */
using UnityEngine;

public class UIRegisterReminderLabel : MonoBehaviour {
	public static UIRegisterReminderLabel Instance;
    private Transform mAccountLabel = null;
    private Transform mPasswordLabel = null;
    private Transform mPasswordCheckLabel = null;
    private Transform mInputemailLabel = null;
    private Transform mCodeLabel = null;
    private Transform mProtocolLabel = null;
    void Awake() 
	{
		Instance = this;
	}

	void Start()
	{
        // A missing or renamed child leaves its field null here rather than raising an error.
        mAccountLabel = gameObject.transform.FindChild("AccountLabel");
        mPasswordLabel = gameObject.transform.FindChild("PasswordLabel");
        mPasswordCheckLabel = gameObject.transform.FindChild("PasswordCheckLabel");
        mInputemailLabel = gameObject.transform.FindChild("InputemailLabel");
        mCodeLabel = gameObject.transform.FindChild("CodeLabel");
        mProtocolLabel = gameObject.transform.FindChild("ProtocolLabel");
    }

    public Transform AccountLabel
    {
        get { return mAccountLabel; }
    }

    public Transform PasswordLabel
    {
        get { return mPasswordLabel; }
    }   
    
    public Transform PasswordCheckLabel
    {
        get { return mPasswordCheckLabel; }
    }   
    
    public Transform InputemailLabel
    {
        get { return mInputemailLabel; }
    }
    
    public Transform CodeLabel
    {
        get { return mCodeLabel; }
    }   
      
    public Transform ProtocolLabel
    {
        get { return mProtocolLabel; }
    }
}
