/*
 * Decides what happens when the runner touches a track object, whether it is a collectible, a
 * power-up or an obstacle. The behaviour depends on the typeItem value. ItemGet is the entry
 * point: it sends each type either to ItemCollide, which grants score, coins or a Buff on the
 * BuffProcessor queue, or to ObstacleCollide, which checks the player's invincibility, height,
 * slide and board state before calling HitObstacle. Both paths read and write shared singletons
 * such as MainPlayerController, ScoreMgr, GameMessageMgr and BuffProcessor rather than holding
 * game state here. Update also watches the obstacle-to-coin mode and swaps nearby obstacles for
 * coins. OnTriggerEnter lets a shock-wave item destroy obstacles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BehaviorDesigner.Runtime;
/// <summary>
/// One component sits on every pickup and obstacle prefab; the inspector fields set per prefab
/// (typeItem, duration, value, effectHit, triggerCount) choose the behaviour.
/// </summary>
public class Item : MonoBehaviour
{
	public bool ItemCanFly;
	/// <summary>
	/// The numeric values are load-bearing. ItemGet, IsObstacleType, setObstacleToItem and
	/// OnTriggerEnter compare against 16 (Obstacle). So inserting or renumbering entries moves
	/// types between the collectible and obstacle paths.
	/// </summary>
	public enum TypeItem
	{
		/// <summary>
		/// 无道具
		/// </summary>
		Null 			= 0,

		/// <summary>
		/// 金币
		/// </summary>
		Coin 			= 1,
		
		/// <summary>
		/// 金币袋
		/// </summary>
		CoinBag 		= 2,
		
		/// <summary>
		/// 甜甜圈
		/// </summary>
		SWeetRing 		= 3, 
		
		/// <summary>
		/// 加速卡
		/// </summary>
		SpeedUpCard 	= 4, 
		
		/// <summary>
		/// 冲刺卡
		/// </summary>
		SprintCard 		= 5,
		
		/// <summary>
		/// 磁铁
		/// </summary>
		Magnet 			= 6, 
		
		/// <summary>
		/// 果冻道具
		/// </summary>
		FruitCoin 		= 7, 
		
		/// <summary>
		/// 果冻普通金币
		/// </summary>
		FruitCommonCoin	= 8, 
		
		/// <summary>
		/// 神秘宝箱
		/// </summary>
		MysteriousTreasure= 9,
		
		/// <summary>
		/// 火箭
		/// </summary> 
		Rocket 			= 10, 
		
		/// <summary>
		/// 奖励倍数
		/// </summary>
		Multiply 		= 11, 
		
		/// <summary>
		/// 减速BUFF
		/// </summary>
		ColorfulWine 	= 12, 
		
		/// <summary>
		/// 隐身BUFF/天使之翼
		/// </summary>
		AngelWings		= 13, 
		
		/// <summary>
		/// 竹蜻蜓BUFF
		/// </summary>
		BambooCopter	= 14, 

		/// <summary>
		/// At 15 this is the last value below 16, so ItemGet treats it as a collectible and
		/// ItemCollide handles it.
		/// </summary>
		SpeedUpStage	= 15, // 加速直线道
		

		/// <summary>
		/// The first obstacle value; IsObstacleType and OnTriggerEnter count every value from here
		/// up as an obstacle unless listed otherwise.
		/// </summary>
		Obstacle		= 16, // 普通障碍物
		Broad1			= 17, // 特殊障碍物
		Broad2			= 18,
		Broad3			= 19,
		Broad4			= 20,
		Broad5			= 21,
		MianHuaTang		= 22,
		YumiBang		= 23,
		ShiRenHua		= 24,
		QuanJiTao		= 25, 
		XiangJiaoPi		= 26,
		BangBangTang	= 27,
		PuShouJia		= 28, // 剖手夹
		FallBlock		= 29, // 障碍物两个宫格，一个宫格掉落
		CaiHong         = 30, //彩虹

		ScoreFight0		= 31,//竞技场小奖励
		ScoreFight1		= 32,//竞技场大奖励

		WorkerCat		= 33,// 拆迁队猫
		GentleCat		= 34,// 温柔猫

		Dilei			= 35,//地雷道具
		BossXiangjiao   = 36,//boss香蕉   
        BossAmonkey     = 37,//boss单个猴子
        BossLotOfmonkeyFont = 38,//导向猴子集群(向前)
		BossLotOfmonkeyBack = 39,//鸭子(向后)
        BossJinGuBang   = 40,//boss金箍棒
        BossTrigger     = 41,//进入boss场景限制

		TheShockWave	= 42, //巨灵掌波技能 障碍物消除技能
		FlyMouse		= 43, //飞行中老鼠

		FlyRoad			= 44, //飞行轨道
		AddEnergy		= 45, //增加能量

		ScoreCoin1      = 46,//小水果奖励

		BossTreasureChest = 47, //boss宝箱

		ScoreCoin2      = 48,//中水果奖励

		ScoreCoin3      = 49,//大水果奖励

		DoubleCoinProp  = 50,//翻倍特殊道具
		ObstacleToCoinProp = 51,//障碍物转钱特殊道具

		MagnetTwoNum = 52,//吸铁石

		BossReset = 53, //boss重置为空
	}
	/// <summary>
	/// 不导致加速，只变换轨道的障碍物
	/// </summary>
	/// <returns></returns>
	public bool IsOnlyChangeRoad()
	{
		// Returns true only for a lane-change obstacle with neither jump nor slide set. For
		// example, changeRoad=true and jump=true gives false.
		return changeRoad && !jump && !slide;
	}

	/// <summary>
	/// Each Awake overwrites this, so it refers to whichever Item woke last, not to a specific one.
	/// </summary>
	public static Item Instance;
	public float scoreAdd;
	public int decreaseLife;   // 每个障碍物减掉的生命值
	public int itemID;
	/// <summary>
	/// Passed as the length of the Buff queued by most power-ups in ItemCollide.
	/// </summary>
	public float duration;
	/// <summary>
	/// Strength passed to the SpeedUp and Sprint buffs; unused by the other types.
	/// </summary>
	public float value;
	private float rotateSpeed;
	public GameObject effectHit;
	
	/// <summary>
	/// Read only by FallBlock: 0 makes the block play its fall animation, any other value makes it
	/// a lethal hit.
	/// </summary>
	public int triggerCount;  // 触发物体次数

	public bool changeRoad;
	public bool jump;
	public bool slide;

	public bool huaXing;
	//花型sp
	public bool SpItemIsTrigger;

	public bool IsDyObstacle;

	/// <summary>
	/// Cleared by Reset; not set anywhere in this class.
	/// </summary>
	[HideInInspector]
	public bool itemActive;
	
	public GameObject mWingsEffectL1;
	public GameObject mWingsEffectR1;
	public TypeItem typeItem;
	/// <summary>
	/// Remaining one-second ticks for the sound coroutines; it is shared, so a later pickup on the
	/// same object overwrites the count of a running loop.
	/// </summary>
	private int PlayTime;
	void Awake()
	{
		Instance=this;
	}
	
	void CoinBecomeBig()
	{
		// The cast to bool tests that an Animation component exists before playing it.
		if (typeItem == TypeItem.Coin && (bool)GetComponent<Animation>())
		{
				GetComponent<Animation>().Play();
		}
	}
	
	void CoinBecomeNormal()
	{
		if (typeItem == TypeItem.Coin)
		{
			// Tweens the coin back to unit scale over 0.3 seconds.
			iTween.ScaleTo((GameObject)gameObject,new Vector3(1f,1f,1f),0.3f);
		}
	}
	
	void Start()
	{
		// A coin spawned while double coin is already active starts its animation straight away.
		if(typeItem == TypeItem.Coin && Helper.Instance._isDoubleCoin && (bool)GetComponent<Animation>())
		{
			GetComponent<Animation>().Play();
		}
		
		// Obstacles that appear while the clear-obstacle state is on are hidden as soon as they
		// start.
		if (IsObstacleType() && MainPlayerController.Instance._isClearObstacle)
		{
			gameObject.SetActive(false);
		}
	}
	
	void Update()
	{
		// Runs every frame but returns at once unless the obstacle-to-coin mode is on.
		updataObstacleToCoin();
	}
		
	void OnDisable()
	{
		// Every Item that is disabled clears this global flag, not only FruitCoin ones.
		GameMessageMgr.Instance.isFruitCoinTrigger = false;
	}

	public void ItemGet()
	{

		// Values below 16 plus the score coins, arena rewards and Dilei count as collectibles.
		// Everything else, including AddEnergy (45), DoubleCoinProp (50) and MagnetTwoNum (52),
		// goes to ObstacleCollide, which also holds their pickup branches.
		if ((int)typeItem<16 || typeItem == TypeItem.ScoreCoin1 || typeItem == TypeItem.ScoreCoin2 
		    || typeItem == TypeItem.ScoreCoin3 || typeItem == TypeItem.ScoreFight0 
            || typeItem == TypeItem.ScoreFight1 || typeItem == TypeItem.Dilei)   // 障碍物以外的是道具
			ItemCollide();
		else
			ObstacleCollide();
	}

	/// <summary>
	/// Tests typeItem against each branch in turn. Types with no branch here, such as Broad4,
	/// MianHuaTang or XiangJiaoPi, do nothing when routed to this method.
	/// </summary>
	public void ObstacleCollide()
	{
		if(typeItem == TypeItem.Obstacle)
		{
			if(!MainPlayerController.Instance.IsWuDi)
			{
				HitObstacle();
			}
		}
		else if(typeItem == TypeItem.Broad1)
		{
			if(!MainPlayerController.Instance.IsWuDi)
			{
				// Broad1 is cleared by height alone: playerHeight 0.8 hits; 2.0 only shakes the
				// camera.
				if(MainPlayerController.Instance.playerHeight<1.2)
				{
					HitObstacle();
				}
				else
				{
					// When _isDeRateOnceHit is set, ForceClearInvincible is called whenever the
					// player avoids this obstacle, whether by height or by IsWuDi.
					if(MainPlayerController.Instance._isDeRateOnceHit)
					{
						MainPlayerController.Instance.ForceClearInvincible();
					}
					CameraPosition.Instance.ActiveShake(1);
				}
			}
            else
            {
                if (MainPlayerController.Instance._isDeRateOnceHit) {  MainPlayerController.Instance.ForceClearInvincible(); }
            }
		}
		else if(typeItem == TypeItem.Broad2)
		{
			// Broad2 is also avoided by sliding; a sliding player falls into the else branch even
			// without IsWuDi.
			if(!MainPlayerController.Instance.IsWuDi && !MainPlayerController.Instance.isSlide)
			{
				if(MainPlayerController.Instance.playerHeight<1.2)
				{
					HitObstacle();
				}
				else
				{
					CameraPosition.Instance.ActiveShake(1);
				}
			}
			else
			{
				if(MainPlayerController.Instance._isDeRateOnceHit)
				{
					MainPlayerController.Instance.ForceClearInvincible();
				}
			}
		}
		else if(typeItem == TypeItem.Broad3)
		{
			// Broad3 needs a height of at least 4 unless isOnBorad is set.
			if(!MainPlayerController.Instance.IsWuDi && !MainPlayerController.Instance.isOnBorad)
			{
				if(MainPlayerController.Instance.playerHeight < 4f)
				{
					HitObstacle();
				}
				else 
				{
					CameraPosition.Instance.ActiveShake(1);
				}
			}
			else 
			{
				if(MainPlayerController.Instance._isDeRateOnceHit)
				{
					MainPlayerController.Instance.ForceClearInvincible();
				}
			}
		}
		else if(typeItem == TypeItem.Broad5)
		{
			// Broad5 uses the same 4-unit height test as Broad3 but is avoided by sliding instead
			// of isOnBorad.
			if(!MainPlayerController.Instance.IsWuDi && !MainPlayerController.Instance.isSlide)
			{
				if(MainPlayerController.Instance.playerHeight < 4f)
				{
					HitObstacle();
				}
				else 
				{
					CameraPosition.Instance.ActiveShake(1);
				}
			}
			else 
			{
				if(MainPlayerController.Instance._isDeRateOnceHit)
				{
					MainPlayerController.Instance.ForceClearInvincible();
				}
			}
		}
		else if(typeItem == TypeItem.ShiRenHua)
		{
			if(!MainPlayerController.Instance.IsWuDi)
			{
				HitObstacle();
			}
			else 
			{
				if(MainPlayerController.Instance._isDeRateOnceHit)
				{
					MainPlayerController.Instance.ForceClearInvincible();
				}
			}
		}
		else if(typeItem == TypeItem.BangBangTang)
		{
			if(!MainPlayerController.Instance.IsWuDi)
			{
				HitObstacle();
			}
			else
			{
				if(MainPlayerController.Instance._isDeRateOnceHit)
				{
					MainPlayerController.Instance.ForceClearInvincible();
				}
			}
		}
		else if(typeItem == TypeItem.PuShouJia)
		{
			// PuShouJia always costs the run. Invincibility is cleared and fall-down death is
			// flagged before HitObstacle, so IsWuDi cannot save the player.
			CheckEnv.Instance.InTanQte = true;
			
			MainPlayerController.Instance.ForceClearInvincible();
			Helper.Instance.mIsFallDownDie = true;
			MainPlayerController.Instance.CancleFly();
			
			BuffProcessor.Instance.IsWudieffect();
			// HideObj does not deactivate PuShouJia, so the object stays visible for its child
			// effects.
			HitObstacle();
			if(transform.FindChild("Effect_shibai")!=null)
			{
				transform.FindChild("Effect_shibai").gameObject.SetActive(true);
				MainPlayerController.Instance.speedRatio = 1f;
			}
			
			if(transform.FindChild("Qte")!=null)
			{
				transform.FindChild("Qte").gameObject.SetActive(false);
				MainPlayerController.Instance.speedRatio = 1f;
			}
				
			// Disabling the collider is what stops a second trigger, since the object itself stays
			// active.
			GetComponent<BoxCollider>().enabled = false;
		}
		else if(typeItem == TypeItem.FallBlock)
		{
			// triggerCount comes from the prefab, so one FallBlock piece only animates and the
			// other piece is the lethal one.
			if(triggerCount == 0)
			{
				if(gameObject.GetComponent<Animation>()!=null)
				{
					gameObject.GetComponent<Animation>().Play("fall_down");
				}
			}
			else
			{
				// _wudiFallDown is set below, so this death sequence runs once until that flag is
				// cleared elsewhere.
				if(!MainPlayerController.Instance._wudiFallDown)
				{
					MainPlayerController.Instance.speedRatio = 1f;
					MainPlayerController.Instance.ForceClearInvincible();
					BuffProcessor.Instance.IsWudieffect();
                    ModelData.CancleSuitEffect(MainPlayerController.Instance.PlayerObject);
                    MainPlayerController.Instance.SetShip();
                    MainPlayerController.Instance._wudiFallDown = true;
					Helper.Instance.mIsFallDownDie = true;
					MainPlayerController.Instance.CancleFly();						
					HitObstacle();
					GetComponent<BoxCollider>().enabled = false;
				}
			}
		}
		else if(typeItem == TypeItem.WorkerCat)
		{			
			// Takes the absolute X distance between player and cat. For example, player x 5.0 and
			// cat x 1.3 gives 3.7.
			float disvalue = MainPlayerController.Instance.transform.position.x - transform.position.x;
			bool cangoSlide = false;
			if(disvalue<=0f)
			{
				disvalue= -disvalue;
			}
			// In the 3.2–4.2 band a slide does not save the player. With distance 3.7 and sliding,
			// cangoSlide is true and the cat still hits; at distance 2.0 a slide avoids it.
			if(disvalue>=3.2f&&disvalue<=4.2)
			{
				if (MainPlayerController.Instance.isSlide)
				{
					cangoSlide = true;
				}
			}

			if (!MainPlayerController.Instance.IsWuDi)
			{
				if(!MainPlayerController.Instance.isSlide || cangoSlide)
				{			
					var _aniamator = GetComponentInChildren<Animator>();
					if(_aniamator != null)
					{
						_aniamator.SetBool("Hurt",true);
						GetComponent<BoxCollider>().enabled = false;
					}
						
					HitObstacle();
				}
				else
				{
					if(MainPlayerController.Instance._isDeRateOnceHit)
					{
						MainPlayerController.Instance.ForceClearInvincible();
					}
				}
			}
			else
			{
				if(MainPlayerController.Instance._isDeRateOnceHit)
				{
					MainPlayerController.Instance.ForceClearInvincible();
				}
			}
		}
		else if(typeItem == TypeItem.GentleCat)
		{
			var _aniamator = GetComponentInChildren<Animator>();
            // A flying cat is knocked away by physics instead of hurting the player; StartTuziFly
            // and LateUpdate drive the motion.
            if (ItemCanFly)
            {
                if (_aniamator != null)
                {
                    GetComponent<BoxCollider>().enabled = false;
                }
                StartTuziFly();
            }
            else
            {
                if (_aniamator != null)
                {
                    _aniamator.SetBool("Hurt", true);
                    GetComponent<BoxCollider>().enabled = false;
                }

                if (!MainPlayerController.Instance.IsWuDi)
                {
                    HitObstacle();
                }
                else
                {
                    if (MainPlayerController.Instance._isDeRateOnceHit)
                    {
                        MainPlayerController.Instance.ForceClearInvincible();
                    }
                }
            }
		}
		else if (typeItem == TypeItem.BossXiangjiao)
		{
			if (!MainPlayerController.Instance.IsWuDi)
			{
                HitObstacle();
			}
			Debug.Log("香蕉动作TODO");
		}
		else if (typeItem == TypeItem.BossAmonkey)
		{
			if (!MainPlayerController.Instance.IsWuDi) 
			{
				HitObstacle(); 
			}
			Debug.Log("一直猴子动作TODO");
		}
		else if (typeItem == TypeItem.BossJinGuBang)
		{
			if (!MainPlayerController.Instance.IsWuDi)
			{
				HitObstacle();
			}
			Debug.Log("金箍棒动作TODO");
		}
		else if (typeItem == TypeItem.BossLotOfmonkeyFont)
		{
			// isfontobs is static, so this flag is seen by every Item, including the
			// BossLotOfmonkeyBack one.
			isfontobs = true;
			if (!MainPlayerController.Instance.IsWuDi)
			{
				HitObstacle();
			}
			Debug.Log("群猴子前动作TODO");
		}
		else if (typeItem == TypeItem.BossLotOfmonkeyBack)
		{
			// A back-monkey touch right after a front-monkey touch is skipped once and clears the
			// flag. A back touch with the flag false hits normally.
			if (!isfontobs) 
			{
				if (!MainPlayerController.Instance.IsWuDi)
				{
					HitObstacle();
				}
				Debug.Log("群猴子后动作TODO"); }
			else 
				isfontobs = false;
		}
		else if (typeItem == TypeItem.BossTrigger)
		{
			// Deactivates the door objects among this trigger's siblings, matched by exact name.
			for (int i = 0; i < transform.parent.childCount; i++) 
			{
				if (transform.parent.GetChild(i).gameObject.name == "doorCSM" ||
					transform.parent.GetChild(i).gameObject.name == "doorCSM_Fly" ||
					transform.parent.GetChild(i).gameObject.name == "doorCSM_Sink" ||
					transform.parent.GetChild(i).gameObject.name == "doorCSM_Vine")
				{
					transform.parent.GetChild(i).gameObject.SetActive(false);
				}
			}
			// Does the same for the doors under the grandparent of the end object's spline, then
			// starts the boss fight and hides the trigger.
			Spline spline = ScenePath.Instance.mEndObj.spline;
			for (int i = 0; i < spline.transform.parent.parent.childCount; i++) 
			{
				if (spline.transform.parent.parent.GetChild(i).gameObject.name == "doorCSM" ||
					spline.transform.parent.parent.GetChild(i).gameObject.name == "doorCSM_Fly" ||
					spline.transform.parent.parent.GetChild(i).gameObject.name == "doorCSM_Sink" ||
					spline.transform.parent.parent.GetChild(i).gameObject.name == "doorCSM_Vine")
				{
					spline.transform.parent.parent.GetChild(i).gameObject.SetActive(false);
				}
			}
			BossLoader.Instance.bossCombat.ConditionOkAndStartBoss();
			gameObject.SetActive(false);
		}
		else if (typeItem == TypeItem.BossTreasureChest)
		{
			// The null check lets the chest be collected even when no boss loader exists.
			if (BossLoader.Instance != null)
			{
				BossLoader.Instance.bossCombat.TreasureChestIconFollow();
			}
			gameObject.SetActive(false);
		}
		
		// 吃到特殊物品
		else if(typeItem == TypeItem.FlyMouse){
			NormalMainSet.m_sInstance.HurtInFlyRoad(true);
		}
		else if(typeItem == TypeItem.AddEnergy){
			NormalMainSet.m_sInstance.AddEnergy();
			HideObj();	
		}
        else if(typeItem == TypeItem.DoubleCoinProp)
        {
            MainPlayerController.Instance.StartDoubleCoinBuff(10);      //开启双倍金币状态10S
            MainItemTime.Instance.ShowItem(MainItemTime.Item.DoubelGold, 10);   //显示道具倒计时
            gameObject.SetActive(false);
            ItemRecord(712);
            // Removes only this Item component after deactivating the object, so the prop cannot
            // be collected again if re-enabled.
            Destroy(this);
        }
        else if(typeItem == TypeItem.ObstacleToCoinProp)   //化障碍物为钱
        {        
            MainItemTime.Instance._isPetSkill = true;                                                   //启用宠物特殊技能
            MainPlayerController.Instance.StartPetBuff(MainItemTime.Item.ObsToCoin);                    //开启宠物特殊技能状态
            MainPlayerController.Instance.obstacleToCoin(6);            //把障碍物转为钱，扫描转换障碍物，扫描时间6S
            MainItemTime.Instance.ShowItem(MainItemTime.Item.ObsToCoin, 6);          //显示道具倒计时
            gameObject.SetActive(false);
            ItemRecord(713);
            Destroy(this);
        }else if(typeItem == TypeItem.MagnetTwoNum)
        {
            GameMessageMgr.Instance.isShowMagnetIcon = true;   
            // The item is moved rather than deactivated, so the GameObject stays active and the
            // MagnetSound coroutine it hosts keeps running.
            transform.localPosition -= new Vector3(0.2f, 50, 0);
            MainPlayerController.Instance.initEffect(effectHit);
            // Three ticks means the magnet sound plays three times, one second apart, matching the
            // 3-second Collect buff.
            PlayTime = 3;
            StartCoroutine("MagnetSound");

            BuffProcessor.Instance.Enqueue(new Buff(BuffType.Collect, 3.0f, 0));
            ItemRecord(704);
        }
		else if(typeItem == TypeItem.BossReset)
		{
			BossLoader.Instance.bossCombat.Reset();
		}
	}

    /// <summary>
    /// Shared by all Item instances; see the BossLotOfmonkeyBack branch.
    /// </summary>
    private static bool isfontobs = false;
	/// <summary>
	/// Each case grants its reward directly and most end in HideObj. ScoreMgr._coinType records the
	/// last pickup's amount for other code to read.
	/// </summary>
	public void ItemCollide()
	{			
		switch(typeItem)
		{
		case TypeItem.Coin:
			HitCoin();
			ScoreMgr.Instance._coinType = 1;
			SoundManager.instance.StartEatCoin();
			MainPlayerController.Instance.ShowScoreAndCoin();
			break;
		case TypeItem.ScoreCoin1:
			// ScoreCoin1 and ScoreCoin2 both grant a flat 400 score through HitScore; they differ
			// only in sound.
			int _score1 = 400;
			HitScore(_score1);
			ScoreMgr.Instance._coinType = _score1;
			NormalMainSet.m_sInstance.ShowScoreOrCoinGetTips(_score1, 2);
			SoundManager.instance.StartEatCoin();
			break;
		case TypeItem.ScoreCoin2:
			int _score2 = 400;
			HitScore(_score2);
			ScoreMgr.Instance._coinType = _score2;
			SoundManager.instance.PlayingSound("GetCoin1");
			NormalMainSet.m_sInstance.ShowScoreOrCoinGetTips(_score2, 2);
			break;
		case TypeItem.ScoreCoin3:
			NormalMainSet.m_sInstance.AddCombo((int)NormalMainSet.m_sInstance.friutcoinEnergy);
			int _score3 = 400;
			// Scales 400 by the passive bonus: a bonus of 0.25 gives (int)(400 × 1.25) = 500.
			// _coinType still records the base 400.
			_score3 = (int)(_score3 * (1 + PassiveSkill.Instance.GetFruitCoinPassiveScore(TypeItem.ScoreCoin3)));
			HitScore(_score3);
			ScoreMgr.Instance._coinType = 400;
			SoundManager.instance.PlayingSound("GetCoin1");
			NormalMainSet.m_sInstance.ShowScoreOrCoinGetTips(_score3, 2);
			break;
		case TypeItem.ScoreFight0:
			NormalMainSet.m_sInstance.AddCombo((int)NormalMainSet.m_sInstance.smallcoinEnergy);
			// HitCoin also adds 100 combo and doubles the amount under double coin, so this gives
			// 10 coins while that is active.
			HitCoin(5);
			ScoreMgr.Instance._coinType = 5;
			SoundManager.instance.PlayingSound("GetsSpecialCoin");
			MainPlayerController.Instance.ShowScoreAndCoin(5);
			break;
		case TypeItem.ScoreFight1:
			HitCoin(10);
			NormalMainSet.m_sInstance.AddCombo((int)NormalMainSet.m_sInstance.bigcoinEnergy);
			SoundManager.instance.PlayingSound("GetsSpecialCoin");
			NormalMainSet.m_sInstance.ShowScoreOrCoinGetTips(10, 1);
			break;
		case TypeItem.CoinBag:
			HitCoinBag();
			SoundManager.instance.PlayingSound("GetCoinBag");
			NormalMainSet.m_sInstance.ShowScoreOrCoinGetTips(10, 1);
			ItemRecord(703);
			break;
		case TypeItem.Magnet:
			GameMessageMgr.Instance.isShowMagnetIcon = true;
			transform.localPosition -= new Vector3(0.2f, 50, 0);
			MainPlayerController.Instance.initEffect(effectHit);
			// Ten ticks make MagnetSound play once per second for ten seconds, independent of the
			// Collect buff's duration.
			PlayTime = 10;
			StartCoroutine("MagnetSound");
			BuffProcessor.Instance.Enqueue(new Buff(BuffType.Collect, duration, 0));
				ItemRecord(704);
			break;
		case TypeItem.FruitCoin:
			GameMessageMgr.Instance.isFruitCoinTrigger = true;
			HitCoin();
			MainPlayerController.Instance.initEffect(effectHit);
			// A PlayTime of 0 means any sound loop already running on this object stops after its
			// current tick.
			PlayTime = 0;
			BuffProcessor.Instance.Enqueue(new Buff(BuffType.Collect, duration, 0));
					ItemRecord(702);
			break;
		case TypeItem.FruitCommonCoin:
			HitCoin();
			ScoreMgr.Instance._coinType = 1;
			SoundManager.instance.StartEatCoin();
			MainPlayerController.Instance.ShowScoreAndCoin();
					ItemRecord(702);
			break;
		case TypeItem.SWeetRing:
			HideObj();
			BuffProcessor.Instance.Enqueue(new Buff(BuffType.SweetRing, duration, 0));
			break;
		case TypeItem.SpeedUpCard:
			MainPlayerController.Instance.initEffect(effectHit);
			PlayTime = 10;
			BuffProcessor.Instance.Enqueue(new Buff(BuffType.SpeedUp, duration, value));
				ItemRecord(701);
			break;
		case TypeItem.SprintCard:
				ItemRecord(701);
			transform.localPosition -= new Vector3(0.2f, 50, 0);
			MainPlayerController.Instance.initEffect(effectHit);
			PlayTime = 10;
			BuffProcessor.Instance.Enqueue(new Buff(BuffType.Sprint, duration, value));
			break;
		case TypeItem.MysteriousTreasure:
			SoundManager.instance.PlayingSound("GetItem");
			break;
		case TypeItem.ColorfulWine:
			transform.localPosition -= new Vector3(0.2f, 50, 0);
			MainPlayerController.Instance.initEffect(effectHit);
			PlayTime = 10;
			BuffProcessor.Instance.Enqueue(new Buff(BuffType.ColorfulWine, duration));
			ItemRecord(706);
			break;
		case TypeItem.AngelWings:
			transform.localPosition -= new Vector3(0.2f, 50, 0);
			PlayTime = 10;
			BuffProcessor.Instance.Enqueue(new Buff(BuffType.AngelWing, duration));
			ItemRecord(707);
			break;
		case TypeItem.FlyRoad:
			ScenePath.Instance.EnterFlyRoadScene();
			break;
		case TypeItem.BambooCopter:
			// BambooCopterSound uses whatever PlayTime holds; with the default 0 its loop plays
			// nothing.
			StartCoroutine("BambooCopterSound");
			BuffProcessor.Instance.Enqueue(new Buff(BuffType.BambooCopter, duration, 2));
			break;
		case TypeItem.CaiHong:
			HideObj();
			SoundManager.instance.PlayingSound("GetItem");
			BuffProcessor.Instance.Enqueue(new Buff(BuffType.DoubleJump, duration));
			break;
		case TypeItem.SpeedUpStage:
			SoundManager.instance.PlayingSound("GetItem");
			BuffProcessor.Instance.Enqueue(new Buff(BuffType.BigUpStage, duration));
			MainPlayerController.Instance.ResetPetTargetPosition();
			break;

		case TypeItem.Dilei:
			// An active shield cancels the whole mine effect, including the server message.
			if(MainPlayerController.Instance.IsShieldProtecting())
				break;
			//战斗
			FightGameController.Instance.SendActionDemandToSvr(0, 0, 100, 0);
			var animation = MainPlayerController.Instance.PlayerObject.GetComponent<AnimationMgr>();
			MainPlayerController.Instance.initEffect(effectHit);
			BuffProcessor.Instance.Enqueue(new Buff(BuffType.Dileibuff,duration));
			MainPlayerController.Instance.ResetPetTargetPosition();

			// The mine's model child is hidden and the collider disabled, but the object itself
			// stays active.
			if(transform.FindChild("PR_dilei01d") != null)
			{
				transform.FindChild("PR_dilei01d").gameObject.SetActive(false);
			}
			GetComponent<BoxCollider>().enabled = false;
			break;
		// ItemGet routes DoubleCoinProp and ObstacleToCoinProp to ObstacleCollide, so these two
		// cases run only when ItemCollide is called directly.
		case TypeItem.DoubleCoinProp:		
			MainPlayerController.Instance.StartDoubleCoinBuff(10);
			MainItemTime.Instance.ShowItem(MainItemTime.Item.DoubelGold, 10);
			ItemRecord(712);
			break;
		case TypeItem.ObstacleToCoinProp:
			MainPlayerController.Instance.obstacleToCoin(6);  
			MainItemTime.Instance.ShowItem(MainItemTime.Item.ObsToCoin, 10);
			ItemRecord(713);
			break;
		
		}
	}
	/// <summary>
	/// Plays one clip per second until PlayTime reaches 0; PlayTime 10 gives ten plays. The other
	/// sound coroutines below follow the same pattern with different clips.
	/// </summary>
	IEnumerator MagnetSound()
	{
		while(PlayTime > 0)
		{
			SoundManager.instance.PlayingSound("GetMagnet");
			yield return new WaitForSeconds(1);
			PlayTime--;
		}
	}
	IEnumerator SpeedUpCardSound()
	{
		while(PlayTime > 0)
		{
			SoundManager.instance.PlayingSound("GetItem");
			yield return new WaitForSeconds(1);
			PlayTime--;
		}
	}
	IEnumerator SprintCardSound()
	{
		while(PlayTime > 0)
		{
			SoundManager.instance.PlayingSound("GetSprintCard");
			yield return new WaitForSeconds(1);
			PlayTime--;
		}
	}
	IEnumerator AngelWingsSound()
	{
		while(PlayTime > 0)
		{
			SoundManager.instance.PlayingSound("GetAngelWings");
			yield return new WaitForSeconds(1);
			PlayTime--;
		}
	}
	IEnumerator ColorfulWineSound()
	{
		while(PlayTime > 0)
		{
			SoundManager.instance.PlayingSound("GetColorfulWine");
			yield return new WaitForSeconds(1);
			PlayTime--;
		}
	}
	IEnumerator BambooCopterSound()
	{
		while(PlayTime > 0)
		{
			SoundManager.instance.PlayingSound("GetBambooCopter");
			yield return new WaitForSeconds(1);
			PlayTime--;
		}
	}

	/// <summary>
	/// 记录道具获得数量
	/// </summary>
	public void ItemRecord(int id)
	{
		// Counts pickups by record id: the first pickup of an id stores 1, later ones increment
		// it.
		if(!GameMessageMgr.Instance.ItemMap.ContainsKey(id))
		{
			GameMessageMgr.Instance.ItemMap.Add(id, 1);
		}
		else
		{
			GameMessageMgr.Instance.ItemMap[id]++;
		}
	}

	void HitScore(float iScoreNum)
	{
		ScoreMgr.Instance.PlusScore(iScoreNum);
		HideObj();
	}
	
	void HitCoin(int iCoinNum = 1)
	{
		NormalMainSet.m_sInstance.AddCombo(100);
		// Double coin multiplies the coin count: HitCoin(5) adds 10.
		if(Helper.Instance._isDoubleCoin)
		{
			ScoreMgr.Instance.PlusScoreByCoin(iCoinNum*2);
		}
		else
		{
			ScoreMgr.Instance.PlusScoreByCoin(iCoinNum);
		}
		// At most one fight UI is refreshed; the item-fight screen wins if both exist.
		if (UIMgr.Instance.IsExistScene(UIMgr.UIType.FightItemMain)) UIMgr.Instance.ShowItemFightScoreAndCoin();    // the race screen's coins (once the race has started)
		else if (UIMgr.Instance.IsExistScene(UIMgr.UIType.FightMain)) UIMgr.Instance.ShowFightScoreAndCoin();    // the speed race's energy
		HideObj();
	}
	
	void HitCoinBag()
	{
		ScoreMgr.Instance.PlusScoreByCoin(10);
		MainPlayerController.Instance.initEffect(effectHit);
		HideObj();
	}
	
	void HitHeartCandy()
	{
		HideObj();
	}
	
	void HitObstacle()
	{
		MainPlayerController.Instance.ClearCombo();
		SoundManager.instance.PlayingSound("HitOBJ");
		// If StartDie returns false the obstacle is hidden, except during the boss new-guide, when
		// it stays in place. If it returns true the camera shakes with strength 0.
		if(!MainPlayerController.Instance.StartDie())
		{
            if (BossLoader.Instance != null && BossLoader.Instance.bossCombat.IsInNewGuide)
            {

            }
            else 
            {
                HideObj();
            }
			
		}
		else
		{
			CameraPosition.Instance.ActiveShake(0);
		}
	}
	
	void initWingEffect()
	{
		// The wing effects are only created when the Wings transform has no children yet;
		// ShowWingEffect needs these fields set first.
		if (MainPlayerController.Instance.Wings.transform.childCount < 1)
		{
			mWingsEffectL1 = Instantiate(Resources.Load("Prefabs/Effect/daoju/Effect_daoju_chibang"), MainPlayerController.Instance.Wings.transform.position, Quaternion.identity) as GameObject;
			mWingsEffectL1.name = "Effect_daoju_chibangL1";
			mWingsEffectL1.SetActive(false);
			mWingsEffectR1 = Instantiate(Resources.Load("Prefabs/Effect/daoju/Effect_daoju_chibang"), MainPlayerController.Instance.Wings.transform.position, Quaternion.identity) as GameObject ;
			mWingsEffectR1.name = "Effect_daoju_chibangR1";
			mWingsEffectR1.SetActive (false);
		}
	}
	
	public void ShowWingEffect()
	{
		mWingsEffectL1.transform.parent = MainPlayerController.Instance.Wings.transform;
		// Offsets are added to the current local position after reparenting: left wing −0.5 X,
		// right wing +0.5 X, both +0.8 Y and +1.2 Z.
		mWingsEffectL1.transform.localPosition = new Vector3(mWingsEffectL1.transform.localPosition.x - 0.5f, mWingsEffectL1.transform.localPosition.y + 0.8f, mWingsEffectL1.transform.localPosition.z + 1.2f);
		mWingsEffectL1.transform.localRotation = Quaternion.identity;
		mWingsEffectL1.gameObject.SetActive(true);
		mWingsEffectR1.transform.parent = MainPlayerController.Instance.Wings.transform;
		mWingsEffectR1.transform.localPosition = new Vector3(mWingsEffectR1.transform.localPosition.x + 0.5f, mWingsEffectR1.transform.localPosition.y + 0.8f, mWingsEffectR1.transform.localPosition.z + 1.2f);
		mWingsEffectR1.transform.localRotation = Quaternion.identity;
		mWingsEffectR1.SetActive (true);
	}
	
	[HideInInspector]
	public bool isAbsorbing=false;
	/// <summary>
	/// Pulls a coin toward targetObj frame by frame. Once within 1 unit it is collected through
	/// HitCoin, which ends the loop.
	/// </summary>
	public IEnumerator UseAbsorb(GameObject targetObj)
	{
		bool isLoop = true;
		isAbsorbing = true;
		while(isLoop)
		{
			var dis = Vector3.Distance(transform.position, targetObj.transform.position);
			if(dis < 1.0f)
			{
				isLoop = false;
				SoundManager.instance.PlayingSound("GetCoin");
				HitCoin();
			}
			if(dis < 4.0f)
			{
				// Vector3.Lerp clamps its factor to 1, so inside 4 units the coin reaches the
				// target in one frame whenever deltaTime is at least 1/70 s. Outside 4 units at 60
				// fps it moves about 8% of the remaining distance per frame.
				transform.position = Vector3.Lerp(transform.position, targetObj.transform.position, 70 * Time.deltaTime);
			}
			else
			{
				transform.position = Vector3.Lerp(transform.position, targetObj.transform.position, 5 * Time.deltaTime);
			}
			yield return 0;
		}
		Reset();
		StopCoroutine("UseAbsorb");
		yield return 0;
	}

	public bool isHitAway = false;
	public void HideObj()
	{
		// The hit effect always spawns. PuShouJia stays active and enabled so its own child
		// effects can play.
		MainPlayerController.Instance.initEffect(effectHit);
		if(typeItem != TypeItem.PuShouJia)
		{
			enabled = false;
			gameObject.SetActive(false);
		}
	}
	
	public void Reset()
	{
		itemActive = false;
		isAbsorbing = false;
	}
	
	#region 障碍物-金币+收集物
	/// <summary>
	/// Set once this object has started converting, so updataObstacleToCoin starts the coroutine at
	/// most once.
	/// </summary>
	private bool _isToCoin = false;//扫荡方式

	private bool IsObstacleType()
	{
		switch (typeItem)
		{
		case TypeItem.CaiHong:
		case TypeItem.ScoreFight0:
		case TypeItem.ScoreFight1:
		case TypeItem.AddEnergy:
		case TypeItem.ScoreCoin1:
		case TypeItem.ScoreCoin2:
		case TypeItem.ScoreCoin3:
		case TypeItem.BossTreasureChest:
		case TypeItem.DoubleCoinProp:
		case TypeItem.ObstacleToCoinProp:
		case TypeItem.MagnetTwoNum:
			return false;
		}
		// Everything from Obstacle upward counts as an obstacle except the listed collectibles, so
		// FlyRoad, FlyMouse and Dilei are included.
		return (int)typeItem >= (int)TypeItem.Obstacle;
	}
	
	private void clearObstacleObj()
	{
		if (IsObstacleType())
		{
			gameObject.SetActive(false);
			MainPlayerController.Instance.addObstacle(gameObject);
		}
	}
	
	private void reappearObstacleObj()
	{
	}
	
	public void setObstacleToItem()
	{
		// Strictly greater than 16, so a plain Obstacle is never swapped here, unlike
		// IsObstacleType. The hidden obstacle and its random replacement are registered as a pair.
		if ((int)typeItem > 16)
		{
			gameObject.SetActive(false);
			GameObject deng = ItemResource.Instance.createItemRandom(gameObject.transform);
			deng.SetActive(true);
			MainPlayerController.Instance.addObstacleAndItem(gameObject, deng);
		}
	}
	
	private void setItemToObstacle()
	{
	}
	
	void updataObstacleToCoin()
	{
		if (!MainPlayerController.Instance._isObstacleToCoin)
		{
			return;
		}
		
		if (_isToCoin)
		{
			return;
		}
		
		// Converts obstacles within 60 units of the player while the mode is on.
		if (IsObstacleType() && Vector3.Distance(transform.position, MainPlayerController.Instance.transform.position) < 60)
		{
			_isToCoin = true;
			StartCoroutine("setObstacleToCoin");
		}
	}
	
	public IEnumerator setObstacleToCoin()
	{
		// The parent is read first so the effect and the coin are placed under the same parent the
		// obstacle had.
		Transform parent1 = gameObject.transform.parent;
		
		SoundManager.instance.PlayingSound("SkillChange");

		gameObject.SetActive(false);
		GameObject deng = Instantiate(Resources.Load("Prefabs/Effect/chongwu/Effect_daojushengcheng")) as GameObject;
		deng.transform.position = gameObject.transform.position;
		deng.transform.rotation = gameObject.transform.rotation;
		deng.transform.parent = parent1;
		deng.SetActive(true);
		// The coin is created at the obstacle's transform, replacing it in place.
		GameObject item = ItemResource.Instance.createItemWithType(TypeItem.Coin, gameObject.transform);
		item.transform.parent = parent1;
		item.SetActive(true);
		StopCoroutine("setObstacleToCoin");
		yield return 0;
	}
	#endregion

	float flytime = 100;
	/// <summary>
	/// flytime sits at 100 until StartTuziFly sets it to 0. Then each frame adds 0.1 and pushes the
	/// body, for about 250 frames, until it passes 25 and is reset to 100.
	/// </summary>
	void LateUpdate()
	{
		if(flytime < 25)
		{
			flytime += 0.1f;
			// The force is the player's parent forward × 500 plus a fixed (0, 50, 300); it assumes
			// the Rigidbody added by StartTuziFly.
			gameObject.GetComponent<Rigidbody>().AddForce(MainPlayerController.Instance.transform.parent.forward * 500 + new Vector3(0f,50f,300f));
		}
		else
		{
			flytime =100;
		}
	}
	
	void StartTuziFly()
	{
		// Rolling is turned off so it does not fight the physics push; this requires a
		// SpecialRoadItemRolling component on the object.
		transform.GetComponent<SpecialRoadItemRolling>().enabled = false;
		gameObject.AddComponent<Rigidbody>();
		flytime = 0;
		Debug.Log("开始碰到兔子");
	}

	void OnTriggerEnter(Collider other)
	{
        if (typeItem == TypeItem.Obstacle) 
        {
            // A falling-stone obstacle with no iTween in its parents leaves the method here,
            // skipping the shock-wave check below.
            Stonefall _stonefall = GetComponentInParent<Stonefall>();
            if (_stonefall)
            {
                iTween itween = GetComponentInParent<iTween>();
                if (!itween)
                {
                    return;
                }
                itween.enabled = false;
                Debug.Log("guo ran jin le zheli ma ?");
            }
        }

		// Looks for an Item on the other collider first, then on its parents.
		Item item = other.GetComponent<Item>(); // 是否为特殊道具
		if(item==null)
		{
			item = other.GetComponentInParent<Item>();
		}
		if (item != null)
		{
			// A shock wave destroys anything from Obstacle upward. effectHit is replaced by the
			// ObstacleBoom prefab, which is spawned at the wave's position; then the object is
			// hidden and this component removed.
			if (item.typeItem == TypeItem.TheShockWave && (int)typeItem >= 16)
			{
					string path = "Prefabs/Item/ObstacleBoom";
					effectHit = Resources.Load(path) as GameObject;
					GameObject EffectObject = (GameObject)Instantiate(effectHit, other.transform.position, Quaternion.identity);
					SoundManager.instance.PlayingSound("Sound_Skill_ObstacleDestroy");
					gameObject.SetActive(false);
					Destroy(this);
            }
		}
	}
}
