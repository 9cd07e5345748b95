/*
 * Component whose OnClick handler has an empty body.
 */
using UnityEngine;

public class LingQuRole : MonoBehaviour {

	void OnClick ()
	{
	}
}
