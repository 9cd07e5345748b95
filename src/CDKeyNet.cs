/*
 * Sends a redemption code to the server and handles the useCode reply. Result 0 shows the reward
 * panel keyed by the code's first four characters, and results 2 to 5 set the matching notice on
 * CDKeyWidget.
 */
using UnityEngine;
using MyNet;
using SimpleJSON;
public class CDKeyNet
{
	private static CDKeyNet sInstance=new CDKeyNet();

	private string mSaveIndex;
	private CDKeyNet()
	{
		GameMsgHandler.Instance.AddCustomHandler("gamelogic.activity.useCode",NetCallback);
	}

	public static CDKeyNet Instance
	{
		get{ 
			if (sInstance == null) {
				sInstance = new CDKeyNet ();
			}
					return sInstance; 
		}

	}

	void NetCallback(int cmd, SimpleJSON.JSONNode j)
	{
		// A reply without "result" stays -1 and, like any unlisted code, changes nothing on
		// screen.
		int result = -1;
		if (j.HasField ("result")) {
			result = j.GetField ("result").n;
		}

		switch (result)
		{
			case 0: //兑换成功
				//奖励提示框
				RewardPanelController.Instance.ShowReward(mSaveIndex);
				UIMgr.Instance.ShowUI(UIMgr.UIType.RewardPanel);
			break;
			
			case 2:
				CDKeyWidget.Instance.SetNoticeLabel(CDKeyWidget.InputNotice.hasBeenUsed);
			break;
			
			case 3:
				CDKeyWidget.Instance.SetNoticeLabel(CDKeyWidget.InputNotice.hasBeenReceived);
			break;
			
			case 4: //兑换码已过期
				CDKeyWidget.Instance.SetNoticeLabel(CDKeyWidget.InputNotice.overdue);
			break;
			
			case 5: //兑换码不存在
				CDKeyWidget.Instance.SetNoticeLabel(CDKeyWidget.InputNotice.noExsit);
			break;
			
			default:
				break;
		}
	}

	public void SendMsg(string s)
	{
		// The code needs at least four characters here; CDkeyButton only sends it after the
		// 16-character check passes.
		mSaveIndex = s.Substring(0,4);
		JSONObject j = new JSONObject ();
		j.AddField ("code", s);
		SocketClient.Instance.RequestAsyn ("gamelogic.activity.useCode",j);
	}
}
