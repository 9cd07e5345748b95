/*
 * Recycles a fixed set of grid children to show a longer list in the parent scroll view. Init
 * collects the children as items named by their index, and UpdateListItem resets them for a data
 * count. In each LateUpdate where exactly one end item is visible, the item at the other end moves
 * past it and FriendsController fills it with the data index it now shows. m_iType picks the list,
 * and item names carry the data index between frames.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(UIGrid))]
public class UILoopScrollView : MonoBehaviour
{

   
    public delegate void OnItemChange(GameObject go);  //滚动条目移动回调 	  
    public delegate void OnClickItem(GameObject go, int i); //点击条目回调

    private Vector4 m_posParam; //索引宽度，索引高度，（1/0）标识横向滚动，（1/0）标识纵向滚动，

    private List<UIWidget> m_itemList = new List<UIWidget>();

    [HideInInspector]
    public Transform m_cachedTransform;

    public FriendsController m_FriendsControl;

    private int m_startIndex;
    private int m_MaxCount;

    private OnItemChange m_pItemChangeCallBack;
    private OnClickItem m_pOnClickItemCallBack;

    public UIScrollView m_scrollView;


    public int m_iType;//刷新类型  0是好友 1是陌生人 2是消息 3黑名单

    void Awake()
    {
        m_cachedTransform = transform;
        // The parent must carry a UIScrollView and a UIPanel.
        m_scrollView = m_cachedTransform.parent.GetComponent<UIScrollView>();
        m_scrollView.GetComponent<UIPanel>().cullWhileDragging = true;


        UIGrid grid = GetComponent<UIGrid>();
        // z is 1 only for Horizontal and w is 1 only for Vertical. The step in LateUpdate
        // therefore moves along x by cellWidth or along y by cellHeight, never both.
        m_posParam = new Vector4(grid.cellWidth, grid.cellHeight, (grid.arrangement == UIGrid.Arrangement.Horizontal ? 1 : 0), (grid.arrangement == UIGrid.Arrangement.Vertical ? 1 : 0));
        Init();
    }







    void OnEnable()
    {
        // Refreshes the list chosen by m_iType each time the object is enabled, and does nothing
        // without a FriendsController.
        if (m_FriendsControl == null)
        {
            return;
        }
        if (m_iType == 0)
        {
            m_FriendsControl.FreshFriendsList();
        }
        if (m_iType == 1)
        {
            m_FriendsControl.FreshRecommendList();
        }
        if (m_iType == 2)
        {
            m_FriendsControl.FreshMessageList();
        }
        if (m_iType == 3)
        {
            m_FriendsControl.FreshBlackList();
        }
    }

    public void Init()
    {
        m_itemList.Clear();

        for (int i = 0; i < m_cachedTransform.childCount; i++)
        {
            Transform tra = m_cachedTransform.GetChild(i);
            UIWidget item = tra.GetComponent<UIWidget>();
            if (item == null)
            {
                item = tra.gameObject.AddComponent<UIWidget>();
            }
            // Names hold the data index each item shows, and LateUpdate reads them back with
            // int.Parse, so they must stay numeric.
            item.name = m_itemList.Count.ToString();

            m_itemList.Add(item);
        }
    }

    public void RefreshData()
    {
        for (int i = 0; i < m_itemList.Count; i++)
        {
            if (m_iType == 0)
            {
                m_FriendsControl.SetFriendInfo(i);
            }
           else if (m_iType == 1)
            {
                m_FriendsControl.SetRecommendInfo(i);
            }
          else  if (m_iType == 2)
            {
                m_FriendsControl.SetMessageInfo(i);
            }
            else if (m_iType == 3)
            {
                m_FriendsControl.SetBlackInfo(i);
            }
        }
    }

    //更新item数据
    public void UpdateListItem(int _count)
    {
        // Restarts the window at data index 0 and hides slots beyond the count: with 8 slots and 5
        // entries, items 5 to 7 are deactivated.
        m_startIndex = 0;
        m_MaxCount = _count;
        FriendsController.Instance.freshFriendNum();
        for (var i = 0; i < m_itemList.Count; i++)
        {
            var item = m_itemList[i];
            item.name = i.ToString();
            item.Invalidate(true);

            NGUITools.SetActive(item.gameObject,(i < _count));
            
        }
    }

    public List<UIWidget> GetItemList()
    {
        return m_itemList;
    }

    /// <summary>
    /// Returns one entry per item in current slot order, with null where an item lacks T.
    /// </summary>
    public List<T> GetItemList<T>() where T : Component
    {
        List<T> t = new List<T>();
        foreach (UIWidget item in m_itemList)
        {
            t.Add(item.GetComponent<T>());
        }
        return t;
    }


    public List<T> GetItemListInChildren<T>() where T : Component
    {
        List<T> t = new List<T>();
        foreach (UIWidget item in m_itemList)
        {
            t.Add(item.GetComponentInChildren<T>());
        }
        return t;
    }




    void LateUpdate()
    {
      

        if (m_itemList.Count <= 1)
        {
            return;
        }

        int oldIndex = -1;
        int currIndex = -1;
        int oldDir = 0; //反方向
        bool oldItemIsVisible = m_itemList[0].isVisible;
        bool currItemIsVisible = m_itemList[m_itemList.Count - 1].isVisible;

        //两头item同时出现或消失则不做处理
        if (oldItemIsVisible == currItemIsVisible)
        {
            return;
        }

        // If the first item is visible and the last is not, the last item moves to the front with
        // direction +1. The opposite case moves the first item to the back with direction -1.
        if (oldItemIsVisible)
        {
            //处理向前滚动
            oldIndex = m_itemList.Count - 1;
            currIndex = 0;

            oldDir = 1;
        }
        else if (currItemIsVisible)
        {
            //处理向后滚动
            oldIndex = 0;
            currIndex = m_itemList.Count - 1;

            oldDir = -1;
        }

        int oldItemValue = int.Parse(m_itemList[oldIndex].gameObject.name) ;
        int currItemValue = int.Parse(m_itemList[currIndex].gameObject.name) ;

        //回调超出边缘
        if ((currItemValue <= m_startIndex) || (currItemValue >= m_MaxCount - 1))
        {
            // At either end of the data, recycling stops and the view is again held within the
            // panel bounds. In between, that restriction is lifted so the content can move past
            // the few real items.
            m_scrollView.restrictWithinPanel = true;
            return;
        }
        else
        {
            m_scrollView.restrictWithinPanel = false;
        }

        var item = m_itemList[oldIndex];

        
       

        //设置新位置
        Vector3 pos = new Vector2(-oldDir * m_posParam.x * m_posParam.z, oldDir * m_posParam.y * m_posParam.w);
        // The moved item lands one cell beyond the item now at the visible end. With direction +1
        // and cellHeight 100 on a Vertical grid, it sits 100 units higher in local y than item 0.
        item.cachedTransform.localPosition = m_itemList[currIndex].cachedTransform.localPosition + pos;

        //重构列表
        m_itemList.RemoveAt(oldIndex);
        // RemoveAt followed by Insert keeps the list in on-screen order. With oldIndex last and
        // currIndex 0, the item becomes the new first; with oldIndex 0, removal shifts the others
        // down, so inserting at Count - 1 makes it the new last.
        m_itemList.Insert(currIndex, item);

        //根据行列类型获取应该修改数据的索引
        int dataIndex = oldItemValue > currItemValue ? currItemValue - 1 : currItemValue + 1;

        // The moved item takes the index next to its new neighbour: one below if its old value was
        // larger, otherwise one above. A neighbour of 5 with an old value of 9 gives 4.
        if (m_iType == 0)
        {
            m_FriendsControl.SetFriendInfo(dataIndex);
        }
        if (m_iType == 1)
        {
            m_FriendsControl.SetRecommendInfo(dataIndex);
        }
        if (m_iType == 2)
        {
            m_FriendsControl.SetMessageInfo(dataIndex);
        }
        if (m_iType == 3)
        {
            m_FriendsControl.SetBlackInfo(dataIndex);
        }
        // The new name lets the next LateUpdate and the edge check read this item's data index.
        item.name = dataIndex.ToString();
    }
}
