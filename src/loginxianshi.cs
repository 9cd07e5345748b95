using UnityEngine;

/// <summary>
/// 输入有误时UI上显示出的提示
/// </summary>
public class loginxianshi : MonoBehaviour {

   public loginxianshi()
   { }

    void Start () { 
	
	}
    #region 创建账号中的实时检测

    /// <summary>
    /// 账号文本框输入错误提示
    /// </summary>
    public void FAccount()
    {
        ForgerPassword.instance.CheckFAccount();
    }
    /// <summary>
    /// 验证码文本框输入错误提示
    /// </summary>
    public void FCode()
    {
        ForgerPassword.instance.CheckFCode();
    }
    /// <summary>
    /// 密码文本框输入错误提示
    /// </summary>
    public void FPassword()
    {
        ForgerPassword.instance.CheckFPassword();
    }

    /// <summary>
    /// 确认密码文本框输入错误提示
    /// </summary>
    public void FPasswordChack()
    {
        ForgerPassword.instance.CheckFPasswordChack();
    }

    /// <summary>
    /// 账号文本框输入错误提示
    /// </summary>
    public void RAccount()
    {
        UIRegisterSubmitButton.instance.CheckRAccount();
    }

    /// <summary>
    /// 密码文本框输入错误提示
    /// </summary>
    public void RPassword()
    {
        UIRegisterSubmitButton.instance.CheckRPassword();
    }

    /// <summary>
    /// 确认密码文本框输入错误提示
    /// </summary>
    public void RPasswordChack()
    {
       UIRegisterSubmitButton.instance.CheckRPasswordCheck();
    }

    /// <summary>
    /// 手机号文本框输入错误提示
    /// </summary>
    public void REmail()
    {
       UIRegisterSubmitButton.instance.CheckREmail();
    }
    /// <summary>
    /// 验证码文本框输入错误提示
    /// </summary>
    public void RCode()
    {
        UIRegisterSubmitButton.instance.CheckRCode();
    }
    
    /// <summary>
    /// 账号文本框输入有误提示
    /// </summary>
    public void LAccount()
    {
        UILoginButton.Instance.CheckLAccount();
    }

    /// <summary>
    /// 密码文本框输入有误提示
    /// </summary>
    public void LPassword()
    {
        UILoginButton.Instance.CheckLPassword();
    }
    #endregion
}
