/*
 * Two seconds after Start, pushes this object's Rigidbody once along −z with a force of 3000;
 * ForceMode.Force applies it for a single physics step.
 */
using System.Collections;
using UnityEngine;

public class Force : MonoBehaviour
{
	private float mForce;
	private Vector3 mDir;

	
	void Start ()
	{
		this.mForce = 3000.0f;
		this.mDir = new Vector3 (0, 0, -1.0f);
		this.StartCoroutine (ApplyForceCoroutine ());
	}

	IEnumerator ApplyForceCoroutine ()
	{
		yield return new WaitForSeconds (2.0f);
		ApplyForce ();
	}

	public void ApplyForce ()
	{
		Debug.Log ("ApplyForce");
		this.GetComponent<Rigidbody> ().AddForce (mForce * mDir, ForceMode.Force);
	}

}
