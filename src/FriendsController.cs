/*
 * Drives a friends panel with four loop scroll views, indexed 0 to 3: friends, recommended
 * players, incoming friend requests and the black list. Friends and black list data live in
 * AdminTools, while recommendations and requests are kept in this class and filled from server
 * replies. Requests go out through SocketClient, and replies arrive through GameMsgHandler
 * handlers bound in OnEnable and dropped in OnDisable, plus one-off handlers for the bulk actions.
 * When a list changes while its view has no cached transform, a dirty flag is set instead, and the
 * matching Fresh method later rebuilds that view and clears the flag.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
using System;
using MyNet;

/// <summary>
/// 好友列表控制
/// </summary>


public class FriendsController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so row buttons and other scripts can call into the live panel.
    /// </summary>
    public static FriendsController Instance;

    /// <summary>
    /// Number of pooled row widgets per list; the Set*Info methods map a data index to a widget by
    /// taking it modulo this value.
    /// </summary>
    public int m_iSubScrollNum = 5;

    /// <summary>
    /// Row widgets for each list, indexed by the modulo slot from the Set*Info methods, so each
    /// array needs at least m_iSubScrollNum entries.
    /// </summary>
    public ChangeTabButton[] m_SubFriendScroll;
    public ChangeTabButton[] m_SubRecommendScroll;
    public ChangeTabButton[] m_SubMessageScroll;
    public ChangeTabButton[] m_SubBlackScroll;

    /// <summary>
    /// Index 0 is friends, 1 recommendations, 2 requests and 3 the black list; a view whose
    /// m_cachedTransform is null is treated as not built yet.
    /// </summary>
    public UILoopScrollView[] m_LoopScrollView;



    public GameObject m_MeiLiResult;
    public UILabel m_MeiLiResultLabel;


    /// <summary>
    /// Recommended players from gamelogic.friend.ask, appended by HandleRecommendInfo;
    /// FreshRecommendData and a successful bulk request empty it.
    /// </summary>
    private List<MessageItem> m_ListRecommend = new List<MessageItem>();
    /// <summary>
    /// Incoming friend requests, filled from the message list and from single OnAskFriend pushes;
    /// its count drives the Tab2 badge.
    /// </summary>
    private List<MessageItem> m_ListMessage = new List<MessageItem>();

    /// <summary>
    /// One dirty flag per view, set when data changes while the view can't be redrawn and cleared
    /// by the matching Fresh method; OnEnable sets all four so each tab redraws on its first visit.
    /// </summary>
    private bool m_bFriendChange = true;
    private bool m_bReccomendChange = true;
    private bool m_bMessageChange = true;
    private bool m_bBlackChange = true;

    public UILabel friendlim;
    public UILabel friendnum;
    /// <summary>
    /// Id of the last single accept, read back in AgreeCallback to remove that player from the
    /// request and recommendation lists.
    /// </summary>
    public int ObjectFirendID;
    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        m_bFriendChange = true;
        m_bReccomendChange = true;
        m_bMessageChange = true;
        m_bBlackChange = true;

        //按照vip确定上限
      
        int lim = 100;
        // The friend cap is 100 plus a VIP bonus: VIP 1 gives 120, VIP 2 gives 150 and VIP 3 gives
        // 200, while any other VIP value keeps 100.
        if (ScoreMgr.Instance.GetVip() == 1)
        {
            lim += 20;
        }
        else if (ScoreMgr.Instance.GetVip() == 2)
        {
            lim += 50;
        }
        else if (ScoreMgr.Instance.GetVip() == 3)
        {
            lim += 100;
        }
        friendlim.text = lim.ToString();
        
        friendnum.text = AdminTools.Instance.m_ListFriends.Count.ToString();

        // Unity calls OnEnable before Start, so these handlers are bound before Start sends its
        // first requests and the first replies have a receiver.
        BindCallback();
	
        // Only the first built view, checked in order 0 to 3, is refreshed here; the others wait
        // for their Fresh call.
        if (m_LoopScrollView[0].m_cachedTransform != null)
        {
            m_LoopScrollView[0].RefreshData();
            m_LoopScrollView[0].UpdateListItem(AdminTools.Instance.m_ListFriends.Count);
        }
        else if (m_LoopScrollView[1].m_cachedTransform != null)
        {
            m_LoopScrollView[1].RefreshData();
            m_LoopScrollView[1].UpdateListItem(m_ListRecommend.Count);
        }
        else if (m_LoopScrollView[2].m_cachedTransform != null)
        {
            m_LoopScrollView[2].RefreshData();
            m_LoopScrollView[2].UpdateListItem(m_ListMessage.Count);
        }
        else if (m_LoopScrollView[3].m_cachedTransform != null)
        {
            m_LoopScrollView[3].RefreshData();
            m_LoopScrollView[3].UpdateListItem(AdminTools.Instance.m_ListBlacks.Count);
        }
    }
    public void freshFriendNum()
    {
        friendnum.text = AdminTools.Instance.m_ListFriends.Count.ToString();
    }
    void OnDisable()
    {
        // Unbinding stops replies from reaching a hidden panel, and the pending request count is
        // handed to AdminTools so it stays available while the panel is closed.
        DisableBind();
        AdminTools.Instance.FriendsMegNum = GetFriendMsg();       
    }
	// Use this for initialization
	void Start ()
    {
        // Both replies arrive asynchronously, in HandleMessageInfo and HandleRecommendInfo.
        GetMessageList();
        GetRecommandDataFromData();	
	}

    /// <summary>
    /// 请求推荐数据
    /// </summary>
    void GetRecommandDataFromData()
    {
        // HandleRecommendInfo hides this loading indicator when the reply arrives.
        UIMgr.Instance.ShowNetLoading();
        SocketClient.Instance.RequestAsyn("gamelogic.friend.ask", null);
    }

    //刷新好友推荐列表
    public void FreshRecommendData()
    {
        // The list and view are emptied first because replies append to m_ListRecommend, so stale
        // entries would otherwise stay alongside the new set.
        m_ListRecommend.Clear();
        m_LoopScrollView[1].UpdateListItem(0);
        GetRecommandDataFromData();
    }

    public void AddFriendRequest(int iFriendsId)
    {
        // Only forwards to AdminTools; the local lists are left unchanged.
        AdminTools.Instance.AddFriendId(iFriendsId);
    }

    public void AddAllFriendRequest()
    {
        // With no recommendations, a tip is shown and nothing is sent.
        if (m_ListRecommend.Count < 1)
        {
            NoticeWindowsController.Instance.ShowTips("没有可以申请加为好友的玩家！");
            return;
        }
        //一键申请好友
        JSONObject jsonRoot = new JSONObject();
        // The payload has the form {"ids":[id,...]}, with one id for every recommended player.
        JSONObject idsJsons = new JSONObject(JSONObject.Type.OBJECT);
        for (int i = 0; i < m_ListRecommend.Count; i++)
        {
            jsonRoot.Add(m_ListRecommend[i].FriendsId);
        }
        idsJsons.AddField("ids", jsonRoot);
        if (jsonRoot != null)
        {
            // The handler is added just before the request and removed in AllFriendRequestCB, so
            // it serves only this one reply.
            GameMsgHandler.Instance.AddCustomHandler("gamelogic.friend.askFriends", AllFriendRequestCB);
            SocketClient.Instance.RequestAsyn("gamelogic.friend.askFriends", idsJsons);
            UIMgr.Instance.ShowNetLoading();
        }
    }
    /// <summary>
    /// Result 1 opens the friend limit warning and keeps the list, while any other result shows the
    /// success tip and empties the recommendations. A reply without a result field only hides the
    /// loading indicator.
    /// </summary>
    void AllFriendRequestCB(int cmd, JSONNode j)
    {
        GameMsgHandler.Instance.RemoveCustomHandler("gamelogic.friend.askFriends", AllFriendRequestCB);
        UIMgr.Instance.HideNetLoading();
        if (j.HasField("result"))
        {
            if(j.GetField("result").n == 1) //20150730移动端确认用此方法判断对方是否达到好方上限
            {
                UIMgr.Instance.ShowUI(UIMgr.UIType.FriendLimitWarn);
            }
            else
            {
                NoticeWindowsController.Instance.ShowTips("一键申请好友成功！");
                m_ListRecommend.Clear();
                m_LoopScrollView[1].RefreshData();
                m_LoopScrollView[1].UpdateListItem(m_ListRecommend.Count);
            }
        }
    }

    /// <summary>
    /// Sends {"friend_user_id":id,"agree":1}; the local lists change only in AgreeCallback once the
    /// server answers.
    /// </summary>
    public void AcceptFriendRequest(int iFriendsId)
    {
        //发送
        AdminTools.Instance.isSelfADDFriendsSuccess = true;
        JSONObject jsonRoot = new JSONObject(JSONObject.Type.OBJECT);
        jsonRoot.AddField("friend_user_id", iFriendsId);

        jsonRoot.AddField("agree",1);
        ObjectFirendID = iFriendsId;

        UIMgr.Instance.ShowNetLoading();
        SocketClient.Instance.RequestAsyn("gamelogic.friend.agree", jsonRoot);
    }
    /// <summary>
    /// Reply to gamelogic.friend.agree: result 1 opens the limit warning, otherwise ObjectFirendID
    /// is removed from the request and recommendation lists. The badge is refreshed in every case.
    /// </summary>
    void AgreeCallback(int cmd,JSONNode jsonNode)
    {
        UIMgr.Instance.HideNetLoading();
        if (jsonNode.HasField("result"))
        {

            if (jsonNode.GetField("result").n == 1)//20150730移动端确认用此方法判断对方是否达到好方上限
            {
                UIMgr.Instance.ShowUI(UIMgr.UIType.FriendLimitWarn);
            }
            else
            {
                DeleteMessageItem(ObjectFirendID);
                DeleteRecommendList(ObjectFirendID);
            }
        }
        ShowMessageNumber();
    }
    public void AcceptAllFriendRequest()
    {
        if (m_ListMessage.Count < 1)
        {
            NoticeWindowsController.Instance.ShowTips("没有可以添加好友的玩家！");
            return;
        }
        //一键确认添加好友
        JSONObject jsonRoot = new JSONObject();
        JSONObject idsJsons = new JSONObject(JSONObject.Type.OBJECT);
        for (int i = 0; i < m_ListMessage.Count; i++)
        {
            jsonRoot.Add(m_ListMessage[i].FriendsId);
        }
        idsJsons.AddField("ids",jsonRoot);
        // The same ids payload as the bulk ask, with agree set to 1; ClearAllFriendRuquest sends
        // agree 0 instead.
        idsJsons.AddField("agree", 1);
        if (jsonRoot != null)
        {
            GameMsgHandler.Instance.AddCustomHandler("gamelogic.friend.agrees", AllFriendRequestAgreeOrRefuseCB);
            SocketClient.Instance.RequestAsyn("gamelogic.friend.agrees", idsJsons);
            UIMgr.Instance.ShowNetLoading();
        }
    }

    /// <summary>
    /// Rejects every pending request in one call and shares the gamelogic.friend.agrees reply
    /// handler with AcceptAllFriendRequest.
    /// </summary>
    public void ClearAllFriendRuquest()
    {
        if (m_ListMessage.Count < 1)
        {
            NoticeWindowsController.Instance.ShowTips("没有可以拒绝好友的玩家！");
            return;
        }
        //一键确认拒绝好友
        JSONObject jsonRoot = new JSONObject();
        JSONObject idsJsons = new JSONObject(JSONObject.Type.OBJECT);
        for (int i = 0; i < m_ListMessage.Count; i++)
        {
            jsonRoot.Add(m_ListMessage[i].FriendsId);
        }
        idsJsons.AddField("ids", jsonRoot);
        idsJsons.AddField("agree", 0);
        if (jsonRoot != null)
        {
            GameMsgHandler.Instance.AddCustomHandler("gamelogic.friend.agrees", AllFriendRequestAgreeOrRefuseCB);
            SocketClient.Instance.RequestAsyn("gamelogic.friend.agrees", idsJsons);
            UIMgr.Instance.ShowNetLoading();
        }
    }
    /// <summary>
    /// An overflow field opens the limit warning independently of the result check, so both
    /// branches can run for one reply. Result 0 shows the success tip and empties the request list.
    /// </summary>
    void AllFriendRequestAgreeOrRefuseCB(int cmd, JSONNode j)
    {
        GameMsgHandler.Instance.RemoveCustomHandler("gamelogic.friend.agrees", AllFriendRequestAgreeOrRefuseCB);
        UIMgr.Instance.HideNetLoading();
        if (j.HasField("result"))
        {
            if(j.HasField("overflow"))
            {
                UIMgr.Instance.ShowUI(UIMgr.UIType.FriendLimitWarn);
            }
            if (j.GetField("result").n == 0)
            {
                NoticeWindowsController.Instance.ShowTips("一键同意加为好友成功！");
                m_ListMessage.Clear();
                m_LoopScrollView[2].RefreshData();
                m_LoopScrollView[2].UpdateListItem(m_ListMessage.Count);
            }
        }
        ShowMessageNumber();
    }
    /// <summary>
    /// Removes the first entry with this id and ignores unknown ids; if view 1 is not built, only
    /// its dirty flag is set.
    /// </summary>
    public void DeleteRecommendList(int iFriendsId)
    {
        int index = m_ListRecommend.FindIndex(s => s.FriendsId == iFriendsId);
        if (index == -1)
        {
            return;
        }
        else
        {
            m_ListRecommend.RemoveAt(index);
            if (m_LoopScrollView[1].m_cachedTransform == null)
            {
                m_bReccomendChange = true;
            }
            else
            {
                m_LoopScrollView[1].RefreshData();
                m_LoopScrollView[1].UpdateListItem(m_ListRecommend.Count);
            }
        }
    }
    /// <summary>
    /// The rejection is applied to the local lists straight away, without waiting for the server
    /// reply.
    /// </summary>
    public void RejectFriendRequest(int iFriendsId)
    {
        JSONObject jsonRoot = new JSONObject(JSONObject.Type.OBJECT);
        jsonRoot.AddField("friend_user_id", iFriendsId);
        jsonRoot.AddField("agree", 0);
        UIMgr.Instance.ShowNetLoading();
        SocketClient.Instance.RequestAsyn("gamelogic.friend.agree", jsonRoot);

        DeleteMessageItem(iFriendsId);
        DeleteRecommendList(iFriendsId);

        ShowMessageNumber();
    }
    /// <summary>
    /// Unlike DeleteRecommendList, this redraws view 2 directly, without checking its cached
    /// transform.
    /// </summary>
    void DeleteMessageItem(int iFriendsId)
    {
        int index = m_ListMessage.FindIndex(s => s.FriendsId == iFriendsId);
        if (index == -1)
        {
            return;
        }
        m_ListMessage.RemoveAt(index);

        m_LoopScrollView[2].RefreshData();
        m_LoopScrollView[2].UpdateListItem(m_ListMessage.Count);
    }

    /// <summary>
    /// The Tab2/num badge shows the request count and is hidden at zero; both child paths must
    /// exist under this object.
    /// </summary>
    void ShowMessageNumber()
    {
        if (m_ListMessage.Count != 0)
        {
            transform.FindChild("Tab2/num/Label").GetComponent<UILabel>().text = m_ListMessage.Count.ToString();
            transform.FindChild("Tab2/num").gameObject.SetActive(true);
        }
        else
        {
            transform.FindChild("Tab2/num").gameObject.SetActive(false);
        }     
    }

    //刷新好友列表
    public void FreshFriendsList()
    {
        // Redraws only while the flag is set, so repeated calls with no changes in between do
        // nothing.
        if (m_bFriendChange)
        {
            m_LoopScrollView[0].RefreshData();
            m_LoopScrollView[0].UpdateListItem(AdminTools.Instance.m_ListFriends.Count);
            m_bFriendChange = false;
        }
    }

    public void FreshBlackList()
    {
        if (m_bBlackChange)
        {
            // Sorts the shared AdminTools black list in place, newest first by iTime: times 10 and
            // 30 end up as 30, 10.
            AdminTools.Instance.m_ListBlacks.Sort((FriendsItem a, FriendsItem b)=> 
            {
                return b.iTime - a.iTime;
            });
            m_LoopScrollView[3].RefreshData();
            m_LoopScrollView[3].UpdateListItem(AdminTools.Instance.m_ListBlacks.Count);
            m_bBlackChange = false;
        }        
    }

    //刷新推荐列表
    public void FreshRecommendList()
    {
        if (m_bReccomendChange)
        {
            m_LoopScrollView[1].RefreshData();
            m_LoopScrollView[1].UpdateListItem(m_ListRecommend.Count);
            m_bReccomendChange = false;
        }
    }

    //刷新消息列表
    public void FreshMessageList()
    {
        if (m_bMessageChange)
        {
            m_LoopScrollView[2].RefreshData();
            m_LoopScrollView[2].UpdateListItem(m_ListMessage.Count);
            m_bMessageChange = false;
        }
    }

    void GetMessageList()
    {
        UIMgr.Instance.ShowNetLoading();
        // The reply is handled by HandleMessageInfo.
        SocketClient.Instance.RequestAsyn("gamelogic.friend.message", null);
    }

    void BindCallback()
    {
        // Each handler added here has a matching RemoveCustomHandler in DisableBind, and the two
        // methods must keep the same five pairs.
        GameMsgHandler.Instance.AddCustomHandler("gamelogic.friend.ask", HandleRecommendInfo);
        GameMsgHandler.Instance.AddCustomHandler("gamelogic.friend.message", HandleMessageInfo);
        GameMsgHandler.Instance.AddCustomHandler("gamelogic.friend.praise", PraiseInfoCallback);
        GameMsgHandler.Instance.AddCustomHandler("OnAskFriend", HandleSingleMessageInfo);
        GameMsgHandler.Instance.AddCustomHandler("gamelogic.friend.agree", AgreeCallback);
    }

    void DisableBind()
    {
        GameMsgHandler.Instance.RemoveCustomHandler("gamelogic.friend.agree", AgreeCallback);
        GameMsgHandler.Instance.RemoveCustomHandler("gamelogic.friend.ask", HandleRecommendInfo);
        GameMsgHandler.Instance.RemoveCustomHandler("gamelogic.friend.message", HandleMessageInfo);
        GameMsgHandler.Instance.RemoveCustomHandler("gamelogic.friend.praise", PraiseInfoCallback);
        GameMsgHandler.Instance.RemoveCustomHandler("OnAskFriend", HandleSingleMessageInfo);
    }

    /// <summary>
    /// Called for each visible row with its data index, so with 5 widgets index 7 fills widget 2.
    /// It returns without drawing when the slot number is not below the friend count.
    /// </summary>
    public void SetFriendInfo(int iIndex)
    {
        int newIndex = iIndex % m_iSubScrollNum; 

        if (newIndex >= AdminTools.Instance.m_ListFriends.Count)
        {
            return;
        }

        string strName = AdminTools.Instance.m_ListFriends[iIndex].FriendsName;
        int score = AdminTools.Instance.m_ListFriends[iIndex].iScore;
        m_SubFriendScroll[newIndex].ShowInfo(AdminTools.Instance.m_ListFriends[iIndex].FriendsId, strName, score, iIndex, AdminTools.Instance.m_ListFriends[iIndex].iSent,AdminTools.Instance.m_ListFriends[iIndex].ivip,
            AdminTools.Instance.m_ListFriends[iIndex].ilever, AdminTools.Instance.m_ListFriends[iIndex].itouxiang);
    }

    public void SetRecommendInfo(int iIndex)
    {
        int newIndex = iIndex % m_iSubScrollNum; 

        if (newIndex >= m_ListRecommend.Count)
        {
            return;
        }

        string strName = m_ListRecommend[iIndex].FriendsName;
        int score = m_ListRecommend[iIndex].iScore;
        m_SubRecommendScroll[newIndex].ShowInfo(m_ListRecommend[iIndex].FriendsId, strName, score, iIndex, m_ListRecommend[iIndex].iVip, m_ListRecommend[iIndex].ilever, m_ListRecommend[iIndex].iTouxiang);
    }

    public void SetMessageInfo(int iIndex)
    {
        int newIndex = iIndex % m_iSubScrollNum; 

        if (newIndex >= m_ListMessage.Count)
        {
            return;
        }

        string strName = m_ListMessage[iIndex].FriendsName;
        int score = m_ListMessage[iIndex].iScore;
        m_SubMessageScroll[newIndex].ShowInfo((m_ListMessage[iIndex].FriendsId), strName, score, iIndex, m_ListMessage[iIndex].iVip,m_ListMessage[iIndex].ilever, m_ListMessage[iIndex].iTouxiang);
    }

    /// <summary>
    /// Uses the same argument layout as the recommendation rows, with 0 in the VIP and avatar
    /// positions.
    /// </summary>
    public void SetBlackInfo(int iIndex)
    { 
        int newIndex = iIndex % m_iSubScrollNum; 
        if (newIndex >= AdminTools.Instance.m_ListBlacks.Count)
        {
            return;
        }

        string strName = AdminTools.Instance.m_ListBlacks[iIndex].FriendsName;
        int score = AdminTools.Instance.m_ListBlacks[iIndex].iScore;
        m_SubBlackScroll[newIndex].ShowInfo(AdminTools.Instance.m_ListBlacks[iIndex].FriendsId, strName, score, iIndex,0,AdminTools.Instance.m_ListBlacks[iIndex].ilever,0);
    }

    /// <summary>
    /// Appends each friends entry that has nick_name, user_id, avatar_id, max_score and vip, and
    /// skips entries missing any of them. The built view is redrawn; an unbuilt one is marked
    /// dirty.
    /// </summary>
    private void HandleRecommendInfo(int cmd, JSONNode j)
    {
        UIMgr.Instance.HideNetLoading();
        //转换
        if (j.HasField("friends"))
        {
            JSONNode requests = j.GetField("friends");
            if (requests != null && requests.type == typeof(JSONArray))
            {
                JSONNode[] reqeustArray = requests.list.ToArray();
                for (int i = 0; i < reqeustArray.Length; i++)
                {
                    if (reqeustArray[i].HasField("nick_name")
                        && reqeustArray[i].HasField("user_id")
                        && reqeustArray[i].HasField("avatar_id")
                        && reqeustArray[i].HasField("max_score")
                        && reqeustArray[i].HasField("vip")
                        )
                    {
                        string strName = reqeustArray[i].GetField("nick_name").str;
                        int friendId = reqeustArray[i].GetField("user_id").n;
                        int friendavatar = reqeustArray[i].GetField("avatar_id").n;
                        int score = reqeustArray[i].GetField("max_score").n;
                        int ivip = reqeustArray[i].GetField("vip").n;
                        int ilever = reqeustArray[i].GetField("level").n;
                        // avatar_id supplies both friendavatar and itouxiang.
                        int itouxiang = reqeustArray[i].GetField("avatar_id").n;
                        m_ListRecommend.Add(new MessageItem(friendId,friendavatar, strName, score, ivip, 0, ilever,itouxiang));
                    }                
                }

                if (m_LoopScrollView[1].m_cachedTransform != null)
                {
                    m_LoopScrollView[1].RefreshData();
                    m_LoopScrollView[1].UpdateListItem(m_ListRecommend.Count);
                }
                else
                {
                    m_bReccomendChange = true;
                }

            }
        }
    }
    /// <summary>
    /// Also updates the friend count label, but only when view 0 is built; otherwise it just marks
    /// the view dirty.
    /// </summary>
    public void RefreshFriendScroll()
    {
        if (m_LoopScrollView[0].m_cachedTransform != null)
        {
            m_LoopScrollView[0].RefreshData();
            m_LoopScrollView[0].UpdateListItem(AdminTools.Instance.m_ListFriends.Count);
            friendnum.text = AdminTools.Instance.m_ListFriends.Count.ToString();
        }
        else
        {
            m_bFriendChange = true;
        }
    }
    /// <summary>
    /// Like HandleRecommendInfo, but it also requires time and appends to m_ListMessage without
    /// clearing it. The badge updates even when no entry was added, while sorting and redrawing
    /// happen only when one was.
    /// </summary>
    private void HandleMessageInfo(int cmd, JSONNode j)
    {
        UIMgr.Instance.HideNetLoading();
        //转换
        if (j.HasField("requests"))
        {
            JSONNode requests = j.GetField("requests");
            if (requests != null && requests.type == typeof(JSONArray))
            {
                bool bHaveListData = false;
                JSONNode[] reqeustArray = requests.list.ToArray();
                for (int i = 0; i < reqeustArray.Length; i++)
                {
                    if (reqeustArray[i].HasField("friend_nick_name")
                        && reqeustArray[i].HasField("friend_user_id")
                        && reqeustArray[i].HasField("friend_avatar_id")
                        && reqeustArray[i].HasField("max_score")
                        && reqeustArray[i].HasField("time")
                        && reqeustArray[i].HasField("vip")
                        )
                    {
                        string strName = reqeustArray[i].GetField("friend_nick_name").str;
                        int friendId = reqeustArray[i].GetField("friend_user_id").n;
                        int friendavatar = reqeustArray[i].GetField("friend_avatar_id").n;
                        int score = reqeustArray[i].GetField("max_score").n;
                        int itime = reqeustArray[i].GetField("time").n;
                        int ivip = reqeustArray[i].GetField("vip").n;
                        int ilever = reqeustArray[i].GetField("level").n;
                        int itouxiang = reqeustArray[i].GetField("avatar_id").n;
                        m_ListMessage.Add(new MessageItem(friendId, friendavatar, strName,score, ivip, itime, ilever,itouxiang));
                        bHaveListData = true;
                    }
                }

                ShowMessageNumber();

                if (bHaveListData)
                {
                    // Sorts descending by iTime, so times 5 and 9 end up as 9, 5.
                    m_ListMessage.Sort((MessageItem a, MessageItem b) => { return b.iTime - a.iTime; });
                    if (m_LoopScrollView[2].m_cachedTransform != null)
                    {
                        m_LoopScrollView[2].RefreshData();
                        m_LoopScrollView[2].UpdateListItem(m_ListMessage.Count);
                    }
                    else
                    {
                        m_bMessageChange = true;
                    }
                }
            }
        }
    }
    public void RemoveAllBlackList()
    {
        // AdminTools does the clearing; this method only redraws view 3 or marks it dirty.
        AdminTools.Instance.RemoveAllBlackList();
        if (m_LoopScrollView[3].m_cachedTransform != null)
        {
            m_LoopScrollView[3].RefreshData();
            m_LoopScrollView[3].UpdateListItem(AdminTools.Instance.m_ListBlacks.Count);
        }
        else
        {
            m_bBlackChange = true;
        }
    }
    /// <summary>
    /// Handles one pushed request: vip is fixed at 0 and the time comes from update_time. The entry
    /// goes to the end of the list without a re-sort.
    /// </summary>
    void HandleSingleMessageInfo(int cmd, JSONNode j)
    {
        UIMgr.Instance.HideNetLoading();
        //转换
        if (j.HasField("friend_nick_name")
                        && j.HasField("friend_user_id")
                        && j.HasField("friend_avatar_id")
                        && j.HasField("max_score"))
        {
            string strName = j.GetField("friend_nick_name").str;
            int friendId = j.GetField("friend_user_id").n;
            int friendavatar = j.GetField("friend_avatar_id").n;
            int score = j.GetField("max_score").n;
            int itime = j.GetField ( "update_time" ).n;
            int ivip = 0;
            int ilever = j.GetField("level").n;
            int itouxiang = j.GetField("avatar_id").n;
            m_ListMessage.Add(new MessageItem(friendId,friendavatar, strName, score, ivip, itime,ilever,itouxiang));
            ShowMessageNumber();

            if (m_LoopScrollView[2].m_cachedTransform != null)
            {
                m_LoopScrollView[2].RefreshData();
                m_LoopScrollView[2].UpdateListItem(m_ListMessage.Count);
            }
            else
            {
                m_bMessageChange = true;
            }       
        }
    }

    /// <summary>
    /// iSent is set on the friend before the request goes out, and PraiseInfoCallback never reverts
    /// it; an id not in the friend list sends nothing.
    /// </summary>
    public void DianZan(int iFriendsId)
    {
        int index = AdminTools.Instance.m_ListFriends.FindIndex(s => s.FriendsId == iFriendsId);
        if (index == -1)
        {
            return;
        }
        AdminTools.Instance.m_ListFriends[index].iSent = 1;
        SendDianZanMsg(iFriendsId);
    }

    /// <summary>
    /// Redraws view 3 from the AdminTools black list and leaves m_bBlackChange unchanged.
    /// </summary>
    public void RefreshBlackScroll()
    {
        if(m_LoopScrollView[3].transform!=null)
        {
            m_LoopScrollView[3].RefreshData();
            m_LoopScrollView[3].UpdateListItem(AdminTools.Instance.m_ListBlacks.Count);
        }
    }

    public void SendDianZanMsg(int friendId)
    {
        JSONObject jsonRoot = new JSONObject(JSONObject.Type.OBJECT);
        jsonRoot.AddField("friend_user_id", friendId);
        UIMgr.Instance.ShowNetLoading();
        SocketClient.Instance.RequestAsyn("gamelogic.friend.praise", jsonRoot);
    }

    /// <summary>
    /// result stays -1 when the field is missing, and then no tip is shown; 0 means success, 1
    /// already praised and 2 the daily limit reached.
    /// </summary>
    void PraiseInfoCallback(int cmd, JSONNode j)
    {
        UIMgr.Instance.HideNetLoading();

        int result = -1;
        if (j.HasField("result"))
        {
            result = j.GetField("result").n;
        }

        if (1 == result)
        {
            //"已经点过赞了"
            NoticeWindowsController.Instance.ShowTips("已经点过赞了");
        }
        else if (0 == result)
        {
            //"点赞成功"
            NoticeWindowsController.Instance.ShowTips("点赞成功");
        }
        else if (2 == result)
        {
            NoticeWindowsController.Instance.ShowTips("今天的点赞次数结束");
        }

    }

    /// <summary>
    /// Unity objects test false when unassigned or destroyed, so a missing reference just skips
    /// that step.
    /// </summary>
    void SetMeiLiResultTips(string text)
    {
        if (m_MeiLiResult )
        {
            m_MeiLiResult.SetActive(true);

            if (m_MeiLiResultLabel)
            {
                m_MeiLiResultLabel.text = text;
            }
        }
    }

    /// <summary>
    /// OnDisable reads this to publish the pending request count.
    /// </summary>
    public int GetFriendMsg()
    {
        return m_ListMessage.Count;
    }
 
}
