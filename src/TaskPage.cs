/*
 * Drives the three-row daily task panel, filling each row from CreateTask.Instance.mEveryDayTask
 * at the same index. Start caches the rows and their completion sprites, hides the award popup,
 * draws the rows with UpdateTask and registers ParseTaskAward for gamelogic.task.getPrize;
 * OnDestroy removes that handler. A row's go button claims the prize when its state is 1, or
 * otherwise opens the screen for the task's type. The claim reply marks the row as state 2 and
 * shows the popup. _buttonIndex carries the clicked row from click to reply, so each reply applies
 * to the last row clicked.
 */
using UnityEngine;
using System.Collections.Generic;
using MyNet;
using SimpleJSON;

public class TaskPage : MonoBehaviour
{
    public static TaskPage Instance;

    /// <summary>
    /// Each row uses fixed child indexes: 0 task text, 1 progress text, 2 progress bar, 3 go
    /// button, 4 reward text, 5 claimed mark. For row one, child 3 is a container whose child 0 is
    /// the button and child 1 an object shown only during the forced guide.
    /// </summary>
    Transform taskOneObj;
    Transform taskTwoObj;
    Transform taskThreeObj;

    public GameObject[] _spineAnimations;

    List<Transform> spriteTask = new List<Transform>();

    public GameObject _showAward;

    List<Transform> widgetList = new List<Transform>();

    private string _getButtonName = "Gongy_butt_06";
    private string _getSpriteName = "Renw_text_02";

    public int IDtask;
    /// <summary>
    /// Row of the last go button clicked, 0 to 2; ParseTaskAward uses it to find the row to update.
    /// </summary>
    private int _buttonIndex = -1;

    public UILabel _labelTaskAward;
    private int awardCount = 0;

    void Awake()
    {
        if (!Instance)
            Instance = this;

        UISprite upSprite = new UISprite();
        upSprite.type = UIBasicSprite.Type.Simple;
    }

    void OnDestroy()
    {
        GameMsgHandler.Instance.RemoveCustomHandler("gamelogic.task.getPrize", ParseTaskAward);

        Instance = null;
    }

    void Start()
    {
        taskOneObj = gameObject.transform.FindChild("Task1");
        taskTwoObj = gameObject.transform.FindChild("Task2");
        taskThreeObj = gameObject.transform.FindChild("Task3");

        widgetList.Add(taskOneObj);
        widgetList.Add(taskTwoObj);
        widgetList.Add(taskThreeObj);

        _showAward.SetActive(false);

        if (CheckEnv.Instance.IsForceGuide)
        {
            // During the forced guide, row one's button panel is drawn at a raised render queue;
            // GoButtonCallBack lowers the clicked button's panel again.
            taskOneObj.GetChild(3).GetComponent<UIPanel>().startingRenderQueue = 3021;
        }

        UIEventListener.Get(_showAward.transform.GetChild(0).transform.GetChild(0).gameObject).onClick = GetAwardButtonCallBack;

        // Completion sprites are cached hidden in row order; UpdateTask later shows the first N of
        // them.
        for (int i = 0; i < 3; i++)
        {
            string path = "img_backgr/sprite_backGround/sprite" + (i + 1) + "/task_" + (i + 1);
            Transform taskSprite = gameObject.transform.Find(path);
            taskSprite.gameObject.SetActive(false);
            spriteTask.Add(taskSprite);
            _spineAnimations[i].SetActive(false);
        }

        UpdateTask();

        // Removing first keeps this page from being registered twice for the reply.
        GameMsgHandler.Instance.RemoveCustomHandler("gamelogic.task.getPrize", ParseTaskAward);
        GameMsgHandler.Instance.AddCustomHandler("gamelogic.task.getPrize", ParseTaskAward);
    }
    
