/*
 * Button handlers for the login panels: toggles the saved-account dropdown and switches panels
 * through LoginRootNode.
 */
using UnityEngine;

public class UILogInAllButtonEvent : MonoBehaviour {

    private Transform accountList;

	// Use this for initialization
	void Start () {

        // AccountList is a sibling found by name under the parent, so Start must run before
        // SelectAccountButton is used.
        accountList = gameObject.transform.parent.transform.FindChild("AccountList");

	}

    public void SelectAccountButton()
    {
        if (!accountList.gameObject.activeSelf)
        {
            accountList.gameObject.SetActive(true);
        }
        else
        {
            accountList.gameObject.SetActive(false);
        }
    }

    public void RegisterButton()
    {
        LoginRootNode.Instance.ChangeUI(LoginRootNode.SceneType.register);
		UIMgr.Instance.HideUI(UIMgr.UIType.NetLoading);
    }

    public void ForgetPassword()
    {
        LoginRootNode.Instance.ChangeUI(LoginRootNode.SceneType.LogInForgetpassword);
    }

    public void ChangeToLogin()
    {
		LoginRootNode.Instance.ChangeUI(LoginRootNode.SceneType.login);
        // Returning from registration also restores the register panel's get-code button,
        // countdown label and timer sprite.
        UIRegisterSubmitButton.instance.Rhuqu.SetActive(true);
        UIRegisterSubmitButton.instance.Rtime.GetComponent<UILabel>().text = (120 + "秒");
        UIRegisterSubmitButton.instance.Rtimesprite.SetActive(false);
    }
    public void ChangToLogin1()
    {
        LoginRootNode.Instance.ChangeUI(LoginRootNode.SceneType.login);
        // Applies the same reset to the forgot-password panel, matching what a successful reset
        // does in ForgerPassword, and it needs ForgerPassword.instance to be set.
        ForgerPassword.instance.Huqu.SetActive(true);
        ForgerPassword.instance.time.GetComponent<UILabel>().text = (120 + "秒");
        ForgerPassword.instance.timesprite.SetActive(false);
    }
    public void ChangeToProtocol()
    {
        LoginRootNode.Instance.ChangeUI(LoginRootNode.SceneType.protocol);
    }

    public void ChangeToRegister()
    {
        LoginRootNode.Instance.ChangeUI(LoginRootNode.SceneType.register);
    }
}
