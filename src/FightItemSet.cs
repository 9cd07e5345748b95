/*
 * 玩家ui界面上的道具设置
 */
using System;
using UnityEngine;
using System.Collections;

public class FightItemSet : MonoBehaviour {

    /// <summary>
    /// Sizes m_PropsControl in Awake and bounds every slot loop, so children named Props0 up to
    /// Props(n-1) must exist, e.g. Props0 to Props3 for the default 4; it must be set before Awake
    /// runs.
    /// </summary>
    public int m_iPropsNum = 4; //总的道具个数

    #region
    public GameObject[] m_SetRank;
    /// <summary>
    /// Local id of the item currently held, -1 until an item arrives; the server callbacks briefly
    /// hold the raw server id here before converting it.
    /// </summary>
    private int m_ItemId = -1;
    /// <summary>
    /// Assigned in Awake, so other code reaches whichever instance awoke last.
    /// </summary>
    public static FightItemSet Instance;

    public UILabel m_ScoreLable;
    public UILabel m_CoinLable;
    private UILabel m_DisLable;

    public GameObject[] m_PropsControl;
    public GameObject m_ItemBtn;
    private GameObject mPetSkillUIItem;  //小面皮皮祈技能按钮
    private GameObject m_BoomCount;
    private GameObject m_Combo;
    private GameObject[] m_ComboCount;

    /// <summary>
    /// True until the first GetDaojuHezi call, which takes the opening VIP path instead of sending
    /// a server request.
    /// </summary>
    public bool kaichang = true;
    public GameObject baboeffect;
    public GameObject daojueffect;
    public GameObject wenhaoeffect;

    public UISprite ItemAlarm;//警告

    #endregion

	#region
	//服务器下发的道具ID转换为本地道具ID
	public int changItemId(int itemId)
	{
		// Maps server ids 802 to 810 onto local ids, e.g. 803 gives 1 and 808 gives 9; 810 and any
		// unlisted id both give 0, so the two can't be told apart afterwards.
		if (itemId == 802) {
			return 8;
		}
		if (itemId == 803) {
			return 1;
		}
		if (itemId == 804) {
			return 2;
		}
		if (itemId == 805) {
			return 3;
		}
		if (itemId == 806) {
			return 4;
		}
		if (itemId == 807) {
			return 5;
		}
		if (itemId == 808) {
			return 9;
		}
		if (itemId == 809) {
			return 6;
		}
		if (itemId == 810) {
			return 0;
		}

		return 0;
	}


    #endregion

    void Awake()
    {
        Instance = this;

        // Item config is loaded here so that GetItemRange, called later in SetPropsPara, has data
        // to read.
        FightItemEffect.Instance.LoadItemIni();

        // Slots are found by child name; a missing child makes Find return null and the
        // .gameObject access throw.
        m_PropsControl = new GameObject[m_iPropsNum];
        for (int i = 0; i < m_iPropsNum;i++ )
        {
            string strDirName = "Props" + i;
            m_PropsControl[i] = transform.Find(strDirName).gameObject;
        }

        m_ItemBtn = transform.Find("ItemBtn").gameObject;
        GameObject temp = transform.Find("Tip/DisLabel").gameObject;
        m_DisLable = temp.GetComponent<UILabel>();

        mPetSkillUIItem = transform.Find("PetSkillButton").gameObject;

        //警告紅點
        ItemAlarm = transform.Find("ItemAlarm").gameObject.GetComponent<UISprite>();
    }

    void OnEnable()
    {
        //是否显示小绵皮祈技能按钮
        if (Pet.curPetID >= 1 && Pet.GetCurPetIndex() != 3)
        {
            // The skill button shows only when a pet is selected (id 1 or above) and its index
            // isn't 3.
            mPetSkillUIItem.SetActive(true);
        }
        else
        {
            mPetSkillUIItem.SetActive(false);
        }

        // Started by name because StopCoroutine with a string, as used in OnDisable, only stops
        // coroutines started the same way.
        StartCoroutine("TimeCount");


        // Resetting the button on every enable keeps an item from a previous round from showing.
        // The item handler then registered depends on AIOpen: live players listen on pvpGetItemBc,
        // bot mode on pvpBotGetItemBc, the same routes GetDaojuHezi requests on.
        m_ItemBtn.SetActive(false);//一开始开关先关闭
		m_ItemBtn.GetComponent<UISprite> ().spriteName = "wenhao0008";//变问号

		//监听服务器下发的获取道具信息

        if (CheckEnv.Instance.AIOpen == false)
            MyNet.GameMsgHandler.Instance.AddCustomHandler("pvp.gamepvp.pvpGetItemBc", GetItemCallback);
        else
            MyNet.GameMsgHandler.Instance.AddCustomHandler("pvp.gamepvp.pvpBotGetItemBc", AIItemBotGetItemBc);

    }

