/*
 * Drives the registration panel and the account completion panel: it validates the input fields
 * locally, writes hint text into labels held by UIRegisterReminderLabel, and sends code, register
 * and update requests through MyNet.SocketClient. Each Send method registers a response handler
 * with GameMsgHandler before it sends, and that handler removes itself after the reply arrives.
 * Start must run before any button handler, because it looks up the input fields as siblings under
 * the parent transform. Register and its reply use Rhuqu, Rtime and Rtimesprite; Wanshan and its
 * reply use the W fields, each with its own 120-second countdown coroutine.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
using MyNet;
using System.Text.RegularExpressions;

/**
 *  创建账号面板按钮管理器
 *  
 *  注释：今后该按钮脚本用于管理注册面板上的按钮
 *  
 *  创建日期：2014-12-15
 *  修    改：2015-06-26 添加发送数据到服务器的函数
 */
public class UIRegisterSubmitButton:MonoBehaviour
{
    /* 各种类型错误提示标签 */
    public enum LabelType
    {
        NONE,

        /// <summary>
        /// SetLabelContent maps each value to a message string whose suffix is one higher, so
        /// ACCOUNT_STR shows mAccountStr1.
        /// </summary>
        ACCOUNT_STR,
        ACCOUNT_STR1,
        ACCOUNT_STR2,
        ACCOUNT_STR3,
        ACCOUNT_STR4,

        PASSWORD_STR,
        PASSWORD_STR1,
        /// <summary>
        /// Maps to an empty string; the checks pass it to clear the hint when the field is valid.
        /// </summary>
        PASSWORD_STR2,
        PASSWORD_STR3,

        PASSWORD_CHECK_STR,
        PASSWORD_CHECK_STR1,
        /// <summary>
        /// Maps to an empty string, used once both password fields match.
        /// </summary>
        PASSWORD_CHECK_STR2,

        EMAIL_STR,
        EMAIL_STR_1,
        /// <summary>
        /// Maps to an empty string, used once the phone field is valid.
        /// </summary>
        EMAIL_STR_2,

        CODE_STR,
        CODE_STR_1,
        /// <summary>
        /// Maps to an empty string, used once the code field is valid.
        /// </summary>
        CODE_STR_2,

        PROTOCOL_STR,
    }
    /* 注册面板上的输入框 */
    private Transform ReminderLable;						//错误提示标签
    private Transform Account;								//账号输入框
    private Transform Password;								//密码输入框
    private Transform PasswordCheck;						//密码确认输入框
    /// <summary>
    /// Despite the name, holds a phone number; the checks require exactly 11 digits.
    /// </summary>
    private Transform Email;								//手机号输入框
    private Transform Code;									//验证码输入框

    private Transform mProtocol;							//注册协议区域
    /// <summary>
    /// Found under mProtocol; its UIToggle must be on for LocalCheck to pass.
    /// </summary>
    private Transform SimpleCheckbox;						//协议选择选项
    public UILabel RegisterCode;							//注册界面验证码框
    public UILabel WanshanCode;								//完善验证码框

    public static UIRegisterSubmitButton instance;			//声明一个静态对象
    public GameObject Rhuqu;								//获取验证码按钮
    public GameObject Whuqu;

    public GameObject Rtimesprite;							//显示倒计时的那个image
    public GameObject Wtimesprite;
    public UILabel Rtime;									//显示倒计时
    public UILabel Wtime;
    public UILabel Rinputcode;
    public UILabel Winputcode;
    /// <summary>
    /// Countdown value for TimeDaoji. TimeDaojishi keeps its own local counter instead.
    /// </summary>
    public int i;
    /// <summary>
    /// Loop condition for TimeDaoji: set true when it starts and false when the count reaches zero.
    /// </summary>
    public bool Ristime=true;
    public bool Wistime = true;
    /// <summary>
    /// Seconds waited per tick in TimeDaojishi; TimeDaoji always waits 1 second.
    /// </summary>
    public float _time = 1;
    //当对象初始化时
    private void Awake()
    {
        // The last instance to run Awake becomes the static reference that other UI scripts use to
        // call the CheckR methods.
        instance = this;
    }

