/*
 * Computes the end-of-run rewards, sends them to the server on the "gamelogic.task.updateTask"
 * route and applies the server's reply to daily tasks, result fields and the result screen.
 * SendMsg drives the outgoing path. JiesuanCount reads skill bonuses, the current level's EXP row
 * and the boss drops from GetRewardData, and SendMsg packs those counts and task progress into one
 * JSON request. TaskProgress is registered for the same route in the constructor and handles the
 * reply. It updates the shared daily task list, stores the result fields and switches to the
 * JieSuan UI.
 */
using System;
using UnityEngine;
using SimpleJSON;
using MyNet;

public class JieSuanNet : MonoBehaviour {
    /// <summary>
    /// The static initializer creates the first object here, and Awake later replaces it with the
    /// scene component.
    /// </summary>
    public static JieSuanNet Instance = new JieSuanNet();
    /// <summary>
    /// The last JiesuanCount results, each truncated to int after its bonus multiplier is applied.
    /// </summary>
    public int mCoinCount;
    public int mDistanceCount;
    public int mScoreCount;
    public int mExpCount;
    /// <summary>
    /// Bonus fractions: each count is multiplied by one plus its bonus, so 0.2 means a 20 percent
    /// increase.
    /// </summary>
    public float ExpAdd;
    public float CoinAdd;
    public float ScoreAdd;
    /// <summary>
    /// These result fields are set only by TaskProgress from the server reply, and a key missing
    /// from a reply leaves its field at the previous value.
    /// </summary>
    public float resultlevelAdd;
    public float resultpetAdd;
    public float resultcarAdd;
    public float resultActivityAdd;
    public float resultcoinAddPrecentage;
    public float NewExp;
    public int resultoldLevel;
    public int resultscore;
    public int resultlevel;
    public int resultexpAdd;
    public int resultexp;
    public int resultCoinAdd;
    /// <summary>
    /// Boss drop counts copied by GetRewardData; SendMsg sends each one only when it is greater
    /// than zero.
    /// </summary>
    public int YaoShuiData;
    public int ZuanShiData;
    public int JinBiData;
    public int ChouJiangQuanData;
    public int LabaData;
    /// <summary>
    /// Every constructed object registers its own TaskProgress for the reply route, including the
    /// one made by the static initializer.
    /// </summary>
    public JieSuanNet()
    {
        GameMsgHandler.Instance.AddCustomHandler("gamelogic.task.updateTask",TaskProgress);
    }
    void Awake() {
        Instance = this;
    }
    private void JiesuanCount() {
        // The EXP table is indexed by level minus one, so level 1 reads entry 0, and mCur_lv
        // outside 1 to the row count makes the index throw.
        EXP mCurEXP = JsonReadClass.Instance.mEXPList[PlayerMessage.Instance.mCur_lv - 1];
        
     //技能经验加成
        float ScorebyEXP = SkillEffectMgr.Instance.skillEffectValues[26];
        // The pet and car terms are held at zero, so ExpAdd equals skill slot 26 alone.
        float petEXPbyProf = 0;
        float carEXPbyProf = 0;
        ExpAdd = ScorebyEXP + petEXPbyProf + carEXPbyProf;

        //计算金币加成：
        float CoinBySkill = SkillEffectMgr.Instance.skillEffectValues[2];
        float PetCoinbyProf = 0;
        // For example, skill slot 2 at 0.1 plus a level GoldBuff of 0.05 gives a CoinAdd of 0.15.
        CoinAdd = CoinBySkill + PetCoinbyProf + mCurEXP.GoldBuff;


        float ScoreBySkill = SkillEffectMgr.Instance.skillEffectValues[4];
        float PetScorebyProf = 0;
        ScoreAdd = ScoreBySkill + PetScorebyProf + mCurEXP.ScoreBuff;



        int score = (int)ScoreMgr.Instance.ResultScore();

        NewExp = PlayerMessage.Instance.mCur_exp;
        Debug.Log("结算前经验值" + NewExp);
        // The drop fields must be filled here, before SendMsg reads them.
        GetRewardData();
        // For example, 200 coins with a CoinAdd of 0.25 gives (int)(200 * 1.25) = 250.
        mCoinCount = (int)(ScoreMgr.Instance.GetSingleCoin() * (1+CoinAdd));
        Debug.Log("Boss战金币奖励" + mCoinCount);
        mDistanceCount = (int)ScoreMgr.Instance.GetDistance();
        mScoreCount = (int)(score * (1 + ScoreAdd));
        // Experience uses the base score, not mScoreCount, so the score bonus does not feed it: a
        // score of 3600 with an ExpAdd of 0.5 gives (int)(3600 * 0.0027778 * 1.5) = 15.
        mExpCount = (int)(score * 0.0027778f * (1f + ExpAdd));
    }
     /// <summary>
     /// Builds a new array on each read in the order YaoShui, Laba, ZuanShi, JinBi, ChouJiangQuan,
     /// which differs from GetBossProfs, where Laba is index 0.
     /// </summary>
     public int[] items {
        get {
            int[] datas = new int[] { YaoShuiData, LabaData, ZuanShiData, JinBiData, ChouJiangQuanData };
            return datas;
        }
        
    }
    /// <summary>
    /// Recomputes every count first, so the max score and the request reflect the state at call
    /// time.
    /// </summary>
    public void SendMsg() {
        GameDataStatistics.Intance.TaskTest();
        JiesuanCount();
        ScoreMgr.Instance.SetMaxScore(mScoreCount);
        JSONObject j = new JSONObject();
        j.AddField("score", mScoreCount);
        j.AddField("coin", mCoinCount);
        j.AddField("exp", mExpCount);
        if (YaoShuiData > 0)
        {
            j.AddField("yaoNum", YaoShuiData);
        }
        if (LabaData>0) {
            j.AddField("laNum", LabaData);
        }
        if (ZuanShiData > 0)
        {
            // Diamonds are credited locally before the request is sent, whatever the server
            // replies.
            MoneyControl.Instance.AddZhuanShi(ZuanShiData);
            j.AddField("plusDiamond", ZuanShiData);
        }
        if (JinBiData > 0)
        {
            j.AddField("plusCoin", JinBiData);
        }
        if (ChouJiangQuanData>0) {
            j.AddField("chouNum", ChouJiangQuanData);
        }
        // Each daily task whose ItemID matches an ItemMap key adds one entry, so a key shared by
        // several tasks adds several entries, each with task_id as a string.
        JSONObject jjb = new JSONObject();
        foreach (int i in GameMessageMgr.Instance.ItemMap.Keys){
            foreach (TaskFactory t in CreateTask.Instance.mEveryDayTask) {
                if (t.task.ItemID == i) {
                    JSONObject jj = new JSONObject();
                    string mTaskName = t.task.ID.ToString();
                    jj.AddField("task_id",mTaskName);
                    jj.AddField("value",GameMessageMgr.Instance.ItemMap[i]);
                    jjb.Add(jj);
                }
            }
        }
        // During the forced guide the task array, including the item entries built above, is not
        // attached to the request.
        if(!CheckEnv.Instance.IsForceGuide){
            foreach (TaskFactory t in CreateTask.Instance.mEveryDayTask) {
                int mtypecost = t.task.Type;
                // Type 2 tasks report the bonus-adjusted score and type 3 tasks the bonus-adjusted
                // coins; other types add nothing here.
                if (t.task.Type==2) {
                    JSONObject jj = new JSONObject();
                    string mTaskName = t.task.ID.ToString();
                    jj.AddField("task_id",mTaskName);
                    jj.AddField("value",mScoreCount);
                    jjb.Add(jj);
                }
                if (t.task.Type == 3) {
                    JSONObject jj = new JSONObject();
                    string mTaskName = t.task.ID.ToString();
                    jj.AddField("task_id", mTaskName);
                    jj.AddField("value", mCoinCount);
                    jjb.Add(jj);
                }
            }
            j.AddField("task", jjb);
        }

        // The request goes out only when cur_model is 0, pvp, pvehelp or pvphelp; in any other
        // mode nothing is sent.
        if ((int)JieSuanUIController.Instance.cur_model == 0 || JieSuanUIController.Instance.cur_model == Cur_Model.pvp)
        {
            SocketClient.Instance.RequestAsyn("gamelogic.task.updateTask", j);
        }
        else if(JieSuanUIController.Instance.cur_model == Cur_Model.pvehelp || JieSuanUIController.Instance.cur_model == Cur_Model.pvphelp){
            SocketClient.Instance.RequestAsyn("gamelogic.task.updateTask", j);
        }
    }
    public void TaskProgress(int cmd, JSONNode j) {
        // finish_task is a list of task IDs: each daily task with a matching ID is marked
        // complete, and IDs with no matching task are ignored.
        SimpleJSON.JSONArray ja = j.HasField("finish_task") ? j.GetField("finish_task").list : null;
        if (ja != null)
        for (int i = 0; i < ja.Count; i++){
            int itemid = ja[i].n;
            foreach (TaskFactory t in CreateTask.Instance.mEveryDayTask) {
                if(itemid == t.task.ID){
                    t.isComplete = true;
                }
            }
        }
        SimpleJSON.JSONArray jaa = j.HasField("process_task") ? j.GetField("process_task").list : null;
        if (jaa != null)
        for (int i = 0; i < jaa.Count; i++)
        {
            // The matching task's progress is overwritten with value, not added to.
            int taskid = jaa[i].GetField("task_id").n;
            foreach (TaskFactory t in CreateTask.Instance.mEveryDayTask){
                if (taskid == t.task.ID) {
                    t.task.progress = jaa[i].GetField("value").n;
                }
            }
        }

        if (j.HasField("score")){
            resultscore = j.GetField("score").n;
        }
        if (j.HasField("coin"))
        {
            resultCoinAdd = j.GetField("coin").n;
        }
        if (j.HasField("level")) {
            resultlevel = j.GetField("level").n;
        }
        if (j.HasField("expAdd")) {
            resultexpAdd = j.GetField("expAdd").n;
        }
        if (j.HasField("curExp")) {
            resultexp = j.GetField("curExp").n;
        }
        if (j.HasField("levelAdd")) {
            resultlevelAdd = j.GetField("levelAdd").f;
        }
        if (j.HasField("coinAdd")) {
            resultcoinAddPrecentage = j.GetField("coinAdd").f;
        }
        if (j.HasField("activityAdd")) {
            resultActivityAdd = j.GetField("activityAdd").f;
        }
        if (j.HasField("petAdd")) {
            resultpetAdd = j.GetField("petAdd").f;
        }
        if (j.HasField("carAdd")) {
            resultcarAdd = j.GetField("carAdd").f;
        }
        if (j.HasField("oldLevel")) {
            resultoldLevel = j.GetField("oldLevel").n;
        }
        if (j.HasField("task_state"))
        {
            // The new state task ID is stored before CreateStateTask runs, so that call sees it.
            GameMessageMgr.Instance.currentStateTaskID = j.GetField("task_state").n;
            CreateTask.Instance.CreateStateTask();
        }
        
        // Another pass over process_task that skips entries lacking task_id or value.
        SimpleJSON.JSONArray jasa = j.HasField("process_task") ? j.GetField("process_task").list : null;
        if (jasa != null)
        for (int i = 0; i < jasa.Count; i++) {
            if (jasa[i].HasField("task_id")) {
                int ids = jasa[i].GetField("task_id").n;
                if (jasa[i].HasField("value")){
                    int jinduids = jasa[i].GetField("value").n;
                    foreach (TaskFactory t in CreateTask.Instance.mEveryDayTask) {
                        if (t.task.ID == ids) {
                            t.task.progress = jinduids;
                        }
                    }
                }
            }
        }
        ActivitySendMsg.Instance.UpdateProgress(TaskDeside.Instance.ActivityDeside());

        Helper.OnQuitGame();
        
        // The forced guide uses ShowUI and other cases use ChangeUI, both with ScaleInBack.
        if (CheckEnv.Instance.IsForceGuide) {
           UIMgr.Instance.ShowUI(UIMgr.UIType.JieSuan ,UIMgr.ActionType.ScaleInBack);
        } else {
           UIMgr.Instance.ChangeUI(UIMgr.UIType.JieSuan ,UIMgr.ActionType.ScaleInBack);
        }
        SoundManager.instance.bgmSound.Stop();
        SoundManager.instance.PlayingSound("Victory");
        SoundManager.instance.PlayingSound("Firework");
    }
    /// <summary>
    /// Copies GetBossProfs indices 0 to 4 into the five drop fields, so the array must hold at
    /// least five entries.
    /// </summary>
    public void GetRewardData()
    {
        //计算BOSS战斗获得奖励

        LabaData = BossLoader.Instance.bossCombat.GetBossProfs[0];
        YaoShuiData =BossLoader.Instance.bossCombat.GetBossProfs[1];
        ZuanShiData = BossLoader.Instance.bossCombat.GetBossProfs[2];
        JinBiData = BossLoader.Instance.bossCombat.GetBossProfs[3];
        ChouJiangQuanData = BossLoader.Instance.bossCombat.GetBossProfs[4];

        Debug.Log("药水数量" + YaoShuiData + "||钻石数量" + ZuanShiData + "||金币数量" + JinBiData + "||抽奖券数量" + ChouJiangQuanData + "||喇叭数量" + LabaData);
    }
}
