/*
 * Opens the UI panel picked in the UIType field through UIMgr.
 */
using UnityEngine;

public class ShowAndNotHide : MonoBehaviour 
{

	public UIMgr.UIType		UIType;

	public void ShowUI()
	{
		UIMgr.Instance.ShowUI (UIType);

	}

}
