/*
 * Button handler that hides the settlement panel and shows the mall panel.
 */
using UnityEngine;

public class ShowMall : MonoBehaviour {

    public GameObject gameMall;
    public GameObject gameJieSuan;

    public void showMallUI()
    {
        gameJieSuan.SetActive(false);
        gameJieSuan.SetActive(false);
        gameMall.SetActive(true);
    }
}
