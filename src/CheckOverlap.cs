/*
 * Each frame casts a 10-unit ray forward from 5 units behind the object and, only if that misses,
 * one backward from 5 units ahead. The hit object is destroyed unless its name is one of three
 * excluded names, so at most one object is removed per frame.
 */
using UnityEngine;

/// <summary>
/// 物体会延伸，重叠检测
/// </summary>
public class CheckOverlap : MonoBehaviour
{

	void Update ()
	{
		Debug.DrawLine (transform.position + Vector3.forward * 5, transform.position - Vector3.forward * 5, Color.red);
		RaycastHit hit;
		//左前检测
		if (Physics.Raycast (transform.position - Vector3.forward * 5, Vector3.forward,out hit, 10f)) {
			
			if (hit.transform.gameObject.name != "Boss2" && hit.transform.gameObject.name != "Player" && hit.transform.gameObject.name != "BossItem105_SmallMonkeyWalk(Clone)") {
				Destroy (hit.transform.gameObject);
			}
		} else if (Physics.Raycast (transform.position + Vector3.forward * 5, -Vector3.forward,out hit, 10f)) {
			if (hit.transform.gameObject.name != "Boss2" && hit.transform.gameObject.name != "Player" && hit.transform.gameObject.name != "BossItem105_SmallMonkeyWalk(Clone)") {
				Destroy (hit.transform.gameObject);
			}
		}
	}
}
