/*
 * Singleton that requests an activity's prize from the server and handles the reply. Its
 * constructor registers the reply handler with GameMsgHandler, so the handler is in place once the
 * class is first used.
 */
using UnityEngine;
using MyNet;
using SimpleJSON;

public class ActivityGetPrize{

	private static ActivityGetPrize sInstance = new ActivityGetPrize();
	public static ActivityGetPrize Instance
	{
		get
		{
			if(sInstance==null)
			{
				sInstance = new ActivityGetPrize();
			}
			return sInstance;
		}
	}
	public int mCurrentActivityID;

	private ActivityGetPrize()
	{
		GameMsgHandler.Instance.AddCustomHandler("gamelogic.activity.getPrize",Net_Callback);
	}
	public void SendMsg(int activeID)
	{
		// Remembers which activity the pending request is for.
		mCurrentActivityID = activeID;
		JSONObject json = new JSONObject();
		json.AddField("activity_id", activeID);
		SocketClient.Instance.RequestAsyn("gamelogic.activity.getPrize", json);
	}
	
	private void Net_Callback(int cmd, JSONNode j)
	{
		// Stays -1 when the reply has no "result" field.
		int result = -1;
		if(j.HasField("result"))
		{
			result = j.GetField("result").n;
		}
		if(result == 0)
		{
			//领取奖励成功

		}
		else if(result == 1)
		{
			//领取奖励失败
			
		}
	}
}
