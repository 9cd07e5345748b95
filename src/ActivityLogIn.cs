/*
 * Login activity that, on opening, queues a progress report through UIMgr. The report sends
 * process 1 for this id inside an "activities" array.
 */
using UnityEngine;

public class ActivityLogIn : ActivityBase {

	public ActivityLogIn(ActvivityNetData d):base(d)
	{
		
	}
	
	public override void ActivityClose ()
	{
		base.ActivityClose ();
	}
	
	public override void ActivityOpen ()
	{
		base.ActivityOpen ();
		// The report is registered as a cached UI callback rather than sent immediately.
		UIMgr.Instance.RegisterFuncCache(new UIChangeCB(SendActivityLogInMsg));
	}

	public void SendActivityLogInMsg()
	{
		JSONObject json = new JSONObject();
		JSONObject activity = new JSONObject();
		JSONObject single = new JSONObject();
		single.AddField("activity_id", mID);
		single.AddField("process", 1);
		activity.Add(single);
		json.AddField("activities", activity);
		ActivitySendMsg.Instance.UpdateProgress(json);
	}
}
