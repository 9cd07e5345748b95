/*
 * Relogin reconnects through the message handler and clears the sign-state flag; ChangeToLogin
 * drops the socket, reconnects to the master server, then asks the SDK to switch login.
 */
using UnityEngine;

public class ReLogin : MonoBehaviour
{


    public ReLogin() { }


    public void Relogin()
    {
        MyNet.GameMsgHandler.Instance.ReConnect();
        
        GameMessageMgr.Instance.SignStateSet = false;
    }

    public void ChangeToLogin()
    {
        MyNet.SocketClient.Instance.Disconnect();
        CheckEnv.Instance.ConnectMasterServer();
        UseForSDK.instance.ApplyForChangeLogin();
    }
}
