/*
 * Sends ranking and like requests to the game server and holds the session's like list.
 * SendRankingMSG only sends the request, and the replies arrive on handlers registered by the
 * ranking grids. Like requests go out through SendDianZanMsg or SendDianZanMsgForRoleMsd and come
 * back in PraiseInfoCallback, which shows a tip on the ranking screen and then saves
 * m_ListMeiLiIds through RankXML. The list is filled and updated through AddMeiLiItems and
 * SetMeiLiItemiSendID, matched by user_id.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 组队，点赞发送消息
/// </summary>
public class RankingConnect{
    
    #region 变量
    public GAME_RANK_TYPE type;              //当前客户端获取排行榜
    public int tagdianzan; //区分是在排行榜的点赞还是在组队里的点赞
    /// <summary>
    /// Must be assigned before AddMeiLiItems, GetMeiLiItems or SetMeiLiItemiSendID runs, since they
    /// loop over it directly; the save in PraiseInfoCallback skips a null list.
    /// </summary>
    public List<MeiLiItemIDs> m_ListMeiLiIds;
    private int DianZanFriendID; //点赞好友的id
    private MeiLiItem DianZanFriendItem;//被点赞的Item    
    private HaoYouItem DianzanHaoyouItem;
    /// <summary>
    /// When true, PraiseInfoCallback stores the result and returns before showing tips or saving
    /// the like list.
    /// </summary>
    public bool RoleMsgDianZan;
    public int result;
    #endregion

    //构造函数,添加协议回调
    public RankingConnect()
    {
        // Registered in the constructor, so with the singleton the praise handler is added once
        // per run.
        MyNet.GameMsgHandler.Instance.AddCustomHandler("gamelogic.friend.praise", new MyNet.GameMsgHandler.CustomHandler(PraiseInfoCallback));
    }

    //单例
    static RankingConnect mInstance = null;
    public static RankingConnect Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new RankingConnect();
            }
            return mInstance;
        }
    }
    /// <summary>
    /// 排行信息发送消息
    /// </summary>
    public void SendRankingMSG(GAME_RANK_TYPE _type)
    {

        // Score and charm rankings ask for positions 1 to 100, wealth and friend rankings for 1 to
        // 501; any other type sends nothing.
        switch (_type)
        {
            //请求发送 排行信息请求
            case GAME_RANK_TYPE.FengShu_RANK_POINT:

                JSONObject JsObjScore = new JSONObject(JSONObject.Type.OBJECT);
                JsObjScore.AddField("start", 1);
                JsObjScore.AddField("end", 100);
                MyNet.SocketClient.Instance.RequestAsyn("gamelogic.rank.getScoreRank", JsObjScore);
                break;
            //魅力排行
            case GAME_RANK_TYPE.MeiLi_RANK_POINT:
                JSONObject JsObjMeiLi = new JSONObject(JSONObject.Type.OBJECT);
                JsObjMeiLi.AddField("start", 1);
                JsObjMeiLi.AddField("end", 100);
                MyNet.SocketClient.Instance.RequestAsyn("gamelogic.rank.getMeiLiRank", JsObjMeiLi);
                break;
            //财富排行
            case GAME_RANK_TYPE.CaiFu_RANK_POINT:
                JSONObject JsObjCaiFu = new JSONObject(JSONObject.Type.OBJECT);
                JsObjCaiFu.AddField("start", 1);
                JsObjCaiFu.AddField("end", 501);
                MyNet.SocketClient.Instance.RequestAsyn("gamelogic.rank.getCreditRank", JsObjCaiFu);
                break;
            //好友排行
            case GAME_RANK_TYPE.HaoYou_RANK_POINT:
                JSONObject JsObjHaoYou = new JSONObject(JSONObject.Type.OBJECT);
                JsObjHaoYou.AddField("start", 1);
                JsObjHaoYou.AddField("end", 501);
                MyNet.SocketClient.Instance.RequestAsyn("gamelogic.rank.getFriendRank", JsObjHaoYou);
                break;
            default:
                break;

        }
    }
    //队员界面点赞的时候发送的消息
    public void SendDianZanMsgForRoleMsd(int friendId)
    {
        JSONObject JsObj = new JSONObject(JSONObject.Type.OBJECT);

        JsObj.AddField("friend_user_id", friendId);

        this.DianZanFriendID = friendId;

        UIMgr.Instance.ShowNetLoading();

        MyNet.SocketClient.Instance.RequestAsyn("gamelogic.friend.praise", JsObj);
    }
    //点赞的时候发送的消息
    public void SendDianZanMsg(MeiLiItem item,int friendId)
    {
        JSONObject JsObj = new JSONObject(JSONObject.Type.OBJECT);

        JsObj.AddField("friend_user_id", friendId);

        this.DianZanFriendItem = item;
        this.DianZanFriendID = friendId;

        UIMgr.Instance.ShowNetLoading();

        MyNet.SocketClient.Instance.RequestAsyn("gamelogic.friend.praise", JsObj);
    }
    /// <summary>
    /// 点赞返回
    /// </summary>
    /// <param name="cmd"></param>
    /// <param name="j"></param>
    void PraiseInfoCallback(int cmd, SimpleJSON.JSONNode j)
    {
        // result stays -1 when the reply has no result field; -1 or any code other than 0, 1 or 2
        // shows no tip, but the list is still saved.
        result = -1;
        if (j.HasField("result")) 
        {
            result = j.GetField("result").n;
        }
        if (RoleMsgDianZan)//队伍界面点赞
        {
            return;
        }
        //不是队界面点赞的话就是排行榜点赞，点赞时文字的处理时不同
        if (result == 1)
        {
            // Tips appear only while the ranking screen exists: going by their texts, 1 means
            // already liked, 0 means success and 2 means no likes left today.
            if (RankingParas.Instance != null)
            {              
               NoticeWindowsController.Instance.ShowTips("已经点过赞了");
            }
        }
        else if (result == 0)
        {
            if (RankingParas.Instance != null)
            {          
                NoticeWindowsController.Instance.ShowTips("点赞成功");                
            }
        }
        else if (result == 2)
        {
            if (RankingParas.Instance != null)
            {
                NoticeWindowsController.Instance.ShowTips("今天的点赞次数结束");
            }
        }

        // Runs after every reply that is not from the team screen, whatever the result code.
        RankXML.Instance.WriteMeiLiItems(m_ListMeiLiIds);
    }
    //添加受赞列表里的选项
    public void AddMeiLiItems(int user_id,int m_iSendID)
    {
        
        // The first entry per user_id wins: adding the same user again is ignored and leaves
        // m_iSendID unchanged, which SetMeiLiItemiSendID is for.
        for (int i = 0; i < m_ListMeiLiIds.Count;i++)
        {
            if (m_ListMeiLiIds[i].user_id == user_id)
            {
                return;
            }
        }
        MeiLiItemIDs MeiLiIDitem = new MeiLiItemIDs();
        MeiLiIDitem.user_id = user_id;
        MeiLiIDitem.m_iSendID = m_iSendID;
        m_ListMeiLiIds.Add(MeiLiIDitem);
    }
    //点赞之后由发送id变为收得id
    public int GetMeiLiItems(int user_id)
    {
        for (int i = 0; i < m_ListMeiLiIds.Count; i++)
        {
            if (m_ListMeiLiIds[i].user_id == user_id)
            {
                return m_ListMeiLiIds[i].m_iSendID;
            }
        }
        // 0 also stands for a user who is not in the list.
        return 0;
    }
    /// <summary>
    /// Updates the first matching entry only; an unknown user_id is ignored and no entry is added.
    /// </summary>
    public void SetMeiLiItemiSendID(int user_id, int m_iSendID)
    {
        for (int i = 0; i < m_ListMeiLiIds.Count; i++)
        {
            if (m_ListMeiLiIds[i].user_id == user_id)
            {
                m_ListMeiLiIds[i].m_iSendID= m_iSendID;
                return;
            }
        }
    }

    
}
