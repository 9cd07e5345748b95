/*
 * Runs the quick-account entry panel. Its buttons switch to the register or login panels,
 * ShowAccount labels the account in use, and EnterGame connects to the game server once SetData
 * has stored the host, port, token and user id.
 */
using UnityEngine;
using UnityEngine.UI;
public class Entergame : MonoBehaviour {
    public static Entergame instance;
    public GameObject QuickAccount;
    public GameObject Login;
    public GameObject Register;
    public UILabel Account;
    public UILabel loginaccount;
	string m_strAccountName;
    string m_strPass;
    public bool isclickentergame = false;

    public int type1;
    private string host = string.Empty;
    private string token= string.Empty;
    private int port= 0;
    private int user_id=0;
	// Use this for initialization

    void Awake()
    {
        instance = this;
    }
	void Start () {
	
	}

	public void OnEntergameButtonClick()
	{
        // Dev mode skips the login request entirely.
        if (CheckEnv.Instance.IsDevModel)
        {
            return;
        }        
		// The stored account name and password are passed by reference to the sender's Login.
		MyNet.SocketClient.Instance.GetGameSender().Login(ref m_strAccountName,ref m_strPass) ;
	}

    public void OnRegButtonClick()
    {
        QuickAccount.SetActive(false);
        Register.SetActive(true);
    }

    public void OnCutaccountButtonClick()
    {
        QuickAccount.SetActive(false);
        Login.SetActive(true);
    }

    /// <summary>
    /// Type 0 labels the name as a quick-login account and type 1 as an already logged-in account.
    /// Any other type leaves the label as it was, though the loading indicator is hidden in every
    /// case.
    /// </summary>
    public void ShowAccount(int type, string username)
    {
        UIMgr.Instance.HideNetLoading();
        switch (type )
        {
            case 0:
                Account.text = "快速登录账号:" + username;
                break;
            case 1:
                Account.text = "已登录账号:" + username;
                break;
        }
    }
    public void SetData(string t, string h, int p, int id)
    {
        host = h;
        token = t;
        port = p;
        user_id = id;
    }

    public void EnterGame()
    {
        // Proceeds only once SetData has supplied a non-empty host and token and a non-zero port
        // and user id; otherwise the call does nothing.
        if (host != string.Empty && token != string.Empty && port != 0 && user_id != 0)
        {
            MyNet.GameMsgHandler.Instance.OnServerLoginRemote(token, host, port, user_id);
            UIMgr.Instance.ChangeUI(UIMgr.UIType.ZhuCe);
        }
    }
}
