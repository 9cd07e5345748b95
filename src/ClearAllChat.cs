/*
 * Clear-all chat button. A click shows the confirmation object only when at least one dialog
 * exists. The actual wipe is done by ChatConfirmClearLogic.
 */
using UnityEngine;

public class ClearAllChat : MonoBehaviour
{
	public GameObject _confirmClear;

	void Start ()
	{
	}
	
	void Update ()
	{
	
	}
	
	void OnClick ()
	{
		if (ChatData.Instance ().allDialog.Count <= 0) {
			return;
		}
		if (_confirmClear) {
			_confirmClear.SetActive (true);
		}
	}
	
	public void clearAllDialogData ()
	{
	}
}
