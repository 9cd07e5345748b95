/*
 * Exit button on the login panels: returns to the LogInStart panel and hides the network loading
 * indicator.
 */
using UnityEngine;

public class LoginExitButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	public void OnExitButtonClick()
	{
        LoginRootNode.Instance.ChangeUI(LoginRootNode.SceneType.LogInStart);
        UIMgr.Instance.HideUI(UIMgr.UIType.NetLoading);
	}
}
