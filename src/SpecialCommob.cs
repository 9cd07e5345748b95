/*
 * Any collider that enters this trigger copies specialRoad into ScenePath.Instance.mSpecialRoad.
 */
using UnityEngine;

public class SpecialCommob : MonoBehaviour
{

    public bool specialRoad = false;
	// Use this for initialization
	public SpecialCommob () {
		
	}
	
	void OnTriggerEnter(Collider collider){
		ScenePath.Instance.mSpecialRoad = specialRoad;
	}
}
