/*
 * Component whose OnClick handler has an empty body.
 */
using UnityEngine;

public class LingQuZuoJi : MonoBehaviour {

	void OnClick () 
    {
	}
}
