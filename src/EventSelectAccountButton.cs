/*
 * Handles a button in the saved-account dropdown: clicking copies the account and password at
 * index in CreateLogInArchive.accountList into the login inputs and closes the dropdown, and
 * UIAccountList sets index when it creates the button.
 */
using UnityEngine;

public class EventSelectAccountButton : MonoBehaviour {

	public UIInput account;
	public UIInput password;
	public GameObject AccountList;
	public int index;
	// Use this for initialization
    void Start()
    {
        this.gameObject.transform.localScale = new Vector3(1, 1, 1);
    }
	void OnClick()
	{
		account.value =  CreateLogInArchive.Instance.accountList[index].account;
		password.value = CreateLogInArchive.Instance.accountList[index].password;
		AccountList.gameObject.SetActive(false);
	}
}