    //程序开始执行
    void Start() 
    {
        // All lookups are by exact sibling name, so the panel layout must contain these children
        // under the same parent.
        ReminderLable = gameObject.transform.parent.transform.FindChild("ReminderLable");
        Account = gameObject.transform.parent.transform.FindChild("Account");
        Password = gameObject.transform.parent.transform.FindChild("Password");
        PasswordCheck = gameObject.transform.parent.transform.FindChild("PasswordCheck");
        Email = gameObject.transform.parent.transform.FindChild("Email");
        Code = gameObject.transform.parent.transform.FindChild("Code");
        mProtocol = gameObject.transform.parent.transform.FindChild("Protocol");
        // Searched under the Protocol child, not under the parent.
        SimpleCheckbox = mProtocol.FindChild("SimpleCheckbox");                      
    }

	//倒计时间
	IEnumerator TimeDaoji()
    {
		// Starts at 120, and the label shows 119, 118 and so on, one step per second.
		i= 120;
		Ristime=true;
		while(Ristime)
        {
			yield return new WaitForSeconds(1);
			i=i-1;
            Rtime.GetComponent<UILabel>().text = i + "秒";
            // At zero the code button comes back, the label resets to 120 and the countdown image
            // hides.
            if(i == 0)
            {	
				Ristime=false;
				Rhuqu.SetActive(true);
		        Rtime.GetComponent<UILabel>().text = 120 + "秒";
            	StopCoroutine("TimeDaoji");
				Rtimesprite.SetActive(false);
				}
			}
	}
    IEnumerator TimeDaojishi()
    {
		int i = 120;
		Wistime=true;
		while(Wistime)
        {
			// With the default _time of 1, this counts down one second per tick, like TimeDaoji.
			yield return new WaitForSeconds(_time);
            i--;
            Wtime.GetComponent<UILabel>().text = i + "秒";
            if(i == 0)
            {	
				Wistime=false;
				Whuqu.SetActive(true);
		        Wtime.GetComponent<UILabel>().text = 120 + "秒";
            	StopCoroutine("TimeDaojishi");
                Wtimesprite.SetActive(false);
            }
        }	
	}

    //----------------------------------------------

    /* 创建账号按钮事件 */
    public void SubmitButton()
    {
        // The request goes out only if every field passes; failed checks have already written
        // their hints.
        if (LocalCheck())
        {
           SendMsg();
        }
    }

	/// <summary>
	/// Same local checks, but sends an account update for the current user instead of a new
	/// registration.
	/// </summary>
	public void SubmitButton2()
    {
		if(LocalCheck())
        {
		  SendMsg2();
        }
    }

    /*注册界面获取验证码按钮*/
    public void Register()
    {
        // Only the account and phone are checked, since no code exists yet. The button hides and
        // the countdown image shows before the request, and GetSecurityCode restores them on
        // result codes 1 to 3.
        if (ChackAccount())
        {
            Rtimesprite.SetActive(true);
            Rhuqu.SetActive(false);
			SendRegisterMsg();
        }
    }

    /*完善界面获取验证码按钮*/
    public void Wanshan() 
    {
	    // SecurityCode restores Whuqu on the failure codes it handles.
	    if(ChackAccount())
	    {
            Wtimesprite.SetActive(true);
            Whuqu.SetActive(false);
            SendWanshaMsg();
		}
    }

    //注册界面获取验证码账号检索
    bool ChackAccount()
    {
	    // Every field is checked, with no early exit, so all hints update at once. The method
	    // returns true only when no check adds to the counter.
	    int mWarnningCounter = 0;

        if (Account.GetComponent<UIInput>().value.Length == 0)
        {
            SetLabelContent(UIRegisterReminderLabel.Instance.AccountLabel, LabelType.ACCOUNT_STR); 
            mWarnningCounter++;
        }
        else
        {                      
	        // 检查6-13位数字或字母格式
	        if(!Regex.IsMatch(Account.GetComponent<UIInput>().value, "^[\\dA-Za-z]{6,13}$"))
            {						
		        // The pattern allows 6 to 13 ASCII letters or digits: "abc123" passes, while
		        // "abc_12" and "abc12" fail.
		        SetLabelContent(UIRegisterReminderLabel.Instance.AccountLabel,LabelType.ACCOUNT_STR4); 
		        mWarnningCounter++;
	        }
	        else
            {
                SetLabelContent(UIRegisterReminderLabel.Instance.AccountLabel, LabelType.NONE);                
	        }
        }

		if (Email.GetComponent<UIInput>().value.Length == 0)
        {
            SetLabelContent(UIRegisterReminderLabel.Instance.InputemailLabel, LabelType.EMAIL_STR); 
            mWarnningCounter++;
        }
        else
        {
	        // Exactly 11 digits: "12345678901" passes, and a 10-digit or spaced value fails.
	        if (!Regex.IsMatch(Email.GetComponent<UIInput>().value, "^([0-9]{11})$")) 
            {
                SetLabelContent(UIRegisterReminderLabel.Instance.InputemailLabel, LabelType.EMAIL_STR_1);
                mWarnningCounter++;
            }
	        else
            {
              SetLabelContent(UIRegisterReminderLabel.Instance.InputemailLabel, LabelType.EMAIL_STR_2); 
	        }
        }
		if (mWarnningCounter == 0)
        {
            return true;
        }
        
			return false;
    }

