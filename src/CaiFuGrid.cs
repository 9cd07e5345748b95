/*
 * Builds the wealth ranking list. Start sends the ranking request and shows the loading indicator.
 * ReceiveCaifuRank is registered only while the object is enabled, and it turns the reply into one
 * CaiFuItem row per entry under this grid. The reply's first array element is the player's own
 * entry and is keyed 0, so after sorting it becomes the first row created; later elements are
 * keyed by their rank field. HandOver carries a pending layout pass from the handler to the next
 * Update.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;
using MyNet;

public class CaiFuGrid : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently awakened instance.
    /// </summary>
    public static CaiFuGrid Instance;
    GameObject m_Grid;

    public bool HandOver = false;
    /// <summary>
    /// Rank of the player's own entry, read from element 0. It stays -1 until a reply carrying it
    /// arrives, and it is passed to every row created.
    /// </summary>
    int SelfMingCi = -1;
    void OnEnable()
    {
        GameMsgHandler.Instance.AddCustomHandler("gamelogic.rank.getCreditRank", ReceiveCaifuRank);
    }
    void OnDisable()
    {
        GameMsgHandler.Instance.RemoveCustomHandler("gamelogic.rank.getCreditRank", ReceiveCaifuRank);
    }
    void Awake()
    {
        Instance = this;
        m_Grid = transform.gameObject;
    }
    void Start()
    {
        // OnEnable runs before Start, so the handler is already registered when this request goes
        // out.
        RankingConnect.Instance.SendRankingMSG(GAME_RANK_TYPE.CaiFu_RANK_POINT);

        UIMgr.Instance.ShowNetLoading();
    }
    void ReceiveCaifuRank(int cmd, JSONNode j)
    {
        
        Dictionary<int, JSONNode> RankDic = new Dictionary<int, JSONNode>();

        // The leftTime value is multiplied by 1000 before being stored, and the pending-request
        // flag is cleared.
        if (j.HasField("leftTime"))
        {
            RankingParas.Instance.RankCaiFuLeftTime = j.GetField("leftTime").n * 1000;
            RankingParas.Instance.ReqRankCaiFu = false;
        }

        if (j.HasField("array"))
        {
            ClearGridChildrens();
            JSONNode array = j.GetField("array");
            if (array != null && array.type == typeof(JSONArray))
            {
                if (array.Count != 0)
                {
                    JSONNode[] js = array.list.ToArray();
                    // Element 0 is keyed 0 whatever its own rank field says; a later element whose
                    // rank repeats an existing key makes Dictionary.Add throw.
                    RankDic.Add(0, js[0]);
                    for (int i = 1; i < js.Length;i++)
                    {
                        if (js[i].HasField("rank"))
                        {
                            int RankNum = js[i].GetField("rank").n;
                            RankDic.Add(RankNum, js[i]);
                        }
                    }
                }
            }
            // Rows are only added after this point, so this immediate Reposition lays out an empty
            // grid; the flag makes Update reposition again next frame, once the new rows exist.
            HandOver = true;
            m_Grid.GetComponent<UIGrid>().Reposition();
            UIMgr.Instance.HideNetLoading();
        }
        // Sorting puts key 0 first, so SelfMingCi is set from the own entry before any row is
        // built. Without an array field the dictionary stays empty and nothing is drawn.
        List<int> ranks = new List<int>(RankDic.Keys);
        ranks.Sort();
        foreach (int i in ranks)
        {
            JSONNode js = RankDic[i];
            if (js.HasField("user_id")
                    && js.HasField("avatar_id")
                    && js.HasField("vip")
                    && js.HasField("credit")
                    && js.HasField("level"))
            {
                int user_id = js.GetField("user_id").n;
                string name = js.GetField("nick_name").str;
                int head = js.GetField("avatar_id").n;
                int score = js.GetField("credit").n;
                int level = js.GetField("level").n;
                int vip = 0;
                if (js.HasField("vip"))
                {
                    vip = js.GetField("vip").n;
                }

                if (i == 0)
                {
                    if (js.HasField("rank"))
                        SelfMingCi = js.GetField("rank").n;
                }
                setItem(user_id, vip, name, score, head, i, level);
            }
        }
    }

    public bool isHandOver()
    {
        return HandOver;
    }

    void setItem(int user_id, int vip,string name, int score, int head,int id , int level)
    {
        GameObject _ChildCaiFu = Instantiate(Resources.Load("UI/Ranking/CaiFuItem")) as GameObject;
        _ChildCaiFu.GetComponent<CaiFuItem>().SetItem(user_id, vip, name, score, head, id, level, SelfMingCi);
        ExClass.AddChild(m_Grid, _ChildCaiFu);
        _ChildCaiFu.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    void ClearGridChildrens()
    {
        for (int i = 0; i < m_Grid.transform.childCount; i++)
        {
            Transform childT = m_Grid.transform.GetChild(i);
            // Deactivating hides the row at once, since Destroy only takes effect at the end of
            // the frame.
            childT.gameObject.SetActive(false);
            Destroy(childT.gameObject);
        }
    }

    void Update()
    {
        if (HandOver)
        {
            m_Grid.GetComponent<UIGrid>().Reposition();
            HandOver = false;
            return;
        }
    }
}
