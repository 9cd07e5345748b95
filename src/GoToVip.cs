/*
 * Hides QRoleUICtrl's buySure object and then shows the Vip UI.
 */
using UnityEngine;

public class GoToVip : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	}
    
	void OnClick ()
	{
		QRoleUICtrl.Instance.buySure.SetActive (false);
		UIMgr.Instance.ShowUI (UIMgr.UIType.Vip);
	}
}
