/*
 * Turns server item messages into ItemFightData records, queues them, and plays their effects on
 * this client. ManageItemFightData parses a message, scales its duration and enqueues it. Once
 * StartProcessFightData has run, a coroutine takes records from the queue and passes each one to
 * four handlers in turn. Each handler picks the records it handles by item type, releaser and
 * targets. Buffs are applied through FightGameController, often after a delay run as a coroutine.
 * The main player's bomb countdown keeps its state in the public fields bombfly, bombOver, newbomb
 * and CountTimeBomb.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ProcessItemFightData : MonoBehaviour {

    /// <summary>
    /// Seconds between a record being handled and its buff landing on each target; ITEM_JINLUN uses
    /// a fixed 2 s instead.
    /// </summary>
    public float AttackPreTime = 1.5f;

    private Queue<ItemFightData> FightDataQueue = new Queue<ItemFightData>();

    public GameObject m_CountBoom;

    public static ProcessItemFightData Instance;

    /// <summary>
    /// True while ShowBomb's countdown loop may keep running; clearing it ends the loop at its next
    /// check.
    /// </summary>
    public bool bombfly = false;

    public bool newbomb = false;

    /// <summary>
    /// Seconds left on the current bomb countdown, lowered by 0.5 every half second in ShowBomb.
    /// </summary>
    public float CountTimeBomb = 0f;

    /// <summary>
    /// False from the start of ShowBomb until its countdown ends or is stopped.
    /// </summary>
    public bool bombOver = true;
    
    public void Enqueue(ItemFightData itemdata)
    {
        FightDataQueue.Enqueue(itemdata);
    }

    public static ProcessItemFightData GetInstance()
    {
        return Instance;
    }

    void Awake()
    {
        Instance = this;
    }

    void OnDisable()
    {
        // This also stops the queue loop, so StartProcessFightData must be called again after the
        // component is re-enabled.
        StopAllCoroutines();
    }

    public void StopAllCor()
    {
        StopAllCoroutines();
    }

    //协程，定时循环取出队列中的数据并处理
    IEnumerator ProcessFightDataCoroutine()
    {
        // Each running copy of this loop takes at most one record per frame, so a burst of
        // messages is spread over several frames.
        while (true)
        {
            if (FightDataQueue.Count > 0)
            {
                ItemFightData itemdata = FightDataQueue.Dequeue();
                if (itemdata != null)
                {
                    ProcessFightData(itemdata);
                }
            }

            yield return null;
        }
    }

    //开启队列数据处理协程
    public void StartProcessFightData()
    {
        StartCoroutine(ProcessFightDataCoroutine());
    }

    /// <summary>
    /// The handlers run in this fixed order on the same record, and each returns early for records
    /// it does not handle. For example, another player's ITEM_MIANYI reaches only
    /// ProcessOtherRelease.
    /// </summary>
    public void ProcessFightData(ItemFightData itemdata)
    {
        ProcessMineRelease(ref itemdata);
        ProcessAttacked(ref itemdata);
        ProcessOtherRelease(ref itemdata);
        ProcessBoom(ref itemdata);
    }

    //接收服务端消息并生成道具数据
    public void  ManageItemFightData(ref SimpleJSON.JSONNode json)
    {
        // Fields absent from the message keep the ItemFightData defaults, such as attachment -1
        // and an empty target list.
        ItemFightData itemdata = new ItemFightData();

        if (json.HasField("item_id"))
        {
            // The raw id is converted by changItemId, but the duration lookups further down still
            // use the raw id from the message.
            itemdata.itemId = FightGameController.Instance.changItemId(json.GetField("item_id").n);
        }

        if (json.HasField("item_time"))
        {
            itemdata.item_time = json.GetField("item_time").f;
            
        }

        if (json.HasField("release_user_id"))
        {
            itemdata.release_user_id = json.GetField("release_user_id").n;
        }

        if (json.HasField("attachment"))
        {
            itemdata.attachment = json.GetField("attachment").n;
        }

        if (json.HasField("attack_players"))
        {

            SimpleJSON.JSONNode value = json.GetField("attack_players");

            if (value != null && value.type == typeof(SimpleJSON.JSONArray))
            {
                SimpleJSON.JSONNode[] players = value.list.ToArray();

                for (int i = 0; i < players.Length; i++)
                {
                    itemdata.attack_players.Add(players[i].AsInt);
                }
            }
           
        }

        if (json.HasField("change_speed"))
        {
            itemdata.change_speed = json.GetField("change_speed").n;
        }

        // ITEM_COT, ITEM_DILEI and ITEM_BOMB keep the duration as sent. Other items get a bonus
        // fraction added, e.g. 10 s with a 0.2 bonus becomes 10 × 1.2 = 12 s.
        if(itemdata.itemId != (int)ITEM_TYPE.ITEM_COT && itemdata.itemId != (int)ITEM_TYPE.ITEM_DILEI
            && itemdata.itemId != (int)ITEM_TYPE.ITEM_BOMB)
        {
            // The main player's own bonus comes from its passive skill; another releaser's bonus
            // comes from FightGameController's table, keyed by releaser id and raw item id.
            if (itemdata.release_user_id == MainPlayerController.Instance.m_iUserId)
            {
                itemdata.item_time = itemdata.item_time * (1.0f + PassiveSkill.Instance.GetMyPvpSkiilPassiveTime(json.GetField("item_id").n));
            }
            else
            {
                itemdata.item_time = itemdata.item_time * (1.0f + FightGameController.Instance.GetOtherEffectTime[itemdata.release_user_id][json.GetField("item_id").n]);
            }
        }
       
        Enqueue(itemdata);
    }

    //被攻击玩家道具处理
    public void ProcessAttacked(ref ItemFightData itemdata)
    {
        // ITEM_COT is handled by ProcessBoom. ITEM_MIANYI and ITEM_SHIGUANG are applied at once by
        // the two release handlers, so none of these three is delayed here.
        if(itemdata.itemId == (int)ITEM_TYPE.ITEM_COT || itemdata.itemId == (int)ITEM_TYPE.ITEM_MIANYI
            || itemdata.itemId == (int)ITEM_TYPE.ITEM_SHIGUANG)
        {
            return;
        }

        int value = itemdata.attack_players.Count;
        //保护类以释放立即有效
        if(value == 0)
        {
            return;
        }

        for (int i = 0; i < value; i++)
        {
            //当为免疫或者时光加速时，当受害者为主角时，立即有效
            if ((itemdata.itemId == (int)ITEM_TYPE.ITEM_MIANYI || itemdata.itemId == (int)ITEM_TYPE.ITEM_SHIGUANG) && 
                itemdata.attack_players[i] == MainPlayerController.Instance.m_iUserId)
            {
                continue;
            }

            // Each target gets its own coroutine, all started in the same frame, so every target's
            // buff lands together after the delay.
            if (itemdata.itemId != (int)ITEM_TYPE.ITEM_JINLUN)
            {
                StartCoroutine(Attacked(AttackPreTime, itemdata.attack_players[i], itemdata.itemId, itemdata.item_time));
            }
            else
            {
                StartCoroutine(Attacked(2f, itemdata.attack_players[i], itemdata.itemId, itemdata.item_time));
            }

            
            // The alarm icon flashes only when the main player is a target, using the id converted
            // back by HuanyuanItenId.
            if (itemdata.attack_players[i] == MainPlayerController.Instance.m_iUserId)
            {
                //主角提示图标
                if (itemdata.itemId == (int)ITEM_TYPE.ITEM_MIANYI || itemdata.itemId == (int)ITEM_TYPE.ITEM_SHIGUANG)
                {
                    return;
                }

                StartCoroutine(ItemAlarmOpenOrClose(FightGameController.Instance.HuanyuanItenId(itemdata.itemId), itemdata.item_time));
            }
        }
    }

    //处理其他玩家离开自身一定距离后的道具释放
    public void ProcessOtherRelease(ref ItemFightData itemdata)
    {
        if(itemdata.itemId == (int)ITEM_TYPE.ITEM_COT)
        {
            return;
        }

        if(itemdata.release_user_id == MainPlayerController.Instance.m_iUserId)
        {
            return;
        }

        // Another player's ITEM_BOMB applies a zero-length buff to that releaser. Another player's
        // ITEM_MIANYI or ITEM_SHIGUANG applies a buff to the releaser for the scaled item_time.
        if(itemdata.itemId == (int)ITEM_TYPE.ITEM_BOMB)
        {
            FightGameController.Instance.ProcessFightItemBuff(itemdata.release_user_id, itemdata.itemId, 0.0f, 0, 0, 0);
        }

        if (itemdata.itemId == (int)ITEM_TYPE.ITEM_MIANYI || itemdata.itemId == (int)ITEM_TYPE.ITEM_SHIGUANG)
        {
            FightGameController.Instance.ProcessFightItemBuff(itemdata.release_user_id, itemdata.itemId, itemdata.item_time, 0, 0, 0);
        }
    }

    //处理主角玩家一定距离外的道具展示
    public void ProcessMineRelease(ref ItemFightData itemdata)
    {
        if(itemdata.itemId == (int)ITEM_TYPE.ITEM_COT)
        {
            return;
        }

        if(itemdata.release_user_id != MainPlayerController.Instance.m_iUserId)
        {
            return;
        }

        // Own protective items show the remaining-time counter and apply the buff at once, with no
        // delay.
        if (itemdata.itemId == (int)ITEM_TYPE.ITEM_MIANYI || itemdata.itemId == (int)ITEM_TYPE.ITEM_SHIGUANG)
        {
            FightGameController.Instance.ShowItemCount(itemdata.itemId, itemdata.item_time);
            FightGameController.Instance.ProcessFightItemBuff(itemdata.release_user_id, itemdata.itemId, itemdata.item_time, 0, 0, 0);
        }
        else
        {
            if(itemdata.attachment == -1)
            {
                FightGameController.Instance.ShowMineModel(FightGameController.Instance.m_MPController.PlayerObject.transform, itemdata.itemId,
            itemdata.item_time, itemdata.attachment, 0);
            }

        }
    }

    /// <summary>
    /// Waits the given delay, then applies the item's buff to one target for fRealTime seconds. It
    /// is stopped with the other coroutines if the component is disabled.
    /// </summary>
    IEnumerator Attacked(float releasetime, int user_id, int ItemId, float fRealTime)
    {
        yield return new WaitForSeconds(releasetime);

        FightGameController.Instance.ProcessFightItemBuff(user_id, ItemId, fRealTime, 0, 0, 0);
    }

    /// <summary>
    /// Flashes the alarm icon twice (on, off, on, off) in 0.3 s steps, about 0.9 s in all.
    /// </summary>
    IEnumerator ItemAlarmOpenOrClose(int OgItemID, float time)
    {
        FightItemSet.Instance.ItemAlarm.spriteName = "butt_daoju_" + OgItemID.ToString();
        FightItemSet.Instance.ItemAlarm.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        FightItemSet.Instance.ItemAlarm.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.3f);
        FightItemSet.Instance.ItemAlarm.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        FightItemSet.Instance.ItemAlarm.gameObject.SetActive(false);
    }

    /// <summary>
    /// Ends a running ShowBomb loop at its next check and hides the countdown effect 1.5 s later.
    /// </summary>
    public void StopShowBomb()
    {
        bombfly = false;
        StartCoroutine(SetFalseBomb());
    }

    public IEnumerator SetFalseBomb()
    {
        yield return new WaitForSeconds(1.5f);
        if (MainPlayerController.Instance.transform.FindChild("Effect_pvp_countbomb(Clone)") != null
            && (MainPlayerController.Instance.transform.FindChild("Effect_pvp_countbomb(Clone)").gameObject.activeInHierarchy))
        {
            MainPlayerController.Instance.transform.FindChild("Effect_pvp_countbomb(Clone)").gameObject.SetActive(false);
        }
        yield break;
    }

    //处理炸弹道具
    public void ProcessBoom(ref ItemFightData itemdata)
    {
        // Only ITEM_COT records go further; this handler requires at least one target, read from
        // attack_players[0].
        if(itemdata.itemId != (int)ITEM_TYPE.ITEM_COT)
        {
            return;
        }
        Debug.Log("itemdata.release_user_id" + itemdata.release_user_id);
        //当为释放者时自身处理逻辑：模型+
        if (itemdata.release_user_id == MainPlayerController.Instance.m_iUserId)
        {
            // The releaser shows the model aimed at the first target, then ends any countdown of
            // its own through StopShowBomb.
            FightGameController.Instance.ShowMineModel(FightGameController.Instance.m_MPController.PlayerObject.transform, itemdata.itemId,
            itemdata.item_time, itemdata.attachment, itemdata.attack_players[0]);
            StopShowBomb();
            return;
        }

        //当是被攻击这时客户端处理逻辑：模型/复活
        if (itemdata.attack_players[0] == MainPlayerController.Instance.m_iUserId)
        {
            // When the main player is the target, its own countdown starts, with attachment as the
            // count in seconds.
            StartCoroutine(ShowBomb(1f, itemdata.attack_players[0], itemdata.itemId, itemdata.attachment));
            return;
        }

        //释放者时提示
        for(int i = 0; i < FightGameController.Instance.m_iPlayersNum - 1; i++)
        {
            // For everyone else, the first m_iPlayersNum - 1 animators are checked: the target's
            // animator starts a tracked count with the attachment value, and the releaser's stops
            // its count.
            if (FightGameController.Instance.m_Animators[i].m_PlayerId == itemdata.attack_players[0])
            {
                FightGameController.Instance.m_Animators[i].TrackCount(null, null, null, 0f, 0, itemdata.itemId, 0F, itemdata.attachment, false);
            }
            if (FightGameController.Instance.m_Animators[i].m_PlayerId == itemdata.release_user_id)
            {
                FightGameController.Instance.m_Animators[i].StopTrackCount();
            }
        }
    }

    IEnumerator ShowBomb(float releasetime, int user_id, int ItemId, float bombcoutTime)
    {
            // The flags are set before the first yield, so a countdown shows as in progress from
            // this frame on.
            bombfly = true;
            bombOver = false;
            newbomb = false;

			yield return new WaitForSeconds(1);
			
			//新人指导不让空炸弹
			if (FightGameController.Instance.JudgeBooming(user_id))
			{
				// When JudgeBooming is true, the count is forced to 5 s and no model is placed.
				bombcoutTime = 5f;
			}
			else
			{
				FightGameController.Instance.InstantiateModel(1,
				                                              MainPlayerController.Instance.transform);

				// Element 0 of this item id's model list is moved under the main player, 2 units
				// up, facing the player's way.
				FightGameController.Instance.m_MapMineRelease[ItemId][0].transform.parent =
					MainPlayerController.Instance.transform;
				FightGameController.Instance.m_MapMineRelease[ItemId][0].
					transform.localPosition = new Vector3(0.0f, 2f, 0.0f);
				FightGameController.Instance.m_MapMineRelease[ItemId][0].transform.rotation =
					MainPlayerController.Instance.transform.rotation;
			}
			
			// Worked case for a count of 3: the label shows 3, 2, 2, 1, 1, 0 at half-second steps
			// while the value falls to 0. The buff then fires about 3 s after the first 1 s wait.
			CountTimeBomb = bombcoutTime;
			while (bombfly)
			{
				UIMgr.Instance.SetItemMainBoomCount(user_id, (int)CountTimeBomb);
				CountTimeBomb -= 0.5f;
				yield return new WaitForSeconds(0.5f);

				if (MainPlayerController.Instance.transform.FindChild("Effect_pvp_countbomb(Clone)") != null
				               && !(MainPlayerController.Instance.transform.FindChild("Effect_pvp_countbomb(Clone)").gameObject.activeInHierarchy))
				{
					MainPlayerController.Instance.transform.FindChild("Effect_pvp_countbomb(Clone)").gameObject.SetActive(true);
				}
				
				if(CountTimeBomb <= 0.0f)
				{
					if (MainPlayerController.Instance.transform.FindChild("Effect_pvp_countbomb(Clone)") != null)
					{	
						UIMgr.Instance.SetItemMainBoomCount(user_id, 0);
						MainPlayerController.Instance.transform.FindChild("Effect_pvp_countbomb(Clone)").gameObject.SetActive(false);
					}
					bombOver = true;
					// The buff gets the starting count as its time, not the remaining one.
					FightGameController.Instance.ProcessFightItemBuff(user_id, ItemId, bombcoutTime, 0, 0, 0);
					break;
				}
			}
			// This line is reached both when the count runs out and when bombfly is cleared, so
			// the label is zeroed and bombOver set either way.
			UIMgr.Instance.SetItemMainBoomCount(user_id, 0);
			bombOver = true;
	}
}
