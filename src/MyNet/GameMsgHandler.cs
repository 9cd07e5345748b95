/*
 * Hands replies and pushes to the handlers registered per route. The socket thread queues the
 * frames; NetDispatcher's Update decodes them and calls every handler of the route on the main
 * thread. A reply goes to the route of its request (matched by request id), a push to its own route.
 * Also enters the game server named by the login reply (connector.main.enter {user_id, token}).
 * A connection the server closes while online opens the reconnect page (TryConnect).
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MyNet
{
    public class GameMsgHandler
    {
        public delegate void CustomHandler(int cmd, SimpleJSON.JSONNode j);

        const string EnterRoute = "connector.main.enter";

        private static GameMsgHandler _instance = null;
        public static GameMsgHandler Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GameMsgHandler();
                }
                return _instance;
            }
        }

        private Dictionary<string, List<CustomHandler>> m_Handlers = new Dictionary<string, List<CustomHandler>>();
        private Dictionary<int, string> m_Pending = new Dictionary<int, string>();
        private Queue<Packet> m_Incoming = new Queue<Packet>();
        private NetDispatcher m_pDispatcher;
        private string m_strToken;
        private int m_iUserId;
        private volatile bool m_bLost;
        private bool m_bLogin;    // the enter sent here (the login, a reconnect) loads the player's data; a room's return enter (CheckEnv) does not

        public GameMsgHandler()
        {
            AddCustomHandler(EnterRoute, OnEnterCB);
        }

        public void AddCustomHandler(string route, CustomHandler handler)
        {
            List<CustomHandler> list;
            if (!m_Handlers.TryGetValue(route, out list))
            {
                list = new List<CustomHandler>();
                m_Handlers.Add(route, list);
            }
            if (!list.Contains(handler))
            {
                list.Add(handler);
            }
        }

        public void RemoveCustomHandler(string route, CustomHandler handler)
        {
            List<CustomHandler> list;
            if (m_Handlers.TryGetValue(route, out list))
            {
                list.Remove(handler);
            }
        }

        /// <summary>
        /// The login server's answer: connect to the game server it named and enter with the token.
        /// </summary>
        public void OnServerLoginRemote(string token, string host, int port, int userId)
        {
            m_strToken = token;
            m_iUserId = userId;
            if (MainPlayerController.Instance != null)
            {
                MainPlayerController.Instance.m_strToken = token;
                MainPlayerController.Instance.m_iUserId = userId;
            }
            SocketClient.Instance.m_nState = 1;
            if (!SocketClient.Instance.ConnectMainSvr(host, port))
            {
                SocketClient.Instance.m_nState = 3;
                return;
            }
            SendEnter();
        }

        public void ReConnect()
        {
            SocketClient.Instance.ReConnectMainSvr();
            if (m_strToken != null)
            {
                SendEnter();
            }
        }

        // after a logout: drops what is queued or awaited and the login
        public void ClearAllData()
        {
            lock (m_Incoming)
            {
                m_Incoming.Clear();
            }
            m_Pending.Clear();
            m_strToken = null;
            m_iUserId = 0;
            SocketClient.Instance.m_nState = 0;
        }

        private void SendEnter()
        {
            m_bLogin = true;
            JSONObject json = new JSONObject(JSONObject.Type.OBJECT);
            json.AddField("user_id", m_iUserId);
            json.AddField("token", m_strToken);
            SocketClient.Instance.RequestAsyn(EnterRoute, json);
        }

        private void OnEnterCB(int cmd, SimpleJSON.JSONNode j)
        {
            bool ok = j.HasField("result") && j.GetField("result").n == 0;
            bool login = m_bLogin;
            m_bLogin = false;
            SocketClient.Instance.m_nState = ok ? 2 : 3;
            if (ok)
            {
                // online now; saves the account typed on the login screen, then (a login's enter) loads the player's data
                GameMessageMgr.Instance.mIsSingleModel = false;
                // the player's guide status (without it CheckEnv's value stands: the guide done)
                if (j.HasField("guide_status")) GameMessageMgr.Instance.NewComerGuideState = (int)j.GetField("guide_status").n;
                // the player's name, which the lobby shows on entry (DaTingRootNode.OnEnable) before its own info comes
                if (j.HasField("nick_name")) MainPlayerController.Instance.m_strUserName = j.GetField("nick_name").str;
                // the player's data: the hours of VIP left per level, best score, coin, diamonds, best distance, credit (0 when not named)
                int score = Num(j, "max_score"), coin = Num(j, "coin"), diamond = Num(j, "diamond"), distance = Num(j, "max_distance"), credit = Num(j, "credit");
                ScoreMgr.Instance.SetDataFromServer(Num(j, "vip_validate_time1"), Num(j, "vip_validate_time2"), Num(j, "vip_validate_time3"),
                    ref score, ref coin, ref diamond, ref distance, ref credit);
                if (MoneyControl.Instance) MoneyControl.Instance.SetMoneyShow(coin, diamond); // the money bar (awake since the single lobby) shows it
                if (UILoginButton.Instance != null) UILoginButton.Instance.ReLoginSuccess();
                UIMgr.Instance.ShowMainUIAfterReConnect();
                if (login) TaskNet.Instance.SendMsg();
            }
        }

        static int Num(SimpleJSON.JSONNode j, string key)
        {
            return j.HasField(key) ? j.GetField(key).n : 0;
        }

        internal void AddPending(int id, string route)
        {
            m_Pending[id] = route;
        }

        // socket thread
        internal void Enqueue(Packet packet)
        {
            lock (m_Incoming)
            {
                m_Incoming.Enqueue(packet);
            }
        }

        internal void EnsurePump()
        {
            if (m_pDispatcher == null)
            {
                GameObject go = new GameObject("MyNet");
                UnityEngine.Object.DontDestroyOnLoad(go);
                m_pDispatcher = go.AddComponent<NetDispatcher>();
            }
        }

        // socket thread: the server closed the connection
        internal void Lost()
        {
            m_bLost = true;
        }

        // main thread, each frame
        internal void Dispatch()
        {
            if (m_bLost)
            {
                m_bLost = false;
                if (SocketClient.Instance.m_nState == 2)
                {
                    // online: a race pauses and the reconnect page shows (after 3 s it leaves for the time-out page)
                    UIMgr.Instance.PauseWhenOffline();
                    UIMgr.Instance.ShowUI(UIMgr.UIType.TryConnect);
                }
            }
            List<Packet> packets;
            lock (m_Incoming)
            {
                if (m_Incoming.Count == 0)
                {
                    return;
                }
                packets = new List<Packet>(m_Incoming);
                m_Incoming.Clear();
            }
            foreach (Packet packet in packets)
            {
                if (packet.Type == Packet.Heartbeat)
                {
                    continue;
                }
                string route = null;
                if (packet.Type == Packet.Response && m_Pending.TryGetValue(packet.Id, out route))
                {
                    m_Pending.Remove(packet.Id);
                }
                else
                {
                    route = BodyCodec.RouteName(packet.Route);
                }
                int cmd = BodyCodec.RouteCode(route);
                SimpleJSON.JSONNode body;
                try
                {
                    body = BodyCodec.Decode(cmd, packet.Body, false);
                }
                catch (Exception e)
                {
                    Debug.LogError("MyNet: cannot decode " + route + ": " + e);
                    continue;
                }
                List<CustomHandler> list;
                if (!m_Handlers.TryGetValue(route, out list) || list.Count == 0)
                {
                    continue;
                }
                foreach (CustomHandler handler in list.ToArray())
                {
                    try
                    {
                        handler(cmd, body);
                    }
                    catch (Exception e)
                    {
                        Debug.LogError("MyNet: handler of " + route + ": " + e);
                    }
                }
            }
        }
    }
}
