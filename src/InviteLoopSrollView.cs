/*
 * Fills a recycled NGUI grid of friend rows for invites. Awake gathers the grid's children as
 * widgets. On the first Start, and on each later enable, the online-friends request is sent while
 * a loading indicator shows. HandleIsOnline records the online user ids, writes each friend from
 * AdminTools.m_ListFriends into a row via SetInfo, then activates one row per friend.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UIGrid))]
public class InviteLoopSrollView : MonoBehaviour
{
    /// <summary>
    /// 循环列表数
    /// </summary>
    public SetInviteInfo[] m_InviteScroll;

    /// <summary>
    /// 循环次数
    /// </summary>
    private int m_iLoopNum = 7;

    /// <summary>
    /// Holds cell width and height, then 1 in z for horizontal or in w for vertical arrangement.
    /// </summary>
    private Vector4 m_posParam;
    [HideInInspector]
    public Transform m_cachedTransform;

    private List<UIWidget> m_itemList = new List<UIWidget>();
    private int m_startIndex = 0;
    private int m_MaxCount;

    public UIScrollView m_scrollView;

    private bool m_bInit = false;
    private void Awake()
    {
      
        m_cachedTransform = transform;
        m_scrollView = m_cachedTransform.parent.GetComponent<UIScrollView>();
        // Requires the parent to carry a UIScrollView with a UIPanel, where cull-while-dragging is
        // switched on.
        m_scrollView.GetComponent<UIPanel>().cullWhileDragging = true;
        UIGrid grid = GetComponent<UIGrid>();
        float itemW = grid.cellWidth;
        float itemH = grid.cellHeight;

        m_posParam = new Vector4(itemW, itemH,
            grid.arrangement == UIGrid.Arrangement.Horizontal ? 1 : 0,
            grid.arrangement == UIGrid.Arrangement.Vertical ? 1 : 0);

        Init();
    }

    void Start()
    {
        MyNet.GameMsgHandler.Instance.AddCustomHandler("gamelogic.friend.requestLogin", HandleIsOnline);

        // The loop count becomes the number of SetInviteInfo rows, replacing the default of 7.
        m_iLoopNum = m_InviteScroll.Length;
        // Unity runs OnEnable before Start, so the first request comes from here and OnEnable only
        // sends on later enables.
        if (!m_bInit)
        {
            m_onlineID.Clear();
            MyNet.SocketClient.Instance.RequestAsyn("gamelogic.friend.requestLogin", null);
            UIMgr.Instance.ShowNetLoading();
            m_bInit = true;
        }

    
    }

    private void OnDisable()
    {
        MyNet.GameMsgHandler.Instance.RemoveCustomHandler("gamelogic.friend.requestLogin",HandleIsOnline);
    }

    private void OnEnable()
    {
        if (m_bInit)
        {
            MyNet.GameMsgHandler.Instance.AddCustomHandler("gamelogic.friend.requestLogin", HandleIsOnline);
            m_onlineID.Clear();
            UIMgr.Instance.ShowNetLoading();
            MyNet.SocketClient.Instance.RequestAsyn("gamelogic.friend.requestLogin", null);
        }
    }

    /// <summary>
    /// Cleared before each request so replies do not pile up duplicate ids.
    /// </summary>
    public List<int> m_onlineID;
    private void HandleIsOnline(int cmd, SimpleJSON.JSONNode j)
    {
        UIMgr.Instance.HideNetLoading();
        if (j.HasField("friends"))
        {
            SimpleJSON.JSONNode arr = j.GetField("friends");
            // Entries lacking user_id are skipped; a missing or non-array friends field leaves the
            // list empty.
            if (arr != null && arr.type == typeof(SimpleJSON.JSONArray))
            {
                SimpleJSON.JSONNode[] list = arr.list.ToArray();
                for (int i = 0; i < list.Length; i++)
                {
                    if (list[i].HasField("user_id"))
                    {
                        int friendID = list[i].GetField("user_id").n;
                        m_onlineID.Add(friendID);
                    }
                }
            }
        }
        RefreshData();
        // Rows are activated for the full friend count, not just the online friends.
        UpdateListItem(AdminTools.Instance.m_ListFriends.Count);
        
    }
  

    public void Init()
	{
		m_itemList.Clear();
        for (int i = 0; i < m_cachedTransform.childCount; ++i)
		{
			Transform itemTr = m_cachedTransform.GetChild(i);
			UIWidget item = itemTr.GetComponent<UIWidget>();
			if (item == null)
			{
				item = itemTr.gameObject.AddComponent<UIWidget>();
			}
			// Names each widget by its position, matching the names UpdateListItem assigns.
			item.name = m_itemList.Count.ToString();
			m_itemList.Add(item);
		}
	}

    /// <summary>
    /// 刷新列表数据
    /// </summary>
    public void RefreshData()
    {
        for (int iIndex = 0; iIndex < m_itemList.Count; iIndex++)
        {
            SetInfo(iIndex);
        }
    }

    /// <summary>
    /// 设置每一个循环列的数据信息
    /// </summary>
    /// <param name="iIndex">List的索引</param>
    private void SetInfo(int iIndex)
    {
        bool bonline = false;
        // The row index wraps by m_iLoopNum; with 7 rows, list index 9 maps to row 2.
        int num = iIndex % m_iLoopNum;
        // Rows past the friend count are not written; with 3 friends, rows 3 to 6 are skipped.
        if (iIndex >= AdminTools.Instance.m_ListFriends.Count)
            return;
        // Linear search: a friend counts as online when its FriendsId appears in m_onlineID.
        foreach (int ionline in m_onlineID)
        {
            if (AdminTools.Instance.m_ListFriends[iIndex].FriendsId == ionline)
            {
                bonline = true;
                break;
            }
        }
        m_InviteScroll[num].ShowInviteInfo(AdminTools.Instance.m_ListFriends[iIndex].FriendsId,
                AdminTools.Instance.m_ListFriends[iIndex].FriendsName, AdminTools.Instance.m_ListFriends[iIndex].iScore,
                bonline, AdminTools.Instance.m_ListFriends[iIndex].ilever,
                AdminTools.Instance.m_ListFriends[iIndex].itouxiang, AdminTools.Instance.m_ListFriends[iIndex].ivip);
    }

    /// <summary>
    /// 初始化好友数量
    /// </summary>
    /// <param name="_count"></param>

    public void UpdateListItem(int _count)
    {
        m_startIndex = 0;
        m_MaxCount = _count;

        for (int i = 0; i < m_itemList.Count; ++i)
        {
            UIWidget item = m_itemList[i];
            item.name = i.ToString();
            item.Invalidate(true);
            // Only the first _count widgets stay active; with 3 friends and 7 items, items 0 to 2
            // show.
            NGUITools.SetActive(item.gameObject, i < _count);
        }
    }
    /// <summary>
    /// 邀请所有人
    /// </summary>
    public void InviteAllRuquest()
    {
        // Fixed at the first six rows, so the array needs at least six entries; only active rows
        // send, through the SendInviteRequest on Tab2Sprite/button.
        for (int i = 0; i < 6; i++)
        {
            if (m_InviteScroll[i].gameObject.activeSelf)
                m_InviteScroll[i].transform.FindChild("Tab2Sprite").FindChild("button")
                .GetComponent<SendInviteRequest>().InviteRuquest();
        }
    }
}