    /*函数-本地查询*/
    bool LocalCheck()
    {
        // Checks account, password, confirmation, phone, code and agreement in that order. Each
        // one sets its own label, so several hints can show together.
        int mWarnningCounter = 0;

        /* 账号注册框 */
        if (Account.GetComponent<UIInput>().value.Length == 0)
        {
            SetLabelContent(UIRegisterReminderLabel.Instance.AccountLabel, LabelType.ACCOUNT_STR); 
            mWarnningCounter++;
        }
        else
        {                      
	        // 检查6-13位数字或字母格式
	        if(!Regex.IsMatch(Account.GetComponent<UIInput>().value, "^[\\dA-Za-z]{6,13}$"))
            {						
		        SetLabelContent(UIRegisterReminderLabel.Instance.AccountLabel,LabelType.ACCOUNT_STR4); 
		        mWarnningCounter++;
	        }
	        else
            {
                SetLabelContent(UIRegisterReminderLabel.Instance.AccountLabel, LabelType.NONE);                
	        }
        }
		/* 密码注册框 */
        if (Password.GetComponent<UIInput>().value.Length == 0)
        {
            SetLabelContent(UIRegisterReminderLabel.Instance.PasswordLabel, LabelType.PASSWORD_STR); 
            mWarnningCounter++;
        }
        else
        {
	        // The password follows the same 6 to 13 letters-or-digits rule as the account.
	        if (!Regex.IsMatch(Password.GetComponent<UIInput>().value, "^[\\dA-Za-z]{6,13}$"))
            {
                SetLabelContent(UIRegisterReminderLabel.Instance.PasswordLabel, LabelType.PASSWORD_STR1);
                mWarnningCounter++;
            }
	        else
            {
                SetLabelContent(UIRegisterReminderLabel.Instance.PasswordLabel, LabelType.PASSWORD_STR2);
	        }
        }

		/* 确认密码框 */
        if (PasswordCheck.GetComponent<UIInput>().value.Length == 0)
        {
            SetLabelContent(UIRegisterReminderLabel.Instance.PasswordCheckLabel, LabelType.PASSWORD_CHECK_STR); 
            mWarnningCounter++;
        }
        else
        {
			// The raw values are compared, so a mismatch is reported even if the password itself
			// failed its format check.
			if(Password.GetComponent<UIInput>().value != PasswordCheck.GetComponent<UIInput>().value)
            {
				SetLabelContent(UIRegisterReminderLabel.Instance.PasswordCheckLabel, LabelType.PASSWORD_CHECK_STR1);
				mWarnningCounter++;

			}
			else
            {
				SetLabelContent(UIRegisterReminderLabel.Instance.PasswordCheckLabel, LabelType.PASSWORD_CHECK_STR2);
			}
		}
					
		/* 手机号输入框 */
		if (Email.GetComponent<UIInput>().value.Length == 0)
        {
            SetLabelContent(UIRegisterReminderLabel.Instance.InputemailLabel, LabelType.EMAIL_STR); 
            mWarnningCounter++;
        }
        else
        {
	        if (!Regex.IsMatch(Email.GetComponent<UIInput>().value, "^([0-9]{11})$")) 
            {
                SetLabelContent(UIRegisterReminderLabel.Instance.InputemailLabel, LabelType.EMAIL_STR_1);
                mWarnningCounter++;
            }
	        else
            {
              SetLabelContent(UIRegisterReminderLabel.Instance.InputemailLabel, LabelType.EMAIL_STR_2); 
	        }
        }

    	/* 验证码输入框 */	
		if (Code.GetComponent<UIInput>().value.Length == 0)
        {
            SetLabelContent(UIRegisterReminderLabel.Instance.CodeLabel, LabelType.CODE_STR); 
            mWarnningCounter++;
        }
        else
        {
	        // The code must be exactly six digits, for example "123456".
	        if (!Regex.IsMatch(Code.GetComponent<UIInput>().value, "^([0-9]{6})$"))
            {
                SetLabelContent(UIRegisterReminderLabel.Instance.CodeLabel, LabelType.CODE_STR_1);
                mWarnningCounter++;
            }
	        else
            {
                SetLabelContent(UIRegisterReminderLabel.Instance.CodeLabel, LabelType.CODE_STR_2);
	        }
        }		
		
		/* 是否同意 */
        if (!SimpleCheckbox.GetComponent<UIToggle>().value)
        {
            SetLabelContent(UIRegisterReminderLabel.Instance.ProtocolLabel, LabelType.PROTOCOL_STR); 
            mWarnningCounter++;
        }
        else
        {
            SetLabelContent(UIRegisterReminderLabel.Instance.ProtocolLabel, LabelType.NONE);   
        }

        /* 统计提示总和 */
        if (mWarnningCounter == 0)
        {
            return true;
        }
        
			return false;
    }
	/// <summary>
	/// Handler for the login.main.Register reply. Known result codes show a tip and unknown codes
	/// show nothing. Result 0 saves the credentials, resets the register code button and countdown,
	/// and switches to the login scene.
	/// </summary>
	public void NetCheck(int cmd,JSONNode j)
    {
		UIMgr.Instance.HideNetLoading();
		if(j.HasField("result"))
        {
			int code = j.GetField("result").n;
			switch(code)
            {
				case -3:
					NoticeWindowsController.Instance.ShowTips ("验证码不正确！");
					break;
				case -2:
					NoticeWindowsController.Instance.ShowTips ("验证码已过期！");
					break;
				case -1:
					NoticeWindowsController.Instance.ShowTips ("接口错误！");
					break;
				case 0:
					// The account and password inputs are saved before the scene changes.
					CreateLogInArchive.Instance.CreateFile(Account.GetComponent<UIInput>(),Password.GetComponent<UIInput>());
					NoticeWindowsController.Instance.ShowTips ("注册成功！");
					Rhuqu.SetActive(true);
				Rtime.GetComponent<UILabel>().text = 120 + "秒";
				i = 0;
				StopCoroutine("TimeDaoji");
					 Rtimesprite.SetActive(false);
					LoginRootNode.Instance.ChangeUI(LoginRootNode.SceneType.login);
					break;
				case 1:
					NoticeWindowsController.Instance.ShowTips ("用户名6—13位字符！");
					break;
				case 2:
					NoticeWindowsController.Instance.ShowTips ("用户名已存在！");
					break;
				case 3:
					NoticeWindowsController.Instance.ShowTips ("未接入服务器！");
					break;
				case 4:
					NoticeWindowsController.Instance.ShowTips ("服务器爆满！");
					break;
				case 5:
					NoticeWindowsController.Instance.ShowTips ("密码6-13位字符！");
					break;
				case 6:
					NoticeWindowsController.Instance.ShowTips ("手机号已被注册！");
					break;
				case 7:
					NoticeWindowsController.Instance.ShowTips ("手机号不符合规范！");
					break;
			}
		}
		// Turning the object off and then on makes its components receive OnDisable and then
		// OnEnable again.
		ReminderLable.gameObject.SetActive(false);
		ReminderLable.gameObject.SetActive(true);
		// The handler is removed after every reply, whatever the result, and SendMsg adds it again
		// on the next submit.
		GameMsgHandler.Instance.RemoveCustomHandler("login.main.Register", NetCheck);
    }

