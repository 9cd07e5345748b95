/*
 * Returns from this screen to the waiting room five seconds after the object is enabled, or at
 * once through ReturnToWaitingRoom, which first cancels the pending timer.
 */
using UnityEngine;
using System.Collections;

public class JiesuanToWaitingRoom : MonoBehaviour {

    private Coroutine m_AutoReturn;

    private void OnEnable()
    {
        m_AutoReturn = StartCoroutine(AutoReturn());
    }

    IEnumerator AutoReturn()
    {
        yield return new WaitForSeconds(5.0f);
        FightGameController.Instance.m_bTaotaiRoomOrNormal = true;
        UIMgr.Instance.ShowWaitingAfterTaotai();
    }

    private void OnDisable()
    {
        StopAutoReturn();
    }

    public void ReturnToWaitingRoom()
    {
        StopAutoReturn();
        FightGameController.Instance.m_bTaotaiRoomOrNormal = true;
        UIMgr.Instance.ShowWaitingAfterTaotai();
    }

    private void StopAutoReturn()
    {
        if (m_AutoReturn != null)
        {
            StopCoroutine(m_AutoReturn);
            // Clearing the handle means a later disable after a manual return has nothing to stop.
            m_AutoReturn = null;
        }
    }
}
