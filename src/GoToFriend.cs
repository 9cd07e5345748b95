/*
 * Hides QRoleUICtrl's buySure object and switches to the Friends UI through ChangeUI.
 */
using UnityEngine;

public class GoToFriend : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	}
    
	void OnClick ()
	{
		QRoleUICtrl.Instance.buySure.SetActive (false);
		UIMgr.Instance.ChangeUI (UIMgr.UIType.Friends);
	}

}
