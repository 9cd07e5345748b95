/*
 * The client socket: one TCP connection at a time (login server, game server or fight server),
 * frames as in Packet, a background thread that reads frames and queues them on GameMsgHandler,
 * which hands them to the handlers on the main thread. The first server comes from the setting
 * Resources "Config/server" ({host, port}); the game and fight servers are those the servers name.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

namespace MyNet
{
    public class SocketClient
    {
        private static SocketClient _instance = null;
        public static SocketClient Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SocketClient();
                }
                return _instance;
            }
        }

        // 0 none, 1 logging in, 2 logged in, 3 failed (read by ControlZhuce)
        public int m_nState = 0;

        private TcpClient m_pClient;
        private NetworkStream m_pStream;
        private readonly object m_pSendLock = new object();
        private volatile bool m_bConnected = false;
        private int m_iNextId = 0;

        private string m_strHost;
        private int m_iPort;
        private string m_strMainHost;
        private int m_iMainPort;
        private GameSender m_pSender;

        public SocketClient()
        {
        }

        public GameSender GetGameSender()
        {
            if (m_pSender == null)
            {
                m_pSender = new GameSender();
            }
            return m_pSender;
        }

        public bool IsConnected()
        {
            return m_bConnected;
        }

        public bool Connect(string host, int port)
        {
            Disconnect();
            m_strHost = host;
            m_iPort = port;
            GameMsgHandler.Instance.EnsurePump();
            try
            {
                TcpClient client = new TcpClient();
                client.NoDelay = true;
                client.Connect(host, port);
                m_pClient = client;
                m_pStream = client.GetStream();
            }
            catch (Exception e)
            {
                Debug.LogWarning("MyNet: cannot connect to " + host + ":" + port + ": " + e.Message);
                return false;
            }
            m_bConnected = true;
            TcpClient current = m_pClient;
            NetworkStream stream = m_pStream;
            Thread thread = new Thread(() => ReceiveLoop(current, stream));
            thread.IsBackground = true;
            thread.Name = "MyNet.Receive";
            thread.Start();
            return true;
        }

        // the login server: "host[:port]" when given, else the setting
        public bool ConnectMasterSvr(string addr)
        {
            string host;
            int port;
            ReadSetting(out host, out port);
            if (!string.IsNullOrEmpty(addr))
            {
                string[] parts = addr.Split(':');
                host = parts[0];
                if (parts.Length > 1)
                {
                    port = int.Parse(parts[1]);
                }
            }
            return Connect(host, port);
        }

        // the game server named by the login server
        public bool ConnectMainSvr(string host, int port)
        {
            m_strMainHost = host;
            m_iMainPort = port;
            return Connect(host, port);
        }

        public void ReConnectMainSvr()
        {
            if (m_strMainHost != null)
            {
                Connect(m_strMainHost, m_iMainPort);
            }
            else
            {
                ConnectMasterSvr(null);
            }
        }

        public void Disconnect()
        {
            m_bConnected = false;
            TcpClient client = m_pClient;
            m_pClient = null;    // before the close: its receive thread then never takes it for the current one, lost
            m_pStream = null;
            if (client != null)
            {
                client.Close();
            }
        }

        /// <summary>
        /// Sends a request; its reply goes to the handlers of the same route. Connects to the
        /// last server (at first the setting) when no connection is open.
        /// </summary>
        public bool RequestAsyn(string route, JSONObject body = null)
        {
            GameMsgHandler.Instance.EnsurePump();
            int code = BodyCodec.RouteCode(route);
            if (code < 0)
            {
                Debug.LogError("MyNet: route not in the route file: " + route);
                return false;
            }
            if (!m_bConnected)
            {
                bool ok = m_strHost != null ? Connect(m_strHost, m_iPort) : ConnectMasterSvr(null);
                if (!ok)
                {
                    return false;
                }
            }
            int id = ++m_iNextId;
            GameMsgHandler.Instance.AddPending(id, route);
            return Send(new Packet(Packet.Request, id, code, BodyCodec.Encode(code, body, true)));
        }

        public void Heartbeat()
        {
            if (m_bConnected)
            {
                Send(new Packet(Packet.Heartbeat, 0, 0, null));
            }
        }

        private bool Send(Packet packet)
        {
            try
            {
                lock (m_pSendLock)
                {
                    packet.Write(m_pStream);
                }
                return true;
            }
            catch (Exception e)
            {
                Debug.LogWarning("MyNet: send failed: " + e.Message);
                Disconnect();
                return false;
            }
        }

        private void ReceiveLoop(TcpClient client, NetworkStream stream)
        {
            try
            {
                while (true)
                {
                    Packet packet = Packet.Read(stream);
                    if (packet == null)
                    {
                        break;
                    }
                    GameMsgHandler.Instance.Enqueue(packet);
                }
            }
            catch (Exception)
            {
                // closed by Disconnect or by the server
            }
            if (client == m_pClient)
            {
                m_bConnected = false;
                GameMsgHandler.Instance.Lost();
            }
        }

        private static void ReadSetting(out string host, out int port)
        {
            TextAsset text = Resources.Load<TextAsset>("Config/server");
            JSONObject json = new JSONObject(text.text);
            host = json.GetField("host").str;
            port = (int)json.GetField("port").n;
        }
    }
}
