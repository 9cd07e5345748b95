/*
 * Drives the scrolling banner each frame. While announcements rotate, it cycles through NoticeList
 * and waits each entry's interval in seconds, counted only while the scroller is stopped.
 * Otherwise it shows one queued horn each time the scroller stops. With neither, it hides the
 * empty banner during play and keeps it shown elsewhere.
 */
using UnityEngine;
using System.Collections.Generic;

public class LaBaControl : MonoBehaviour
{

	public static LaBaControl Instance;
	UIScrollMessageView cl;
    public List<ChatManage.Announcement> NoticeList;

	private float m_tempTime;
	
	void Awake()
	{
		Instance = this;
	}

	void Start ()
	{
		ChatManage.Instance.RequireGongGaoDate();
		cl = UILaBa.Instance.m_LaBaChatList.GetComponent<UIScrollMessageView>();


	}

    public void SetTimeAndContent(List<ChatManage.Announcement> list)
    {
        NoticeList = list;
    }

	/// <summary>
	/// Index of the entry whose interval is being timed.
	/// </summary>
	int i;

	void Update ()
	{
		if (ChatManage.Instance.isXunHuanGongGao) {

			if (i >= NoticeList.Count) {
				return;
			}
			// An entry with interval 0 holds the rotation on that entry.
			if (NoticeList [i].interval != 0) {

				if (!UILaBa.Instance.labaControl.activeSelf) {
					UILaBa.Instance.labaControl.SetActive (true);
				}
				
				if (i < NoticeList.Count) {
					if (Instance.cl.getState () == UIScrollMessageView.PlayState.STOP) {//停止状态才开始倒计时
						m_tempTime += Time.deltaTime;
						if (m_tempTime > NoticeList [i].interval) {

							// Wraps after the last entry: with 3 entries, i goes 1, then 2, then
							// -1 and 0, so entry 0 shows again.
							if (i >= NoticeList.Count - 1) {
								i = -1;
							}
							m_tempTime = 0f;

							i++;


	                        UILaBa.Instance.m_LaBaChatList.Add("系统公告", QColor.White + NoticeList[i].content);
						}
					}
				}
			}

		}
		else if (ChatManage.Instance.HornList.Count > 0) {

			UILaBa.Instance.labaControl.SetActive (true);

			// A horn is taken only after the previous line has finished scrolling.
			if (Instance.cl.getState () == UIScrollMessageView.PlayState.STOP) {//停止状态才开始倒计时

				ChatManage.Horn mHorn = new ChatManage.Horn ();
				mHorn = ChatManage.Instance.HornList.Dequeue ();		
				UILaBa.Instance.m_LaBaChatList.Add (QColor.Yellow + mHorn.nick_name, mHorn.content);
				Debug.Log ("UILaBa.Instance.m_LaBaChatList" + UILaBa.Instance.m_LaBaChatList.GetBetterListCount ());
			}
		} else {

			// In these two states the banner hides once it is stopped and empty.
			if (AdminTools.Instance.GetGameStatus () == APPSTATUS.FIGHTGAMING || AdminTools.Instance.GetGameStatus () == APPSTATUS.GAMING) {
			
				if (UILaBa.Instance.labaControl.activeSelf) {

					if (Instance.cl.getState () == UIScrollMessageView.PlayState.STOP) {//停止状态才开始倒计时

						if (UILaBa.Instance.m_LaBaChatList.GetBetterListCount () == 0) {
							UILaBa.Instance.labaControl.SetActive (false);
							Debug.Log ("UILaBa.Instance.m_LaBaChatList" + UILaBa.Instance.m_LaBaChatList.GetBetterListCount ());
						}
					}
				}

			} else {
				if (!UILaBa.Instance.labaControl.activeSelf) {
					UILaBa.Instance.labaControl.SetActive (true);
				}
			}
		}
	}
	
}
