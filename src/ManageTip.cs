/*
 * While enabled, hides the InviteTip0 UI after five seconds; disabling first stops the timer.
 */
using UnityEngine;
using System.Collections;

public class ManageTip : MonoBehaviour
{
    public ManageTip()
    { }
    void OnEnable()
    {
        StartCoroutine("TimeToClose");
    }
    IEnumerator TimeToClose()
    {
        yield return new WaitForSeconds(5.0f);
        UIMgr.Instance.HideUI(UIMgr.UIType.InviteTip0);
    }
    void OnDisable()
    {
        // Stopping by name works because the coroutine was started by the same string name.
        StopCoroutine("TimeToClose");
    }
}
