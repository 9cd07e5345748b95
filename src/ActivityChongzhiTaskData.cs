/*
 * One row of the ActivityChongzhiTask JSON table, holding the target Value for an ID.
 */
using UnityEngine;

public class ActivityChongzhiTaskData {

	public int ID;
	public int Value;
	public ActivityChongzhiTaskData()
	{

	}
}
