/*
 * One row of the activity-center JSON table, indexed by ID in ActivityJsonData, holding the texts
 * and icon name for one widget.
 */
using UnityEngine;

public class ActivityCenterWidgetData {

	public int ID;
	public string name;
	public string simpleDes;
	public string detailDes;
	public string icon ;
	public string unfinishButton ;
	public string finishButton ;
	

	
	public ActivityCenterWidgetData()
	{

	}

	

}
