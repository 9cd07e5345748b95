/*
 * Runs the client's connection flow and holds game-wide flags that other classes read through the
 * static Instance set in Awake. StartGameNet connects to the master server at ipAddr. Entering PvP
 * takes two steps. ConnectToFightSvr sends gamelogic.room.enterPvp, and the reply's host and port
 * lead to ConnectToFightSvrAfterSearch. That method points the socket at the fight server, starts
 * the heartbeat, and waits for the link before opening the waiting or private room.
 * ReturnToMainSvr stops the heartbeat, reconnects to the main server and enters again with the
 * stored user id and token.
 */
using UnityEngine;
using System.Collections;
using MyNet;
using SimpleJSON;

public class CheckEnv : MonoBehaviour
{
		public static CheckEnv Instance;
		public bool IsDevModel;
		public GameObject gameScene;

		public string ipAddr;

		private string m_FightAddr = string.Empty;
		private int m_iFightPort;
		private int m_iType;
		private int m_iPrivate;
		private int m_iRoomId;
		[HideInInspector]public int m_RealRoomId;
		private float fFightHeartTime = 3.0f;

		[HideInInspector]public float wairForSeconds0;
		[HideInInspector]public float wairForSeconds1;
		[HideInInspector]public float wairForSeconds2;
		[HideInInspector]public float wairForSeconds3;

		[HideInInspector]public int RoomFull=2;

		[HideInInspector]public bool m_Huanyipi = false;
		[HideInInspector]public int m_Huanyipi_daojishi = 10;
		[HideInInspector]public bool IsNeedGuide = true;

		[HideInInspector] public bool IsForceGuide = false;
		public bool ForceGuideEndToDaing = false;
		[HideInInspector] public bool IsForceGuideJiesuan = false;
		
		[HideInInspector]public int AIroomNum=2;
		[HideInInspector]public bool AIOpen=false;
		
		[HideInInspector]public bool InTanQte=false;
	
		public bool needNetwork = true;
		
		void Awake ()
		{
		// 暂定，强制引导已完成设置为 10875
		        GameMessageMgr.Instance.NewComerGuideState =10875;
				Instance = this;
		}
		
		public void StartGameNet ()
		{
				ConnectMasterServer ();
		}

		void Start ()
		{
		}

		public void ConnectMasterServer ()
		{
				SocketClient.Instance.ConnectMasterSvr (ipAddr);
		}
	
		IEnumerator UpdateSocket ()
		{
		yield return null;
		}

		IEnumerator GameSceneLazyActive ()
		{
				yield return null;
				gameScene.SetActive (false);
		}

		public void ConnectToFightSvr (int Type, int iPrivate, int iRoomId)
		{
				m_iType = Type;
				m_iPrivate = iPrivate;
				m_iRoomId = iRoomId;
				// The handler is registered before the request goes out so the reply is not
				// missed; EnterPvpCallback removes it again, so it fires once per request.
				GameMsgHandler.Instance.AddCustomHandler ("gamelogic.room.enterPvp", EnterPvpCallback);
				JSONObject json = new JSONObject (JSONObject.Type.OBJECT);
				json.AddField ("type", Type);
				json.AddField ("private", iPrivate);
				json.AddField ("room_id", iRoomId);
				SocketClient.Instance.RequestAsyn ("gamelogic.room.enterPvp", json);
		}

		public void ConnectToFightSvrAfterSearch (int Type, int iPrivate, int iRoomId, string strFightIp, int iFightPort)
		{
				m_iType = Type;
				m_iPrivate = iPrivate;
				m_iRoomId = iRoomId;
				m_FightAddr = strFightIp;
				m_iFightPort = iFightPort;
				SocketClient.Instance.Connect (m_FightAddr, m_iFightPort);
				// Stopping by name before starting keeps a single heartbeat loop when this is
				// called again while a fight connection is already running.
				base.StopCoroutine ("FightSvrHeart");
				base.StartCoroutine ("FightSvrHeart");
				base.StartCoroutine ("ShowWaitingRoom");
		}

		void EnterPvpCallback (int cmd, JSONNode json)
		{
				GameMsgHandler.Instance.RemoveCustomHandler ("gamelogic.room.enterPvp", EnterPvpCallback);
				// A reply without both host and port ends the flow here: no fight connection is
				// made and the stored type, private flag and room id go unused.
				if (json.HasField ("host") && json.HasField ("port")) {
						ConnectToFightSvrAfterSearch (m_iType, m_iPrivate, m_iRoomId, json.GetField ("host").str, json.GetField ("port").n);
				}
		}
		
		void SendReconnect ()
		{
				JSONObject json = new JSONObject (JSONObject.Type.OBJECT);
				json.AddField ("user_id", MainPlayerController.Instance.m_iUserId);
				json.AddField ("token", MainPlayerController.Instance.m_strToken);
				SocketClient.Instance.RequestAsyn ("connector.main.enter", json);
		}

		/// <summary>
		/// 战斗服务心跳
		/// </summary>
		IEnumerator FightSvrHeart ()
		{
				while (true) {
						yield return new WaitForSeconds (fFightHeartTime);
						SocketClient.Instance.Heartbeat ();
				}
		}

		/// <summary>
		/// 进入战斗服务器，等待匹配房间，0点击开始游戏，3超过30秒没有匹配，finished，playerPositionCollect
		/// </summary>
		IEnumerator ShowWaitingRoom ()
		{
		Player.MainPlayer.setRideOutAndOn ();
				while (true) {
						if (SocketClient.Instance.IsConnected ()) {
								// The loop checks every frame until the socket reports a
								// connection, then runs one branch and exits: private flag 1 goes
								// to private room creation, any other value to the matchmaking
								// waiting room.
								if (m_iPrivate != 1) {
										if (m_iType == 1) {
										} else if (m_iType == 0) {
										}
										Debug.Log ("系统匹配开始！");
										UIMgr.Instance.ShowWaitingRoomAfterConnect (m_iType, m_iPrivate, m_iRoomId);
								
								} else {
										PrivateRoomMgr.Instance.PrivateCreateAfterConnect ();
								}
						
								break;
						}
						yield return null;
				}
		}
	
		public void ReturnToMainSvr ()
		{
		m_FightAddr = string.Empty;
		base.StopCoroutine ("FightSvrHeart");
		SocketClient.Instance.Disconnect ();
		SocketClient.Instance.ReConnectMainSvr ();
		// Issued after Disconnect and ReConnectMainSvr, so the enter request with user id and
		// token follows the switch back to the main server.
		SendReconnect ();
		Player.MainPlayer.setRideOutAndOn ();
		MainPlayerController.Instance.m_GameType = GAMETYPE.NORMAL;
		}

		public void StarHuanyipi ()
		{
				StartCoroutine (DelayFroFresh ());
		}
		
		IEnumerator DelayFroFresh ()
		{
				// Counts m_Huanyipi_daojishi down once per second, then clears m_Huanyipi; from 10
				// that takes about ten seconds. The counter is not reset here, so if it is already
				// 0 the flag is cleared at once.
				while (m_Huanyipi_daojishi > 0) {
						yield return new WaitForSeconds (1f);
						m_Huanyipi_daojishi--;
				}
		
				m_Huanyipi = false;
		}
}
