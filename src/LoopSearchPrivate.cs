/*
 * Recycles a fixed set of child widgets of a UIGrid inside a UIScrollView so they can show a
 * longer list of entries. Awake caches the transform, the parent scroll view and the cell step,
 * then Init collects the children. Each widget's name holds the data index it currently shows. On
 * every LateUpdate where exactly one end widget is visible, the hidden end widget is moved one
 * cell past the visible end, reinserted in m_itemList, renamed and refilled through
 * m_FriendsControl.SetResultInfo.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 循环搜索
/// </summary>
[RequireComponent( typeof(UIGrid)) ]
public class LoopSearchPrivate : MonoBehaviour 
{
	public LoopSearchPrivate()
	{}
	private Vector4				m_posParam;				//m_posParam =( cellWidth,
														//	cellHeight,
														//  horizontal ? 1 : 0,
														//  vertical ? 1 : 0)
	[HideInInspector ]
	public Transform			m_cachedTransform;		// 缓存物体的transform
	public PrivateResultMgr		m_FriendsControl;			// 物体刷新脚本

	/// <summary>
	/// Kept in display order along the scroll axis; LateUpdate reorders this list while the
	/// hierarchy order stays fixed.
	/// </summary>
	private List<UIWidget> 		m_itemList = new List<UIWidget>();		// 按Hierachy排序的物体

	/// <summary>
	/// Lowest data index; recycling toward the start stops once the leading widget shows this
	/// index. Only ever set to 0.
	/// </summary>
	private	int					m_startIndex;			// 当前进入视野的物体index
	/// <summary>
	/// Number of data entries, set by UpdateListItem; recycling toward the end stops at index
	/// m_MaxCount - 1.
	/// </summary>
	private int					m_MaxCount;				// 最大物体个数
	public UIScrollView 		m_scrollView;

	void Awake()
	{
		m_cachedTransform = transform;
		m_scrollView = m_cachedTransform.parent.GetComponent<UIScrollView>();
		m_scrollView.GetComponent<UIPanel>().cullWhileDragging = true;
		
		// 初始化m_posParam
		UIGrid pGrid = GetComponent<UIGrid>();
		float cellwidth = pGrid.cellWidth;
		float cellheight = pGrid.cellHeight;
		// At most one of z and w is 1, so the offset built in LateUpdate moves along a single
		// axis; any other arrangement gives both 0 and a zero offset.
		m_posParam = new Vector4( cellwidth,cellheight, 
		                         pGrid.arrangement == UIGrid.Arrangement.Horizontal ? 1 : 0, 
		                         pGrid.arrangement == UIGrid.Arrangement.Vertical ? 1 : 0 );
		
		Init();
	}

	#region 对外接口
	/// <summary>
	/// 初始化,获得所有子物体的WidgetList
	/// </summary>
	public void Init()
	{
		// Clearing first keeps repeated Init calls from duplicating entries; children without a
		// UIWidget get one so isVisible can be read later.
		m_itemList.Clear();
		for( int i = 0;i < m_cachedTransform.childCount; i++ )
		{
			Transform t = m_cachedTransform.GetChild(i);
			
			UIWidget w = t.GetComponent<UIWidget>();
			if (w == null)
				w = t.gameObject.AddComponent<UIWidget>();
			// Names run 0 to childCount-1 in hierarchy order, and LateUpdate parses them back as
			// data indexes.
			w.name = (m_itemList.Count).ToString();
			m_itemList.Add(w);
		}
	}


	/// <summary>
	/// 刷新数据-置顶
	/// </summary>
	public void RefreshData()
	{
		for( int i = 0; i < m_itemList.Count; i++ )
		{
			m_FriendsControl.SetResultInfo(i);
		}
	}

	private void OnEnable()
	{
		// 刷新
		RefreshData();
		// A count of 0 hides every widget until a caller passes the real entry count.
		UpdateListItem(0);
	}
	
	/// <summary>
	/// 刷新 跟随
	/// </summary>
	public void UpdateListItem(int _count)
	{
		m_startIndex = 0;
		m_MaxCount = _count;
		for( int i = 0;i < m_itemList.Count; i++ )
		{
			UIWidget	item = m_itemList[i];
			
			item.name = i.ToString();
			item.Invalidate(true);
			
			// With 8 widgets and _count 3, only widgets 0, 1 and 2 stay active.
			NGUITools.SetActive(item.gameObject,i < _count);
		}
	}
	
	// 获得所有子物体UIWidget
	public List<UIWidget> GetItemList()
	{
		return m_itemList;
	}
	
	public List<T> GetItemList<T>() where T : Component
	{
		List<T> pList = new List<T>();
		foreach( UIWidget uiWidget in m_itemList )
		{
			// One entry per widget in current display order; a widget without T adds null.
			pList.Add(uiWidget.GetComponent<T>());
		}
		
		return pList;
	}
	
	public List<T> GetItemListInChildren<T>() where T : Component
	{
		List<T> pList = new List<T>();
		foreach( UIWidget uiWidget in m_itemList )
		{
			pList.Add(uiWidget.GetComponentInChildren<T>());
		}
		
		return pList;
	}
	#endregion
	void LateUpdate()
	{
		// Recycling needs two distinct end widgets.
		if (m_itemList.Count <= 1)
			return;
		
		// 最后一个进入视野 开头出视野
		// listIndex 边缘的物体在m_wList里的index
		int listIndex = -1;			// 边缘的物体在m_wList里的index
		int dirInList = -1;
		int flag = 0;
		
		bool f0 = m_itemList[0].isVisible;
		bool fn = m_itemList[m_itemList.Count - 1].isVisible;
		
		// Both ends visible, or both hidden, means no edge has been crossed.
		if (f0 == fn)
			return;
		
		if (f0)
		{
			listIndex = m_itemList.Count - 1;
			dirInList = 0;
			flag = 1;
		}
		else if (fn)
		{
			listIndex = 0;
			dirInList = m_itemList.Count - 1;
			flag = -1;
		}
		
		// !!!m_wList 的排序是跟随物体从左到右之间的关系，但是其本身的hierarchy
		// !!!是可能没有顺序的，但是对应关系没有变
		int outHierarchyIndex = int.Parse(m_itemList[listIndex].gameObject.name);
		int inHierarchyIndex = int.Parse(m_itemList[dirInList].gameObject.name);
		
		// 已经没有物体进入视野需要刷新了  或者 下一个进入视野不需要刷新了
		if(inHierarchyIndex <= m_startIndex
		   || inHierarchyIndex >= m_MaxCount - 1)
		{
			m_scrollView.restrictWithinPanel = true;
			return;
		}
		// UIPanel.clipRange改变时，restrictWithinPanel=true就会使物体超出范围
		m_scrollView.restrictWithinPanel = false;
		
		// outItem -> dirInList + 1
		UIWidget outItem = m_itemList[listIndex];
		// Vertical grid with cellHeight 80 and flag 1: offset is (0, 80), one cell beyond the
		// visible end widget.
		Vector3 offset = new Vector2( flag * m_posParam.x * m_posParam.z,
		                             flag * m_posParam.y * m_posParam.w );
		outItem.cachedTransform.localPosition = m_itemList[dirInList].cachedTransform.localPosition + offset;
		
		// m_wList排序调整(index + Hierachy没调整)
		m_itemList.RemoveAt(listIndex);
		m_itemList.Insert(dirInList,outItem);
		
		// 通知刷新
		int inc = ( outHierarchyIndex > inHierarchyIndex ? inHierarchyIndex - 1 : inHierarchyIndex + 1 );
		m_FriendsControl.SetResultInfo(inc);
		outItem.name = inc.ToString();
		
	}
}