    /// <summary>
    /// Rewrites all three rows from CreateTask's list and can be called again at any time. It
    /// counts rows whose isComplete is set. When fewer than three are done it resets the completion
    /// flags in GameMessageMgr, and it shows that many completion sprites.
    /// </summary>
    public void UpdateTask()
    {
        GameDataStatistics.Intance.TaskDayComplateCountData();
        int compelteTaskCount = 0;
        for (int i = 0; i < widgetList.Count; i++)
        {
            IDtask = i;
            widgetList[i].GetChild(0).GetComponent<UILabel>().text = CreateTask.Instance.mEveryDayTask[i].task.TaskText;

            // Every row shows the same reward, GameMessageMgr's coin amount, which ParseTaskAward
            // updates from each claim reply.
            widgetList[i].GetChild(4).GetComponent<UILabel>().text = "x " + GameMessageMgr.Instance._taskAwardCoint.ToString();

            awardCount = GameMessageMgr.Instance._taskAwardCoint;

            if (i == 0)
                UIEventListener.Get(widgetList[i].GetChild(3).GetChild(0).gameObject).onClick = GoButtonCallBack;
            else
                UIEventListener.Get(widgetList[i].GetChild(3).gameObject).onClick = GoButtonCallBack;

            // While the forced guide runs, only row one stays clickable with its guide object
            // shown; the other buttons lose their colliders. Outside the guide, row one's guide
            // object is hidden.
            if (CheckEnv.Instance.IsForceGuide)
            {
                if (widgetList[i] == taskOneObj)
                    widgetList[i].GetChild(3).GetChild(1).gameObject.SetActive(true);
                else
                    widgetList[i].GetChild(3).GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                if (widgetList[i] == taskOneObj)
                    widgetList[i].GetChild(3).GetChild(1).gameObject.SetActive(false);
            }

            widgetList[i].GetChild(5).GetComponent<UISprite>().gameObject.SetActive(false);

            if (CreateTask.Instance.mEveryDayTask[i].isComplete == false)
            {
                // Float division gives the bar fill: progress 3 of value 5 gives 0.6 and the text
                // 3/5. A completed row always shows full, as value/value.
                float count = (float)CreateTask.Instance.mEveryDayTask[i].task.progress / (float)CreateTask.Instance.mEveryDayTask[i].task.value;
                widgetList[i].GetChild(2).GetComponent<UIProgressBar>().value = count;

                string str = null;
                str = CreateTask.Instance.mEveryDayTask[i].task.progress + "/" + CreateTask.Instance.mEveryDayTask[i].task.value;
                widgetList[i].GetChild(1).GetComponent<UILabel>().text = str;
            }
            else
            {
                widgetList[i].GetChild(2).GetComponent<UIProgressBar>().value = 1f;

                string str = null;
                str = CreateTask.Instance.mEveryDayTask[i].task.value + "/" + CreateTask.Instance.mEveryDayTask[i].task.value;
                widgetList[i].GetChild(1).GetComponent<UILabel>().text = str;
                compelteTaskCount++;
            }

            if (CreateTask.Instance.mEveryDayTask[i].state == 0)
            { }

            // State 1 means ready to claim: the row's spine animation plays, the button switches
            // to the claim sprites, and a click then sends the prize request.
            if (CreateTask.Instance.mEveryDayTask[i].state == 1)
            {

                _spineAnimations[i].SetActive(true);

                if (i == 0)
                {
                    widgetList[i].GetChild(3).GetChild(0).GetComponent<UISprite>().spriteName = _getButtonName;
                    widgetList[i].GetChild(3).GetChild(0).GetComponent<UIButton>().normalSprite = _getButtonName;

                    widgetList[i].GetChild(3).GetChild(0).GetChild(0).GetComponent<UISprite>().spriteName = _getSpriteName;
                }
                else
                {
                    if (i == 1)
                    { }

                    if (i == 2)
                    { }

                    widgetList[i].GetChild(3).GetComponent<UISprite>().spriteName = _getButtonName;
                    widgetList[i].GetChild(3).GetComponent<UIButton>().normalSprite = _getButtonName;
                    widgetList[i].GetChild(3).GetChild(0).GetComponent<UISprite>().spriteName = _getSpriteName;
                }
            }

            // State 2 means claimed: the button is hidden and the bar, text and claimed mark show
            // the task as done even if isComplete is not set.
            if (CreateTask.Instance.mEveryDayTask[i].state == 2)
            {
                if (i == 0)
                    widgetList[i].GetChild(3).GetChild(0).gameObject.SetActive(false);
                else
                    widgetList[i].GetChild(3).gameObject.SetActive(false);

                widgetList[i].GetChild(2).GetComponent<UIProgressBar>().value = 1f;

                string str = null;
                str = CreateTask.Instance.mEveryDayTask[i].task.value + "/" + CreateTask.Instance.mEveryDayTask[i].task.value;
                widgetList[i].GetChild(1).GetComponent<UILabel>().text = str;

                widgetList[i].GetChild(5).GetComponent<UISprite>().gameObject.SetActive(true);
            }
        }

        if (compelteTaskCount < 3)
        {
            GameMessageMgr.Instance.isCompelteTask = false;
            GameMessageMgr.Instance._taskAwardGet = false;
            GameMessageMgr.Instance.ChangeSetting();
        }

        if (compelteTaskCount == 3)
        {
            if (!GameMessageMgr.Instance.isCompelteTask)
            {
            }
        }

        // Sprites are shown by count, not by row: with two completed tasks the first two sprites
        // appear, whichever rows those tasks are in.
        for (int i = 0; i < compelteTaskCount; i++)
        {
            spriteTask[i].gameObject.SetActive(true);
        }
    }

