/*
 * Runs the newcomer role pick and naming steps. StartAction loads two role models into capsule
 * objects and starts a coroutine that raycasts clicks to open one capsule and write the chosen
 * role into several shared static holders. The confirm button (StartButton) locks that choice and
 * runs RoleDelayJumpOut, which moves the model out and steps through helper tip boxes, then wires
 * the begin-game button. A tip advances after about one second or when CheckingOnclick sees a key
 * press. Name requests go to the server through GameMsgHandler handlers that are registered just
 * before each request and removed on the first reply; GetNickName and RandomDice share the
 * nickname and isstart fields to decide which one fills the input box.
 */
using UnityEngine;
using MyNet;
using System.Collections;
using SimpleJSON;

/// <summary>
///主模式UI控制器，负责管理主页面子界面的关闭、显示
/// </summary>
public class NewComerDatingRootNode : MonoBehaviour
{
    //大厅UI界面
    public enum Scene
    {
        /// <summary>
        /// Lists the five sub-screens in the same order that Awake passes their transforms to
        /// ChildController.AddScene.
        /// </summary>
        action, selectRole, start, setname, back
    };
    /// <summary>
    /// Assigned in Awake, so Instance returns null until Awake has run; a later instance's Awake
    /// replaces it.
    /// </summary>
    private static NewComerDatingRootNode sInstance;
    /// <summary>
    /// Holds the five child transforms registered in Awake; StartAtOnceIE hides entry 1 through it.
    /// </summary>
    public UIChildController ChildController = new UIChildController();
    //模型显示
    public Transform mDaTingRolepos;
    //子界面
    private Transform mTransitionAction;
    private Transform mSelectRole;
    private Transform mStart;
    public Transform mSetName;
    public Transform mBack;

    /// <summary>
    /// Stays -1 until a capsule is hit, then becomes 1 for Cap1 (model built from role_id 1) or 2
    /// for Cap2 (role_id 2).
    /// </summary>
    public int mCurRole = -1;
    /// <summary>
    /// Despite the name, these two fields hold the loaded role models; the raycast loop looks up
    /// their head objects and StartAtOnceIE destroys them.
    /// </summary>
    private GameObject mChooseButt_G;
    private GameObject mChooseButt_B;
    private GameObject mSelectRoleEnter;
    private GameObject mRandomName;
    private GameObject mSetNameButt;
    private GameObject mFeifaLabel;

    /// <summary>
    /// Set by CheckingOnclick on any key press; each tip wait loop in RoleDelayJumpOut clears it
    /// when it reads it, so one press skips only one tip.
    /// </summary>
    public bool isTurnEnd;
    private GameObject Capsaule;
    private GameObject Cap1;
    private GameObject Cap2;
    private TouchStatus mTouchState;
    /// <summary>
    /// Becomes true on the first capsule opening; a later opening of the other capsule then plays
    /// "Close" on the first one, and RoleDelayJumpOut moves a model only while this is true.
    /// </summary>
    public bool isopen;
    /// <summary>
    /// Set once by StartButton; it ends the OpenCapsuale loop and makes later confirm presses
    /// return early.
    /// </summary>
    private bool iSChoosed;
    private bool isIniName;
    private bool isGetName;
    private string nickname;
    /// <summary>
    /// True while RandomDice is animating; GetNickName then stores the name without writing it,
    /// leaving the dice coroutine to show it.
    /// </summary>
    private bool isstart;

