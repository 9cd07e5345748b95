/*
 * Drives the forgot-password panel. Start finds the account, code, password and confirmation
 * inputs among the parent's children. RequestSecurityCode checks the account, hides the get-code
 * button Huqu, shows the timer sprite and asks the server for a code; on success GetSecurityCode
 * starts a 120-tick countdown that brings Huqu back when it ends. SubmitButton runs LocalCheck
 * over all four fields, then SendForgetMsg sends the reset request and Forgetp shows the outcome.
 * Each reply handler is registered just before its request and removes itself after one reply.
 * Validation texts go to labels held by ForgetPasswordReminderLabel.
 */
using UnityEngine;
using System;
using System.Collections;
using SimpleJSON;
using MyNet;
using System.Text.RegularExpressions;

public class ForgerPassword : MonoBehaviour
{
    /// <summary>
    /// Sibling transforms found by name in Start; Account, Code, Password and PasswordCheck must
    /// each carry a UIInput.
    /// </summary>
    private Transform ReminderLable;
    private Transform Account;
    private Transform Code;
    private Transform Password;
    private Transform PasswordCheck;

    public UILabel time;
    public UILabel inputcode;
    public GameObject Huqu;
    public GameObject timesprite;

    public static ForgerPassword instance;
    public bool iscode;
    public bool istime = true;
    /// <summary>
    /// Seconds per countdown tick, so at 1 the 120 ticks take two minutes.
    /// </summary>
    public float _time = 1f;
    private void Awake()
    {
        instance = this;
    }
    private void Start()
    {
        ReminderLable = this.gameObject.transform.parent.transform.FindChild("ReminderLable");
        Account = this.gameObject.transform.parent.transform.FindChild("Account");
        Code = this.gameObject.transform.parent.transform.FindChild("Code");
        Password = this.gameObject.transform.parent.transform.FindChild("Password");
        PasswordCheck = this.gameObject.transform.parent.transform.FindChild("PasswordCheck");
    }
    //倒计时
    IEnumerator TimeDaoji()
    {
        // Counts down from 120 and shows the remaining count after each tick, so the first label
        // shown is 119秒.
        int i = 120;
        istime = true;
        while (istime)
        {
            yield return new WaitForSeconds(_time);
            i--;
            time.GetComponent<UILabel>().text = (i + "秒");
            // At zero the get-code button Huqu returns, the label resets to 120秒 and the timer
            // sprite is hidden. Clearing istime ends the loop.
            if (i == 0)
            {
                istime = false;
                Huqu.SetActive(true);
               time.GetComponent<UILabel>().text=( 120 + "秒");
                StopCoroutine("TimeDaoji");
                timesprite.SetActive(false);
            }
        }
    }
	/// <summary>
	/// 找回密码
	/// </summary>
	public void SubmitButton()
	{

		// The request is sent only when all four fields pass the local checks.
		if (LocalCheck()) {
			SendForgetMsg();
		}

	}

