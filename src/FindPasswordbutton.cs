/*
 * Drives the find-password request on the login screen. Start registers FindSuccess as the handler
 * for connector.main.GetPassword replies. OnClick reads the account, rejects anything shorter than
 * six characters without contacting the server, and otherwise sends the account. A reply with
 * result 0 hides the notice and switches to the success screen, result 1 shows the no-account
 * notice, and any other result or a reply with no result changes nothing.
 */
using UnityEngine;
using MyNet;
using SimpleJSON;

public class FindPasswordbutton : MonoBehaviour {

	void Start()
	{
        GameMsgHandler.Instance.AddCustomHandler("connector.main.GetPassword", FindSuccess);
	}
    void FindSuccess(int cmd, JSONNode j)
    {
        if (j.HasField("result"))
        {
            int result = j.GetField("result").n;
            if (result == 0)
            {
                UILoginFindPassword.Instance.NoticeLable.gameObject.SetActive(false);
                LoginRootNode.Instance.ChangeUI(LoginRootNode.SceneType.findPasswordSucceess);
            }
            else if (result == 1)
            {
                ShowNotice(NoticeType.no_account);
            }
        }
    }

    public enum NoticeType
    {
        no_account,
        account_nmb_not_enough,
    }
	void OnClick () 
    {
        string account = UILoginFindPassword.Instance.Account.GetComponent<UIInput>().value;

        if (account.Length < 6)
        {
            ShowNotice(NoticeType.account_nmb_not_enough);
            return;
        }


        JSONObject j = new JSONObject();
        j.AddField("account", account);
        MyNet.SocketClient.Instance.RequestAsyn("connector.main.GetPassword", j);
	}

    private void ShowNotice(NoticeType type)
    {
        string noAccount = "账号不存在";
        string notEnough = "账号小于6位";

        switch ((int)type)
        {
            case (int)NoticeType.no_account:
                UILoginFindPassword.Instance.NoticeLable.GetComponent<UIInput>().value = noAccount;
                break;
            case (int)NoticeType.account_nmb_not_enough:
                UILoginFindPassword.Instance.NoticeLable.GetComponent<UIInput>().value = notEnough;
                break;

        }

        // Turning the label off and then on makes its enable callbacks run again, even when it was
        // already showing.
        UILoginFindPassword.Instance.NoticeLable.gameObject.SetActive(false);
        UILoginFindPassword.Instance.NoticeLable.gameObject.SetActive(true);
    }
}
