/*
 * The PvP race beside MainPlayerController (SetFightGameMode enables it; Instance is set in Awake).
 * In the waiting room it holds the rivals: one OtherPlayerController root per rival with its model
 * (OtherPlayerAnimatorController) in m_Animators, indexed by ManageRoom.HeadindextoOther; while
 * StartManageMove is on, the models follow their seats (or the podium) each frame.
 * In the race it starts the runners, sends the player's actions (pvp.gamepvp.pvpActionBc), items
 * (pvp.gamepvp.pvpItemFightBc) and the finish (pvp.gamepvp.pvpGameEndBc), hands the broadcasts to
 * the rivals' animators and to ProcessItemFightData, keeps the ranking and shows the results.
 */
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
using MyNet;

public class FightGameController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently awakened instance wins.
    /// </summary>
    public static FightGameController Instance;

    //SendItemFight的消息类型: 传递倒计时炸弹(值为炸弹的道具ID)
    public enum MessageType
    {
        /// <summary>
        /// Shares its value with ITEM_COT; the MessageType overload of SendItemFight casts it to
        /// int and sends it as the bomb's item id.
        /// </summary>
        FGAME_FIGHT = (int)ITEM_TYPE.ITEM_COT,
    }

    //本地道具ID(下标)对应的服务器道具ID, 7(金币磁片)没有
    private static readonly int[] m_ServerItemIds = { 810, 803, 804, 805, 806, 807, 809, -1, 802, 808 };

    /// <summary>
    /// ITEM_MODE switches the race to the item screen, starts ProcessItemFightData, picks the item
    /// rank UI and releases item effects at the end.
    /// </summary>
    public GAMETYPE m_GameType = GAMETYPE.NORMAL;
    /// <summary>
    /// Compared against user ids throughout to tell the player's own entries from rivals, e.g. in
    /// GetDistance, GetRacePlayers, SetJiesuanPos and GameEndCallback.
    /// </summary>
    public int m_iUserId;
    public string m_strUserName;
    public MainPlayerController m_MPController;

    //房间里的玩家
    public List<PlayerItem> m_PlayerList = new List<PlayerItem>();
    /// <summary>
    /// Written by SetPlayerNum, FightGameInit, FightGameStart and ClearOneOtherData; ClearAllData
    /// sets it to 0.
    /// </summary>
    public int m_iPlayersNum;
    /// <summary>
    /// Passed to ManageRoom.OutRemovePlayer for each player ClearOutPlayer removes.
    /// </summary>
    public int host_user_id;
    //结算时退出房间的玩家, 回到房间后再移除
    public List<int> OutPlayer = new List<int>();

    //其他玩家: user_id -> 头像位置, 模型在 m_Animators[HeadindextoOther(头像位置)]
    public Dictionary<int, int> m_MapIndex = new Dictionary<int, int>();
    /// <summary>
    /// Three rival slots; each animator's transform.parent is the OtherPlayer root built in
    /// InitOtherByCallback, so destroying that parent removes the model, its controller and its
    /// camera together.
    /// </summary>
    public OtherPlayerAnimatorController[] m_Animators = new OtherPlayerAnimatorController[3];
    //其他玩家装备加成的道具时间: user_id -> 服务器道具ID -> 加成
    public Dictionary<int, Dictionary<int, float>> GetOtherEffectTime = new Dictionary<int, Dictionary<int, float>>();

    //自己释放的道具模型
    public Dictionary<int, List<GameObject>> m_MapMineRelease = new Dictionary<int, List<GameObject>>();
    //打开了背后镜头的玩家
    public List<int> m_idCam = new List<int>();

    /// <summary>
    /// The final 1-based rank from GameEndCallback; FightGameInit resets it to 0.
    /// </summary>
    public int m_iRank;
    /// <summary>
    /// The live 1-based rank ManageRank updates every half second; SendItemGameEnd reports it as
    /// the finishing rank.
    /// </summary>
    public int CurrentMineRank = 1;
    public bool m_bTaotaiRoomOrNormal = false;

    /// <summary>
    /// Gates every send and every broadcast callback: true from FightGameStart until
    /// GameEndCallback or ClearAllData, so broadcasts between FightGameInit and the start are
    /// dropped.
    /// </summary>
    private bool m_bFighting = false;
    /// <summary>
    /// While true, LateUpdate snaps every model in m_RoomPos to its seat or podium each frame.
    /// </summary>
    private bool m_bManageMove = false;
    /// <summary>
    /// Remembered so ReturnToWaitingPos can seat the player again after a race.
    /// </summary>
    private Transform m_MineWaitingPos;
    //模型当前所在的位置(座位或领奖台): user_id -> 位置
    private Dictionary<int, Transform> m_RoomPos = new Dictionary<int, Transform>();

    /// <summary>
    /// The MainPlayerController must sit on the same GameObject, otherwise m_MPController stays
    /// null and the race calls fail.
    /// </summary>
    void Awake()
    {
        Instance = this;
        m_MPController = GetComponent<MainPlayerController>();
    }

    /// <summary>
    /// LateUpdate runs after every Update of the frame, so the seat placement wins over any
    /// movement made earlier in that frame.
    /// </summary>
    void LateUpdate()
    {
        if (m_bManageMove)
        {
            PlaceRoomModels();
        }
    }

    #region 房间
    public void StartManageMove()
    {
        // Places the models at once rather than waiting for the next LateUpdate.
        m_bManageMove = true;
        PlaceRoomModels();
    }

    public void StopManageMove()
    {
        m_bManageMove = false;
    }

    private void PlaceRoomModels()
    {
        // Copies world position and rotation; entries whose model or seat Transform is gone
        // (Unity's null check) are skipped, not removed.
        foreach (KeyValuePair<int, Transform> kv in m_RoomPos)
        {
            GameObject obj = GetRoomModel(kv.Key);
            if (obj != null && kv.Value != null)
            {
                obj.transform.position = kv.Value.position;
                obj.transform.rotation = kv.Value.rotation;
            }
        }
    }

    private GameObject GetRoomModel(int iUserId)
    {
        // The player's own entry moves the run model; a rival's entry moves its OtherPlayer root,
        // the animator's parent.
        if (iUserId == MainPlayerController.Instance.m_iUserId)
        {
            return Player.MainPlayer.runModel;
        }
        OtherPlayerAnimatorController anim = GetAnimator(iUserId);
        return anim != null ? anim.transform.parent.gameObject : null;
    }

    public void ResetPlayerList()
    {
        m_PlayerList.Clear();
    }

    public void AddPlayerToList(int iUserId, int iAvatarId, string strName, int iMine)
    {
        // A user already in the list is ignored, so repeated joins keep one entry.
        if (m_PlayerList.FindIndex(s => s.PlayerId == iUserId) >= 0)
        {
            return;
        }
        PlayerItem item = new PlayerItem();
        item.PlayerId = iUserId;
        item.iAvatarId = iAvatarId;
        item.PlayerName = strName;
        // -1 means no result yet; SetJiesuanPos skips such entries until GameEndCallback fills in
        // a 0-based rank.
        item.iRank = -1;
        m_PlayerList.Add(item);
    }

    public void RemovePlayerFromList(int iUserId)
    {
        // Removes every entry with that id, not only the first.
        m_PlayerList.RemoveAll(s => s.PlayerId == iUserId);
    }

    public void SetPlayerNum(int iNum)
    {
        m_iPlayersNum = iNum;
    }

    /// <summary>自己坐到房间座位上</summary>
    public void MineSetOrReturnRoomPos(Transform WaitingPos)
    {
        m_MineWaitingPos = WaitingPos;
        Player.MainPlayer.runModel.transform.parent = transform;    // the player's own, as in the run: a gift's hearts (RoomChatControl.FlyLove) read it
        m_RoomPos[MainPlayerController.Instance.m_iUserId] = WaitingPos;
        MainPlayerController.Instance.SetIdle();
        PlaceRoomModels();
    }

    /// <summary>按装备字符串生成其他玩家的模型, 坐到座位上</summary>
    public void InitOtherByCallback(string attachment, int iIndex, Transform WaitingPos, int iUserId)
    {
        // Replaces any model already in the slot, destroying its whole root first.
        if (m_Animators[iIndex] != null)
        {
            Destroy(m_Animators[iIndex].transform.parent.gameObject);
        }
        int iRoleId = 0, head_id = 0, body_id = 0, leg_id = 0, iPetId = 0, iRideId = 0;
        ModelData.HandleEquipString(attachment, ref iRoleId, ref head_id, ref body_id, ref leg_id, ref iPetId, ref iRideId);
        ALLGameTables.RoleTable role = ALLGameTables.ReadAllTables.Instance.RoleTables[iRoleId];
        ModelData data = new ModelData(iRoleId, head_id, body_id, leg_id, role.Asset, role.Asset2, iPetId, iRideId);

        // The empty root carries the OtherPlayerController and the model sits at its origin, so
        // moving the root moves the model.
        GameObject root = new GameObject("OtherPlayer" + iUserId);
        GameObject model = data.OtherModel;
        model.transform.parent = root.transform;
        model.transform.localPosition = Vector3.zero;
        model.transform.localRotation = Quaternion.identity;

        OtherPlayerAnimatorController anim = model.GetComponent<OtherPlayerAnimatorController>();
        // Links the animator to the root's controller, which FightGameInit and FightGameStart
        // reach through ParentPlayerController.
        anim.ParentPlayerController = root.AddComponent<OtherPlayerController>();
        anim.m_PlayerId = iUserId;
        anim.m_WaitingPos = WaitingPos;
        m_Animators[iIndex] = anim;

        Dictionary<int, float> times = new Dictionary<int, float>();
        // Builds the rival's passive bonus per server item id; the -1 entry of m_ServerItemIds
        // (local index 7) is skipped by the id > 0 test.
        foreach (int id in m_ServerItemIds)
        {
            if (id > 0)
            {
                times[id] = PassiveSkill.Instance.GetOtherPvpSkiilPassiveTime(id, head_id, body_id, leg_id);
            }
        }
        GetOtherEffectTime[iUserId] = times;

        // Seats the new model and places it at once.
        m_RoomPos[iUserId] = WaitingPos;
        PlaceRoomModels();
    }

    public void AddOtherPlayerMapData(int iUserId, string strName, int iHeadIndex)
    {
        // The head index chosen here picks the rival's start slot in FightGameInit; the name is
        // stored only if the rival's model already exists when this is called.
        m_MapIndex[iUserId] = iHeadIndex;
        OtherPlayerAnimatorController anim = GetAnimator(iUserId);
        if (anim != null)
        {
            anim.m_strPlayerName = strName;
        }
    }

    public void DeleteMapData(int iUserId)
    {
        // Drops only the lookup data; the model stays until ClearWaitingRoomPos or ClearAllData.
        m_MapIndex.Remove(iUserId);
        GetOtherEffectTime.Remove(iUserId);
    }

    /// <summary>玩家离开房间, 删除其模型</summary>
    public void ClearWaitingRoomPos(int iUserId)
    {
        // Destroys every slot held by that user, frees it, then drops the seat and any open back
        // camera entry.
        for (int i = 0; i < m_Animators.Length; i++)
        {
            if (m_Animators[i] != null && m_Animators[i].m_PlayerId == iUserId)
            {
                Destroy(m_Animators[i].transform.parent.gameObject);
                m_Animators[i] = null;
            }
        }
        m_RoomPos.Remove(iUserId);
        m_idCam.Remove(iUserId);
    }

    /// <summary>玩家在比赛中离开: 淘汰并隐藏, 回到房间时删除</summary>
    public void ClearOneOtherData(int iUserId, int iPlayerNum)
    {
        // Marking it eliminated removes it from GetRacePlayers, makes ActionCallback and
        // ProcessFightItemBuff ignore it and lists it after the racers in ManageRank; the hidden
        // model is destroyed later by ReturnToWaitingPos.
        OtherPlayerAnimatorController anim = GetAnimator(iUserId);
        if (anim != null)
        {
            anim.m_bEliminate = true;
            anim.StopGame();
            anim.transform.parent.gameObject.SetActive(false);
        }
        RemovePlayerFromList(iUserId);
        m_iPlayersNum = iPlayerNum;
    }

    public void ClearOutPlayer()
    {
        // Looks up the name in m_PlayerList, falling back to an empty string when the player is no
        // longer listed.
        foreach (int iUserId in OutPlayer)
        {
            int index = m_PlayerList.FindIndex(s => s.PlayerId == iUserId);
            ManageRoom.Instance.OutRemovePlayer(index >= 0 ? m_PlayerList[index].PlayerName : string.Empty, iUserId, host_user_id);
        }
        OutPlayer.Clear();
    }

    public void HideOtherPlayer()
    {
        // Only deactivates the roots; the slots and seats are kept.
        for (int i = 0; i < m_Animators.Length; i++)
        {
            if (m_Animators[i] != null)
            {
                m_Animators[i].transform.parent.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>比赛之后回到座位</summary>
    public void ReturnToWaitingPos()
    {
        // Eliminated rivals are deleted here; the others are reactivated, reset and given back the
        // seat FightGameInit removed.
        for (int i = 0; i < m_Animators.Length; i++)
        {
            OtherPlayerAnimatorController anim = m_Animators[i];
            if (anim == null)
            {
                continue;
            }
            if (anim.m_bEliminate)
            {
                ClearWaitingRoomPos(anim.m_PlayerId);
                continue;
            }
            anim.transform.parent.gameObject.SetActive(true);
            anim.StopGame();
            anim.ResetAction();
            anim.ResetLocalPos();
            m_RoomPos[anim.m_PlayerId] = anim.m_WaitingPos;
        }
        // Skipped when the player was never seated, e.g. ClearAllData cleared the seat.
        if (m_MineWaitingPos != null)
        {
            MineSetOrReturnRoomPos(m_MineWaitingPos);
        }
        StartManageMove();
    }

    /// <summary>按名次站上领奖台</summary>
    public void SetJiesuanPos(Transform Pos0, Transform Pos1, Transform Pos2, Transform Pos3)
    {
        // iRank is 0-based, so a server rank of 2 becomes iRank 1 and takes Pos1; ranks outside 0
        // to 3 and unset ranks (-1) are skipped.
        Transform[] pos = { Pos0, Pos1, Pos2, Pos3 };
        foreach (PlayerItem item in m_PlayerList)
        {
            if (item.iRank < 0 || item.iRank >= pos.Length)
            {
                continue;
            }
            m_RoomPos[item.PlayerId] = pos[item.iRank];
            if (item.PlayerId == m_iUserId)
            {
                // Unparenting lets the podium's world position hold for the run model; rank 0
                // plays the win animation, every other rank the lose animation.
                Player.MainPlayer.runModel.transform.parent = null;
                AnimationMgr am = Player.MainPlayer.runModel.GetComponent<AnimationMgr>();
                if (item.iRank == 0) am.FightWin(); else am.FightLose();
            }
            else
            {
                OtherPlayerAnimatorController anim = GetAnimator(item.PlayerId);
                if (anim != null)
                {
                    anim.transform.parent.gameObject.SetActive(true);
                    anim.ResetLocalPos();
                    if (item.iRank == 0) anim.FightWin(); else anim.FightLose();
                }
            }
        }
        // Turns on per-frame placement so the podium positions stay applied.
        StartManageMove();
    }

    /// <summary>离开房间: 清除所有对战数据</summary>
    public void ClearAllData()
    {
        // Coroutines (ManageRank, HideMineModel) stop and handlers are unbound before the data
        // they read is cleared.
        StopAllCoroutines();
        m_bFighting = false;
        m_bManageMove = false;
        UnbindFight();
        for (int i = 0; i < m_Animators.Length; i++)
        {
            if (m_Animators[i] != null)
            {
                Destroy(m_Animators[i].transform.parent.gameObject);
                m_Animators[i] = null;
            }
        }
        // Destroys every released item model; entries already destroyed are skipped by the Unity
        // null check.
        foreach (List<GameObject> list in m_MapMineRelease.Values)
        {
            foreach (GameObject obj in list)
            {
                if (obj != null)
                {
                    Destroy(obj);
                }
            }
        }
        m_MapMineRelease.Clear();
        FightItemEffect.Instance.ReleaseAllItem();
        m_MapIndex.Clear();
        GetOtherEffectTime.Clear();
        m_PlayerList.Clear();
        OutPlayer.Clear();
        m_idCam.Clear();
        m_RoomPos.Clear();
        m_MineWaitingPos = null;
        m_iPlayersNum = 0;
        // Puts the run model back under this object, as MineSetOrReturnRoomPos and the run expect.
        if (Player.MainPlayer != null)
        {
            Player.MainPlayer.runModel.transform.parent = transform;
        }
    }
    #endregion

    #region 比赛
    /// <summary>加载完对战地图(DatingReady.InitFight): 放好起跑位置</summary>
    public void FightGameInit(int iPlayerNum, int iSerial)
    {
        // Resets the race counters and the back camera list and turns off seat placement before
        // the runners are moved to the start.
        m_iPlayersNum = iPlayerNum;
        m_iRank = 0;
        CurrentMineRank = 1;
        m_bTaotaiRoomOrNormal = false;
        m_idCam.Clear();
        StopManageMove();
        // Registers the three broadcast handlers; they stay registered until UnbindFight in
        // ClearAllData, but do nothing until FightGameStart sets m_bFighting.
        GameMsgHandler.Instance.AddCustomHandler("pvp.gamepvp.pvpActionBc", ActionCallback);
        GameMsgHandler.Instance.AddCustomHandler("pvp.gamepvp.pvpItemFightBc", ItemFightCallback);
        GameMsgHandler.Instance.AddCustomHandler("pvp.gamepvp.pvpGameEndBc", GameEndCallback);

        Helper.OnStartGame(m_GameType);
        // iSerial 0 to 3 picks the start slot; any other value falls to RightBehind.
        switch (iSerial)
        {
            case 0: m_MPController.SetLeftAhead(); break;
            case 1: m_MPController.SetRightAhead(); break;
            case 2: m_MPController.SetLeftBehind(); break;
            default: m_MPController.SetRightBehind(); break;
        }

        for (int i = 0; i < m_Animators.Length; i++)
        {
            OtherPlayerAnimatorController anim = m_Animators[i];
            if (anim == null)
            {
                continue;
            }
            // Removing the seat keeps a later StartManageMove from pulling the racing model back
            // to the room.
            m_RoomPos.Remove(anim.m_PlayerId);
            anim.transform.parent.gameObject.SetActive(true);
            anim.ResetAction();
            anim.ResetLocalPos();
            anim.ParentPlayerController.OtherPlayerReset();
            anim.Init();
            // The head index from AddOtherPlayerMapData picks the slot, falling back to the array
            // index when the rival has no entry.
            int iHead = m_MapIndex.ContainsKey(anim.m_PlayerId) ? m_MapIndex[anim.m_PlayerId] : i;
            switch (iHead)
            {
                case 0: anim.SetLeftAhead(); break;
                case 1: anim.SetRightAhead(); break;
                case 2: anim.SetLeftBehind(); break;
                default: anim.SetRightBehind(); break;
            }
            anim.RunToIdle();
        }
        // Same for the player's own seat.
        m_RoomPos.Remove(MainPlayerController.Instance.m_iUserId);
    }

    /// <summary>倒计时结束(pvpTimeCountdownBc action 4): 开跑</summary>
    public void FightGameStart(int iPlayerNum)
    {
        m_iPlayersNum = iPlayerNum;
        m_bFighting = true;
        UIMgr.Instance.GetObject(UIMgr.UIType.FightItemMain);    // the item screen, hidden in a speed race: the start sets its flag (DatingReady), its Awake loads the item table a robot's items read
        UIMgr.Instance.ChangeUI(m_GameType == GAMETYPE.ITEM_MODE ? UIMgr.UIType.FightItemMain : UIMgr.UIType.FightMain);

        m_MPController.PlayerStatus = MainPlayerStatus.RUN;    // Reset leaves the runners standing (DEAD) until the start
        m_MPController.SetRun();
        m_MPController.CoFightSpeedingAtStart();
        for (int i = 0; i < m_Animators.Length; i++)
        {
            if (m_Animators[i] != null && !m_Animators[i].m_bEliminate)
            {
                m_Animators[i].ParentPlayerController.SetNormalSpeed();
                m_Animators[i].IdleToRun();
                m_Animators[i].OtherSpeeding();
            }
        }
        if (m_GameType == GAMETYPE.ITEM_MODE)
        {
            ProcessItemFightData.Instance.StartProcessFightData();
        }
        // ManageRank is started by name, so stopping it by name first keeps a single rank loop
        // running.
        StopCoroutine("ManageRank");
        StartCoroutine("ManageRank");
        // Sends an opening action of 0, 0, 0 with the starting speed.
        SendActionDemandToSvr(0, 0, 0, m_MPController.Speed);
    }

    /// <summary>把自己的动作发给其他玩家: 左右, 跳/滑, 动作(1死亡 2复活 100地雷), 速度</summary>
    public void SendActionDemandToSvr(int iHorizontal, int iVertical, int iAnimator, float fSpeed)
    {
        // Outside a race nothing is sent; the distance and lane come from the player's current
        // state at send time.
        if (!m_bFighting)
        {
            return;
        }
        JSONObject json = new JSONObject(JSONObject.Type.OBJECT);
        json.AddField("user_id", m_iUserId);
        json.AddField("horizontal", iHorizontal);
        json.AddField("vertical", iVertical);
        json.AddField("action", iAnimator);
        json.AddField("speed", fSpeed);
        json.AddField("distance", GetDistance(m_iUserId));
        json.AddField("road_pos", (int)m_MPController.RoadPos);
        SocketClient.Instance.RequestAsyn("pvp.gamepvp.pvpActionBc", json);
    }

    private void ActionCallback(int cmd, JSONNode json)
    {
        // A broadcast missing any of the seven fields is dropped whole.
        if (!m_bFighting || !(json.HasField("user_id") && json.HasField("horizontal") && json.HasField("vertical")
            && json.HasField("action") && json.HasField("speed") && json.HasField("distance") && json.HasField("road_pos")))
        {
            return;
        }
        OtherPlayerAnimatorController anim = GetAnimator(json.GetField("user_id").n);
        // Broadcasts for unknown or eliminated rivals are ignored.
        if (anim != null && !anim.m_bEliminate)
        {
            anim.ActionCommand(json.GetField("horizontal").n, json.GetField("vertical").n, json.GetField("action").n,
                json.GetField("speed").f, json.GetField("distance").f, json.GetField("road_pos").n);
        }
    }

    /// <summary>使用道具: 按道具的影响范围选目标(范围为0是自己), 炸弹带倒计时</summary>
    public void JudgeItemType(int iItemId, string strRange, int iDensity, int iHideTime)
    {
        // Only the bomb carries its hide time as attachment; every other item sends -1.
        float fAttachment = iItemId == (int)ITEM_TYPE.ITEM_COT ? iHideTime : -1;
        SendItemData(iItemId, GetItemTargets(iItemId, strRange, m_iUserId), fAttachment, m_iUserId);
    }

    public void SendItemFight(MessageType type, int iTargetId, float fAttachment, int iReleaseId)
    {
        SendItemFight((int)type, iTargetId, fAttachment, iReleaseId);
    }

    /// <summary>发送道具攻击: 目标为0时按范围选, 释放者为0时是自己(机器人的道具也由此发出)</summary>
    public void SendItemFight(int iItemId, int iTargetId, float fAttachment, int iReleaseId)
    {
        // A release id of 0 means the player; a target id of 0 means targets are chosen by the
        // item's range as seen from the releaser.
        int iRelease = iReleaseId != 0 ? iReleaseId : m_iUserId;
        List<int> targets = new List<int>();
        if (iTargetId != 0)
        {
            targets.Add(iTargetId);
        }
        else
        {
            targets = GetItemTargets(iItemId, FightItemEffect.Instance.GetItemRange(iItemId), iRelease);
        }
        SendItemData(iItemId, targets, fAttachment, iRelease);
    }

    private void SendItemData(int iItemId, List<int> targets, float fAttachment, int iReleaseId)
    {
        if (!m_bFighting)
        {
            return;
        }
        // Targets become a JSON array of user ids; the local item id is converted to the server
        // id, and the attachment is truncated, e.g. 2.9 becomes 2.
        JSONObject players = new JSONObject(JSONObject.Type.ARRAY);
        foreach (int id in targets)
        {
            players.Add(id);
        }
        JSONObject json = new JSONObject(JSONObject.Type.OBJECT);
        json.AddField("item_id", HuanyuanItenId(iItemId));
        json.AddField("item_time", FightItemEffect.Instance.GetItemTime(iItemId));
        json.AddField("release_user_id", iReleaseId);
        json.AddField("attachment", (int)fAttachment);
        json.AddField("attack_players", players);
        SocketClient.Instance.RequestAsyn("pvp.gamepvp.pvpItemFightBc", json);
    }

    //范围: 受影响的人数, 先选前面最近的, 再选后面最近的
    private List<int> GetItemTargets(int iItemId, string strRange, int iReleaseId)
    {
        List<int> targets = new List<int>();
        int iCount = 0;
        // An unparsable range leaves iCount at 0, so the item targets its releaser alone.
        int.TryParse(strRange, out iCount);
        // The bomb always hits exactly one rival, whatever its range string.
        if (iItemId == (int)ITEM_TYPE.ITEM_COT)
        {
            iCount = 1;
        }
        if (iCount <= 0)
        {
            targets.Add(iReleaseId);
            return targets;
        }
        float fDis = GetDistance(iReleaseId);
        List<int> players = GetRacePlayers();
        players.Remove(iReleaseId);
        // Sorting by TargetOrder puts rivals ahead first, nearest first, then rivals behind,
        // nearest first; e.g. releaser at 100, A at 130, B at 90, C at 105 gives C (5), A (30), B
        // (100010).
        players.Sort((a, b) => TargetOrder(a, fDis).CompareTo(TargetOrder(b, fDis)));
        for (int i = 0; i < players.Count && i < iCount; i++)
        {
            targets.Add(players[i]);
        }
        return targets;
    }

    private float TargetOrder(int iUserId, float fDis)
    {
        float fDelta = GetDistance(iUserId) - fDis;
        // Adding 100000 ranks any rival behind after every rival ahead, as long as leads stay
        // below 100000.
        return fDelta >= 0 ? fDelta : 100000f - fDelta;
    }

    private void ItemFightCallback(int cmd, JSONNode json)
    {
        if (m_bFighting)
        {
            // Item broadcasts are passed on only during a race.
            ProcessItemFightData.Instance.ManageItemFightData(ref json);
        }
    }

    /// <summary>到达终点</summary>
    public void SendItemGameEnd()
    {
        if (!m_bFighting)
        {
            // Sends the live CurrentMineRank with the player's id, only while racing.
            return;
        }
        JSONObject json = new JSONObject(JSONObject.Type.OBJECT);
        json.AddField("user_id", m_iUserId);
        json.AddField("rank", CurrentMineRank);
        SocketClient.Instance.RequestAsyn("pvp.gamepvp.pvpGameEndBc", json);
    }

    //比赛结果: players[{user_id, rank(从1起), coin, coin_add, exp, exp_add, credit, credit_add}]
    private void GameEndCallback(int cmd, JSONNode json)
    {
        // Broadcasts without a players array are dropped and the race keeps running.
        if (!m_bFighting || !json.HasField("players"))
        {
            return;
        }
        JSONNode players = json.GetField("players");
        if (players == null || players.type != typeof(JSONArray))
        {
            return;
        }
        JSONNode[] array = players.list.ToArray();
        for (int i = 0; i < array.Length; i++)
        {
            if (!(array[i].HasField("user_id") && array[i].HasField("rank")))
            {
                continue;
            }
            // Entries without user_id or rank, or for users not in m_PlayerList, are skipped;
            // missing reward fields become 0.
            int iUserId = array[i].GetField("user_id").n;
            int index = m_PlayerList.FindIndex(s => s.PlayerId == iUserId);
            if (index < 0)
            {
                continue;
            }
            PlayerItem item = m_PlayerList[index];
            // The server's 1-based rank is stored 0-based for SetJiesuanPos, e.g. rank 1 becomes
            // iRank 0, while m_iRank keeps it 1-based.
            item.iRank = array[i].GetField("rank").n - 1;
            item.iCoin = array[i].HasField("coin") ? array[i].GetField("coin").n : 0;
            item.iCoinAdd = array[i].HasField("coin_add") ? array[i].GetField("coin_add").f : 0;
            item.iexp = array[i].HasField("exp") ? array[i].GetField("exp").n : 0;
            item.iExpAdd = array[i].HasField("exp_add") ? array[i].GetField("exp_add").f : 0;
            item.iCredit = array[i].HasField("credit") ? array[i].GetField("credit").n : 0;
            item.iCreditAdd = array[i].HasField("credit_add") ? array[i].GetField("credit_add").n : 0;
            if (iUserId == m_iUserId)
            {
                m_iRank = item.iRank + 1;
            }
        }

        // The race ends once the array is read, even if no entry matched a listed player.
        m_bFighting = false;
        StopCoroutine("ManageRank");
        m_MPController.StopFightGame();
        if (m_GameType == GAMETYPE.ITEM_MODE)
        {
            ProcessItemFightData.Instance.StopAllCor();
            FightItemEffect.Instance.SetAllItemFalse();
        }
        ScenePath.Instance.StopPlaying();
        UIMgr.Instance.ShowJiesuanAndHideOthers();
    }

    //比赛中的排名
    private IEnumerator ManageRank()
    {
        while (true)
        {
            List<int> players = GetRacePlayers();
            // Racers are sorted by distance, farthest first; eliminated rivals are appended after
            // them in slot order, so they always rank last.
            players.Sort((a, b) => GetDistance(b).CompareTo(GetDistance(a)));
            for (int i = 0; i < m_Animators.Length; i++)
            {
                if (m_Animators[i] != null && m_Animators[i].m_bEliminate)
                {
                    players.Add(m_Animators[i].m_PlayerId);
                }
            }
            bool bItem = m_GameType == GAMETYPE.ITEM_MODE;
            // The rank UI gets a row count that includes eliminated rivals.
            if (bItem) UIMgr.Instance.SetItemMainRankNum(players.Count); else UIMgr.Instance.SetMainRankNum(players.Count);
            float fMine = GetDistance(m_iUserId);
            for (int i = 0; i < players.Count; i++)
            {
                if (players[i] == m_iUserId)
                {
                    // The player's row index becomes the live 1-based rank, e.g. index 0 is rank
                    // 1.
                    CurrentMineRank = i + 1;
                    if (bItem) UIMgr.Instance.SetItemMainRankMine(i, m_strUserName); else UIMgr.Instance.SetMainRankMine(i, m_strUserName);
                    continue;
                }
                OtherPlayerAnimatorController anim = GetAnimator(players[i]);
                // The gap to the player is absolute and truncated, e.g. 250.7 against 240.2 shows
                // 10.
                int iDis = (int)Mathf.Abs(GetDistance(players[i]) - fMine);
                if (bItem) UIMgr.Instance.SetItemOtherInfo(i, anim.m_strPlayerName, anim.m_bEliminate, iDis);
                else UIMgr.Instance.SetOtherInfo(i, anim.m_strPlayerName, anim.m_bEliminate, iDis);
            }
            // Refreshes every half second until StopCoroutine or StopAllCoroutines ends it.
            yield return new WaitForSeconds(0.5f);
        }
    }

    //还在比赛的玩家(自己和未淘汰的其他玩家)
    private List<int> GetRacePlayers()
    {
        List<int> players = new List<int>();
        // The player is always first, before any rival.
        players.Add(m_iUserId);
        for (int i = 0; i < m_Animators.Length; i++)
        {
            if (m_Animators[i] != null && !m_Animators[i].m_bEliminate)
            {
                players.Add(m_Animators[i].m_PlayerId);
            }
        }
        return players;
    }

    //跑过的距离, 与 OtherPlayerAnimatorController.GetTotalDistance 同一量度
    private float GetDistance(int iUserId)
    {
        if (iUserId == m_iUserId)
        {
            // The player's distance is the local z of the controller's parent; an unknown rival
            // counts as 0.
            return m_MPController.transform.parent.localPosition.z;
        }
        OtherPlayerAnimatorController anim = GetAnimator(iUserId);
        return anim != null ? anim.GetTotalDistance() : 0f;
    }

    private void UnbindFight()
    {
        GameMsgHandler.Instance.RemoveCustomHandler("pvp.gamepvp.pvpActionBc", ActionCallback);
        GameMsgHandler.Instance.RemoveCustomHandler("pvp.gamepvp.pvpItemFightBc", ItemFightCallback);
        GameMsgHandler.Instance.RemoveCustomHandler("pvp.gamepvp.pvpGameEndBc", GameEndCallback);
    }
    #endregion

    #region 道具
    //服务器道具ID转换为本地道具ID
    public int changItemId(int itemId)
    {
        // Converts a server id to its index, e.g. 803 gives 1; an id not in the table gives 0, the
        // same as 810.
        int index = System.Array.IndexOf(m_ServerItemIds, itemId);
        return index < 0 ? 0 : index;
    }

    //本地道具ID还原为服务器道具ID
    public int HuanyuanItenId(int itemId)
    {
        // Indexes the table directly, e.g. 8 gives 802 and 7 gives -1; ids outside 0 to 9 throw
        // IndexOutOfRangeException.
        return m_ServerItemIds[itemId];
    }

    /// <summary>道具作用到玩家身上(自己或其他玩家)</summary>
    public void ProcessFightItemBuff(int iUserId, int iItemId, float fRealTime, float XPos, float YPos, float ZPos)
    {
        // The player's own buff goes to MainPlayerController; an unknown or eliminated rival gets
        // nothing.
        if (iUserId == m_iUserId)
        {
            m_MPController.MineProcessFightItemBuff(iUserId, iItemId, fRealTime, XPos, YPos, ZPos);
            return;
        }
        OtherPlayerAnimatorController anim = GetAnimator(iUserId);
        if (anim != null && !anim.m_bEliminate)
        {
            anim.OtherProcessFightItemBuff(iUserId, iItemId, fRealTime, XPos, YPos, ZPos);
        }
    }

    //道具剩余时间
    public void ShowItemCount(int iItemId, float fRealTime)
    {
        FightItemSet.Instance.ShowItemDaojishi(fRealTime, iItemId);
    }

    /// <summary>自己释放的道具模型: 炸弹飞向目标, 其他道具显示释放时间后隐藏</summary>
    public void ShowMineModel(Transform ParentTransform, int iItemId, float fRealTime, int iAttachment, int iTargetId)
    {
        // InstantiateModel guarantees slot 0 holds a live instance before it is read here.
        InstantiateModel(iItemId, ParentTransform);
        GameObject obj = m_MapMineRelease[iItemId][0];
        if (iItemId == (int)ITEM_TYPE.ITEM_COT)
        {
            // The bomb is tracked toward the target's model; if that model is gone, TrackCount is
            // not called and the bomb stays active where it was placed.
            GameObject target = GetModelByUserId(iTargetId);
            if (target != null)
            {
                m_MPController.TrackCount(obj, ParentTransform, target.transform, 0, iTargetId, iItemId, fRealTime, iAttachment);
            }
            return;
        }
        // Every other item is hidden after its release time, but its instance is kept for reuse.
        StartCoroutine(HideMineModel(obj, FightItemEffect.Instance.GetReleaseTime(iItemId)));
    }

    private IEnumerator HideMineModel(GameObject obj, float fTime)
    {
        yield return new WaitForSeconds(fTime);
        if (obj != null)
        {
            obj.SetActive(false);
        }
    }

    public void InstantiateModel(int iItemId, Transform ParentTransform)
    {
        // Keeps one pooled instance per item id in slot 0, creating it on first use or after it
        // was destroyed.
        if (!m_MapMineRelease.ContainsKey(iItemId))
        {
            m_MapMineRelease.Add(iItemId, new List<GameObject>());
        }
        List<GameObject> list = m_MapMineRelease[iItemId];
        if (list.Count == 0)
        {
            list.Add(null);
        }
        if (list[0] == null)
        {
            list[0] = Instantiate(Resources.Load(FightItemEffect.Instance.GetModelPath(iItemId))) as GameObject;
        }
        // Each call reparents, zeroes and activates that instance, so releasing the same item
        // again moves the existing model.
        list[0].transform.parent = ParentTransform;
        list[0].transform.localPosition = Vector3.zero;
        list[0].transform.localRotation = Quaternion.identity;
        list[0].SetActive(true);
    }

    //自己头上已经有倒计时炸弹
    public bool JudgeBooming(int iUserId)
    {
        List<GameObject> list;
        // True only for the player and only while the bomb instance is active and parented
        // directly under the player's controller.
        return iUserId == m_iUserId && m_MapMineRelease.TryGetValue((int)ITEM_TYPE.ITEM_COT, out list)
            && list.Count > 0 && list[0] != null && list[0].activeSelf && list[0].transform.parent == m_MPController.transform;
    }

    public bool OtherAttackiveShieldOrShielding(int iUserId)
    {
        OtherPlayerAnimatorController anim = GetAnimator(iUserId);
        // False for an unknown rival.
        return anim != null && anim.AttackiveShieldOrShielding();
    }

    public GameObject GetModelByUserId(int iUserId)
    {
        OtherPlayerAnimatorController anim = GetAnimator(iUserId);
        return anim != null ? anim.gameObject : null;
    }

    private OtherPlayerAnimatorController GetAnimator(int iUserId)
    {
        // Scans the three slots and returns the first match, or null.
        for (int i = 0; i < m_Animators.Length; i++)
        {
            if (m_Animators[i] != null && m_Animators[i].m_PlayerId == iUserId)
            {
                return m_Animators[i];
            }
        }
        return null;
    }

    /// <summary>其他玩家中了道具时打开其背后镜头, 道具结束时关闭</summary>
    public void ManageBackViewCam(int iUserId, bool bOpen)
    {
        // Keeps at most one entry per user; the camera is looked up in the model's children and
        // toggled only if one exists.
        if (bOpen && !m_idCam.Contains(iUserId))
        {
            m_idCam.Add(iUserId);
        }
        else if (!bOpen)
        {
            m_idCam.Remove(iUserId);
        }
        GameObject model = GetModelByUserId(iUserId);
        Camera cam = model != null ? model.GetComponentInChildren<Camera>() : null;
        if (cam != null)
        {
            cam.enabled = bOpen;
        }
    }

    public void CloseAllBackViewCam()
    {
        // Iterates a copy because ManageBackViewCam removes from m_idCam, and changing the list
        // during its own foreach would throw.
        foreach (int iUserId in m_idCam.ToArray())
        {
            ManageBackViewCam(iUserId, false);
        }
    }
    #endregion
}
