/*
 * One row of the CDkeyReward JSON table, keyed by a string ID with reward id and count lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class CDKeyReward {
	
	public string ID;
	public List<int> RewardID = new List<int>();
	public List<int> RewardCount = new List<int>();
	public CDKeyReward()
	{

	}
	
}
