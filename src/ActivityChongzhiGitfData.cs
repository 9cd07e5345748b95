/*
 * One row of the ActivityChongzhiGift JSON table, indexed by ID in ActivityJsonData.
 */
using UnityEngine;

public class ActivityChongzhiGitfData {

	public int ID;
	public string Label;
	public int Value;
	public ActivityChongzhiGitfData()
	{

	}
}
