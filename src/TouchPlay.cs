/*
 * Plays this object's default animation when a Player-tagged collider enters its trigger.
 */
using UnityEngine;

public class TouchPlay : MonoBehaviour
{
		private void OnTriggerEnter (Collider other)
		{
				if (other.tag == "Player") {
						GetComponent<Animation> ().Play ();
				}
		}
}
