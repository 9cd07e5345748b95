/*
 * Spins the object about y by a random 5 to 7 degrees per frame, zeroing x and z.
 */
using UnityEngine;

public class ItemRoate : MonoBehaviour {

	private float rotateSpeed;
	private Transform tra;

	// Use this for initialization
	void Start () {
		rotateSpeed = Random.Range(5,8);
	}
	private void Update(){
		transform.localRotation = Quaternion.Euler(0,transform.localRotation.eulerAngles.y+rotateSpeed,0);
	}



}
