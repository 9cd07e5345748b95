/*
 * Sign-in activity; its open and close steps defer entirely to ActivityBase.
 */
using UnityEngine;

public class ActivitySignIn : ActivityBase {

	//财神爷活动签到
	public ActivitySignIn(ActvivityNetData d):base(d)
	{
		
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
