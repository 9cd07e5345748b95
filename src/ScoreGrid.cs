/*
 * Fills the score ranking grid from the server's getScoreRank reply. The handler is registered
 * only while the object is enabled, and Start sends the first request. Each reply updates the
 * score countdown on RankingParas, hides the old rows and creates one ScoreItem per valid entry.
 * The first array entry takes slot 0 and the rest take the slot given by their rank, and that
 * order decides which row is treated as the player's own.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using MyNet;

/// <summary>
/// 封神榜的父节点类，用于管理总节点
/// 设置选项的属性
/// </summary>
public class ScoreGrid : MonoBehaviour
{
    #region Method

    public static ScoreGrid Instance;
    public int UserID;

    GameObject m_Grid;
    public bool HandOver = false;

    /// <summary>
    /// Rank of the slot 0 entry, passed to every row; -1 until a reply supplies one.
    /// </summary>
    private int SelfMingCi = -1;
    public UILabel Ranking;

    void OnEnable()
    {
        // Paired with the removal in OnDisable, so a disabled grid builds no rows from replies.
        GameMsgHandler.Instance.AddCustomHandler("gamelogic.rank.getScoreRank", ReceiveScoreRank);

    }
    void OnDisable()
    {
        GameMsgHandler.Instance.RemoveCustomHandler("gamelogic.rank.getScoreRank", ReceiveScoreRank);
    }
    void Awake()
    {
        Instance = this;
        m_Grid = this.transform.gameObject;
    }
	void Start () 
    {
        RankingConnect.Instance.SendRankingMSG(GAME_RANK_TYPE.FengShu_RANK_POINT);
        UIMgr.Instance.ShowNetLoading();        
	}
    /// <summary>
    /// 接收消息
    /// </summary>
    void ReceiveScoreRank(int cmd, JSONNode j)
    {                
		Dictionary<int, JSONNode> dict = new Dictionary<int, JSONNode>();

		if (j.HasField("leftTime"))
		{
			// leftTime arrives in seconds and the countdown runs in milliseconds, so 30 becomes
			// 30000; clearing ReqRankScore lets the countdown request again when it next reaches
			// zero.
			RankingParas.Instance.RankScoreLeftTime = j.GetField("leftTime").n * 1000;
			RankingParas.Instance.ReqRankScore = false;
		}
        //取出消息中数据，取出后进行展示
		if (j.HasField("array"))
		{
			// Old rows are deactivated and destroyed, so they leave the grid by the end of the frame.
			ClearGridChildrens();

			JSONNode items = j.GetField("array");

			if (items != null && items.type == typeof(JSONArray) && items.Count != 0)
			{
				JSONNode[] jStore = items.list.ToArray();

                //最高的排名为0
                dict.Add(0, jStore[0]);

                // Later entries need a rank field and are keyed by it, so two entries with the
                // same rank make Add throw.
                for (int i = 1; i < jStore.Length; i++)
                {                    
                    if (jStore[i].HasField("rank"))
                    {
                        int iRank = jStore[i].GetField("rank").n;
                        dict.Add(iRank, jStore[i]);
                    }
                }
			}            
            
            // Rows are added after this Reposition, so HandOver makes Update lay out the grid
            // again on the next frame with the new rows in place.
            HandOver = true;
            
            m_Grid.GetComponent<UIGrid>().Reposition();
            UIMgr.Instance.HideNetLoading();
           
		}

        // Keys are read in rank order, the own entry (0) first; entries missing user_id, avatar_id,
        // max_score or level get no row.
        List<int> ranks = new List<int>(dict.Keys);
        ranks.Sort();
        foreach (int i in ranks)
        {
            JSONNode jStore = dict[i];
            if (jStore.HasField("user_id") && jStore.HasField("avatar_id") && jStore.HasField("max_score") && jStore.HasField("level"))
            {
                int user_id = jStore.GetField("user_id").n;
                UserID = user_id;
                string name = jStore.GetField("nick_name").str;
                int head = jStore.GetField("avatar_id").n;
                int score = jStore.GetField("max_score").n;
                int level = jStore.GetField("level").n;
                int vip = 0;
                if (jStore.HasField("vip"))
                {
                    vip = jStore.GetField("vip").n;
                }
                // Slot 0 is handled first, so SelfMingCi is set before any other row is built.
                if (i==0)
                {
                    if (jStore.HasField("rank"))
                    {
                        SelfMingCi = jStore.GetField("rank").n;
                    }
                }
                Debug.Log(user_id+"|"+(jStore.HasField("rank") ? jStore.GetField("rank").n.ToString() : ""));

                setItem(user_id, vip, name, score, head, i, level);
            }
        }			
    }

    public bool isHandOver()
    {
        return this.HandOver;
    }

    /// <summary>
    /// 展示一个item
    /// </summary>
    /// <param name="name"></param>
    /// <param name="score"></param>
    void setItem(int user_id, int vip, string name, int score, int head, int id ,int levelhaoyou)
    {
        GameObject item = Instantiate(Resources.Load("UI/Ranking/ScoreItem")) as GameObject;
        item.GetComponent<ScoreItem>().SetItem(user_id,vip,name, score, head, id,levelhaoyou,SelfMingCi);
        ExClass.AddChild(this.m_Grid, item);
        // Scale is reset after parenting so the row shows at its prefab size.
        item.transform.localScale = new Vector3(1, 1, 1);
    }

    //Clear 原来的childrens
    private void ClearGridChildrens()
    {
        for (int i = 0; i < m_Grid.transform.childCount; i++)
        {
            Transform trans = m_Grid.transform.GetChild(i);
            if (trans.gameObject)
            {
                trans.gameObject.SetActive(false);
                Destroy(trans.gameObject);
            }
        }
    }

    
    void Update()
    {

        if(HandOver == true)
        {
            m_Grid.GetComponent<UIGrid>().Reposition();
            HandOver = false;            
            return;            
        }
    }
    #endregion
}