	/// <summary>
	/// Handler for the gamelogic.account.update reply. Result 0 saves the credentials, sets
	/// PlayerMessage.Instance.AccountType to 1, calls xinsetting.instance.chang and hides the
	/// Register UI.
	/// </summary>
	public void NetCheck2(int cmd,JSONNode j)
    {
		UIMgr.Instance.HideNetLoading();
		if(j.HasField("result"))
        {
			int code = j.GetField("result").n;
			switch (code)
            {
				case -3:
					NoticeWindowsController.Instance.ShowTips ("验证码不正确！");
					break;
				case -2:
					NoticeWindowsController.Instance.ShowTips ("验证码已过期！");
					break;
				case -1:
					NoticeWindowsController.Instance.ShowTips ("接口错误！");
					break;
				case 0:
				    CreateLogInArchive.Instance.CreateFile(Account.GetComponent<UIInput>(),Password.GetComponent<UIInput>());
				    NoticeWindowsController.Instance.ShowTips ("绑定成功！");
				    Whuqu.SetActive(true);
				    Wtime.GetComponent<UILabel>().text = 120 + "秒";
					i=0;
                    Wtimesprite.SetActive(false);
				    PlayerMessage.Instance.AccountType = 1;
				    xinsetting.instance.chang();
                    UIMgr.Instance.HideUI(UIMgr.UIType.Register);
					break;
				case 1:
					NoticeWindowsController.Instance.ShowTips ("用户名6—13位字符！");
					break;
				case 2:
					NoticeWindowsController.Instance.ShowTips ("用户名已存在！");
					break;
				case 3:
					NoticeWindowsController.Instance.ShowTips ("未接入服务器！");
					break;
				case 4:
					NoticeWindowsController.Instance.ShowTips ("服务器爆满！");
					break;
				case 5:
					NoticeWindowsController.Instance.ShowTips ("密码6-13位字符！");
					break;
				case 6:
					NoticeWindowsController.Instance.ShowTips ("手机号已存在！");
					break;
				case 7:
					NoticeWindowsController.Instance.ShowTips ("手机号不符合规范！");
					break;
			}
		}
		ReminderLable.gameObject.SetActive(false);
		ReminderLable.gameObject.SetActive(true);
		GameMsgHandler.Instance.RemoveCustomHandler("gamelogic.account.update", NetCheck2);
    }