    private void Awake()
    {
        mDaTingRolepos = transform.FindChild("RolePos");
        mTransitionAction = transform.FindChild("Action");
        mSelectRole = transform.FindChild("SelectRole");
        mStart = transform.FindChild("Start");
        mSetName = transform.FindChild("SetName");
        mBack = transform.FindChild("back");

        // These lookups dereference mSetName, so a SetName child with Sprite, butt and FeiFaLabel
        // children must exist when Awake runs.
        mRandomName = mSetName.FindChild("Sprite").gameObject;
        mSetNameButt = mSetName.FindChild("butt").gameObject;
        mFeifaLabel = mSetName.FindChild("FeiFaLabel").gameObject;

        ChildController.AddScene(mTransitionAction,
            mSelectRole, mStart, mSetName, mBack);
        // The SetName buttons are wired here, while the confirm button under Help_Start is wired
        // later in StartActiomIE.
        UIEventListener.Get(mRandomName).onClick = GetRandomNickName;
        UIEventListener.Get(mSetNameButt).onClick = SetRoleName;
        sInstance = this;
    }

    /// <summary>
    /// 开始新手引导，开始动作播出
    /// </summary>
    public void StartAction()
    {
        // If either music or sound effects is off, both are switched on and music resumes at
        // volume 1.
        if ((GameMessageMgr.Instance.mIsPlayMusic == false) || (GameMessageMgr.Instance.mIsPlaySoundEffect == false))
        {
            GameMessageMgr.Instance.mIsPlayMusic = true;
            GameMessageMgr.Instance.mIsPlaySoundEffect = true;
            SoundManager.instance.resumeMusic();
            SoundManager.instance.SetMusicVolum(1);
        }
        // The models must be loaded first, because OpenCapsuale compares hits against Cap1 and
        // Cap2 and uses the model fields this call fills.
        LoadComerModel();
        NewComerUI.Instance.ShowComerUI(NewComerUI.comerUI.OpenEye);
        NewComerUI.Instance.ShowComerUI(NewComerUI.comerUI.TipBox_1);
        // Started by string name, which is the form that StopCoroutine(string) can stop.
        StartCoroutine("StartActiomIE");
    }
    /// <summary>
    /// UI动画播放，开启角色选择界面
    /// </summary>
    /// <returns></returns>
    private IEnumerator StartActiomIE()
    {
        // After 0.3 s it hides the first overlay and tip, binds ConfirmBtn to StartButton, and
        // only then starts the capsule loop.
        yield return new WaitForSeconds(0.3f);
        NewComerUI.Instance.HideComerUI(NewComerUI.comerUI.Plane);
        NewComerUI.Instance.HideComerUI(NewComerUI.comerUI.TipBox_1);
        mSelectRoleEnter = NewComerUI.Instance.Help_Start.FindChild("ConfirmBtn").gameObject;
        UIEventListener.Get(mSelectRoleEnter).onClick = StartButton;
        StartCoroutine(OpenCapsuale());
        yield return null;
    }
    /// <summary>
    /// 加载场景模型
    /// </summary>
    private void LoadComerModel()
    {
        Cap1 = NewComerUI.Instance.Help_Start.FindChild("Start1").gameObject;
        Cap2 = NewComerUI.Instance.Help_Start.FindChild("Start2").gameObject;
        RoleMsg a = new RoleMsg();
        RoleMsg b = new RoleMsg();
        a.role_id = 1;
        a.leg_id = 41001;
        a.head_id = 41002;
        a.body_id = 41003;
        b.role_id = 2;
        b.leg_id = 42001;
        b.head_id = 42002;
        b.body_id = 42003;
        // Model_B comes from role 1 and goes into Cap1, and Model_G comes from role 2 and goes
        // into Cap2, matching the mCurRole values that OpenCapsuale assigns.
        GameObject Model_B = ModelData.LoadModelByID(a);
        GameObject Model_G = ModelData.LoadModelByID(b);
        Cap1.AddChild(Model_B);
        Cap2.AddChild(Model_G);
        // Each model gets an AnimationMgr and an animator controller loaded from Resources, then
        // Sleep, so it stays asleep until its capsule opens and WakeUp2 is called.
        RuntimeAnimatorController controllerB = Resources.Load<RuntimeAnimatorController>("Role/B_T01/B_NakedAnimator") as RuntimeAnimatorController;
        Model_B.transform.gameObject.AddComponent<AnimationMgr>();
        Model_B.transform.GetComponent<Animator>().runtimeAnimatorController = controllerB;
        Model_B.transform.GetComponent<AnimationMgr>().Sleep();
        mChooseButt_B = Model_B.transform.gameObject;
        RuntimeAnimatorController controllerG = Resources.Load<RuntimeAnimatorController>("Role/G_T01/G_T01Animator") as RuntimeAnimatorController;
        Model_G.transform.gameObject.AddComponent<AnimationMgr>();
        Model_G.transform.GetComponent<Animator>().runtimeAnimatorController = controllerG;
        Model_G.transform.GetComponent<AnimationMgr>().Sleep();
        mChooseButt_G = Model_G.transform.gameObject;
        // Both models sit at local (0, 0.25, 0) inside their capsule, unrotated and at unit scale.
        Model_B.transform.localPosition = new Vector3(0, 0.25f, 0);
        Model_B.transform.localRotation = Quaternion.Euler(0, 0, 0);
        Model_B.transform.localScale = new Vector3(1f, 1f, 1);
        Model_G.transform.localPosition = new Vector3(0, 0.25f, 0);
        Model_G.transform.localRotation = Quaternion.Euler(0, 0, 0);
        Model_G.transform.localScale = new Vector3(1f, 1f, 1);
    }
    /// <summary>
    /// 显示返回按钮
    /// </summary>
    public void SetNameDaTing()
    {
        mBack.transform.gameObject.SetActive(true);
    }
    /// <summary>
    /// 开盖判断
    /// </summary>
    /// <returns></returns>
    private IEnumerator OpenCapsuale()
    {
        // Polls once per frame until StartButton sets iSChoosed.
        while (!iSChoosed)
        {
            // A mouse press casts a ray from Help_StartCam through the cursor, up to 1000 units;
            // the hit collider's object name must equal the Cap1 or Cap2 name to count.
            if (Input.GetMouseButtonDown(0) || mTouchState == TouchStatus.TouchEnd)
            {
                Ray ray = NewComerUI.Instance.Help_StartCam.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 1000) == true)
                {
                    // The opening sequence hides the select tip, sets the role, adds UVOffset to
                    // the head only once, disables the capsule effect, plays Opening and wakes the
                    // model. If a capsule was opened before, the other one is closed. No clicks
                    // are read during the 1.5 s wait.
                    if (hit.collider.name == Cap1.name)
                    {
                        NewComerUI.Instance.HideComerUI(NewComerUI.comerUI.selectTip);
                        mCurRole = 1;
                        if (mChooseButt_B.transform.FindChild("B_T14_Head").gameObject.GetComponent<UVOffset>() == null)
                            mChooseButt_B.transform.FindChild("B_T14_Head").gameObject.AddComponent<UVOffset>();
                        Cap1.transform.FindChild("CapsuleEffect").gameObject.SetActive(false);
                        Cap1.GetComponent<Animator>().Play("Opening");
                        mChooseButt_B.GetComponent<AnimationMgr>().WakeUp2();
                        if (isopen)
                        {
                            Cap2.GetComponent<Animator>().Play("Close");
                        }
                        isopen = true;
                        yield return new WaitForSeconds(1.5f);
                        // Checked again after the wait, because the confirm button shown after an
                        // earlier opening can be pressed while this wait runs.
                        if (!iSChoosed)
                        {
                            mSelectRoleEnter.SetActive(true);
                        }
                    }
                    else
                        if (hit.collider.name == Cap2.name)
                        {
                            NewComerUI.Instance.HideComerUI(NewComerUI.comerUI.selectTip);
                            mCurRole = 2;
                            if (mChooseButt_G.transform.FindChild("G_T01_Head").gameObject.GetComponent<UVOffset>() == null)
                                mChooseButt_G.transform.FindChild("G_T01_Head").gameObject.AddComponent<UVOffset>();
                            Cap2.transform.FindChild("CapsuleEffect").gameObject.SetActive(false);
                            Cap2.GetComponent<Animator>().Play("Opening");
                            mChooseButt_G.GetComponent<AnimationMgr>().WakeUp2();
                            if (isopen)
                            {
                                Cap1.GetComponent<Animator>().Play("Close");
                            }
                            isopen = true;
                            yield return new WaitForSeconds(1.5f);
                            if (!iSChoosed)
                            {
                                mSelectRoleEnter.SetActive(true);
                            }
                        }
                    // Runs after any ray hit, including one on neither capsule; before any capsule
                    // is opened this writes -1 into the role, player, QRoleData and cloth holders.
                    Role.curRoleID = mCurRole;
                    Role.curRoleIndex = mCurRole;
                    Player.MainPlayer = new Player(mCurRole, -1, -1);
                    QRoleData.Instance.cur_RoleId = mCurRole;
                    PlayerClothData.RoleId = mCurRole;
                    yield return null;
                }
                yield return null;
            }
            yield return null;
        }
    }
    /// <summary>
    /// 确认角色，开启随机命名界面
    /// </summary>
    /// <param name="oo"></param>
    private void StartButton(GameObject oo)
    {
        // Only the first confirm press acts.
        if (iSChoosed)
        {
            return;
        }
        iSChoosed = true;
        mSelectRoleEnter.SetActive(false);

        // If mCurRole is neither 1 nor 2, no jump-out coroutine starts, so the tip sequence does
        // not begin.
        if (mCurRole == 1)
        {
            mChooseButt_B.GetComponent<AnimationMgr>().WakeUp();
            StartCoroutine(RoleDelayJumpOut());
        }
        else if (mCurRole == 2)
        {
            mChooseButt_G.GetComponent<AnimationMgr>().WakeUp();
            StartCoroutine(RoleDelayJumpOut());
        }
        // This value is later sent as "gender" by IniNickName and GetRandomNickName.
        GameMessageMgr.Instance.NewComerGuideID = mCurRole;
    }
    /// <summary>
    /// 角色跳出延迟
    /// </summary>
    /// <returns></returns>
    private IEnumerator RoleDelayJumpOut()
    {
        // After 0.8 s the opened model gets a MoveToDirection component and moves toward a fixed
        // local point at speed 15; the measured distance is passed along with it.
        yield return new WaitForSeconds(0.8f);
        if ((mCurRole == 1) && isopen)
        {
            float dis = Vector3.Distance(mChooseButt_B.transform.localPosition, new Vector3(-1f, -0.25f, 3.25f));
            MoveToDirection BModel = mChooseButt_B.AddComponent<MoveToDirection>();
            BModel.MoveTo(new Vector3(-0.9f, -0.2f, 3), 15, dis, true);
        }
        else
            if ((mCurRole == 2) && isopen)
            {
                float dis = Vector3.Distance(mChooseButt_G.transform.localPosition, new Vector3(-1f, -0.25f, 3.25f));
                MoveToDirection BModel = mChooseButt_G.AddComponent<MoveToDirection>();
                BModel.MoveTo(new Vector3(-0.9f, -0.2f, 3), 15, dis, true);
            }
        // A plain one-second wait counted in frame time: at 60 fps tim reaches 0 after 60 frames
        // and the loop exits on the 61st. Key presses cannot cut it short, because CheckingOnclick
        // starts only after it.
        float tim = 1;
        while (tim >= 0)
        {
            tim -= Time.deltaTime;
            yield return null;
        }
        NewComerUI.Instance.ShowComerUI(NewComerUI.comerUI.SmallHelper);
        NewComerUI.Instance.ShowComerUI(NewComerUI.comerUI.TipBox_2);
        SoundManager.instance.PlayingSoundForNewGuide("GuideDialogue2");
        // Each later wait lasts about one second unless isTurnEnd is set; no frame passes between
        // the loops, so a flag is read only by the loop that is running.
        StartCoroutine(CheckingOnclick());
        tim = 1;
        while (tim >= 0)
        {
            tim -= Time.deltaTime;
            if (isTurnEnd)
            {
                isTurnEnd = false;
                break;
            }
            yield return null;
        }
        NewComerUI.Instance.HideComerUI(NewComerUI.comerUI.TipBox_2);
        // For role 2, this swaps a sprite found by child index 7 and then 1 under Help_Start, so
        // that hierarchy order must stay fixed.
        if (mCurRole == 2)
            NewComerUI.Instance.Help_Start.GetChild(7).GetChild(1).GetComponent<UISprite>().spriteName = "Xins_img_04";
        NewComerUI.Instance.ShowComerUI(NewComerUI.comerUI.TipBox_3);
        // The clip name depends on the role, giving "Voice_TipBox_3_1" or "Voice_TipBox_3_2".
        SoundManager.instance.PlayingSoundForNewGuide("Voice_TipBox_3_" + mCurRole);
        tim = 1;
        while (tim >= 0)
        {
            tim -= Time.deltaTime;
            if (isTurnEnd)
            {
                isTurnEnd = false;
                break;
            }
            yield return null;
        }
        NewComerUI.Instance.HideComerUI(NewComerUI.comerUI.TipBox_3);
        NewComerUI.Instance.ShowComerUI(NewComerUI.comerUI.TipBox_4);
        SoundManager.instance.PlayingSoundForNewGuide("GuideDialogue4");
        tim = 1;
        while (tim >= 0)
        {
            tim -= Time.deltaTime;
            if (isTurnEnd)
            {
                isTurnEnd = false;
                break;
            }
            yield return null;
        }
        NewComerUI.Instance.HideComerUI(NewComerUI.comerUI.TipBox_4);
        NewComerUI.Instance.ShowComerUI(NewComerUI.comerUI.TipBox_5);
        SoundManager.instance.PlayingSoundForNewGuide("GuideDialogue5");
        tim = 1;
        while (tim >= 0)
        {
            tim -= Time.deltaTime;
            if (isTurnEnd)
            {
                isTurnEnd = false;
                break;
            }
            yield return null;
        }
        NewComerUI.Instance.HideComerUI(NewComerUI.comerUI.SmallHelper);
        NewComerUI.Instance.HideComerUI(NewComerUI.comerUI.TipBox_5);
        NewComerUI.Instance.ShowComerUI(NewComerUI.comerUI.BeginGameBtn);
        // The click handler is bound before the button is activated; showing BeginGameBtn also
        // ends CheckingOnclick.
        UIEventListener.Get(NewComerUI.Instance.Help_Start.transform.FindChild("BeginGameBtn").gameObject).onClick = NewComerGuideRootNode.Instance.StartGameGuide;
        NewComerUI.Instance.Help_Start.transform.FindChild("BeginGameBtn").gameObject.SetActive(true);
    }
    /// <summary>
    /// 点击引导帮助NPC对话框有反应
    /// </summary>
    /// <returns></returns>
    private IEnumerator CheckingOnclick()
    {
        // Each key or mouse press sets TouchController to Touching and raises isTurnEnd; the loop
        // exits once IfShow reports BeginGameBtn as visible.
        while (true)
        {
            if (Input.anyKeyDown)
            {
                TouchController.Instance.touchStatus = TouchStatus.Touching;
                isTurnEnd = true;
            }
            if (NewComerUI.Instance.IfShow(NewComerUI.comerUI.BeginGameBtn))
            {
                yield break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Hides the pressed object, registers ResultData before sending selectRole with the current
    /// role id, and shows the loading indicator until the reply.
    /// </summary>
    private void StartAtOnce(GameObject o)
    {
        o.SetActive(false);
        GameMsgHandler.Instance.AddCustomHandler("gamelogic.role.selectRole", ResultData);
        JSONObject a = new JSONObject(JSONObject.Type.OBJECT);
        a.AddField("id", mCurRole);
        MyNet.SocketClient.Instance.RequestAsyn("gamelogic.role.selectRole", a);
        UIMgr.Instance.ShowNetLoading();
    }

    private void ResultData(int cmd, JSONNode j)
    {
        // The handler removes itself first, so it handles one reply per registration.
        GameMsgHandler.Instance.RemoveCustomHandler("gamelogic.role.selectRole", ResultData);
        if (j.HasField("result") == true)
        {
            // A result of 0 starts the transmit effect; any other result, or a reply without a
            // result field, hides loading and shows a tip instead.
            if (j.GetField("result").n == 0)
            {
                UIMgr.Instance.HideNetLoading();
                NewComerUI.Instance.Help_Start.FindChild("DiPan").GetComponent<Animator>().enabled = true;
                SoundManager.instance.PlayingSound("TransmitOut");
                StartCoroutine(StartAtOnceIE());
            }
            else
            {
                UIMgr.Instance.HideNetLoading();
                NoticeWindowsController.Instance.ShowTips("请找服务端程序服务器下发数据出错：" + (string)j.GetField("result"));
                Debug.Log("新手引导阶段选择角色服务器数据出错");
            }
        }
        else
        {
            UIMgr.Instance.HideNetLoading();
            NoticeWindowsController.Instance.ShowTips("新手引导阶段选择角色未收到服务器下发数据");
            Debug.Log("新手引导阶段选择角色未收到服务器下发数据");
        }
    }
    /// <summary>
    /// Timeline of about 2 s: DiPan's first child shows at 1 s, both models are destroyed and that
    /// child is hidden at 1.75 s, and at 2 s the ZhuCe UI opens and all newcomer UI is hidden.
    /// </summary>
    private IEnumerator StartAtOnceIE()
    {
        yield return new WaitForSeconds(1f);
        NewComerUI.Instance.Help_Start.FindChild("DiPan").GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(0.75f);
        Destroy(mChooseButt_B);
        Destroy(mChooseButt_G);
        NewComerUI.Instance.Help_Start.FindChild("DiPan").GetChild(0).gameObject.SetActive(false);
        yield return new WaitForSeconds(0.25f);
        UIMgr.Instance.ShowUI(UIMgr.UIType.ZhuCe);
        Destroy(Capsaule);
        NewComerUI.Instance.HideComerAllUI();
        ChildController.HideUI(1);
    }

    public static NewComerDatingRootNode Instance
    {
        get { return sInstance; }
    }

    /// <summary>
    /// 初始化昵称
    /// </summary>
    public void IniNickName()
    {
        // Marks an initial name request and sends the role chosen by StartButton as gender;
        // GetNickName handles the reply.
        isIniName = true;
        UIMgr.Instance.ShowNetLoading();
        GameMsgHandler.Instance.AddCustomHandler("gamelogic.information.getName", GetNickName);
        JSONObject a = new JSONObject();
        a.AddField("gender", (int)(GameMessageMgr.Instance.NewComerGuideID));
        SocketClient.Instance.RequestAsyn("gamelogic.information.getName", a);
    }
    /// <summary>
    /// 发送随机昵称
    /// </summary>
    /// <param name="obb"></param>
    private void GetRandomNickName(GameObject obb)
    {
        // Restarts the dice animation and asks for a new name. If the reply arrives while the dice
        // still rolls, RandomDice shows the name when it stops after 0.5 s; if it arrives later,
        // GetNickName writes it directly.
        isIniName = false;
        UIMgr.Instance.ShowNetLoading();
        StopCoroutine(RandomDice());
        StartCoroutine(RandomDice());
        GameMsgHandler.Instance.AddCustomHandler("gamelogic.information.getName", GetNickName);
        JSONObject a = new JSONObject();
        a.AddField("gender", (int)(GameMessageMgr.Instance.NewComerGuideID));
        SocketClient.Instance.RequestAsyn("gamelogic.information.getName", a);
    }
    /// <summary>
    /// 接收骰子随机出来的昵称
    /// </summary>
    /// <param name="cmd"></param>
    /// <param name="j"></param>
    private void GetNickName(int cmd, JSONNode j)
    {
        // Loading is hidden and the name stored only when the reply has a nickname field.
        GameMsgHandler.Instance.RemoveCustomHandler("gamelogic.information.getName", GetNickName);
        if (j.HasField("nickname") == true)
        {
            UIMgr.Instance.HideNetLoading();
            isGetName = true;
            nickname = j.GetField("nickname").str;

            // While a dice roll runs, only the field is updated; RandomDice writes it into both
            // the label and the UIInput when it ends.
            if (!isstart)
            {
                isIniName = false;
                mSetName.transform.FindChild("InputBox").FindChild("Label").GetComponent<UILabel>().text = nickname;
                mSetName.transform.FindChild("InputBox").GetComponent<UIInput>().value = nickname;
            }
        }
    }
    /// <summary>
    /// 骰子骰到出昵称
    /// </summary>
    /// <returns></returns>
    private IEnumerator RandomDice()
    {
        // The loop exits on its first pass, so it acts as an if: a call made during a roll writes
        // the current nickname and leaves the running roll alone.
        while (isstart)
        {
            mSetName.transform.FindChild("InputBox").FindChild("Label").GetComponent<UILabel>().text = nickname;
            mSetName.transform.FindChild("InputBox").GetComponent<UIInput>().value = nickname;
            yield break;
        }
        // For 0.5 s the sprite advances whenever at least 0.08 s has passed since the last change,
        // cycling SE0001 to SE0006 and back to 1; that gives about six changes per roll.
        float tim = 0.5f;
        float fps = tim;
        int currint = 1;
        isstart = true;

        while (tim >= 0)
        {
            tim -= Time.deltaTime;
            if (fps - tim >= 0.08)
            {
                mSetName.FindChild("Sprite").GetComponent<UISprite>().spriteName = "SE000" + (currint);
                currint++;
                if (currint > 6)
                {
                    currint = 1;
                }
                fps = tim;
            }
            yield return null;
        }

        // The roll always ends on SE0006, whatever frame the cycle reached, and then shows
        // whatever nickname has arrived so far.
        mSetName.FindChild("Sprite").GetComponent<UISprite>().spriteName = "SE0006";

        mSetName.transform.FindChild("InputBox").FindChild("Label").GetComponent<UILabel>().text = nickname;
        mSetName.transform.FindChild("InputBox").GetComponent<UIInput>().value = nickname;
        isstart = false;
        yield break;
    }
    /// <summary>
    /// 设置玩家昵称
    /// </summary>
    /// <param name="o"></param>
    private void SetRoleName(GameObject o)
    {
        // When the label still shows the prompt text, a message is shown and faded and no request
        // is sent.
        if (mSetName.FindChild("InputBox").FindChild("Label").GetComponent<UILabel>().text == "请输入昵称")
        {
            mFeifaLabel.GetComponent<UILabel>().text = "请输入昵称！";
            mFeifaLabel.SetActive(true);
            StopCoroutine("DeleteLabel");
            StartCoroutine("DeleteLabel");
            return;
        }
        UIMgr.Instance.ShowNetLoading();
        GameMsgHandler.Instance.AddCustomHandler("gamelogic.information.changeName", SetNickNameJS);
        JSONObject a = new JSONObject();
        // The name sent is the label text, not UIInput.value; it is stored in MainPlayerController
        // as soon as the request is sent, before the reply.
        a.AddField("name", mSetName.FindChild("InputBox").FindChild("Label").GetComponent<UILabel>().text);
        SocketClient.Instance.RequestAsyn("gamelogic.information.changeName", a);
        MainPlayerController.Instance.m_strUserName = mSetName.FindChild("InputBox").FindChild("Label").GetComponent<UILabel>().text;
    }
    /// <summary>
    /// 结果判断
    /// </summary>
    /// <param name="cmd"></param>
    /// <param name="j"></param>
    private void SetNickNameJS(int cmd, JSONNode j)
    {
        // The loop body runs once, and break serves as an exit from each branch. Loading is hidden
        // only when the reply has a result field.
        GameMsgHandler.Instance.RemoveCustomHandler("gamelogic.information.changeName", SetNickNameJS);
        while (true)
        {
            if (j.HasField("result") == true)
            {
                UIMgr.Instance.HideNetLoading();
                if (j.GetField("result").n == 0)
                {
                    // On success it opens DaTing, hides MoneyControl colliders if present, shows
                    // the back UI, marks the SetNickName guide state if not yet done, and closes
                    // this UI.
                    UIMgr.Instance.ShowUI(UIMgr.UIType.DaTing, UIMgr.ActionType.LeftOut);

                    if (MoneyControl.Instance != null)
                    {
                        MoneyControl.Instance.HideBoxCollider();
                    }
                    NewComerUI.Instance.ShowComerUI(NewComerUI.comerUI.back);

                    if (NewComerGuide.Instance != null && NewComerGuide.Instance.WhetherEndGuideState(NewComerGuide.GuideState.SetNickName) == false)
                    {
                        NewComerGuide.Instance.SetNewGuideState(NewComerGuide.GuideState.SetNickName);
                    }
                    UIMgr.Instance.HideUI(UIMgr.UIType.NewComerDating);
                    break;
                }
                // Result codes 2 to 5 each show their own message; any other code shows a generic
                // message with the number appended.
                if (j.GetField("result").n == 2)
                {
                    mFeifaLabel.GetComponent<UILabel>().text = "昵称已被使用，请重新输入！";
                    mFeifaLabel.SetActive(true);
                    // Stopping by name before restarting resets the fade, so a new message always
                    // starts fully visible.
                    StopCoroutine("DeleteLabel");
                    StartCoroutine("DeleteLabel");
                    break;
                }
                if (j.GetField("result").n == 3)
                {
                    mFeifaLabel.GetComponent<UILabel>().text = "你的昵称包含非法字符，请重新输入！";
                    mFeifaLabel.SetActive(true);
                    StopCoroutine("DeleteLabel");
                    StartCoroutine("DeleteLabel");
                    break;
                }
                if (j.GetField("result").n == 4)
                {
                    mFeifaLabel.GetComponent<UILabel>().text = "请重新输入！";
                    mFeifaLabel.SetActive(true);
                    StopCoroutine("DeleteLabel");
                    StartCoroutine("DeleteLabel");
                    break;
                }
                if (j.GetField("result").n == 5)
                {
                    mFeifaLabel.GetComponent<UILabel>().text = "昵称不可用，请输入3~12位字符！";
                    mFeifaLabel.SetActive(true);
                    StopCoroutine("DeleteLabel");
                    StartCoroutine("DeleteLabel");
                    break;
                }
                mFeifaLabel.GetComponent<UILabel>().text = "服务器数据出错！返回"+j.GetField("result").n;
                mFeifaLabel.SetActive(true);
                StopCoroutine("DeleteLabel");
                StartCoroutine("DeleteLabel");
                break;
            }
            // A reply without a result field is only logged.
            Debug.Log("未收到服务器下发数据！");
            break;
        }
    }
    /// <summary>
    /// 昵称设置成功与否判断
    /// </summary>
    /// <returns></returns>
    private IEnumerator DeleteLabel()
    {
        // Alpha is set from 1.5 downward by frame time and reaches 0 after about 1.5 s; the label
        // is hidden one second later.
        float alp = 1.5f;
        while (alp > 0)
        {
            alp -= Time.deltaTime;
            mFeifaLabel.GetComponent<UILabel>().alpha = alp;
            yield return null;
        }
        yield return new WaitForSeconds(1f);
        mFeifaLabel.SetActive(false);
    }
}
