/*
 * Switches the login screens by keeping exactly one child panel active. Awake finds nine children
 * by name and stores them in sceneList in the same order as SceneType, and ChangeUI uses the enum
 * value as the list index.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoginRootNode : MonoBehaviour
{
    /// <summary>
    /// Member order must stay in step with sceneList as built in Awake: login is 1 and selects the
    /// Login child, and QuickAccount is 8 and selects the QuickAccount child.
    /// </summary>
    public enum SceneType
    {
        register,
        login,
        findPassword,
        findPasswordSucceess,
        protocol,
        LogInStart,
        LogInAccount,
        LogInForgetpassword,
        QuickAccount,
    }

    private static LoginRootNode sInstance;

    private Transform mRegister;
    private Transform mLogIn;
    public Transform mFindPassword;
    private Transform mFindPasswordSuccess;
    public Transform mProtocol;
    public Transform mLogInStart;
    public Transform mLogInAccount;
    public Transform mLogInForgetpassword;
    public Transform mQuickAccount;

    public List<Transform> sceneList = new List<Transform>();

    void Awake()
    {
        mRegister = gameObject.transform.FindChild("Register");
        mLogIn = gameObject.transform.FindChild("Login");
        mFindPassword = gameObject.transform.FindChild("FindPassword");
        mFindPasswordSuccess = gameObject.transform.FindChild("FindSuccess");
		mProtocol = gameObject.transform.FindChild("RegisterProtocol");
		mLogInStart = gameObject.transform.FindChild("LogInStart");
        mLogInAccount = gameObject.transform.FindChild("LogInAccount");
        mLogInForgetpassword=gameObject.transform.FindChild("LogInForgetpassword");
        mQuickAccount = gameObject.transform.FindChild("QuickAccount"); 

        // Each named child must exist, since ChangeUI calls SetActive on every entry and a null
        // one would throw.
        sceneList = new List<Transform>() { mRegister, mLogIn, mFindPassword, mFindPasswordSuccess,mProtocol,mLogInStart,mLogInAccount,mLogInForgetpassword, mQuickAccount };
        sInstance = this;
    }

    public void ChangeUI(SceneType type)
    {
        foreach (Transform scene in sceneList)
        {
            // Hiding every panel first means only the requested panel stays active, whatever was
            // shown before.
            scene.gameObject.SetActive(false);
        }


        sceneList[(int)type].gameObject.SetActive(true);
    }


    public static LoginRootNode Instance
    {
        get { return sInstance; }
    }
}
