/*
 * Fills a UI grid with challenge entries fetched from the server. While the grid is enabled it
 * listens for "gamelogic.challenge.list" replies, and Start sends one request under that name with
 * no payload. Each element of the reply array becomes an AIChallengeItemData. For each one, a
 * prefab loaded from Resources is instantiated, filled and parented under this object, and the
 * grid is repositioned once after the loop.
 */
using UnityEngine;
using System.Collections.Generic;

public class AIChallangeGrid : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently woken grid is the one exposed.
    /// </summary>
    public static AIChallangeGrid Instance;

    private List<AIChallengeItemData> mChallengeDatas = new List<AIChallengeItemData>();

    private UIGrid mGrid;

    void Awake()
    {
        Instance = this;
        mGrid = GetComponent<UIGrid>();
    }

    void OnEnable()
    {
        Debug.Log("AddCustomHandler:gamelogic.challenge.list");
        // The same delegate is removed in OnDisable, so a disabled grid ignores replies.
        MyNet.GameMsgHandler.Instance.AddCustomHandler("gamelogic.challenge.list", OnReceiveChallangeData);
    }

    void OnDisable()
    {
        MyNet.GameMsgHandler.Instance.RemoveCustomHandler("gamelogic.challenge.list", OnReceiveChallangeData);
    }

    void Start()
    {
        Debug.Log("RequestAsyn:gamelogic.challenge.list");
        MyNet.SocketClient.Instance.RequestAsyn("gamelogic.challenge.list", null);
    }

    void OnReceiveChallangeData(int cmd, SimpleJSON.JSONNode j)
    {
        Debug.Log("OnReceiveChallangeData");
        Debug.Log(j);

        var node = j;

        // A null reply, or one that is not a JSON array, changes nothing. Entries are never
        // cleared, so a second reply appends another set of items.
        if (node != null && node.type == typeof(SimpleJSON.JSONArray))
        {
            SimpleJSON.JSONArray array = node.list;
            for (int i = 0; i < array.Count; i++)
            {
                AIChallengeItemData itemData = new AIChallengeItemData();
                itemData.UserId = array[i].GetField("user_id").n;
                itemData.MaxScore = array[i].GetField("max_score").n;
                itemData.MaxDistance = array[i].GetField("max_distance").n;
                itemData.NickName = (string)array[i].GetField("nick_name");
                itemData.HeadIconId = array[i].GetField("avatar_id").n;
                SetItem(itemData);
            }

            // Repositioning once after all items are added lays out the whole batch in a single
            // pass.
            mGrid.GetComponent<UIGrid>().Reposition();
        }
    }

    private void SetItem(AIChallengeItemData itemData)
    {
        GameObject challengeItem = GameObject.Instantiate(Resources.Load("UI/AI/ChallengeItem")) as GameObject;

        challengeItem.GetComponent<AIChallengeItem>().SetItem(itemData);

        gameObject.AddChild(challengeItem);
        // Scale is set to one after parenting so each entry keeps unit size under the grid.
        challengeItem.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