    void OnDisable()
    {
        // Stops the timer and hides every prop slot and rank row, so the next enable starts blank.
        StopCoroutine("TimeCount");

        for (int i = 0; i < m_iPropsNum; i++)
        {
            if (m_PropsControl[i] != null)
                m_PropsControl[i].SetActive(false);
        }

        for (int i = 0, imax = m_SetRank.Length; i < imax; i++)
        {
            m_SetRank[i].SetActive(false);
        }

        // Removes the handler OnEnable added, chosen by the same AIOpen test, so the flag has to
        // be the same at both times for the pair to match.
        if (CheckEnv.Instance.AIOpen == false)
            MyNet.GameMsgHandler.Instance.RemoveCustomHandler("pvp.gamepvp.pvpGetItemBc", GetItemCallback);
        else
            MyNet.GameMsgHandler.Instance.RemoveCustomHandler("pvp.gamepvp.pvpBotGetItemBc", AIItemBotGetItemBc);
    }

    //计时显示
    IEnumerator TimeCount()
    {
        int iTemp = 0;
        while (true)
        {
            // The first pass shows 0m; distance is read only after each 0.5 s wait, so the label
            // trails the run by one tick, while the score refreshes on each pass.
            m_DisLable.text = iTemp.ToString() + "m";
            m_ScoreLable.text = ScoreMgr.Instance.GetSingleScore().ToString(); 

            yield return new WaitForSeconds(0.5f);
            iTemp = (int)ScenePath.Instance.TotalPlayerRunDistance;
        }
    }

    //道具的大气泡
    IEnumerator showBabo()
    {
        // Hides the item button while nine frames qipao0001 to qipao0009 play at 0.05 s each,
        // about 0.45 s, ending on qipao0010.
        m_ItemBtn.SetActive(false);

        for (int i = 1; i < 10; i++)
        {
            baboeffect.GetComponent<UISprite>().spriteName = "qipao000"+i.ToString();
            yield return new WaitForSeconds(0.05f);
        }

        baboeffect.GetComponent<UISprite>().spriteName = "qipao0010";
    }

    //开场的VIP道具
    IEnumerator kaichangVip()
    {
        // Plays wenhao0001 to wenhao0008 at 0.15 s each, 1.2 s in all, behind the background
        // effect, then shows the button with a sprite named from the IsVip value.
        daojueffect.SetActive(true);
        for (int i = 1; i < 9; i++)
        {
            wenhaoeffect.GetComponent<UISprite>().spriteName = "wenhao000" + i.ToString();
            yield return new WaitForSeconds(0.15f);
        }
        daojueffect.SetActive(false);//删掉背景特效

        string dao = "butt_daoju_" + DatingReady.instance.IsVip;
        Debug.Log("VIP服务器下发道具!"+dao);

        m_ItemBtn.GetComponent<UIButton>().normalSprite = dao;
        m_ItemBtn.GetComponent<UISprite>().spriteName = dao;
        m_ItemBtn.SetActive(true);

        // This conversion goes through FightGameController's changItemId, not the one in this
        // class.
        m_ItemId = FightGameController.Instance.changItemId(DatingReady.instance.IsVip);
        SoundManager.instance.PlayingSound("GetItem");
    }

    //显示道具剩余有效时间
    public void ShowItemDaojishi(float fRealTime, int ItemID)
    {
        //雪花9和加血包1，不要剩余有效时间
        if (ItemID == 1 || ItemID == 9)
        {
            return;
        }

        // An active slot already showing this id is refreshed with the new time instead of opening
        // a second slot.
        for (int i = 0; i < m_iPropsNum; i++)
        {
            if (m_PropsControl[i].activeInHierarchy && m_PropsControl[i].GetComponent<SlideControll>().GetItemId() == ItemID)
            {
                m_PropsControl[i].GetComponent<SlideControll>().SetPara(ItemID, fRealTime);
                return;
            }

        }
        //如果道具ID不是已经显示的ID,就激活新的ID
        for (int i = 0; i < m_iPropsNum; i++)
        {
            // Otherwise the first inactive slot takes the item; with all m_iPropsNum slots busy,
            // no timer is shown.
            if (!m_PropsControl[i].activeInHierarchy)
            {
                m_PropsControl[i].SetActive(true);
                m_PropsControl[i].GetComponent<SlideControll>().SetPara(ItemID, fRealTime);
                return;
            }
        }

    }

    ///设置道具参数
    public void SetPropsPara()
    {
        Debug.Log("1.开始使用道具了==================================》》》》》》》ID为" + m_ItemId);
		
        // The bubble coroutine hides the item button first; the effect is then applied for
        // m_ItemId as left by the last callback or kaichangVip, with fixed arguments 0 and 5.
        StartCoroutine(showBabo());//播放大气泡
        SoundManager.instance.PlayingSound("RoleThrow");

		//2.道具意义：道具ID，影响范围，疏密程度，不可见时间
        FightGameController.Instance.JudgeItemType(m_ItemId, FightItemEffect.Instance.GetItemRange(m_ItemId), 0, 5);
    }

