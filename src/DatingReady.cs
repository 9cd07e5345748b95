/*
 * Controls the ready button of a PvP waiting room and the start sequence that follows. PressReady
 * toggles the player's ready state, updates the own AlterState seat and sends action 0 or 1 on
 * pvp.gamepvp.pvpReadyBc. Init registers ReadyCallback and RoomCountTimeCallback for the ready and
 * countdown broadcasts, and ReleaseData removes them, so the two calls belong in pairs. Countdown
 * broadcast action 1 shows a three-second countdown, 2 delivers map data and calls InitFight, 3
 * switches UI, 4 starts the fight, and 0 cancels. m_iJoinRoomType (0, 1 or 2) picks the button
 * sprites and which room controls stay usable; type 1 also gates the button through JudgePriStart.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MyNet;
using SimpleJSON;
public class DatingReady : MonoBehaviour {
    //自己的座位号
    [HideInInspector]
    public int m_iSerial;
    //是否已经准备
    public bool m_bReady;
    //自己在队列中的位置
    [HideInInspector]
    public int m_iMineNum;
    /// <summary>
    /// Label object showing the seconds left in ZbTimeCounting, shown while that countdown runs.
    /// </summary>
    public GameObject NumObj;
    //房间管理
    public ManageRoom m_ManaRoom;
    //退出按钮
    public UIButton m_QuitBtn;
    //头像状态块数组
    public AlterState[] m_HeadStates;
    //房间时间倒计时
    public GameObject m_RoomTimeObj;
    //等待房间容器
    public GameObject WaitingRoom;
    //加入房间的方式 创建房间 或者 加入房间
    public int m_iJoinRoomType;
    //记录房间总人数
    [HideInInspector]
    public int m_iPlayerNum = 1;
    //准备倒计时
    private float m_fZbTime = 30f;
    //开始倒计时
    private int m_iRoomTime = 3;
    //是否准备的提示
    public UILabel m_tipstart;
    /// <summary>
    /// Static handle assigned in Awake; if several instances exist, the last one to wake is kept.
    /// </summary>
    public static DatingReady instance;
    //场景队列
    private Queue<int> Scenequeue;
    //道具队列
    private Queue<int> Itemqueue;
    //VIP场景道具ID 0为非VIP
    public int IsVip;
    //快速加入房主是否已操作
    private bool IsAction;
    private void Awake() {
         instance=this;

    }
    //准备按钮
    public void PressReady()
    {
        // Going from ready to not ready makes the seat idle and sends action 1. In type 0 it
        // restarts the 30 second kick countdown only when someone else is in the room, i.e.
        // m_iPlayerNum is not 1.
        if (m_bReady == true)
        {
            m_HeadStates[m_iMineNum].SetIdle();
            SendIdleToSvr();
            m_bReady = false;
            switch (m_iJoinRoomType)
            {
                case 0:
                    m_fZbTime = 30f;
                    GetComponent<UIButton>().normalSprite = "Duiz_butt_05";
                    if (m_iPlayerNum != 1)
                    {
                        NumObj.SetActive(true);
                        StopCountZB();
                        // Started by name so that StopCoroutine("ZbTimeCounting") and StopCountZB
                        // can stop it; Unity stops by name only coroutines that were started by
                        // name.
                        StartCoroutine("ZbTimeCounting");
                    }
                    else
                    {
                        NumObj.SetActive(false);
                        StopCoroutine("ZbTimeCounting");
                    }
                    // While not ready, the room's Close button works and the UnClose cover is
                    // hidden; becoming ready reverses both in the branch below.
                    m_ManaRoom.transform.FindChild("WaitingUI").FindChild("UnClose").gameObject.SetActive(false);
                    m_ManaRoom.transform.FindChild("WaitingUI").FindChild("Close").GetComponent<UIButton>().enabled = true;
                    
                    break;
                case 1:
                    break;
                // Type 2 restores the sprite and Close button without any kick countdown.
                case 2:
                    GetComponent<UIButton>().normalSprite = "Duiz_butt_05";
                    m_ManaRoom.transform.FindChild("WaitingUI").FindChild("UnClose").gameObject.SetActive(false);
                    m_ManaRoom.transform.FindChild("WaitingUI").FindChild("Close").GetComponent<UIButton>().enabled = true;
                    break;
                default:
                    break;
            }

        }
        else
        {
            // In type 1, readying sets IsAction, which makes JudgePriStart keep the button
            // disabled until a map-data broadcast (action 2) clears it.
            if (m_iJoinRoomType == 1)
            {
                IsAction = true;
            }
            m_HeadStates[m_iMineNum].SetReady();
            SendReadyToSvr();
            m_bReady = true;
            
            //boss头上的皇冠
            if (Role.curModel.crown != null)
            {
                // Only started when the current model has a crown, because DestoryShowCrown hides
                // it after 3.4 seconds without checking.
                StartCoroutine(DestoryShowCrown());
            }
            switch (m_iJoinRoomType)
            {
                case 0:
                    GetComponent<UIButton>().normalSprite = "Duiz_butt_04";
                    NumObj.SetActive(false);
                    StopCoroutine("ZbTimeCounting");
                    m_ManaRoom.transform.FindChild("WaitingUI").FindChild("UnClose").gameObject.SetActive(true);
                    m_ManaRoom.transform.FindChild("WaitingUI").FindChild("Close").GetComponent<UIButton>().enabled = false;
                    break;
                case 1:
                    // Type 1 locks the button once ready; it stays disabled while IsAction is
                    // true.
                    GetComponent<UIButton>().normalSprite = "Duiz_butt_07";
                    GetComponent<UIButton>().enabled = false;
                    break;
                case 2:
                    GetComponent<UIButton>().normalSprite = "Duiz_butt_04";
                    m_ManaRoom.transform.FindChild("WaitingUI").FindChild("UnClose").gameObject.SetActive(true);
                    m_ManaRoom.transform.FindChild("WaitingUI").FindChild("Close").GetComponent<UIButton>().enabled = false;
                    break;
                default:
                    break;
            }
            
        }
    }
    IEnumerator DestoryShowCrown()
    {
        yield return new WaitForSeconds(3.4f);
        if(MessageNet.m_Instance.GongYongRole)
        {
            Role.curModel.crown.SetActive(false);
        }
        else
        {
            Role.curModel.crown.SetActive(false);
        }
    }
    /// <summary>不可按</summary>
    private void DisablePress()
    {
        // Runs only while the button is still enabled, so a repeated countdown broadcast does not
        // reapply the disabled look. Besides the ready button, it also greys out and disables the
        // quit button.
        if (GetComponent<UIButton>().enabled)
        {
            Debug.Log("*****" + m_iJoinRoomType);
            switch (m_iJoinRoomType)
            {
                case 0:
                    GetComponent<UIButton>().normalSprite = "Duiz_butt_04";
                    GetComponent<UIButton>().enabled = false;
                    break;
                case 1:
                    GetComponent<UIButton>().normalSprite = "Duiz_butt_07";
                    GetComponent<UIButton>().enabled = false;
                    break;
                case 2:
                    GetComponent<UIButton>().normalSprite = "bDuiz_butt_04";
                    GetComponent<UIButton>().enabled = false;
                    break;
                default:
                    break;
            }
            m_QuitBtn.GetComponent<UIButton>().normalSprite = "butt_fanhuihuise_01";
            m_QuitBtn.GetComponent<UIButton>().enabled = false;
        }
    }
    /// <summary>外部调用 重置按钮状态</summary>
    public void ResetPress()
    {
        // Types 0 and 2 become pressable, and type 1 stays disabled until JudgePriStart enables
        // it. All types re-enable quit, hide the start countdown and hide the start tip.
        switch (m_iJoinRoomType)
        {
            case 0:
                GetComponent<UIButton>().normalSprite = "Duiz_butt_05";
                GetComponent<UIButton>().enabled = true;
                // Type 0 resets the kick timer to 30 and shows it only when other players are
                // present; alone, the countdown is stopped.
                m_fZbTime = 30f;
                if (m_iPlayerNum != 1)
                {
                    NumObj.GetComponent<UILabel>().text = m_fZbTime.ToString();
                    NumObj.SetActive(true);
                    StopCountZB();
                    StartCoroutine("ZbTimeCounting");
                }
                else
                {
                    NumObj.SetActive(false);
                    StopCoroutine("ZbTimeCounting");
                }
                m_ManaRoom.transform.FindChild("WaitingUI").FindChild("UnClose").gameObject.SetActive(false);
                m_ManaRoom.transform.FindChild("WaitingUI").FindChild("Close").GetComponent<UIButton>().enabled = true;
                break;
            case 1:
                GetComponent<UIButton>().normalSprite = "Duiz_butt_07";
                GetComponent<UIButton>().enabled = false;
                NumObj.SetActive(false);
                m_ManaRoom.transform.FindChild("WaitingUI").FindChild("UnClose").gameObject.SetActive(false);
                m_ManaRoom.transform.FindChild("WaitingUI").FindChild("Close").GetComponent<UIButton>().enabled = true;
                break;
            case 2:
                GetComponent<UIButton>().normalSprite = "Duiz_butt_05";
                GetComponent<UIButton>().enabled = true;
                NumObj.SetActive(false);
                m_ManaRoom.transform.FindChild("WaitingUI").FindChild("UnClose").gameObject.SetActive(false);
                m_ManaRoom.transform.FindChild("WaitingUI").FindChild("Close").GetComponent<UIButton>().enabled = true;
                break;
            default:
                break;
        }
        
        m_QuitBtn.GetComponent<UIButton>().normalSprite = "Gongy_butt_19";
        m_QuitBtn.GetComponent<UIButton>().enabled = true;
        m_RoomTimeObj.SetActive(false);
        m_tipstart.enabled = false;

    }
    //初始化 准备按钮的状态
    public void Init()
    {
        m_bReady = false;
        ResetPress();
        // The queues are created here and then reused, so Init has to run before a map-data
        // broadcast reaches RoomCountTimeCallback.
        if (Scenequeue == null)
        {
            Scenequeue = new Queue<int>();
        }
        if (Itemqueue == null)
        {
            Itemqueue = new Queue<int>();
        }
        // These registrations stay in place until ReleaseData removes the same two handlers.
        MyNet.GameMsgHandler.Instance.AddCustomHandler("pvp.gamepvp.pvpReadyBc", ReadyCallback);
        MyNet.GameMsgHandler.Instance.AddCustomHandler("pvp.gamepvp.pvpTimeCountdownBc", RoomCountTimeCallback);
    }
    public void ReleaseData()
    {
        StopCoroutine("ZbTimeCounting");
        MyNet.GameMsgHandler.Instance.RemoveCustomHandler("pvp.gamepvp.pvpReadyBc", ReadyCallback);
        MyNet.GameMsgHandler.Instance.RemoveCustomHandler("pvp.gamepvp.pvpTimeCountdownBc", RoomCountTimeCallback);
    }
    //告诉服务端 自己准备了
    public void SendReadyToSvr()
    {
        JSONObject pJson = new JSONObject(JSONObject.Type.OBJECT);
        pJson.AddField("action", 0);
        // Action 0 tells the server the player is ready; SendIdleToSvr sends 1 on the same route.
        SocketClient.Instance.RequestAsyn("pvp.gamepvp.pvpReadyBc", pJson);
    }
    //告诉服务端 取消准备
    public void SendIdleToSvr()
    {
        JSONObject pJson = new JSONObject(JSONObject.Type.OBJECT);
        pJson.AddField("action", 1);
        SocketClient.Instance.RequestAsyn("pvp.gamepvp.pvpReadyBc", pJson);
    }
    //倒计时个人准备好
    private void SendSceneReadyToSvr()
    {
        JSONObject pJson = new JSONObject(JSONObject.Type.OBJECT);
        // Sent with an empty payload at the end of kaichang, after the three-second opening shot.
        SocketClient.Instance.RequestAsyn("pvp.gamepvp.pvpLoadEnd",pJson);
    }
    //准备回调protocol:5110
    private void ReadyCallback(int cmd, JSONNode json)
    {
        //判断是否是发给自己的协议
        m_ManaRoom.RoomNoBC(json);
        //检测是否包含uid和action

        if (json.HasField("user_id") && json.HasField("action"))
        {
            // The seat is found by user id, and an id that is in no seat changes nothing. Action 0
            // makes the seat ready and any other value makes it idle.
            int fId = json.GetField("user_id").n;
            int iAction = json.GetField("action").n;
            //寻找指定状态

            for (int i = 0; i < m_HeadStates.Length; i++)
            {
                if (m_HeadStates[i].m_iFriendsId == fId)
                {
                    if (iAction == 0)
                    {
                        m_HeadStates[i].SetReady();
                    }
                    else
                    {
                        m_HeadStates[i].SetIdle();
                    }
                    break;
                }
            }
            
        }

        //判断快速加入的时候是否全部准备
        JudgePriStart();
    }
    /// <summary>判断房主是否可以开始游戏 快速加入房间</summary>
    public void JudgePriStart()
    {
        //判断是否是快速加入房主
        if (m_iJoinRoomType != 1) return;
        //判断剧情关卡里面自己是否准备
        bool bMinePreStart = true;
        // Type 1 only. Start is allowed when every occupied seat other than the own one is Ready,
        // more than one seat is occupied and IsAction is false. Example: own seat plus one Ready
        // friend gives Num 2 and enables the button; alone, Num is 1 and the button stays
        // disabled.
        int Num = 0;
        //判断是否人全部准备
        for (int i = 0; i < m_HeadStates.Length; i++)
        {
            if (m_HeadStates[i].m_bMine == false && m_HeadStates[i].m_iFriendsId != 0 && m_HeadStates[i].m_iState != GAMESTATE.Ready)
            {
                bMinePreStart = false;
                break;
            }
            // Num may stop short after the break above, but by then the result is already false.
            if (m_HeadStates[i].m_iFriendsId != 0) Num++;
        }
        if (Num == 1 || IsAction == true)
        {
            bMinePreStart = false;
        }

        Debug.Log("判断是否开游戏"+bMinePreStart);
        if (bMinePreStart == true)
        {
            GetComponent<UIButton>().normalSprite = "Duiz_butt_07";
            GetComponent<UIButton>().enabled = true;
            m_tipstart.enabled = true;
        }
        else
        {
            GetComponent<UIButton>().normalSprite = "Duiz_butt_07";
            GetComponent<UIButton>().enabled = false;
            m_tipstart.enabled = false;
        }
    }
    //房间倒数开始回调 protocol:5111
    private void RoomCountTimeCallback(int cmd, JSONNode json)
    {
        //判断是否是发给自己的协议
        m_ManaRoom.RoomNoBC(json);
        //检测是否包含自定义字段作为分支处理
        if (json.HasField("action"))
        {
            int action = json.GetField("action").n;
            //房主触发开始倒数
            if (action == 1)
            {
                // Action 1 stops AI requests on the room, disables the ready and quit buttons
                // through DisablePress, covers the Close button and runs RoomTimeCounting from 3.
                m_ManaRoom.GetComponent<ManageRoom>().StopRequestAI();
                m_ManaRoom.IsBreakRobot = true;
                DisablePress();
                m_iRoomTime = 3;
                m_RoomTimeObj.SetActive(true);
                m_ManaRoom.transform.FindChild("WaitingUI").FindChild("UnClose").gameObject.SetActive(true);
                m_ManaRoom.transform.FindChild("WaitingUI").FindChild("Close").GetComponent<UIButton>().enabled = false;
                StartCoroutine("RoomTimeCounting");
                
            }
            //取消此次"开始倒数"(地址错误 找不到服务器等异常情况)
            else if (action == 0)
            {
                Debug.Log("取消房间倒计时");
                StopCoroutine("RoomTimeCounting");
                m_RoomTimeObj.SetActive(false);
                // With m_bReady true, a running ZbTimeCounting ends quietly once the timer drops
                // below 1 instead of kicking the player.
                m_bReady = true;//从新CD
            }
            else if(action==2)
            {
                //发送原始数据包，添加新的地图数据。
                IsAction = false;
                // Cleared before parsing, so the queues handed to ScenePath hold only this
                // broadcast's pairs.
                Scenequeue.Clear();
                Itemqueue.Clear();
                string JSON_MapData = json.GetField("mapData").str;//地图数据。
                int FileId = json.GetField("FileId").n;
                // Passed by ref, so HandleMapData uses up the local string as it parses.
                HandleMapData(ref JSON_MapData);
               ScenePath.Instance.SetWarList(FileId,Scenequeue,Itemqueue);
                InitFight();
                //判断PVP是否是VIP场景
                if (json.HasField("itemId"))//只有VIP的时候才会包含
                {
                        // IsVip keeps this itemId until the next action 2; action 4 reads it to
                        // choose between the item box and setting kaichang to false.
                        IsVip=json.GetField("itemId").n;
                }
                else{
                    IsVip=0;
                }
                // Stops the kick countdown now that the fight is being set up.
                StopCountZB(); 
                SoundManager.instance.changeBGM("Audio/Music_Scene_PVP");
                    
                
            }
            else if(action == 3)
            {
                UIMgr.Instance.ChangeUI(UIMgr.UIType.FuHuoDaoJiShi);
                SoundManager.instance.PlayingSound("VoiceCountDown");
            }
            else if (action == 4)
            {
                Debug.Log("开始游戏 Action==4");
                //游戏开始
                FightGameController.Instance.FightGameStart(m_iPlayerNum);
                 ScenePath.Instance.startIsReady=true;
                //判断PVP是否是VIP场景
                if (IsVip != 0)
                {
                    Debug.Log("开始进入VIP 获取");
                    UIMgr.Instance.FightItemGetBox();
                }
                else
                {
                    FightItemSet.Instance.kaichang=false;
                }
                    m_tipstart.enabled = false;
                m_bReady = true;
                StopCountZB();
                
            }
        }
    }
    /// <summary>处理场景数据</summary>
    void HandleMapData(ref string temp) {
        int index = 0;
        // Each pass cuts off the text before the next comma, parses it and keeps the rest, so only
        // comma-terminated pieces are handled. Example: "3_7,5_0," enqueues scenes 3 then 5 and
        // items 7 then 0, and leaves temp empty.
        while(temp!=string.Empty && (index = temp.IndexOf(',', index)) != -1) {
            string strItem = temp.Substring(0, index);
            HandleSubMapData(ref strItem);
            temp = temp.Substring(index + 1);
            index = 0;
        }
    }
    /// <summary>处理场景数据</summary>
    void HandleSubMapData(ref string temp) {
        int index = 0;
        // A piece without '_' is skipped; otherwise both sides go through int.Parse, which throws
        // on non-numeric text. For example, "3_7" enqueues 3 and 7.
        if((index=temp.IndexOf('_', index)) != -1) {
            string cartoon = temp.Substring(0, index);
            Scenequeue.Enqueue(int.Parse(cartoon));
            temp = temp.Substring(index + 1);
            Itemqueue.Enqueue(int.Parse(temp));
        }
    }
    /// <summary>开始倒数开启战斗</summary>
    IEnumerator RoomTimeCounting()
    {
        string strTemp=string.Empty;
        while (true)
        {
            //秒数表
            if (m_iRoomTime == 3)
            {
                strTemp = "Wuj_text_03";
                m_RoomTimeObj.SetActive(true);
            }
            else if (m_iRoomTime == 2)
            {
                strTemp = "Wuj_text_02";
            }
            else if (m_iRoomTime == 1)
            {
                strTemp = "Wuj_text_01";
            }
            else if (m_iRoomTime == 0)
            {
                m_RoomTimeObj.SetActive(false);
                break;//退出倒计时倒数
            }
            m_iRoomTime--;
            m_RoomTimeObj.GetComponent<UISprite>().spriteName = strTemp;
            yield return new WaitForSeconds(1f);
        }
        //倒数完成 加载战斗场景 等协议加载
    }
    /// <summary>开始战斗 进入战斗场景</summary>
    public void InitFight()
    {
        //设置等待展厅转移
        WaitingRoom.transform.position = new Vector3(10000, 0, 0);
        WaitingRoom.transform.Find("DZ/Camera_WaitingRoom").gameObject.SetActive(false);
        //设置角色状态
        AdminTools.Instance.SetGameStatus(APPSTATUS.FIGHTGAMING);
        //更改 头像状态块状态
        HeadStateToGaming();
        //初始化FightGameController
        FightGameController.Instance.FightGameInit(m_iPlayerNum,m_iSerial);
        //服务器数据加载完毕 通知服务器
        StartCoroutine(kaichang());
    }
    //开场镜头
    IEnumerator kaichang()
    {

        //看到的 左边的玩家
        if (MainPlayerController.Instance.transform.localPosition.x == 0)
        {
            // The camera is shifted according to the player's local x. Only exactly 0, 3 or -3
            // match, and any other x adds no offset before following starts.
            CameraPosition.Instance.mMainCamera.transform.position += new Vector3(0, 0, 35f);
        }
        if (MainPlayerController.Instance.transform.localPosition.x == 3)
        {
            CameraPosition.Instance.mMainCamera.transform.position += new Vector3(3, 0, 35f);
        }
        if(MainPlayerController.Instance.transform.localPosition.x ==-3)
        {
            CameraPosition.Instance.mMainCamera.transform.position += new Vector3(-3, 0, 35f);
        }
        CameraPosition.Instance.StopCameraFollow();
        CameraPosition.Instance.StartCamFollow(5);

        // The camera is turned 180 degrees about y, and isPVPReverse180 stays true for the 3
        // second intro. The flag is cleared after the Return animation, and then pvpLoadEnd is
        // sent.
        CameraPosition.Instance.mMainCamera.transform.rotation = Quaternion.Euler(new Vector3(10,-180,0));

        CameraPosition.Instance.isPVPReverse180=true;

        AnimationMgr mPlayerHavior = MainPlayerController.Instance.PlayerObject.GetComponent<AnimationMgr>();
        mPlayerHavior.Ready();

        yield return new WaitForSeconds(3);
        mPlayerHavior.Return();
        CameraPosition.Instance.isPVPReverse180=false;
        SendSceneReadyToSvr();
    }
   //调整准备按钮状态
    private void HeadStateToGaming()
    {
        // The own seat goes idle and occupied seats of other players go to Gaming; empty seats are
        // left as they are.
        for (int i = 0; i < m_HeadStates.Length; i++)
        {
            if (m_HeadStates[i].m_bMine == true)
            {
                m_HeadStates[i].SetIdle();
            }
            else
            {
                if (m_HeadStates[i].m_bUsed == true)
                {
                    m_HeadStates[i].SetGaming();
                }
            }
        }
        //调整退出按钮
        m_QuitBtn.GetComponent<UIButton>().normalSprite = "Gongy_butt_19";
        m_QuitBtn.GetComponent<UIButton>().enabled = true;
        //关闭管理器 减少资源消耗 
        FightGameController.Instance.StopManageMove();
    }

    public void RevertReadyBtn()
    {
        // Resets the button first, then clears m_bReady, which ResetPress itself leaves untouched.
        ResetPress();
        m_bReady = false;
    }

    /// <summary>倒计时30s 开始游戏</summary>
    IEnumerator ZbTimeCounting()
    {
        float fTimeInternal = 0f;
        while (true)
        {
            // fTimeInternal is 1 / 2 = 0.5, so each half-second pass removes 0.5; counting from 30
            // takes 60 passes, about 30 seconds. The label shows the ceiling, e.g. 29.5 shows as
            // 30.
            fTimeInternal=(float)System.Convert.ToDouble(1) / 2.0f;
            m_fZbTime = m_fZbTime - fTimeInternal;
            NumObj.GetComponent<UILabel>().text = Mathf.Ceil(m_fZbTime).ToString();
            if (m_bReady == true)
            {
                // Once ready, the countdown just ends below 1. If not ready, dropping below 0 sets
                // IsSystemOutRoom, leaves the room and shows a notice.
                if (m_fZbTime < 1)
                {
                    NumObj.SetActive(false);
                    break;
                }
            }
            else
            {
                if (m_fZbTime < 0)
                {
                    UIMgr.Instance.IsSystemOutRoom = true;
                    m_ManaRoom.QuitRoom();

                    NoticeWindowsController.Instance.ShowTips("你因为未准备而被踢出房间！");
                    break;
                }
            }
            yield return new WaitForSeconds(fTimeInternal);//0.5s为一次间隔取反 变成倒数时间
        }
    }
    /// <summary>关闭ZB继续房间玩家方法</summary>
    public void StopCountZB()
    {
       StopCoroutine("ZbTimeCounting");
    }
    /// <summary>重置头像</summary>
    public void ResetHeadStateAll()
    {
        // Walks exactly four seats, so m_HeadStates needs at least four entries; only used seats
        // are set idle.
        for (int i = 0; i < 4; i++)
        {
            Debug.Log("i" + i + "usede" + m_HeadStates[i].m_bUsed);
            if (m_HeadStates[i].m_bUsed)
                m_HeadStates[i].SetIdle();
        }
    }
    //调整时间
    public void StartCountZB()
    {
        // Restarts the countdown only when not ready and the timer is still at its full 30, that
        // is, not yet counted down.
        if (m_bReady == false && m_fZbTime == 30) { NumObj.SetActive(true); StopCoroutine("ZbTimeCounting"); StartCoroutine("ZbTimeCounting"); }
    }
}