	/// <summary>
	/// Handler for the login.main.getSecurityCode reply. It does not hide the loading indicator
	/// because SendRegisterMsg never shows it. Result 0 starts TimeDaoji, while results 1 to 3 show
	/// the account-in-use hint and bring back the code button.
	/// </summary>
	public void GetSecurityCode(int cmd,JSONNode j)
    {
		if(j.HasField("result"))
        {			
			int code=j.GetField("result").n;
			switch(code)
            {
				case 0:
					NoticeWindowsController.Instance.ShowTips ("验证码发送成功");
					// Started by name so that StopCoroutine with the same string can stop it.
					StartCoroutine("TimeDaoji");
					break;
				case 1:
				case 2:
				case 3:
					SetLabelContent(UIRegisterReminderLabel.Instance.AccountLabel, LabelType.ACCOUNT_STR1);
					Rhuqu.SetActive(true);
					Rtimesprite.SetActive(false);
					break;
			}
		}
		ReminderLable.gameObject.SetActive(false);
		ReminderLable.gameObject.SetActive(true);
		GameMsgHandler.Instance.RemoveCustomHandler("login.main.getSecurityCode", GetSecurityCode);
    }
	/// <summary>
	/// Handler for the gamelogic.account.getSecurityCode reply. Result 0 starts TimeDaojishi;
	/// results -1 to 3 restore Whuqu, and 2 and 3 also set the account hint.
	/// </summary>
	public void SecurityCode(int cmd,JSONNode j)
    {
		if(j.HasField("result"))
        {
		    int code=j.GetField("result").n;
            switch(code)
            {
			    case -1:
				    NoticeWindowsController.Instance.ShowTips ("接口错误");
				    Whuqu.SetActive(true);
				    break;
			    case 0:
				    NoticeWindowsController.Instance.ShowTips ("验证码发送成功");
				    StartCoroutine("TimeDaojishi");
				    break;
			    case 1:
				    NoticeWindowsController.Instance.ShowTips ("失败");
				    Whuqu.SetActive(true);
				    break;
			    case 2:
			    case 3:
				    SetLabelContent(UIRegisterReminderLabel.Instance.AccountLabel,LabelType.ACCOUNT_STR1);
				    Whuqu.SetActive(true);
				    break;
		    }
		}
		ReminderLable.gameObject.SetActive(false);
		ReminderLable.gameObject.SetActive(true);
		GameMsgHandler.Instance.RemoveCustomHandler("gamelogic.account.getSecurityCode", SecurityCode);
	}

