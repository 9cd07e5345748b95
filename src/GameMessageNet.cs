/*
 * Lazily created singleton whose private constructor registers AcceptMsg for the
 * "gamelogic.signin.submit" route, so that handler is added when Instance is first read. SendMsg
 * assembles a JSON summary of the run from GameMessageMgr's per-run maps and ScoreMgr's distance,
 * coin and score totals.
 */
using UnityEngine;
using SimpleJSON;

public class GameMessageNet 
{
     //单例
    public static GameMessageNet sInstance;
    
    private GameMessageNet()
    {
        MyNet.GameMsgHandler.Instance.AddCustomHandler("gamelogic.signin.submit", AcceptMsg);
    }
    /// <summary>
    /// 发送客户端数据
    /// </summary>
    void SendMsg()
    {
        JSONObject obj = new JSONObject();
        JSONObject itemArray = new JSONObject();
        JSONObject actionArray = new JSONObject();
        JSONObject deathNodeArray = new JSONObject();
        JSONObject obstacleArray = new JSONObject();
        JSONObject GameData = new JSONObject();

        // One entry per item in mItemAllMap: "refresh" is its recorded value there and "get" is
        // its ItemMap count, or 0 when the item never entered ItemMap.
        foreach (int key in GameMessageMgr.Instance.mItemAllMap.Keys)
        {
            JSONObject itemObj = new JSONObject();
            itemObj.AddField("itemid", key);
            itemObj.AddField("refresh", GameMessageMgr.Instance.mItemAllMap[key]);
            if (GameMessageMgr.Instance.ItemMap.ContainsKey(key))
            {
                itemObj.AddField("get", GameMessageMgr.Instance.ItemMap[key]);
            }
            else
            {
                itemObj.AddField("get", 0);
            }
            itemArray.Add(itemObj);
        }
        // Each action becomes its own object with a single field named by the action key, unlike
        // the other arrays, which use fixed field names.
        foreach (string key in GameMessageMgr.Instance.playerActionMap.Keys)
        {
            JSONObject actionObj = new JSONObject();
            actionObj.AddField(key, GameMessageMgr.Instance.playerActionMap[key]);
            actionArray.Add(actionObj);
        }
        foreach (string key in GameMessageMgr.Instance.DeathNodeMap.Keys)
        {
            JSONObject deathNodeObj = new JSONObject();
            deathNodeObj.AddField("node", key);
            deathNodeObj.AddField("count", GameMessageMgr.Instance.DeathNodeMap[key]);
            deathNodeArray.Add(deathNodeObj);
        }
        foreach (ItemCreator.TypeObstacle key in GameMessageMgr.Instance.obstacleItemMap.Keys)
        {
            JSONObject obstacleObj = new JSONObject();
            // The obstacle enum is sent as its integer value; distance below is likewise truncated
            // to an int.
            obstacleObj.AddField("itemId", (int)key);
            obstacleObj.AddField("count", GameMessageMgr.Instance.obstacleItemMap[key]);
            obstacleArray.Add(obstacleObj);
        }
        GameData.AddField("distance", (int)ScoreMgr.Instance.GetDistance());
        GameData.AddField("coin", ScoreMgr.Instance.GetSingleCoin());
        GameData.AddField("score", ScoreMgr.Instance.ResultScore());
        GameData.AddField("continue", GameMessageMgr.Instance.continueCount);
        obj.AddField("gamedata", GameData);
        obj.AddField("item", itemArray);
        obj.AddField("obstacle", obstacleArray);
        obj.AddField("action", actionArray);
        obj.AddField("death", deathNodeArray);
    }
    /// <summary>
    /// 接受服务器端的返回数据
    /// </summary>
    void AcceptMsg(int cmd, JSONNode j)
    {
        
    }
    #region
    /// <summary>
    /// 获取GameMessageNet单例
    /// </summary>
    public static GameMessageNet Instance
    {
        get {
            // Creates the instance, and so registers the handler, only on first access.
            if (sInstance == null)
            {
                sInstance = new GameMessageNet();
            }
            return sInstance; 
        }
    }
    #endregion
}
