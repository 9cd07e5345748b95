/*
 * Hands the end of the item game to FightGameController's singleton.
 */
using UnityEngine;

public class FightItemEnd : MonoBehaviour {	
	public void ItemGet(){
		FightGameController.Instance.SendItemGameEnd();
	}
}