    /*发送包到服务器:获取用户名和密码，向服务器发送消息*/
    public void SendMsg()
    {        
        // The handler is added before the request, so it is already in place when the reply is
        // dispatched.
        UIMgr.Instance.ShowNetLoading ();
		GameMsgHandler.Instance.AddCustomHandler("login.main.Register", NetCheck);
		JSONObject mJO = new JSONObject();
		// The Unity device identifier is sent along with the form fields.
		mJO.AddField("uid",SystemInfo.deviceUniqueIdentifier);
		mJO.AddField("username",Account.GetComponent<UIInput>().value);
		mJO.AddField("password",Password.GetComponent<UIInput>().value);
		mJO.AddField("mobile",Email.GetComponent<UIInput>().value);
		mJO.AddField("code",Code.GetComponent<UIInput>().value);

		MyNet.SocketClient.Instance.RequestAsyn("login.main.Register",mJO);			
    }

	public void SendRegisterMsg()
    {
		GameMsgHandler.Instance.AddCustomHandler("login.main.getSecurityCode", GetSecurityCode);
		JSONObject mJO = new JSONObject();
		// Only the phone number is sent; the server replies under the same route name.
		mJO.AddField("mobile",Email.GetComponent<UIInput>().value);
		MyNet.SocketClient.Instance.RequestAsyn("login.main.getSecurityCode",mJO);
    }

    public void SendWanshaMsg() 
    {
			GameMsgHandler.Instance.AddCustomHandler("gamelogic.account.getSecurityCode", SecurityCode);
			JSONObject mJO = new JSONObject();
			// Uses the current player's id so the code is tied to the existing account.
			mJO.AddField("user_id",MainPlayerController.Instance.m_iUserId);
			mJO.AddField("mobile",Email.GetComponent<UIInput>().value);
			MyNet.SocketClient.Instance.RequestAsyn("gamelogic.account.getSecurityCode",mJO);
    }

   

