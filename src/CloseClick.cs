using UnityEngine;

public class CloseClick : MonoBehaviour {

    public GameObject Hideobject;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnClick()
    {
        if (Hideobject != null)
        {
            Hideobject.SetActive(false);
        }
    }
}
