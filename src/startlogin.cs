/*
 * Drives the first login screen. The start button shows network loading and, outside dev mode,
 * sends a login with the stored name and password. The account-login button hides loading and
 * swaps the start panel for the account form. Public flags record which path was taken.
 */
using UnityEngine;
using System.Collections.Generic;

public class startlogin : MonoBehaviour
{
    public enum startscene
    {
	    forgetaccount,
        completeaccount,
    }
    private static startlogin sinstance = null;
    public GameObject LogInStart;
    public GameObject Login;
	public GameObject LogInAccount;
	public GameObject QuickAccount;
	public Transform mForgetaccount;
	public Transform mCompleteaccount;

	public List<Transform> startsceneList = new List<Transform>();

    private string m_strAccountName;
    private string m_strPass;
	public bool isquickaccount = false;
	public bool isloginaccount = false;
	public bool isloginstart = false;
	public bool isquick = false;
	public GameObject QuikLogin;
    void Awake()
    {
		mForgetaccount = gameObject.transform.FindChild("Forgetaccount");
		mCompleteaccount = gameObject.transform.FindChild("Completeaccount");
		startsceneList = new List<Transform> { mForgetaccount, mCompleteaccount };
        sinstance = this;
    }
    public void OnStartButtonClick()
    {
		 UIMgr.Instance.ShowNetLoading();//显示加载界面
        if (!CheckEnv.Instance.IsDevModel)
        {
            // The fields are passed by ref, so any value the sender assigns to them is kept for
            // the next click.
            MyNet.SocketClient.Instance.GetGameSender().Login(ref m_strAccountName, ref m_strPass);
        }
		// isquick is set even in dev mode, where no message is sent.
		isquick = true;
    }
    public void OnAccountloginButtonClick()
    {
        UIMgr.Instance.HideUI(UIMgr.UIType.NetLoading);//隐藏加载界面
		 LogInStart.SetActive(false);
		 Login.SetActive(true);
		isloginstart=true;
    }
    //获取实例
    public static startlogin Instance
    {
        get
        {
            return sinstance;
        }
    }
}
