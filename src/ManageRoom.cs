/*
 * Runs one PVP room screen: it asks the server to match or create a room, fills four head slots
 * and waiting positions from the server's JSON, and keeps them in step as broadcasts report joins,
 * leaves, kicks and host changes. Four message handlers are registered in OnEnable and removed in
 * OnDisable or unbind; join replies go through HandleRoomData and broadcasts through
 * RoomUpdateCallback. m_PlayerNum, m_iSerial and the slot data are mirrored into DatingReady and
 * FightGameController, so each join or leave updates all of them together. When the local player
 * is alone, RequestAI waits and then asks for a robot, and a real joiner replaces that robot.
 * Quitting sends a leave request, then tears down the match on the server's reply or after a
 * timeout and waits for the main connection before returning to the lobby UI.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
using System.Collections.Generic;
using MyNet;

public class ManageRoom : MonoBehaviour
{
    /// <summary>
    /// Room id sent with the leave request in QuitRoom; set from the join reply or the private
    /// create and join arguments, and mirrored into CheckEnv.
    /// </summary>
    private int m_iRoomId;
    /// <summary>
    /// Players in the room with the local player included, so 1 means alone; OnDisable resets it to
    /// 1.
    /// </summary>
    private int m_PlayerNum = 1;
    /// <summary>
    /// Recomputed as m_PlayerNum - 1 and copied to DatingReady; AddDatingPlayer and
    /// RemoveDatingPlayer compare slot indices against it.
    /// </summary>
    private int m_iSerial = 0;
    /// <summary>
    /// Four head slots; the loops here index 0 to 3, so the array needs at least four entries. A
    /// slot shows a player while its RealPic child is active.
    /// </summary>
    public AlterState[] m_HeadStates;
    public DatingReady m_DatingReady;
    /// <summary>
    /// Indexed by head slot, so entry i is where the player in slot i stands.
    /// </summary>
    public Transform[] m_WaitingPos;
    public Transform[] m_JiesuanPos;

    public GameObject WaitingUI;
    public GameObject JiesuanUI;
    public GameObject ChatUI;
    public GameObject[] m_JingsuJiesuan;
    public GameObject TaijieObj;

    /// <summary>
    /// Seconds QuitEnforce waits for the server's leave reply before tearing down anyway.
    /// </summary>
    private float fTimeInternal = 3f;
    private GameObject m_InviteFriend;
    //房主
    public int CreatorNameID;
    /// <summary>
    /// Both this and CreatorNameID start as the local user id in Awake; SetHostRoomUser compares
    /// them to tell whether the local player is host.
    /// </summary>
    public int MineUserId;
    public GameObject m_RoomID;
	/// <summary>
	/// Seconds RequestAI waits, in 0.1 second steps, before asking for a robot.
	/// </summary>
	public float waitRobotTime = 5f;
	/// <summary>
	/// Set in Awake, so it refers to the most recently awakened room.
	/// </summary>
	public static ManageRoom Instance;
    /// <summary>
    /// Head slot to robot user id; created on the first robot join and emptied by RequestAI and
    /// moniOtherPlayerOff.
    /// </summary>
    public Dictionary<int, int> AIMap;
    /// <summary>
    /// True ends RequestAI's wait without a robot request; JundgeStartAi restarts the wait only
    /// while it is true.
    /// </summary>
    public bool IsBreakRobot = false;
    /// <summary>
    /// Slot of the most recently added robot, used as the AIMap key when it is removed.
    /// </summary>
    public int RotPos = 0;
    /// <summary>
    /// Set by any kick message; JudgeConnectAgain reads and clears it to decide whether to show the
    /// kicked notice.
    /// </summary>
    private bool IsTiChuFangJian = false;

	/// <summary>
	/// Last value given to SetRoomType; while it is 1, RoomUpdateCallback only records leaving
	/// players.
	/// </summary>
	public int RoomType;
	public GameObject HelpTip;
    /// <summary>
    /// Pending level-up effect, raised by NewLevelInPvp and played on the next SetRoomType(1).
    /// </summary>
    private bool IsShowLevel = false;
    private GameObject NewLevel;

	void Awake()
	{
		Instance = this;
        CreatorNameID = MainPlayerController.Instance.m_iUserId;
        MineUserId = MainPlayerController.Instance.m_iUserId;
        m_InviteFriend = gameObject.transform.Find("WaitingUI/InviteFriend").gameObject;
    }

    private void OnEnable()
    {

        gameObject.transform.Find("DZ/Camera_WaitingRoom").gameObject.SetActive(true);
        if (RoomChatControl.Instance != null)
        {
            if (RoomChatControl.Instance.m_Tipslaba != null)
            {
                if (RoomChatControl.Instance.m_Tipslaba.activeSelf)
                {
                    RoomChatControl.Instance.m_Tipslaba.SetActive(false);
                }
            }
        }
        // Each enable registers the four room messages; OnDisable and unbind remove the same
        // delegates.
        GameMsgHandler.Instance.AddCustomHandler("pvp.room.systemCreate", SysCreateRoomCallback);
        GameMsgHandler.Instance.AddCustomHandler("pvp.room.updateBroadcast", RoomUpdateCallback);
        GameMsgHandler.Instance.AddCustomHandler("pvp.room.updateSend", QuitOrJoinRoomCallback);
        GameMsgHandler.Instance.AddCustomHandler("pvp.room.kick", KickRoomCallback);
    }
	/// <summary>
	/// Removes the handlers without the state reset OnDisable does, so counts and DatingReady data
	/// stay as they are.
	/// </summary>
	public void unbind()
	{
		GameMsgHandler.Instance.RemoveCustomHandler("pvp.room.systemCreate", SysCreateRoomCallback);
		GameMsgHandler.Instance.RemoveCustomHandler("pvp.room.updateBroadcast", RoomUpdateCallback);
		GameMsgHandler.Instance.RemoveCustomHandler("pvp.room.updateSend", QuitOrJoinRoomCallback);
		GameMsgHandler.Instance.RemoveCustomHandler("pvp.room.kick", KickRoomCallback);
	}

    private void OnDisable()
    {
        // Resets the count to the local player alone and the serial to 0, so the next room starts
        // from one player.
        m_PlayerNum = 1;
        m_iSerial = 0;
        m_DatingReady.ReleaseData();
        GameMsgHandler.Instance.RemoveCustomHandler("pvp.room.systemCreate", SysCreateRoomCallback);
        GameMsgHandler.Instance.RemoveCustomHandler("pvp.room.updateBroadcast", RoomUpdateCallback);
        GameMsgHandler.Instance.RemoveCustomHandler("pvp.room.updateSend", QuitOrJoinRoomCallback);
        GameMsgHandler.Instance.RemoveCustomHandler("pvp.room.kick", KickRoomCallback);
    }

    /// <summary>
    ///  系统自动匹配房间
    /// </summary>
    public void SysCreateRoom(int iType, int iPrivate)
    {
        // Only sends the match request; slots are filled later in SysCreateRoomCallback when the
        // server replies.
        Debug.Log("系统开始匹配房间 开始 创建或加入！！！！！！！！");
        m_DatingReady.m_iJoinRoomType = iPrivate;
        m_DatingReady.Init();
		

        
        
		// Rooms joined this way show neither the invite button nor the room id.
		m_InviteFriend.SetActive(false);
		m_RoomID.SetActive(false);


		MainPlayerController.Instance.SetFightGameMode(iType);

        JSONObject json = new JSONObject(JSONObject.Type.OBJECT);

        json.AddField("type", 0); // 房间类型  0 : 匹配房间  1 ： 私人房
        json.AddField("user_id", MainPlayerController.Instance.m_iUserId);
        json.AddField("token", MainPlayerController.Instance.m_strToken);
        json.AddField("attachment", Role.curModel.GetEquipString());			
        // The attachment carries the local equipment string; other players' attachments arrive in
        // the same field and go to InitOtherByCallback.
        SocketClient.Instance.RequestAsyn("pvp.room.systemCreate", json);

        // SysCreateRoomCallback hides this indicator again.
        UIMgr.Instance.ShowNetLoading();

        FightGameController.Instance.ResetPlayerList();
    }

    /// <summary>
    /// Builds a private room locally with the local player as its only member: first free slot,
    /// waiting position 0, player count 1 and serial 0.
    /// </summary>
    public void PrivateCreatRoom(int iType, int iPrivate, int iRoomId)
    {
        CheckEnv.Instance.AIOpen = false;
        m_DatingReady.m_iJoinRoomType = iPrivate;
        m_DatingReady.Init();

        m_InviteFriend.SetActive(true);
		m_RoomID.SetActive(true);
		// Shows the id as four digits: 42 gives 10042, and Substring(1, 4) yields 0042. iRoomId
		// must be 0 or more, since a sum under 10000 is too short for that substring.
		m_RoomID.transform.FindChild("ID").transform.GetComponent<UILabel>().text = (iRoomId + 10000).ToString().Substring(1  , 4);

        m_iRoomId = iRoomId;
        CheckEnv.Instance.m_RealRoomId = m_iRoomId;
        m_PlayerNum = 1;



		MainPlayerController.Instance.SetFightGameMode(iType);

        FightGameController.Instance.ResetPlayerList();
        int iIndex = 0;
        AddDatingPlayer(ref iIndex, MainPlayerController.Instance.m_iUserId, Role.curRoleID, MainPlayerController.Instance.m_strUserName, true, 0);
        FightGameController.Instance.MineSetOrReturnRoomPos(m_WaitingPos[0]);
		// The local player is added with 1 here and in HandleRoomData; other players are added
		// with -1.
		FightGameController.Instance.AddPlayerToList(MainPlayerController.Instance.m_iUserId, Role.curRoleID, MainPlayerController.Instance.m_strUserName, 1);
		m_DatingReady.m_iPlayerNum = m_PlayerNum;
        m_iSerial = m_PlayerNum - 1;
		m_DatingReady.m_iSerial = m_iSerial;
        
		ChatManage.Instance.SendChatLaBaNumData();
	}

    public void PrivateJoinRoom(int iType, int iPrivate, int iRoomId, JSONNode json)
    {
        // A non-zero result aborts the join: QuitRoom sends the leave request and schedules
        // teardown.
        if (json.HasField("result"))
        {
            if (json.GetField("result").n != 0)
            {
                QuitRoom();
                NoticeWindowsController.Instance.ShowTips("连接对战服务器失败 请重新登录");
                return;
            }
        }
        
        CheckEnv.Instance.AIOpen = false;
        FightGameController.Instance.ResetPlayerList();
        m_DatingReady.m_iJoinRoomType = iPrivate;

        m_InviteFriend.SetActive(false);
        m_RoomID.SetActive(true);
           
            m_RoomID.transform.FindChild("ID").transform.GetComponent<UILabel>().text = (iRoomId + 10000).ToString().Substring(1, 4);
      
        m_iRoomId = iRoomId;
        CheckEnv.Instance.m_RealRoomId = m_iRoomId;
        // PriJoinRoom repeats the result check, which has already passed, then fills slots through
        // HandleRoomData; DatingReady.Init runs only afterwards here, unlike the create paths.
        PriJoinRoom(json);
        m_DatingReady.Init();
        MainPlayerController.Instance.SetFightGameMode(iType);
    }
    /// <summary>
    /// Marks the host's slot through its mine child and clears that marker on every other filled
    /// slot; slots with an inactive RealPic are skipped. When the local player hosts a room with a
    /// shown id and a non-zero join type, it also disables the ready button, shows the invite
    /// button and enables Close.
    /// </summary>
    private void SetHostRoomUser()
    {

		for (int i = 0; i < 4; i++)
		{
            if (m_HeadStates[i].transform.FindChild("RealPic").gameObject.activeSelf)
            {
                if (MineUserId == CreatorNameID && m_HeadStates[i].m_iFriendsId == MineUserId) 
                {
                    if (m_RoomID.activeSelf && m_DatingReady.m_iJoinRoomType != 0)
                    {
                        m_DatingReady.GetComponent<UIButton>().normalSprite = "Duiz_butt_07";
                        m_DatingReady.GetComponent<UIButton>().enabled = false;
                        m_InviteFriend.SetActive(true);
                        m_DatingReady.m_iJoinRoomType = 1;
                        transform.FindChild("WaitingUI").FindChild("UnClose").gameObject.SetActive(false);
                        transform.FindChild("WaitingUI").FindChild("Close").GetComponent<UIButton>().enabled = true;
                    }
                    // The host's slot never keeps the Ready marker.
                    if (m_HeadStates[i].transform.FindChild("Ready").gameObject.activeInHierarchy)
                    {
                        m_HeadStates[i].transform.FindChild("Ready").gameObject.SetActive(false);
                    }
                    m_HeadStates[i].transform.FindChild("RealPic").FindChild("mine").gameObject.SetActive(true);
                }
                else if (m_HeadStates[i].m_iFriendsId == CreatorNameID && m_HeadStates[i].m_iFriendsId != MineUserId)
                {
                    if (m_HeadStates[i].transform.FindChild("Ready").gameObject.activeInHierarchy)
                    {
                        m_HeadStates[i].transform.FindChild("Ready").gameObject.SetActive(false);
                    }
                    m_HeadStates[i].transform.FindChild("RealPic").FindChild("mine").gameObject.SetActive(true);
                }
                else
                {
                    m_HeadStates[i].transform.FindChild("RealPic").FindChild("mine").gameObject.SetActive(false);
                }
            }
		}
    }

    /// <summary>
    ///  系统创建或加入房间 返回回调
    /// </summary>
    private void SysCreateRoomCallback(int cmd, JSONNode json)
    {
        UIMgr.Instance.HideNetLoading();
        Debug.Log("处理系统匹配房间 回调 开始" + json.ToString());
        // Any result field is treated as failure whatever its value; a successful reply is
        // recognised only by room_id.
        if (json.HasField("result"))
        {
            QuitRoom(); //这里退出 因为是异常退出 所以为了安全服务器可能还没收到自己的添加信息就收到了退出信息 无异常不退出服务器
            NoticeWindowsController.Instance.ShowTips("连接对战服务器失败 请重新登录");
            return; // 发起匹配队伍失败 例如：连接服务器失败
        }
        if (json.HasField("room_id"))
        {
            m_iRoomId = json.GetField("room_id").n;
            CheckEnv.Instance.m_RealRoomId = m_iRoomId;
            // Cleared before HandleRoomData because RequestAI checks this flag before its first
            // yield.
            IsBreakRobot = false;
            HandleRoomData(ref json);
        }

    }
    /// <summary>
    /// Applies a room snapshot: players listed in players take the free slots first, then the local
    /// player takes the next free one, and the count, serial and robot wait follow from num.
    /// </summary>
    private void HandleRoomData(ref JSONNode json)
    {
        ChatManage.Instance.SendChatLaBaNumData();
        Debug.Log("处理系统匹配房间：" + json.ToString());
        if (!(json.HasField("num") && json.HasField("players")))
        {
            Debug.Log("Room Num does not exist in Json");
            return;
        }
        if (!json.HasField("players"))
        {
            Debug.Log("players does not exist in Json");
            return;
        }
        // num includes the local player, so 3 means two others. m_iMineNum holds num - 1 until the
        // local slot is taken, so HeadindextoOther leaves the others' slots unchanged while they
        // are added: with num 3, slots 0 and 1 map to 0 and 1.
        m_PlayerNum = json.GetField("num").n;
        DatingReady.instance.m_iMineNum = m_PlayerNum - 1;
        int iTempIndex = 0;
        JSONNode playersNode = json.GetField("players");
        if (!ReferenceEquals(playersNode, null))
        {
            int size = 0;

            JSONClass offerjson = playersNode.AsObject;
            var enumer = offerjson.GetEnumerator();
            // Entries missing any of the five fields are skipped but still advance size, so size
            // is the entry's position in the object, not its slot.
            while (enumer.MoveNext())
            {
                KeyValuePair<string, JSONNode> kv = (KeyValuePair<string, JSONNode>)enumer.Current;
                JSONNode loginJson = kv.Value;

                if (!(loginJson.HasField("user_id") && loginJson.HasField("nick_name") && loginJson.HasField("avatar_id")
                     && loginJson.HasField("ready") && loginJson.HasField("attachment")))
                {
                    size++;
                    continue;
                }
                int user_id = loginJson.GetField("user_id").n;
                string nick_name = loginJson.GetField("nick_name").str;
                int avatar_id = loginJson.GetField("avatar_id").n;
                int ready = loginJson.GetField("ready").n;
                string attachment = loginJson.GetField("attachment").str;

                // AddDatingPlayer overwrites iTempIndex with the first free slot; if none is free
                // it keeps size.
                iTempIndex = size;
                AddDatingPlayer(ref iTempIndex, user_id, avatar_id, nick_name, false, ready);
                Debug.Log("房间里已经有人开始初始化" + iTempIndex);
                FightGameController.Instance.InitOtherByCallback(attachment, HeadindextoOther(iTempIndex), m_WaitingPos[iTempIndex], user_id);


                // Map data is keyed by entry position here, while RoomUpdateCallback passes the
                // head slot.
                FightGameController.Instance.AddOtherPlayerMapData(user_id, nick_name, size);
                size++;
                FightGameController.Instance.AddPlayerToList(user_id, avatar_id, nick_name, -1);
                // The host is re-read and the markers refreshed after each player is added.
                if (json.HasField("host_user_id"))
                {
                    CreatorNameID = json.GetField("host_user_id").n;
                    SetHostRoomUser();
                }
            }
        }
        // The local player goes last and lands in the slot after the others; with no free slot,
        // iTempIndex keeps the last other player's slot.
        AddDatingPlayer(ref iTempIndex, MainPlayerController.Instance.m_iUserId, Role.curRoleID, MainPlayerController.Instance.m_strUserName, true);
        FightGameController.Instance.MineSetOrReturnRoomPos(m_WaitingPos[iTempIndex]);

        FightGameController.Instance.AddPlayerToList(MainPlayerController.Instance.m_iUserId, Role.curRoleID, MainPlayerController.Instance.m_strUserName, 1);
        m_DatingReady.m_iPlayerNum = m_PlayerNum;
        m_iSerial = m_PlayerNum - 1;
        m_DatingReady.m_iSerial = m_iSerial;

        if (json.HasField("host_user_id") && json.HasField("type") && json.HasField("num"))
        {
            CreatorNameID = json.GetField("host_user_id").n;
            // Alone in a type 0 room, the local player sits in slot 0, which gets the host marker
            // without Ready.
            if ((json.GetField("type").n == 0) && m_PlayerNum == 1)
            {
                if (m_HeadStates[0].transform.FindChild("Ready").gameObject.activeInHierarchy)
                {
                    m_HeadStates[0].transform.FindChild("Ready").gameObject.SetActive(false);
                }
                m_HeadStates[0].transform.FindChild("RealPic").FindChild("mine").gameObject.SetActive(true);
            }
        }
        // A robot wait starts only for a player alone and outside the results view; stopping by
        // name first keeps a single RequestAI running.
        if (m_PlayerNum == 1 && !UIMgr.Instance.IsPVPJiesuan)
        {
            //匹配房间如果只有自己一个人 开始执行AI机制
            Debug.Log("开始机器人机制====================================协程     ");
            StopCoroutine("RequestAI");
            StartCoroutine("RequestAI");
            m_DatingReady.m_iPlayerNum = 1;
            // RequestAI has already read IsBreakRobot before its first yield, so this reset
            // matters only for later checks.
            IsBreakRobot = false;
        }
		m_DatingReady.ResetPress();
	}
    /// <summary>
    /// Puts a player in the first unused slot of four and returns that slot in Index; Index is
    /// unchanged when all four are used. For the local player it also records the slot as
    /// m_iMineNum. Returns true only when the slot lies below m_iSerial, which callers take as the
    /// cue to recompute the serial: with m_iSerial 2, slot 1 gives true and slot 3 gives false.
    /// </summary>
    private bool AddDatingPlayer(ref int Index, int userId, int avatarId, string name, bool bMine = false, int iReady = 0)
    {
        for (int i = 0; i < 4; ++i)
        {
            if (!m_HeadStates[i].m_bUsed)
            {
                Index = i;

                m_HeadStates[i].SetAlterStateInfo(userId, avatarId, name, bMine, iReady);
                if (bMine)
                {
                     
                    m_DatingReady.m_iMineNum = i;
                }
                if(i < m_iSerial)
                {
                    return true;
                }
                break;
            }
        }
        return false;
    }

    /// <summary>
    /// Clears the first slot holding userId and reports its index, returning true when it lies
    /// below m_iSerial; an unknown id leaves Index unchanged and returns false.
    /// </summary>
    private bool RemoveDatingPlayer(ref int Index, int userId, bool bMine = false)
    {
        for (int i = 0; i < 4; ++i)
        {
            if (m_HeadStates[i].m_iFriendsId == userId)
            {
                Index = i;
                m_HeadStates[i].ClearInfo(bMine);
                if (i < m_iSerial)
                {
                    return true;
                }
                break;
            }
        }
        return false;
    }
    /// <summary>
    /// 为了关闭机器人的准备按钮
    /// </summary>
    void moniOtherPlayerOff()
    {
        // AI mode is switched off even when no robot is recorded.
        CheckEnv.Instance.AIOpen = false;
        if (AIMap == null || AIMap.Count == 0)
        {
            return;
        }
        int iTempIndex = 0; 
        // Removes the robot at RotPos the way a leaving player is removed: count, waiting
        // position, slot, player list and DatingReady count.
        m_PlayerNum--;
        FightGameController.Instance.ClearWaitingRoomPos(AIMap[RotPos]);
        if (RemoveDatingPlayer(ref iTempIndex, AIMap[RotPos]))
        {
            m_iSerial = m_PlayerNum - 1;
            m_DatingReady.m_iSerial = m_iSerial;
        }
        FightGameController.Instance.RemovePlayerFromList(AIMap[RotPos]);
        FightGameController.Instance.SetPlayerNum(m_PlayerNum);
        m_DatingReady.m_iPlayerNum = m_PlayerNum;

        AIMap.Clear(); //因为机器人一般只能有一个 直接移除
    }
    /// <summary>
    /// addRobot  请求 机器人
    /// </summary>
    private IEnumerator RequestAI()
    {

        // Each wait starts with no robot recorded.
        if (AIMap != null)
        {
            AIMap.Clear();
        }
        Debug.Log("开始发送请求机器人信息==============等待5s");
        float tem = waitRobotTime;
        // Polls every 0.1 seconds so StopRequestAI or a real join can end the wait early; with the
        // default 5 seconds the loop runs about fifty times before ending on its own.
        while (tem >= 0 && !IsBreakRobot)
        {
            yield return new WaitForSeconds(0.1f);
            tem -= 0.1f;
		}
        if (!IsBreakRobot)
        {
			CheckEnv.Instance.AIOpen = true;
            // The request has no body; a robot join is handled by the bot branch of
            // RoomUpdateCallback.
            SocketClient.Instance.RequestAsyn("pvp.room.addRobot", null);
            Debug.Log("=================================================================请求机器完成=============================");
        }
        // Resetting the flag lets a later HandleRoomData start a new wait.
        IsBreakRobot = false;
	}
    /// <summary>
    /// Leaves IsBreakRobot true, which JundgeStartAi requires before restarting the wait once the
    /// room drops back to one player.
    /// </summary>
    public void StopRequestAI()
    {

        Debug.Log("打断停止请求 AI 协程============================");
        IsBreakRobot = true;
        StopCoroutine("RequestAI");
    }

    private void RoomUpdateCallback(int cmd, JSONNode json)
    {
        // With join type 0, StartCountZB runs for every broadcast, even ones ignored below.
        if (m_DatingReady.m_iJoinRoomType == 0)
        {
            DatingReady.instance.StartCountZB();
        }
        Debug.Log("发广播了==============================！" + json.ToString());
        // A result of 100 starts a quit, but processing continues below.
        RoomNoBC(json);
        if (json.HasField("result") && json.HasField("user_id"))
        {
            int result = json.GetField("result").n;
            // Messages go on only with a nick_name or with result 1.
            if (json.HasField("nick_name") || result == 1)
            { 
            int user_id = json.GetField("user_id").n;

            // On the results view the leaver is only recorded in OutPlayer without duplicates, and
            // the method returns before JundgeStartAi and JudgePriStart.
            if (RoomType == 1)
            {
                FightGameController.Instance.host_user_id = json.GetField("host_user_id").n;
                if(FightGameController.Instance.OutPlayer == null)
                {
                    FightGameController.Instance.OutPlayer = new List<int>();
                }
                if (!FightGameController.Instance.OutPlayer.Contains(user_id))
                {
                    FightGameController.Instance.OutPlayer.Add(user_id);
                }
                return;
            }
            #region 昵称
            string nick_name; 
            if (json.HasField("nick_name"))
            {
                nick_name = json.GetField("nick_name").str;
            }
            else if (FightGameController.Instance.m_PlayerList.FindIndex(s => s.PlayerId == user_id)>= 0)
            { 
               nick_name = FightGameController.Instance.m_PlayerList[FightGameController.Instance.m_PlayerList.FindIndex(s => s.PlayerId == user_id)].PlayerName;
            }
            else
            {
                nick_name = "123";
            }
            #endregion

            int iHeadIndex = 0;
            //加入 房间
            if (result == 0)
            {
                if (json.HasField("avatar_id") && json.HasField("attachment"))
                {
					RoomChatControl.Instance.ExitRoomInfo(nick_name + "加入房间");
					int iRoleid = json.GetField("avatar_id").n;
                    string szEquip = json.GetField("attachment").str;


                    #region 是否有机器人

                    // A bot field marks a robot join: the robot takes a slot, is recorded in AIMap
                    // under that slot and set ready, and if the local player is already ready the
                    // ready state is sent again.
                    if (json.HasField("bot"))
                    {
                        m_PlayerNum++;
                        if (AddDatingPlayer(ref iHeadIndex, user_id, iRoleid, nick_name))
                        {
                            m_iSerial = m_PlayerNum - 1;
                            m_DatingReady.m_iSerial = m_iSerial;
                        }
                        Debug.Log("开始加入机器人成功!" );
                        CheckEnv.Instance.AIOpen = true;
                         if(AIMap == null)
                        {
                            AIMap = new Dictionary<int, int>();
                        }
                         RotPos = iHeadIndex;
                        AIMap.Add(iHeadIndex, user_id);
                        m_HeadStates[iHeadIndex].SetReady();


                        if (m_DatingReady.m_bReady)
                        {
                            m_DatingReady.SendReadyToSvr();
                        }

                        CheckEnv.Instance.AIroomNum = m_PlayerNum;
                    }
                    else
                    {
                        // A real player's join ends the robot wait and removes any robot first, so
                        // the newcomer can take its slot; IsBreakRobot stays true so JundgeStartAi
                        // can restart the wait if the room empties again.
                        Debug.Log("取消加入机器人!");

                        CheckEnv.Instance.AIOpen = false;
                        CheckEnv.Instance.AIroomNum = 0;
                        IsBreakRobot = true;
                        moniOtherPlayerOff();
                        // iHeadIndex becomes -1 until AddDatingPlayer writes the new slot.
                        iHeadIndex--;
                        StopCoroutine("RequestAI");

                        m_PlayerNum++; //服务器消息房间人数提前+1了 其实并没有加 
                        if (AddDatingPlayer(ref iHeadIndex, user_id, iRoleid, nick_name))
                        {
                            m_iSerial = m_PlayerNum - 1;
                            m_DatingReady.m_iSerial = m_iSerial;
                        }
                    }
                    #endregion
                    Debug.Log("房间里进来人了 ===============有人开始初始化");
                    FightGameController.Instance.InitOtherByCallback(szEquip, HeadindextoOther(iHeadIndex), m_WaitingPos[iHeadIndex], user_id);
                    FightGameController.Instance.AddOtherPlayerMapData(user_id, nick_name, iHeadIndex);
                    FightGameController.Instance.AddPlayerToList(user_id, iRoleid, nick_name, -1);
                }
            }
            //退出房间
            else
            {

                //只有 等待的时候 才能主动退出房间
                if (AdminTools.Instance.GetGameStatus() == APPSTATUS.FIGHTROOM)
                {

					RoomChatControl.Instance.ExitRoomInfo(nick_name + "已退出房间");
					m_PlayerNum--;

                    FightGameController.Instance.ClearWaitingRoomPos(user_id);

                    if (RemoveDatingPlayer(ref iHeadIndex, user_id))
                    {
                         m_iSerial = m_PlayerNum - 1;
                         m_DatingReady.m_iSerial = m_iSerial;
                    }

                    FightGameController.Instance.RemovePlayerFromList(user_id);
                }
                else if (AdminTools.Instance.GetGameStatus() == APPSTATUS.FIGHTGAMING)
                {
                    m_PlayerNum--;
                    FightGameController.Instance.ClearOneOtherData(user_id, m_PlayerNum);
                    if (RemoveDatingPlayer(ref iHeadIndex, user_id))
                    {
                        m_iSerial = m_PlayerNum - 1;
                        m_DatingReady.m_iSerial = m_iSerial;
                    }
                }

                if (json.HasField("host_user_id"))

                {
                    CreatorNameID = json.GetField("host_user_id").n;
                    SetHostRoomUser();
                }
            }
            // Runs for joins and leaves alike, keeping FightGameController and DatingReady on the
            // same count.
            FightGameController.Instance.SetPlayerNum(m_PlayerNum);
			m_DatingReady.m_iPlayerNum = m_PlayerNum;
            }
            // Restarts the robot wait if the room is back to one player after an ended wait.
            JundgeStartAi();
        }
        // Called for every broadcast, including ones skipped above.
        DatingReady.instance.JudgePriStart();

    }


    /// <summary>
    /// Turns a head slot into an index among the other players by skipping the local slot
    /// m_iMineNum: with the local player in slot 1, slots 0, 2 and 3 map to 0, 1 and 2.
    /// </summary>
    public int HeadindextoOther(int index)
    {
        if(index > DatingReady.instance.m_iMineNum)
        {
            return index - 1;
        }
        return index;
    }

    private IEnumerator DelayStartRobot()
    {
        yield return new WaitForSeconds(1.0f);
        m_DatingReady.SendReadyToSvr();

    }

    /// <summary>
    /// 退出房间
    /// </summary>
    public void QuitRoom()
    {
        
		// Sends the leave request as action 1 and starts QuitEnforce, so teardown happens on the
		// server's result 1 reply or after fTimeInternal seconds.
		JSONObject json = new JSONObject(JSONObject.Type.OBJECT);
		json.AddField("room_id", m_iRoomId);
		json.AddField("action", 1);// 0 :进房间  1 ：退房间
		json.AddField("user_id", MainPlayerController.Instance.m_iUserId);
		json.AddField("token", MainPlayerController.Instance.m_strToken);
		SocketClient.Instance.RequestAsyn("pvp.room.updateSend", json);
		StartCoroutine("QuitEnforce");
    }

    /// <summary>
    /// Teardown used when no reply arrives within fTimeInternal seconds, 3 by default.
    /// </summary>
    private IEnumerator QuitEnforce()
    {
        yield return new WaitForSeconds(fTimeInternal);
		ManageReConnect();
    }
    /// <summary>
    /// Tears down the match and returns to the main server, then leaves JudgeConnectAgain to
    /// restore the UI once the socket is connected.
    /// </summary>
    private void ManageReConnect()
    {
        // Stopping the pending timeout means a server reply that arrives first prevents a second
        // teardown from QuitEnforce.
        StopCoroutine("QuitEnforce");

        Role.curModel.clearRunModel();
        if (Pet.curPetData != null)
        {
            Pet.curPetData.clearModel();
        }

        ScenePath.Instance.StopPlaying();
        AdminTools.Instance.SetGameStatus(APPSTATUS.UI);

        CheckEnv.Instance.ReturnToMainSvr();

		FightGameController.Instance.ClearAllData();

        StartCoroutine("JudgeConnectAgain");


    }

    /// <summary>
    /// A non-zero result quits with the connection notice; otherwise the reply is applied as a room
    /// snapshot.
    /// </summary>
    public void PriJoinRoom(JSONNode json) 
    {
        if (json.HasField("result"))
        {
            int result = json.GetField("result").n;
            if (result != 0)
            {
                QuitRoom();
                NoticeWindowsController.Instance.ShowTips("连接对战服务器失败 请重新登录");
                return;
            }
        }
        HandleRoomData(ref json);
        
    }

    private void QuitOrJoinRoomCallback(int cmd, JSONNode json)
    {
        //对于自己自己的主动退出，收到服务器回调在退出 100毫秒的监听
		//对于别人的主动退出，收到服务器回调在退出  重置动画回到原本的坐标，回到等候界面
        if (json.HasField("result"))
        {
            int result = json.GetField("result").n;
            //0 ：done 1：收到对方退出信息 需要转由服务器连接出主界面 3：有人加入 	
            if (result == 1)
            {
                // Only result 1 acts: the count drops to 0 and teardown runs; 0, 3, 4 and any
                // other value are ignored.
                m_PlayerNum = 0;
                FightGameController.Instance.m_idCam.Clear();
                Debug.Log("Quit Manually or from svr");
				
				ManageReConnect();
			}
            else if (result == 0 || result == 3 || result == 4)
            {
                return;
            }
        }
    }

    private void KickRoomCallback(int cmd, JSONNode json)
    {
        // Set for every kick message, even one naming another user; only a kick of the local user
        // quits the room.
        IsTiChuFangJian = true;
        if (json.HasField("user_id"))
        {
            int user_id = json.GetField("user_id").n;
            Debug.Log("CreatorNameID:" + CreatorNameID + "m_iUserId:" + MainPlayerController.Instance.m_iUserId);
            if (user_id == MainPlayerController.Instance.m_iUserId)
            {
                QuitRoom(); //这里退出 因为是异常退出 所以为了安全服务器可能还没收到自己的添加信息就收到了退出信息 无异常不退出服务器
            }
        }

    }
    /// <summary>
    /// Polls every 0.05 seconds until the socket reports connected, then empties every head slot,
    /// hides the other players and switches back to the lobby view once.
    /// </summary>
    private IEnumerator JudgeConnectAgain()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.05f);
            if (SocketClient.Instance.IsConnected())
            {
                int i = 0;
                while (i < m_HeadStates.Length)
                {
                    m_HeadStates[i].ClearInfo();
                    i++;
                }
                FightGameController.Instance.HideOtherPlayer();
                UIMgr.Instance.HideWaitingAndShowDating();

                // A kicked player who is not host sees the kicked notice, and the host's info is
                // requested by CreatorNameID.
                if (CreatorNameID != MainPlayerController.Instance.m_iUserId && IsTiChuFangJian)
                {
                    IsTiChuFangJian = false;
                    UIMgr.Instance.ShowUI(UIMgr.UIType.TiChuRoom);
                    RoleMsgNet.Instance.GetInfoList(CreatorNameID);
					
				}
                break;
            }
        }
    }
    /// <summary>
    /// Sets the app status to FIGHTROOM for every type; 0 shows the waiting room, 1 the results
    /// view, and 2 changes nothing else.
    /// </summary>
    public void SetRoomType(int iType)
    {

        RoomType = iType;
        AdminTools.Instance.SetGameStatus(APPSTATUS.FIGHTROOM);
        if (iType == 0)
        {
            ChatUI.SetActive(true);
			TaijieObj.SetActive(false);
            FightGameController.Instance.ReturnToWaitingPos();
            WaitingUI.SetActive(true);
            // Head slots are set idle only while no AI game is on.
            if(!CheckEnv.Instance.AIOpen)
            {
            for (int i = 0; i < m_HeadStates.Length; i++)
            {
                m_HeadStates[i].SetIdle();
            }
            }
            m_DatingReady.RevertReadyBtn();
            JiesuanUI.SetActive(false);
            // Entering the waiting view discards any level-up effect and its pending flag.
            DestroyEffectNewLevel();
        }
        else if (iType == 1)
        {
            ChatUI.SetActive(false);
			TaijieObj.SetActive(true);
			// All results items are hidden first, so ranks with no player stay hidden.
			SetAllItemFalse();
            FightGameController.Instance.SetJiesuanPos(m_JiesuanPos[0], m_JiesuanPos[1], m_JiesuanPos[2], m_JiesuanPos[3]);
			SetJiesuanInfo(ref FightGameController.Instance.m_PlayerList);
			WaitingUI.SetActive(false);
            JiesuanUI.SetActive(true);
            // The effect flagged by NewLevelInPvp plays once here.
            if(IsShowLevel)
            {
                EffectNewLevel();
                IsShowLevel = false;
            }
        }
        else if(iType == 2)
        {
            
        }
    }

	/// <summary>
	/// Fills results item r with the first player whose iRank is r; ranks 0 and 1 are always looked
	/// for, rank 2 only with three or more players and rank 3 only with four. With three players
	/// ranked 0, 1 and 2, items 0 to 2 are filled and item 3 stays hidden.
	/// </summary>
	private void SetJiesuanInfo(ref List<PlayerItem> TempList)
	{
        int iSize = m_JingsuJiesuan.Length;
        int iTemSize = TempList.Count;
        for (int i = 0; i < iTemSize ; i++)
        {
            if (TempList[i].iRank == 0)
            {
                m_JingsuJiesuan[0].GetComponent<SetJingsuJiesuan>().SetJiesuanInfo(TempList[i].iAvatarId, TempList[i].PlayerName, TempList[i].iCoin, TempList[i].iCoinAdd, TempList[i].iexp, TempList[i].iExpAdd, TempList[i].iCreditAdd, TempList[i].iCredit);
                m_JingsuJiesuan[0].SetActive(true);
                break;
            }
        }
        for (int i = 0; i < iTemSize; i++)
        {
            if (TempList[i].iRank == 1)
            {
                m_JingsuJiesuan[1].GetComponent<SetJingsuJiesuan>().SetJiesuanInfo(TempList[i].iAvatarId, TempList[i].PlayerName, TempList[i].iCoin, TempList[i].iCoinAdd, TempList[i].iexp, TempList[i].iExpAdd, TempList[i].iCreditAdd, TempList[i].iCredit);
                m_JingsuJiesuan[1].SetActive(true);
                break;
            }
        }
        if(iTemSize < 3)
        {
            return;
        }
        for (int i = 0; i < iTemSize; i++)
        {
            if (TempList[i].iRank == 2)
            {
                m_JingsuJiesuan[2].GetComponent<SetJingsuJiesuan>().SetJiesuanInfo(TempList[i].iAvatarId, TempList[i].PlayerName, TempList[i].iCoin, TempList[i].iCoinAdd, TempList[i].iexp, TempList[i].iExpAdd, TempList[i].iCreditAdd, TempList[i].iCredit);
                m_JingsuJiesuan[2].SetActive(true);
                break;
            }
        }
        if (iTemSize < 4)
        {
            return;
        }
        for (int i = 0; i < iTemSize; i++)
        {
            if (TempList[i].iRank == 3)
            {
                m_JingsuJiesuan[3].GetComponent<SetJingsuJiesuan>().SetJiesuanInfo(TempList[i].iAvatarId, TempList[i].PlayerName, TempList[i].iCoin, TempList[i].iCoinAdd, TempList[i].iexp, TempList[i].iExpAdd, TempList[i].iCreditAdd, TempList[i].iCredit);
                m_JingsuJiesuan[3].SetActive(true);
                break;
            }
        }
    }
	private void SetAllItemFalse()
	{
		int iSize = m_JingsuJiesuan.Length;
		for (int i = 0; i < iSize; i++)
		{
			m_JingsuJiesuan[i].SetActive(false);
		}
	}
	public void HelpTips()
	{
		HelpTip.SetActive(true);
	}

	/// <summary>
	/// Removes a player the way RoomUpdateCallback does for a leave in FIGHTROOM status, but
	/// without checking the status; a host_user_id of 0 keeps the current host.
	/// </summary>
	public void OutRemovePlayer(string NickName , int iUserId , int host_user_id)
	{
		RoomChatControl.Instance.ExitRoomInfo(NickName + "已退出房间");
		m_PlayerNum--;
		FightGameController.Instance.ClearWaitingRoomPos(iUserId);
		int iTemp = 0;
		if (RemoveDatingPlayer(ref iTemp, iUserId))
		{
			m_iSerial = m_PlayerNum - 1;
			m_DatingReady.m_iSerial = m_iSerial;
		}
		FightGameController.Instance.RemovePlayerFromList(iUserId);

		if (host_user_id != 0)
		{
			CreatorNameID = host_user_id ;
			SetHostRoomUser();
		}
		FightGameController.Instance.SetPlayerNum(m_PlayerNum);
		m_DatingReady.m_iPlayerNum = m_PlayerNum;

		// Then rechecks the robot wait and the private start, as a broadcast would.
		JundgeStartAi();
		DatingReady.instance.JudgePriStart();
	}
	/// <summary>
	/// Destroying the object also runs OnDisable, which removes the message handlers.
	/// </summary>
	public void DestroyWaitingRoom()
	{
		FightGameController.Instance.ClearAllData();
		Destroy(gameObject);
	}
    /// <summary>
    /// Restarts the robot wait only when the local player is alone with join type 0, outside the
    /// results view, after an ended wait; the flag is cleared before the start so RequestAI's first
    /// check passes.
    /// </summary>
    public void JundgeStartAi()
    {
        if (m_PlayerNum == 1 && m_DatingReady.m_iJoinRoomType == 0 && !UIMgr.Instance.IsPVPJiesuan && IsBreakRobot)
        {
            IsBreakRobot = false;
            StopCoroutine("RequestAI");
            StartCoroutine("RequestAI");
        }
    }
    public void RoomNoBC(JSONNode json)
    {
        // Result 100 is answered with a quit and a notice that the room does not exist.
        if (json.HasField("result") && json.GetField("result").n == 100)
        {
            QuitRoom(); 
            NoticeWindowsController.Instance.ShowTips("没有该房间 请重新进入");
            return;
        }
    }
    /// <summary>
    /// Only raises the flag, and only when FightGameController exists; SetRoomType(1) plays the
    /// effect.
    /// </summary>
    public void NewLevelInPvp()
    {
        if(FightGameController.Instance == null)
        {
            return;
        }
        IsShowLevel = true;
    }

    /// <summary>
    /// Loads the level-up prefab under AnimationMgr and keeps it in NewLevel so
    /// DestroyEffectNewLevel can remove it.
    /// </summary>
    private void EffectNewLevel()
    {
        SoundManager.instance.PlayingSound("LevelUp");
        NewLevel = Instantiate(Resources.Load("Prefabs/Effect/Room/Effect_PVPshengji")) as GameObject;
        NewLevel.transform.parent = AnimationMgr.instance.transform;
        NewLevel.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
        NewLevel.transform.localPosition = new Vector3(0.03f, 0.66f, -0.25f);
    }
    private void DestroyEffectNewLevel()
    {
        IsShowLevel = false;
        if (NewLevel != null)
        {
            Destroy(NewLevel);
        }
    }
}