    void GoButtonCallBack(GameObject button)
    {
        AdminTools.Instance.RequestFriendsList();

        if (button.transform.parent.GetComponent<UIPanel>())
            button.transform.parent.GetComponent<UIPanel>().startingRenderQueue = 1025;

        // The clicked row comes from the button's name, btn_go1 to btn_go3.
        _buttonIndex = -1;

        // Row one's button also ends the forced guide before the state check, so this happens
        // whether it claims a prize or opens a screen.
        if (button.name == "btn_go1")
        {
            _buttonIndex = 0;

            CheckEnv.Instance.ForceGuideEndToDaing = true;
            CheckEnv.Instance.IsForceGuide = false;
            if (NewComerUI.Instance != null)    // only while the newcomer guide is up
                NewComerUI.Instance.HideComerAllUI();
            MainPlayerController.Instance.m_GameType = GAMETYPE.NORMAL;

            if (MoneyControl.Instance != null)
                MoneyControl.Instance.RevertHideBoxCollider();
        }
        else if (button.name == "btn_go2")
        {
            _buttonIndex = 1;
        }
        else if (button.name == "btn_go3")
        {
            _buttonIndex = 2;
        }

        if (CreateTask.Instance.mEveryDayTask[_buttonIndex].state == 1)
        {
            SendMessageGetTaskAward(CreateTask.Instance.mEveryDayTask[_buttonIndex].task.ID);
        }
        else
        {
            int type = CreateTask.Instance.mEveryDayTask[_buttonIndex].task.Type;
            // Types 1, 2, 3 and 9 open the ZhuCe page, 4 and 5 the PvP window, 6 and 8 the friends
            // page, and 7 the player's own profile; any other type does nothing.
            switch (type)
            {
                //跑酷
                case 1:
                case 2:
                case 3:
                case 9:
                    ZhuceRootNode.IsGoPVE = true;
                    UIMgr.Instance.ChangeUI(UIMgr.UIType.ZhuCe);
                    // Until the StartBossOrangutan guide step has ended the run always uses scene
                    // 1; afterwards Random.Range with integer bounds picks 0 or 1.
                    if (NewComerGuide.Instance.WhetherEndGuideState(NewComerGuide.GuideState.StartBossOrangutan))
                    {
                        UnityEngine.Debug.Log("不强制刷森林场景");
                        MapCreator.Instance.scene_id = (uint)UnityEngine.Random.Range(0, 2);
                        UnityEngine.Debug.Log("随机出场景id=" + MapCreator.Instance.scene_id);
                    }
                    else
                    {
                        UnityEngine.Debug.Log("强制刷森林场景");
                        MapCreator.Instance.scene_id = 1;
                    }

                    break;
                //争霸赛
                case 4:
                case 5:
                    UIMgr.Instance.HideUI(UIMgr.UIType.Task);
                    UIMgr.Instance.ShowUI(UIMgr.UIType.PvpWindow, UIMgr.ActionType.none);
                    break;
                //交友
                case 6:
                    UIMgr.Instance.ChangeUI(UIMgr.UIType.Friends, UIMgr.ActionType.DownOut);
                    break;
                //查看个人资料
                case 7:
                    UIMgr.Instance.HideUI(UIMgr.UIType.Task);
                    RoleMsgNet.Instance.GetInfoList(MainPlayerController.Instance.m_iUserId, true);
                    break;
                //添加好友
                case 8:
                    UIMgr.Instance.ChangeUI(UIMgr.UIType.Friends, UIMgr.ActionType.DownOut);
                    break;
            }
        }
    }

