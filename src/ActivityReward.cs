/*
 * One row of the ActivityReward JSON table: an ID with RewardID and RewardCount lists, indexed by
 * ID in ActivityJsonData.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActivityReward {

	public int ID;
	public List<int> RewardID = new List<int>();
	public List<int> RewardCount = new List<int>();
	public ActivityReward()
	{

	}
	
}
