using UnityEngine;

/// <summary>
/// chongzhiTask activity whose target value comes from the ActivityChongzhiTask table rather than
/// from server data.
/// </summary>
public class ActivityChongzhiTask : ActivityBase {

	public ActivityChongzhiTask(ActvivityNetData d):base(d)
	{
		// The dictionary indexer throws KeyNotFoundException when this id has no table row.
		mValue = ActivityJsonData.Instance.mActivityChongzhiTaskMap[mID].Value;
	}

	public override void ActivityClose ()
	{
		base.ActivityClose ();
	}
	
	public override void ActivityOpen ()
	{
		base.ActivityOpen ();
	}
}
