/*
 * Click hides the tip bubble owned by BiaoQingManage.
 */
using UnityEngine;

public class TipsQueDing : MonoBehaviour
{
    public void Click()
    {
        BiaoQingManage.Instance.HideTips();
    }
}
