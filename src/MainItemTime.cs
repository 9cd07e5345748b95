/*
 * Shows countdown widgets for buffs and pet skills in a UI grid, one per Item key, and ticks each
 * down once per second. ShowItem either restarts an existing widget or instantiates a new one,
 * sets its icon and registers it in three dictionaries keyed by the same Item; ShowItem's eviction
 * step and ClearAllBuff remove entries from all three together. FixedUpdate reads those maps each
 * physics step, hiding one child sprite per elapsed second and updating the widget's number label.
 * MainItemWidget holds each widget's countdown state.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainItemTime : MonoBehaviour {
    /// <summary>
    /// The three maps share keys: every Item present in one is added to and removed from the others
    /// in the same step.
    /// </summary>
    public Dictionary<Item,GameObject> mItemMap = new Dictionary<Item, GameObject>();
    public Dictionary<Item, float> mShowTimeMap = new Dictionary<Item, float>();
    public Dictionary<Item, MainItemWidget> mWidgetMap = new Dictionary<Item, MainItemWidget>();

	private static MainItemTime sInstance ;

    /// <summary>
    /// Running clock summed from fixed steps while any widget exists; widgets store their start
    /// against it.
    /// </summary>
    public float mElapTime;
    List<string> m_AddressList = new List<string>
    {
            "Chongw_icon_04",
            "Chongw_icon_05",
            "Chongw_icon_02",
            "Chongw_icon_03",
            "Chongw_icon_06",
            "Chongw_icon_01",
			"Chongw_icon_07",
			"Chongw_icon_09",
			"Chongw_icon_08",
    };
    List<string> m_AddressListBuff = new List<string>
    {
            "butt_daoju_02",
            "Xians_icon_01",
            "Xians_icon_08",
            "butt_daoju_08",
            "Xians_icon_02",
            "Xians_icon_09",
            "Xians_icon_08",
            "Xians_icon_04",
            "Xians_icon_08",
            "butt_daoju_03",
    };

    public bool _isPetSkill = false;

    /// <summary>
    /// Values index the icon lists: values 0 to 8 pick from m_AddressList, higher values from
    /// m_AddressListBuff.
    /// </summary>
    public enum Item
    {
		//Buff
        SpeedUp = 0,
        DoubelGold,
		Collect,
		Defence,
		invincible,
		Sprint,
		BlackWhite,
		ObsToCoin,
		TheWave,
		Revert,
		AngelWing,
		Jump,
		BambooCopter,
    }

    void Awake()
    {
        sInstance = this;
    }

    public void ShowItem(Item i, float time)
    {
        // Nothing is shown unless the main UI scene exists.
        if (!UIMgr.Instance.IsExistScene(UIMgr.UIType.Main_UI))
        {
            return;
        }
        // A repeat show reactivates every countdown sprite and resets the widget's clock and step,
        // restarting the countdown with the duration stored when first shown.
        if (mItemMap.ContainsKey(i))
        {
            MainItemWidget item = mItemMap[i].GetComponent<MainItemWidget>();

            //显示图片
            for (int j = 0; j < item.mSprite.transform.childCount; j++)
            {
                item.mSprite.transform.GetChild(j).gameObject.SetActive(true);
            }
            item.Begin_time = 0.0f;
            item.CurState = 1;
            return;
        }

        GameObject temp = Instantiate(Resources.Load<GameObject>("UI/Main/Item"));
        MainItemWidget w = temp.GetComponent<MainItemWidget>();
        // the items past the pet skills' icons take the buff icons, which run from Defence to the bamboo copter's (butt_daoju_03, as SkillUI)
        w.mIcon.GetComponent<UISprite>().spriteName = (int)i < m_AddressList.Count ? m_AddressList[(int)i] : m_AddressListBuff[(int)i - (int)Item.Defence];
        mItemMap.Add(i, temp);
        mShowTimeMap.Add(i, time);
        mWidgetMap.Add(i, temp.GetComponent<MainItemWidget>());
        // With four widgets already present, the one at child index 3 is destroyed and its entries
        // removed from all three maps before the new one is added.
        if (transform.childCount == 4)
        {
            GameObject old = transform.GetChild(3).gameObject;
            foreach (KeyValuePair<Item, GameObject> kv in mItemMap)
            {
                if (kv.Value == old)
                {
                    mItemMap.Remove(kv.Key);
                    mShowTimeMap.Remove(kv.Key);
                    mWidgetMap.Remove(kv.Key);
                    // Leaving the loop right after removal matters, since continuing to enumerate
                    // a Dictionary changed during enumeration throws.
                    break;
                }
            }
            Destroy(old);
        }
        ExClass.AddChild(gameObject, temp);
        temp.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        transform.GetComponent<UIGrid>().Reposition();
    }

    public void CloseItem(Item i)
    {
       
    }

    void FixedUpdate()
    {
        if (mItemMap.Count > 0)
        {
            mElapTime += Time.fixedDeltaTime;
            foreach(Item item in mItemMap.Keys)
            {
                float TotalTime = mShowTimeMap[item];
                // For any nonzero duration this is 1, so the countdown advances one step per
                // second.
                float sleeptime = mShowTimeMap[item] / mShowTimeMap[item];
                MainItemWidget w = mWidgetMap[item];
                // A zero Begin_time marks a widget not yet started; it is stamped with the current
                // clock here.
                if (w.Begin_time == 0.0f)
                {
                    w.Begin_time = mElapTime;
                }
                if (w.CurState <= mShowTimeMap[item])
                {
                    // Example with duration 5: after 1 second the left side is 2, above CurState
                    // 1, so the label shows 4 and child 4 is hidden; the fifth step shows 0, hides
                    // child 0 and CurState becomes 6, ending the countdown.
                    if ((int)((mElapTime - w.Begin_time) / sleeptime + 1) > w.CurState)
                    {
                        w._labelnum.text = ((int)(mShowTimeMap[item] - w.CurState)).ToString();
                        if (w.mSprite)
                        {
                            Transform t = w.mSprite.transform.GetChild((int)mShowTimeMap[item] - w.CurState);
                            if (t)
                            {
                                t.gameObject.SetActive(false);
                            }
                        }
                        w.CurState++;
                    }
                }
            }
        }
    }

    public void ClearAllBuff()
    {
        // Every grid child is destroyed and all three maps emptied, so no stale key points at a
        // destroyed widget.
        for (int i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
        mItemMap.Clear();
        mShowTimeMap.Clear();
        mWidgetMap.Clear();
    }

	public static MainItemTime Instance{
		get { return sInstance; }
	}
}
/// <summary>
/// Per-widget countdown state; CurState starts at 1, the same value ShowItem resets it to, and
/// mSprite is not looked up here.
/// </summary>
public class MainItemWidget : MonoBehaviour
{
    private float m_begin_time;
    private int m_cur_state = 1;
    public GameObject mIcon;
    public GameObject mSprite;
    public UILabel _labelnum;

    void Awake()
    {
        mIcon = transform.FindChild("icon").gameObject;
        _labelnum = transform.Find("label_num").gameObject.GetComponent<UILabel>();
    }

    public int CurState
    {
        get
        {
            return m_cur_state;
        }

        set
        {
            m_cur_state = value;
        }
    }

    public float Begin_time
    {
        get
        {
            return m_begin_time;
        }

        set
        {
            m_begin_time = value;
        }
    }
}
