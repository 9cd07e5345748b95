/*
 * Launches the object once at start with a force along the player parent's forward direction,
 * scaled by 100 times the player speed.
 */
using UnityEngine;

public class MoveForward : MonoBehaviour {

	public Transform OriginPosition;
	public float MoveSpeed = 100;
	public float offsetz = 10000;
	public Vector3 offset = new Vector3(0,2.5f,0);

	// Use this for initialization
	void Start () {
		Vector3 MoveV = MainPlayerController.Instance.transform.parent.forward * (100 * MainPlayerController.Instance.speed)+ new Vector3(0,0,0);
		GetComponent<Rigidbody>().AddForce(MoveV);
	}
}