    //获取道具盒子
    public void GetDaojuHezi()
    {
        Debug.Log("开场" + kaichang + "ISvip" + DatingReady.instance.IsVip);
        // Only the first call takes this branch: VIP players get an item locally with no request,
        // non-VIP players get nothing, and the flag is cleared either way.
        if (kaichang)
        {
            //开场VIP道具协议
            if (DatingReady.instance.IsVip != 0)
            {
                StartCoroutine(kaichangVip());
            }
            kaichang = false;
        }
        else
        {
            Debug.Log("发送获取道具请求!");
            // Live mode sends no payload; bot mode sends the room number and the current rank as a
            // JSON object.
            if (CheckEnv.Instance.AIOpen == false)
            {
                MyNet.SocketClient.Instance.RequestAsyn("pvp.gamepvp.pvpGetItemBc", null);
            }
            else
            {
                Debug.Log("发送获取道具请求!===============================AI模式");

                JSONObject json = new JSONObject(JSONObject.Type.OBJECT);
                json.AddField("roomNum", CheckEnv.Instance.AIroomNum);
                json.AddField("rank", FightGameController.Instance.CurrentMineRank);

                MyNet.SocketClient.Instance.RequestAsyn("pvp.gamepvp.pvpBotGetItemBc", json);
            }

        }

        //道具请求统计次数
        GameDataStatistics.Intance.PvpGetDaoJuHeZiCountData();
    }

    //获取道具信息(Bot模式)
    private void AIItemBotGetItemBc(int cmd, SimpleJSON.JSONNode json)
    {

        // A missing or zero item_id is ignored and the button keeps its current state.
        if (json.HasField("item_id") && json.GetField("item_id").n != 0)
        {

            Debug.Log("机器人模式================服务器下发道具!");

            // The raw server id is stored first because the tip and the sprite name
            // butt_daoju_<id> use it; it is then replaced by the local id, e.g. 805 shows
            // butt_daoju_805 and stores 3.
            m_ItemId = json.GetField("item_id").n;

            //显示获取道具提示
            TaskComplateShowTips.GetItem(m_ItemId);

            string dao = "butt_daoju_" + m_ItemId;
            m_ItemBtn.GetComponent<UIButton>().normalSprite = dao;
            m_ItemBtn.GetComponent<UISprite>().spriteName = dao;
            m_ItemBtn.SetActive(true);

            m_ItemId = changItemId(json.GetField("item_id").n);
            Debug.Log("、、、、、、、、、、、、、、、、获取道具 回调" + m_ItemId);

            SoundManager.instance.PlayingSound("GetCoinBag");
        }
    }

    /// <summary>
    /// Same steps as the bot handler, for the live pvp route.
    /// </summary>
    private void GetItemCallback(int cmd, SimpleJSON.JSONNode json)
    {
        if (json.HasField("item_id") && json.GetField("item_id").n != 0)
        {
            Debug.Log("服务器下发道具!");

            m_ItemId = json.GetField("item_id").n;
			
			//显示获取道具提示
			TaskComplateShowTips.GetItem(m_ItemId);

            string dao = "butt_daoju_" + m_ItemId;
            m_ItemBtn.GetComponent<UIButton>().normalSprite = dao;
            m_ItemBtn.GetComponent<UISprite>().spriteName = dao;
            m_ItemBtn.SetActive(true);

            m_ItemId = changItemId(json.GetField("item_id").n);
			Debug.Log ("、、、、、、、、、、、、、、、、获取道具 回调"+m_ItemId);

            SoundManager.instance.PlayingSound("GetCoinBag");
        }
    }



    //更新金币
    public void AddCoin()
    {
        // Shows the running coin total from ScoreMgr, not an increment.
        m_CoinLable.text = ScoreMgr.Instance.GetSingleCoin().ToString();
    }

    //设置排行榜上自己
    public void SetMine(int iSerial, string name)
    {
        // iSerial indexes m_SetRank directly and must be within its length.
        m_SetRank[iSerial].GetComponent<SetRankState>().SetMine(name);
    }

    //设置之后的用户信息
    public void SetOtherInfo(int iSerial, string name, bool eliminated, int DeltaMeter)
    {

        m_SetRank[iSerial].GetComponent<SetRankState>().SetState(name, eliminated, DeltaMeter);
    }

    //设置排行榜人数
    public void SetRankNum(int iNum)
    {
        // The first iNum rows are shown; 0 or less hides all of them, and a count past the array
        // length shows all.
        for (int i = 0, imax = m_SetRank.Length; i < imax; i++)
        {
            if (i < iNum)
            {
                m_SetRank[i].SetActive(true);
            }
            else
            {
                m_SetRank[i].SetActive(false);
            }
        }
    }

    //设置倒计时
    public void SetBoomCount(int iUserId, float fBoomCountTime)
    {
        // The BoomCount child is looked up once and cached; if it is absent, the call does
        // nothing.
        if (m_BoomCount == null)
        {
            Transform tTemp = transform.Find("BoomCount");
            if (tTemp == null)
            {
                return;
            }

            m_BoomCount = tTemp.gameObject;
        }

        // A time of zero or less only hides the countdown; a positive time shows it and passes the
        // user id and time on.
        if (fBoomCountTime > 0)
        {
            m_BoomCount.SetActive(true);
        }
        else
        {
            m_BoomCount.SetActive(false);
            return;
        }

        m_BoomCount.GetComponent<BoomCount>()
            .SetCountPara(iUserId, fBoomCountTime);

    }
}
