/*
 * Singleton registry of the activities sent by the server. Entries collect in
 * mActivityFactoryList. DistributeActivity then links them into chains, sorts the chain heads into
 * center and other lists, and opens each head. Opening and closing an activity add its id to, or
 * remove it from, the opening lists and flag CustomGrid.
 */
using UnityEngine;
using System.Collections.Generic;

class CreateActivity {

	/// <summary>
	/// Holds the last sign-in head id that DistributeActivity visits.
	/// </summary>
	public int mActivitySignInID;
	/// <summary>
	/// Holds the last chongzhiTask head id that DistributeActivity visits.
	/// </summary>
	public int mActivityChongzhiGift;
	private static CreateActivity sInstance = new CreateActivity();

	//list for net
	private List<ActivityFactory> mActivityFactoryList = new List<ActivityFactory>();
	//map for net
	public Dictionary<int,ActivityFactory> mActivityAllMap = new Dictionary<int, ActivityFactory>();
	//map for client run，需要同步显示的一类
	public Dictionary<int,ActivityFactory> mActivityFactoryMap = new Dictionary<int, ActivityFactory>();

	public List<int> mCenterActivityList = new List<int>();
    public List<int> mOtherActivityLsit = new List<int>();

	/// <summary>
	/// Ids of activities currently open; the two lists below split them by type.
	/// </summary>
	public List<int> mOpeningActivityList = new List<int>();
	public List<int> mOpeningActivityCenterList = new List<int>();
	public List<int> mOpeningOtherActivityList = new List<int>();

	public void CreateActivityList(ActvivityNetData a)
	{
		ActivityFactory temp = new ActivityFactory(a);
		if(temp != null)
		{
			mActivityFactoryList.Add(temp);
		}
	}
	
	/// <summary>
	/// Builds the maps first. Every head then gets UpdateProgress and is classified: attention,
	/// task and chongzhiTask go to the center list, everything else to the other list.
	/// </summary>
	public void DistributeActivity()
	{
		CreateActivityMap();
		foreach(int i in mActivityFactoryMap.Keys)
		{
			int type = i/10000;
			mActivityFactoryMap[i].activity.UpdateProgress();
			if(type == (int)ActivityFactory.ActivityType.attention
			   || type == (int)ActivityFactory.ActivityType.task
			   || type == (int)ActivityFactory.ActivityType.chongzhiTask)
			{
				mCenterActivityList.Add(mActivityFactoryMap[i].activity.mID);
                if (type == (int)ActivityFactory.ActivityType.chongzhiTask)
                {
                    mActivityChongzhiGift = i;
                }
			}
			else
			{
				mOtherActivityLsit.Add(mActivityFactoryMap[i].activity.mID);
				if(type == (int)ActivityFactory.ActivityType.signin)
				{
                    mActivitySignInID = i;
				}
			}
		}
		// Opening happens only after every head has been classified.
		foreach(int i in mActivityFactoryMap.Keys)
		{
			ActivityTimer(i);
		}
	}
	
	/// <summary>
	/// mActivityAllMap receives every activity. mActivityFactoryMap receives only chain heads,
	/// meaning ids that no entry names as its next id. Example: A 10001 with next 10002, B 10002
	/// with next 0, and C 20001 with next -1 give heads A and C, while all three go into
	/// mActivityAllMap.
	/// </summary>
	public void CreateActivityMap()
	{
		List<int> activityNextIDList = new List<int>();
		foreach(ActivityFactory a in mActivityFactoryList)
		{
			activityNextIDList.Add(a.activity.mNetxtID);
		}
		foreach(ActivityFactory a in mActivityFactoryList)
		{
			int i = 0;
			foreach(int aNextID in activityNextIDList)
			{
				if(a.activity.mID == aNextID)
				{
					i++;
					break;//不是第一个活动
				}
			}
			if(i==0)
			{
				if(!mActivityFactoryMap.ContainsKey(a.activity.mID))
				{
					mActivityFactoryMap.Add(a.activity.mID,a);
				}
				activityNextIDList.Remove(a.activity.mID);
			}
			// A repeated id keeps its first factory.
			if(!mActivityAllMap.ContainsKey(a.activity.mID))
			{
				mActivityAllMap.Add(a.activity.mID,a);
			}
		}
	}
	
	void ActivityTimer(int i)
	{
		ActivityBase tempAct = mActivityFactoryMap[i].activity; 
		int beginTime = GameClock.Instance.TimeInterval(tempAct.mBeginTime);
		int endTime = GameClock.Instance.TimeInterval(tempAct.mEndTime);
		// Opening goes through ActivityBase.ActivityOpen, which calls back into
		// AddToOpenningAcrivity.
		tempAct.ActivityOpen();
	}
	public void AddToOpenningAcrivity(int id)
	{
		CustomGrid.Instance.mIsAddWidget = true;
		mOpeningActivityList.Add(id);
		// Unlike DistributeActivity, buff ids count as center activities here.
		if(id /10000 ==(int)ActivityFactory.ActivityType.attention
			|| id /10000 ==(int)ActivityFactory.ActivityType.buff
			||id /10000 ==(int)ActivityFactory.ActivityType.task
			||id /10000 ==(int)ActivityFactory.ActivityType.chongzhiTask)
		{
			mOpeningActivityCenterList.Add(id);
		}
		else
		{
			mOpeningOtherActivityList.Add(id);
		}
	}
	public void RemoveFormOpenningAcrivity(int id)
	{
		// The grid is flagged and refreshed before the id leaves the opening lists.
		CustomGrid.Instance.mIsRemoveWidget =true;
		CustomGrid.Instance.Refresh();
		mOpeningActivityList.Remove(id);
		if(id /10000 ==(int)ActivityFactory.ActivityType.attention
			|| id /10000 ==(int)ActivityFactory.ActivityType.buff
			|| id /10000 ==(int)ActivityFactory.ActivityType.task
			|| id /10000 ==(int)ActivityFactory.ActivityType.chongzhiTask)
		{
			mOpeningActivityCenterList.Remove(id);
		}
		else
		{
			mOpeningOtherActivityList.Remove(id);
		}
	}

	public static CreateActivity Instance
	{
		get
		{
			if(sInstance == null)
			{
				sInstance = new CreateActivity();
			}
			return sInstance;
		}
	}

}
