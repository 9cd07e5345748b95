/*
 * The sign-in request (gamelogic.signin.submit) and its reply. submit() signs today (no body);
 * SendMsg(state, index) signs day index of the month ({type, day}; a past day is a make-up sign).
 * Reply: result 0 signed (1 signed already, 2 not enough diamonds), item_id and count of the
 * prize, optionally day (days signed in a row before today), continuous and cumulative (this
 * month's counts). A success marks today signed, redraws the panel and shows the sign reward.
 */
using UnityEngine;
using MyNet;

public class UISignButtonNet
{
    public enum ButtonState
    {
        Sign,   //签到
        ReSign, //补签
    }

    public static UISignButtonNet sInstance = new UISignButtonNet();

    public int resultcounts;  //奖励数量
    public int resultitemIds; //奖励道具Id

    private UISignButtonNet()
    {
        GameMsgHandler.Instance.AddCustomHandler("gamelogic.signin.submit", SubmitCB);
    }

    public static UISignButtonNet Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = new UISignButtonNet();
            }
            return sInstance;
        }
    }

    //今天签到
    public void submit()
    {
        SocketClient.Instance.RequestAsyn("gamelogic.signin.submit", null);
        UIMgr.Instance.ShowNetLoading();
    }

    //签到或补签某一天
    public void SendMsg(ButtonState state, int index)
    {
        JSONObject obj = new JSONObject(JSONObject.Type.OBJECT);
        obj.AddField("type", (int)state);
        obj.AddField("day", index);
        SocketClient.Instance.RequestAsyn("gamelogic.signin.submit", obj);
        UIMgr.Instance.ShowNetLoading();
    }

    void SubmitCB(int cmd, SimpleJSON.JSONNode j)
    {
        UIMgr.Instance.HideNetLoading();
        int result = -1;
        if (j.HasField("result"))
        {
            result = j.GetField("result").n;
        }
        if (result != 0)
        {
            if (result == 1)
            {
                NoticeWindowsController.Instance.ShowTips("今天已经签到过了!");
            }
            else if (result == 2)
            {
                NoticeWindowsController.Instance.ShowTips("钻石不足,请充值后再试!");
            }
            else
            {
                NoticeWindowsController.Instance.ShowTips("签到失败!");
            }
            return;
        }

        resultitemIds = j.HasField("item_id") ? j.GetField("item_id").n : 0;
        resultcounts = j.HasField("count") ? j.GetField("count").n : 0;
        if (j.HasField("day"))
        {
            GameMessageMgr.Instance.xinSignDay = j.GetField("day").n;
        }
        GameMessageMgr.Instance.SignState = 1;

        if (SignRootNode.Instance != null)
        {
            if (j.HasField("continuous"))
            {
                SignRootNode.Instance.mContinuousCount = j.GetField("continuous").n;
            }
            if (j.HasField("cumulative"))
            {
                SignRootNode.Instance.mCumulativeCount = j.GetField("cumulative").n;
            }
            SignRootNode.Instance.XinSign();
        }

        RewardPanelController.Instance.ShowSignReward();
    }
}
