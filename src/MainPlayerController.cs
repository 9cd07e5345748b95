/*
 * Drives the local runner character: it builds the player model, ride and pet in Reset, then runs
 * the UpdateAction coroutine once per frame. That coroutine takes one swipe direction at a time
 * from TouchController.Instance.results, and ChangeAnimation asks AnimationMgr whether the
 * matching lane change, jump, slide or fly-up may start. ChangePos then moves the transform toward
 * the chosen lane, through the jump, fall and flight stages, and onto boards found by downward
 * raycasts. Motion state lives in the PlayerStatus and PlayerLimitActionStatus bit flags plus
 * RoadPos; ChangeAnimation sets them and ChangePos clears them when a motion ends. Death, the ride
 * absorbing a hit, and revival go through StartDie and OnPlayerFuHuo, and the fight modes report
 * actions and Speed to FightGameController. OnStartGame is the entry point: it calls Reset, which
 * restarts UpdateAction.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainPlayerController : BinderHost
{
	/// <summary>
	/// Assigned in Awake, so the most recently awakened controller wins. Several methods here also
	/// reach themselves through it (Instance.CloseFlyDown, Instance.Rolling), so a second live
	/// controller would receive those calls in its place.
	/// </summary>
	public static MainPlayerController Instance;

	public GameObject m_effectYanwu;
	/// <summary>
	/// Flight countdown in seconds, set by Flying. ChangePos subtracts the frame time from it in
	/// FLY_UP_PREV, FLY_UP and FLYING, and once it reaches 0 while FLYING the player is sent to
	/// FLY_DOWN. OnPlayerFuHuo passes 1000 inside the fly road, so that flight only ends through
	/// other calls.
	/// </summary>
	public float _flyTime;
	
	/// <summary>
	/// Cruise height for ChangePos: FLY_UP rises at _flySpeed until localPosition.y reaches this
	/// value, then clamps to it and switches to FLYING. From the ground at the defaults, 6 / 8
	/// gives 0.75 s of climb.
	/// </summary>
	public float flyupHight = 6;

    /// <summary>
    /// Lateral offset of the side lanes from the centre lane. GetRoadLocalPosition,
    /// FixPlayerRoadPos, SetPlayerOnPos, the SetLeft/SetRight helpers and ResetPetTargetPosition
    /// all add or subtract it. The lane-change step in ChangePos also scales with it, so a larger
    /// value keeps the lane-change time the same.
    /// </summary>
    [HideInInspector]
    private float MoveDistance = 3; // Horizontal distance of three roads

	public bool IsBigJump;
	/// <summary>
	/// Added to _jumpSpeed each frame in the JUMP_DOWN/FALL_DOWN stage and in the dead fall.
	/// Starting from InitialJumpSpeed 5, the upward speed hits zero after 5 / 22 ≈ 0.23 s, which
	/// adds about 25 / 44 ≈ 0.57 units above the end of the rise phase.
	/// </summary>
	public float Gravity = -22;
    /// <summary>
    /// The rise phase lasts InitialJumpUpFrames / 32 seconds and covers InitialJumpUpDistance in
    /// total: 4 / 32 = 0.125 s for 2 units, a steady 16 units/s. A double jump uses the same
    /// duration with 1.5 units (12 units/s). After the rise, ChangePos switches to JUMP_DOWN with
    /// _jumpSpeed = InitialJumpSpeed.
    /// </summary>
    public float InitialJumpUpFrames = 4;
    public float InitialJumpUpDistance = 2;
    public float InitialDoubleJumpUpDistance = 1.5f;
    public float InitialJumpSpeed = 5;
    public float ChangeRoadDuration = 0.1f;
    /// <summary>
    /// Base forward speed that Speed builds on. OnStartGame sets it to 20, FuhuoInFight to 25, and
    /// SaveRunStatus zeroes it until RevertRunStatus puts it back. ISAlarmPassCoroutime and
    /// OnPlayerFuHuo read this raw value rather than Speed.
    /// </summary>
    public float speed = 8f;
    private float PetSkillDelay = 10f;
    /// <summary>
    /// Buffs queued by this class: the 3 s Invincible buff after revival on a ride or at the end of
    /// a flight, the fight item buffs from MineProcessFightItemBuff, and the Collect buff from
    /// FireTheWave.
    /// </summary>
    public Queue<Buff> buffs = new Queue<Buff>();
    /// <summary>
    /// Final multiplier in Speed. Reset sets it to 0 in PVE until LoadPlayer raises it to 0.9.
    /// FuhuoInFight holds it at 0 for 1.5 s. StartTransform sets 1.5, and FightSpeeding multiplies
    /// it for a limited time.
    /// </summary>
    public float speedRatio = 1f;

    [HideInInspector]
    public string m_strRoomPassword = string.Empty;
    /// <summary>
    /// Bit flags combined with the |= and &amp;= helpers below. Assigning a single value
    /// (PlayerStatus = RUN or DEAD, as Reset, ExitFlyRoad, StartDie and others do) wipes every
    /// other flag at once, including JUMP, FLY and HORIZONTAL_MOVE.
    /// </summary>
    [HideInInspector]
    public MainPlayerStatus PlayerStatus = MainPlayerStatus.RUN;

	/// <summary>
	/// Bit flags checked in ChangeAnimation; the LEFT and RIGHT bits gate lane changes. Reset and
	/// ClearBufferState put it back to DOUBLE_JUMP alone.
	/// </summary>
	private MainPlayerLimitActionStatus PlayerLimitActionStatus = MainPlayerLimitActionStatus.DOUBLE_JUMP;
	/// <summary>
	/// Flight stage read by ChangePos and FlyDown. The usual order is FLY_UP_PREV or FLY_UP, then
	/// FLYING, then FLY_DOWN, after which the landing in ChangePos clears the FLY flag.
	/// </summary>
	private MainPlayerFlyStatus PlayerFlyStatus;
    private float _flyRoadHP = 100;
    /// <summary>
    /// FlyUp tweens the player up by this much per tap, capped so the target height stays at 10:
    /// from y = 9 the step is 1, not 1.5.
    /// </summary>
    private float _flyUpOnceDistance = 1.5f;
    private float _flyUpOnceNeedTime = 0.5f;
    /// <summary>
    /// FlyDown lerps from p toward p minus this value with t = deltaTime. Since Lerp(a, a + d, t) =
    /// a + d·t, that sinks about 1.825 units per second while FLYING.
    /// </summary>
    private float _flyDownOnceDistance = 1.825f;
	public bool IsHitAway;

	//是否是反向
	public bool IsFangXiang;

	public bool IsUpStage;
	//区分飞翔方式
	public OpenFly IsOpenFly;

	public float speedTmInc;

	//作弊改变速度
	public float speedIncForGMCommand;

	//速度属性变化时响应
	public delegate void OnSpeedChange (float speed);
	/// <summary>
	/// Invoked by the SpeedInc and SpeedTimeInc setters with _speedInc + speedTmInc + speed, which
	/// leaves out speedIncForGMCommand and speedRatio. Code that writes _speedInc or speedTmInc
	/// directly (Reset, Speeding, ClearBufferState) does not fire it.
	/// </summary>
	public OnSpeedChange onSpeedChange;
	/// <summary>
	/// Climb rate in units per second for the FLY_UP stage of ChangePos.
	/// </summary>
	private float _flySpeed = 8f;

	//是否是滑屏状态
	public bool isSlide;

	//记录滑屏状态，动作播放完毕之后，改值才会改变
	public bool isSlideBuffer;

	//是否跑在道具上
	public bool isOnBorad;

	//是否为横向移动限制状态
	[HideInInspector]
	public bool IsLimitInput = false;

	public GameObject GetMainUI;

	public GameObject GetLaba;

	public GameObject obj;

	public GameObject Shadow;

	/// <summary>
	/// When true, ChangeAnimation returns at once and no input takes effect. setPlayerCanControl
	/// stores its argument here unchanged, so passing true turns control off.
	/// </summary>
	public bool mNoControl;

	[HideInInspector]
	public GameObject PlayerObject;
	[HideInInspector]
	public GameObject Wings;
	public GameObject Control;
	[HideInInspector]
	public GameObject Ship;
	public GameObject rideEffect;
	[HideInInspector]
	public GameObject PlayerRide;
	[HideInInspector]
	public GameObject PlayerPet;
	private GameObject PetParent;
	[HideInInspector]
	public GameObject PlayerPetTarget;
	[HideInInspector]
	public GameObject PlayerRay;
	private GameObject m_AiPlayer;

	/// <summary>
	/// Layer mask built in Awake from the Item_Obstacle layer. Every raycast in this class uses it,
	/// so boards, obstacles and combo targets must sit on that layer to be seen.
	/// </summary>
	private LayerMask mask;

	public GAMETYPE m_GameType;
	[HideInInspector]
	public int m_iUserId;
	[HideInInspector]
	public string m_strToken;
	[HideInInspector]
	public string m_strUserName;
	/// <summary>
	/// Start-of-fight creep values set by SetFightGameMode: m_fRelativePos = 0.5 + 0.5 = 1, and
	/// m_fFightStartSpeed = 0.05 · 1 / 5 = 0.01. FightSpeedingAtStart adds 0.01 to z every 0.05 s,
	/// so it moves forward 1 unit over about 5 s, tracking progress in m_fTotalRelativePos.
	/// </summary>
	private float m_fFightStartSpeed;
	private float m_fTotalRelativePos;
	private float m_fRelativePos;
	private bool m_bFightGameController;
	[HideInInspector]
	public Transform m_WaitingPos;

	public float playerScaleX = 1f;
	public float playerScaleY = 1f;
	public float playerScaleZ = 1f;

	float m_effectTime = 0;

	Queue<DirectionInput> _turnLeftOrRightQueue = new Queue<DirectionInput>();

	/// <summary>
	/// FuhuoInFight holds speedRatio at 0 for this many seconds before the fighter runs again.
	/// </summary>
	private float fHuofuTimeInFight = 1.5f;
	
	//这个变量主要用于在复杂的运动过程中横向运动时Rect上的Z计算
	private float fZTemp = 0.5f;

	#region 性能相关参数
	#region 速度调整
	private float _speedInc = 0;
	private float m_fStartSpeedingTime = 5f;
	private float m_fSecondInterval = 0.05f;
	/// <summary>
	/// Effective forward speed. In flight (FLY flag set and FLYING) the base is speed. During a
	/// boss fight a fixed 20 replaces speed. The increments and speedRatio always apply. Example:
	/// speed 20, Speeding's _speedInc 13, no other increments, ratio 1 gives 33; during a boss
	/// fight with speed 25 and ratio 1 it gives 20 + 13 = 33 as well. The flight check comes first,
	/// so flying during a boss fight uses speed, not 20.
	/// </summary>
	public float Speed
	{
		get
		{
			if (IsMainPlayerStatusSet(MainPlayerStatus.FLY) && PlayerFlyStatus == MainPlayerFlyStatus.FLYING)
			{
				return (speed + _speedInc + speedTmInc + speedIncForGMCommand) * speedRatio;
			}
			
			bool isBossFight = false;
			if (BossLoader.Instance != null &&  BossLoader.Instance.bossCombat!=null && BossLoader.Instance.bossCombat.IsOnBossCombating)
			{
				isBossFight = true;
			}
			
			if(isBossFight)
			{
				return ( 20 + _speedInc + speedTmInc + speedIncForGMCommand) * speedRatio;
			}
			
			return ((speed+ _speedInc) + speedTmInc + speedIncForGMCommand) * speedRatio;
		}
	}
	/// <summary>
	/// Prefer these setters over the fields when listeners must hear about speed changes; only the
	/// setters call onSpeedChange.
	/// </summary>
	public float SpeedInc 
	{
		get
		{
			return _speedInc;
		}
		set
		{
			_speedInc = value;
			if(this.onSpeedChange != null)
			{
				this.onSpeedChange(this._speedInc + speedTmInc + speed);
			}
		}
	}
	public float SpeedTimeInc 
	{
		get
		{
			return speedTmInc;
		}
		set
		{
			speedTmInc = value;
			if(this.onSpeedChange != null)
			{
				this.onSpeedChange(this._speedInc + speedTmInc + speed);
			}
		}

	}
	#endregion
	  #region 无敌相关状态
    /// <summary>
    /// Each of these flags feeds IsWuDi independently, so clearing one of them leaves the others in
    /// force.
    /// </summary>
    private bool _wudiSweetRing = false; //甜甜圈无敌状态
    public bool WudiSweetRing
    {
        get { return _wudiSweetRing; }
        set { _wudiSweetRing = value; }
    }
    private bool _wudiFuHuo = false; //复活时的无敌状态
    public bool WudiFuHuo
    {
        get { return _wudiFuHuo; }
        set { _wudiFuHuo = value; }
    }

	private bool _wudiJiaSuTai = false; //拉风技     
	public bool WudiChangeScene{get;set;}
	public bool WudiJiaSuTai
	{
		get { return _wudiJiaSuTai; }
		set{_wudiJiaSuTai = value;}
	}

    private bool _feixie = false; //猩猩拉风技飞械
    public bool State_FeiXie
    {
        get { return _feixie; }
        set { _feixie = value; }
    }
    private float _bossSceneTm = 0f;
    public float BossSceneTm
    {
        get { return _bossSceneTm; }
        set { _bossSceneTm = value; }
    }

	//提供GM加速指令使用
	public bool wudiForGMCommand;

		//是否无敌
	public bool wudi;

	/// <summary>
	/// True while any of the seven flags is set. ClearBufferState clears five of them;
	/// ForceClearInvincible only clears wudi. wudiForGMCommand and _wudiFallDown are left alone by
	/// both.
	/// </summary>
	public bool IsWuDi
	{
		get
		{
			return _wudiSweetRing || _wudiFuHuo || _wudiJiaSuTai || wudi || WudiChangeScene || wudiForGMCommand ||_wudiFallDown;
		}
	}				

	/// <summary>
	/// Cleared by OnStartGame and at the end of FuHuoCoroutine.
	/// </summary>
	public bool _wudiFallDown = false;

	#endregion

    public bool _isDeRateOnceHit = false;
	/// <summary>
	/// Reads the DEAD flag. In SPEED_MODE and ITEM_MODE, Reset sets DEAD on purpose to hold the
	/// player idle, so this is also true before the fight starts, until FuhuoInFight sets RUN.
	/// </summary>
	public bool IsDie
	{
		get { return IsMainPlayerStatusSet(MainPlayerStatus.DEAD); }
	} 
	
	#region 横向移动参数
	private RoadPosition _roadPos = RoadPosition.Middle;
	/// <summary>
	/// The setter fires ChangeRoadPosAction only when the lane really changes. SetPlayerOnPos and
	/// the SetLeft/SetRight/SetMiddle helpers write _roadPos directly and do not notify.
	/// </summary>
	public RoadPosition RoadPos
	{
		get { return _roadPos; }
		set { if (_roadPos != value) {_roadPos = value; if(ChangeRoadPosAction != null) ChangeRoadPosAction();} }
	}
	public System.Action ChangeRoadPosAction = null;
	private bool _isFirstLoad = true;
	
	public bool isChangingRoad
	{
		get { return _isChangingRoad; }
	}
	/// <summary>
	/// Local position captured in Awake. Its y is the ground height for landing checks, where a
	/// player within 0.2 of it and not rising counts as landed. Its x is the centre lane for the
	/// teleport helpers.
	/// </summary>
	public Vector3 _initialLocalPos = Vector3.zero;
	public Vector3 _initialPos;
	/// <summary>
	/// Pet target position for the centre lane with the player on the ground. Reset and LoadPet set
	/// it, and ResetPetTargetPosition offsets it by lane and by the player's current height.
	/// </summary>
	private Vector3 _initialPetPos = Vector3.zero;
	private Vector3 _currentLocalPos = Vector3.zero;
	#endregion
	#endregion
	
	#region 跳跃参数
	private float _playerSpeed = 0;
	private float _slideTime = 0;
	private bool _activeInput = true;
	
	/// <summary>
	/// Stage of the current jump, read by ChangePos: JUMP_UP or DOUBLE_JUMP_UP rise at a fixed
	/// rate, then JUMP_DOWN or FALL_DOWN follow _jumpSpeed and Gravity until landing.
	/// </summary>
	public MainPlayerJumpStatus PlayerJumpStatus = MainPlayerJumpStatus.JUMP_UP;
	
	/// <summary>
	/// _dirInput is the direction being handled this frame. _bufferInput keeps an input that
	/// AnimationMgr refused (FAIL) and replays it on the next frame the touch queue is empty.
	/// </summary>
	private DirectionInput _dirInput = DirectionInput.Null;
	private DirectionInput _bufferInput = DirectionInput.Null;
	private DirectionInput _currentDir = DirectionInput.Null;

	/// <summary>
	/// Write-only. It mirrors Left and Right while IsFangXiang is set, so controls are swapped for
	/// the whole run, then raises TURN_LEFT or TURN_RIGHT for the resulting direction.
	/// </summary>
	private DirectionInput DirInput
	{
		set
		{
			_dirInput = value;
			if (IsFangXiang)
			{
				if (value == DirectionInput.Left)
				{
					_dirInput = DirectionInput.Right;
				}
				else if (value == DirectionInput.Right)
				{
					_dirInput = DirectionInput.Left;
				}
			}
			if (_dirInput == DirectionInput.Left)
			{
				SetMainPlayerStatus(MainPlayerStatus.TURN_LEFT);
			}
			else if (_dirInput == DirectionInput.Right)
			{
				SetMainPlayerStatus(MainPlayerStatus.TURN_RIGHT);
			}
		}
	}

	public DirectionInput currentDir
	{
		get { return _currentDir; }
	}

	public RIDETYPE getRideType
	{
		get { return rideType; }
	}

	public float playerHeight
	{
		get { return transform.localPosition.y; }
	}
	
    private TouchController _touchController = null;
	
	private Vector2 _currentPos = Vector2.zero;
	private AnimationMgr _animationMgr = null;
	private AnimationMgr _PlayerAnimationMgr = null;
	private PetAnimationMgr _PetAnimationMgr = null;
	private MotoAnimationMgr _MotoAnimationMgr = null;
	/// <summary>
	/// Vertical speed in units per second used by the fall stage and the dead fall.
	/// InitialJumpSpeed starts a normal descent; a slide in the air sets -25 to force a fast
	/// landing.
	/// </summary>
	private float _jumpSpeed = 0;
    private float _cameraSpeed = 0;

    private float _jumpTime = 0; // 跳跃起始时间

	/// <summary>
	/// Derived from Player.MainPlayer.Movement in Reset, Rolling and OnPlayerFuHuo: 3 gives
	/// AUTOCAR, 2 MOTO, 1 NORMAL, anything else NONE. StartDie and CancleFly set it to NONE.
	/// </summary>
	private RIDETYPE rideType;							//玩家身上骑的是什么坐骑
	private ScenePath _pathInstance = null;
	private bool _isDoubleJumping = false;

	//换道所需要时间
	private float _changeRoadTime = 0;
	private bool _isChangingRoad = false;

	[HideInInspector]
	public bool _isSleep = false;//动态障碍是否运动
	[HideInInspector]
	public bool _isClearObstacle = false;//静态障碍是否运动
	[HideInInspector]
	public bool _isObstacleToItem = false;//障碍是否转换为道具
	[HideInInspector]
	public bool _isObstacleToCoin = false;//障碍是否转换为金币
	/// <summary>
	/// Obstacles hidden elsewhere and recorded through addObstacle. setActiveAllObstacle shows them
	/// again and empties the list.
	/// </summary>
	[HideInInspector]
	public List<GameObject> _obstacle;//障碍
	/// <summary>
	/// Maps each hidden obstacle to the item shown in its place. setItemRecoverToObstacle destroys
	/// the items, reactivates the obstacles and clears the map.
	/// </summary>
	[HideInInspector]
	public Dictionary<GameObject,GameObject> _obstacleItem;//障碍和道具的关系

	private bool _isFlyDown = false;
	/// <summary>
	/// Saved by PlayerPositionForBoss(true) and restored by PlayerPositionForBoss(false).
	/// </summary>
	private Vector3 parentforBoss ;
	private Vector3 childforBoss;
	public bool wingfalse = false;

    private bool _isDeathSprint = false;

	/// <summary>
	/// While set and the SinkRoad guide step is not finished, the first handled lane change, slide,
	/// jump or fly-up releases that guide and marks the step done. The Vine flag does the same for
	/// the ItemFly step, but only on a slide.
	/// </summary>
	public bool isLockForSinkRoadGuide = false;
	public bool isLockForVineRoadGuide = false;

	private Vector3 prevPosition;
#endregion

	public System.Action dieAction = null;

	public System.Action fuhuoAction = null;

	private float mGameTime;


	private bool m_bTrackCouting=false;
	private GameObject m_ModelObj;
	private Transform m_ParentTran;
	private Transform m_TargetTran;
	private float m_fTime;
	private int m_iTargetId;
	private int m_iItemId;
	private float m_fRealTime;
	public float m_fBoomCountTime=0;


	#region 攻防变身参数
	/// <summary>
	/// Created on first use by PlayerAfterTransform and parented to this transform; StartTransform
	/// and StopTransform swap it with PlayerObject.
	/// </summary>
	private GameObject mPlayerAfterTransform;// 玩家变身后的效果
	private GameObject mDunPaiEffect;// 防御性盾牌
	
	private bool m_hitItem = false;
	private GameObject m_hitObject = null;

	public bool ComboState = false;
	#endregion

	// 高度变化
	public bool NoSetMiddle = false;
	/// <summary>
	/// Lane-change speed factor. ChangePos moves deltaTime · changeRate · MoveDistance per frame,
	/// which is 18 units/s at the defaults, so a 3-unit lane change takes about 0.17 s.
	/// </summary>
	public float changeRate = 6f;

	/// <summary>
	/// Consulted by ISAlarmPassCoroutime when it decides the combo result. FuhuoInFight clears it
	/// so the next check after a fight revival yields no combo; the coroutine then sets it back to
	/// true.
	/// </summary>
	private bool m_alarmpass = true;
	/// <summary>
	/// Length of the forward ray in AlarmPass. The combo wait in ISAlarmPassCoroutime is based on
	/// this plus 0.5.
	/// </summary>
	[HideInInspector]
	public int m_dis_alarmpass = 5;
	[HideInInspector]
	public int upstagefalldown = 1;

	void Awake()
	{
		// Instance and the initial position must be set before anything else calls in; Reset, the
		// lane helpers and the landing checks all depend on _initialLocalPos.
		Instance = this;

		_pathInstance = ScenePath.Instance;
		_initialLocalPos = transform.localPosition;
		_initialPos = transform.position;
        mask = 1<< LayerMask.NameToLayer("Item_Obstacle");

        // The serialized prefab reference is replaced by a hidden clone under this transform. From
        // then on StartDie and OnPlayerFuHuo move and show that clone, and UpdateDeathEffect hides
        // it again after 3 s.
        if(m_effectYanwu)
		{
			m_effectYanwu = Instantiate(m_effectYanwu) as GameObject;
			m_effectYanwu.transform.parent = transform;
			m_effectYanwu.transform.localPosition = Vector3.zero;
			m_effectYanwu.transform.localRotation = Quaternion.Euler(0f, -180f, 0f);
			
			m_effectYanwu.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			
            m_effectYanwu.SetActive(false);
        }
		_obstacle = new List<GameObject>();
		_obstacleItem = new Dictionary<GameObject, GameObject>();

		initPetClock();
	}
	
	/// <summary>
	/// Call with true before false. True saves both local positions and zeroes them; false restores
	/// them, and restores only this transform if PlayerObject is gone. Calling false without a
	/// prior true restores zero vectors.
	/// </summary>
	public void PlayerPositionForBoss(bool ini)
	{
		if(ini)
		{
			parentforBoss = this.transform.localPosition;
			childforBoss = PlayerObject.transform.localPosition;
			this.transform.localPosition = Vector3.zero;
			PlayerObject.transform.localPosition = Vector3.zero;
		}
		else
		{
			this.transform.localPosition = parentforBoss;
			if(PlayerObject!=null)
				PlayerObject.transform.localPosition = childforBoss;
		}
	}
	[HideInInspector]
	public GameObject _petClock;
	/// <summary>
	/// Builds the clock effect shown above the pet, sets its layer to Player with all children,
	/// sets the Run animator bool, and keeps it hidden until AddPetClock attaches and shows it.
	/// </summary>
	private void initPetClock()
	{
		_petClock = Instantiate(Resources.Load("Prefabs/Effect/clock/PetClock")) as GameObject;
		Helper.setLayerWithChild( _petClock,"Player");
		Animator _petClockAnimator = _petClock.GetComponentInChildren<Animator> ();
		_petClockAnimator.SetBool ("Run", true);
		_petClock.SetActive(false);
	}
	
	void OnDisable()
	{
		AdminTools.Instance.UnInit();
        StopAllCoroutines();
	}

	public void ShowScoreAndCoin(int CoinNum = 1)
	{
	}
	
	void Start()
	{
	}

	// init the player parameter & i want only define it, but can't use the controller bind
	public void Reset()
	{
		// Rebuilds the run from scratch. The steps are: clear speed and wudi state, reset the
		// scene path for the game type, clear buffs, attach the current run model with its ride
		// and pet, place the ray helper and the player, and set the starting status. It ends by
		// restarting UpdateAction and applying camera poses. It creates a new PlayerRay and
		// PlayerPetTarget on every call; OnQuitGame destroys them.
		GameMessageMgr.Instance.isOnSevenRoad = false;
		GameMessageMgr.Instance.isFruitCoinTrigger = false;

        if (CheckEnv.Instance.IsForceGuide)
        {
            m_GameType = GAMETYPE.NewComerGuide;
        }
        ScoreMgr.Instance.ResetCustomMsg();
        IsLimitInput = false;
		TouchController.Instance.results.Clear();
        _speedInc = 0;
		speedTmInc = 0;
        // In PVE the runner starts stopped. LoadPlayer, started below, raises speedRatio to 0.9
        // after 1.3 s.
        if(ZhuceRootNode.IsGoPVE)
        {
            speedRatio = 0;
        }
        else
        {
            speedRatio = 1;
        }


        wudi = false;
        _isDeRateOnceHit = false;
        _wudiSweetRing = false;
        _wudiFuHuo = false;
		_wudiJiaSuTai = false;
        wudi = false;
		WudiChangeScene = false;
        rideType = RIDETYPE.NONE;
        IsFangXiang = false;
        IsHitAway = false;
		// current player limit move east
		PlayerLimitActionStatus = MainPlayerLimitActionStatus.DOUBLE_JUMP;
		// Fight modes reset the path in war map state, the newcomer guide in the guide map state;
		// every other type only resets the path data.
		switch(m_GameType) {
		case GAMETYPE.SPEED_MODE:
		case GAMETYPE.ITEM_MODE:
			ScenePath.Instance.Reset(MAP_STATE.MAP_STATE_WAR);
			break;
		case GAMETYPE.NewComerGuide:
			ScenePath.Instance.Reset(MAP_STATE.MAP_STATE_XINSHOU);
			break;
		default:
			ScenePath.Instance.ResetData();
			break;
		}
	    

        BuffProcessor.Instance.ClearAllBuff();

        // use the real data to create the model
        PlayerObject = Player.MainPlayer.runModel;

		// 解决VIP试炼 错误：没有障碍和金币
		if(ZhuceRootNode.IsGoPVE)
		{
			StartCoroutine(StarDiPan());
			StartCoroutine(LoadPlayer());
		}	

        GameObject ride = Player.MainPlayer.rideModel;

        rideEffect = Player.MainPlayer.rideEffect;

		// Walks the model's direct children and sets each one's layer to NoShadow. The loop breaks
		// at the wings child, so children listed after it keep their layer and are not checked for
		// control or the skateboard. Control must already be known when the skateboard child is
		// reached, because the ride effect is parented to it there.
		foreach (Transform child in PlayerObject.transform)
        {
            child.gameObject.layer = LayerMask.NameToLayer("NoShadow");
			if (child.name == "wings" || child.name == "wing")
            {
                Wings = child.gameObject;
                break;
            }
            else if (child.name == "control")
            {
                Control = child.gameObject;
            }
            else if (child.name == "F_Skateboard01")
            {
                Ship = child.gameObject;

				// Ride setup by Movement and Action. In the mesh-swap path (Movement 3 with Action
				// 0, or Movement 2 or 1 with Action other than 1), the built-in board renderer
				// takes the ride model's mesh and materials and the ride object is destroyed. In
				// the other path the built-in board is hidden and the ride model itself becomes
				// Ship, with its own MotoAnimationMgr. With no ride object, the swap path clears
				// the mesh and leaves rideType at NONE, so Ship is hidden below.
				if(Player.MainPlayer.Movement == 3 ){	

				    if( Player.MainPlayer.Action == 0 ){

			 				SkinnedMeshRenderer ModelMesh = Ship.GetComponent<SkinnedMeshRenderer>() ;
						  
						  if(ride)
						  {
						  	SkinnedMeshRenderer RideMesh = ride.GetComponentInChildren<SkinnedMeshRenderer>();					  	
							ModelMesh.sharedMesh = RideMesh.sharedMesh;
							ModelMesh.sharedMaterials = RideMesh.sharedMaterials;	

							ExClass.DestroyAndClearProperty(ride);
	
			                rideType = RIDETYPE.AUTOCAR;
							if(rideEffect)
							{
								rideEffect.transform.parent = Control.transform;
								rideEffect.transform.localPosition = new Vector3(0,-0.32f,0);
							}
						}
						else
						{
							ModelMesh.sharedMesh = null;
						}


						_MotoAnimationMgr = null;

					}else{

						rideType = RIDETYPE.AUTOCAR;
						Ship.SetActive(false);
						Ship = Player.MainPlayer.rideModel;
						Ship.transform.parent = PlayerObject.transform;
						Ship.transform.localPosition = Vector3.zero;
						Ship.transform.localRotation = Quaternion.identity;
						Ship.transform.localScale = Vector3.one;
						
						_MotoAnimationMgr = Ship.GetComponent<MotoAnimationMgr>();

						if(rideEffect)
						{
							rideEffect.transform.parent = Control.transform;
							rideEffect.transform.localPosition = new Vector3(0,-0.32f,0);							 
						}
					}
				}else if( Player.MainPlayer.Movement == 2 ){

					if( Player.MainPlayer.Action == 1 ){

						rideType = RIDETYPE.MOTO;
						Ship.SetActive(false);
						Ship = Player.MainPlayer.rideModel;
						Ship.transform.parent = PlayerObject.transform;
						Ship.transform.localPosition = Vector3.zero;
						Ship.transform.localRotation = Quaternion.identity;
						Ship.transform.localScale = Vector3.one;
						
						_MotoAnimationMgr = Ship.GetComponent<MotoAnimationMgr>();
						
						if(rideEffect)
						{
							rideEffect.transform.parent = Control.transform;
							rideEffect.transform.localPosition = new Vector3(0f,0f,0f);
							
						}
					}else{

						SkinnedMeshRenderer ModelMesh = Ship.GetComponent<SkinnedMeshRenderer>() ;

						if(ride)
						{
							SkinnedMeshRenderer RideMesh = ride.GetComponentInChildren<SkinnedMeshRenderer>();
							ModelMesh.sharedMesh = RideMesh.sharedMesh;
							ModelMesh.sharedMaterials = RideMesh.sharedMaterials;
							
							ExClass.DestroyAndClearProperty(ride);
							
							rideType = RIDETYPE.MOTO;
							if(rideEffect)
							{
								rideEffect.transform.parent = Control.transform;
								rideEffect.transform.localPosition = new Vector3(0f,0f,0f);
							}

						}else{

							ModelMesh.sharedMesh = null;
						}

						_MotoAnimationMgr = null;
					}

				}else if( Player.MainPlayer.Movement == 1 ){

					if( Player.MainPlayer.Action == 1 ){

						rideType = RIDETYPE.NORMAL;
						Ship.SetActive(false);
						Ship = Player.MainPlayer.rideModel;
						Ship.transform.parent = PlayerObject.transform;
						Ship.transform.localPosition = Vector3.zero;
						Ship.transform.localRotation = Quaternion.identity;
						Ship.transform.localScale = Vector3.one;
						
						_MotoAnimationMgr = Ship.GetComponent<MotoAnimationMgr>();
					}else{

						SkinnedMeshRenderer ModelMesh = Ship.GetComponent<SkinnedMeshRenderer>() ;

						if(ride)
						{
							SkinnedMeshRenderer RideMesh = ride.GetComponentInChildren<SkinnedMeshRenderer>();
							ModelMesh.sharedMesh = RideMesh.sharedMesh;
							ModelMesh.sharedMaterials = RideMesh.sharedMaterials;							
							
							ExClass.DestroyAndClearProperty(ride);
							
							rideType = RIDETYPE.NORMAL;

						}else{

							ModelMesh.sharedMesh = null;
						}

						_MotoAnimationMgr = null;
					}
				}
            }
        }
        // hide wings

        if (Wings)
        {
            Wings.SetActive(false);
        }
        if (Ship)
        {
            if (rideType != RIDETYPE.NONE)
            {
                Ship.SetActive(true);
                if (rideEffect)
                {
                    rideEffect.SetActive(true);
                }
            }
            else
            {
                Ship.SetActive(false);
                if (rideEffect)
                {
                    rideEffect.SetActive(false);
                }
            }


        }
        // A NORMAL or AUTOCAR ride lifts the model by 0.3 only in PVE; outside PVE and for MOTO it
        // stays at the origin. Both branches without a ride also place it at the origin.
        PlayerObject.transform.parent = transform;
        if (rideType != RIDETYPE.NONE)
        {
            if (rideType == RIDETYPE.NORMAL ||  rideType == RIDETYPE.AUTOCAR)
            {
				if(ZhuceRootNode.IsGoPVE)
				{
                	PlayerObject.transform.localPosition = new Vector3(0, 0.3f, 0);
				}
            }
            else
            {
                PlayerObject.transform.localPosition = new Vector3(0f, 0f, 0);
            }
        }
        else
        {
			if(ZhuceRootNode.IsGoPVE)
			{
		       	 PlayerObject.transform.localPosition = Vector3.zero;
			}
			else
			{
           		 PlayerObject.transform.localPosition = Vector3.zero;
			}
        } 
        PlayerObject.transform.localRotation = Quaternion.identity;
        PlayerObject.transform.localScale = new Vector3(playerScaleX, playerScaleY, playerScaleZ);

        _animationMgr = PlayerObject.GetComponent<AnimationMgr>();       
	
		_animationMgr.SetMotoAnimationMgr(_MotoAnimationMgr);
        
        PlayerObject.SetActive(true);

        // Player pet
		PetParent = Player.MainPlayer.petModel;
		// The pet root goes under this transform's grandparent, so lane changes do not carry it.
		// It follows PlayerPetTarget, which sits under the parent and is moved by
		// ResetPetTargetPosition. In PVE the target starts behind the player and LoadPet places it
		// after 0.7 s.
		if(PetParent)
        {	
			PetParent.transform.parent = transform.parent.parent;	
			PlayerPet = PetParent.transform.GetChild(0).gameObject;
			PlayerPet.transform.localPosition = new Vector3(-1, 0f, 0);
			PlayerPetTarget = new GameObject();
			PlayerPetTarget.name = "PlayerPetTarget";
			PlayerPetTarget.transform.parent = transform.parent;
			if(ZhuceRootNode.IsGoPVE)
			{
				PlayerPetTarget.transform.localPosition = new Vector3(0f, 0, -3f);
				StartCoroutine(LoadPet());
			}
			else
			{
				if (rideType != RIDETYPE.NONE)
	            {
	                PlayerPetTarget.transform.localPosition = new Vector3(-1, 0.71f, 5);
	            }
	            else
	            {
	                PlayerPetTarget.transform.localPosition = new Vector3(-1, 0.43f, 5);
	            }
				_initialPetPos = PlayerPetTarget.transform.localPosition;
			}
			PlayerPet.transform.localRotation = Quaternion.identity;
            PlayerPet.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f); 
			_PetAnimationMgr = PlayerPet.GetComponent<PetAnimationMgr>();

			_PetAnimationMgr.setPlayerPetTarget(PlayerPetTarget);
			_PetAnimationMgr.setPlayer(PlayerObject);
			_PetAnimationMgr.isInWaitingRoom = false;
		}

		// PlayerRay sits 5 units above the player. ChangePos casts 10 units downward from it, so
		// it detects surfaces from 5 above to 5 below the player's origin.
		PlayerRay = new GameObject();
		PlayerRay.name="PlayerRay";
		PlayerRay.transform.parent = transform;

		PlayerRay.transform.localPosition = new Vector3(0f, 5.0f, 0f);
		PlayerRay.transform.localRotation = Quaternion.identity;
		PlayerRay.transform.localScale = Vector3.one;
		
		if(ZhuceRootNode.IsGoPVE)
		{
			Instance.transform.localPosition = new Vector3(0,0,-2);
		}
		else
		{
			transform.localPosition = _initialLocalPos;
		}

		PlayerStatus = MainPlayerStatus.RUN;
		PlayerFlyStatus = MainPlayerFlyStatus.FLY_UP;
		RoadPos = RoadPosition.Middle;
		_dirInput = DirectionInput.Null;
        _bufferInput = DirectionInput.Null;
		
		// Fight modes start DEAD and idle, so UpdateAction ignores input until FuhuoInFight sets
		// RUN. Every other mode starts running on the current ride.
		switch(m_GameType)
		{
			default:
				_animationMgr.SetRun(rideType);
				break;

			case GAMETYPE.SPEED_MODE:
			case GAMETYPE.ITEM_MODE:
				PlayerStatus = MainPlayerStatus.DEAD;
				_animationMgr.SetIdle();
				break;
		}
		
		
        // UpdateAction is stopped by name first so that repeated Reset calls leave only one copy
        // of the loop running.
        StopCoroutine("UpdateAction");
		
		StartCoroutine("UpdateAction");
		
        ProcBuff();
        ProcessRoleBuff();
        if (transform.FindChild("Effect_daoju_zhuqingting(Clone)"))//
        {
            Destroy(transform.FindChild("Effect_daoju_zhuqingting(Clone)").gameObject);
        }
		// The collider radius is forced to 0.4 on every reset.
		if(transform.GetComponent<CapsuleCollider>().radius!=0.4f)
		transform.GetComponent<CapsuleCollider>().radius = 0.4f;
		Debug.Log("radius"+transform.GetComponentInChildren<CapsuleCollider>().radius);
		IsUpStage = false;
        if(BossLoader.Instance && BossLoader.Instance.bossCombat)
            BossLoader.Instance.bossCombat.resetBossDiff();

        ScenePath.Instance.startIsReady = false;
        ScenePath.Instance.rot = 0;
        CameraPosition.Instance.isReverseCamera = false;
		GameObject cam_viw = GameObject.Find("cam_view");
		// PVE uses a side-on camera pose (yaw -90) for both the view anchor and the main camera;
		// all other modes use a pose behind the player.
		if(ZhuceRootNode.IsGoPVE)
		{
			cam_viw.transform.localPosition = new Vector3(8.52f,1.11f,3.71f);
			cam_viw.transform.localRotation = Quaternion.Euler(-6.019989f,-90,0);
		}
		else
		{
	        cam_viw.transform.localPosition = new Vector3(0f, 1.6f, -3.2f);
	        cam_viw.transform.localRotation = Quaternion.Euler(8.5f, 0, 0);
		}
		
		GameObject mainc = GameObject.Find("MainCamera");
		if(ZhuceRootNode.IsGoPVE)
		{
			mainc.transform.localPosition = new Vector3(8.52f,1.11f,3.71f);
			mainc.transform.localRotation = Quaternion.Euler(-6.019989f,-90,0);
		}
		else
		{
	        mainc.transform.localPosition = new Vector3(0f, 2.2f, -4.56f);
	        mainc.transform.localRotation = Quaternion.Euler(0, 0, 0);		
		}
	}

	IEnumerator PlayerLoadingPosition()
	{	
		yield return new WaitForSeconds(0.1f);
		transform.localPosition = new Vector3(0f, 0f, -1);
	}
	/// <summary>
	/// Started by OnStartGame. After 6.5 s it shows the main UI, the horn panel and the skill UI,
	/// initializes SkillUI, and moves the pet to z 2.5.
	/// </summary>
	IEnumerator Changeui()
	{
		yield return new WaitForSeconds(6.5f);
		GetMainUI.SetActive(true);
		GetLaba.SetActive (true);
		UIMgr.Instance.ShowUI (UIMgr.UIType.Skill_UI);
		SkillUI.Instance.Init();
		
		if(PlayerPet != null)
			PlayerPet.transform.localPosition = new Vector3 (0f,0f,2.5f);
	}
	
	/// <summary>
	/// PVE only: after 1.3 s the stopped runner starts at speedRatio 0.9 and timeplay begins the
	/// guide character sequence.
	/// </summary>
	IEnumerator LoadPlayer()
	{
		yield return new WaitForSeconds(1.3f);

		speedRatio = 0.9f;
		_animationMgr.SetRun(rideType);
		ShowYuanZhuMing ();
		TimeShow ();
	}

	/// <summary>
	/// PVE only: places the pet target 4 ahead instead of the 5 used outside PVE, raised to 0.71
	/// with a ride or 0.43 without, and stores it as the base for ResetPetTargetPosition.
	/// </summary>
	IEnumerator LoadPet()
	{
		yield return new WaitForSeconds(0.7f);
		if (rideType != RIDETYPE.NONE)
        {
            PlayerPetTarget.transform.localPosition = new Vector3(-1, 0.71f, 4);
        }
        else
        {
            PlayerPetTarget.transform.localPosition = new Vector3(-1, 0.43f, 4);
        }
		_initialPetPos = PlayerPetTarget.transform.localPosition;
	}
	
	public void ShowYuanZhuMing()
	{
		// The guide character is placed at z 7.5 with a ride or 8.5 without; only the no-ride case
		// sets its speed to 10.5.
		obj = Instantiate(Resources.Load("NewComerGuide/MuZhiXiong_Skin")) as GameObject;
		if (rideType != RIDETYPE.NONE)
        {
            obj.transform.position = new Vector3(0, 0f,7.5f);
        }
        else
        {
            obj.transform.position = new Vector3(0, 0f, 8.5f);
            MuzhixiongExclamation.instance.speed = 10.5f;
        }


		obj.transform.localScale = new Vector3(1, 1, 1);
		obj.transform.localRotation =  Quaternion.Euler(0, 0, 0);
	}

	public void   TimeShow()
	{
		StartCoroutine (timeplay ());

	}
	IEnumerator timeplay()
	{
		// Timeline from the start of this coroutine: the exclamation changes at 1.5 s, the
		// character's speed becomes 15 at 1.5 + 1 + 1 + 0.5 + 5 = 9 s, and it is destroyed at 12
		// s.
		yield return new WaitForSeconds (1.5f);
		MuzhixiongExclamation.instance.ChangeExcalmation ();


		yield return new WaitForSeconds (1);
		yield return new WaitForSeconds (1f);
		yield return new WaitForSeconds (0.5f);
		yield return new WaitForSeconds (5);
		MuzhixiongExclamation.instance.speed = 15;
		yield return new WaitForSeconds (3);
		Destroy (obj);


	}

	public void AddPetEffect()
	{
		// Spawns the pet skill effect at the pet root, lifts it 0.5, registers it with
		// PetAnimationMgr and sets its DestroyEffect time to 3 s. Nothing happens without a pet.
		if(PetParent != null)
        {			
		    string path = "Prefabs/Effect/Pet/Effect_chongwujineng";
		 	GameObject prefab = Resources.Load(path) as GameObject;
		 	string effectName = prefab.name + "(Clone)";
			if(prefab != null)
			{
				GameObject eff = (GameObject)Instantiate(prefab, PetParent.transform.position, Quaternion.identity);
				if(eff != null)
				{
					eff.transform.parent = PetParent.transform;
					eff.transform.localPosition = new Vector3(eff.transform.localPosition.x, eff.transform.localPosition.y+0.5f, eff.transform.localPosition.z);
					eff.transform.localRotation = Quaternion.identity;
					PetAnimationMgr.Instance._effectPet = eff;

					DestroyEffect destroyeffect = eff.transform.GetComponent<DestroyEffect>();
					if(destroyeffect != null)
					{
						destroyeffect.time = 3f;
					}
				}
			}
		}
	}
	
	public void AddPetClock()
	{
		// Recreates the clock if it was destroyed. It only attaches and shows the clock when a pet
		// exists, and passes the pet skill time, cast to int, to the UI countdown.
		if (_petClock == null)
        {
                initPetClock();
        }
		
		if(PlayerPet!= null && _petClock != null)
		{
			_petClock.transform.parent = PlayerPet.transform;
			PetClockScript petclock = _petClock.GetComponent<PetClockScript>();
			petclock._parent = PlayerPet;
			_petClock.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
			_petClock.SetActive(true);

			UIMgr.Instance.setClockTimeCount((int)PassiveSkill.Instance.GetPetSkillTime());
			
		}
	}
	
	public void cancelPetClock()
	{
		if (PlayerPet != null && _petClock != null)
        {
            _petClock.SetActive(false);
        }
	}

	void ProcBuff()
    {
        // Expects a BuffProcessor on the same GameObject and starts its processing.
        BuffProcessor processor = GetComponent<BuffProcessor>();
        processor.StartProcessBuff();
    }

    void ProcessRoleBuff() 
    {
	}

	public void Speeding()
	{
		// Adds 13 to the speed for 4 s through NormalGameCountTime. It writes _speedInc directly,
		// so onSpeedChange is not called for the boost or for its end.
		_speedInc = 13;
		_animationMgr.Speeding();
		StartCoroutine("NormalGameCountTime");
	}

	IEnumerator NormalGameCountTime()
	{
		yield return new WaitForSeconds(4f);
		_speedInc = 0;
		_animationMgr.SpeedingToRun();
	}
	
	/// <summary>
	/// Only starts flight: it sets the FLY flag and FLY_UP, hides the ride and shows the wings
	/// unless flying by bamboo copter. ChangePos then does the climb to flyupHight and the
	/// countdown of flyTime.
	/// </summary>
	public void Flying(float flyTime)
	{
		_flyTime = flyTime;
		
		_cameraSpeed = 4;
		
		SetMainPlayerStatus(MainPlayerStatus.FLY);
        PlayerFlyStatus = MainPlayerFlyStatus.FLY_UP;
		
		if (rideType == RIDETYPE.AUTOCAR)
        {
            _animationMgr.doSpecalAction(0);
        }
        _animationMgr.Flying(true);
		if (Wings!=null&&IsOpenFly != OpenFly.BambooCopter) 
		{
			Wings.SetActive(true);
		}
		if (Ship)
        {
            Ship.SetActive(false);
            if (rideEffect)
            {
                rideEffect.SetActive(false);
            }
        }
	}
	
	public void setPlayerCanControl(bool control)
	{
		mNoControl = control;
	}
	
	/// <summary>
	/// Ends flight early. The FLY flag stays set; with FLY_DOWN, ChangePos casts down again, and if
	/// nothing is below and the player is above ground it starts a FALL_DOWN. The landing then
	/// clears JUMP and FLY.
	/// </summary>
	public void ForceFallingDown()
    {
        if (rideType == RIDETYPE.AUTOCAR)
        {
            _animationMgr.doSpecalAction(3);
        }
        _animationMgr.Flying(false);
        if (Wings!=null)
        {
            Wings.SetActive(false);
        }
        if (Ship)
        {
            if (rideType != RIDETYPE.NONE)
            {
                Ship.SetActive(true);
                if (rideEffect)
                {
                    rideEffect.SetActive(true);
                }
            }
            else
            {
                Ship.SetActive(false);
                if (rideEffect)
                {
                    rideEffect.SetActive(false);
                }
            }
        }
        PlayerFlyStatus = MainPlayerFlyStatus.FLY_DOWN;
        _cameraSpeed = 1000;
		MainItemTime.Instance.CloseItem (MainItemTime.Item.BambooCopter);
    }
	
	public void Rolling(int flag)
	{
        // A nonzero flag hides the wings and ride for the roll. Zero restores the ride: outside a
        // QTE, an existing ride type is recomputed from Movement, and the ship and effect are
        // shown again. A rideType of NONE stays NONE.
        if (flag != 0)
        {
            if (Wings)
            {
                Wings.SetActive(false);
            }
            if (Ship)
            {
                Ship.SetActive(false);
                if (rideEffect)
                {
                    rideEffect.SetActive(false);
                }
            }
            if (rideType == RIDETYPE.AUTOCAR)
            {
                _animationMgr.doSpecalAction(0);
            }
        }
		else
		{
			if(!CheckEnv.Instance.InTanQte)	//视频剧情、开始剧情不重新创建摩托
			{			
				if(rideType != RIDETYPE.NONE)  //根据等级重新穿载荷交
				{				
					switch(Player.MainPlayer.Movement)
					 {
					 	case 3:rideType = RIDETYPE.AUTOCAR;break;
						case 2:rideType = RIDETYPE.MOTO;break;
						case 1:rideType = RIDETYPE.NORMAL;break;
						default:rideType = RIDETYPE.NONE;break;
					 }
				}
			}
			
	        	if (rideType != RIDETYPE.NONE && Ship)
	            {
	                Ship.SetActive(true);
	                if (rideEffect)
	                {
	                    rideEffect.SetActive(true);
	                }
	            }
	        if (rideType == RIDETYPE.AUTOCAR)
	        {
	            _animationMgr.doSpecalAction(3);
	        }
		}
		
        if(_animationMgr !=null)
		_animationMgr.Rolling(flag);
	}

	public void HuaXin(int rolling){
		_animationMgr.FallingEnd();
		_animationMgr.Rolling(rolling);
	}

	//摩托冰上
	public void HuaChan (bool flag) {
		_animationMgr.StartHuachan(flag);
	}
	public void SetAniIncSpeed(float inc)//设置速度
	{
		_animationMgr.SetNewAniIncSpeed (inc);
	}
	
	public void ResetAniSpeed()
	{
		_animationMgr.ResetAniSpeed ();	
	}
	
	/// <summary>
	/// Called when AnimationMgr reports FALLING: sets JUMP with zero vertical speed so the fall
	/// stage of ChangePos brings the player down from the current height.
	/// </summary>
	public void Falling()
	{
		_cameraSpeed = 1000;
		_jumpSpeed = 0;
		SetMainPlayerStatus(MainPlayerStatus.JUMP);
	}
	/// <summary>
	/// Flags are OR-ed in, so setting one keeps the others.
	/// </summary>
	public void SetMainPlayerStatus(MainPlayerStatus s)
	{
        PlayerStatus |= s;
    }

	public void UnSetMainPlayerStatus(MainPlayerStatus s)
	{
        if (IsMainPlayerStatusSet(s))
        {
            PlayerStatus &= ~s;
        }
	}
	
	/// <summary>
	/// True when any bit of s is set. With a combined mask this means "any of", not "all of".
	/// </summary>
	public bool IsMainPlayerStatusSet(MainPlayerStatus s)
	{
        return (PlayerStatus & s) != 0;
	}
	public void SetMainPlayerLimitAction(MainPlayerLimitActionStatus s)
	{
		PlayerLimitActionStatus |= s;
		
	}
	
	public void UnSetMainPlayerLimitAction(MainPlayerLimitActionStatus s)
	{
		if(IsMainPlayerLimitAction(s))
		{
			PlayerLimitActionStatus &= ~s;
		}
	}
	
	public bool IsMainPlayerLimitAction(MainPlayerLimitActionStatus s)
	{
		
		return (PlayerLimitActionStatus & s) != 0;
	}

	#region 死亡效果

	void UpdateDeathEffect()
	{
		// Counts the smoke effect's time from the moment it was shown (m_effectTime is reset then)
		// and hides it after 3 s. While it is visible the shadow is also held at its fixed local
		// offset.
		if(m_effectYanwu && m_effectYanwu.activeSelf)
		{
			m_effectTime += Time.deltaTime;
			if(m_effectTime > 3f)
			{
				m_effectYanwu.SetActive(false);
			}

			Shadow.transform.localPosition = new Vector3(0f, 3.15f, 0f);
		}
	}
	#endregion

	public void Update()
	{
		UpdateDeathEffect();
		
		updataAroundObstacleToItem();
	}

	// 双倍果实
	IEnumerator DoubleCoin(int time = 0)
	{
		// The doubled-coin state lasts the pet skill time plus time seconds. StartDoubleCoinBuff
		// stops the running copy first, so a new pickup restarts the full duration instead of
		// stacking.
		Helper.Instance._isDoubleCoin = true;
		Helper.SendMessageToAllGameObject ("CoinBecomeBig");
		yield return new WaitForSeconds(PassiveSkill.Instance.GetPetSkillTime() + time);
		Helper.Instance._isDoubleCoin = false;
		Helper.SendMessageToAllGameObject ("CoinBecomeNormal");
		MainItemTime.Instance.CloseItem(MainItemTime.Item.DoubelGold);
	}

	public void StartDoubleCoinBuff(int time = 0)
	{
		// Only the coroutine started by name can be stopped by name, which is why both calls pass
		// the string.
		StopCoroutine ("DoubleCoin");
		StartCoroutine ("DoubleCoin",time);
	}
	
	IEnumerator PetBuffIcon(MainItemTime.Item type)
	{
		yield return new WaitForSeconds(PassiveSkill.Instance.GetPetSkillTime());
		MainItemTime.Instance.CloseItem(type);
	}
	public void StartPetBuff(MainItemTime.Item type)
	{
		StopCoroutine ("PetBuffIcon");
		StartCoroutine ("PetBuffIcon",type);
	}
	public void StopUpdateAction()
	{
		StopCoroutine("UpdateAction");
	}
	/// <summary>
	/// Main per-frame loop (yield null). While alive it handles at most one queued touch per frame,
	/// else the buffered input, and polls AnimationMgr for a fall. ChangePos runs every frame, even
	/// when dead, so a dead player still falls and lands. The combo check runs only in
	/// GAMETYPE.NONE, and UpStage only while IsUpStage is set.
	/// </summary>
	IEnumerator UpdateAction()
    {
       while (true)
        {
			mGameTime += Time.deltaTime;
			
		    if (!IsMainPlayerStatusSet(MainPlayerStatus.DEAD))
            {
                // Set true on every live frame.
                State_FeiXie = true;
				isSlide = isSlideBuffer;
				//监视状态
				if(TouchController.Instance.results.Count > 0)
                {
					DirInput = TouchController.Instance.results.Dequeue();
					if(!IsLimitInput)
						ChangeAnimation();
				}
				else
				{
					if(_bufferInput != DirectionInput.Null)
					{
						DirInput = _bufferInput;
						_bufferInput = DirectionInput.Null;
						ChangeAnimation();
					}
				}

				if(_animationMgr != null)
                {
					AnimationMgr.AnimationResultStatus res = _animationMgr.UpdateAnimationState();
					if (res == AnimationMgr.AnimationResultStatus.FALLING)
                    {
						Falling();
					}
				}
			}
		
			ChangePos();

            if (m_GameType==GAMETYPE.NONE)
            {
                AlarmPass();
                
            }			

			if (IsUpStage)
			{
				UpStage();
			}

			yield return null;
		}	
	}
	
	void TurnLeftOrRightEnqueue(DirectionInput input)
	{
		_turnLeftOrRightQueue.Enqueue(input);
	}

    /// <summary>
    /// 向下降落
    /// </summary>
    public void OpenFlyDown()
    {
        // Restarted by name so only one descent loop runs at a time.
        StopCoroutine("FlyDown");
        StartCoroutine("FlyDown");
    }

    /// <summary>
    /// 下降暂停
    /// </summary>
    public void CloseFlyDown()
    {
        _isFlyDown = false;
        StopCoroutine("FlyDown");
    }

    IEnumerator FlyDown()
    {
        // Descent loop for the fly road: after a 1.5 s grace it sinks about 1.825 units/s while
        // FLYING. In FLY_UP it climbs about 1.95 units per frame step and then pauses 1 s, until y
        // passes 10 and the stage becomes FLYING. When y reaches 0 or below it leaves the fly road
        // scene and ends.
        _isFlyDown = true;
        yield return new WaitForSeconds(1.5f);
        while (true)
        {
            if (this.transform.localPosition.y <= 0)
            {
                ScenePath.Instance.ExitFlyRoadScene();
                StopCoroutine(FlyDown());
                yield break;
            }
            else
            {
                {
                    if (PlayerFlyStatus == MainPlayerFlyStatus.FLYING)
                    {
                        if (this.transform.localPosition.y >= 0)
                        {
                            this.transform.localPosition = Vector3.Lerp(this.transform.localPosition, this.transform.localPosition + new Vector3(0, -_flyDownOnceDistance,0), Time.deltaTime);
                        }
                    }
                }
                if (PlayerFlyStatus == MainPlayerFlyStatus.FLY_UP)
                {
					
                    if (this.transform.localPosition.y <= 10)
                    {
                        this.transform.localPosition = Vector3.Lerp(this.transform.localPosition, this.transform.localPosition + new Vector3(0, 1.95f, 0), Time.deltaTime);
						yield return new WaitForSeconds(1);
                    }
                    else
                    {
                        PlayerFlyStatus = MainPlayerFlyStatus.FLYING;
                    }
                }
				yield return null;
            }
            
        }
    }

    public void FlyUp()
    {
        // One flap: tween up by min(1.5, 10 − y) over 0.5 s. The descent coroutine is stopped for
        // the tween and restarted by FlyUpComplete when it finishes.
        float pos = _flyUpOnceDistance;
        if (10 - this.transform.localPosition.y < _flyUpOnceDistance)
        {
            pos = (10 - this.transform.localPosition.y);
        }
		_animationMgr.SetFlyUp(true);
		Instance.CloseFlyDown();
		iTween.MoveBy(this.gameObject, iTween.Hash("y", pos, "time", _flyUpOnceNeedTime, "oncomplete", "FlyUpComplete"));
    }

    //飞翔上升完成
    private void FlyUpComplete()
    {
        Instance.OpenFlyDown();
		_animationMgr.SetFlyUp(false);
    }

    private void HurtInFlyRoad(bool needShowBlink)
    {
        // Forwards fly road damage to NormalMainSet.
        NormalMainSet.m_sInstance.HurtInFlyRoad(needShowBlink);
    }
    public void ExitFlyRoad()
    {
        // Puts the player on the ground and sets RUN, which drops the FLY flag and every other
        // status flag.
        StopCoroutine("FlyDown");
        this.transform.localPosition = new Vector3(this.transform.localPosition.x, 0f, this.transform.localPosition.z);
        PlayerStatus = MainPlayerStatus.RUN;
    }

    public void DieInFlyRoad()
    {
        // StartDie first decides the death, then the body sinks 8 units over 4.5 s.
        StopCoroutine("FlyDown");
        StartDie();
        iTween.MoveBy(this.gameObject, iTween.Hash("y", -8, "time", 4.5f));
	}

	#region 玩家动作
	void ChangeAnimation()
	{
		// Lane rules: from Middle, Right or Left moves to that lane. From Left only Right (to
		// Middle) is handled, from Right only Left (to Middle), so swipes off the edge are
		// ignored. Nothing moves while ScenePath reports IsInCha or the LEFT/RIGHT limit bit is
		// set.
		if(mNoControl)
			return;
		
		UnSetMainPlayerLimitAction(MainPlayerLimitActionStatus.LEFT);
		UnSetMainPlayerLimitAction(MainPlayerLimitActionStatus.RIGHT);
		
		{
			{
				if (RoadPos == RoadPosition.Middle)
				{
					if (_dirInput == DirectionInput.Right && !ScenePath.Instance.IsInCha() && !IsMainPlayerLimitAction(MainPlayerLimitActionStatus.RIGHT))
					{
						if(NewComerGuide.Instance != null && isLockForSinkRoadGuide == true)
						{
							if(NewComerGuide.Instance.WhetherEndGuideState(NewComerGuide.GuideState.SinkRoad) == false)
							{
								NewComerGuideRootNode.Instance.SinkRoadGuideRelease();
								NewComerGuide.Instance.SetNewGuideState(NewComerGuide.GuideState.SinkRoad);
							}
						}
						
						// AnimationMgr decides the outcome. SUCCESS, FLY and SLIDE_TO_JUMP start a
						// lane change (SLIDE_TO_JUMP cancels the slide first), report the
						// direction with 1 for right, and set the target lane. RETURN sets the
						// lane without HORIZONTAL_MOVE or a report. FAIL buffers the input for
						// UpdateAction to retry.
						AnimationMgr.AnimationResultStatus animationResult = _animationMgr.Right();
						switch (animationResult)
						{
							case AnimationMgr.AnimationResultStatus.SUCCESS:
							SetMainPlayerStatus(MainPlayerStatus.HORIZONTAL_MOVE);
							FightGameController.Instance.SendActionDemandToSvr(1, 0, 0, Speed);
							RoadPos = RoadPosition.Right;
							break;
						
							case AnimationMgr.AnimationResultStatus.RETURN:
							RoadPos = RoadPosition.Right;
							break;
						
							case AnimationMgr.AnimationResultStatus.FAIL:
							_bufferInput = _dirInput;
							break;
							
							case AnimationMgr.AnimationResultStatus.FLY:
							SetMainPlayerStatus(MainPlayerStatus.HORIZONTAL_MOVE);
							FightGameController.Instance.SendActionDemandToSvr(1, 0, 0, Speed);
							RoadPos = RoadPosition.Right;
							break;
						
						    case AnimationMgr.AnimationResultStatus.SLIDE_TO_JUMP:
							_animationMgr.StopSlide();
							isSlide = false;
							isSlideBuffer = false;
							UnSetMainPlayerStatus(MainPlayerStatus.DOWN);
							SetMainPlayerStatus(MainPlayerStatus.HORIZONTAL_MOVE);
							FightGameController.Instance.SendActionDemandToSvr(1, 0, 0, Speed);
							RoadPos = RoadPosition.Right;
							break;
						}
					}
					else if (_dirInput == DirectionInput.Left && !ScenePath.Instance.IsInCha() && !IsMainPlayerLimitAction(MainPlayerLimitActionStatus.LEFT))
					{
						if(NewComerGuide.Instance != null && isLockForSinkRoadGuide == true)
						{
							if(NewComerGuide.Instance.WhetherEndGuideState(NewComerGuide.GuideState.SinkRoad) == false)
							{
								NewComerGuideRootNode.Instance.SinkRoadGuideRelease();
								NewComerGuide.Instance.SetNewGuideState(NewComerGuide.GuideState.SinkRoad);
							}
						}
						
						// Mirror of the right-hand case with -1 as the reported direction.
						AnimationMgr.AnimationResultStatus animationResult = _animationMgr.Left();
						switch (animationResult)
						{
						case AnimationMgr.AnimationResultStatus.SUCCESS:
						    SetMainPlayerStatus(MainPlayerStatus.HORIZONTAL_MOVE);
							FightGameController.Instance.SendActionDemandToSvr(-1, 0, 0, Speed);
							RoadPos = RoadPosition.Left;
							break;
						
						case AnimationMgr.AnimationResultStatus.RETURN:
						    RoadPos = RoadPosition.Left;
							break;
						
						case AnimationMgr.AnimationResultStatus.FAIL:
							_bufferInput = _dirInput;
							break;
							
						case AnimationMgr.AnimationResultStatus.FLY:
						    SetMainPlayerStatus(MainPlayerStatus.HORIZONTAL_MOVE);
							FightGameController.Instance.SendActionDemandToSvr(-1, 0, 0, Speed);
							RoadPos = RoadPosition.Left;
							break;
						
						case AnimationMgr.AnimationResultStatus.SLIDE_TO_JUMP:
							_animationMgr.StopSlide();
							isSlide = false;
							isSlideBuffer = false;
							UnSetMainPlayerStatus(MainPlayerStatus.DOWN);
							SetMainPlayerStatus(MainPlayerStatus.HORIZONTAL_MOVE);
							FightGameController.Instance.SendActionDemandToSvr(-1, 0, 0, Speed);
							RoadPos = RoadPosition.Left;
							break;
						}
					}
				}
				else if (RoadPos == RoadPosition.Left)
				{
					if (_dirInput == DirectionInput.Right && !ScenePath.Instance.IsInCha() && !IsMainPlayerLimitAction(MainPlayerLimitActionStatus.RIGHT))
					{
						if(NewComerGuide.Instance != null && isLockForSinkRoadGuide == true)
						{
							if(NewComerGuide.Instance.WhetherEndGuideState(NewComerGuide.GuideState.SinkRoad) == false)
							{
								NewComerGuideRootNode.Instance.SinkRoadGuideRelease();
								NewComerGuide.Instance.SetNewGuideState(NewComerGuide.GuideState.SinkRoad);
							}
						}
						
						// From the left lane a right swipe targets the middle; the result handling
						// matches the Middle case.
						AnimationMgr.AnimationResultStatus animationResult = _animationMgr.Right();
						switch (animationResult)
						{
						case AnimationMgr.AnimationResultStatus.SUCCESS:
						    SetMainPlayerStatus(MainPlayerStatus.HORIZONTAL_MOVE);
							FightGameController.Instance.SendActionDemandToSvr(1, 0, 0, Speed);
							RoadPos = RoadPosition.Middle;
							break;
					
						case AnimationMgr.AnimationResultStatus.RETURN:
						    RoadPos = RoadPosition.Middle;
							break;
						
						case AnimationMgr.AnimationResultStatus.FAIL:
							_bufferInput = _dirInput;
							break;
							
						case AnimationMgr.AnimationResultStatus.FLY:
						    SetMainPlayerStatus(MainPlayerStatus.HORIZONTAL_MOVE);
							FightGameController.Instance.SendActionDemandToSvr(1, 0, 0, Speed);
							RoadPos = RoadPosition.Middle;
							break;
						
						case AnimationMgr.AnimationResultStatus.SLIDE_TO_JUMP:
							_animationMgr.StopSlide();
							isSlide = false;
							isSlideBuffer = false;
							UnSetMainPlayerStatus(MainPlayerStatus.DOWN);
							SetMainPlayerStatus(MainPlayerStatus.HORIZONTAL_MOVE);
							FightGameController.Instance.SendActionDemandToSvr(1, 0, 0, Speed);
							RoadPos = RoadPosition.Middle;
							break;
						}
					}
				}
				else if (RoadPos == RoadPosition.Right && _dirInput == DirectionInput.Left && !ScenePath.Instance.IsInCha() && !IsMainPlayerLimitAction(MainPlayerLimitActionStatus.LEFT))
				{
					// From the right lane a left swipe targets the middle; the result handling
					// matches the Middle case.
					if(NewComerGuide.Instance != null && isLockForSinkRoadGuide == true)
					{
						if(NewComerGuide.Instance.WhetherEndGuideState(NewComerGuide.GuideState.SinkRoad) == false)
						{
							NewComerGuideRootNode.Instance.SinkRoadGuideRelease();
							NewComerGuide.Instance.SetNewGuideState(NewComerGuide.GuideState.SinkRoad);
						}
					}
					
					AnimationMgr.AnimationResultStatus animationResult = _animationMgr.Left();
					switch (animationResult)
					{
						case AnimationMgr.AnimationResultStatus.SUCCESS:
						SetMainPlayerStatus(MainPlayerStatus.HORIZONTAL_MOVE);
						FightGameController.Instance.SendActionDemandToSvr(-1, 0, 0, Speed);
						RoadPos = RoadPosition.Middle;
						break;
					
						case AnimationMgr.AnimationResultStatus.RETURN:
						RoadPos = RoadPosition.Middle;
						break;
					
						case AnimationMgr.AnimationResultStatus.FAIL:
						_bufferInput = _dirInput;
						break;
						
						case AnimationMgr.AnimationResultStatus.FLY:
						SetMainPlayerStatus(MainPlayerStatus.HORIZONTAL_MOVE);
						FightGameController.Instance.SendActionDemandToSvr(-1, 0, 0, Speed);
						RoadPos = RoadPosition.Middle;
						break;
					
						case AnimationMgr.AnimationResultStatus.SLIDE_TO_JUMP:
						_animationMgr.StopSlide();
						isSlide = false;
						isSlideBuffer = false;
						UnSetMainPlayerStatus(MainPlayerStatus.DOWN);
						SetMainPlayerStatus(MainPlayerStatus.HORIZONTAL_MOVE);
						FightGameController.Instance.SendActionDemandToSvr(-1, 0, 0, Speed);
						RoadPos = RoadPosition.Middle;
						break;
					}
				}
			}
			// when slide 
			if (_dirInput == DirectionInput.SLIDE && !IsMainPlayerStatusSet(MainPlayerStatus.FLY))
			{
				// Unlike lane changes, a slide releases both the SinkRoad and the ItemFly guide
				// steps.
				if(NewComerGuide.Instance != null)
				{
					if(isLockForSinkRoadGuide == true)
					{
						if(NewComerGuide.Instance.WhetherEndGuideState(NewComerGuide.GuideState.SinkRoad) == false)
						{
							NewComerGuideRootNode.Instance.SinkRoadGuideRelease();
							NewComerGuide.Instance.SetNewGuideState(NewComerGuide.GuideState.SinkRoad);
						}
					}
					
					if(isLockForVineRoadGuide == true)
					{
						if(NewComerGuide.Instance.WhetherEndGuideState(NewComerGuide.GuideState.ItemFly) == false)
						{
							NewComerGuideRootNode.Instance.VineRoadGuideRelease();
							NewComerGuide.Instance.SetNewGuideState(NewComerGuide.GuideState.ItemFly);
						}
					}
				}
				
				// The slide is reported (second argument -1) before AnimationMgr is asked, so it
				// is sent even when the result is FAIL.
				FightGameController.Instance.SendActionDemandToSvr(0, -1, 0, Speed);
				AnimationMgr.AnimationResultStatus animationResult = _animationMgr.Slide();
				switch (animationResult)
				{
					case AnimationMgr.AnimationResultStatus.SUCCESS:
					isSlide = true;
					isSlideBuffer = true;
					_slideTime = 0;
					SetMainPlayerStatus(MainPlayerStatus.SLIDE);
					break;
					
					case AnimationMgr.AnimationResultStatus.FAIL:
					_bufferInput = _dirInput;
					break;
				
					// A slide in the air forces the landing: _jumpSpeed becomes -25 and the DOWN
					// flag runs for 0.6 s on the shared _slideTime counter in ChangePos.
					case AnimationMgr.AnimationResultStatus.DOWN:
					SoundManager.instance.PlayingSound("RoleGround");
					_jumpSpeed = -25;
					isSlide = true;
					isSlideBuffer = true;
					_slideTime = 0;
					Debug.Log("强制降落");
					SetMainPlayerStatus(MainPlayerStatus.DOWN);
					break;
				}
			}
		}		

		// While flying, an up swipe flaps only on the fly road; elsewhere it is ignored.
		if (_dirInput ==DirectionInput.Up &&  IsMainPlayerStatusSet(MainPlayerStatus.FLY) )
        {
            if (NewComerGuide.Instance != null && isLockForSinkRoadGuide == true)
            {
                if (NewComerGuide.Instance.WhetherEndGuideState(NewComerGuide.GuideState.SinkRoad) == false)
                {
                    NewComerGuideRootNode.Instance.SinkRoadGuideRelease();
                    NewComerGuide.Instance.SetNewGuideState(NewComerGuide.GuideState.SinkRoad);
                }
            }

			if(ScenePath.Instance.mIsInFlyRoad == true)
				FlyUp();
        }
		// jump 
			if (_dirInput == DirectionInput.Up && !IsMainPlayerStatusSet(MainPlayerStatus.FLY))
			{
				if(NewComerGuide.Instance != null && isLockForSinkRoadGuide == true)
				{
					if(NewComerGuide.Instance.WhetherEndGuideState(NewComerGuide.GuideState.SinkRoad) == false)
					{
						NewComerGuideRootNode.Instance.SinkRoadGuideRelease();
						NewComerGuide.Instance.SetNewGuideState(NewComerGuide.GuideState.SinkRoad);
					}
				}
					
				// SUCCESS starts the rise with _jumpTime at 0 and reports the jump (second
				// argument 1). DOUBLE_JUMP restarts the rise from the current height with the
				// smaller double-jump distance and no report. SLIDE_TO_JUMP cancels the slide and
				// jumps without a report. For SUCCESS and SLIDE_TO_JUMP, the camera speed depends
				// on whether the player is already more than 0.2 above the ground.
				AnimationMgr.AnimationResultStatus animationResult = _animationMgr.Jump();
				switch (animationResult)
				{
					case AnimationMgr.AnimationResultStatus.SUCCESS:
					SetMainPlayerStatus(MainPlayerStatus.JUMP);
					FightGameController.Instance.SendActionDemandToSvr(0, 1, 0, Speed);
					_jumpTime = 0;
					if (transform.localPosition.y - _initialLocalPos.y > 0.2)
					{
						_cameraSpeed = 3;
					}
					else
					{
						_cameraSpeed = 0f;
					}
					PlayerJumpStatus = MainPlayerJumpStatus.JUMP_UP;
					SoundManager.instance.PlayingSound( "RoleJump");
					
					if(_PetAnimationMgr != null){
						_PetAnimationMgr.doJump();	
					}
					break;
					
					case AnimationMgr.AnimationResultStatus.FAIL:
					_bufferInput = _dirInput;
					break;
					
					case AnimationMgr.AnimationResultStatus.DOUBLE_JUMP:
					_jumpTime = 0;
					if (transform.localPosition.y - _initialLocalPos.y > 0.2)
					{
						_cameraSpeed = 6;
					}
					else
					{
						_cameraSpeed = 3f;
					}
					PlayerJumpStatus = MainPlayerJumpStatus.DOUBLE_JUMP_UP;
					break;
					
					case AnimationMgr.AnimationResultStatus.SLIDE_TO_JUMP:
					SetMainPlayerStatus(MainPlayerStatus.JUMP);
					
					_jumpTime = 0;
					if (transform.localPosition.y - _initialLocalPos.y > 0.2)
					{
						_cameraSpeed = 3;
					}
					else
					{
						_cameraSpeed = 0f;
					}
					_animationMgr.StopSlide();
					isSlide = false;
					isSlideBuffer = false;
					PlayerJumpStatus = MainPlayerJumpStatus.JUMP_UP;
					UnSetMainPlayerStatus(MainPlayerStatus.DOWN);
					if(_PetAnimationMgr != null){
						_PetAnimationMgr.doJump();	
					}
					break;
				}
			}
	}

	public void CancleFly()
	{
		// Only clears the ride type; the ship object's visibility is left to the callers.
		rideType = RIDETYPE.NONE;
	}
	
	// proces the player 
    public bool StartDie()
    {
		// Returns true only when the player really dies. During a boss fight the death is skipped
		// if the StartBossOrangutan guide step is not finished or the boss has 0 HP. An already
		// dead player also returns false, after the hurt count has been recorded.
		if(BossLoader.Instance && BossLoader.Instance.bossCombat && BossLoader.Instance.bossCombat.IsOnBossCombating)
		{
            if (NewComerGuide.Instance != null && !NewComerGuide.Instance.WhetherEndGuideState(NewComerGuide.GuideState.StartBossOrangutan))
                return false;
            if (BossLoader.Instance.bossCombat.BossHp == 0)
                return false;
		}

        GameDataStatistics.Intance.HurtPlayCountData();

        if (IsMainPlayerStatusSet(MainPlayerStatus.DEAD))
        {
            return false;
        }
        // dieAction fires before the ride check, so it also runs when the ride absorbs the hit.
        if (dieAction!=null)
        {
            dieAction();
        }
        // Riding outside the fly road, the ride absorbs the hit: the player snaps to the lane,
        // loses the ride, does a small jump from the ground, shows the smoke and gets 3 s of
        // WudiFuHuo. It returns false. In fight modes FuhuoInFight also stops the run for 1.5 s.
        if (rideType != RIDETYPE.NONE && !ScenePath.Instance.mIsInFlyRoad)
        {
			switch (m_GameType)
			{
				case GAMETYPE.SPEED_MODE:
				case GAMETYPE.ITEM_MODE:
					StartCoroutine("FuhuoInFight");
					break;
			}
			
            GameDataStatistics.Intance.IsFirstDeadData();
            FixPlayerRoadPos();
            _animationMgr.SetRun(RIDETYPE.NONE);
			_animationMgr.Jump();
            rideType = RIDETYPE.NONE;
            if (Ship != null)
            {
                Ship.SetActive(false);
                if (rideEffect)
                {
                    rideEffect.SetActive(false);
                }
            }
            if (Wings)
            {
                Wings.SetActive(false);
            }
            PlayerObject.transform.localPosition = Vector3.zero;
			if(PlayerPetTarget)
				PlayerPetTarget.transform.localPosition = new Vector3(-1, 2f, -1);
			SetMainPlayerStatus(MainPlayerStatus.JUMP);
            _jumpTime = 0;
            if (transform.localPosition.y-_initialLocalPos.y> 0.2)
            {
                _cameraSpeed = 3;
            }
            else
            {
                _cameraSpeed = 0f;
            }
            PlayerJumpStatus = MainPlayerJumpStatus.JUMP_UP;
            if (m_effectYanwu)
			{
                m_effectYanwu.transform.position = PlayerObject.transform.position;
                m_effectTime = 0f;
                m_effectYanwu.SetActive(true);
            }
            StartCoroutine("FuHuoCoroutine");
            return false;
        }
            EffectMgr.Instance.ClearEffect();
		switch (m_GameType)
		{
			case GAMETYPE.SPEED_MODE:
			case GAMETYPE.ITEM_MODE:

                FightGameController.Instance.SendActionDemandToSvr(0,0,1,0);
	            // Fight death snaps x to the nearest lane: |x| ≤ 1.5 goes to 0, anything else to
	            // -3 or 3 by sign; for example, x = 2.1 becomes 3. The event is reported with
	            // third argument 1 and FuhuoInFight later revives the player.
	            if (transform.localPosition.x >= -1.5f && transform.localPosition.x <= 1.5f)
	            {
	                transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
	            }
	            else
	            {
	                if (transform.localPosition.x < 0)
	                {
	                     transform.localPosition = new Vector3(-3, transform.localPosition.y, transform.localPosition.z);
	                }
	                else
	                {
	                    transform.localPosition = new Vector3(3, transform.localPosition.y, transform.localPosition.z);
	                }
	            }
				StartCoroutine("FuhuoInFight");
				break;
				
            default:			
				if ( Shadow )
				{
					Shadow.SetActive(false);
				}
				Helper.OnPlayerDie();
				break;
		}			
        GameDataStatistics.Intance.IsFirstDeadData();

        PlayerObject.transform.localRotation = Quaternion.Euler(0f, 0f, 0f) ;
        // From here the player is DEAD, so UpdateAction stops handling input and ChangePos only
        // runs the dead fall.
        PlayerStatus = MainPlayerStatus.DEAD;

        
		if(_animationMgr !=null)
        {
			// The animator speed is capped at 0.72 for the death animation, and the capped value
			// becomes the normal speed.
			if(_animationMgr.m_anim.speed > 0.72f)
			{
				_animationMgr.m_fIncSpeed = 0;
				_animationMgr.m_anim.speed = 0.72f;
				_animationMgr.m_fNorSpeed = _animationMgr.m_anim.speed;
				Debug.Log("死亡动画速度" + Instance.Speed);
			}

            if (ScenePath.Instance.mIsInFlyRoad)
            {
                _animationMgr.SetFlyDie();
            }
            else
            {
                _animationMgr.Die();
            }
		}

        return true;
    }
	private void DeathSprint()
	{
	}

	
	IEnumerator CorouteSprintedDie()
	{
		yield return new WaitForSeconds(2f);
		StartDie();
	}
	
	
	IEnumerator CoroutineDie()
	{
		yield return new WaitForSeconds(2f);

		Helper.OnPlayerDie();
	}



    void OnPlayerDie()
    {
    }
    #endregion
    public void OnChallengeAI()
    {
		// The AI runner is created once and reused. OnStartGame runs before m_GameType is set to
		// AICHALLENGE, so the Reset inside it still sees the previous game type.
		if(m_AiPlayer == null)
		{
	      	m_AiPlayer = Instantiate(Resources.Load("Prefabs/OtherPlayer/AI")) as GameObject;
		}
		else
		{
			m_AiPlayer.SetActive(true);
		}
	   
        OnStartGame();
        m_GameType = GAMETYPE.AICHALLENGE;
		m_AiPlayer.GetComponent<AIController>().Reset();
    }

	public float GameTime
	{
		get
		{
			return mGameTime;
		}
	}
    public void OnStartGame()
    {
        // Sets up a new run. Order matters: flags and speed first; in single mode IsGoPVE is
        // forced off before anything reads it; timers, camera target, boss and map are reset; then
        // Reset. The ScenePath road flags are cleared after Reset.
        if (Player.MainPlayer != null)
        {
            Player.MainPlayer.setRideOutAndOn();
        }

		_wudiFallDown = false;
		NoSetMiddle = false;
		mNoControl = false;
		Instance.speed = 20;

		if(GameMessageMgr.Instance.mIsSingleModel) {
			/**
			 * 单机版进入游戏前需要再次确认 GAME_MODE 值
			 */
			ZhuceRootNode.IsGoPVE = false;
		}

		if(ZhuceRootNode.IsGoPVE)
		{
			AlphaGradient.instance.SetStart();
		}	
        Helper.Instance.mPlayerRunTime = 0;
        Helper.Instance.m_pNeedPauseRumTime = false;
		Helper.Instance.mBossFightRunTime = 0;
		Helper.Instance.m_bNeedPauseRumTime = true;
        _flyRoadHP = 100;

        mGameTime = 0f;
		CameraPosition.Instance.SetCameraTarget(transform);
        if (BossLoader.Instance.bossCombat != null)
        {
            BossLoader.Instance.bossCombat.Reset();
            BossLoader.Instance.bossCombat.ResetProfs();
        }	

        MapCreator.Instance.reSet();
        
        Reset();

        ScenePath.Instance.mIsInCloud = false;
        ScenePath.Instance.mIsInFlyRoad = false;
        ScenePath.Instance.mSpecialRoad = false;
		ScenePath.Instance.mIsInVineRoad = false;
		ScenePath.Instance.mIsInSinkRoad = false;

        NormalMainSet.m_sInstance.InitFlyRoadDate();
        StartCoroutine("Changeui"); // the skill bar (bamboo copter, pet skill): nothing else starts it
    }
	
	IEnumerator StarDiPan()
	{
			// PVE intro: after 0.7 s the player steps to z 1 and idles, the voice line for role 1
			// or 2 plays, and after another 0.3 s the platform and its effect are hidden.
			yield return new WaitForSeconds (0.2f);

		yield return new WaitForSeconds (0.5f);
		Instance.transform.localPosition = new Vector3 (0, 0, 1);
		_animationMgr.SetIdle();
		if(Role.curRoleID == 1) SoundManager.instance.PlayingSound("Role1Voice");
		else if(Role.curRoleID == 2) SoundManager.instance.PlayingSound("Role2Voice"); 
		yield return new WaitForSeconds (0.3f);
		ItemResource.Instance.DiPanTeXiao.SetActive(false);
		ItemResource.Instance.DiPan.SetActive(false);
	}
    #region 玩家当前所在跑道处理

    /// <summary>
    /// 设置玩家跑到某条跑道
    /// </summary>
    /// <param name="value"></param>
    public void SetPlayerOnPos(RoadPosition value)
    {
        // Teleports to a lane: at ground height, or 8 above it when the player was FLYING, keeping
        // z. It then sets RUN and FLY_DOWN, which ends flight. A player placed in the air is
        // picked up on the next frame by the fall check in ChangePos unless a board is below.
        _roadPos = value;
        if (value == RoadPosition.Left)
        {
            if (PlayerFlyStatus == MainPlayerFlyStatus.FLYING)
            {
                transform.localPosition = new Vector3(_initialLocalPos.x - MoveDistance, _initialLocalPos.y + 8, transform.localPosition.z);
            }
            else
            {
                transform.localPosition = new Vector3(_initialLocalPos.x - MoveDistance, _initialLocalPos.y, transform.localPosition.z);
            }
        }
        else if (value == RoadPosition.Right)
        {
            if (PlayerFlyStatus == MainPlayerFlyStatus.FLYING)
            {
                transform.localPosition = new Vector3(_initialLocalPos.x + MoveDistance, _initialLocalPos.y + 8, transform.localPosition.z);
            }
            else
            {
                transform.localPosition = new Vector3(_initialLocalPos.x + MoveDistance, _initialLocalPos.y, transform.localPosition.z);
            }
        }
        else
        {
            if (PlayerFlyStatus == MainPlayerFlyStatus.FLYING)
            {
                transform.localPosition = new Vector3(_initialLocalPos.x, _initialLocalPos.y + 8, transform.localPosition.z);
            }
            else
            {
                transform.localPosition = new Vector3(_initialLocalPos.x, _initialLocalPos.y, transform.localPosition.z);
            }
        }
		ResetPetTargetPosition();

        if (_animationMgr)
        {
            _animationMgr.SetRun(rideType);
        }
        if (rideType != RIDETYPE.NONE && Ship)
        {
            Ship.SetActive(true);
            if (rideEffect)
            {
                rideEffect.SetActive(true);
            }
        }

        _animationMgr.Flying(false);
        if (Wings != null)
        {
            Wings.SetActive(false);
        }
        PlayerStatus = MainPlayerStatus.RUN;
        PlayerFlyStatus = MainPlayerFlyStatus.FLY_DOWN;
    }

    #endregion
    #region In Exit function
    public void OnQuitGame()
    {
		// Stops every coroutine, including UpdateAction, and destroys the helper objects Reset
		// created. Reset or OnStartGame must run again before the next round.
		EffectMgr.Instance.ClearEffect();
		_animationMgr = null;
		ChangeRoadPosAction = null;
		Role.curModel.clearRunModel();
		if(Pet.curPetData != null)
		{
        	Pet.curPetData.clearModel();
		}
		StopAllCoroutines() ;
        ExClass.DestroyAndClearProperty(PlayerRay);
        if (PetParent != null)
        {
            ExClass.DestroyAndClearProperty(PetParent);
        }
        if (PlayerPetTarget != null)
        {
            ExClass.DestroyAndClearProperty(PlayerPetTarget);
        }
		
		if(Ship!= null)
		{
			Ship.SetActive(false);
			if (rideEffect)
			{
				rideEffect.SetActive(false);
			}
		}

        dieAction = null;
        fuhuoAction = null;
        MapCreator.Instance.DestoryAllScene();
    }
	
    #endregion

    #region other action to change player status
    /// <summary>
    /// 修正玩家跑道位置
    /// </summary>
    public void FixPlayerRoadPos()
    {
        {
            // Puts the player exactly on the current lane at ground height, keeping z; used before
            // the ride-loss jump and at revival.
            if (_roadPos == RoadPosition.Left)
            {
                transform.localPosition = new Vector3(_initialLocalPos.x - MoveDistance, _initialLocalPos.y, transform.localPosition.z);
            }
            else if (_roadPos == RoadPosition.Right)
            {
                transform.localPosition = new Vector3(_initialLocalPos.x + MoveDistance, _initialLocalPos.y, transform.localPosition.z);
            }
            else
            {
                transform.localPosition = new Vector3(_initialLocalPos.x, _initialLocalPos.y, transform.localPosition.z);
            }
        }
    }

    public void ClearBufferState()
    {
        // Clears speed changes, five of the wudi flags, the buffs and effects, and the vertical
        // speed. FLY_UP_PREV is chosen so a later landing does not clear a FLY flag set after this
        // call.
        IsLimitInput = false;
        _speedInc = 0;
		speedTmInc = 0;
        speedRatio = 1;


        wudi = false;
        _wudiSweetRing = false;
        _wudiFuHuo = false;
		_wudiJiaSuTai = false;
        wudi = false;     
		WudiChangeScene = false;
		
        BuffProcessor.Instance.ClearAllBuff();
        EffectMgr.Instance.ClearEffect();

        IsHitAway = false;
        _jumpSpeed = 0;

        //将不让走跳进行赋值
        PlayerLimitActionStatus = MainPlayerLimitActionStatus.DOUBLE_JUMP;
        PlayerFlyStatus = MainPlayerFlyStatus.FLY_UP_PREV;
		PlayerStatus = MainPlayerStatus.RUN;
    }
    public void OnPlayerFuHuo()//复活
    {
        // Revival: a clean lane, clear input and buffer state, animation base speed 0.04 · speed
        // outside ITEM_MODE (speed 20 gives 0.8), and a ride type recomputed from Movement. Unless
        // NoSetMiddle is set, the player restarts at (0.2, 5, 0); status is RUN, so ChangePos
        // starts a fall from there unless a board is below.
        if (!NoSetMiddle)
	       { RoadPos = RoadPosition.Middle;}
        _dirInput = DirectionInput.Null;
        _bufferInput = DirectionInput.Null;
		if (Instance.m_GameType != GAMETYPE.ITEM_MODE)
		{
        	AnimationMgr.instance.m_fNorSpeed = 0.04f *Instance.speed;
		}
        CameraPosition.Instance.setCamFollow(true);
        ClearBufferState();
        FixPlayerRoadPos();
        PlayerObject.transform.localRotation = Quaternion.identity;

		ModelData.AddItenEffect(PlayerObject, Role.curModel.cur_head_id, Role.curModel.cur_body_id, Role.curModel.cur_leg_id);

        ReSetShip();
        Shadow.SetActive(true);
        Shadow.transform.localPosition = new Vector3(0f, 3.15f, 0f);
        _dirInput = DirectionInput.Null;
        _bufferInput = DirectionInput.Null;
        TouchController.Instance.results.Clear();

		switch(Player.MainPlayer.Movement)
		{
		 	case 3:rideType = RIDETYPE.AUTOCAR;break;
			case 2:rideType = RIDETYPE.MOTO;break;
			case 1:rideType = RIDETYPE.NORMAL;break;		
			default:rideType = RIDETYPE.NONE;break;
		}
		 
 
 
        _animationMgr.SetRun(rideType);

        // A revived rider outside the fly road gets a 3 s Invincible buff, on top of the 3 s
        // WudiFuHuo from FuHuoCoroutine.
        if (rideType != RIDETYPE.NONE && !ScenePath.Instance.mIsInFlyRoad)
        {
      	  	buffs.Enqueue( new Buff(BuffType.Invincible, 3f, 0f,0,0));
            if (rideType == RIDETYPE.NORMAL || rideType == RIDETYPE.AUTOCAR)
            {
                PlayerObject.transform.localPosition = new Vector3(0, 0.3f, 0);
            }
            else
            {
                PlayerObject.transform.localPosition = new Vector3(0f, 0f, 0);
            }
			if(PlayerPetTarget)
				PlayerPetTarget.transform.localPosition = new Vector3(-1, 2f, -1);
        }

        else
        {
            PlayerObject.transform.localPosition = Vector3.zero;
			if(PlayerPetTarget)
				PlayerPetTarget.transform.localPosition = new Vector3(-1, 2f, -1);
        }
        if (Wings)
        {
            Wings.SetActive(false);
        }
		Debug.Log("CheckEnv.Instance.InTanQtesssbb" + CheckEnv.Instance.InTanQte);
		// During a QTE the ride is dropped again and the run animation is set without it.
		if(CheckEnv.Instance.InTanQte)
		{

			CancleFly();
			_animationMgr.SetRun(rideType);
		 
		}

		if(Ship)
		{			
			Debug.Log(rideType.ToString());
			if(rideType != RIDETYPE.NONE)
			{
				Ship.SetActive(true);
				
				Ship.transform.localPosition = Vector3.zero;
				Ship.transform.localRotation = Quaternion.identity;
				Ship.transform.localScale = Vector3.one;
				
				if(rideEffect)
				{
					rideEffect.SetActive(true);
				}
			}else{
				
				Ship.SetActive(false);
			}
			
			if(rideEffect && rideType == RIDETYPE.NONE)
			{
				rideEffect.SetActive(false);
			}
		}

        StartCoroutine("FuHuoCoroutine");
        if (fuhuoAction != null)
        {
            fuhuoAction();
        }
        if (!NoSetMiddle)
	        { transform.localPosition = new Vector3(0.2f, 5f, 0);}
        else
        {
           	Rolling(0);
            PlayerObject.GetComponent<AnimationMgr>().ChangRunAnimation(1f);
        }
        if (m_effectYanwu)
		{
            m_effectYanwu.transform.position = PlayerObject.transform.position;
            m_effectTime = 0f;
            m_effectYanwu.SetActive(true);
        }

        // Reviving inside the fly road starts a new flight with a 1000 s timer, so it does not end
        // on its own.
        if (ScenePath.Instance.mIsInFlyRoad)
        {
            NormalMainSet.m_sInstance.InitFlyRoadDate();
            _animationMgr.SetRun(rideType);
            Instance.Flying(1000);
        }
    }

    IEnumerator FuHuoCoroutine()
    {
        // WudiFuHuo lasts 3 s; it also clears _wudiFallDown and lets BuffProcessor update the
        // effect.
        WudiFuHuo = true;
        yield return new WaitForSeconds(3f);
        WudiFuHuo = false;
		_wudiFallDown = false;
        BuffProcessor.Instance.IsWudieffect();
    }

    #endregion

    #region all private function
    private Vector3 GetRoadLocalPosition(RoadPosition pos)
    {
        // Lane offsets relative to x = 0, not to _initialLocalPos.x. ChangePos compares them with
        // localPosition.x, so its lane targets are -3, 0 and 3.
        switch (pos)
        {
            case RoadPosition.Left:
				return new Vector3(-MoveDistance, 0, 0);
            case RoadPosition.Right:
				return new Vector3(MoveDistance, 0, 0);
            default:
				return Vector3.zero;
        }
    }
	
	private float GetNearstHitDistance(Vector3 dir)
	{
		// Single side ray from 0.4 above the player's origin.
		float temp = GetHitDistance(new Ray(new Vector3(transform.position.x,transform.position.y+0.4f,transform.position.z),dir));
		return temp;
	}
	
	private float GetHitDistance(Ray ray)
	{
		// Only the first hit within 10 units counts, and only a Broad3 or Broad4 item returns a
		// real distance. Anything else, including a miss or another item in front of a board,
		// returns 9999, which callers treat as a clear path.
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 10, mask.value))
		{
			GameObject hitObj = hit.transform.gameObject;
			Item item = hitObj.GetComponent<Item>();
			if(item)
			{
				if(item.typeItem == Item.TypeItem.Broad3 || item.typeItem == Item.TypeItem.Broad4)
				{
					return hit.distance;
				}
			}
		}
		
		return 9999;
	}
	
	
	//左侧面探测
	private bool IsHitObjectCheck(Vector3 dir)
	{
		// Three parallel rays at z − 0.5, z and z + 0.5; the nearest board distance decides, and
		// 0.8 or less counts as touching.
		float dist = GetHitDistance(new Ray(new Vector3(transform.position.x,transform.position.y+0.4f,transform.position.z),dir));
		float temp = GetHitDistance(new Ray(new Vector3(transform.position.x,transform.position.y+0.4f,transform.position.z-0.5f),dir));
		if(temp < dist)
		{
			dist = temp;
		}
		
		temp = GetHitDistance(new Ray(new Vector3(transform.position.x,transform.position.y+0.4f,transform.position.z+0.5f),dir));
		if(temp < dist)
		{
			dist = temp;
		}
		
		if(dist <= 0.8f)
		{
			return true;
		}
		
		return false;
	}

	public void ResetPetTargetPosition()
	{
		// Example: with the base (-1, 0.43, 5), the left lane and the player at y 2, the target is
		// (-4, 2.43, 5), so the pet follows lane and height.
		if(PlayerPetTarget)
        {
	        switch (_roadPos)
	        {
	            case RoadPosition.Left:
	                PlayerPetTarget.transform.localPosition = new Vector3(_initialPetPos.x - MoveDistance, _initialPetPos.y + this.transform.localPosition.y, _initialPetPos.z);
	                break;
	            case RoadPosition.Middle:
	                PlayerPetTarget.transform.localPosition = new Vector3(_initialPetPos.x, _initialPetPos.y + this.transform.localPosition.y, _initialPetPos.z);
	                break;
	            case RoadPosition.Right:
	                PlayerPetTarget.transform.localPosition = new Vector3(_initialPetPos.x + MoveDistance, _initialPetPos.y + this.transform.localPosition.y, _initialPetPos.z);
	                break;
	        }
		}
	}
	
	private void ChangePos()
    {
        // Per-frame motion. Dead: only vertical motion. Alive: snap onto boards below, then the
        // lateral move toward RoadPos, then the flight stages, then the jump stages, the slide
        // timers and the lane tilt, in that order.
        Vector3 direction = -transform.up;
        Ray ray = new Ray(PlayerRay.transform.position, direction);
        RaycastHit hit;
		bool canQuitJunp = false;
        if (!IsMainPlayerStatusSet(MainPlayerStatus.DEAD))
        {			
			// Boards are checked whenever the player is not flying or is in FLY_DOWN.
			if(!IsMainPlayerStatusSet(MainPlayerStatus.FLY) || PlayerFlyStatus == MainPlayerFlyStatus.FLY_DOWN){
	            if (Physics.Raycast(ray, out hit, 10, mask.value))
	            {
	                GameObject hitObj = hit.transform.gameObject;
					Item item = hitObj.GetComponent<Item>();
					if(item)
					{
						if(item.typeItem == Item.TypeItem.Broad3)
						{
							// The ray starts 5 above the player, so delta is the player position
							// minus the hit point. A negative y means the board top is above the
							// feet, and subtracting delta lifts the player onto it: feet at 0.8
							// and a top at 1.0 give delta.y = -0.2, a lift of 0.2. Broad3 only
							// lifts a player already above 0.5; Broad4 always lifts. A lift sets
							// canQuitJunp so the jump ends on the board.
							Vector3 delta = PlayerRay.transform.position - hit.point - new Vector3(0, 5, 0);
							if(delta.y < 0  )
	                   		{
                   				if(this.transform.localPosition.y>0.5f)
								{
	                            	this.transform.localPosition -= delta;
		                            _cameraSpeed = 3f;
		                            canQuitJunp = true;
									
									ResetPetTargetPosition();
									
									if(item.huaXing &&  rideType == RIDETYPE.NONE)
									{ Instance.Rolling(3);}
								}
							}
						}
						else if(item.typeItem == Item.TypeItem.Broad4)
	                    {
							Vector3 delta = PlayerRay.transform.position - hit.point - new Vector3(0, 5, 0);
	                        if(delta.y < 0 )
							{
	                            this.transform.localPosition -= delta;
	                            _cameraSpeed = 3f;
	                            canQuitJunp = true;
								
								ResetPetTargetPosition();
							}
						}
					}
	
					// isOnBorad is true when the hit point lies below the player's origin.
					if(hit.point.y < transform.position.y)
					{
						isOnBorad = true;
					}
					else
					{
						isOnBorad = false;
					}
	            }
				else
				{
	                // Nothing below and more than 0.2 above the ground while not jumping means the
	                // player walked off an edge or left the air: start a FALL_DOWN from zero
	                // vertical speed.
	                if (transform.localPosition.y-_initialLocalPos.y > 0.2 && !IsMainPlayerStatusSet(MainPlayerStatus.JUMP))
	                {
	                   
						_animationMgr.NormalFalling();
	                    SetMainPlayerStatus(MainPlayerStatus.JUMP);
	                    this.PlayerJumpStatus = MainPlayerJumpStatus.FALL_DOWN;

	                    _jumpSpeed = 0;
	                    _cameraSpeed = 3f;
						isOnBorad = false;
						ResetPetTargetPosition();
						Instance.Rolling(0);
				    }
				}
			}
		}
        else
        {
			// 死在道具上，落地时无法判断
            if (canQuitJunp || (transform.localPosition.y - _initialLocalPos.y < 0.2 && _jumpSpeed <= 0))
            {
                // Dead: snap to ground height once low and not rising (except on the fly road),
                // else keep falling under Gravity. The early return skips all lateral and jump
                // handling.
                if (!canQuitJunp && !ScenePath.Instance.mIsInFlyRoad)
                {
                    transform.localPosition = new Vector3(transform.localPosition.x, _initialLocalPos.y, transform.localPosition.z);
                }
            }
            else
            {
                transform.localPosition = transform.localPosition + new Vector3(0, _jumpSpeed * Time.deltaTime, 0);
				_jumpSpeed += Time.deltaTime * Gravity;
            }
               
            return;
        }

		if(IsMainPlayerStatusSet(MainPlayerStatus.HORIZONTAL_MOVE))
        {
            Vector3 localPos = GetRoadLocalPosition(_roadPos);
            // Step this frame: deltaTime · 6 · 3, about 0.3 units at 60 fps. A side board counts
            // as blocking when its distance minus the 0.5 margin is not greater than the step.
            float fomedis = Time.deltaTime * changeRate * MoveDistance;
			if (localPos.x < transform.localPosition.x)
            {
				//左侧面探测
				float dw = GetNearstHitDistance(-transform.right);
                if (dw-0.5f > fomedis)
                {
                    if (IsMainPlayerStatusSet(MainPlayerStatus.JUMP))
                    {
                        PlayerObject.transform.localRotation = Quaternion.Euler(0f, -45f, 0f);
                    }
                    if (transform.localPosition.x - fomedis <= localPos.x)
                    {
                        transform.localPosition = new Vector3(localPos.x, transform.localPosition.y, transform.localPosition.z);
						
						ResetPetTargetPosition();
                    }
                    else
                    {
                        transform.localPosition -= new Vector3(fomedis, 0, 0);
                    }
                }
                else
                {
                    // Blocked on the left: the animation returns and the target lane goes back one
                    // step to the right (Left to Middle, Middle to Right).
                    _animationMgr.Return();
                    switch (RoadPos)
                    {
                        case RoadPosition.Left:
                            RoadPos = RoadPosition.Middle;
                            break;
                        case RoadPosition.Middle:
                            RoadPos = RoadPosition.Right;
                            break;
                    }
                }
            }
            else if (localPos.x > transform.localPosition.x)
            {
				//右侧面探测
				float dw = GetNearstHitDistance(transform.right);
                
				// -0.5 is line of save and odds
				if (dw-0.5f > fomedis)
                {
                    if (IsMainPlayerStatusSet(MainPlayerStatus.JUMP))
                    {
                        PlayerObject.transform.localRotation = Quaternion.Euler(0f, 45f, 0f);
                    }
                    if (transform.localPosition.x + fomedis >= localPos.x)
                    {
                        transform.localPosition = new Vector3(localPos.x, transform.localPosition.y, transform.localPosition.z);
						
						ResetPetTargetPosition();
                    }
                    else
                    {
                        transform.localPosition += new Vector3(fomedis, 0, 0);
                    }
                }
                else
                {
                    // Blocked on the right: the same reversal toward the left, and any buffered
                    // input is dropped as well.
                    _animationMgr.Return();
                    _bufferInput = DirectionInput.Null;
                    switch (RoadPos)
                    {
                        case RoadPosition.Right:
                            RoadPos = RoadPosition.Middle;
                            break;
                        case RoadPosition.Middle:
                            RoadPos = RoadPosition.Left;
                            break;
                    }
                }
            }
            // Within 0.01 of the target the move is finished: the lean is cleared with
            // HORIZONTAL_MOVE.
            if (Mathf.Abs(transform.localPosition.x - localPos.x) <= 0.01f)
            {
                PlayerObject.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
                UnSetMainPlayerStatus(MainPlayerStatus.HORIZONTAL_MOVE);
            }
        }
        bool isNeedToDoJump = true;
        
        if (IsMainPlayerStatusSet(MainPlayerStatus.FLY))
        {
            switch (PlayerFlyStatus)
            {
                // FLY_UP_PREV waits for a jump to finish before switching to FLY_UP; the countdown
                // already runs meanwhile.
                case MainPlayerFlyStatus.FLY_UP_PREV:
                    _flyTime -= Time.deltaTime;
                
                    if (!IsMainPlayerStatusSet(MainPlayerStatus.JUMP))
                    {
                        _animationMgr.Flying(true);
                        isNeedToDoJump = false;
                        PlayerFlyStatus = MainPlayerFlyStatus.FLY_UP;
                    }
                    
                    break;
                case MainPlayerFlyStatus.FLY_UP:
                    _flyTime -= Time.deltaTime;
                    transform.localPosition = transform.localPosition + new Vector3(0, _flySpeed * Time.deltaTime, 0);
                
                    if (transform.localPosition.y >=flyupHight)
                    {
                        transform.localPosition = new Vector3(transform.localPosition.x, flyupHight, transform.localPosition.z);
                        PlayerFlyStatus = MainPlayerFlyStatus.FLYING;
                        if (ScenePath.Instance.mIsInFlyRoad)
                        {
							StopCoroutine("FlyDown");
							StartCoroutine("FlyDown");
                        }
                    }
					ResetPetTargetPosition();

                    isNeedToDoJump = false;
                    
                    if (Ship)
                    {
                        Ship.SetActive(false);
                        if (rideEffect)
                        {
                            rideEffect.SetActive(false);
                        }
                    }
                    if (Wings&&IsOpenFly!=OpenFly.BambooCopter)
                    {
                        Wings.SetActive(true);
                    }
                    break;
                // When the timer runs out, the player switches to FLY_DOWN, the ride comes back if
                // there is one, and a 3 s Invincible buff is queued. The descent itself is the
                // edge fall handled at the top of ChangePos.
                case MainPlayerFlyStatus.FLYING:
                    _flyTime -= Time.deltaTime;
                    if (_flyTime <= 0) 
                    {
                        if (rideType == RIDETYPE.AUTOCAR)
                        {
                            _animationMgr.doSpecalAction(3);
                        }
                        _animationMgr.Flying(false);
                        if (Wings!=null)
                        {
                            Wings.SetActive(false);
                        }
                        if (Ship)
                        {
                            if (rideType != RIDETYPE.NONE)
                            {
                                Ship.SetActive(true);
                                if (rideEffect)
                                {
                                    rideEffect.SetActive(true);
                                }
                            }
                            else
                            {
                                Ship.SetActive(false);
                                if (rideEffect)
                                {
                                    rideEffect.SetActive(false);
                                }
                            }
                        }
                        PlayerFlyStatus = MainPlayerFlyStatus.FLY_DOWN;
                        _cameraSpeed = 1000;
						buffs.Enqueue( new Buff(BuffType.Invincible, 3f, 0f,0,0));
                        break;  
                    }
                    else
                    {
                        if (Wings!=null&&IsOpenFly!=OpenFly.BambooCopter)
                        {
                            Wings.SetActive(true);
                        }
                        if (rideType == RIDETYPE.AUTOCAR)
                        {
                            _animationMgr.doSpecalAction(0);
                        }
                        if (Ship)
                        {
                            Ship.SetActive(false);
                            if (rideEffect)
                            {
                                rideEffect.SetActive(false);
                            }
                        }
                    }
					
                    isNeedToDoJump = false;
                    break;
            }
        }
        // Jump stages run only when no flight stage took this frame.
        if (isNeedToDoJump && IsMainPlayerStatusSet(MainPlayerStatus.JUMP))
        {

            switch (PlayerJumpStatus)
            {
                case MainPlayerJumpStatus.JUMP_UP:
                    // The last rise frame is clipped so the rise ends exactly at the phase time.
                    // Example: _jumpTime 0.11 and dt 0.0167 pass 0.125, so dt becomes 0.015 and
                    // the step 0.015 · 16 = 0.24, giving exactly 2 units in total before JUMP_DOWN
                    // begins at speed 5.
                    float dt = Time.deltaTime;
                if (_jumpTime + dt > (float)InitialJumpUpFrames/32f)
                    {
                        dt = (float)InitialJumpUpFrames / 32f - _jumpTime;
                        
                        _jumpTime = (float)InitialJumpUpFrames / 32f;
                        
                        float length = dt*(float)InitialJumpUpDistance*32f/(float)InitialJumpUpFrames;
                        
                        transform.localPosition = transform.localPosition + new Vector3(0, length, 0);
                        PlayerJumpStatus = MainPlayerJumpStatus.JUMP_DOWN;
						
						_jumpSpeed = InitialJumpSpeed;
                    }
                    else
                    {
                        _jumpTime += Time.deltaTime;
                        
                        float length = dt * (float)InitialJumpUpDistance * 32f / (float)InitialJumpUpFrames;
                        transform.localPosition = transform.localPosition + new Vector3(0, length, 0);
                    }
                    break;

                case MainPlayerJumpStatus.DOUBLE_JUMP_UP:

                    float ddt = Time.deltaTime;
                    if (_jumpTime + ddt > (float)InitialJumpUpFrames/32f)
                    {
                        ddt = (float)InitialJumpUpFrames / 32f - _jumpTime;
                        _jumpTime = (float)InitialJumpUpFrames / 32f;
                        float length = ddt * (float)InitialDoubleJumpUpDistance * 32f / (float)InitialJumpUpFrames;
                        transform.localPosition = transform.localPosition + new Vector3(0, length, 0);
                        PlayerJumpStatus = MainPlayerJumpStatus.JUMP_DOWN;
						
						_jumpSpeed = InitialJumpSpeed;
                    }
                    else
                    {
                        _jumpTime += Time.deltaTime;
                        
                        float length = ddt * (float)InitialDoubleJumpUpDistance * 32f / (float)InitialJumpUpFrames;
                        transform.localPosition = transform.localPosition + new Vector3(0, length, 0);
                    }
                    break;

                case MainPlayerJumpStatus.JUMP_DOWN:
                case MainPlayerJumpStatus.FALL_DOWN:
                    // Landing: on a board (canQuitJunp), or within 0.2 of the ground and no longer
                    // rising. JUMP is cleared, and FLY as well unless the stage is FLY_UP_PREV. A
                    // ground landing snaps to ground height; a board landing plays FallingEnd
                    // instead.
                    if (canQuitJunp || (transform.localPosition.y - _initialLocalPos.y < 0.2 && _jumpSpeed <= 0))
                    {
		                UnSetMainPlayerStatus(MainPlayerStatus.JUMP);
		                if(PlayerFlyStatus != MainPlayerFlyStatus.FLY_UP_PREV)
	                    UnSetMainPlayerStatus(MainPlayerStatus.FLY);
		                _isDoubleJumping = false;
						isOnBorad = false;
                        if (!canQuitJunp)
                        {
                            transform.localPosition = new Vector3(transform.localPosition.x, _initialLocalPos.y, transform.localPosition.z);
                        }
                        else
                        {
                            _animationMgr.FallingEnd();
                        }
						
						ResetPetTargetPosition();
                    }
                    else
                    {
                        transform.localPosition = transform.localPosition + new Vector3(0, _jumpSpeed * Time.deltaTime, 0);
						
						_jumpSpeed += Time.deltaTime * Gravity;
						
						// FallingEnd is played while the player is still descending once within 1
						// unit of the ground.
						if(	transform.localPosition.y - _initialLocalPos.y < 1)
	                    {
	                        _animationMgr.FallingEnd();
	                    }
                    }
                    break;
            }
        }

        // DOWN (the forced landing) and SLIDE share _slideTime and both end after 0.6 s; each
        // start resets the counter to 0.
        if (IsMainPlayerStatusSet(MainPlayerStatus.DOWN))
        {   
             _slideTime += Time.deltaTime;
            if (_slideTime >= 0.6f)
            {
                _animationMgr.StopSlide();
                isSlideBuffer = false;
                UnSetMainPlayerStatus(MainPlayerStatus.DOWN);                
            }
        }

        if (IsMainPlayerStatusSet(MainPlayerStatus.SLIDE))
        {

            _slideTime += Time.deltaTime;
            if (_slideTime >= 0.6f)
            {
                _animationMgr.StopSlide();
                isSlideBuffer = false;
                UnSetMainPlayerStatus(MainPlayerStatus.SLIDE);
            }
        }
        {
            if (!IsMainPlayerStatusSet(MainPlayerStatus.JUMP))
            {
                // On the seven-road section the parent is rolled -30, 0 or 30 degrees by lane
                // while on the ground; elsewhere this transform and the model are levelled.
                if (GameMessageMgr.Instance.isOnSevenRoad)
                {
                    if (_roadPos == RoadPosition.Left)
                    {
                        transform.parent.localRotation = Quaternion.Euler(0, 0, -30);
                    }
                    else if (_roadPos == RoadPosition.Middle)
                    {
                        transform.parent.localRotation = Quaternion.Euler(0, 0, 0);
                    }
                    else if (_roadPos == RoadPosition.Right)
                    {
                        transform.parent.localRotation = Quaternion.Euler(0, 0, 30);
                    }
                }
                else
                {
                    transform.localRotation = Quaternion.Euler(0, 0, 0);
                    if (PlayerObject != null)
                        PlayerObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
                }
            }
        }
    }

    public void Jump(float speed)
    {
		// External launch: sets JUMP and the vertical speed, but not PlayerJumpStatus, so
		// ChangePos continues from the current stage; after an earlier jump that is the fall stage
		// starting at this speed.
		_animationMgr.Jump();
        SetMainPlayerStatus(MainPlayerStatus.JUMP);
        _jumpSpeed = speed;
        isOnBorad = false;
    }

    public void SetIdle()
    {
        // Picks up the current run model and, if none is cached yet, its AnimationMgr before
        // idling.
        PlayerObject = Role.curModel.runModel;
        if (_animationMgr == null)
        {
            _animationMgr = PlayerObject.GetComponent<AnimationMgr>();
        }
        if (_animationMgr != null)
        {
            _animationMgr.SetIdle();
        }
    }


    public void SetRight()
    {
        // Placement helpers for lining up runners. These three move 1.2 back; Ahead moves z by
        // +0.3 and Behind by -1.7. All are relative to the current z, so calling one twice moves
        // the player twice.
        _roadPos = RoadPosition.Right;
        transform.localPosition = new Vector3(_initialLocalPos.x + MoveDistance, _initialLocalPos.y, transform.localPosition.z - 1.2f);
    }

    public void SetLeft()
    {
        _roadPos = RoadPosition.Left;
        transform.localPosition = new Vector3(_initialLocalPos.x - MoveDistance, _initialLocalPos.y, transform.localPosition.z - 1.2f);
    }

    public void SetMiddle()
    {
        _roadPos = RoadPosition.Middle;
        transform.localPosition = new Vector3(_initialLocalPos.x, _initialLocalPos.y, transform.localPosition.z - 1.2f);
    }

    public void SetLeftAhead()
    {
		_roadPos = RoadPosition.Left;
        transform.localPosition = new Vector3(_initialLocalPos.x - MoveDistance, _initialLocalPos.y, transform.localPosition.z + fZTemp - 0.2f);
        
    }

	public void SetRightAhead()
    {
        _roadPos = RoadPosition.Right;
        transform.localPosition = new Vector3(_initialLocalPos.x + MoveDistance, _initialLocalPos.y, transform.localPosition.z + fZTemp - 0.2f);
        
    }



    public void SetLeftBehind()
    {
        _roadPos = RoadPosition.Left;
        transform.localPosition = new Vector3(_initialLocalPos.x - MoveDistance, _initialLocalPos.y, transform.localPosition.z - fZTemp - 1.2f);
    }

    public void SetRightBehind()
    {
        _roadPos = RoadPosition.Right;
        transform.localPosition = new Vector3(_initialLocalPos.x + MoveDistance, _initialLocalPos.y, transform.localPosition.z - fZTemp - 1.2f);
    }
	#endregion
	#region 间隔加速


	
	public void FightSpeeding( float fTime, float fRatio )
	{        
		// The ratio is multiplied for fTime seconds and reported to the server. FightGameCountTime
		// then sets it back to exactly 1, reports again and restores the run animation.
		speedRatio = speedRatio * fRatio;
		_animationMgr.Speeding();
		FightGameController.Instance.SendActionDemandToSvr(0,0,0,Speed);
		StartCoroutine("FightGameCountTime", fTime);
	}

	IEnumerator FightGameCountTime(float fTime)
	{
		yield return new WaitForSeconds(fTime);
		speedRatio = 1f;
		FightGameController.Instance.SendActionDemandToSvr(0,0,0,Speed);
		_animationMgr.SetRun(rideType);
	}
	#endregion

	#region 死亡复活
	IEnumerator FuhuoInFight()
	{
		// In-fight revival: stopped for 1.5 s, then back to speed 25 and RUN with the respawn
		// reported (third argument 2). The next combo check is cancelled through m_alarmpass.
		speedRatio = 0;
		yield return new WaitForSeconds(fHuofuTimeInFight);
		speedRatio = 1;
		speed = 25;
		
		FightGameController.Instance.SendActionDemandToSvr(0,0,2,Speed);
		
		PlayerStatus = MainPlayerStatus.RUN;
		_animationMgr.SetRun(rideType);

		m_alarmpass = false;

	}
	
	#endregion

	#region 玩家各种状态
	
	public void SetFightGameMode( int iType )
	{
		// 1 selects SPEED_MODE and 0 ITEM_MODE, which also refreshes the ride. Any other value
		// keeps the current type. The FightGameController is enabled only the first time, and the
		// type and user fields are copied to it on each call.
		if(iType == 1)
		{
			m_GameType = GAMETYPE.SPEED_MODE;
		}
		else if( iType == 0)
		{
			m_GameType = GAMETYPE.ITEM_MODE;
			Player.MainPlayer.setRideOutAndOn();
		}
		
		m_fRelativePos = fZTemp + fZTemp;
		
		m_fFightStartSpeed = m_fSecondInterval * m_fRelativePos / m_fStartSpeedingTime;
		
		if( m_bFightGameController == false )
		{
			GetComponent<FightGameController>().enabled = true;
			m_bFightGameController = true;
		}
		
		FightGameController.Instance.m_GameType = m_GameType;
		FightGameController.Instance.m_iUserId = m_iUserId;
		FightGameController.Instance.m_strUserName = m_strUserName;
	}

	//死亡玩家状态处理, 每次玩家死亡必须调用
	public void SaveRunStatus( ref float fNormalSpeed )
	{
		// Pair with RevertRunStatus: the caller keeps the saved speed while speed is 0.
		fNormalSpeed = speed;
		speed = 0;
	}

	public void RevertRunStatus( float fNormalSpeed )
	{
		_animationMgr.SetRun(rideType);
			speed = fNormalSpeed;
	}
	
	public void SetRun()
	{
		_animationMgr.SetRun(rideType);
	}
	
	public void SetWalk()
	{
		_animationMgr.SetWalk(rideType);
	}
	#endregion

	//游戏开始时加速进入
	public void CoFightSpeedingAtStart()
	{
		StartCoroutine("FightSpeedingAtStart");
		
	}

	/// <summary>
	/// Creep loop for the start of a fight: one 0.01 step every 0.05 s until the total reaches 1 or
	/// the player dies, then the total is reset for the next call.
	/// </summary>
	IEnumerator FightSpeedingAtStart()
	{	
		while(true)
		{
			yield return new WaitForSeconds(m_fSecondInterval);
			
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z + m_fFightStartSpeed);
			
			m_fTotalRelativePos += m_fFightStartSpeed;
			
			if(m_fTotalRelativePos >= m_fRelativePos || IsDie)
			{
				m_fTotalRelativePos = 0f;
				break;
			}
		}
	}

	
	//在游戏结束时停掉对动画的监听
	public void StopFightGame()
	{
		// Sets DEAD and idles, then stops the first three fighter animators that exist.
		PlayerStatus = MainPlayerStatus.DEAD;
		SetIdle();
		for ( int i = 0; i < 3; ++i )
		{
			if( FightGameController.Instance.m_Animators[i] != null )
				FightGameController.Instance.m_Animators[i].StopGame();
		}
	}
	
	public void MineProcessFightItemBuff(int user_id, int itemId, float fRealTime, float XPos, float YPos, float ZPos)
	{
		// An active shield blocks every item except 5, 6 and 9, and only a sound plays. The item
		// count is shown for every other id, even one the switch does not handle.
		if( itemId != 5 && IsShieldProtecting() && itemId!=6 && itemId!=9)
		{
		    SoundManager.instance.PlayingSound( "ImmuneGuard");
			return;
		}

		FightGameController.Instance.ShowItemCount( itemId, fRealTime );
		int iSubIndex = 0;
		switch(itemId)
		{
		//三叶草Buff
		case 0:
			iSubIndex = FightItemEffect.Instance.ShowItemEffect( PlayerObject.transform, itemId, user_id, false, fRealTime, 0f, 0f );
			buffs.Enqueue(new Buff(BuffType.Sanyecao, fRealTime, 0.5f, itemId, iSubIndex));
			break;
		//炸弹Buff
		case 1:
			iSubIndex = FightItemEffect.Instance.ShowItemEffect( PlayerObject.transform, itemId, user_id, false, 0f, 0f, 0f );
			Debug.Log("处理炸弹BUff===================");
			buffs.Enqueue(new Buff(BuffType.Boom, fRealTime, 0f, itemId, iSubIndex));
			break;
		//乌云Buff
		case 2:
			iSubIndex = FightItemEffect.Instance.ShowItemEffect( PlayerObject.transform, itemId, user_id, true, XPos, YPos, ZPos );
			buffs.Enqueue(new Buff(BuffType.DarkCloud, fRealTime, 1.0f, itemId, iSubIndex));
			break;
		//减速带Buff
		case 3:
			iSubIndex = FightItemEffect.Instance.ShowItemEffect( PlayerObject.transform, itemId, user_id, false, fRealTime, 0, 0 );
			buffs.Enqueue(new Buff(BuffType.Revert, fRealTime, 1f, itemId, iSubIndex));
			break;
		//雪球Buff
		case 4:
			iSubIndex = FightItemEffect.Instance.ShowItemEffect( PlayerObject.transform, itemId, user_id, false, fRealTime, 0, 0 );
			buffs.Enqueue(new Buff(BuffType.Xueqiu, fRealTime, -1f, itemId, iSubIndex));
			break;
		// 盾牌Buff
		case 5:
			iSubIndex = FightItemEffect.Instance.ShowItemEffect( PlayerObject.transform, itemId, user_id, false, fRealTime, 0, 0 );
			buffs.Enqueue(new Buff(BuffType.Shield, fRealTime, 1f, itemId, iSubIndex));
			break;
		// 提速Buff
		case 6:
			iSubIndex = FightItemEffect.Instance.ShowItemEffect( PlayerObject.transform, itemId, user_id, false, fRealTime, 0, 0 );
			buffs.Enqueue(new Buff(BuffType.SpeedUp, fRealTime, 1.5f, itemId, iSubIndex));
			Debug.Log("加速时间"+fRealTime);
			break;
		// 金币磁片Buff
		case 7:
			iSubIndex = FightItemEffect.Instance.ShowItemEffect( PlayerObject.transform, itemId, user_id, false, 0, 0, 0 );
			buffs.Enqueue(new Buff(BuffType.FightCollect, fRealTime, 1f, itemId, iSubIndex));
			break;
		// UFOBuff
		case 8:
			iSubIndex = FightItemEffect.Instance.ShowItemEffect( PlayerObject.transform, itemId, user_id, false, fRealTime, 0, 0 );
			buffs.Enqueue(new Buff(BuffType.UFO, fRealTime, 1f, itemId, iSubIndex));
			break;
		//攻击获得Buff
		case 9:
			iSubIndex = FightItemEffect.Instance.ShowItemEffect( PlayerObject.transform, itemId, user_id, false, 0, 0, 0 );
			buffs.Enqueue(new Buff(BuffType.AttackiveShield, fRealTime, 1f, itemId, iSubIndex));
			break;
		default:
			break;
		}
		
	}
	
	//个人模式的道具提前显示
	public void HideFightItemEffect( int ItemId, int iSubIndex)
	{
		// Only ITEM_MODE hides the item effect early.
		if( m_GameType == GAMETYPE.ITEM_MODE )
			FightItemEffect.Instance.HideEffectShow( ItemId, iSubIndex );
	}
	
	//统一处理玩家Combo被打断（碰撞或吃雪球）
	public void ClearCombo()
	{
		// Only SPEED_MODE has combo info to clear.
		if( m_GameType == GAMETYPE.SPEED_MODE )
			UIMgr.Instance.ClearComboInfo();
	}
	
	
	public bool IsShieldProtecting()
	{
		//根据盾牌的特性来判断是否在保护
		Transform shield = PlayerObject.transform.Find( "Effect_dunpai(Clone)" );
		if ( shield != null )
		{
			return shield.gameObject.activeInHierarchy;
		}
		
		return false;
	}

	public bool IsAttackiveShieldProtecting()
	{
		//根据盾牌的特性来判断是否在保护
		Transform attackiveshield = PlayerObject.transform.Find( "Effect_zheshedun(Clone)" );
		if ( attackiveshield != null )
		{
			return attackiveshield.gameObject.activeInHierarchy;
		}
		
		return false;
	}

	//处理自己被追踪
	public void TrackCount(GameObject Modelobj, Transform ParentTransform, Transform TargetTran, float fTime, int iTargetId, int iItemId, float fRealTime, float fBoomCountTime)
	{
		// Stores the tracking parameters for the coroutine and restarts it, so a new bomb replaces
		// the one being tracked.
		Debug.Log("=============进入炸弹追踪协成=============");
		m_ModelObj = Modelobj;
		m_ParentTran = ParentTransform;
		m_TargetTran = TargetTran;
		m_fTime = fTime;
		m_iTargetId = iTargetId;
		m_iItemId = iItemId;
		m_fRealTime = fRealTime;
		m_fBoomCountTime = fBoomCountTime;
		
		StopCoroutine("TrackCountCoroutime");
		StartCoroutine("TrackCountCoroutime");
	}
	
	public void StopTrackCount()
	{
		if ( m_ModelObj != null )
		{
			m_ModelObj.SetActive(false);
		}
		StopCoroutine("TrackCountCoroutime");
	}
	
	public IEnumerator TrackCountCoroutime()
	{
		// The model is shown 2.2 above the parent for 0.5 s, then rises at Speed units/s for about
		// 0.4 s, is put back and hidden, and is handed to the animator of the target id with item
		// id 1.
		m_ModelObj.transform.parent = m_ParentTran;
		
		m_ModelObj.transform.position = m_ParentTran.position + new Vector3( 0, 2.2f,0 );
		
		m_ModelObj.transform.rotation = m_ParentTran.rotation;
		
		yield return new WaitForSeconds(0.5f);
		
		float fTime = 0.4f;
		
		while(fTime > 0)
		{
			fTime -= Time.deltaTime;
			
			m_ModelObj.transform.localPosition += new Vector3(0f, Time.deltaTime * Speed, 0f );
			
			yield return new WaitForSeconds(Time.deltaTime);
		}
		
		m_ModelObj.transform.position = m_ParentTran.position + new Vector3( 0, 2.2f,0 );
		
		
		m_ModelObj.SetActive(false);
		
		FightGameController.Instance.m_Animators[ManageRoom.Instance.HeadindextoOther(FightGameController.Instance.m_MapIndex[m_iTargetId])].TrackCount(m_ModelObj, m_ParentTran, m_TargetTran, 0, m_iTargetId, 1, 0, m_fBoomCountTime, false );
		
	}

	#region 攻防变身
	private GameObject PlayerAfterTransform
	{
		get
		{
			// Built once from the boss rush model with the player transform controller and kept
			// under this transform for later swaps.
			if(mPlayerAfterTransform == null)
			{
				mPlayerAfterTransform = (GameObject)Instantiate(Resources.Load("Boss/Animation/Boss3/Boss@Rush"));	
				Animator anim = mPlayerAfterTransform.GetComponent<Animator>();
				RuntimeAnimatorController r = Resources.Load<RuntimeAnimatorController>("Boss/Animation/Boss3/PlayerAfterTransform");
				anim.runtimeAnimatorController = r;
				
				mPlayerAfterTransform.transform.parent = this.transform;
				mPlayerAfterTransform.transform.localPosition = Vector3.zero;
				mPlayerAfterTransform.transform.localRotation = Quaternion.identity;
				mPlayerAfterTransform.transform.localScale = new Vector3(1f, 1f, 1f);
			}
			
			return mPlayerAfterTransform;
		}
	}
	
	/// <summary>
	/// 变身模式
	/// </summary>
	public void StartTransform()
	{
		// Pair with StopTransform. StopTransform sets speedRatio to 1 and clears wudi, which also
		// drops any speed ratio or wudi set by other sources during the transformation.
		this.IsHitAway = true;
		this.wudi = true;
		this.speedRatio = 1.5f;
		
		this.PlayerObject.SetActive(false);
		this.PlayerAfterTransform.SetActive(true);
	}
	
	public void StopTransform()
	{
		this.PlayerAfterTransform.SetActive(false);
		this.PlayerObject.SetActive(true);
		this.speedRatio = 1;
		this.IsHitAway = false;
		this.wudi = false;
	}
	private GameObject DunPaiEffect
	{
		get
		{
			// Created once on first access and kept for later use.
			if(mDunPaiEffect == null)
			{	
				mDunPaiEffect = (GameObject)Instantiate(Resources.Load("Prefabs/Effect/pvp/Effect_pvp_dunpai"));
			}
			
			return mDunPaiEffect;
		}
	}
	
	public void StartDefensiveShield()
	{
	}
	
	public void StopDefensiveShield()
	{
	}
	
	#endregion

	#region 连击判定
	public void AlarmPass()
	{
		// Forward ray of length m_dis_alarmpass on the item layer. The first item hit starts one
		// combo check, and m_hitItem blocks further checks until that one finishes.
		Vector3 direction = new Vector3(0f, 0f, 1f);
		Ray ray = new Ray(transform.position, direction);
		RaycastHit hit;
		if (!IsMainPlayerStatusSet(MainPlayerStatus.DEAD) && !IsMainPlayerStatusSet(MainPlayerStatus.SLIDE) && Physics.Raycast(ray, out hit, m_dis_alarmpass, mask.value))
		{
			m_hitObject = hit.transform.gameObject;
			Item item = m_hitObject.GetComponent<Item>();
			if (item && !m_hitItem)
			{
				StartCoroutine("ISAlarmPassCoroutime");
				m_hitItem = true;
			}
		}
	}

	IEnumerator ISAlarmPassCoroutime()
	{
		// Waits for the time to cover the distance plus 0.5 at the raw speed: (5 + 0.5) / 20 =
		// 0.275 s. A combo counts if the player is alive then and m_alarmpass was not cleared
		// meanwhile.
		float dis = m_dis_alarmpass + 0.5f;
		yield return new WaitForSeconds(dis / speed);
		if (!IsMainPlayerStatusSet(MainPlayerStatus.DEAD) && m_alarmpass)
		{
			ComboState = true;
		}
		else
		{
			ComboState = false;
		}
		m_hitItem = false;
		m_alarmpass = true;
	}
	#endregion

	private void UpStage()
	{
		// Rises at 20 units/s every frame while IsUpStage is set and upstagefalldown is 1; nothing
		// here stops the rise at a height.
		float dt = Time.deltaTime;
		if (upstagefalldown == 1)
		{
			float rise = dt * 20f;
			transform.localPosition += new Vector3(0f, rise, 0f);
		}
	}

	public void ForceClearInvincible()
	{
		// Clears wudi and the hit-reduction flag, closes the icon and all buffs, and lets
		// BuffProcessor update the wudi effect.
		_isDeRateOnceHit = false;
		wudi = false;
		MainItemTime.Instance.CloseItem(MainItemTime.Item.invincible);
		BuffProcessor.Instance.ClearAllBuff();
		BuffProcessor.Instance.IsWudieffect();
	}

	private void updataAroundObstacleToItem()
	{
		// Each frame while obstacles turn into items, the first obstacle straight ahead within 100
		// units is converted.
		if (!_isObstacleToItem)
		{
			return;
		}
		Item item = getRayHitObstacle();
		if (item)
		{
			item.setObstacleToItem();
		}
	}

	//假道具检测ray距离
	public int _rayHitObstacleDis = 100;
	
	#region 检测前方是否有光线碰撞物体
	private Item getRayHitObstacle()
	{
		// Items count as obstacles when typeItem is at or after Item.TypeItem.Obstacle in the enum
		// order.
		Ray ray = new Ray(transform.position,transform.forward);
		RaycastHit hit;
		if (Physics.Raycast(ray,out hit,_rayHitObstacleDis,mask.value))
		{
			GameObject hitObj = hit.transform.gameObject;
			Item item =hitObj.GetComponent<Item>();

			if (item&&item.typeItem>=Item.TypeItem.Obstacle)
			{
				return item;
			}
		}
		return null;
	}

	#endregion

	#region 将障碍物变成道具
	public void addObstacleAndItem(GameObject obstacle,GameObject item)
	{
		// Dictionary.Add throws if the same obstacle is registered twice before the map is
		// cleared.
		_obstacleItem.Add(obstacle,item);
	}

	public void setItemRecoverToObstacle()
	{
		// Destroys each replacement item, shows its obstacle again, then empties the map.
		foreach (var v in _obstacleItem)
		{
			var temp = v.Value;
			if (temp)
			{
				temp.SetActive(false);
				Destroy(temp);
			}
			var obj = v.Key;
			if (obj)
			{
				obj.SetActive(true);
			}
		}
		_obstacleItem.Clear();
	}

	public void addObstacle(GameObject obj)
	{
		_obstacle.Add(obj);
	}

	public void setActiveAllObstacle()
	{
		foreach (var v in _obstacle)
		{
			if (v)
				v.SetActive(true);
		}
		_obstacle.Clear();
	}
	#endregion

	#region 静止动态障碍
	private void clearObstacle()
	{
		// Broadcasts the change to every object; reappearObstacle also shows the obstacles
		// recorded through addObstacle.
		_isClearObstacle = true;
		Helper.SendMessageToAllGameObject("clearObstacleObj");
	}
	
	private void reappearObstacle()
	{
		_isClearObstacle = false;
		Helper.SendMessageToAllGameObject("reappearObstacleObj");
		setActiveAllObstacle();
	}
	#endregion

	#region 使动态障碍动或静
	/// <summary>
	/// Broadcasts the stop or play message to every object and keeps the state in _isSleep.
	/// </summary>
	public void DynamicItemStop()
	{
		_isSleep = true;
		Helper.SendMessageToAllGameObject("setDynamicItemStop");
	}
	
	public void DynamicItemPlay()
	{
		_isSleep = false;
		Helper.SendMessageToAllGameObject("setDynamicItemPlay");
	}
	#endregion

	#region 障碍变成道具
	
	private void obstacleToItem()
	{
		_isObstacleToItem = true;
	}

	private void itemToObstacle()
	{
		_isObstacleToItem = false;
		setItemRecoverToObstacle();
	}
	#endregion
	
	public void obstacleToCoin(float time=0){
		// A time of 0 means the pet skill time. The Collect buff lasts that long, while
		// _isObstacleToCoin is cleared after 5 s by playSkillBrushSound whatever the time.
		if(time==0)
			time = PassiveSkill.Instance.GetPetSkillTime();
		
		_isObstacleToCoin = true;
		
		GameObject prefab = (GameObject)Resources.Load("Prefabs/Effect/daoju/Effect_citie2");
		initEffect(prefab);
		StartCoroutine("playSkillBrushSound");
		BuffProcessor.Instance.Enqueue(new Buff(BuffType.Collect, time,0,0,0));
	}
	public void initEffect(GameObject prefab)
	{
		// Spawns nothing once five counted effects exist. The explosion effect is never counted.
		// Every effect is raised 0.5 above this transform and registered with EffectMgr.
		if (prefab == null)
		{
			return;
		}
		
		string effectName = prefab.name + "(Clone)";
		EffectMgr.Instance.IshaveEffect(effectName );
		
		
		if(prefab != null && EffectMgr.Instance.effectCount<5)
		{			
			GameObject effect = (GameObject)Instantiate(prefab, this.gameObject.transform.position, Quaternion.identity);
			if(effect != null)
			{
				if(effectName == "Effect_dapju_baozha(Clone)") 
					effect.transform.parent = transform;
				else 
					effect.transform.parent = this.gameObject.transform;
				effect.transform.localPosition = new Vector3(effect.transform.localPosition.x,effect.transform.localPosition.y+0.5f,effect.transform.localPosition.z);
				effect.transform.localRotation = Quaternion.identity;
				EffectMgr.Instance.AddEffect(effect);
				if(effectName != "Effect_dapju_baozha(Clone)")
					EffectMgr.Instance.effectCount++;
			}
		}
	}
	
	IEnumerator playSkillBrushSound()
	{
		// Plays the sound once, waits 5 s, clears the coin flag and ends; the loop body runs a
		// single time.
		bool isplay = true;
		while(isplay)
		{
			SoundManager.instance.PlayingSound("SkillBrush");
			yield return new WaitForSeconds(5);
			_isObstacleToCoin = false;
			isplay = false;
		}	
	}

	//放波功能
	public void FireTheWave()
	{
		//冲击波
		{
			// Fires the shockwave item from 1.5 above the player with the player's rotation,
			// attaches the wave effect, and queues a Collect buff for the pet skill time.
			string path = "Prefabs/Item/TheShockWave";
			GameObject wave = (GameObject) Instantiate(Resources.Load(path), Vector3.zero, Quaternion.identity);
			wave.transform.position = Instance.transform.position + new Vector3(0f, 1.5f, 0f);
			wave.transform.rotation = Instance.transform.rotation;

			path = "Prefabs/Item/Effect_chongjibo";
			GameObject effect = (GameObject) Instantiate(Resources.Load(path));
			effect.transform.parent = Instance.transform;
			effect.transform.localPosition = new Vector3(0, 1f, 0);
			effect.transform.localRotation = Quaternion.identity;

			PetSkillManager manager = new PetSkillManager();
			buffs.Enqueue(new Buff(BuffType.Collect, PassiveSkill.Instance.GetPetSkillTime(),0,0,0));
			manager.showEffect(3, PassiveSkill.Instance.GetPetSkillTime());
			SoundManager.instance.PlayingSound("Sound_Skill_Shockwave");
		}
	}
	
	public void SetShip()
	{
		// Pair with ReSetShip: with Action 1 the ship moves under the control node, and ReSetShip
		// puts it back under the model with its local transform reset.
		if(Player.MainPlayer.Action == 1)
		Ship.transform.parent = Control.transform;
	}
	
	public void ReSetShip()
	{
		if(Player.MainPlayer.Action == 1 && Ship.transform.parent == Control.transform){

		Ship.transform.parent = PlayerObject.transform;
		Ship.transform.localPosition = Vector3.zero;
		Ship.transform.localRotation = Quaternion.identity;
		Ship.transform.localScale = Vector3.one;
		}
	}
	
}