	//发包到服务器完善信息
	public void SendMsg2()
    {
		// Uses the update route, which NetCheck2 listens for.
		GameMsgHandler.Instance.AddCustomHandler("gamelogic.account.update", NetCheck2);
		JSONObject mJO2 = new JSONObject();
		mJO2.AddField("user_id",MainPlayerController.Instance.m_iUserId);
		mJO2.AddField("username",Account.GetComponent<UIInput>().value);
		mJO2.AddField("password",Password.GetComponent<UIInput>().value);
		mJO2.AddField("mobile",Email.GetComponent<UIInput>().value);
		mJO2.AddField("code",Code.GetComponent<UIInput>().value);

		MyNet.SocketClient.Instance.RequestAsyn("gamelogic.account.update",mJO2);

		// Here the loading indicator is shown after the request, whereas SendMsg shows it before.
		UIMgr.Instance.ShowNetLoading();
    }
    /*设置用户提示面板的内容*/
    public void SetLabelContent(Transform trance, LabelType labelType)
    {          
        // The strings are rebuilt on each call, and the empty ones act as the valid-field text.
        string mAccountStr1 = "请输入账号";
        string mAccountStr2 = "账号或机器码已被使用，请重新填写账号";
        string mAccountStr3 = "";
        string mAccountStr4 = "帐号格式不正确";

        string mEmailStr_1 = "请输入注册手机号码";
		string mEmailStr_2 = "手机号不正确";
		string mEmailStr_3 = "";
		string mEmailStr_4 = "该手机号已被使用";
		
		string mCodeStr_1 = "请输入验证码";
		string mCodeStr_2 = "验证码错误";
		string mCodeStr_3 = "";
		string mCodeStr_4 = "验证码已过时";
		
		string mPasswordStr_1 = "请输入密码";
		string mPasswordStr_2 = "密码格式不正确";
		string mPasswordStr_3 = "";
		
		string mPasswordCheckStr_1 = "请输入确认密码";
		string mPasswordCheckStr_2 = "确认密码与密码不符";
		string mPasswordCheckStr_3 = "";

        string mAgreeStr1 = "请同意《注册协议》!";

        // Values without a case, such as ACCOUNT_STR3 and PASSWORD_STR3, leave the label text
        // unchanged.
        switch (labelType)
        {
            /* 清空标签 */
            case LabelType.NONE:
                // The target transform must carry a UILabel.
                trance.GetComponent<UILabel>().text = "";
                break;
            /* 账号文本 */
			case LabelType.ACCOUNT_STR:
                trance.GetComponent<UILabel>().text = mAccountStr1;
                break;

			case LabelType.ACCOUNT_STR1:
                trance.GetComponent<UILabel>().text = mAccountStr2;
                break;

            case LabelType.ACCOUNT_STR2:
                trance.GetComponent<UILabel>().text = mAccountStr3;
                break;

            case LabelType.ACCOUNT_STR4:
                trance.GetComponent<UILabel>().text = mAccountStr4;
                break;

		    case LabelType.EMAIL_STR:
                trance.GetComponent<UILabel>().text = mEmailStr_1;
                break;

            case LabelType.EMAIL_STR_1:
                trance.GetComponent<UILabel>().text = mEmailStr_2;
                break;

		    case LabelType.EMAIL_STR_2:
                trance.GetComponent<UILabel>().text = mEmailStr_3;
			    break;

		    case LabelType.CODE_STR:
                trance.GetComponent<UILabel>().text = mCodeStr_1;
                break;

			case LabelType.CODE_STR_1:
                trance.GetComponent<UILabel>().text = mCodeStr_2;
                break;

			case LabelType.CODE_STR_2:
                trance.GetComponent<UILabel>().text = mCodeStr_3;
                break;

		    case LabelType.PASSWORD_STR:
                trance.GetComponent<UILabel>().text = mPasswordStr_1;
                break;
		
		    case LabelType.PASSWORD_STR1:
                trance.GetComponent<UILabel>().text = mPasswordStr_2;
                break;

		    case LabelType.PASSWORD_STR2:
                trance.GetComponent<UILabel>().text = mPasswordStr_3;
			    break;

		    case LabelType.PASSWORD_CHECK_STR:
                trance.GetComponent<UILabel>().text = mPasswordCheckStr_1;
                break;
		
		    case LabelType.PASSWORD_CHECK_STR1:
				trance.GetComponent<UILabel>().text = mPasswordCheckStr_2;
                break;

		    case LabelType.PASSWORD_CHECK_STR2:
				trance.GetComponent<UILabel>().text = mPasswordCheckStr_3;
                break;

            case LabelType.PROTOCOL_STR:
                trance.GetComponent<UILabel>().text = mAgreeStr1;
                break;
        }
    }
    /* 实时检查账号输入情况 */
    public bool CheckRAccount()
    {
		// Clears the account hint while the user types. Because the counter is reset to 0 before
		// the test, the method returns true in every case.
		int mWarnningCounter = 0;

        // 清空警告信息
        SetLabelContent(UIRegisterReminderLabel.Instance.AccountLabel,LabelType.NONE);

		mWarnningCounter = 0;

        if (mWarnningCounter == 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /* 实时检查密码输入情况 */
    public bool CheckRPassword()
    {
		// Clears the password hint and returns true in every case.
		int mWarnningCounter = 0;

        // 清空警告信息
        SetLabelContent(UIRegisterReminderLabel.Instance.PasswordLabel,LabelType.NONE);

		mWarnningCounter = 0;

        if (mWarnningCounter == 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /* 实时检查 密码确认输入情况 */
    public bool CheckRPasswordCheck()
    {
		// Clears the confirmation hint and returns true in every case.
		int mWarnningCounter = 0;

        // 清空警告信息
        SetLabelContent(UIRegisterReminderLabel.Instance.PasswordCheckLabel,LabelType.NONE);

		mWarnningCounter = 0;

        if (mWarnningCounter == 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Clears the phone hint and returns true in every case.
    /// </summary>
    public bool CheckREmail() 
    {
		int num=0;
		
        // 清空警告信息
        SetLabelContent(UIRegisterReminderLabel.Instance.InputemailLabel,LabelType.NONE);

		num = 0;
		
        if (num==0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Clears the code hint and returns true in every case.
    /// </summary>
    public bool CheckRCode() 
    {
		int mWarnningCounter = 0;
		
        // 清空警告信息
        SetLabelContent(UIRegisterReminderLabel.Instance.CodeLabel,LabelType.NONE);

		mWarnningCounter = 0;
        if (mWarnningCounter==0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
	
}
