/*
 * Handles the quit-room button with a 3-second lockout. A press quits through ManageRoom and
 * switches to menu music. Further presses are ignored until TimeInternal frees the button again or
 * the object is re-enabled.
 */
using UnityEngine;
using System.Collections;

public class RoomQuit : MonoBehaviour 
{
	public ManageRoom m_ManaRoom;

	private bool m_bBtnOK = true;
	private float fTimeInternal = 3f;


	void OnEnable()
	{
		m_bBtnOK = true;
	}

	void OnDisable()
	{
		m_bBtnOK = true;
		// Stopping the coroutine by name matches how SendQuitRoom starts it.
		StopCoroutine ("TimeInternal");
	}


	IEnumerator TimeInternal()
	{
		yield return new WaitForSeconds (fTimeInternal);
		m_bBtnOK = true;
	}
	public void SendQuitRoom()
	{
		if (m_bBtnOK == false) {
			return;
		}
		StartCoroutine ("TimeInternal");
		m_bBtnOK = false;
		m_ManaRoom.QuitRoom ();
		SoundManager.instance.changeBGM ("Audio/Music_Menu");
	}

}
