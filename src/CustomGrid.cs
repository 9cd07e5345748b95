/*
 * Stacks activity list widgets in a column under this object and keeps them in step with
 * CreateActivity's open activities. OnEnable adds widgets for newly opened activities, removes
 * ended ones when mIsRemoveWidget is set, and restacks them. Start adds the permanent entries and
 * numbers every child. PressWidgetRank moves later entries down by the extra expanded height, and
 * WidgetsRerank restores them. A widget's place in mActivityWidgetList is its display slot and
 * must equal its mWidgetIndex.
 */
using UnityEngine;
using System.Collections.Generic;

public class CustomGrid : MonoBehaviour
{
    public Vector3 mNormalSize;
    public Vector3 mChangeSize;
    public Vector3 mFirstWidgetPosition;
    //widget间的距离
    public float mOffset;

    //上一次点击按钮的索引
    private int mSaveIndex = -1;
   
    /// <summary>
    /// Position i in this list is drawn at y = first.y - (normal height + offset) * i.
    /// </summary>
    private List<ActivityListWidget> mActivityWidgetList = new List<ActivityListWidget>();

    public List<GameObject> mChildList =new List<GameObject>();

    public Dictionary<int, GameObject> mChildMap=new Dictionary<int, GameObject>();

    //需要一直显示的活动列表
    List<int> mForeverActivityList = new List<int>() { 41001};

		private List<int> mActivityList = new List<int>();

		private static CustomGrid sInstance=new CustomGrid();

		public bool mIsAddWidget = false;
		public bool mIsRemoveWidget = false;

    void Awake()
		{
				sInstance = this;
		}

    void Start()
    {
        foreach(int key in mForeverActivityList)
        {
            CreateChildWidget(key);
        }

        // OnEnable runs before Start, so widgets that Refresh created are already children here
        // and get renumbered by child order.
        mActivityWidgetList.Clear();
        for(int i=0,count = transform.childCount;i<count;i++)
        {
            ActivityListWidget alw = new ActivityListWidget();
            alw = transform.GetChild(i).GetComponent<ActivityListWidget>();
            alw.mWidgetIndex = i;
            mActivityWidgetList.Add(alw);
        }

        CreateChildMap();
        WidgetsRank();
    }

		void OnEnable()
		{
				Refresh();
				WidgetsRank();
				Vector3 temp = transform.localPosition;
        //为修复ngui depth bug 作出的临时解决方法
				transform.localPosition = new Vector3 (temp.x, temp.y, temp.z +0.01f);
		}

    void WidgetsRank()
    {
        for (int i = 0; i < mActivityWidgetList.Count; i++)
        {
            mActivityWidgetList[i].Press.gameObject.SetActive(false);
            mActivityWidgetList[i].Normal.gameObject.SetActive(true);
            // For example, with first.y 0, normal height 100 and offset 10, entries sit at y 0,
            // -110, -220, and z stays at 1.
            mActivityWidgetList[i].localPosition = new Vector3(mFirstWidgetPosition.x ,mFirstWidgetPosition.y - (mNormalSize.y + mOffset) * i,1);
        }
    }

    public void WidgetsRerank(int index)
    {
        for (int i = index; i < mActivityWidgetList.Count; i++)
        {
            mActivityWidgetList[i].localPosition = new Vector3(mFirstWidgetPosition.x , mFirstWidgetPosition.y - (mNormalSize.y + mOffset)* i, 1);
        }
    }

    public void PressWidgetRank(int index)
    {
        // The extra height of an expanded entry, e.g. 300 - 100 = 200; every entry after index
        // moves down by this much.
        float f = mChangeSize.y - mNormalSize.y;
        // On the first click there is no earlier selection, and NormalButton has already shown the
        // clicked entry's press view; later clicks collapse the previous entry here.
        if(mSaveIndex>=0)
        {
            mActivityWidgetList[mSaveIndex].ShowNormal();
            mActivityWidgetList[index].ShowPress();
        }
        mSaveIndex = index;
        for (int i = 0; i < mActivityWidgetList.Count; i++)
        {
            if(i<=index)
                mActivityWidgetList[i].localPosition = new Vector3(mFirstWidgetPosition.x,mFirstWidgetPosition.y - (mNormalSize.y + mOffset) * i,1);
            else if(i>index)
                mActivityWidgetList[i].localPosition = new Vector3(mFirstWidgetPosition.x,mFirstWidgetPosition.y - (mNormalSize.y + mOffset) * i - f,1);
        }
    }

