/*
 * Asks BiaoQingManage for the user info at the recorded press position.
 */
using UnityEngine;

public class FindPlayer : MonoBehaviour {
    void OnClick()
    {
        BiaoQingManage.Instance.GetUserInfo(BiaoQingManage.Instance.PressMousePosition);
    }
}
