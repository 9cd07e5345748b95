/*
 * Keeps a list of saved login accounts and passwords in memory and in AccountList.json, inside a
 * folder under Application.persistentDataPath. Awake makes this component the shared Instance and
 * calls LoadFile, which fills accountList from the file. Both CreateFile overloads rebuild the
 * whole JSON array from accountList plus the newly entered account, then overwrite the file.
 * Because CreateFile writes into folderPath, LoadFile must have run first. Other login screens
 * read accountList through Instance to list saved accounts and to fill inputs.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One saved login, holding the account name and password stored in each element of the JSON array.
/// </summary>
public class UIAccount
{
    public string account;
    public string password;
}

public class Account
{
    public string userid;
}

public class CreateLogInArchive : MonoBehaviour
{
    private static CreateLogInArchive sInstance = new CreateLogInArchive();
	private string folderPath;
	public bool isHaveAccount = false;
	public string account;
	public string password;
    public string UserfolderPath;
    public List<UIAccount> accountList = new List<UIAccount>();
    public List<Account> accounts = new List<Account>();

    void Awake()
    {		
		// Replaces the static instance so Instance returns the scene component, then fills the
		// saved list before other components use it from their Start.
		sInstance = this;
        LoadFile();
    }

    public void LoadFile()
    {
        // CreateFolder's returned path gets a trailing slash so file names can be joined to it
        // directly.
        folderPath = FileHelper.Instance.CreateFolder(Application.persistentDataPath + "/", "AccountList") + "/";
        string t_strOldFileContent = FileHelper.Instance.LoadFile(folderPath, "AccountList.json");
        // Empty file content leaves accountList as its empty initial list.
        if (t_strOldFileContent != string.Empty)
        {
            accountList = JSonTable.ReadFromString<UIAccount>(t_strOldFileContent);
            Debug.Log(accountList[accountList.Count - 1].account.ToString());
        }
    }
    public void CreateFolders()
    {
        // UserfolderPath is a per-user folder named after the player's user id, and it is set only
        // when this method is called.
        UserfolderPath = FileHelper.Instance.CreateFolder(Application.persistentDataPath + "/", MainPlayerController.Instance.m_iUserId.ToString()) + "/";
    }

	/// <summary>
	/// Saves from the login inputs. A typed account that matches a saved one is left out of its old
	/// place and written again at the end with the typed password, so the last array element is the
	/// one just used. An unmatched account is appended to both the file and accountList. The
	/// account GUEST is never saved.
	/// </summary>
	public void CreateFile(UIInput account, UIInput password)
	{
        JSONObject accounttable = new JSONObject();
		if (account.value != "GUEST") {
			if (accountList != null) {
				//替换账号列表
				for (int i = 0; i < accountList.Count; i++) {
					if (i >= 5) {
						accountList.Remove (accountList [i - 5]);
					}
				}

				foreach (UIAccount ui in accountList) {
					if (ui.account == account.value) {
						isHaveAccount = true;
					}
					else {
						JSONObject accounts = new JSONObject ();
						accounts.AddField ("account", ui.account);
						accounts.AddField ("password", ui.password);
						accounttable.Add (accounts);
					}
				}

				if (isHaveAccount == true) {
					JSONObject accounts = new JSONObject ();
					accounts.AddField ("account", account.value);
					accounts.AddField ("password", password.value);
					accounttable.Add (accounts);
				}
			}
			if (isHaveAccount == false) {
				JSONObject accounts = new JSONObject ();
				accounts.AddField ("account", account.value);
				accounts.AddField ("password", password.value);
				accounttable.Add (accounts);
				AddToAccountList (account.value, password.value);
			}

			// The file is overwritten with the rebuilt array, not appended to.
			FileHelper.Instance.CreateFile (folderPath, "AccountList.json", accounttable.ToString ());
		}
    }
	/// <summary>
	/// Saves from plain strings. Unlike the UIInput overload, a matched entry keeps its place: its
	/// password is updated in accountList itself and every entry is written in list order. Only an
	/// unmatched account is appended at the end. Example: with saved [a, b], saving b with a new
	/// password writes [a, b'], and saving c writes [a, b, c].
	/// </summary>
	public void CreateFile(string account, string password)
	{
		JSONObject accounttable = new JSONObject();
        bool b = false;
        if (accountList != null)
        {
            //替换账号列表
            for (int i = 0; i < accountList.Count; i++)
            {
                if (i >= 5)
                {
                    accountList.Remove(accountList[i - 5]);
                }
            }

            foreach (UIAccount ui in accountList)
            {
                if (ui.account == account)
                {
                    b = true;
                    if (ui.password != password)
                    {
                        ui.password = password;
                    }
                }
                JSONObject accounts = new JSONObject();
                accounts.AddField("account", ui.account);
                accounts.AddField("password", ui.password);
                accounttable.Add(accounts);
            }

        }
        if (b==false)
        {
            JSONObject accounts = new JSONObject();
            accounts.AddField("account", account);
            accounts.AddField("password", password);
            accounttable.Add(accounts);
            AddToAccountList(account, password);
        }

		FileHelper.Instance.CreateFile(folderPath, "AccountList.json", accounttable.ToString());
	}

	// a new account joins the list in memory as it joins the file, so the next save keeps it
	void AddToAccountList(string account, string password)
	{
		// With a null list nothing is added here, though the caller's file write still includes
		// the account.
		if (accountList != null) {
			UIAccount newAccount = new UIAccount ();
			newAccount.account = account;
			newAccount.password = password;
			accountList.Add (newAccount);
		}
	}

	public static CreateLogInArchive Instance{
		get{return sInstance;}
	}
}