    public void CreateChildWidget(int index)
    {
        GameObject go = Instantiate(Resources.Load("UI/Activity/ActivityCenterWidget")) as GameObject;
        ActivityListWidget alw = go.GetComponent<ActivityListWidget>();
        alw.mIniIndex = index;
        // Turning the object off and on fires OnEnable after mIniIndex is set, and that fills the
        // views from the data.
        go.SetActive(false);
        go.SetActive(true);
        ExClass.AddChild(gameObject, go);
        mChildList.Add(go);
				go.transform.localScale = new Vector3(1,1,1);
    }

    /// <summary>
    /// Keyed by data index; a key already present keeps its first widget, and only RemoveWiget
    /// takes entries out.
    /// </summary>
    public void CreateChildMap()
    {
        foreach (GameObject widget in mChildList)
        {
						int key = widget.GetComponent<ActivityListWidget>().mIniIndex;
            if (mChildMap.ContainsKey(key))
            {
                continue;
            }

						mChildMap.Add(key, widget);
        }
    }

    /// <summary>
    /// Moves the widget under id to nextID; Dictionary throws if id is absent or nextID is already
    /// taken.
    /// </summary>
    public void RefreshMap(int id, int nextID)
    {
        mChildMap.Add(nextID, mChildMap[id]);
        mChildMap.Remove(id);
    }

		public void Refresh()
		{
				// Each open activity not yet in mActivityList gets a widget at the end of the
				// display order, with mWidgetIndex set to that position.
				foreach (int key in CreateActivity.Instance.mOpeningActivityCenterList)
				{
						int isExit = 0;
						foreach (int wightKey in mActivityList)
						{
								if (key == wightKey)
								{
										isExit++;
										break;
								}
						}

						if (isExit == 0)
						{
								CreateChildWidget (key);
								mActivityList.Add (key);
								ActivityListWidget newAlw = mChildList[mChildList.Count - 1].GetComponent<ActivityListWidget>();
								newAlw.mWidgetIndex = mActivityWidgetList.Count;
								mActivityWidgetList.Add (newAlw);
						}
				}
				mIsAddWidget = false;
				CreateChildMap ();


				//移除已经结束的widget
				if (mIsRemoveWidget)
				{
						// Ended keys are collected first and removed afterwards, so mActivityList
						// is not changed while it is being iterated; their widgets are detached
						// right away.
						List<int> endedList = new List<int>();
						foreach (int key in mActivityList)
						{
								int isExit = 0;
								foreach (int wightKey in CreateActivity.Instance.mOpeningActivityCenterList)
								{
										if (key == wightKey)
										{
												isExit ++;
												break;
										}
								}

								if (isExit == 0)
								{
										endedList.Add (key);
										for (int i = 0; i < transform.childCount; i++)
										{
												if (transform.GetChild (i).GetComponent<ActivityListWidget> ().mIniIndex == key)
												{
												transform.GetChild (i).parent = null;
												}
										}			
								}
						}
						foreach (int key in endedList)
						{
								RemoveWiget (key);
						}
						mIsRemoveWidget = false;

						CreateChildMap ();
						WidgetsRank ();
				}
		}

		/// <summary>
		/// Finds the widget by data index through mChildMap, clears the selection and renumbers
		/// mWidgetIndex so later clicks reach the right slot. An unknown id is only dropped from
		/// mActivityList, and then the column is restacked.
		/// </summary>
		public void RemoveWiget(int id)
		{
				foreach (int key in mChildMap.Keys)
				{
						if (key == id)
						{
						mChildMap [key].SetActive (false);
						mChildMap[key].transform.parent = null;
						}
				}

				if (mChildMap.ContainsKey (id))
				{
						mActivityWidgetList.Remove (mChildMap [id].GetComponent<ActivityListWidget> ());
						mSaveIndex = -1;
						//重新赋值控件的序列
						for (int i=0; i<mActivityWidgetList.Count; i++)
						{
								mActivityWidgetList [i].mWidgetIndex = i;
						}

						mChildList.Remove (mChildMap [id]);
						Destroy (mChildMap [id]);
						mChildMap.Remove (id);
				}
				mActivityList.Remove (id);
		WidgetsRank ();
		}

	
		public static CustomGrid Instance
		{
				get{ return sInstance; }
		}

	
}
