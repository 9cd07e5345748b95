/*
 * Fetches the challenge leaderboard over the socket, turns each returned row into a ChallengeData
 * entry, and feeds the entries into the pooled rows of a recycling scroll view. Start sends the
 * list request, and the reply reaches OnRoleMsg only while EnableBind has registered the handlers;
 * DisableBind removes the same three. The scroll view calls back into SetChallengeInfo to fill a
 * row, which maps a data index onto one of the fixed row slots by modulo. RequireChallenge sends a
 * challenge outcome, and the reply in OnChallenge updates the daily win count and the fields of
 * role.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// One leaderboard row; the public constructor fills every field, and the constructor without
/// parameters is private.
/// </summary>
class ChallengeData
{
    public int user_id;
    public int avatarId;
    public string avatarName;
    public int maxScore;
    public float maxDistance;

    private ChallengeData()
    {
        user_id = 0;
        avatarId = 0;
        avatarName = string.Empty;
        maxScore = 0;
        maxDistance = 0;
    }

    public ChallengeData(int user_id, int avatarId, string avatarName, int maxScore, float maxDistance)
    {
        this.user_id = user_id;
        this.avatarId = avatarId;
        this.avatarName = avatarName;
        this.maxScore = maxScore;
        this.maxDistance = maxDistance;
    }
}

/// <summary>
/// Instance is set in Awake, so other scripts can reach it only after this object has woken.
/// </summary>
public class ChallengeController : BinderHost
{
    public static ChallengeController Instance;

    /// <summary>
    /// 挑战子项
    /// </summary>
    public ChallengeItem[] m_SubChallengeScroll;
    /// <summary>
    /// SetChallengeInfo indexes m_SubChallengeScroll by iIndex modulo this number, so it must not
    /// exceed that array's length.
    /// </summary>
    public int m_iSubScrollNum = 5;

    /// <summary>
    /// 挑战列表
    /// </summary>
    private List<ChallengeData> m_ListChallenge = new List<ChallengeData>();

    /// <summary>
    /// 挑战列表滚动条
    /// </summary>
    public UIChallengeScrollView m_ChallengeScrollView;

    public GAMEMODEL type;
    public int score;
    public int user_id;

    /// <summary>
    /// 胜利次数
    /// </summary>
    public int m_win_count;

    public RoleMsg role;

    void Awake()
    {
        Instance = this;
    }

    public override void Start()
    {
        base.Start();
        // Sends the request after the base setup; the reply comes later through OnRoleMsg, not as
        // a return value.
        GetChallengeList();
    }

    public void FreshChallengeList()
    {
        m_ChallengeScrollView.RefreshData();
        m_ChallengeScrollView.UpdateListItem(m_ListChallenge.Count);
    }
    public override void OnEnable()
    {
        base.OnEnable();
    }

    /// <summary>
    /// 发送请求，获取挑战列表
    /// </summary>
    public void GetChallengeList()
    {
        MyNet.SocketClient.Instance.RequestAsyn("gamelogic.challenge.list", null);
    }

    /// <summary>
    /// 设置具体的挑战列表的子项信息
    /// </summary>
    /// <param name="iIndex"></param>
    public void SetChallengeInfo(int iIndex)
    {
        // With 5 slots, data index 7 goes to slot 2, while the row text still comes from list
        // entry 7.
        int index = iIndex % m_iSubScrollNum;

        // The guard compares the slot number, not iIndex, with the list size; with 3 entries,
        // slots 0 to 2 are filled and slots 3 and 4 return early.
        if (index >= m_ListChallenge.Count)
        {
            return;
        }
        m_SubChallengeScroll[index].ShowInfo(
            m_ListChallenge[iIndex].user_id,
                m_ListChallenge[iIndex].avatarId,
            m_ListChallenge[iIndex].avatarName,
            m_ListChallenge[iIndex].maxScore,
            m_ListChallenge[iIndex].maxDistance);   
    }

    public override void EnableBind()
    {
        base.EnableBind();
        // Each route name is paired with one handler, and DisableBind removes these same
        // delegates, so the two lists must change together.
        MyNet.GameMsgHandler.Instance.AddCustomHandler("gamelogic.challenge.list", OnRoleMsg);
        MyNet.GameMsgHandler.Instance.AddCustomHandler("gamelogic.challenge.challenge", OnChallenge);
        MyNet.GameMsgHandler.Instance.AddCustomHandler("gamelogic.challenge.result", OnResult);

    }

    public override void DisableBind()
    {
        base.DisableBind();
        MyNet.GameMsgHandler.Instance.RemoveCustomHandler("gamelogic.challenge.list", OnRoleMsg);
        MyNet.GameMsgHandler.Instance.RemoveCustomHandler("gamelogic.challenge.challenge", OnChallenge);
        MyNet.GameMsgHandler.Instance.RemoveCustomHandler("gamelogic.challenge.result", OnResult);
    }


    public void OnRoleMsg(int cmd, JSONNode j)
    {
        JSONNode jsonArray = j;
        // Anything other than a JSON array is ignored, which leaves both the list and the view
        // untouched.
        if(jsonArray != null && jsonArray.type == typeof(JSONArray))
        {
            SimpleJSON.JSONNode[] jsonArraynodes = jsonArray.list.ToArray();

            for(int i = 0; i < jsonArraynodes.Length; ++i)
            {
                // Missing fields fall back to an empty name and zeros, so a partial row still
                // produces an entry.
                string challengeName = string.Empty;
                float maxDistance = 0;
                int maxScore = 0;
                int avatarId = 0;
                int user_id = 0;

                if(jsonArraynodes[i].HasField("nick_name"))
                {
                    challengeName = jsonArraynodes[i].GetField("nick_name").str;
                }
                if(jsonArraynodes[i].HasField("max_distance"))
                {
                    maxDistance = jsonArraynodes[i].GetField("max_distance").f;
                }
                if (jsonArraynodes[i].HasField("max_score"))
                {
                    maxScore = jsonArraynodes[i].GetField("max_score").n;
                }
                if (jsonArraynodes[i].HasField("avatar_id"))
                {
                    avatarId = jsonArraynodes[i].GetField("avatar_id").n;
                }
                if (jsonArraynodes[i].HasField("user_id"))
                {
                    user_id = jsonArraynodes[i].GetField("user_id").n;
                }
               
                // Entries are appended without clearing the list, so each reply adds its rows
                // after the ones already stored.
                m_ListChallenge.Add(new ChallengeData(user_id, avatarId, challengeName, maxScore, maxDistance));
            }

            // RefreshData fills the pooled rows, then UpdateListItem resets their names and shows
            // only as many rows as there are entries.
            m_ChallengeScrollView.RefreshData();
            m_ChallengeScrollView.UpdateListItem(m_ListChallenge.Count);
        }
    }

    public void OnChallenge(int cmd, JSONNode j)
    {
        // Starts at -1 so a reply without a result field counts as a failure; only 0 lets the
        // method continue.
        int result = -1;
        if(j.HasField("result"))
        {
            result = j.GetField("result").n;
        }
        if(result != 0)//没有挑战成功
        {
            Debug.Log("出错~");
            return;
        }

        JSONNode jsonArray = j;
        if (jsonArray != null && jsonArray.type == typeof(JSONArray))
        {
            SimpleJSON.JSONNode[] jsonArraynodes = jsonArray.list.ToArray();

            for (int i = 0; i < jsonArraynodes.Length; ++i)
            {
                string challengeName = string.Empty;
                float maxDistance = 0;
                int maxScore = 0;
                int avatarId = 0;

                if (jsonArraynodes[i].HasField("avatarName"))
                {
                    challengeName = jsonArraynodes[i].GetField("avatarName").str;
                }
                if (jsonArraynodes[i].HasField("avatarName"))
                {
                    maxDistance = jsonArraynodes[i].GetField("avatarName").f;
                }
                if (jsonArraynodes[i].HasField("avatarName"))
                {
                    maxScore = jsonArraynodes[i].GetField("avatarName").n;
                }
                if (jsonArraynodes[i].HasField("avatarName"))
                {
                    avatarId = jsonArraynodes[i].GetField("avatarName").n;
                }
            }

            m_ChallengeScrollView.RefreshData();
            m_ChallengeScrollView.UpdateListItem(m_ListChallenge.Count);
        }

        // The win count and role fields are read from the top level of the reply, each only when
        // present, so absent fields keep their earlier values.
        if(j.HasField("today_challenge_num"))
        {
            m_win_count = j.GetField("today_challenge_num").n;
        }
        if(j.HasField("role_id"))
        {
            // role must be assigned whenever a reply carries any of these role fields.
            role.role_id = j.GetField("role_id").n;
        }
        if(j.HasField("head_id"))
        {
            role.head_id = j.GetField("head_id").n;
        }
        if (j.HasField("body_id"))
        {
            role.body_id = j.GetField("body_id").n;
        }
        if (j.HasField("leg_id"))
        {
            role.leg_id = j.GetField("leg_id").n;
        }
    }

    public void OnResult(int cmd, JSONNode j)
    {
        // A result reply is parsed as a list reply, so its rows are appended to the current list.
        OnRoleMsg(cmd, j);
    }

    public void RequireChallenge(int max_score, int score_dis,int id, int success)
    {
        // The four values go out as one object, and the reply arrives later in OnChallenge.
        JSONObject j = new JSONObject(JSONObject.Type.OBJECT);
        j.AddField("max_score", max_score);
        j.AddField("score_dis", score_dis);
        j.AddField("user_id", id);
        j.AddField("success", success);
        MyNet.SocketClient.Instance.RequestAsyn("gamelogic.challenge.challenge", j);
    }

    public void SetType(int score, int user_id)
    {
        // Switches the mode to JingXiangModel and stores the score and user id for later readers.
        type = GAMEMODEL.JingXiangModel;
        this.score = score;
        this.user_id = user_id;
    }


}
