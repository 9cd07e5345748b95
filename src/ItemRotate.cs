using UnityEngine;

public class ItemRotate : MonoBehaviour {

	private float rotateSpeed;
	// 移动方向
	private Vector3 direction;
	private float scrollSpeed = 3; 
	private float startRollingDistance=60;//触发火球的滚动距离
	private bool bStartRolling;
	// Use this for initialization
	void Start () {
		rotateSpeed = Random.Range(5,8);
		bStartRolling = false;
		direction = new Vector3(1f, 0, 0f);
	}

	// Update is called once per frame
	void Update () {
	}
}
