/*
 * Turns every object in the inspector-assigned tools array off or on together.
 */
using UnityEngine;

public class HideSmallMonkeyTools : MonoBehaviour
{
	public GameObject[] tools;

	public void HideTools ()
	{
		foreach (var tool in this.tools) {
			tool.SetActive (false);
		}
	}

	public void ShowTools ()
	{
		foreach (var tool in this.tools) {
			tool.SetActive (true);
		}	
	}
	
}
