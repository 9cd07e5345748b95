/*
 * One row of the ActivityLogin JSON table, keyed by ID in ActivityJsonData.
 */
using UnityEngine;

public class ActivityLogInData {

	public int ID;
	public string Label;
	public ActivityLogInData()
	{

	}
}
