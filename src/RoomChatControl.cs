/*
 * Runs the room chat panel as a singleton set in Awake, and the small button scripts reach it
 * through Instance. OnEnable registers handlers for the room, private and buyHorn server messages,
 * and OnDisable removes them. Room and private text goes out through SocketClient only while the
 * cooldown tracked in Update is idle. Incoming lines are checked against the blacklist, colored
 * and appended to m_ChatTextList. A room message carrying a fixed marker string is intercepted
 * instead and plays a gift sequence between two players: a system line, animations on both models
 * and a flying effect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RoomChatControl  : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake; a later Awake on another instance overwrites it.
    /// </summary>
    public static RoomChatControl Instance;

    public GameObject m_BiaoQingKu;
    public GameObject m_gFace;

    public string m_BiaoQingName;
    public UIInput m_Input;
    /// <summary>
    /// Chooses the branch in SendData; the button scripts set it just before calling SendData, and
    /// within this class only ChangeToLaBaInput sets it.
    /// </summary>
    public ChatType m_type;
    public UILabel m_InPutTextLable;
    /// <summary>
    /// Popup opened by GetUserInfo for a clicked user who is not a friend; m_ChaKanFriends is
    /// opened for friends.
    /// </summary>
    public GameObject m_ChaKanObj;

    public GameObject m_ChaKanFriends;

    public UIChatList m_ChatTextList;
    //喇叭显示
    public UILabel m_LaBaLabel;

    public UIScrollMessageView m_ShortLaBa;

    /// <summary>
    /// Target of private chat and of the blacklist button, filled by GetUserInfo from the clicked
    /// chat line; id 0 makes SendChatPrivateData return early.
    /// </summary>
    public string m_UserName = string.Empty;
    public int m_User_id = 0;
    public string m_Data = string.Empty;

    public GameObject m_Tips;
    public UILabel m_TipsLable;

    public GameObject m_TipsGoShop;

    public string text;

    /// <summary>
    /// Screen position of the latest mouse-down, written in OnGUI and passed to GetUserInfo by
    /// RoomFindPlayer.
    /// </summary>
    public Vector2 PressMousePosition;

    /// <summary>
    /// Text of the last accepted room or private send, restored into the input by SendLastChat.
    /// </summary>
    public string m_LastWords;

    /// <summary>
    /// Local user's id and name, copied in Start; ReceivePrivate and GetUserInfo compare sender ids
    /// against this id.
    /// </summary>
    public int m_iUserId;
    public string m_iUserName;

    //发送消息限制逻辑
    private bool m_IsStartTime = false;
    /// <summary>
    /// Seconds since the cooldown began; Update advances it while m_IsClicked is set, and the send
    /// methods check only m_IsStartTime.
    /// </summary>
    private float m_StartTime = 0f;
    /// <summary>
    /// Set by StartRecordTime; Update raises m_IsStartTime on the next frame, so the send that
    /// started the timer is not blocked by it.
    /// </summary>
    private bool m_IsClicked = false;

    private bool m_IsTipsUp = false;
    /// <summary>
    /// Counts up while m_IsTipsUp is set. ShowTips does not reset it, so a tip shown while another
    /// is open closes when the first one's second runs out.
    /// </summary>
    public float m_TipsUpTime;

    /// <summary>
    /// ChangeToNormalInput and ChangeToLaBaInput show one of these rows and hide the other.
    /// </summary>
    public GameObject m_LaBaChatInput;
    public GameObject m_NormalChatInput;

    public GameObject m_Tipslaba;

    void OnEnable()
    {
        // Handlers are added here and removed in OnDisable, so a disabled panel gets no chat
        // callbacks; the list is cleared both times.
        MyNet.GameMsgHandler.Instance.AddCustomHandler("pvp.chat.room", this.ReceiveRoom);
        MyNet.GameMsgHandler.Instance.AddCustomHandler("pvp.chat.private", this.ReceivePrivate);
        MyNet.GameMsgHandler.Instance.AddCustomHandler("pvp.chat.buyHorn", this.LabashopCallback);
        m_ChatTextList.Clear();
    }

    void OnDisable()
    {
        MyNet.GameMsgHandler.Instance.RemoveCustomHandler("pvp.chat.buyHorn", this.LabashopCallback);
        MyNet.GameMsgHandler.Instance.RemoveCustomHandler("pvp.chat.room", this.ReceiveRoom);
        MyNet.GameMsgHandler.Instance.RemoveCustomHandler("pvp.chat.private", this.ReceivePrivate);
        m_ChatTextList.Clear();
    }

    public void RequestLaba()
    {
        // Sends the request with no payload; the reply reaches LabashopCallback through the
        // handler registered in OnEnable.
        MyNet.SocketClient.Instance.RequestAsyn("pvp.chat.buyHorn", (JSONObject)null);
    }

    /// <summary>
    /// Branches on the reply's result code. 0 shows a success tip, asks ChatManage to resend the
    /// LaBa count and shows the new diamond total if one is present. 1 and 2 show failure tips. A
    /// reply with no result field, or with any other code, does nothing.
    /// </summary>
    void LabashopCallback(int cmd, SimpleJSON.JSONNode j)
    {
        if (j.HasField("result"))
        {
            if (j.GetField("result").n == 0)
            {
                NoticeWindowsController.Instance.ShowTips("购买成功");
                ChatManage.Instance.SendChatLaBaNumData();

                if (j.HasField("diamond"))
                {
                    int nMoney = j.GetField("diamond").n;
                    MoneyControl.Instance.SetZhuanShiShow(nMoney);
                }
            }
            if (j.GetField("result").n == 1)
            {
                NoticeWindowsController.Instance.ShowTips("购买失败 钻石不足！");
            }
            if (j.GetField("result").n == 2)
            {
                NoticeWindowsController.Instance.ShowTips("购买异常！");
            }
        }
    }
    /// <summary>
    /// Shows the text on m_Tipslaba for two seconds and then hides it; it runs only when started
    /// with StartCoroutine.
    /// </summary>
    IEnumerator showlabaTips(string texts)
    {
        m_Tipslaba.GetComponent<UILabel>().text = texts;
        m_Tipslaba.gameObject.SetActive(true);
        yield return new WaitForSeconds(2);
        m_Tipslaba.gameObject.SetActive(false);
    }
    void Awake()
    {

        Instance = this;
    }

    void Start()
    {
        InitChatShortDaTing();
        m_Input.label.maxLineCount = 1;
        m_iUserId = MainPlayerController.Instance.m_iUserId;

        // The name is copied only when it is non-empty; otherwise m_iUserName keeps its inspector
        // value.
        if(MainPlayerController.Instance.m_strUserName != string.Empty)
        {
            m_iUserName = MainPlayerController.Instance.m_strUserName ;
        }
        ShowLaBaNum(ChatManage.Instance.GetLaBaNum());

        ChangeToNormalInput();
    }

    void OnGUI()
    {
        //obtain mouse position
        if (Event.current.type == EventType.MouseDown)
        {
            // Kept for RoomFindPlayer, which hands it to GetUserInfo to find the clicked chat
            // line.
            PressMousePosition = Event.current.mousePosition;
        }
    }

    //  房间加入离开系统提示
    public void ExitRoomInfo(string content)
    {
        // System lines get an empty name and id 0, and SendChatPrivateData refuses target id 0.
        string userName = string.Empty;
        int id = 0;
        m_ChatTextList.Add(userName, id, QColor.White + content);
    }
    //房间发言 系统发言
    public void SendData()
    {
        // Any non-empty input starts the cooldown before dispatch, including the LaBa branch,
        // which does not check the cooldown itself. If a send is refused, m_IsClicked is already
        // set, so the timer is not restarted. Example: with m_LimiteTimeSiLiao 5, a second send
        // 2.3 s later is refused with a 3 second tip.
        if (m_ChatTextList != null && !string.IsNullOrEmpty(m_Input.value))
        {
            StartRecordTime();
        }

        switch (m_type)
        {
            case ChatType.ChatWorld:
                SendRoomData();
                break;
            case ChatType.ChatPrivate:
                SendChatPrivateData();
                break;
            case ChatType.ChatLaBa:
                SendChatLaBaData();

                break;
            default:
                break;
        }
    }
    //房间
    public void SendRoomData()
    {
        if (m_ChatTextList != null )
        {
            text = m_Input.value;
            if (!string.IsNullOrEmpty(text))
            {
                // While the cooldown runs, the text is put back and the remaining seconds are
                // shown. Otherwise the input is cleared and deselected and the text is sent as
                // content. Nothing is added to the list here; lines appear only through
                // ReceiveRoom.
                if (!m_IsStartTime)
                {
                    m_LastWords = text;
                    m_Input.value = string.Empty;
                    m_Input.isSelected = false;
                    JSONObject data = new JSONObject(JSONObject.Type.OBJECT);
                    data.AddField("content", text);
                    MyNet.SocketClient.Instance.RequestAsyn("pvp.chat.room", data);
                }
                else
                {
                    m_Input.value = text;
                    ShowLimiteTimeTips();
                }
            }
        }
    }

    /// <summary>
    /// Messages missing user_id, nick_name or content are ignored. Marker messages go to
    /// ProcessLoveToLoved before the blacklist check, and other lines from blacklisted senders are
    /// dropped.
    /// </summary>
    void ReceiveRoom(int cmd, SimpleJSON.JSONNode j)
    {
        if (j.HasField("user_id")
            && j.HasField("nick_name")
            && j.HasField("content")
            )
        {
            //check if it is love content
            if(ProcessLoveToLoved(j))
            {
                return;
            }
            int userId = j.GetField("user_id").n;
            string userName = j.GetField("nick_name").str;
            string content = j.GetField("content").str;
            if (!AdminTools.Instance.IsInBlackList(userId))
            {
                m_ChatTextList.Add(userName, userId, ScoreMgr.Instance.QVip + QColor.Green + userName + ":" + QColor.White + content);

                // Uses the same brace token form that ShowBiaoQing inserts. It plays special
                // action 1 on the local model when the sender is the local user, and otherwise
                // plays Dance on that sender's model if FightGameController has one.
                if (content.Contains("{Bq_butt_1}"))
                {
                    //self throw
                    if (userId == MainPlayerController.Instance.m_iUserId)
                    {
                        if (Player.MainPlayer.runModel)
                        {

                            AnimationMgr am = Player.MainPlayer.runModel.GetComponent<AnimationMgr>();
                            if (am)
                            {
                                am.doSpecalAction( 1);
                            }

                        }
                    }
                    else//OhterPlayer throw
                    {
                        if (FightGameController.Instance.GetModelByUserId(userId))
                        {
                            OtherPlayerAnimatorController opa = FightGameController.Instance.GetModelByUserId(userId).GetComponent<OtherPlayerAnimatorController>();
                            if (opa)
                            {
                                opa.Dance();
                            }
                        }
                    }
                }
            }
        }
    }

    //私聊
    public void SendChatPrivateData()
    {
        // The target comes from GetUserInfo; 0 means nobody was picked, and the method returns
        // before the input is touched.
        int userId = m_User_id;

        if (userId == 0)
        {
            return;
        }
        string content = string.Empty;
        string userName = m_UserName;
        if (m_ChatTextList != null)
        {
            text = m_Input.value;
            content = text;

            if (!string.IsNullOrEmpty(text))
            {
                // Same cooldown handling as SendRoomData; this request also carries user_id.
                if (!m_IsStartTime)
                {
                    m_LastWords = text;
                    m_Input.value = string.Empty;
                    m_Input.isSelected = false;
                    JSONObject data = new JSONObject(JSONObject.Type.OBJECT);
                    data.AddField("user_id", userId);
                    data.AddField("content", content);
                    MyNet.SocketClient.Instance.RequestAsyn("pvp.chat.private", data);
                }
                else
                {
                    m_Input.value = text;
                    ShowLimiteTimeTips();
                }
            }
        }
    }

    /// <summary>
    /// Needs all three fields and drops blacklisted senders. A message whose user_id is the local
    /// user is shown in the outgoing form and any other in the incoming form. The normal input row
    /// is shown again afterwards.
    /// </summary>
    void ReceivePrivate(int cmd, SimpleJSON.JSONNode j)
    {
        if (j.HasField("user_id")
            && j.HasField("nick_name")
            && j.HasField("content")
            )
        {
            int userId = j.GetField("user_id").n;
            string userName = j.GetField("nick_name").str;
            string content = j.GetField("content").str;

            if (AdminTools.Instance.IsInBlackList(userId))
            {
                return;
            }
            else if (userId == m_iUserId)
            {
                m_ChatTextList.Add(userName, userId, QColor.Purple + "对" + userName + ScoreMgr.Instance.QVip + ": " + QColor.White + content);
            }
            else
            {
                m_ChatTextList.Add(userName, userId, QColor.Purple + userName + ScoreMgr.Instance.QVip + "说: " + QColor.White + content);
            }
            ChangeToNormalInput();
        }
    }
    //小喇叭
    public void SendChatLaBaData()
    {
        // ChatManage reads and sends the LaBa text, tagged as coming from the room; no cooldown
        // check happens here.
        ChatManage.Instance.SendChatLaBaData(LaBaWho.ChatRoom);
    }
    public void InPutValueNormal()
    {
        if (m_InPutTextLable)
        {
            // A single space replaces the "To name" text that ShowPalyerNameInInput writes to this
            // label.
            m_InPutTextLable.text = " ";
        }
    }

    //显示小喇叭数量
    public void ShowLaBaNum(int Num)
    {
        // A negative count displays 0 and raises a tip bubble, while 0 simply displays 0.
        if (m_LaBaLabel != null)
        {
            m_LaBaLabel.text = "" + Num;

            if (Num == 0)
            {
                m_LaBaLabel.text = "" + 0;
            }
            else if (Num < 0)
            {
                m_LaBaLabel.text = "" + 0;
                ShowTips("道具不足");
            }
        }
    }

    //提示气泡
    public void ShowTips(string text)
    {
        if (m_Tips != null && m_TipsLable != null)
        {
            m_Tips.SetActive(true);
            m_TipsLable.text = text;
            // Lets Update hide the bubble once more than one second has passed.
            m_IsTipsUp = true;
        }
    }
    public void HideTips()
    {
        if(m_Tips)
        {
            m_Tips.SetActive(false);
        }
    }

    //提示气泡 去商城
    public void ShowTipsGoShop(string text)
    {
        // Writes the text to the first UILabel under the bubble; there is no timer, so it stays
        // open until HideTipsGoShop.
        if (m_TipsGoShop != null)
        {
            m_TipsGoShop.SetActive(true);
            UILabel TipsGoShopText = m_TipsGoShop.GetComponentInChildren<UILabel>();
            if (TipsGoShopText != null)
            {
                TipsGoShopText.text = text;
            }
        }
    }
    public void HideTipsGoShop()
    {
        if(m_TipsGoShop)
        {
            m_TipsGoShop.SetActive(false);
        }
    }

    //显示 or 隐藏 表情包
    public void ShowBiaoQing(string BiaoQingName)
    {
        // Appends the name in braces, so Bq_butt_1 becomes {Bq_butt_1}, the token ReceiveRoom
        // looks for; then it refreshes the label and closes the panel.
        string inputValue = m_Input.value;
        m_Input.value = inputValue + "{" + BiaoQingName + "}";
        m_Input.UpdateLabel();
        TipHideBiaoQingKu();
    }
    /// <summary>
    /// The BiaoQingKu panel and m_gFace are swapped: one active, the other hidden.
    /// </summary>
    public void TipHideBiaoQingKu()
    {
        if (m_BiaoQingKu)
        {
            m_BiaoQingKu.SetActive(false);
        }
		if(m_gFace)
		{
			m_gFace.SetActive(true);
		}
    }
    public void TipShowBiaoQingKu()
    {
        if (m_BiaoQingKu)
        {
			m_BiaoQingKu.SetActive(true);
		}
		if(m_gFace)
		{
			m_gFace.SetActive(false);
        }
    }

    //显示 or 隐藏 查看玩家信息
    public void ShowPlayerTips()
    {
        if (m_ChaKanObj)
        {
            m_ChaKanObj.SetActive(true);
        }
    }
    public void HidePlayerTips()
    {
        if (m_ChaKanObj)
        {
            m_ChaKanObj.SetActive(false);
        }
    }

    public void ShowFriendsTips()
    {
        if (m_ChaKanFriends)
        {
            m_ChaKanFriends.SetActive(true);
        }
    }
    public void HideFriendsTips()
    {
        if (m_ChaKanFriends)
        {
            m_ChaKanFriends.SetActive(false);
        }
    }

    //初始化喇叭锚点
    public void InitChatShortDaTing()
    {
        // UILaBa.Instance must already exist when Start runs this.
        m_ShortLaBa = UILaBa.Instance.m_LaBaChatList;
    }

    //val vector2 data   select user 
    public void GetUserInfo(Vector2 PressMousePosition)
    {
        UIChatList uiChatList = m_ChatTextList.GetComponent<UIChatList>();
        if (uiChatList != null)
        {

            // Looks up the line under the position, passing a fixed extra argument. Clicking your
            // own line only requests your info from RoleMsgNet. Otherwise the friend or player
            // popup opens, and the line's id, text and name become the target for private chat and
            // the blacklist button.
            UIChatList.Paragraph item = uiChatList.getSelectedItem(PressMousePosition, 927);
            if (item != null)
            {
                //is self
                if(item.user_id == m_iUserId)
                {
                    RoleMsgNet.Instance.GetInfoList(MainPlayerController.Instance.m_iUserId, true);
                    return;
                }
                
                if (AdminTools.Instance.IsInFriendList(item.user_id))
                {
                    ShowFriendsTips();
                }
                else
                {
                    ShowPlayerTips();
                }
                m_User_id = item.user_id;
                m_Data = item.text;
                m_UserName = item.userName;
            }
        }
    }

    public void StartRecordTime()
    {
        m_IsClicked = true;
    }

    void ShowLimiteTimeTips()
    {
        // The remaining time is rounded up: with a limit of 5 and 0.9 s elapsed, 4.1 becomes 5.
        ShowTips(QColor.Red + Mathf.CeilToInt(ChatManage.Instance.m_LimiteTimeSiLiao - m_StartTime) + "秒内不可发送");
        return;
    }

    /// <summary>
    /// Runs two timers. The tip bubble hides once its counter passes one second. The send cooldown
    /// stays active until m_StartTime reaches ChatManage.m_LimiteTimeSiLiao; then it resets to 0
    /// and clears both flags.
    /// </summary>
    void Update()
    {
        if(m_IsTipsUp)
        {
            m_TipsUpTime += Time.deltaTime;
            if (m_TipsUpTime > 1)
            {
                HideTips();
                m_TipsUpTime = 0f;
                m_IsTipsUp = false;
            }
            else
            {
                m_IsTipsUp = true;
            }
        }

        if (m_IsClicked)
        {
            m_StartTime += Time.deltaTime;
            if (m_StartTime < ChatManage.Instance.m_LimiteTimeSiLiao)
            {
                m_IsStartTime = true;
                m_IsClicked = true;
            }
            else 
            {
                m_StartTime = 0.0f;
                m_IsStartTime = false;
                m_IsClicked = false;
            }
        }
    }

    /// <summary>
    /// Leaves m_type unchanged; the send buttons set the type themselves before sending.
    /// </summary>
    public void ChangeToNormalInput()
    {
        HideLaBaInput();
        if (m_NormalChatInput)
        {
            m_NormalChatInput.SetActive(true);
        }
    }

    public void HideNormalInput()
    {
        if (m_NormalChatInput)
        {
            m_NormalChatInput.SetActive(false);
        }
    }
    public void ChangeToLaBaInput()
    {
        m_type = ChatType.ChatLaBa;
        HideNormalInput();
        if (m_LaBaChatInput)
        {
            m_LaBaChatInput.SetActive(true);
        }
    }
    public void HideLaBaInput()
    {
        if (m_LaBaChatInput)
        {
            m_LaBaChatInput.SetActive(false);
        }
    }

    public void ChangeToSiLiao()
    {
        HidePlayerTips();
    }

    //显示私聊名字
    public void ShowPalyerNameInInput()
    {
        // Uses the name stored by GetUserInfo; InPutValueNormal later overwrites this text with a
        // space.
        m_InPutTextLable.text = "To " + m_UserName;
    }
    //resend last chat
    public void SendLastChat()
    {
        // m_LastWords is null until the first accepted send, so before that the button does
        // nothing.
        if(m_LastWords != null)
        {
            m_Input.value = m_LastWords;
            m_Input.UpdateLabel();
        }
    }
    /// <summary>
    /// Only content containing the fixed marker counts. The sender id goes to Loveid, and the
    /// attachment is split at its first comma: "14,rose" gives BeLovedid 14 and item "rose".
    /// Without a comma, BeLovedid keeps its previous value and the default item is used. A
    /// non-numeric id makes int.Parse throw. Returns true so ReceiveRoom skips the normal line.
    /// </summary>
    public bool ProcessLoveToLoved(SimpleJSON.JSONNode j)
    {
        string itemname = "爱心";
        string lookstr = j.GetField("content").str;
        if( lookstr.Contains("@t@h@i@s@t@f@#boy#&shi^S(B"))
        {
            Loveid = j.GetField("user_id").n;
            string att = j.GetField("attachment").str;

            int p;
            if ((p = att.IndexOf(',', 0)) != -1)
            {
                string id = att.Substring(0, p);
                BeLovedid = int.Parse(id);
                itemname = att.Substring(p +1);
            }
            // Started by name, so this string must match the coroutine's method name.
            StartCoroutine("ShowCaidai");
            ProcessLovetoLoved(Loveid, BeLovedid, itemname);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Sender and receiver ids of the current gift, overwritten by each marker message and by
    /// SendBroadCast.
    /// </summary>
    int BeLovedid = 14;
    int Loveid = 8;
    /// <summary>
    /// Flying effect instances. Destroyed ones leave null slots that ManageEffectLove refills, so
    /// the index a FlyLove coroutine holds stays valid.
    /// </summary>
    List<GameObject> LoveE = new List<GameObject>();
    /// <summary>
    /// FlyLove tuning: start offset from the effect, x offset at the target, run time in seconds,
    /// and rotation speed in degrees per second.
    /// </summary>
    public Vector3 Off = new Vector3(-0.8f, 0.5f, 0);
    public float Runtime = 3f;
    public float EndOff = 0.5f;
    public float Speed = 100f;

    /// <summary>
    /// Spins the effect around a pivot for Runtime seconds and then destroys it. The target is the
    /// receiver's model, or the local player's if none is found, raised by 2.5 and shifted by
    /// EndOff. The spin direction flips when the effect's grandparent lies left of the target.
    /// </summary>
    IEnumerator FlyLove(int user_id, int user_ided, int index)
    {
        float time = Runtime;
        Vector3 point = LoveE[index].transform.position;
        Vector3 pointstart = LoveE[index].transform.position + Off;
        Vector3 pointend;
        if(FightGameController.Instance.GetModelByUserId(user_ided) == null)
        {
            pointend = Player.MainPlayer.runModel.transform.position + new Vector3(EndOff, 2.5f, 0);
        }
        else
        {
            pointend = FightGameController.Instance.GetModelByUserId(user_ided).transform.position + new Vector3(EndOff, 2.5f, 0);
        }
        int ward = 1;
        if(LoveE[index].transform.parent.parent.position.x < pointend.x)
        {
            ward = -1;
        }
        while(time>0 && LoveE[index]!= null)
        {
            // Lerp clamps its factor to 1, so with Speed 100 any frame longer than 0.01 s puts the
            // pivot exactly on the target point.
            point = Vector3.Lerp(pointstart, pointend, Speed * Time.deltaTime);
            LoveE[index].transform.RotateAround(point, ward*new Vector3(0, 0, 1), Speed * Time.deltaTime);
            time -= Time.deltaTime;
            yield return null;
        }
        GameObject.Destroy(LoveE[index]);
    }
    public void ManageActionLoved(int user_id)
    {
        // The receiver's animation is delayed three seconds through DelayAction.
        StartCoroutine(DelayAction(user_id));
    }
    /// <summary>
    /// Plays the sending animation: SetIdle then DoLove on the local model, or DoLove on another
    /// player's model if one is found.
    /// </summary>
    public void ManageActionLove(int user_id)
    {
        if (user_id == MainPlayerController.Instance.m_iUserId)
        {
            if (Player.MainPlayer.runModel)
            {

                AnimationMgr playerAct = Player.MainPlayer.runModel.GetComponent<AnimationMgr>();
                if (playerAct)
                {
                    playerAct.SetIdle();
                    playerAct.DoLove(true);
                }

            }
        }
        else
        {
            if (FightGameController.Instance.GetModelByUserId(user_id))
            {
                OtherPlayerAnimatorController playerAct = FightGameController.Instance.GetModelByUserId(user_id).GetComponent<OtherPlayerAnimatorController>();
                if (playerAct)
                {
                    playerAct.DoLove(true);
                }
            }
        }
    }
    /// <summary>
    /// Reuses the first null slot in LoveE or appends a new one, plays the sound and parents the
    /// effect to the sender's model (the local player's if none is found). The effect is placed at
    /// local (0,2,0), and FlyLove starts with that slot index.
    /// </summary>
    public void ManageEffectLove(int user_id, int user_ided)
    {
        int i = 0;
        if (LoveE.Count > 0)
        {
            for (; i < LoveE.Count; i++)
            {
                if (LoveE[i] == null)
                {
                    LoveE[i] = GameObject.Instantiate(Resources.Load("Prefabs/Effect/Room/Effect_aixin")) as GameObject;
                    SoundManager.instance.PlayingSound("Sound_Get_Love");
                    break;
                }
            }
            if (i == LoveE.Count)
            {
                LoveE.Add(GameObject.Instantiate(Resources.Load("Prefabs/Effect/Room/Effect_aixin")) as GameObject);
                SoundManager.instance.PlayingSound("Sound_Get_Love");
                i = LoveE.Count - 1;
            }

        }
        else
        {
            LoveE.Add(GameObject.Instantiate(Resources.Load("Prefabs/Effect/Room/Effect_aixin")) as GameObject);
            SoundManager.instance.PlayingSound("Sound_Get_Love");
            i = LoveE.Count - 1;
        }

        if (FightGameController.Instance.GetModelByUserId(user_id) == null)
        {
            LoveE[i].transform.parent = Player.MainPlayer.runModel.transform;
        }
        else if (FightGameController.Instance.GetModelByUserId(user_id) != null)
        {
            LoveE[i].transform.parent = FightGameController.Instance.GetModelByUserId(user_id).transform;
        }
        else
        {
            return;
        }

        LoveE[i].transform.localScale = new Vector3(1f, 1f, 1f);
        LoveE[i].transform.localPosition = new Vector3(0f, 2f, 0f);
        StartCoroutine(FlyLove(user_id, user_ided, i));
    }
    public void ManageEffectLoved(int user_id)
    {
        // Places the receiving effect at local (-0.3,1,0) under the receiver's model, or the local
        // player's if none is found; nothing here removes it.
        GameObject a;
        a = GameObject.Instantiate(Resources.Load("Prefabs/Effect/Room/Effect_aixinshouji")) as GameObject;
        if (FightGameController.Instance.GetModelByUserId(user_id) == null)
        {
            a.transform.parent = Player.MainPlayer.runModel.transform;
        }
        else if (FightGameController.Instance.GetModelByUserId(user_id) != null)
        {
            a.transform.parent = FightGameController.Instance.GetModelByUserId(user_id).transform;
        }
        else
        {
            return;
        }
        
        a.transform.localScale = new Vector3(1f, 1f, 1f);
        a.transform.localPosition = new Vector3(-0.3f, 1f, 0);
    }

    //effect time 3s
    IEnumerator DelayAction(int user_id)
    {
        yield return new WaitForSeconds(3);

        // Same dispatch as ManageActionLove, but it plays DoLoved.
        if (user_id == MainPlayerController.Instance.m_iUserId)
        {
            if (Player.MainPlayer.runModel)
            {

                AnimationMgr playerAct = Player.MainPlayer.runModel.GetComponent<AnimationMgr>();
                if (playerAct)
                {
                    playerAct.SetIdle();
                    playerAct.DoLoved(true);
                }

            }
        }
        else
        {
            if (FightGameController.Instance.GetModelByUserId(user_id))
            {
                OtherPlayerAnimatorController playerAct = FightGameController.Instance.GetModelByUserId(user_id).GetComponent<OtherPlayerAnimatorController>();
                if (playerAct)
                {
                    playerAct.DoLoved(true);
                }
            }
        }
    }
    /// <summary>
    /// Looks both names up in m_PlayerList, and a null entry ends the method with nothing shown. An
    /// unknown sender falls back to the local user's name, while an unknown receiver also ends the
    /// method. Otherwise it posts a yellow system line and starts both animations and both effects.
    /// </summary>
    public void ProcessLovetoLoved(int Loveide, int BeLovedide,string itemname)
    {
        string Lovee = string.Empty;
        string BeLovedd = string.Empty;
        for(int i= 0; i<FightGameController.Instance.m_PlayerList.Count; i++)
        {
            if(FightGameController.Instance.m_PlayerList[i] == null)
            {
                return;
            }
            if (FightGameController.Instance.m_PlayerList[i].PlayerId == Loveide)
            {
                Lovee = FightGameController.Instance.m_PlayerList[i].PlayerName;
            }
            if (FightGameController.Instance.m_PlayerList[i].PlayerId == BeLovedide)
            {
                BeLovedd = FightGameController.Instance.m_PlayerList[i].PlayerName;
            }
        }
        if (Lovee == string.Empty)
        {
            Lovee = MainPlayerController.Instance.m_strUserName;
        }
        if(BeLovedd == string.Empty)
        {
            return;
        }
        m_ChatTextList.Add(string.Empty , 0, QColor.Yellow + "系统提示:" + QColor.Blue + Lovee + QColor.White + "送" + QColor.Red + itemname + QColor.White + "给" + QColor.Blue + BeLovedd);
        ManageActionLove(Loveide);
        ManageActionLoved(BeLovedide);
        ManageEffectLoved(BeLovedide);
        ManageEffectLove(Loveid, BeLovedide);
    }

    /// <summary>
    /// Sends the marker as room content, with "id,itemname" as the attachment that
    /// ProcessLoveToLoved splits, so (14, rose) sends "14,rose". The gift itself plays only when a
    /// marker message reaches ReceiveRoom.
    /// </summary>
    public void SendBroadCast(int BeLovedidd,string itemname)
    {
        BeLovedid = BeLovedidd;
        string att = BeLovedidd.ToString() + "," + itemname;

        JSONObject data = new JSONObject(JSONObject.Type.OBJECT);
        data.AddField("content", "@t@h@i@s@t@f@#boy#&shi^S(B");
        data.AddField("attachment", att);
        MyNet.SocketClient.Instance.RequestAsyn("pvp.chat.room", data);
    }

    /// <summary>
    /// Finds the effect by a path under m_BiaoQingKu's grandparent and shows it for five seconds;
    /// if the path no longer matches, Find returns null.
    /// </summary>
    IEnumerator ShowCaidai()
    {
        m_BiaoQingKu.transform.parent.parent.Find("DZ/room/Effect_caidai_final").gameObject.SetActive(true);
        yield return new WaitForSeconds(5);
        m_BiaoQingKu.transform.parent.parent.Find("DZ/room/Effect_caidai_final").gameObject.SetActive(false);
    }
}
