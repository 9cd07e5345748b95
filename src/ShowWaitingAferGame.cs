/*
 * After-match screen that goes back to lobby waiting, either when called or 7 seconds after it is
 * enabled. On enable it hides the sibling "Show/show" object. Going back clears the versus
 * settlement flag, reports idle to the server, shows the waiting UI and hall music, checks for a
 * private start, moves the lobby ground onto the "DuizhangDating" layer, clears the other players
 * and lets ManageRoom decide about AI.
 */
using UnityEngine;
using System.Collections;


public class ShowWaitingAferGame : MonoBehaviour 
{
	IEnumerator autoReturn;

	void OnEnable()
	{
		autoReturn = AutoReturn ();
		StartCoroutine (autoReturn);
		transform.parent.FindChild ("Show").FindChild ("show").gameObject.SetActive (false);
	}
	
	IEnumerator AutoReturn()
	{
		yield return new WaitForSeconds (7f);
		ReturnToWaitingAfterGame ();
	}
	
	void OnDisable()
	{
		if (autoReturn != null)
			StopCoroutine (autoReturn);
	}
	public void ReturnToWaitingAfterGame()
	{
		UIMgr.Instance.IsPVPJiesuan = false;
		if (autoReturn != null)
			StopCoroutine (autoReturn);
		DatingReady.instance.SendIdleToSvr ();
		UIMgr.Instance.ShowWaitingAfterGame ();
		SoundManager.instance.changeBGM ("Audio/Music_Hall");
		// These lookups start three levels up the hierarchy, so they depend on where this object
		// sits.
		transform.parent.parent.parent.FindChild ("WaitingUI/BeReady").gameObject.GetComponent<DatingReady> ().JudgePriStart ();
		foreach (Transform tran in transform.parent.parent.parent.Find("DZ/ground").GetComponentsInChildren<Transform>()) {
			tran.gameObject.layer = LayerMask.NameToLayer ("DuizhangDating");
		}
		FightGameController.Instance.ClearOutPlayer();
		ManageRoom.Instance.JundgeStartAi ();

	}

	/// <summary>
	/// Opens the share panel, pushes it to z = -300 and records a versus share in the statistics.
	/// </summary>
	public void ShowSuccess()
	{
		UIMgr.Instance.ShowUI (UIMgr.UIType.Share);
		ShareRootNode.Instance.transform.localPosition = new Vector3 (0f, 0f, -300f);
		GameDataStatistics.Intance.PVPShareCountData ();
	}
}
