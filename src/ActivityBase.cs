using UnityEngine;
using SimpleJSON;

/// <summary>
/// Holds the state of one activity built from server data and runs its open and close steps. The
/// type is mID / 10000, so id 60012 is a task. Opening registers the id with CreateActivity, and
/// closing uses mCount to choose between restarting the activity and ending it.
/// </summary>
public class ActivityBase : MonoBehaviour {
	public int mID =0;
	public int mProgress =0;//活动进度
	public int mValue =1;//活动目标值
	public int mNetxtID =0;
	public int mCount = 0;//0：刷新时不开启，为重复性活动  大于0为开启该活动
	public bool mIsOpen =false;
	public bool mIsComplete =false;
	public System.DateTime mBeginTime;
	public System.DateTime mEndTime;
	
	public ActivityBase(ActvivityNetData d)
	{
		mID = d.acrivity_id;
		mNetxtID = d.next_id;
		mBeginTime = d.beginTime;
		mEndTime = d.endTime;
		mProgress = d.process;
		mCount = d.count;
	}
	
	public virtual void ActivityClose()
	{
		mIsOpen = false;
		// Example: mCount 2 becomes 1, so progress resets and the widget is refreshed; mCount 1
		// becomes 0, so the activity opens mNetxtID or loses its widget, then leaves the opening
		// lists.
		mCount--;
		if(mCount > 0)
		{
			mProgress = 0;
			UpdateProgress();
			if(mID /10000 == (int)ActivityFactory.ActivityType.attention
			   || mID /10000 == (int)ActivityFactory.ActivityType.task
			   || mID /10000 == (int)ActivityFactory.ActivityType.chongzhiTask)
			{
					//刷新开启该活动的界面
					CustomGrid.Instance.mChildMap[mID].GetComponent<ActivityListWidget>().IniWidget(mID);
					CustomGrid.Instance.mChildMap[mID].GetComponent<ActivityListWidget>().UpdateProgress();
			}
		}
		else
		{
			if(mID /10000 == (int)ActivityFactory.ActivityType.attention
			   || mID /10000 == (int)ActivityFactory.ActivityType.task
			   || mID /10000 == (int)ActivityFactory.ActivityType.chongzhiTask)
			{
				if(mNetxtID != 0)//0表示没有下个活动了
				{
					ChangeToNextActivity();
			    }
				else
				{
					//revove Widget该活动
					CustomGrid.Instance.RemoveWiget(mID);
				}
			}
			CreateActivity.Instance.RemoveFormOpenningAcrivity(mID);
		}
	}
	public virtual void ActivityOpen()
	{
		mIsOpen = true;
		CreateActivity.Instance.AddToOpenningAcrivity(mID);
	}
	
	/// <summary>
	/// No-op here; ActivityTask overrides it to recompute completion.
	/// </summary>
	public virtual void UpdateProgress()
	{
		
	}
	
	//切换到本组的下个活动
	private void ChangeToNextActivity()
	{
		// mNetxtID must be a key of mActivityAllMap; the widget stays keyed by the current mID
		// while its contents switch to the next id.
		CreateActivity.Instance.mActivityAllMap[mNetxtID].activity.ActivityOpen();
		CustomGrid.Instance.mChildMap[mID].GetComponent<ActivityListWidget>().mIniIndex = mNetxtID;
		CustomGrid.Instance.mChildMap[mID].GetComponent<ActivityListWidget>().IniWidget(mNetxtID);
		CustomGrid.Instance.mChildMap[mID].GetComponent<ActivityListWidget>().UpdateProgress();
	}
	
}
