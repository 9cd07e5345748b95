using UnityEngine;

public class TestQua : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
        transform.localRotation = Quaternion.LookRotation(new Vector3(1, 1,1));
        Debug.Log(Vector3.Cross(transform.up, transform.forward));
        Debug.Log(transform.right);
        Debug.Log(Vector3.Cross(transform.forward, Vector3.up));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
