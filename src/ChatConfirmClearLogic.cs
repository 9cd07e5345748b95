/*
 * Confirmation dialog for wiping chat. OK clears every dialog and message and saves the empty
 * store to disk; Cancel only hides the dialog. The button listeners are bound in Start.
 */
using UnityEngine;

public class ChatConfirmClearLogic : MonoBehaviour
{
	public GameObject _ok;
	public GameObject _cancel;
	public GameObject _confirmClear;

	void Start ()
	{
		UIEventListener.Get(_ok).onClick = confirmClearOk;
		UIEventListener.Get(_cancel).onClick = confirmClearCancel;
	}
	
	void Update ()
	{
	
	}


	void confirmClearOk(GameObject obj)
	{
		// When there are no dialogs, nothing is cleared or written to disk.
		if (ChatData.Instance ().allDialog.Count > 0) {
			ChatData.Instance ().clearAllDialog ();
			ChatData.Instance ().SaveFile ();
		}	
		_confirmClear.SetActive (false);
	}
	
	void confirmClearCancel(GameObject obj)
	{
		_confirmClear.SetActive (false);
	}
}
