/*
 * Activity subtype whose open and close steps defer entirely to ActivityBase, adding no behaviour.
 */
using UnityEngine;

public class ActivityChongzhi : ActivityBase {
	
	
	public ActivityChongzhi(ActvivityNetData d):base(d)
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
