/*
 * Hides QRoleUICtrl's buySure object and then shows the DouDou shop UI.
 */
using UnityEngine;

public class GoToDoudou : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	void OnClick ()
	{
		QRoleUICtrl.Instance.buySure.SetActive (false);
		UIMgr.Instance.ShowUI (UIMgr.UIType.DouDouShop);
	}

}
