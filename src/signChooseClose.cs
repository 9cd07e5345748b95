/*
 * Closes the gift picker through signchooseGift.instance and clears isShowGift, so that object's
 * next click opens it again.
 */
using UnityEngine;

public class signChooseClose : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnClick()
    {
        signchooseGift.instance.choosegift.SetActive(false);
        signchooseGift.instance.isShowGift = false;
    }
}
