/*
 * Animates a loading label by cycling three texts with one, two and three dots.
 */
using UnityEngine;
using UnityEngine.UI;
public class LoadShowing : MonoBehaviour {

    private int iIndex = 0;
    private int iNum = 3;
    private string[] strShow = { "资源和环境监测.", "资源和环境监测..", "资源和环境监测..." };	
    // Use this for initialization
    void Start()
    {
        Show();

    }
    void Show()
    {
        GetComponent<UILabel>().text = strShow[iIndex];
        // The index wraps 0, 1, 2 back to 0, and Invoke schedules the next step half a second
        // later, so Show keeps repeating.
        iIndex = ((iIndex + 1) % 3);
        Invoke("Show", 0.5f);
    }
}
