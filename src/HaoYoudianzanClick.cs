/*
 * Praise button on a friend row. A click logs a statistic, sends a praise request for the row's
 * user and hides the button. Once HaoYouDianzan has registered it, PraiseInfoCallbackhaoyou hides
 * the loading indicator and shows a tip for the result.
 */
using UnityEngine;
using MyNet;
using SimpleJSON;

public class HaoYoudianzanClick : MonoBehaviour {
		public static HaoYoudianzanClick instance;
		public  HaoYouItem item;
		public  bool isFirstHaoYou;
		
		
		void OnClick()
		{
		GameDataStatistics.Intance.RankingDianzuanData ();
		
		SendDianZanMsgHaoyou (item.user_id);
		gameObject.SetActive (false);
		isFirstHaoYou = true;

		}
		void Awake()
		{
				// Every Awake overwrites this, so it points to the most recently awakened button.
				instance = this;
		}
		


	public void HaoYouDianzan()
		{
		MyNet.GameMsgHandler.Instance.AddCustomHandler ("gamelogic.friend.praise", PraiseInfoCallbackhaoyou);
		}
		
		public void SendDianZanMsgHaoyou(int friendId)
		{
				JSONObject json=new JSONObject(JSONObject.Type.OBJECT);
				json.AddField ("friend_user_id", friendId);
				UIMgr.Instance.ShowNetLoading();
				SocketClient.Instance.RequestAsyn("gamelogic.friend.praise", json);
		}
		
		public void PraiseInfoCallbackhaoyou(int cmd,JSONNode j)
		{
				UIMgr.Instance.HideNetLoading();
		int result = -1; //接口返会1表示当天已赞过 2 表示今天的点赞次数结束
				// Without a result field the value stays -1 and no tip appears, but the loading
				// indicator is still hidden.
				if (j.HasField ("result")) {
						result = j.GetField ("result").n;
				}
		
				if (result == 1) {
						NoticeWindowsController.Instance.ShowTips ("已经点过赞了");
				} else if (result == 0) {
						NoticeWindowsController.Instance.ShowTips ("点赞成功");
				} else if (result == 2) {
						NoticeWindowsController.Instance.ShowTips ("今天的点赞次数结束");
				}
		
		}
	}
