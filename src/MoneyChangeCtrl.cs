/*
 * Switches a two-tab money panel to its first tab by showing btn1's sprite, hiding btn2's and
 * activating panel1 over panel2; MoneyControl calls Change through Toggle1.
 */
using UnityEngine;

public class MoneyChangeCtrl : MonoBehaviour {
    //钻石和金币的切换面板
    public GameObject btn1;
    public GameObject btn2;

    public GameObject panel1;
    public GameObject panel2;

	void Start ()
    {
	
	}
	
	void Update () {
	
	}

    public void Change()
    {
        btn1.GetComponent<UISprite>().alpha = 1.0f;
        btn2.GetComponent<UISprite>().alpha = 0.0f;
        panel1.SetActive(true);
        panel2.SetActive(false);
    }
}
