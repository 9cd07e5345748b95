/*
 * Singleton that reads six activity JSON tables under "Activity/" and indexes each by its ID
 * field. Every table is loaded once, when the static instance is created, and the lookups are then
 * served from these dictionaries.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActivityJsonData {

	/// <summary>
	/// Built by the static initializer, so the tables load on first use of the class; an exception
	/// thrown while loading surfaces as a TypeInitializationException.
	/// </summary>
	private static ActivityJsonData sInstance = new ActivityJsonData();
	public static ActivityJsonData Instance
	{
		get
			{
				if(sInstance == null)
				{
					sInstance = new ActivityJsonData();
				}
				return sInstance;
			}

	}
	
	public Dictionary<int,ActivityCenterWidgetData> mActivityCenterWidgetDataMap = new Dictionary<int, ActivityCenterWidgetData>();
	public Dictionary<int,ActivityReward> mActivityRewardMap = new Dictionary<int, ActivityReward>();
	/// <summary>
	/// CD-key rewards are the only table keyed by a string ID.
	/// </summary>
	public Dictionary<string,CDKeyReward> mCDKeyRewardMap = new Dictionary<string, CDKeyReward>();
	public Dictionary<int,ActivityChongzhiTaskData> mActivityChongzhiTaskMap = new Dictionary<int, ActivityChongzhiTaskData>();
	public Dictionary<int,ActivityChongzhiGitfData> mActivityChongzhiGiftMap = new Dictionary<int, ActivityChongzhiGitfData>();
	public Dictionary<int,ActivityLogInData> mActivityCLogInMap = new Dictionary<int, ActivityLogInData>();


	/// <summary>
	/// All tables are read before any is indexed. Dictionary.Add throws ArgumentException on a
	/// repeated key, so IDs must be unique within each table.
	/// </summary>
	private ActivityJsonData()
	{
		List<ActivityCenterWidgetData> ac = JSonTable.ReadFromJSonFile<ActivityCenterWidgetData>("Activity/ActivityCenter");
		List<ActivityReward> ar = JSonTable.ReadFromJSonFile<ActivityReward>("Activity/ActivityReward");
		List<CDKeyReward> cr = JSonTable.ReadFromJSonFile<CDKeyReward>("Activity/CDkeyReward");
		List<ActivityChongzhiTaskData> ct = JSonTable.ReadFromJSonFile<ActivityChongzhiTaskData>("Activity/ActivityChongzhiTask");
		List<ActivityChongzhiGitfData> cg = JSonTable.ReadFromJSonFile<ActivityChongzhiGitfData>("Activity/ActivityChongzhiGift");
		List<ActivityLogInData> aLogin = JSonTable.ReadFromJSonFile<ActivityLogInData>("Activity/ActivityLogin");
		foreach(ActivityCenterWidgetData i in ac)
		{
			mActivityCenterWidgetDataMap.Add(i.ID,i);
		}
		foreach(ActivityReward i in ar)
		{
			mActivityRewardMap.Add(i.ID,i);
		}
		foreach(CDKeyReward i in cr)
		{
			mCDKeyRewardMap.Add(i.ID,i);
		}
		foreach(ActivityChongzhiTaskData i in ct)
		{
			mActivityChongzhiTaskMap.Add(i.ID,i);
		}
		foreach(ActivityChongzhiGitfData i in cg)
		{
			mActivityChongzhiGiftMap.Add(i.ID,i);
		}
		foreach(ActivityLogInData i in aLogin)
		{
			mActivityCLogInMap.Add(i.ID,i);
		}
	}
	
}
