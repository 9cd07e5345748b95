/*
 * A click hides the scene object named "Tips", which is found once at Start.
 */
using UnityEngine;

public class YiDianZan : MonoBehaviour {
	private GameObject obj;
	// Use this for initialization
	void Start () 
	{
		obj= GameObject.Find("Tips");
	}

	public void OnClick () {
		obj.SetActive(false);
	}
}
