/*
 * On click, goes back to the single-player lobby when single-player mode is set, otherwise to the
 * networked lobby.
 */
using UnityEngine;

public class SettingCloseButton : MonoBehaviour {

	void OnClick () {
		if(GameMessageMgr.Instance.mIsSingleModel)
			UIMgr.Instance.ChangeUI(UIMgr.UIType.SingleDating);
		else
			UIMgr.Instance.ChangeUI(UIMgr.UIType.DaTing);
	}
}
