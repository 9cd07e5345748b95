/*
 * Decides what touching a placed object does: ItemGet sends pickups (IsItem) to ItemCollide and
 * everything else to ObstacleCollide. Pickups either add coin score or turn a skill-table entry
 * into buffs queued on BuffProcessor. Obstacles test the player's state on MainPlayerController,
 * then either hurt the player through HitObstacle or only shake the camera, and count the hit in
 * GameMessageMgr. HideObj is the shared exit that spawns the hit effect and deactivates the
 * object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ItemCreator : MonoBehaviour {

	public float scoreAdd;
	public int decreaseLife;
	public int itemID;
	public float duration;
	public float value;
	private float rotateSpeed;
    //撞击特效
    public GameObject effectHit;
    /// <summary>
    /// Counts FallBlock contacts; at 0 the block has not dropped yet.
    /// </summary>
    public int triggerCount = 0;
	public bool IsItem;//是否为道具
    public bool changeRoad;
    public bool jump;
    public bool slide;

    [HideInInspector]
	public bool itemActive;
    /// <summary>
    /// Its integer value is the skill-table key in SetBuffFormTable; Coin and CoinBag are scored
    /// directly instead.
    /// </summary>
    public TypeItem typeItem = TypeItem.Null;
    public TypeObstacle typeObstacle = TypeObstacle.Obstacle;
    [HideInInspector]
    public bool isAbsorbing;
    public bool isHitAway;

	/// <summary>
	/// AngelWings and Rocket both equal 707, so they compare equal and read the same skill entry.
	/// </summary>
	public enum TypeItem{
        Null = 0,
		Coin = 1,
		CoinBag=2,
		//--道具
		SprintCard = 701,
		Magnet = 704,
		ColorfulWine=805,
		AngelWings = 707,
        //---new Item
        CaiHong = 705,
        MysteriousTreasure =706,
        Rocket=707,
        Multiply=708,
        SWeetRing=709,
        SpeedUpCard = 710,
        SpeedUpStage=711,

        BambooCopter = 300,
    }
	public enum TypeObstacle{
		Obstacle = 0,//障碍物
		Broad1 = 1,//板子章碍物
		Broad2 = 2,
		Broad3 = 3,
		Broad4 = 4,
		Broad5 = 5,
		MianHuaTang = 6,// 棉花糖
        YumiBang=7, //玉蜜棒
        ShiRenHua=8,//食人花
        QuanJiTao=9,//拳击套
        XiangJiaoPi=10,//香蕉皮
        BangBangTang=11,//棒棒糖
        PuShouJia=12,//铺手夹
        FallBlock = 13,//掉落的砖块
    }

	public bool IsOnlyChangeRoad(){
		if(changeRoad&&!jump&&!slide){
			return true;
		}
		return false;
	}
		
	public void ItemGet()
	{
        if (IsItem) {
            ItemCollide();
        } else {
            ObstacleCollide();
        }
	}

    /// <summary>
    /// IsWuDi on the player skips damage and counting in every branch except the first FallBlock
    /// contact. Types with no branch here do nothing.
    /// </summary>
    public void ObstacleCollide()
    {
        if (typeObstacle == TypeObstacle.Obstacle)
        {
            if (!MainPlayerController.Instance.IsWuDi)
            {
                HitObstacle();
                ObstacleRecord(TypeObstacle.Obstacle);
            }
        }
        else if (typeObstacle == TypeObstacle.Broad1)
        {
            if (!MainPlayerController.Instance.IsWuDi)
            {

                // Below height 0.5 the board hurts; higher up, only a camera shake (mode 1) plays,
                // yet the hit is counted either way.
                if (MainPlayerController.Instance.playerHeight < 0.5)
                {
                    HitObstacle();
                }
                else
                {
                    CamManager.Instance.ActiveShake(1);
                }
                ObstacleRecord(TypeObstacle.Broad1);
            }
        }
        else if (typeObstacle == TypeObstacle.Broad2)
        {
            // Sliding also passes Broad2, and then nothing is recorded.
            if (!MainPlayerController.Instance.IsWuDi && !MainPlayerController.Instance.isSlide)
            {

                if (MainPlayerController.Instance.playerHeight < 0.5)
                {
                    HitObstacle();
                }
                else
                {
                    CamManager.Instance.ActiveShake(1);
                }
                ObstacleRecord(TypeObstacle.Broad2);
            }
        }
        else if (typeObstacle == TypeObstacle.Broad3)
        {
            // Broad3 is ignored while isOnBorad is set, and it hurts below height 1.0.
            if (!MainPlayerController.Instance.IsWuDi && !MainPlayerController.Instance.isOnBorad)
            {
                if (MainPlayerController.Instance.playerHeight < 1.0)
                {
                    HitObstacle();
                }
                else
                {
                    CamManager.Instance.ActiveShake(1);
                }
                ObstacleRecord(TypeObstacle.Broad3);
            }
        }
        else if (typeObstacle == TypeObstacle.ShiRenHua)
        {
            if (!MainPlayerController.Instance.IsWuDi)
            {
                GameObject child = transform.FindChild("shirenhua").gameObject;
                child.GetComponent<Animation>().Play("eat_player");
                HitObstacle();
                ObstacleRecord(TypeObstacle.ShiRenHua);
            }
        }
        else if (typeObstacle == TypeObstacle.BangBangTang)
        {
            if (!MainPlayerController.Instance.IsWuDi)
            {
                HitObstacle();
                ObstacleRecord(TypeObstacle.BangBangTang);
            }
        }
        else if (typeObstacle == TypeObstacle.PuShouJia)
        {
            if (!MainPlayerController.Instance.IsWuDi)
            {
                HitObstacle();
                ObstacleRecord(TypeObstacle.PuShouJia);
            }
        }
        else if (typeObstacle == TypeObstacle.FallBlock)
        {
            // The first contact only starts fall_down, when an Animation exists, and is neither
            // harmful nor counted.
            if (triggerCount == 0)
            {
                if(gameObject.GetComponent<Animation>() != null)
                {
                    gameObject.GetComponent<Animation>().Play("fall_down");
                }
                triggerCount++;
            }
            else
            {
                if (!MainPlayerController.Instance.IsWuDi)
                {

                    HitObstacle();
                    ObstacleRecord(TypeObstacle.FallBlock);
                }
            }
        }
    }

	public void ItemCollide()
	{
        SetBuffFormTable();
	}

	private void SetBuffFormTable()
	{
        int id = (int)typeItem;

		BuffProcessor BP = BuffProcessor.Instance;
        // Any other type becomes buffs only if the skill table has its ID; otherwise the object is
        // left in place.
        if(typeItem == TypeItem.Coin)
        {
            HitCoin();
        }
        else if (typeItem == TypeItem.CoinBag)
        {
            HitCoinBag();
        }
        else{
            Dictionary<int, SkillTable> dicSkills = JsonReadClass.Instance.mSkillMap;
            if (dicSkills.ContainsKey(id))
            {
                    // Deactivating the object does not stop this method, so the buffs below are
                    // still queued.
                    HideObj();
                    // AddRate sums the shared entry 99999 and this ID's entry; 0.1 and 0.2 give
                    // 0.3, turning BuffTime 10 into 13.
                    float AddRate = 0;

                    if (PlayerMessage.Instance.mSkillAddition.ContainsKey(99999))
                        AddRate += PlayerMessage.Instance.mSkillAddition[99999];
                    if (PlayerMessage.Instance.mSkillAddition.ContainsKey(id))
                        AddRate += PlayerMessage.Instance.mSkillAddition[id];

                    // Tags other than 1 add bit 1<<tag to a running mask. Each tag 1 queues the
                    // mask so far with speed ChangeSpeed+1, and the final mask is queued after the
                    // loop with speed 0. Buff [3,1,5] queues 8, then 40. The mask is never reset,
                    // and a repeated tag carries into the next bit (3,3 gives 16).
                    int temp = 0;
                    foreach (int tag in dicSkills[id].Buff)
                    {
                        if (tag == 1)
                        {
                            BP.Enqueue(new Buff((BuffType)temp, dicSkills[id].BuffTime * (1 + AddRate), dicSkills[id].ChangeSpeed + 1, 0, 0));
                        }
                        else
                            temp = temp + (1 << (tag));
                    }
					BP.Enqueue(new Buff((BuffType)temp, dicSkills[id].BuffTime * (1 + AddRate), 0f, 0, 0));

            }
        }

	}

	#region 道具记录
	/// <summary>
	/// Counters start at 1 and rise by one per call, keyed by pickup ID, obstacle type or scene
	/// node string.
	/// </summary>
	public void ItemRecord(int id)
	{
		if(!GameMessageMgr.Instance.ItemMap.ContainsKey(id)){
			GameMessageMgr.Instance.ItemMap.Add(id, 1);
		}else{
			GameMessageMgr.Instance.ItemMap[id]+=1;
		}
	}
    public void ObstacleRecord(TypeObstacle itemtype)
    {
        if (!GameMessageMgr.Instance.obstacleItemMap.ContainsKey(itemtype))
        {
            GameMessageMgr.Instance.obstacleItemMap.Add(itemtype, 1);
        }
        else
        {
            GameMessageMgr.Instance.obstacleItemMap[itemtype] += 1;
        }
    }
    private void RecordDeathNode(string str)
    {
        if (GameMessageMgr.Instance.DeathNodeMap.ContainsKey(str))
        {
            GameMessageMgr.Instance.DeathNodeMap[str]+=1;
        }
        else
        {
            GameMessageMgr.Instance.DeathNodeMap.Add(str,1);
        }

    }
	#endregion

	private void HitCoin()
	{
        ScoreMgr.Instance.PlusScoreByCoin(1);
        HideObj();
	}
	
    private void HitCoinBag()
    {
        ScoreMgr.Instance.PlusScoreByCoin(10);
        HideObj();
    }
    private void HitHeartCandy()
    {

        HideObj();
    }
    /// <summary>
    /// Every hit clears the combo and plays HitOBJ. If StartDie returns false, the hit is counted
    /// against the current scene node and the obstacle is removed. If it returns true, the obstacle
    /// stays and the camera shakes with mode 0.
    /// </summary>
    private void HitObstacle()
	{
		MainPlayerController.Instance.ClearCombo();
        SoundManager.instance.PlayingSound("HitOBJ");
		if (!MainPlayerController.Instance.StartDie())
        {
            RecordDeathNode(ScenePath.Instance.GetCurrentNode().scene_str);
            HideObj();
        }
        else
        {
            CamManager.Instance.ActiveShake(0);
        }
    }

   


	/// <summary>
	/// Spawns nothing once EffectMgr.effectCount reaches 5. Otherwise the effect is parented to the
	/// player, raised 0.5 on local y and registered with EffectMgr, which raises the count.
	/// </summary>
	private void initEffect(GameObject prefab){
        if (prefab == null) { return; }
		if(prefab!=null&&EffectMgr.Instance.effectCount<5){
			GameObject refEffect = (GameObject)Instantiate(prefab,MainPlayerController.Instance.transform.position,Quaternion.identity);
			if(refEffect!=null){
                refEffect.transform.parent = MainPlayerController.Instance.transform;
                refEffect.transform.localPosition = new Vector3(refEffect.transform.localPosition.x, refEffect.transform.localPosition.y + 0.5f, refEffect.transform.localPosition.z);
                refEffect.transform.localRotation = Quaternion.identity;
                EffectMgr.Instance.AddEffect(refEffect);
				EffectMgr.Instance.effectCount++;
				
			}
		}
	}


	//磁铁获取吸引金币
	public IEnumerator UseAbsorb (GameObject targetObj){
		// Each frame the coin moves toward the target until it is within 1 unit, where it plays
		// GetCoin and is collected by HitCoin. Inside 4 units it closes a bigger share of the gap
		// each frame: at 60 fps that is 20/60, a third, against a sixth farther out.
		bool isLoop= true;
		isAbsorbing = true;
		while(isLoop){
			float dis = Vector3.Distance(transform.position,targetObj.transform.position);
			if (dis<1.0f){
				isLoop	 = false;
                SoundManager.instance.PlayingSound("GetCoin");
                HitCoin();
			}
			if (dis < 4.0f){
				transform.position = Vector3.Lerp(transform.position,targetObj.transform.position,20*Time.deltaTime);
			}else{
				transform.position = Vector3.Lerp(transform.position,targetObj.transform.position,10*Time.deltaTime);
			}
			yield return 0;
		}
		Reset();
		StopCoroutine("UseAbsorb");
			yield return 0;
	}

	/// <summary>
	/// Spawns effectHit (skipped when null), then disables this component and its GameObject.
	/// </summary>
	public void HideObj(){
        initEffect(effectHit);
		this.enabled = false;
		this.gameObject.SetActive(false);
	}

	public void Reset(){
		itemActive  = false;
		isAbsorbing = false;

    }

}
