/*
 * The sender behind SocketClient.GetGameSender(): sends ConchScript Mars lists as requests, each
 * element under the field name its method gives. Login and LoginWithAccount go to the login server
 * (login.main.login {type 0 quick / 1 account, uid, username, password}); its reply
 * {result, token, host, port, user_id[, username]} sets PlayerMessage.AccountType to the type and leads to
 * GameMsgHandler.OnServerLoginRemote (and to Entergame's SetData/ShowAccount); result 1 (no such account) or 2 (wrong password) to UILoginButton's warnings.
 */
using ConchScript;
using UnityEngine;

namespace MyNet
{
    public class GameSender
    {
        const string LoginRoute = "login.main.login";
        private int m_iLoginType;

        public GameSender()
        {
            GameMsgHandler.Instance.AddCustomHandler(LoginRoute, OnLoginCB);
        }

        public bool Login(ref string account, ref string password)
        {
            return SendLogin(0, account, password);
        }

        public bool LoginWithAccount(ref string account, ref string password)
        {
            return SendLogin(1, account, password);
        }

        // (role, name), as ZhuCeInputBox builds it
        public bool CreateRole(IMarsList args)
        {
            return Send("gamelogic.information.changeName", args, "id", "name");
        }

        // (type, goods id), as StartPurchase builds it
        public bool Custom(MarsList args)
        {
            return Send("gamelogic.sdk.order", args, "type", "shop_id");
        }

        private bool SendLogin(int type, string account, string password)
        {
            MarsList args = new MarsList();
            args.IncInt(type);
            args.IncString(SystemInfo.deviceUniqueIdentifier.ToCharArray());
            args.IncString((account ?? string.Empty).ToCharArray());
            args.IncString((password ?? string.Empty).ToCharArray());
            SocketClient.Instance.m_nState = 1;
            m_iLoginType = type;
            if (!Send(LoginRoute, args, "type", "uid", "username", "password"))
            {
                SocketClient.Instance.m_nState = 3;
                return false;
            }
            return true;
        }

        private bool Send(string route, IMarsList args, params string[] names)
        {
            JSONObject body = new JSONObject(JSONObject.Type.OBJECT);
            for (uint i = 0; i < args.GetCount() && i < names.Length; i++)
            {
                switch (args.GetType(i))
                {
                    case MARSType.MRSTY_STRING:
                        body.AddField(names[i], new string(args.GetString(i)).TrimEnd('\0'));
                        break;
                    case MARSType.MRSTY_BYTES:
                        body.AddField(names[i], System.Text.Encoding.UTF8.GetString(args.GetBytes(i)).TrimEnd('\0'));
                        break;
                    default:
                        body.AddField(names[i], args.GetInt(i));
                        break;
                }
            }
            return SocketClient.Instance.RequestAsyn(route, body);
        }

        private void OnLoginCB(int cmd, SimpleJSON.JSONNode j)
        {
            if (j.HasField("result") && j.GetField("result").n == 0
                && j.HasField("token") && j.HasField("host") && j.HasField("port") && j.HasField("user_id"))
            {
                PlayerMessage.Instance.AccountType = m_iLoginType;    // a quick login is a guest's (the settings offer the bind), an account's is bound (1)
                if (Entergame.instance != null)
                {
                    Entergame.instance.SetData(j.GetField("token").str, j.GetField("host").str, j.GetField("port").n, j.GetField("user_id").n);
                    Entergame.instance.ShowAccount(m_iLoginType, j.HasField("username") ? j.GetField("username").str : string.Empty);
                }
                GameMsgHandler.Instance.OnServerLoginRemote(j.GetField("token").str, j.GetField("host").str,
                    j.GetField("port").n, j.GetField("user_id").n);
            }
            else
            {
                SocketClient.Instance.m_nState = 3;
                // result 1: no such account, 2: wrong password
                if (UILoginButton.Instance != null && j.HasField("result"))
                {
                    if (j.GetField("result").n == 1) UILoginButton.Instance.ReLoginAccountWaring();
                    else if (j.GetField("result").n == 2) UILoginButton.Instance.ReLoginPasswordWaring();
                }
            }
        }
    }
}
