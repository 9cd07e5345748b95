/*
 * Sends prize-claim requests for an activity and keeps the server's reply. The constructor
 * registers GetPrizeCB for the getPrize route, so replies land in mGetPrize, while GetPrize
 * remembers the last requested activity ID.
 */
using UnityEngine;
using MyNet;
using SimpleJSON;

public class ActivitySendMsg
{
		private static ActivitySendMsg sInstance = new ActivitySendMsg();
		public int mCurrentActivityID;
		public JSONNode mGetPrize =new JSONNode();
		public JSONNode mUpdateProgress = new JSONNode();
		private ActivitySendMsg()
		{
				GameMsgHandler.Instance.AddCustomHandler("gamelogic.activity.getPrize", GetPrizeCB);
		}

		public static ActivitySendMsg Instance
		{
				get
				{ 
						if (sInstance == null) {
								sInstance = new ActivitySendMsg ();
						}
						return sInstance; 
				}
		}

		public void UpdateProgress(JSONObject j)
		{
		}

		/// <summary>
		/// Claims the prize of activity 10001 if it appears in finish_activity, stopping at the
		/// first match.
		/// </summary>
		private void UpdateProgressCb(int cmd, JSONNode j)
		{
				mUpdateProgress = j;
				JSONArray m  = j.GetField("finish_activity").list;
				foreach (JSONNode key in m) 
				{
						if(key.n == 10001)
						{
								GetPrize(10001);
								break;
						}
				}
		}

		public void GetPrize(int activeID)
		{
				mCurrentActivityID = activeID;
					JSONObject j = new JSONObject();
				j.AddField("activity_id", activeID);
				SocketClient.Instance.RequestAsyn("gamelogic.activity.getPrize", j); 
		}

		private void GetPrizeCB(int cmd, SimpleJSON.JSONNode j)
		{
				mGetPrize = j;
		}

		
}
