/*
 * A component with two public float fields, t1 and t2, that Unity serializes.
 */
using UnityEngine;


public class ScaleEffect : MonoBehaviour {

	public float t1 ;	
	public float t2 ;
	// Use this for initialization
	void Start () {	
		
	}

}