    #region 任务领取奖励

    private void SendMessageGetTaskAward(int taskId)
    {
        JSONObject msg = new JSONObject(JSONObject.Type.OBJECT);
        msg.AddField("task_id", taskId);
        SocketClient.Instance.RequestAsyn("gamelogic.task.getPrize", msg);
        // The loading overlay stays up until ParseTaskAward hides it on the reply.
        UIMgr.Instance.ShowNetLoading();
    }

    private void ParseTaskAward(int cmd, JSONNode j)
    {
        // Hidden first, so the overlay goes away on any reply. A missing result stays -1 and
        // counts as failure, while coin and diamond amounts are stored even when the claim fails.
        UIMgr.Instance.HideNetLoading();
        int result = -1;

        if (j.HasField("result"))
            result = j.GetField("result").n;

        if (j.HasField("add_coin"))
            GameMessageMgr.Instance._taskAwardCoint = j.GetField("add_coin").n;

        if (j.HasField("add_diamond"))
        {
            GameMessageMgr.Instance._taskAwardDiamond = j.GetField("add_diamond").n;
            UnityEngine.Debug.Log("Task award has diamond~");
        }

        if (result == 0)
        {
            // For row one this hides the whole button container, guide object included. Setting
            // state 2 locally keeps later UpdateTask calls showing the row as claimed.
            widgetList[_buttonIndex].GetChild(3).gameObject.SetActive(false);
            _spineAnimations[_buttonIndex].SetActive(false);

            widgetList[_buttonIndex].GetChild(5).GetComponent<UISprite>().gameObject.SetActive(true);

            CreateTask.Instance.mEveryDayTask[_buttonIndex].state = 2;

            ShowGetAward();
        }
        else
        {
        }
    }

    /// <summary>
    /// Broadcasts UpdateTaskComplateCount to all game objects, then lays out the popup. With
    /// diamonds, diamond and coin sit side by side and the diamond amount is reset to 0, so a later
    /// claim without diamonds shows only the coin, centred.
    /// </summary>
    private void ShowGetAward()
    {
        Helper.SendMessageToAllGameObject("UpdateTaskComplateCount");

        _showAward.SetActive(true);
             
        if (GameMessageMgr.Instance._taskAwardDiamond != 0)
        {
            _showAward.transform.GetChild(0).transform.Find("Sprite_diamond").gameObject.SetActive(true);
            _showAward.transform.GetChild(0).transform.Find("Sprite_diamond").transform.localPosition = new Vector3(-95f, -125f);
            _showAward.transform.GetChild(0).transform.Find("Sprite_diamond").transform.Find("Label").GetComponent<UILabel>().text = GameMessageMgr.Instance._taskAwardDiamond.ToString();

            _showAward.transform.GetChild(0).transform.Find("Sprite_coin").transform.localPosition = new Vector3(87f, -125f);
            _showAward.transform.GetChild(0).transform.Find("Sprite_coin").transform.Find("Label").GetComponent<UILabel>().text = GameMessageMgr.Instance._taskAwardCoint.ToString();

            GameMessageMgr.Instance._taskAwardDiamond = 0;
        }
        else
        {
            _showAward.transform.GetChild(0).transform.Find("Sprite_diamond").gameObject.SetActive(false);
            _showAward.transform.GetChild(0).transform.Find("Sprite_coin").transform.localPosition = new Vector3(0f, -125f);

            GameObject obj = _showAward.transform.GetChild(0).transform.Find("Sprite_coin").gameObject;
            _showAward.transform.GetChild(0).transform.Find("Sprite_coin").transform.Find("Label").GetComponent<UILabel>().text = GameMessageMgr.Instance._taskAwardCoint.ToString();
        }
    }

    /// <summary>
    /// Wired in Start to the popup's close button; it only hides the popup.
    /// </summary>
    void GetAwardButtonCallBack(GameObject o)
    {
        _showAward.SetActive(false);
    }
    #endregion
}
