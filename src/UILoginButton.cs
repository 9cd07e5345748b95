/*
 * Controls the login form. A click checks the account and password fields locally and writes a
 * reminder under each field. Only when both fields pass does it send the credentials to the server
 * through the socket client. Awake finds the field transforms by name among the parent's children
 * and sets the static Instance. OnEnable fills the inputs from the last saved account.
 * ReLoginSuccess saves the entered credentials to the login archive, and the two warning methods
 * show the account-not-found or wrong-password reminders.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class UILoginButton : MonoBehaviour
{
	public static UILoginButton Instance = null;
	public enum LabelType
	{
		NONE,
		ACCOUNT_STR,
		ACCOUNT_STR1,
        ACCOUNT_STR2,
		PASSWORD_STR,
        PASSWORD_STR1,
        PASSWORD_STR2,
	}

    Transform Account = null;
    Transform Password = null;
    Transform ReminderLable = null;

    void Awake()
    {
        // The button must be a sibling of objects named Account, Password and ReminderLable, since
        // lookups search only the parent's direct children.
        Account = gameObject.transform.parent.transform.FindChild("Account");

        Password = gameObject.transform.parent.transform.FindChild("Password");

        ReminderLable = gameObject.transform.parent.transform.FindChild("ReminderLable");

		Instance = this;
    }
	void OnEnable()
	{
		// Account is looked up again here, but Password is not, so Password relies on the Awake
		// lookup, which Unity runs before the first OnEnable.
		Account = gameObject.transform.parent.transform.FindChild("Account");
		//初始化界面 读取数据
		CreateLogInArchive.Instance.LoadFile();

        // The archive is reloaded on every enable. With an empty account list the inputs keep
        // their current text; otherwise both fields take the account and password of the entry
        // GetLast returns.
        if (CreateLogInArchive.Instance.accountList.Count != 0)
        {
            this.Account.GetComponent<UIInput>().value = CreateLogInArchive.Instance.accountList.GetLast<UIAccount>().account;
            this.Password.GetComponent<UIInput>().value = CreateLogInArchive.Instance.accountList.GetLast<UIAccount>().password;
        }
	}

    void OnClick()
    {
        // The network request is sent only when LocalCheck finds no errors.
        if (LocalCheck())
        {
            NetCheck();
        }
    }

    /// <summary>
    /// Both fields are always checked, even after the account fails, so one click sets both
    /// reminders. index counts the failures, and the result is true only when it is zero.
    /// </summary>
    bool LocalCheck()
    {
        int index = 0;
        // An empty value gets the please-enter message. Otherwise the value must be 6 to 13
        // characters, each a digit or an ASCII letter. For example, "abc12" (5 characters) or
        // "abc_123" get the format message, while "abc123" clears the label.
        if (Account.GetComponent<UIInput>().value.Length == 0)
        {
            SetLabelContent(UILoginReminderLabel.Instance.AccountLabel, LabelType.ACCOUNT_STR);
			index++;
        }
        else if (!Regex.IsMatch(Account.GetComponent<UIInput>().value, @"^[\dA-Za-z]{6,13}$"))
		{
			SetLabelContent(UILoginReminderLabel.Instance.AccountLabel, LabelType.ACCOUNT_STR1);
			index++;
		}
        else
        {
			SetLabelContent(UILoginReminderLabel.Instance.AccountLabel, LabelType.NONE);
        }

        //密码
        if (Password.GetComponent<UIInput>().value.Length == 0)
        {
			// The password goes through the same two checks with the same 6 to 13 character rule.
			SetLabelContent(UILoginReminderLabel.Instance.PasswordLabel, LabelType.PASSWORD_STR);
			index++;
        }
        else if (!Regex.IsMatch(Password.GetComponent<UIInput>().value, @"^[\dA-Za-z]{6,13}$"))
        {
			SetLabelContent(UILoginReminderLabel.Instance.PasswordLabel, LabelType.PASSWORD_STR1);
			index++;
        }
        else
        {
			SetLabelContent(UILoginReminderLabel.Instance.PasswordLabel, LabelType.NONE);
        }
		
		if (index==0)
		{
			return true;
		}
		else
		{
			return false;
		}
    }

	public void NetCheck()
	{
        JSONObject login = new JSONObject();
		string acc = Account.GetComponent<UIInput>().value;
		string passs = Password.GetComponent<UIInput>().value;
        // The values are passed by ref into locals, so anything LoginWithAccount assigns to them
        // never reaches the input fields.
        MyNet.SocketClient.Instance.GetGameSender().LoginWithAccount(ref acc, ref passs);
	}
    public void SendMsg()
    {
    }
	//登录框内的标签
	public void SetLabelContent(Transform trance,LabelType labelType)
	{
		// Each label type maps to one fixed message, and NONE empties the text; the target
		// transform must carry a UILabel.
		string strAccountLabel			= "请输入帐号";
		string strAccountLabel1			= "账号格式不正确";
		string strAccountLabel2			= "账号不存在";
		string strPasswordLabel			= "请输入密码";
		string strPasswordLabel1		= "密码格式不正确";
		string strPasswordLabel2		= "密码错误";
		switch (labelType)
		{
			case LabelType.NONE:
				trance.GetComponent<UILabel>().text = string.Empty;
				break;

			case LabelType.ACCOUNT_STR:
				trance.GetComponent<UILabel>().text = strAccountLabel;
				break;

			case LabelType.ACCOUNT_STR1:
				trance.GetComponent<UILabel>().text = strAccountLabel1;
				break;

            case LabelType.ACCOUNT_STR2:
	            trance.GetComponent<UILabel>().text = strAccountLabel2;
                break;

			case LabelType.PASSWORD_STR:
				trance.GetComponent<UILabel>().text = strPasswordLabel;
				break;

			case LabelType.PASSWORD_STR1:
				trance.GetComponent<UILabel>().text = strPasswordLabel1;
				break;

			case LabelType.PASSWORD_STR2:
				trance.GetComponent<UILabel>().text = strPasswordLabel2;
				break;
	
		}
	}
    //保存登录账号
    public void ReLoginSuccess()
    {
        // An empty account is not saved, so the archive keeps its previous entries; the password
        // is not checked here.
        if (Account.GetComponent<UIInput>().value == string.Empty)
        { 
            return; 
        }
        CreateLogInArchive.Instance.CreateFile( Account.GetComponent<UIInput>(), Password.GetComponent<UIInput>());
    }
    public void ReLoginAccountWaring()
    {
        SetLabelContent(UILoginReminderLabel.Instance.mAccountLabel, LabelType.ACCOUNT_STR2);
        // Turning the reminder object off and then on re-runs its enable-time behaviour even if it
        // was already active.
        ReminderLable.gameObject.SetActive(false);
        ReminderLable.gameObject.SetActive(true);
    }
    public void ReLoginPasswordWaring()
    {
        SetLabelContent(UILoginReminderLabel.Instance.mPasswordLabel, LabelType.PASSWORD_STR2);
        ReminderLable.gameObject.SetActive(false);
        ReminderLable.gameObject.SetActive(true);
    }
    public void CheckLAccount()
    {
        // The null check lets these be called before the reminder panel's Awake has set Instance.
        if (UILoginReminderLabel.Instance != null)
        {
            SetLabelContent(UILoginReminderLabel.Instance.AccountLabel, LabelType.NONE);
        }
    }
    public void CheckLPassword()
    {
        if (UILoginReminderLabel.Instance != null)
        {
            SetLabelContent(UILoginReminderLabel.Instance.PasswordLabel, LabelType.NONE);
        }
    }
}
