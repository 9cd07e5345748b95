using UnityEngine;
using MyNet;

/// <summary>
/// Account button.游戏帐户界面的按钮管理器
/// </summary>
public class entergame_account : MonoBehaviour
{
    public static entergame_account instance;

    /// <summary>
    /// 账号界面
    /// </summary>
    public GameObject LogInAccount;
    /// <summary>
    /// 第一个登录界面
    /// </summary>
    public GameObject Login;
    /// <summary>
    /// 注册界面
    /// </summary>
    public GameObject Register;


    string m_strAccountName;
    string m_strPass;

    public bool isclickentergame = false;
    /// <summary>
    /// 进入游戏按钮点击事件
    /// </summary>
    public void OnEntergameButtonClick()
    {
        if (!CheckEnv.Instance.IsDevModel)
        {
            MyNet.SocketClient.Instance.GetGameSender().Login(ref m_strAccountName, ref m_strPass);
        }
    }

    /// <summary>
    /// 注册按钮点击事件
    /// </summary>
    public void OnRegButtonClick()
    {
        LogInAccount.SetActive(false);
        Register.SetActive(true);
    }

    /// <summary>
    /// 切换账号按钮点击事件
    /// </summary>
    public void OnCutaccountButtonClick()
    {

        LogInAccount.SetActive(false);
        Login.SetActive(true);
    }




}
