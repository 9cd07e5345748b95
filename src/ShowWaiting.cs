/*
 * Three button handlers open a speed room, an item room or a searched private room. They share one
 * flag that blocks repeat clicks until the TimeInternal coroutine clears it after fTimeInternal
 * seconds. Enabling or disabling the object clears the flag, and disabling also stops a pending
 * timer.
 */
using UnityEngine;
using System.Collections;

public class ShowWaiting : MonoBehaviour {

    [HideInInspector]
    public int m_iRoomId = 0;
    [HideInInspector]
    public int m_iFightPort = 0;
    [HideInInspector]
    public int m_GameType = -1;
    [HideInInspector]
    public string m_strFightIp = string.Empty;

    bool m_bBtnOK = true;
    float fTimeInternal = 1.0f;

	void OnEnable()
	{
		m_bBtnOK = true;
	}

	void OnDisable()
	{
		m_bBtnOK = true;
        // Stopping by name matches how the coroutine is started, with the same string.
        StopCoroutine("TimeInternal");
	}

    IEnumerator TimeInternal()
    {
        yield return new WaitForSeconds(fTimeInternal);
		m_bBtnOK = true;
    }

    public void ShowSpeedWaitingRoomAndHideOthers()
    {
        if(false == m_bBtnOK)
		{
			return;
		}

        StartCoroutine("TimeInternal");
		m_bBtnOK = false;

        UIMgr.Instance.ShowWaitingRoomOnFirst(1, 0, 0);
    }

    public void ShowItemWaitingRoomAndHideOthers()
    {
        if(false == m_bBtnOK)
		{
			return;
		}

        StartCoroutine("TimeInternal");
		m_bBtnOK = false;

        UIMgr.Instance.ShowWaitingRoomOnFirst(0, 0, 0);
    }

    public void ShowPrivateWaitingRoomAfterSearch()
    {
        if(false == m_bBtnOK)
		{
			return;
		}

        StartCoroutine("TimeInternal");
		m_bBtnOK = false;

        // Passes the room fields, which are hidden from the Inspector and so are filled in by
        // other code. Unset, they go out as 0, 0, -1 and an empty string.
        CheckEnv.Instance.ConnectToFightSvrAfterSearch(m_GameType, 2, m_iRoomId, m_strFightIp, m_iFightPort);
    }
}
