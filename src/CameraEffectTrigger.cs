/*
 * Holds serializable camera settings and a trigger that passes itself to the CameraPosition found
 * under an entering collider. When the next path node is a swimming node, the hand-off waits: a
 * coroutine checks every 0.2 s until the current node is swimming. It then passes the
 * CameraEffectTrigger on CameraPosition.Instance's object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class CameraCoef
{
	public float radius;
	
	public float theta;
	public float phai;

	public CameraRotationType cameraRotationType;
	public float rotX;
	public float rotY;
	public float rotZ;
	
	public float posX;
	public float posY;
	public float posZ;
	public bool RestCarmera;
	public bool needRotate;
	public float weiXing = 4f;
}

[System.Serializable]
public class CameraEffectTriggerCoef
{
	public CameraCoef cameraCoef;

	public float deltaTime;
}

public class CameraEffectTrigger : MonoBehaviour {
	public CameraEffectTriggerCoef coef;
	/// <summary>
	/// Pending delayed hand-off; a new entry stops it first, so only one waits at a time.
	/// </summary>
	private Coroutine delayRoutine;
	
	private void OnTriggerEnter(Collider collider) 
	{
		CameraPosition cp = collider.GetComponentInChildren<CameraPosition>();

		Debug.Log ("cp");
		if(ScenePath.Instance.mPathNodes.nextObj.type ==  MAP_NODE_TYPE.Swimming)
		{
			if (delayRoutine != null)
				StopCoroutine(delayRoutine);
			delayRoutine = StartCoroutine(delayset(cp));
		}
		else if(cp != null && CameraPosition.Instance.TriggerEnable == true)
		{
			cp.ExcuteTrigger(this);
		}

	}

	IEnumerator delayset(CameraPosition cp)
	{
		var wait = true;
		
		// No time limit; polling continues until the node is swimming, cp exists and triggers are
		// enabled.
		while (wait)
		{
			if (ScenePath.Instance.mPathNodes.type == MAP_NODE_TYPE.Swimming)
			{
				if (cp!=null&&CameraPosition.Instance.TriggerEnable == true)
				{
					cp.ExcuteTrigger(CameraPosition.Instance.gameObject.GetComponent<CameraEffectTrigger>());
					wait = false;
					
				}
			}
			yield return new WaitForSeconds(0.2f);
		}
		yield return null;
	}
}
