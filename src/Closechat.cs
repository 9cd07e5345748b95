/*
 * Click handler that clears the chat through BiaoQingManage.
 */
using UnityEngine;

public class Closechat : MonoBehaviour {

    public void Click()
    {
        BiaoQingManage.Instance.ClearChat();
    }

}
