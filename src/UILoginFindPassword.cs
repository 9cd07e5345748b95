/*
 * Finds the Account input and NoticeLable children when it awakes, exposes itself through
 * Instance, and on Start prefills the account input from the saved accounts.
 */
using UnityEngine;

public class UILoginFindPassword : MonoBehaviour
{

	private static UILoginFindPassword sInstance;

	public Transform Account;
	public Transform NoticeLable;

	void Awake()
	{
		Account = transform.FindChild ("Account");
		NoticeLable = transform.FindChild ("NoticeLable");
		sInstance = this;
	}
	// Use this for initialization
	void Start () {
        // With no saved accounts the input is left as it is; otherwise it takes the account of the
        // entry ExClass.GetLast returns.
        if (CreateLogInArchive.Instance.accountList.Count != 0)
            Account.GetComponent<UIInput>().value = ExClass.GetLast(CreateLogInArchive.Instance.accountList).account;
	}

	public static UILoginFindPassword Instance
	{
		get{
			return sInstance;
		}
	}
}
