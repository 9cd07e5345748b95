/*
 * Shows a connecting label whose dots cycle every half second and decides what comes next. In
 * item, speed or AI challenge modes it quits to the DaTing page at once; otherwise, after three
 * seconds, it switches to the timeout page.
 */
using UnityEngine;

public class UITryConnect : MonoBehaviour
{
		int iIndex = 0;
		int iNum = 3;
		private string[] strShow = { "正在尝试连接.", "正在尝试连接..", "正在尝试连接..."};
		private float timeout = 3.0f;
	
		void Start ()
		{
				Show ();
		}
		
		void Show ()
		{
				GetComponent<UILabel> ().text = strShow [iIndex];
				// Wraps at iNum, so the text cycles 0, 1, 2, 0; Invoke schedules Show again each
				// time.
				iIndex = (iIndex + 1) % iNum;
				Invoke ("Show", 0.5f);
		}
		
// Update is called once per frame
		void Update ()
		{
		if (MainPlayerController.Instance.m_GameType == GAMETYPE.ITEM_MODE || 
			MainPlayerController.Instance.m_GameType == GAMETYPE.SPEED_MODE ||
			MainPlayerController.Instance.m_GameType == GAMETYPE.AICHALLENGE)
		{
			Helper.OnQuitGame ();
			ScenePath.Instance.StopPlaying ();
			UIMgr.Instance.ChangeUI (UIMgr.UIType.DaTing);
			UIMgr.Instance.HideUI(UIMgr.UIType.TryConnect);
		}
		else
		{
			timeout -= Time.deltaTime;
			if (timeout <= 0) {
				UIMgr.Instance.HideUI(UIMgr.UIType.TryConnect);
				
				UIMgr.Instance.ShowUI(UIMgr.UIType.SingleModelPage);
				SinglePageRootNode.Instance.ChangeUI(SinglePageRootNode.SceneType.timeout);
			}
		}
		}
}
