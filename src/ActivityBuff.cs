/*
 * Buff-type activity; its open and close steps defer entirely to ActivityBase.
 */
using UnityEngine;

public class ActivityBuff : ActivityBase {
	
	
	public ActivityBuff(ActvivityNetData d):base(d)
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