    //检测账号等
    private bool LocalCheck()
    {
        //0表示输入的信息  都有输入  错误数为0   则输入格式无误  否则  输入无效
        int errorCount = 0;
        //账号
        if (Account.GetComponent<UIInput>().value.Length == 0)
        {
            //请输入帐号
            SetLabelContent(ForgetPasswordReminderLabel.Instance.AccountLabel, LabelType.ACCOUNT_STR);
            ++errorCount;
        }
        else if (!Regex.IsMatch(Account.GetComponent<UIInput>().value, "^[\\dA-Za-z]{6,13}$"))
        {
            //格式错误   6-13个大小写英文字符和数字的组合
            SetLabelContent(ForgetPasswordReminderLabel.Instance.AccountLabel, LabelType.ACCOUNT_STR2);
            // Reached when the account is not 6 to 13 ASCII letters or digits: abc123 passes, ab12
            // is too short and abc_123 has a disallowed character.
            ++errorCount;
        }
        else
        {
            SetLabelContent(ForgetPasswordReminderLabel.Instance.AccountLabel, LabelType.NONE);
        }

        //验证码
        if (Code.GetComponent<UIInput>().value.Length == 0)
        {
            //不能为空
            SetLabelContent(ForgetPasswordReminderLabel.Instance.CodeLabel, LabelType.CODE_STR);
            ++errorCount;
        }
        else if (!Regex.IsMatch(Code.GetComponent<UIInput>().value, @"^([0-9]{6})$"))
        {
            //数字6位数
            SetLabelContent(ForgetPasswordReminderLabel.Instance.CodeLabel, LabelType.CODE_STR_1);
            // The code must be exactly six digits, so 12345 or 12a456 fail here.
            ++errorCount;
        }
        else
        {
            // CODE_STR_2 maps to an empty string, so a valid code clears its label.
            SetLabelContent(ForgetPasswordReminderLabel.Instance.CodeLabel, LabelType.CODE_STR_2);
        }

        //密码
        if (Password.GetComponent<UIInput>().value.Length == 0)
        {
            //不能为空
            SetLabelContent(ForgetPasswordReminderLabel.Instance.PasswordLabel, LabelType.PASSWORD_STR);
            ++errorCount;
        }
        else if (!Regex.IsMatch(Password.GetComponent<UIInput>().value, "^[\\dA-Za-z]{6,13}$"))
        {
            //格式错误
            SetLabelContent(ForgetPasswordReminderLabel.Instance.PasswordLabel, LabelType.PASSWORD_STR1);
            ++errorCount;
        }
        else
        {
            SetLabelContent(ForgetPasswordReminderLabel.Instance.PasswordLabel, LabelType.PASSWORD_STR2);
        }

        //密码确认
        if (PasswordCheck.GetComponent<UIInput>().value.Length == 0)
        {
            //不能为空
            SetLabelContent(ForgetPasswordReminderLabel.Instance.PasswordCheckLabel, LabelType.PASSWORD_CHECK_STR);
            ++errorCount;
        }
        else if (Password.GetComponent<UIInput>().value != PasswordCheck.GetComponent<UIInput>().value)
        {
            //与密码不符
            SetLabelContent(ForgetPasswordReminderLabel.Instance.PasswordCheckLabel, LabelType.PASSWORD_CHECK_STR1);
            // The confirmation is compared only with the password text, so it passes whenever the
            // two match, even if the password failed its own format check.
            ++errorCount;
        }
        else
        {
            SetLabelContent(ForgetPasswordReminderLabel.Instance.PasswordCheckLabel, LabelType.PASSWORD_CHECK_STR2);
        }


        // All four fields are checked and labelled even after an earlier one fails, so one press
        // shows every problem. The result is true only when none failed.
        if (errorCount == 0)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Selects the text SetLabelContent writes. ACCOUNT_STR3, ACCOUNT_STR4 and PASSWORD_STR3 have
    /// no case there and leave the label unchanged.
    /// </summary>
    public enum LabelType
    {
        NONE = 0,
        ACCOUNT_STR,
        ACCOUNT_STR1,
        ACCOUNT_STR2,
        ACCOUNT_STR3,
        ACCOUNT_STR4,
        CODE_STR,
        CODE_STR_1,
        CODE_STR_2,
        CODE_STR_3,
        PASSWORD_STR,
        PASSWORD_STR1,
        PASSWORD_STR2,
        PASSWORD_STR3,
        PASSWORD_CHECK_STR,
        PASSWORD_CHECK_STR1,
        PASSWORD_CHECK_STR2,
    }
    /// <summary>
    /// 根据协议发送的结果设置提醒字符串
    /// </summary>
    /// <param name="cmd"></param>
    /// <param name="j"></param>
    void Forgetp(int cmd, JSONNode j)
    {
        // Reply handler for login.main.update, registered by SendForgetMsg. It first hides the
        // loading indicator that SendForgetMsg showed.
        UIMgr.Instance.HideNetLoading();

        if (j.HasField("result"))
        {
            // The server's result code picks the message, and codes not listed show nothing.
            int result = j.GetField("result").n;
            switch (result)
            {
                case -3:
                    NoticeWindowsController.Instance.ShowTips("验证码不正确！");
                    break;
                case -2:
                    NoticeWindowsController.Instance.ShowTips("验证码已过期！");
                    break;
                case -1:
                    NoticeWindowsController.Instance.ShowTips("接口错误！");
                    break;
                case 0:
                    NoticeWindowsController.Instance.ShowTips("修改成功！");
                    // Success also resets the countdown display and returns to the login panel.
                    // Stopping by name works because GetSecurityCode started the coroutine by the
                    // same name.
                    StopCoroutine("TimeDaoji");
                    Huqu.SetActive(true);
                    time.GetComponent<UILabel>().text = (120 + "秒");
                    timesprite.SetActive(false);
                    LoginRootNode.Instance.ChangeUI(LoginRootNode.SceneType.login);
                    break;
                case 1:
                    NoticeWindowsController.Instance.ShowTips("账号不存在！");
                    Huqu.SetActive(true);
                    break;
                case 2:
                    NoticeWindowsController.Instance.ShowTips("密码不符合规范！");
                    Huqu.SetActive(true);
                    break;
                case 3:
                    // Code 3 sets the account label to ACCOUNT_STR1, an empty string, which clears
                    // it.
                    SetLabelContent(ForgetPasswordReminderLabel.Instance.AccountLabel, LabelType.ACCOUNT_STR1);
                    break;

            }
        }
        // The handler removes itself after every reply, with or without a result field, so each
        // submit handles one response.
        GameMsgHandler.Instance.RemoveCustomHandler("login.main.update", Forgetp);
    }

    /// <summary>
    /// 发送找回密码请求
    /// </summary>
    public void SendForgetMsg()
    {
        // Registering before the request is sent means the reply already has a handler when it
        // arrives.
        GameMsgHandler.Instance.AddCustomHandler("login.main.update", Forgetp);
        JSONObject msg = new JSONObject();
        msg.AddField("username", Account.GetComponent<UIInput>().value);
        msg.AddField("password", Password.GetComponent<UIInput>().value);
        msg.AddField("code", Code.GetComponent<UIInput>().value);
        SocketClient.Instance.RequestAsyn("login.main.update", msg);
        // Forgetp hides this indicator when the reply comes.
        UIMgr.Instance.ShowNetLoading();
    }

    /// <summary>
    /// 发送获取验证码请求
    /// </summary>
    public void SendGetSecurityCodeMsg()
    {
        // Unlike SendForgetMsg, no loading indicator is shown here, and GetSecurityCode hides
        // none.
        GameMsgHandler.Instance.AddCustomHandler("login.main.getSecurityCode", GetSecurityCode);
        JSONObject send = new JSONObject();
        send.AddField("username", Account.GetComponent<UIInput>().value);
        SocketClient.Instance.RequestAsyn("login.main.getSecurityCode", send);
    }

    /// <summary>
    /// 根据对应类型设置对应提醒标签先
    /// </summary>
    /// <param name="trance">提醒标签的位置</param>
    /// <param name="labelType">类型</param>
    public void SetLabelContent(Transform trance, LabelType labelType)
    {
        // The texts are rebuilt on every call. ACCOUNT_STR1, CODE_STR_2, PASSWORD_STR2 and
        // PASSWORD_CHECK_STR2 are empty strings used to clear a label.
        String ACCOUNT_STR = "请输入账号";
        String ACCOUNT_STR1 = "";
        String ACCOUNT_STR2 = "帐号格式不正确";

        String CODE_STR = "请输入验证码";
        String CODE_STR_1 = "验证码错误";
        String CODE_STR_2 = "";
        String CODE_STR_3 = "验证码已过时";

        String PASSWORD_STR = "请输入密码";
        String PASSWORD_STR1 = "密码格式不正确";
        String PASSWORD_STR2 = "";


        String PASSWORD_CHECK_STR = "请输入确认密码";
        String PASSWORD_CHECK_STR1 = "确认密码与密码不符";
        String PASSWORD_CHECK_STR2 = "";


        // trance must carry a UILabel; NONE also clears it.
        switch (labelType)
        {
            case LabelType.NONE:
                trance.GetComponent<UILabel>().text = "";
                break;
            case LabelType.ACCOUNT_STR:
                trance.GetComponent<UILabel>().text = ACCOUNT_STR;
                break;
            case LabelType.ACCOUNT_STR1:
                trance.GetComponent<UILabel>().text = ACCOUNT_STR1;
                break;
            case LabelType.ACCOUNT_STR2:
                trance.GetComponent<UILabel>().text = ACCOUNT_STR2;
                break;
            case LabelType.CODE_STR:
                trance.GetComponent<UILabel>().text = CODE_STR;
                break;
            case LabelType.CODE_STR_1:
                trance.GetComponent<UILabel>().text = CODE_STR_1;
                break;
            case LabelType.CODE_STR_2:
                trance.GetComponent<UILabel>().text = CODE_STR_2;
                break;
            case LabelType.CODE_STR_3:
                trance.GetComponent<UILabel>().text = CODE_STR_3;
                break;
            case LabelType.PASSWORD_STR:
                trance.GetComponent<UILabel>().text = PASSWORD_STR;
                break;
            case LabelType.PASSWORD_STR1:
                trance.GetComponent<UILabel>().text = PASSWORD_STR1;
                break;
            case LabelType.PASSWORD_STR2:
                trance.GetComponent<UILabel>().text = PASSWORD_STR2;
                break;

            case LabelType.PASSWORD_CHECK_STR:
                trance.GetComponent<UILabel>().text = PASSWORD_CHECK_STR;
                break;
            case LabelType.PASSWORD_CHECK_STR1:
                trance.GetComponent<UILabel>().text = PASSWORD_CHECK_STR1;
                break;
            case LabelType.PASSWORD_CHECK_STR2:
                trance.GetComponent<UILabel>().text = PASSWORD_CHECK_STR2;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Runs only the account check from LocalCheck, so a code is requested only for a well-formed
    /// account name.
    /// </summary>
    public bool CheckAccount()
    {
        //0表示输入的信息  都有输入  错误数为0   则输入格式无误  否则  输入无效
        int errorCount = 0;
        //账号
        if (Account.GetComponent<UIInput>().value.Length == 0)
        {
            //请输入帐号
            SetLabelContent(ForgetPasswordReminderLabel.Instance.AccountLabel, LabelType.ACCOUNT_STR);
            ++errorCount;
        }
        else if (!Regex.IsMatch(Account.GetComponent<UIInput>().value, "^[\\dA-Za-z]{6,13}$"))
        {
            //格式错误   6-13个大小写英文字符和数字的组合
            SetLabelContent(ForgetPasswordReminderLabel.Instance.AccountLabel, LabelType.ACCOUNT_STR2);
            ++errorCount;
        }
        else
        {
            SetLabelContent(ForgetPasswordReminderLabel.Instance.AccountLabel, LabelType.NONE);
        }
        if (errorCount == 0)
        {
            return true;
        }
        return false;
    }

    public void RequestSecurityCode()
    {
        if (CheckAccount())
        {
            // The button swap happens at once, before any reply, and each failure reply below
            // shows Huqu again.
            timesprite.SetActive(true);
            Huqu.SetActive(false);
            SendGetSecurityCodeMsg();
        }
    }
    /// <summary>
    /// Reply handler for login.main.getSecurityCode. Result 0 means the code was sent and starts
    /// the countdown by name, so StopCoroutine("TimeDaoji") can end it later. Each listed failure
    /// code shows Huqu again, and the handler removes itself after every reply.
    /// </summary>
    public void GetSecurityCode(int cmd, JSONNode j)
    {
        if (j.HasField("result"))
        {
            int result = j.GetField("result").n;
            switch (result)
            {
                case -1:
                    NoticeWindowsController.Instance.ShowTips("接口错误");
                    Huqu.SetActive(true);
                    break;
                case 0:
                    NoticeWindowsController.Instance.ShowTips("验证码已发送到手机");
                    StartCoroutine("TimeDaoji");
                    break;
                case 1:
                    NoticeWindowsController.Instance.ShowTips("账号不存在");
                    Huqu.SetActive(true);
                    break;
                case 2:
                    NoticeWindowsController.Instance.ShowTips("失败");
                    Huqu.SetActive(true);
                    break;
                case 3:
                    SetLabelContent(ForgetPasswordReminderLabel.Instance.AccountLabel, LabelType.ACCOUNT_STR1);
                    Huqu.SetActive(true);
                    break;
            }
        }
        GameMsgHandler.Instance.RemoveCustomHandler("login.main.getSecurityCode", GetSecurityCode);
    }


    /// <summary>
    /// CheckFAccount, CheckFCode, CheckFPassword and CheckFPasswordChack each clear one reminder
    /// label and, since errorCount is set to 0, return true for any input.
    /// </summary>
    public bool CheckFAccount()
    {
        //0表示输入的信息  都有输入  错误数为0   则输入格式无误  否则  输入无效
        int errorCount = 0;
        //账号
        SetLabelContent(ForgetPasswordReminderLabel.Instance.AccountLabel, LabelType.NONE);
        errorCount = 0;

        if (errorCount == 0)
        {
            return true;
        }
        return false;
    }
    public bool CheckFCode()
    {
        //0表示输入的信息  都有输入  错误数为0   则输入格式无误  否则  输入无效
        int errorCount = 0;
        //验证码
        SetLabelContent(ForgetPasswordReminderLabel.Instance.CodeLabel, LabelType.NONE);
        errorCount = 0;
        if (errorCount == 0)
        {
            return true;
        }
        return false;
    }
    public bool CheckFPassword()
    {
        //0表示输入的信息  都有输入  错误数为0   则输入格式无误  否则  输入无效
        int errorCount = 0;
        //密码
        SetLabelContent(ForgetPasswordReminderLabel.Instance.PasswordLabel, LabelType.NONE);
        errorCount = 0;
        if (errorCount == 0)
        {
            return true;
        }
        return false;
    }
    public bool CheckFPasswordChack()
    {
        //0表示输入的信息  都有输入  错误数为0   则输入格式无误  否则  输入无效
        int errorCount = 0;
        //密码确认
        SetLabelContent(ForgetPasswordReminderLabel.Instance.PasswordCheckLabel, LabelType.PASSWORD_CHECK_STR2);
        errorCount = 0;
        if (errorCount == 0)
        {
            return true;
        }
        return false;
    }
}
