/*
 * Unity component whose Start and Checking methods have empty bodies.
 */
using UnityEngine;


class TriggerBossCombat : MonoBehaviour {

	void Start () {
	
	}

	public void Checking()
    {
    }
}
