/*
 * Sends help-request messages over SocketClient and handles the server replies. The private
 * constructor registers the four reply handlers with GameMsgHandler, and the static field builds
 * the single instance when the class is first used, so the handlers exist before any request goes
 * out. A started help session stores its id on JieSuanUIController, and SendUpdateMsg later reads
 * that id back, so SendStartHelpMsg must come first. Replies switch the result screen's mode (an
 * accepted help request also starts its run) or open that screen.
 */
using MyNet;
using UnityEngine;

public class GameHelpNet
{
    //求助信息id
    public string m_HelpID;
    /// <summary>
    /// Help id sent by SendAttachMsg; set it before that call.
    /// </summary>
    public int mAttachID;
    private GameHelpNet()
    {
        GameMsgHandler.Instance.AddCustomHandler("gamelogic.task.createHelp", HelpCB);
        GameMsgHandler.Instance.AddCustomHandler("gamelogic.task.attachHelp", AttachCB);
        GameMsgHandler.Instance.AddCustomHandler("gamelogic.task.updateHelp", UpdateHelpCB);
        GameMsgHandler.Instance.AddCustomHandler("gamelogic.task.enterHelp", StartHelpCB);
    }
    /// <summary>
    /// Created when the class is initialised, which also runs the handler registration exactly
    /// once.
    /// </summary>
    static GameHelpNet sInstance = new GameHelpNet();
    /// <summary>
    /// 前端弹框让玩家选择是否求助，选是发送创建请求
    /// </summary>
    public void SendCreatePveHelpMsg()
    {
        JSONObject j = new JSONObject();
        j.AddField("type", 0);
        SocketClient.Instance.RequestAsyn("gamelogic.task.createHelp", j);
    }
    public void SendCreatePvpHelpMsg(int id)
    {
        JSONObject j = new JSONObject();
        // Uses type 0 like the PvE request; only the added value field carries the id.
        j.AddField("type", 0);
        j.AddField("value", id);
        SocketClient.Instance.RequestAsyn("gamelogic.task.createHelp", j);
    }
    /// <summary>
    /// 玩家选择攻打别人将发送该信息分享给太多人
    /// </summary>
    public void SendAttachMsg()
    {
        JSONObject j = new JSONObject();
        j.AddField("help_id", mAttachID);
        SocketClient.Instance.RequestAsyn("gamelogic.task.attachHelp", j);
    }
    /// <summary>
    /// 新玩家根据分享信息进入对战
    /// </summary>
    /// <param name="id"></param>
    public void SendStartHelpMsg(int id, bool isComplete)
    {
        // Completed help sessions send nothing and leave mHelpID unchanged.
        if (!isComplete)
        {
            JieSuanUIController.Instance.mHelpID = id;
            JSONObject j = new JSONObject();
            j.AddField("help_id", id);
            SocketClient.Instance.RequestAsyn("gamelogic.task.enterHelp", j);
        }
    }
    /// <summary>
    /// 游戏结束传送分数和英雄信息
    /// </summary>
    /// <param name="j"></param>
    public void SendUpdateMsg(JSONObject j)
    {
        // Adds the id saved by SendStartHelpMsg to the caller's score and hero payload.
        j.AddField("help_id", JieSuanUIController.Instance.mHelpID);
        SocketClient.Instance.RequestAsyn("gamelogic.task.updateHelp", j);
    }
    /// <summary>
    /// 接受创建求助返回的求助创建成功的信息，并生成分享信息
    /// </summary>
    /// <param name="cmd"></param>
    /// <param name="j"></param>
    public void HelpCB(int cmd, SimpleJSON.JSONNode j)
    {
        string helpMsg = "0001";
        if (j.HasField("index_id"))
        {
            helpMsg = "这个人我打不过啊，谁来帮我玩玩啊！exampleapp://game.example/openwith?id=" + j.GetField("index_id").n.ToString();
        }
    }
    /// <summary>
    /// 接受好友发送信息，攻打玩家，使用求助玩家的数据
    /// </summary>
    /// <param name="cmd"></param>
    /// <param name="j"></param>
    public void AttachCB(int cmd, SimpleJSON.JSONNode j)
    {
        // A result of 0 removes help.json from persistentDataPath; other results leave it in
        // place.
        var Result = j.GetField("result").n;
        if (Result == 0)        //使用别人的角色打对战
        {
            FileHelper.Instance.DeleteFile(Application.persistentDataPath + "/", "help.json");
        }
    }
    /// <summary>
    /// 接受求助信息，对玩家进行对战
    /// </summary>
    /// <param name="cmd"></param>
    /// <param name="j"></param>
    public void StartHelpCB(int cmd, SimpleJSON.JSONNode j)
    {
        var type = j.GetField("type").n;
        // Type 0 selects pvehelp and type 1 pvphelp; any other type keeps the current mode.
        if (type == 0)  //对战求助者
        {           
            JieSuanUIController.Instance.cur_model = Cur_Model.pvehelp;
            ZhuceRootNode.IsGoPVE = true;    // the help run starts after the loading page, as a run task's go
            UIMgr.Instance.ChangeUI(UIMgr.UIType.ZhuCe);

        }
        else if (type == 1)  //对战好友
        {
            JieSuanUIController.Instance.cur_model = Cur_Model.pvphelp;
            var sel_btl_index = j.GetField("value").n;

        }
    }
    /// <summary>
    /// 更新分数
    /// </summary>
    /// <param name="cmd"></param>
    /// <param name="j"></param>
    public void UpdateHelpCB(int cmd, SimpleJSON.JSONNode j)
    {
        // Fills both help panels before switching to the JieSuan screen, so the screen opens with
        // its text already set.
        JieSuanUIController.Instance.SetEnemyHelpMsg("xxx", "111", string.Empty);
        JieSuanUIController.Instance.SetSelfHelpMsg("xxx", "111", string.Empty);
        //显示结算界面
        UIMgr.Instance.ChangeUI(UIMgr.UIType.JieSuan, UIMgr.ActionType.ScaleInBack); 
    }

    public static GameHelpNet Instance
    {
        get
        {
            // Normally false, because the static initialiser already built the instance.
            if(sInstance==null)
            {
                sInstance=new GameHelpNet();
            }
            return sInstance;
        }
    }
}
