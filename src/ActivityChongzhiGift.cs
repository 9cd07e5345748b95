/*
 * Activity that also shows DaTingRootNode's Chongzhi object when opened and hides it when closed,
 * each after the base step runs.
 */
using UnityEngine;

public class ActivityChongzhiGift : ActivityBase {

	public ActivityChongzhiGift(ActvivityNetData d):base(d)
	{
		
	}
	
	public override void ActivityClose ()
	{
		base.ActivityClose ();
		DaTingRootNode.Instance.Chongzhi.gameObject.SetActive(false);
	}
	
	public override void ActivityOpen ()
	{
		base.ActivityOpen ();
		DaTingRootNode.Instance.Chongzhi.gameObject.SetActive(true);
	}
}
