/*
 * Recycles a small pool of grid children as the rows of a much longer challenge list: when one end
 * of the pool leaves the view, that row is moved past the other end and refilled with the next
 * data index. Each row's GameObject name holds its data index, so Init, UpdateListItem and
 * LateUpdate keep the names numeric and LateUpdate parses them. The data itself comes from
 * ChallengeController.SetChallengeInfo, which RefreshData and LateUpdate call by index.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;

/// <summary>
/// The grid supplies cell size and arrangement once in Awake, and the parent must carry a
/// UIScrollView on a UIPanel.
/// </summary>
[RequireComponent(typeof(UIGrid))]
public class UIChallengeScrollView : MonoBehaviour
{
    public delegate void OnItemChange(GameObject go);
    public delegate void OnClickItem(GameObject go, int i);

    public ChallengeController m_ChallengeControl;

    /// <summary>
    /// Packs cell width, cell height, and 1 or 0 flags for horizontal and vertical arrangement, so
    /// the row offset uses only one axis.
    /// </summary>
    private Vector4 m_posParam;
    private Transform m_cachedTransform;
    private int m_startIndex = 0;
    /// <summary>
    /// Total data count set by UpdateListItem; recycling stops when a row name reaches m_MaxCount -
    /// 1.
    /// </summary>
    private int m_MaxCount = 0;
    private OnItemChange m_pItemChangeCallBack;
    private OnClickItem m_pOnClickItemCallBack;

    public UIScrollView m_scrollView;
    /// <summary>
    /// 将item子物体的滚动脚本添加到这里
    /// </summary>
    private List<UIWidget> m_itemList = new List<UIWidget>();


    void Awake()
    {
        m_cachedTransform = transform;

        m_scrollView = this.m_cachedTransform.parent.GetComponent<UIScrollView>();
        // Culling while dragging keeps widget visibility updated during drags, and LateUpdate
        // reads isVisible to decide when to recycle.
        m_scrollView.GetComponent<UIPanel>().cullWhileDragging = true;

        UIGrid grid = GetComponent<UIGrid>();

        float cellWidth = grid.cellWidth;
        float cellHeight = grid.cellHeight;

        // Example: a vertical grid with 100 by 80 cells gives (100, 80, 0, 1).
        m_posParam = new Vector4(cellWidth, cellHeight, grid.arrangement == UIGrid.Arrangement.Horizontal ? 1 : 0, grid.arrangement == UIGrid.Arrangement.Vertical ? 1 : 0);

        Init();
    }

    void OnEnable()
    {
        m_ChallengeControl.FreshChallengeList();
    }

    /// <summary>
    /// 初始化子物体的滚动widget
    /// </summary>
    public void Init()
    {
        m_itemList.Clear();

        for (int i = 0; i < m_cachedTransform.childCount; i++)
        {
            Transform trans = m_cachedTransform.GetChild(i);
            UIWidget widget = trans.GetComponent<UIWidget>();
            if (widget == null)
                widget = trans.gameObject.AddComponent<UIWidget>();
            // Names come from the running count, so children are numbered 0, 1, 2 in hierarchy
            // order.
            widget.name = m_itemList.Count.ToString();
            m_itemList.Add(widget);
        }
    }

    /// <summary>
    /// 刷新数据
    /// </summary>
    public void RefreshData()
    {
        for (int i = 0; i < m_itemList.Count; i++)
        {
            // Requests the first pool-size data indices, one per pooled row.
            m_ChallengeControl.SetChallengeInfo(i);
        }
    }

    /// <summary>
    /// 更新列表项第一次初始化
    /// </summary>
    /// <param name="_count">数据</param>
    public void UpdateListItem(int _count)
    {
        // Resets the pool to show data from index 0 and hides the spare rows; with 3 entries and 5
        // rows, rows 3 and 4 go inactive.
        m_startIndex = 0;
        m_MaxCount = _count;

        for (int i = 0; i < m_itemList.Count; i++)
        {
            UIWidget item = m_itemList[i];
            item.name = i.ToString();
            item.Invalidate(true);
            NGUITools.SetActive(item.gameObject, i < _count);
        }
    }

    /// <summary>
    /// 获取所有列表项
    /// </summary>
    /// <returns></returns>
    public List<UIWidget> GetItemList()
    {
        return m_itemList;
    }

    /// <summary>
    /// 获取指定类型的列表项
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public List<T> GetItemList<T>() where T : UnityEngine.Component
    {
        List<T> list = new List<T>(m_itemList.Count);
        foreach (var item in m_itemList)
        {
            list.Add(item.GetComponent<T>());
        }

        return list;
    }

    /// <summary>
    /// 获取指定类型的孩子列表项
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public List<T> GetItemListInChildren<T>() where T : UnityEngine.Component
    {
        List<T> list = new List<T>(m_itemList.Count);
        foreach (var item in m_itemList)
        {
            list.Add(item.GetComponentInChildren<T>());
        }

        return list;
    }

    void LateUpdate()
    {
        // With zero or one row there is no spare row to move.
        if (m_itemList.Count <= 1)
        {
            return;
        }

        int firstIndex = -1;
        int lastIndex = -1;
        int translatePossitive = 0;//方向位置
        //找到不可见的，最前面和最后面，然后执行交换位置，索引变换
        bool isFirstVisible = m_itemList[0].isVisible;
        bool isLastVisible = m_itemList[m_itemList.Count - 1].isVisible;

        // When both ends are visible or both are hidden, no end has left the view, so nothing
        // moves.
        if (isFirstVisible == isLastVisible)
        {
            return;
        }

        // First row visible and last hidden: the last row moves in front of the first with a +1
        // offset and takes the index before it. The other case mirrors this with -1 and the index
        // after.
        if (isFirstVisible)
        {
            firstIndex = m_itemList.Count - 1;
            lastIndex = 0;
            translatePossitive = 1;//向上滚动为1
        }
        else if (isLastVisible)
        {
            firstIndex = 0;
            lastIndex = m_itemList.Count - 1;
            translatePossitive = -1;
        }

        int firstSceneIndex = int.Parse(m_itemList[firstIndex].gameObject.name);
        int lastSceneIndex = int.Parse(m_itemList[lastIndex].gameObject.name);

        // Example with 20 entries and rows named 3 to 7: scrolling back moves row 7 in front of
        // row 3 as index 2, and scrolling on moves row 3 after row 7 as index 8. Once the anchor
        // name reaches 0 or 19, panel restriction is turned on instead.
        if (lastSceneIndex <= m_startIndex || lastSceneIndex >= m_MaxCount - 1)//边界阻止，当前index不大于0，说明已经是最下了，不再触发数据更新
        {
            m_scrollView.restrictWithinPanel = true;
            return;
        }
        else
        {
            m_scrollView.restrictWithinPanel = false;
        }

        UIWidget tmpWidget = m_itemList[firstIndex];
        // Converted from Vector2, so z is 0, and only the grid's axis gets the one-cell step.
        Vector3 vpos = new Vector2(translatePossitive * m_posParam.x * m_posParam.z, translatePossitive * m_posParam.y * m_posParam.w);
        tmpWidget.cachedTransform.localPosition = m_itemList[lastIndex].cachedTransform.localPosition + vpos;//改变位置
        // Removing and then inserting keeps list order equal to on-screen order, so index 0 and
        // the last index stay the two ends.
        m_itemList.RemoveAt(firstIndex);
        m_itemList.Insert(lastIndex, tmpWidget);

        int newSceneIndex = firstSceneIndex > lastSceneIndex ? lastSceneIndex - 1 : lastSceneIndex + 1;

        //根据列数，通过index执行控制设置数据
        m_ChallengeControl.SetChallengeInfo(newSceneIndex);

        // The new name lets the next frame parse the right index for this row.
        tmpWidget.name = newSceneIndex.ToString();//用作控制显示什么样的文字
        OnItemChangeMsg(tmpWidget.gameObject);

    }

    public void SetDelegate(OnItemChange _onItemChange, OnClickItem _onClickItem)
    {
        // The change callback is always replaced, even by null, while a null click callback keeps
        // the current one.
        m_pItemChangeCallBack = _onItemChange;
        if (_onClickItem != null)
        {
            m_pOnClickItemCallBack = _onClickItem;
        }
    }

    void OnItemChangeMsg(GameObject go)
    {
        if (m_pItemChangeCallBack != null)
        {
            m_pItemChangeCallBack(go);
        }
    }

    void OnClickListItem(GameObject go)
    {
        // The row name is its data index, so a click reports which entry was chosen.
        int i = int.Parse(go.name);
        if (m_pOnClickItemCallBack != null)
        {
            m_pOnClickItemCallBack(go, i);
        }
    }

}
