/*
 * Shows the month's continuous and cumulative sign-in rewards as two rows of five icons, and
 * lights each slot's marker as the sign-in counts grow. Start fills both UIGrids with five sprite
 * slots before UpdateReward runs, because UpdateReward and Update reach the slots by child index 0
 * to 4. UpdateReward takes icon names from the reward row for the current year and month. Update
 * polls SignRootNode's counters every frame and only ever turns markers on.
 */
using UnityEngine;
using System.Collections.Generic;

public class SignReward
{
    public int itemID;
    public int count;
}

public class Reward : MonoBehaviour 
{
    /// <summary>
    /// Set in Awake, so it points to the most recently awoken instance.
    /// </summary>
    public static Reward Instance;
    public GameObject continuous;
    public GameObject cumulative;
    /// <summary>
    /// Highest marker count already shown for each row, so Update only touches the slots when a
    /// count rises.
    /// </summary>
    int saveStateCon = 0;
    int saveStateCum = 0;
    List<SignReward> saveList = new List<SignReward>();
    public Dictionary<int, ALLGameTables.ItemTable> indexItem = new Dictionary<int, ALLGameTables.ItemTable>();

    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        for (int i = 0; i < 5; i++)
        {
            // Two copies per pass give each grid five children. The localScale reset after
            // AddChild keeps every slot at unit size.
            GameObject go = Instantiate(Resources.Load("UI/LogIn/Sprite")) as GameObject;
            GameObject go2 = Instantiate(Resources.Load("UI/LogIn/Sprite")) as GameObject;
            ExClass.AddChild(continuous, go);
            ExClass.AddChild(cumulative, go2);
            go.transform.localScale = new Vector3(1, 1, 1);
            go2.transform.localScale = new Vector3(1,1,1);
        }
        ////奖励
        continuous.GetComponent<UIGrid>().Reposition();
        cumulative.GetComponent<UIGrid>().Reposition();
        UpdateReward();
    }

    public void UpdateReward()
    {
        // The month key is year*100+month, so month 7 appends 07 to the year.
        int date = GameClock.Instance.GetYear() * 100 + GameClock.Instance.GetMonth();
        List<int> continu = new List<int>();
        List<int> tatol = new List<int>();
        // For a month with no row, both lists stay empty, the loop below runs zero times and the
        // icons keep their old names.
        if (JsonReadClass.Instance.mSignRwardMap.ContainsKey(date))
        {
            continu = JsonReadClass.Instance.mSignRwardMap[date].Continue;
            tatol = JsonReadClass.Instance.mSignRwardMap[date].Total;

        }
        // Stops at the shortest of five, Continue and Total. A Continue list longer than Total
        // still shows only as many items as Total has.
        for (int i = 0; i < 5 && i < continu.Count && i < tatol.Count; i++)
        {
            int itemID = continu[i];
            // Ids below 99999 take their icon from the special item map and larger ids from the
            // equipment table. An id missing from either map throws here.
            if (itemID < 99999)
            {
                continuous.transform.GetChild(i).GetComponent<UISprite>().spriteName = JsonReadClass.Instance.mSpecialItemMap[itemID].Icon;
            }
            else
            {
                //继续奖励的装备
                continuous.transform.GetChild(i).GetComponent<UISprite>().spriteName = ALLGameTables.ReadAllTables.Instance.EquipTables[itemID].Icon;
            }

            int itemID2 = tatol[i];
            if (itemID2 < 99999)
            {
                //累计掉落的物品
                cumulative.transform.GetChild(i).GetComponent<UISprite>().spriteName = JsonReadClass.Instance.mSpecialItemMap[itemID2].Icon;
            }
            else
            {
                //累计掉落的装备
                cumulative.transform.GetChild(i).GetComponent<UISprite>().spriteName = ALLGameTables.ReadAllTables.Instance.EquipTables[itemID2].Icon;
            }
        }
            ////奖励
            continuous.GetComponent<UIGrid>().Reposition();
            cumulative.GetComponent<UIGrid>().Reposition();
    }

    void Update()
    {
        // One marker per five sign-ins, capped at five. A count of 12 gives 2, so the markers of
        // slots 0 and 1 are switched on.
        int continuousState = SignRootNode.Instance.mContinuousCount / 5;

        int cumulativeState = SignRootNode.Instance.mCumulativeCount / 5;

        if (continuousState > 5)
        {
            continuousState = 5;
        }

        if (cumulativeState > 5)
        {
            cumulativeState = 5;
        }
        // Markers are only activated, never hidden, so a count that drops leaves earlier markers
        // on.
        if (continuousState > saveStateCon)
        {
            for (int i = 0; i < continuousState && i < 5; i++)
            {
                continuous.transform.GetChild(i).transform.GetChild(0).gameObject.SetActive(true);
            }
            saveStateCon = continuousState;
        }
        if (cumulativeState > saveStateCum)
        {
            // The cap of five above keeps this index within the five slots made in Start.
            for (int i = 0; i < cumulativeState; i++)
            {
                cumulative.transform.GetChild(i).transform.GetChild(0).gameObject.SetActive(true);
            }
            saveStateCum = cumulativeState;
        }
    } 
}
