/*
 * Runs a boss fight inside a lane-based runner: configuration comes from BossConfig.ini and
 * per-phase JSON tables, and one model is built for each configured boss id. ConditionOkIE places
 * a trigger on the road, ConditionOkAndStartBoss picks the boss and rolls its skill data, and
 * OnEnterBossScene plays the warning before the opening hands off to AfterOpening. AfterOpening
 * starts BossCombatingCoroutine, which each frame measures how far the player has run since the
 * fight began and lets the drop methods schedule obstacles lane by lane. The animation manager
 * calls back into ReleaseSkill to spawn beams, movable, static or bump obstacles. Hurt lowers HP
 * and may queue a side change; time-out or zero HP leads to Leave(AfterLeave), which scores the
 * fight and resets. Shared state is mBossState, mBossMoveDistance with the per-lane distance
 * cursors, mObsValues, and the flags mIsWillToChangeSide, mIsFuHuoDaoJiShi and mIsBeamCoroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class BossCombat : BossCombatBase
{

	/// <summary>
	/// Warning effect made in EnterBossSceneCoroutine, parented to the main camera at local (0, 2,
	/// 8), and destroyed 2.3 seconds later.
	/// </summary>
	private GameObject mBosscombatTipsEffect;

	/// <summary>
	/// Set true when a bump starts the straight backward charge and false for the side-changing
	/// bump types or once the return move begins.
	/// </summary>
	private bool mBumpIsBack;
	/// <summary>
	/// Lateral distance between lanes; left lane content is offset by -mRoadGap on X and right lane
	/// content by +mRoadGap, in spawns, beam warnings and bump moves alike.
	/// </summary>
	private float mRoadGap = 3;
	private GameObject mBossAttention;
	/// <summary>
	/// These three reductions come from SkillEffectMgr.skillEffectValues indices 12, 13 and 14 when
	/// a fight is set up, and are subtracted from the change-side probability, the back duration
	/// and the movable obstacle speed factor.
	/// </summary>
	private float mDescreaseChangeSideProbabilityPercentage;
	private float mDescreaseBossBackTime;
	private float mDescreaseMoveableSpeedPercentage;
	/// <summary>
	/// Scales every lane alternation and set gap, and the distance-based relief in the obstacle
	/// budget check; the initializer of 3 only holds if the ini fails to load, since
	/// InitBossConfigProp defaults it to 1.
	/// </summary>
	private float mDistanceCoef = 3;       //全局的障碍物的间隔距离调整
	private float mTouchableItemThrowSpeedCoef = 1;
	/// <summary>
	/// Spline orientation sampled 5 units ahead when entering the boss scene; movable and static
	/// obstacles copy this world rotation when spawned.
	/// </summary>
	private Quaternion mOrientation;
	private Transform mParentTransform;
	private Transform mPlayerLeftTransform;
	private Transform mPlayerMiddleTransform;
	private Transform mPlayerRightTransform;
	private string mPhase;
	private float mFrontDistance;
	/// <summary>
	/// Local Z the boss moves to when it goes behind the player (ini default -90), whereas
	/// mFrontDistance (default 90) is the Z it returns to in front; static, so every instance
	/// shares one value.
	/// </summary>
	public static float mBackDistance;
	private float mBumpDistance;
	private float mBumpTime;
	private float mRoadTipHeight;
	private float mRoadTipX;
	/// <summary>
	/// Base duration of a side change in seconds; ChangeSideCoroutine multiplies it by 4 for the
	/// front-to-back move and divides it back afterwards.
	/// </summary>
	public float mChangingSideTime;
	private float mRotateBodyTime;
	/// <summary>
	/// Grows only on frames where the combat loop runs its body, so time spent waiting for a side
	/// change or a revival does not count toward mTotalTime.
	/// </summary>
	private float mElapsedTime;   // boss滞留时间计算
	private float mTotalTime;
	/// <summary>
	/// Player run distance captured once the opening warning ends; mBossMoveDistance is the current
	/// run distance minus this value.
	/// </summary>
	private float mBossSceneStartDistance;
	private float mBossMoveDistance;
	/// <summary>
	/// Each lane cursor is the move distance at which that lane last scheduled a drop; a lane drops
	/// again when mBossMoveDistance minus its cursor reaches the required spacing.
	/// </summary>
	private float mLeftObstacleDistance;
	private float mMiddleObstacleDistance;
	private float mRightObstacleDistance;
	private float mBackObstacleDistance;
	/// <summary>
	/// One accumulated load per obstacle type, indexed by ObsType - 1 and sized in AfterOpening to
	/// the number of type rows.
	/// </summary>
	private float[] mObsValues;   // 杂物量集合
	/// <summary>
	/// Limit and reduction read from the type row keyed by the current skill ID when a fight is set
	/// up.
	/// </summary>
	private float mObsLimitValue;  // 本阶段障碍物遇到boss时消減极限 
	private float mObsReduceValue;  // 本阶段障碍物遇到boss时消減值
	private float mCheckingDistance;
	private int mSkillDifficultyMax;
	/// <summary>
	/// Starts at 1, increases by one on each kill up to mSkillDifficultyMax, and with mBossID
	/// selects the BossSkill row; resetBossDiff puts it back to 1.
	/// </summary>
	private int mCurrentBossSkillDifficulty = 1;
	private int mKillBossCount;
	/// <summary>
	/// Consecutive kills, capped at 3 and cleared on a loss; passed to ScoreMgr.KillBoss as the
	/// combo count.
	/// </summary>
	private int mComboKillBossCount;
	private int mForceChangeSide;
	private int mCheckingScoreCount;
	private int mConditionOne = 1;
	private int mConditionTwo = 1;
	/// <summary>
	/// Used as a flag by Update: 3 means the follow object should snap to the camera on the next
	/// frame, any other value means lerp; AfterLeave sets it back to 3.
	/// </summary>
	private float BossLeaveCoinRoad = 3;
	/// <summary>
	/// The field initializer reads the controller singleton, so MainPlayerController.Instance must
	/// already exist when this component is created.
	/// </summary>
	private float MainPlayerSpeed = MainPlayerController.Instance.speed;
	public List<int> mBossIDs;
	public bool isChangeCameraSmoth = false;
	/// <summary>
	/// Set by OnPlayerDie and cleared by OnPlayerFuHuo; the combat loop, side changes and bumps
	/// wait in place while it is true.
	/// </summary>
	private bool mIsFuHuoDaoJiShi = false;
	/// <summary>
	/// While true the combat loop stops advancing time and dropping obstacles; Hurt and HandleBump
	/// set it, while SetBossState and the end of a straight-charge return clear it.
	/// </summary>
	private bool mIsWillToChangeSide = false;
	private bool mIsCombating = false;
	/// <summary>
	/// Set when a boss is chosen; Update then skips Checking for as long as ScenePath reports
	/// playing.
	/// </summary>
	private bool mIsBossConditionOK = false;
	/// <summary>
	/// The table dictionaries below are keyed by each row's ID and filled once by
	/// InitBossSkillsFromJSon; mObstaclePrefabs is keyed by Obstacle.ObstacleID, not by obstacle
	/// row ID.
	/// </summary>
	private Dictionary<int, GameObject> mObstaclePrefabs;
	private Dictionary<int, BossSkill> mBossSkills;
	private Dictionary<int, Obstacle> mObstacles;
	private Dictionary<int, ObstacleSet> mObstacleSets;
	private Dictionary<int, ObstacleProbability> mObstacleProbabilitys;
	private Dictionary<int, Conflicting> mConflictings;
	private Dictionary<int, ObsType> mObsTypes;
	private Dictionary<int, BackObstacleSet> mBackObstacleSets;
	/// <summary>
	/// Per-lane lists consulted by the conflict check; they are cleared at the start of each fight.
	/// </summary>
	private List<ObstacleInScene> mLeftObstaclesInScene;
	private List<ObstacleInScene> mMiddleObstaclesInScene;
	private List<ObstacleInScene> mRightObstaclesInScene;
	private Dictionary<int, GameObject> mBossModels;
	/// <summary>
	/// Progress through the obstacle set currently used by each lane; a new random set replaces one
	/// that reports complete.
	/// </summary>
	private ObstacleSetUsing mLeftObstacleSetUsing;
	private ObstacleSetUsing mMiddleObstacleSetUsing;
	private ObstacleSetUsing mRightObstacleSetUsing;
	/// <summary>
	/// Shown at the target lane for two seconds before each queued beam is released.
	/// </summary>
	private GameObject mJiaoGuangPaoJingGao;
	/// <summary>
	/// Three lane tips built by InitOthers in order left, middle, right, so index 0, 1 and 2 match
	/// the lanes used in BumpCoroutine.
	/// </summary>
	private List<GameObject> mRoadTipEffects;
	/// <summary>
	/// Spawned obstacle roots that DestroyObstacles removes when the boss leaves.
	/// </summary>
	private List<GameObject> mReleasedObstacles;
	/// <summary>
	/// Beams waiting for ReleaseBeam, which shows them one at a time; a side change clears the
	/// queue.
	/// </summary>
	private Queue<BeamObstacle> mBeamObstacleQueue = new Queue<BeamObstacle>();
	private BossSkill mCurrentBossSkill;
	private BossObstacleMgr mBossObstacleMgr;
	private BossEffectMgr mBossEffectMgr;
	private BossAnimationMgrBase mBossAnimationMgr;
	private BossCombatChecking mBossCombatChecking;
	private MainPlayerController mMainPlayerController;
	private BossModelBehaviour mBossModelBehaviour;
	private UISlider mHpBar;
	private UILabel mHpBarSliderLabel;
	private UILabel mJieSuanScoreLabel;
	private GameObject mJiaChengSprite;
	private MoveToAction mBossMoveTo;
	private Dictionary<int, string> mObstaclePrefabNameMap;
	/// <summary>
	/// True while ReleaseBeam is running; it keeps a second beam runner from starting, holds back
	/// side changes and suppresses movable obstacle spawns.
	/// </summary>
	private bool mIsBeamCoroutine = false;
	public override bool IsUIShow
	{
		get { return mIsUIShow; }
	}
	public override int getBossID
	{
		get { return mBossID; }
	}
	/// <summary>
	/// Captures the camera's boss displacement when this component is created, because
	/// EnterBossSceneCoroutine overwrites it with 11 and AfterLeave restores this value.
	/// </summary>
	private float mCameraPositionArgumentsAboutBoss = CameraPosition.Instance.boss_displace_value;
	void Start()
	{
		Init();
	}


	/// <summary>
	/// Keeps the boss-2 follow object on the camera, handles two debug keys, then runs Checking
	/// unless a boss is already active during play.
	/// </summary>
	void Update()
	{
		if (mBossOpeningLeave && mBossOpeningLeave.SmallMonkeyParentNullFollow && mBossID == 2)
		{
			// The first frame snaps position and yaw to the camera and sets the value off 3 so
			// later frames take the lerp branch.
			if (BossLeaveCoinRoad == 3)
			{
				mBossOpeningLeave.SmallMonkeyParentNull.transform.position = Camera.main.transform.position;
				mBossOpeningLeave.SmallMonkeyParentNull.transform.rotation = Quaternion.Euler(0, CameraPosition.Instance.mMainCamera.transform.eulerAngles.y, 0);
				BossLeaveCoinRoad = 2.99f;
			}
			else
			{
				// Lerp factor is deltaTime times player speed, for example 0.016 * 20 = 0.32 of
				// the remaining gap per frame; Vector3.Lerp clamps the factor, so any result of 1
				// or more snaps straight to the camera.
				mBossOpeningLeave.SmallMonkeyParentNull.transform.position = Vector3.Lerp(mBossOpeningLeave.SmallMonkeyParentNull.transform.position, Camera.main.transform.position, Time.deltaTime * MainPlayerController.Instance.speed);

				mBossOpeningLeave.SmallMonkeyParentNull.transform.rotation = Quaternion.Euler(0, CameraPosition.Instance.mMainCamera.transform.eulerAngles.y, 0);
			}
		}

		#region 测试代码
		// Started by name so that StopCoroutine("ConditionOkIE") in AddBossTriggerModel can stop
		// it before restarting; F5 drops the HP to zero.
		if (Input.GetKeyDown(KeyCode.F1))
		{
			StartCoroutine("ConditionOkIE");
		}
		if (Input.GetKeyDown(KeyCode.F5))
		{
			mBossHp = 0;
		}
		#endregion

		if (mIsBossConditionOK && ScenePath.Instance.IsPlaying)
		{
			return;
		}
		Checking();
	}

	void OnQuitGame()
	{
		IsOnBossCombating = false;
		Debug.Log("BossCombat:OnQuitGame");
		Reset();
	}

	/// <summary>
	/// Allocates the lane lists and the released-obstacle list; this must run before
	/// ConditionOKThenInitBossData, which clears them.
	/// </summary>
	private void InitSomethingAboutObstacles()
	{
		mLeftObstaclesInScene = new List<ObstacleInScene>();
		mMiddleObstaclesInScene = new List<ObstacleInScene>();
		mRightObstaclesInScene = new List<ObstacleInScene>();
		mReleasedObstacles = new List<GameObject>();
		mLeftObstaclesInScene = new List<ObstacleInScene>();
		mMiddleObstaclesInScene = new List<ObstacleInScene>();
		mRightObstaclesInScene = new List<ObstacleInScene>();
	}

	/// <summary>
	/// Sub-inits run only when the file loads, in the order checking, props, obstacle map, effects;
	/// if loading fails, fields keep their initializers and mObstaclePrefabNameMap stays
	/// unassigned, so CreateBossObstacleMgr would fail later.
	/// </summary>
	private void InitBossConfig()
	{
		IniReader ini = new IniReader("BossConfig.ini");
		if (ini.LoadFromFile())
		{
			InitBossConfigChecking(ini);
			InitBossConfigProp(ini);
			InitBossConfigObstacle(ini);
			InitBossConfigEffect(ini);
		}
	}

	private void InitBossConfigChecking(IniReader ini)
	{
		mBossCombatChecking = new BossCombatChecking();
		mBossCombatChecking.InitBossConfigChecking(ini);
	}

	/// <summary>
	/// Reads the [Prop] and [Phase] sections, using the literal defaults whenever a key is absent.
	/// </summary>
	private void InitBossConfigProp(IniReader ini)
	{
		string tmpSectionName = "Prop";
		// Every id parsed here gets its own model in InitBossModel, and a boss id later chosen
		// must be in this list or the model lookup fails.
		mBossIDs = ini.ReadString(tmpSectionName, "BossIDs", string.Empty).ToIntList();
		mBumpDistance = ini.ReadFloat(tmpSectionName, "BumpDistance", 10);
		mBumpTime = ini.ReadFloat(tmpSectionName, "BumpTime", 0.5f);
		mRoadTipHeight = ini.ReadFloat(tmpSectionName, "RoadTipHeight", 1);
		mRoadTipX = ini.ReadFloat(tmpSectionName, "RoadTipX", 1.3f);
		mFrontDistance = ini.ReadFloat(tmpSectionName, "FrontDistance", 90);
		mBackDistance = ini.ReadFloat(tmpSectionName, "BackDistance", -90);
		mChangingSideTime = ini.ReadFloat(tmpSectionName, "ChangingSideTime", 2);
		mRotateBodyTime = ini.ReadFloat(tmpSectionName, "RotateBodyTime", 2);
		mDistanceCoef = ini.ReadFloat(tmpSectionName, "DistanceCoef", 1);
		mTouchableItemThrowSpeedCoef = ini.ReadFloat(tmpSectionName, "TouchableItemThrowSpeedCoef", 1);
		mForceChangeSide = ini.ReadInteger(tmpSectionName, "ForceChangeSide", 0);

		tmpSectionName = "Phase";
		// The phase name forms the JSON folder Boss/<Phase>/ for all skill tables and is handed to
		// the obstacle manager.
		mPhase = ini.ReadString(tmpSectionName, "Phase", "Phase3");
	}

	/// <summary>
	/// Maps integer keys of the [Obstacle] section to prefab names; int.Parse throws on a
	/// non-numeric key, and a repeated key keeps the last value because the indexer overwrites.
	/// </summary>
	private void InitBossConfigObstacle(IniReader ini)
	{
		mObstaclePrefabNameMap = new Dictionary<int, string>();
		uint sectionIndex;
		if (ini.FindSectionIndex("Obstacle", out sectionIndex))
		{
			uint sectionItemCount = ini.GetSectionItemCount(sectionIndex);
			for (uint i = 0; i < sectionItemCount; ++i)
			{
				int key = int.Parse(ini.GetSectionItemKey(sectionIndex, i));
				mObstaclePrefabNameMap[key] = ini.GetSectionItemValue(sectionIndex, i);
			}
		}
	}

	private void InitBossConfigEffect(IniReader ini)
	{
		mBossEffectMgr.Init(transform, ini);
	}

	/// <summary>
	/// Creates fresh dictionaries before loading, so this method must run after InitBossConfig,
	/// because prefab creation needs the obstacle name map.
	/// </summary>
	private void InitBossSkills()
	{
		mBossSkills = new Dictionary<int, BossSkill>();
		mObstacles = new Dictionary<int, Obstacle>();
		mObstacleSets = new Dictionary<int, ObstacleSet>();
		mObstacleProbabilitys = new Dictionary<int, ObstacleProbability>();
		mConflictings = new Dictionary<int, Conflicting>();
		mObsTypes = new Dictionary<int, ObsType>();
		mObstaclePrefabs = new Dictionary<int, GameObject>();
		mBackObstacleSets = new Dictionary<int, BackObstacleSet>();
		InitBossSkillsFromJSon();
	}

	private void InitBossSkillsFromJSon()
	{
		var tmpPath = "Boss/" + mPhase + "/";
		var tmpBossSkills = JSonTable.ReadFromJSonFile<BossSkill>(tmpPath + "BossConfig_BossSkill");
		var obstacles = JSonTable.ReadFromJSonFile<Obstacle>(tmpPath + "BossConfig_Obstacle");
		var obstacleSets = JSonTable.ReadFromJSonFile<ObstacleSet>(tmpPath + "BossConfig_ObstacleSet");
		var obstacleProbabilitys = JSonTable.ReadFromJSonFile<ObstacleProbability>(tmpPath + "BossConfig_ObstacleProbability");
		var conflictings = JSonTable.ReadFromJSonFile<Conflicting>(tmpPath + "BossConfig_Conflicting");
		var obsTypes = JSonTable.ReadFromJSonFile<ObsType>(tmpPath + "BossConfig_ObsType");
		var backObstacleSets = JSonTable.ReadFromJSonFile<BackObstacleSet>(tmpPath + "BossConfig_BackObstacleSet");
		// Max throws on an empty skill table, so at least one BossSkill row is required; the
		// result caps difficulty growth in Dead.
		mSkillDifficultyMax = tmpBossSkills.Max(skill => skill.Difficulty);
		// Dictionary.Add throws on a repeated ID, so these tables must have unique IDs; only the
		// obstacle table below checks and logs duplicates instead.
		foreach (var set in backObstacleSets)
		{
			mBackObstacleSets.Add(set.ID, set);
		}
		foreach (var skill in tmpBossSkills)
		{
			mBossSkills.Add(skill.ID, skill);
		}
		foreach (var set in obstacleSets)
		{
			mObstacleSets.Add(set.ID, set);
		}
		foreach (var probability in obstacleProbabilitys)
		{
			mObstacleProbabilitys.Add(probability.ID, probability);
		}
		foreach (var conflicting in conflictings)
		{
			mConflictings.Add(conflicting.ID, conflicting);
		}
		foreach (var obstypes in obsTypes)
		{
			mObsTypes.Add(obstypes.ID, obstypes);
		}
		foreach (var obstacle in obstacles)
		{
			if (!mObstacles.ContainsKey(obstacle.ID))
				mObstacles.Add(obstacle.ID, obstacle);
			else
				Debug.Log("obstacles table data error!");

		}
		CreateBossObstacleMgr();
		// Only entries whose prefab was actually created go into mObstaclePrefabs, so obstacle
		// rows pointing at a missing prefab are later treated as absent.
		foreach (var obsPrefab in mBossObstacleMgr.obstaclePrefabList)
		{
			if (obsPrefab.prefab != null)
				mObstaclePrefabs.Add(obsPrefab.ID, obsPrefab.prefab);
		}
	}

	/// <summary>
	/// Prepares one fight for the already chosen mBossID: reads skill reductions, resolves the
	/// skill row by boss and difficulty, binds the boss model and its components, rolls a starting
	/// obstacle set for each lane, and resets distances, time and HP.
	/// </summary>
	private void ConditionOKThenInitBossData()
	{
		SkillEffectMgr tmpSkillEffectMgr = SkillEffectMgr.Instance;
		mDescreaseBossBackTime = tmpSkillEffectMgr.skillEffectValues[13];
		mDescreaseChangeSideProbabilityPercentage = tmpSkillEffectMgr.skillEffectValues[12];
		mDescreaseMoveableSpeedPercentage = tmpSkillEffectMgr.skillEffectValues[14];
		mLeftObstaclesInScene.Clear();
		mMiddleObstaclesInScene.Clear();
		mRightObstaclesInScene.Clear();
		mCurrentBossSkill = GetCurrentBossSkill();

		// Throws if mBossID was not among the configured BossIDs, since models exist only for
		// those ids.
		mBossModel = mBossModels[mBossID];
		mBossModelBehaviour = mBossModel.GetComponent<BossModelBehaviour>();
		mBossAnimationMgr = mBossModel.GetComponent<BossAnimationMgrBase>();
		mBossOpeningLeave = mBossModel.GetComponentInParent<BossOpeningLeaveBase>();
		//统计BossID Start
		GameDataStatistics.Intance.BossIdData();
		//统计BossID End

		int tmpObstacleSetId;
		// The lane's probability list yields an ObstacleSet ID, which must exist in mObstacleSets.
		tmpObstacleSetId = GetRandomObstacleID(mCurrentBossSkill.LeftObstacle);
		mLeftObstacleSetUsing = new ObstacleSetUsing(mObstacleSets[tmpObstacleSetId]);
		tmpObstacleSetId = GetRandomObstacleID(mCurrentBossSkill.MiddleObstacle);
		mMiddleObstacleSetUsing = new ObstacleSetUsing(mObstacleSets[tmpObstacleSetId]);
		tmpObstacleSetId = GetRandomObstacleID(mCurrentBossSkill.RightObstacle);
		mRightObstacleSetUsing = new ObstacleSetUsing(mObstacleSets[tmpObstacleSetId]);
		mReleasedObstacles.Clear();
		mLeftObstacleDistance = 0;
		mMiddleObstacleDistance = 0;
		mRightObstacleDistance = 0;
		mBackObstacleDistance = 0;
		mElapsedTime = 0;
		mTotalTime = mCurrentBossSkill.TimeLimit;
		mBossHp = mCurrentBossSkill.BossHp;
		// The type table is indexed here by the skill's own ID, so a type row with the same ID as
		// the skill must exist.
		mObsLimitValue = mObsTypes[mCurrentBossSkill.ID].LimitValue;
		mObsReduceValue = mObsTypes[mCurrentBossSkill.ID].ReduceValue;
	}

	/// <summary>
	/// For each configured id, loads the skin, wraps it in a child named Boss&lt;id&gt;, turns it
	/// 180 degrees, gives it a 2x6x1 box collider, an Item and the Boss layer, swaps in the backup
	/// animator controller, then applies per-boss settings and leaves it inactive.
	/// </summary>
	private void InitBossModel()
	{
		mBossModels = new Dictionary<int, GameObject>();
		foreach (int bossId in mBossIDs)
		{
			string tmpBossName = @"Boss/Animation/Boss" + bossId + @"/Boss@Skin";
			GameObject bossMain = ExClass.AddChild(gameObject, "Boss" + bossId);
			mBossModel = Instantiate(Resources.Load<GameObject>(tmpBossName));
			mBossModel.name = "Boss" + bossId;
			mBossModel.transform.parent = bossMain.transform;
			ExClass.SetToDefault(mBossModel.transform);
			// Scale 9 is the default; the branches below override it for bosses 2, 3 and 4.
			mBossModel.transform.localScale = new Vector3(9, 9, 9);
			mBossModel.transform.Rotate(0, 180, 0);
			BoxCollider col = mBossModel.AddComponent<BoxCollider>();
			col.size = new Vector3(2, 6, 1);
			col.center = new Vector3(0, 3, 0);
			Item tmpBossItem = mBossModel.AddComponent<Item>();
			mBossModel.layer = LayerMask.NameToLayer("Boss");
			Animator ani = mBossModel.GetComponent<Animator>();
			RuntimeAnimatorController tmpBossAni = Resources.Load<RuntimeAnimatorController>("Boss/Animation/Boss" + bossId + "/BossAnimatorBackUp");
			ani.runtimeAnimatorController = tmpBossAni;
			mBossModelBehaviour = mBossModel.AddComponent<BossModelBehaviour>();

			// Only the boss 2 and boss 4 branches add an animation manager and an opening/leave
			// component; the calls below use whichever instances those fields currently hold.
			if (bossId == (int)UIShowBossId.BOSS1)
			{
				tmpBossItem.typeItem = Item.TypeItem.Broad2;
				mBossModel.transform.localScale = new Vector3(9, 9, 9);
			}
			else if (bossId == (int)UIShowBossId.BOSS2)
			{
				tmpBossItem.typeItem = Item.TypeItem.Broad2;
				mBossModel.transform.localScale = new Vector3(1, 1, 1);
				mBossAnimationMgr = mBossModel.AddComponent<BossAnimationMgr2>();
				mBossOpeningLeave = bossMain.AddComponent<BossOpeningLeaveImp2>();
			}
			else if (bossId == (int)UIShowBossId.BOSS3)
			{
				tmpBossItem.typeItem = Item.TypeItem.Broad2;
				mBossModel.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
			}
			else if (bossId == (int)UIShowBossId.BOSS4)
			{
				tmpBossItem.typeItem = Item.TypeItem.Null;
				mBossModel.transform.localScale = new Vector3(1, 1, 1);
				mBossAnimationMgr = mBossModel.AddComponent<BossAnimationMgr4>();
				mBossOpeningLeave = bossMain.AddComponent<BossOpeningLeaveImp4>();
			}
			mBossOpeningLeave.Init(mParentTransform, this, mBossModelBehaviour, mFrontDistance, mBackDistance);
			// Obstacles are not spawned by the drop methods directly: they ask the animation
			// manager to play a release, and spawning happens when ReleaseSkill is invoked through
			// this event.
			mBossAnimationMgr.skillAction += ReleaseSkill;
			mBossModel.SetActive(false);
			mBossModels.Add(bossId, mBossModel);
		}
	}

	/// <summary>
	/// Builds three inactive lane tips under the parent transform; with i = -1, 0, 1 and the
	/// default mRoadTipX of 1.3, they sit at X = -1.3, 0 and 1.3, at height mRoadTipHeight.
	/// </summary>
	private void InitOthers()
	{
		GameObject roadTip = BossHelper.CreateEffectForBoss("Effect_Boss_QTE");
		mRoadTipEffects = new List<GameObject>();
		for (int i = -1; i < 2; i++)
		{
			GameObject tip = Instantiate(roadTip);

			tip.transform.parent = mParentTransform;
			tip.transform.localPosition = new Vector3(mRoadTipX * i, mRoadTipHeight, 0);
			tip.transform.localRotation = Quaternion.identity;
			tip.SetActive(false);
			mRoadTipEffects.Add(tip);
		}
	}

	void OnPlayerFuHuo()
	{
		mIsFuHuoDaoJiShi = false;
	}

	void OnPlayerDie()
	{
		mIsFuHuoDaoJiShi = true;
	}

	/// <summary>
	/// Adds the obstacle manager to this object and creates one prefab entry per key of the ini
	/// obstacle map, with an empty name and the item created from the mapped prefab name.
	/// </summary>
	private void CreateBossObstacleMgr()
	{
		mBossObstacleMgr = gameObject.AddComponent<BossObstacleMgr>();
		mBossObstacleMgr.phase = mPhase;
		mBossObstacleMgr.obstaclePrefabList = new List<ObstaclePrefab>();
		foreach (var key in mObstaclePrefabNameMap.Keys)
		{
			mBossObstacleMgr.obstaclePrefabList.Add(new ObstaclePrefab(key, string.Empty, BossHelper.CreateBossItem(mObstaclePrefabNameMap[key])));
		}
	}

	/// <summary>
	/// Main fight loop: waits out the opening warning, anchors the distance origin, then each
	/// unpaused frame advances time and schedules drops until time runs out or HP reaches zero,
	/// then lets a side change finish and sends the boss away.
	/// </summary>
	IEnumerator BossCombatingCoroutine()
	{
		mIsCombating = true;

		yield return new WaitForSeconds(2f); // 等待boss出现瞬间预警

		Helper.Instance.m_bNeedPauseRumTime = false;
		// From here on, every distance cursor and drop spacing is measured relative to this
		// snapshot.
		mBossSceneStartDistance = ScenePath.Instance.TotalPlayerRunDistance;
		// Moves all lane cursors to the current distance so the first drops wait a full spacing.
		ChangeObstacleDistanceToBossMoveDistance();

		while (true)
		{

			// While a side change is pending, distance keeps updating but time and drops are
			// frozen; SetBossState later moves the cursors to the new distance, so no burst of
			// drops follows.
			while (mIsWillToChangeSide)
			{
				mBossMoveDistance = ScenePath.Instance.TotalPlayerRunDistance - mBossSceneStartDistance;
				yield return null;
			}

			while (mIsFuHuoDaoJiShi)
			{
				yield return null;
			}

			// Checked before time is added, so a fight with TimeLimit 30 ends on the first frame
			// where elapsed time exceeds 30, or at once when HP is zero.
			if (mElapsedTime > mTotalTime || mBossHp == 0)
			{
				break;
			}

			mElapsedTime += Time.deltaTime;
			mBossMoveDistance = ScenePath.Instance.TotalPlayerRunDistance - mBossSceneStartDistance;
			if (!mIsInNewUserGuide)
			{
				DropObstacle();
			}
			yield return null;
		}

		// Leaving in the middle of a side change would interrupt its movement, so the loop waits
		// until the state is Front or Back again.
		while (mBossState == BossState.ChangingSide)
		{
			yield return null;
		}
		mIsCombating = false;
		StopAllCoroutines();
		Helper.Instance.m_bNeedPauseRumTime = true;
		mBossOpeningLeave.BossJiCheNanLeaveWithFront = false;
		mBossOpeningLeave.Leave(AfterLeave);
	}

	/// <summary>
	/// Destroys every remembered obstacle from the front of the list, skipping entries Unity
	/// already destroyed, and then clears pending beams.
	/// </summary>
	private void DestroyObstacles()
	{
		if (mReleasedObstacles != null)
		{
			while (mReleasedObstacles.Count > 0)
			{
				if (mReleasedObstacles[0] == null)
				{
					mReleasedObstacles.RemoveAt(0);
					continue;
				}
				GameObject tmpObstacle = mReleasedObstacles[0];
				// Unparenting removes it from the hierarchy at once, while Destroy only takes
				// effect at the end of the frame.
				tmpObstacle.transform.parent = null;
				Destroy(tmpObstacle);
				mReleasedObstacles.RemoveAt(0);
			}
		}
		if (mBeamObstacleQueue != null)
		{
			mBeamObstacleQueue.Clear();
		}
	}

	/// <summary>
	/// The parameter hides the mRoadGap field; the default of 0 gives a straight move, and a
	/// nonzero value bends the path sideways by that much at the midpoint.
	/// </summary>
	private void ChangeSide(float mRoadGap = 0)
	{
		Debug.Log("ChangeSide");

		StartCoroutine(ChangeSideCoroutine(mRoadGap));
	}

	/// <summary>
	/// Finishes a side change: clears the pending flag, moves the lane cursors to the current
	/// distance so spacing restarts from the new position, and resumes the run animation.
	/// </summary>
	public override void SetBossState(BossState s)
	{
		mIsWillToChangeSide = false;
		ChangeObstacleDistanceToBossMoveDistance();
		mBossState = s;
		mBossAnimationMgr.PlayRun();
	}

	/// <summary>
	/// After the skill's back duration less the back-time reduction, moves the boss to the front
	/// only if it is still behind.
	/// </summary>
	IEnumerator BossStateBackCoroutine()
	{
		Debug.Log(mCurrentBossSkill.BackDuration);
		yield return new WaitForSeconds(mCurrentBossSkill.BackDuration - mDescreaseBossBackTime);
		if (mBossState == BossState.Back)
		{
			ChangeSide();
		}
	}

	/// <summary>
	/// Moves the boss between mFrontDistance and mBackDistance along Z, bending out sideways by
	/// mRoadGap, and flips the camera partway through. Beams are cancelled first, and the running
	/// beam is allowed to finish.
	/// </summary>
	private IEnumerator ChangeSideCoroutine(float mRoadGap = 0)
	{
		mBeamObstacleQueue.Clear();
		while (mIsBeamCoroutine)
		{
			yield return null;
		}

		if (mBossState == BossState.Front)
		{
			bool bIsChangeSide = false;
			mBossState = BossState.ChangingSide;
			float t = 0;
			// Front-to-back takes four times the base time; with a base of 2 the move lasts 8
			// seconds.
			mChangingSideTime *= 4;
			Vector3 deltaPos = new Vector3(0, 0, mBackDistance) - transform.localPosition;
			Vector3 pos = transform.localPosition;
			while (t <= mChangingSideTime)
			{

				while (mIsFuHuoDaoJiShi)
				{
					yield return null;
				}

				if (2 * t <= mChangingSideTime)
				{
					// Worked example with mRoadGap 3 and duration 8: at t 2 the side offset is
					// 3*2*2/8 = 1.5, and at t 4 (the midpoint) it is 3. The other branch gives 3 -
					// 3*(12-8)/8 = 1.5 at t 6 and returns to 0 at t 8, while Z moves linearly the
					// whole time.
					transform.localPosition = pos + t / mChangingSideTime * deltaPos + new Vector3(mRoadGap * 2 * t / mChangingSideTime, 0, 0);
				}
				else
				{
					transform.localPosition = pos - new Vector3(-mRoadGap, 0, 0) + t / mChangingSideTime * deltaPos - new Vector3(mRoadGap * (2 * t - mChangingSideTime) / mChangingSideTime, 0, 0);
				}
				// The camera turns once the move passes 49.5 percent when going behind, and 33
				// percent when returning to the front.
				if (!bIsChangeSide && t / mChangingSideTime - 0.495f > 0)
				{
					bIsChangeSide = true;
					CameraPosition.Instance.SetCamDir(false);
					CameraPosition.Instance.isReverseCamera = true;
				}
				// smoothDeltaTime is used so a single long frame does not jump the boss far along
				// the path.
				t += Time.smoothDeltaTime;
				yield return null;
			}
			// Restores the base time that was multiplied by 4 above.
			mChangingSideTime /= 4;
			MainPlayerController.Instance.IsFangXiang = true;
			mBossModel.transform.localRotation = Quaternion.Euler(0, 0, 0);
			SetBossState(BossState.Back);
		}
		else if (mBossState == BossState.Back)
		{
			mBossState = BossState.ChangingSide;
			float t = 0;
			Vector3 deltaPos = new Vector3(0, 0, mFrontDistance) - transform.localPosition;
			Vector3 pos = transform.localPosition;
			bool bIsChangeSide = false;

			while (t <= mChangingSideTime)
			{
				while (mIsFuHuoDaoJiShi)
				{
					yield return null;
				}

				if (2 * t <= mChangingSideTime)
				{
					transform.localPosition = pos + (t / mChangingSideTime) * deltaPos + new Vector3(mRoadGap * 2 * t / mChangingSideTime, 0, 0);
				}
				else
				{
					transform.localPosition = pos - new Vector3(-mRoadGap, 0, 0) + t / mChangingSideTime * deltaPos - new Vector3(mRoadGap * (2 * t - mChangingSideTime) / mChangingSideTime, 0, 0);
				}
				if (!bIsChangeSide && t / mChangingSideTime - 0.33f > 0)
				{
					bIsChangeSide = true;
					CameraPosition.Instance.SetCamDir(true);
					CameraPosition.Instance.isReverseCamera = true;
				}
				t += Time.smoothDeltaTime;
				yield return null;
			}

			MainPlayerController.Instance.IsFangXiang = false;

			// At the front, boss 4 keeps a zero local rotation while the other bosses turn to
			// -180.
			if (mBossID == (int)UIShowBossId.BOSS4)
			{
				mBossModel.transform.localRotation = Quaternion.Euler(0, 0, 0);
			}
			else
			{
				mBossModel.transform.localRotation = Quaternion.Euler(0, -180, 0);
			}
			SetBossState(BossState.Front);
		}
	}

	/// <summary>
	/// Sets the move distance and aligns all four lane cursors with it, so every lane waits a full
	/// spacing before its next drop.
	/// </summary>
	private void ChangeObstacleDistanceToBossMoveDistance()
	{
		mBossMoveDistance = ScenePath.Instance.TotalPlayerRunDistance - mBossSceneStartDistance;
		mBackObstacleDistance = mBossMoveDistance;
		mLeftObstacleDistance = mBossMoveDistance;
		mMiddleObstacleDistance = mBossMoveDistance;
		mRightObstacleDistance = mBossMoveDistance;
	}

	#region 杂物释放

	/// <summary>
	/// Batch drop used behind the player. Tags with unknown IDs are skipped, and tags without a
	/// prefab are skipped unless they are bumps. If any type's budget is already exceeded, the
	/// whole batch is abandoned and a smaller retry is scheduled. Otherwise each accepted value is
	/// added and the release animation runs for the action of the last accepted tag.
	/// </summary>
	private void DropObstacle(List<ObstacleTag> obsTags)
	{
		List<ObstacleTag> obstacleShouldReleases = new List<ObstacleTag>();
		int actionId = 1;
		for (int i = 0; i < obsTags.Count; i++)
		{
			ObstacleTag tmpObsTag = obsTags[i];
			Obstacle tmpObstacle;
			int tmpId = tmpObsTag.Id;
			if (!mObstacles.ContainsKey(tmpId))
			{
				continue;
			}
			tmpObstacle = mObstacles[tmpId];
			if (!mObstaclePrefabs.ContainsKey(tmpObstacle.ObstacleID))
			{
				if (tmpObstacle.BumpType != 0)
				{

				}
				else
				{
					continue;
				}
			}
			actionId = tmpObstacle.Action;
			int tmpObsTypeId = tmpObstacle.ObsType;
			// Budget check: accumulated value minus move distance times the type's ReduceValue
			// times mDistanceCoef must not exceed LimitValue. For example, value 10, distance 20,
			// reduce 0.2 and coef 1 give 10 - 4 = 6, which is over a limit of 5, so nothing drops
			// now.
			if (mObsValues[tmpObsTypeId - 1] - mBossMoveDistance * mObsTypes[tmpObsTypeId].ReduceValue * mDistanceCoef > mObsTypes[tmpObsTypeId].LimitValue)//杂物增值减值
			{
				StartCoroutine(DropBackObstacleAgainIE());
				return;
			}
			mObsValues[tmpObsTypeId - 1] += tmpObstacle.ObsTypeValue;         //杂物增值
			obstacleShouldReleases.Add(tmpObsTag);
		}
		if (mBossHp > 0 && obstacleShouldReleases.Count > 0)
		{
			mBossAnimationMgr.PlayReleaseSkillForBoss2(actionId, obstacleShouldReleases);
		}


	}

	/// <summary>
	/// Single-lane drop used in front of the player. An unknown ID or an obstacle without a prefab
	/// falls back to row 306, which must therefore exist. Over budget, the drop is skipped with no
	/// retry; otherwise the value is added and the release animation is requested while the boss
	/// still has HP.
	/// </summary>
	private void DropObstacle(ObstacleInSceneType obsInSceneType, int id)//新释放杂物的方法
	{
		Obstacle tmpObstacle;
		if (!mObstacles.ContainsKey(id))
		{
			tmpObstacle = mObstacles[306];
		}
		else
		{
			tmpObstacle = mObstacles[id];
			if (!mObstaclePrefabs.ContainsKey(tmpObstacle.ObstacleID))
			{
				tmpObstacle = mObstacles[306];
			}
		}
		int tmpObsTypeId = tmpObstacle.ObsType;
		if (mObsValues[tmpObsTypeId - 1] - mBossMoveDistance * mObsTypes[tmpObsTypeId].ReduceValue * mDistanceCoef > mObsTypes[tmpObsTypeId].LimitValue)//杂物增值减值
		{
			return;
		}
		mObsValues[tmpObsTypeId - 1] += tmpObstacle.ObsTypeValue;         //杂物增值
		if (mBossHp > 0)
		{
			mBossAnimationMgr.PlayReleaseSkillForNewAni(tmpObstacle.Action, id, obsInSceneType);
		}
	}

	/// <summary>
	/// Only Back and Front schedule drops; during ChangingSide nothing is dropped.
	/// </summary>
	private void DropObstacle()
	{
		if (mBossState == BossState.Back)
		{
			DropBackObstacle();
		}
		else if (mBossState == BossState.Front)
		{
			DropLeftObstacle();
			DropMiddleObstacle();
			DropRightObstacle();
		}
	}

	/// <summary>
	/// Spacing is mDistanceCoef times the skill's BackAlternation. With coef 1 and alternation 15,
	/// distance 31 and cursor 15 trigger a drop and move the cursor to 30; the cursor moves one
	/// step per call, so a large jump in distance is caught up over several frames.
	/// </summary>
	private void DropBackObstacle()
	{
		float tmpAlternation = mDistanceCoef * mCurrentBossSkill.BackAlternation;
		if (mBossMoveDistance - mBackObstacleDistance < tmpAlternation)
		{
			return;
		}
		mBackObstacleDistance += tmpAlternation;
		BackObstacleSet tmpBackSet = GetRandomBackObstacle();
		List<ObstacleTag> tmpObsTags = new List<ObstacleTag>();
		if (tmpBackSet.ObstacleLeft != 0)
		{
			tmpObsTags.Add(new ObstacleTag(tmpBackSet.ObstacleLeft, ObstacleInSceneType.Left));
		}
		if (tmpBackSet.ObstacleMiddle != 0)
		{
			tmpObsTags.Add(new ObstacleTag(tmpBackSet.ObstacleMiddle, ObstacleInSceneType.Middle));
		}
		if (tmpBackSet.ObstacleRight != 0)
		{
			tmpObsTags.Add(new ObstacleTag(tmpBackSet.ObstacleRight, ObstacleInSceneType.Right));
		}
		DropObstacle(tmpObsTags);
	}

	/// <summary>
	/// Retry used when the budget blocked a back drop: moves the cursor forward by only a tenth of
	/// the normal spacing and picks a new set without checking distance.
	/// </summary>
	private void DropBackObstacleAgain()
	{
		mBackObstacleDistance += mDistanceCoef * mCurrentBossSkill.BackAlternation * 0.1f;
		BackObstacleSet tmpBackSet = GetRandomBackObstacle();
		List<ObstacleTag> tmpObsTags = new List<ObstacleTag>();
		if (tmpBackSet.ObstacleLeft != 0)
		{
			tmpObsTags.Add(new ObstacleTag(tmpBackSet.ObstacleLeft, ObstacleInSceneType.Left));
		}
		if (tmpBackSet.ObstacleMiddle != 0)
		{
			tmpObsTags.Add(new ObstacleTag(tmpBackSet.ObstacleMiddle, ObstacleInSceneType.Middle));
		}
		if (tmpBackSet.ObstacleRight != 0)
		{
			tmpObsTags.Add(new ObstacleTag(tmpBackSet.ObstacleRight, ObstacleInSceneType.Right));
		}
		DropObstacle(tmpObsTags);
	}

	private IEnumerator DropBackObstacleAgainIE()
	{
		yield return new WaitForSeconds(0.75f);
		DropBackObstacleAgain();
	}

	/// <summary>
	/// Each lane works through its set. The first obstacle waits for the skill's lane alternation,
	/// later ones wait for the set's own gap, and a completed set is replaced that frame without
	/// dropping. On a conflict the cursor still moves but MoveNext is skipped, so the same obstacle
	/// is tried again after the next spacing.
	/// </summary>
	private void DropLeftObstacle()
	{
		if (mLeftObstacleSetUsing.willToUseObstacleIndex == 0)
		{
			float tmpAlternation = mDistanceCoef * mCurrentBossSkill.LeftAlternation;
			if (mBossMoveDistance - mLeftObstacleDistance >= tmpAlternation)
			{
				mLeftObstacleDistance += tmpAlternation;
				int tmpObstacleId = mLeftObstacleSetUsing.GetObstacleID();
				if (!IsObstacleConflicting(ObstacleInSceneType.Left, tmpObstacleId))
				{
					DropObstacle(ObstacleInSceneType.Left, tmpObstacleId);
					mLeftObstacleSetUsing.MoveNext();
				}
			}
		}
		else if (mLeftObstacleSetUsing.IsComplete())
		{
			int tmpObstacleSetId = GetRandomObstacleID(mCurrentBossSkill.LeftObstacle);
			mLeftObstacleSetUsing = new ObstacleSetUsing(mObstacleSets[tmpObstacleSetId]);
		}
		else
		{
			float tmpGap = mDistanceCoef * mLeftObstacleSetUsing.GetGapDistance();
			if (mBossMoveDistance - mLeftObstacleDistance >= tmpGap)
			{
				mLeftObstacleDistance += tmpGap;
				int tmpObstacleId = mLeftObstacleSetUsing.GetObstacleID();
				if (!IsObstacleConflicting(ObstacleInSceneType.Left, tmpObstacleId))
				{
					DropObstacle(ObstacleInSceneType.Left, tmpObstacleId);
					mLeftObstacleSetUsing.MoveNext();
				}
			}
		}
	}

	/// <summary>
	/// Same set-based scheduling as the left lane, using the middle cursor, set and alternation.
	/// </summary>
	private void DropMiddleObstacle()
	{
		if (mMiddleObstacleSetUsing.willToUseObstacleIndex == 0)
		{
			float tmpAlternation = mDistanceCoef * mCurrentBossSkill.MiddleAlternation;
			if (mBossMoveDistance - mMiddleObstacleDistance >= tmpAlternation)
			{
				mMiddleObstacleDistance += tmpAlternation;
				int tmpObstacleId = mMiddleObstacleSetUsing.GetObstacleID();
				if (!IsObstacleConflicting(ObstacleInSceneType.Middle, tmpObstacleId))
				{
					DropObstacle(ObstacleInSceneType.Middle, tmpObstacleId);
					mMiddleObstacleSetUsing.MoveNext();
				}
			}
		}
		else if (mMiddleObstacleSetUsing.IsComplete())
		{
			int tmpObstacleSetId = GetRandomObstacleID(mCurrentBossSkill.MiddleObstacle);
			mMiddleObstacleSetUsing = new ObstacleSetUsing(mObstacleSets[tmpObstacleSetId]);
		}
		else
		{
			float tmpGap = mDistanceCoef * mMiddleObstacleSetUsing.GetGapDistance();
			if (mBossMoveDistance - mMiddleObstacleDistance >= tmpGap)
			{
				mMiddleObstacleDistance += tmpGap;
				int tmpObstacleId = mMiddleObstacleSetUsing.GetObstacleID();
				if (!IsObstacleConflicting(ObstacleInSceneType.Middle, tmpObstacleId))
				{
					DropObstacle(ObstacleInSceneType.Middle, tmpObstacleId);
					mMiddleObstacleSetUsing.MoveNext();
				}
			}
		}
	}

	/// <summary>
	/// Same set-based scheduling as the left lane, using the right cursor, set and alternation.
	/// </summary>
	private void DropRightObstacle()
	{
		if (mRightObstacleSetUsing.willToUseObstacleIndex == 0)
		{
			float tmpAlternation = mDistanceCoef * mCurrentBossSkill.RightAlternation;
			if (mBossMoveDistance - mRightObstacleDistance >= tmpAlternation)
			{
				mRightObstacleDistance += tmpAlternation;
				int tmpObstacleId = mRightObstacleSetUsing.GetObstacleID();
				if (!IsObstacleConflicting(ObstacleInSceneType.Right, tmpObstacleId))
				{
					DropObstacle(ObstacleInSceneType.Right, tmpObstacleId);
					mRightObstacleSetUsing.MoveNext();
				}
			}
		}
		else if (mRightObstacleSetUsing.IsComplete())
		{
			int tmpObstacleSetId = GetRandomObstacleID(mCurrentBossSkill.RightObstacle);
			mRightObstacleSetUsing = new ObstacleSetUsing(mObstacleSets[tmpObstacleSetId]);
		}
		else
		{
			float tmpGap = mDistanceCoef * mRightObstacleSetUsing.GetGapDistance();
			if (mBossMoveDistance - mRightObstacleDistance >= tmpGap)
			{
				mRightObstacleDistance += tmpGap;
				int tmpObstacleId = mRightObstacleSetUsing.GetObstacleID();
				if (!IsObstacleConflicting(ObstacleInSceneType.Right, tmpObstacleId))
				{
					DropObstacle(ObstacleInSceneType.Right, tmpObstacleId);
					mRightObstacleSetUsing.MoveNext();
				}
			}
		}
	}

	/// <summary>
	/// Plays queued beams one at a time: the warning appears at the beam's lane (Z 3, raised 0.5 on
	/// the side lanes) for two seconds, then the release animation runs, then two more seconds
	/// pass, so each beam takes about four seconds. Beams queued during the run are picked up by
	/// the same loop.
	/// </summary>
	private IEnumerator ReleaseBeam()
	{
		mIsBeamCoroutine = true;
		while (mBeamObstacleQueue.Count > 0)
		{
			BeamObstacle bo = mBeamObstacleQueue.Dequeue();
			ObstacleInSceneType obsInSceneType = bo.obsInSceneType;
			int obstacleID = bo.obstacleID;
			switch (obsInSceneType)
			{
				case ObstacleInSceneType.Left:
					mJiaoGuangPaoJingGao.transform.localPosition = mRoadGap * new Vector3(-1, 0, 0) + new Vector3(0, 0.5f, 3);
					break;
				case ObstacleInSceneType.Middle:
					mJiaoGuangPaoJingGao.transform.localPosition = new Vector3(0, 0, 3);
					break;
				case ObstacleInSceneType.Right:
					mJiaoGuangPaoJingGao.transform.localPosition = mRoadGap * new Vector3(1, 0, 0) + new Vector3(0, 0.5f, 3);
					break;
				default:
					break;
			}
			mJiaoGuangPaoJingGao.SetActive(true);
			yield return new WaitForSeconds(2);
			mJiaoGuangPaoJingGao.SetActive(false);
			mBossAnimationMgr.PlayReleaseSkillForNewAni(bo.actionIndex, obstacleID, obsInSceneType);
			yield return new WaitForSeconds(2);
		}
		mIsBeamCoroutine = false;
	}

	#region 激光
	/// <summary>
	/// Spawns the beam at the boss origin, facing backward when the boss is in front, offsets it to
	/// its lane and moves it along Z. It is destroyed after 1.5 seconds and is not added to
	/// mReleasedObstacles.
	/// </summary>
	private void SkillBeam(int obstacleId, ObstacleInSceneType obsInSceneType)
	{
		Debug.Log("SkillBeam,ID:" + obstacleId);
		Obstacle tmpObstacle = mObstacles[obstacleId];
		GameObject tmpObsModel = mObstaclePrefabs[tmpObstacle.ObstacleID];
		GameObject tmpObstacle1 = (GameObject)Instantiate(tmpObsModel);
		tmpObstacle1.transform.parent = transform;
		tmpObstacle1.transform.localRotation = Quaternion.identity;
		tmpObstacle1.transform.localPosition = Vector3.zero;
		if (mBossState == BossState.Front)
		{
			tmpObstacle1.transform.Rotate(Vector3.up, 180);
		}
		switch (obsInSceneType)
		{
			case ObstacleInSceneType.Left:
				tmpObstacle1.transform.localPosition += mRoadGap * new Vector3(-1, 0, 0);
				break;
			case ObstacleInSceneType.Middle:
				break;
			case ObstacleInSceneType.Right:
				tmpObstacle1.transform.localPosition += mRoadGap * new Vector3(1, 0, 0);
				break;
			default:
				break;
		}
		MoveToDirection mtd = tmpObstacle1.AddComponent<MoveToDirection>();
		if (mBossState == BossState.Back)
		{
			mtd.MoveTo(new Vector3(0, 0, 1), tmpObstacle.Speed, 200, true);
		}
		else if (mBossState == BossState.Front)
		{
			// Going toward the player it travels at 200 plus player speed, which keeps a closing
			// speed of 200 relative to a player moving the same way.
			mtd.MoveTo(new Vector3(0, 0, -1), 200 + mMainPlayerController.Speed, 200, true);
		}
		StartCoroutine(BeamCoroutine(tmpObstacle1, 1.5f));
	}


	private IEnumerator BeamCoroutine(GameObject beam, float t)
	{
		Debug.Log("StartBeam");
		yield return new WaitForSeconds(t);
		beam.transform.parent = null;
		Destroy(beam);
		Debug.Log("StopBeam");
	}
	#endregion

	#region 可移动障碍物
	/// <summary>
	/// Builds a movable obstacle under an empty root at the boss, applies the lane offset while
	/// still under the boss, moves it under the parent transform, turns it when the boss is behind,
	/// and then adds rotation, touch, path and QTE behaviour. Nothing spawns while a side change is
	/// in progress.
	/// </summary>
	private void SkillMoveable(int obstacleId, ObstacleInSceneType obsInSceneType)
	{
		if (mBossState == BossState.ChangingSide)
		{
			Debug.Log("SkillMoveable Error");
			return;
		}
		Obstacle tmpObstacle = mObstacles[obstacleId];
		int tmpObsSize = tmpObstacle.Length;
		GameObject tmpObsModel = mObstaclePrefabs[tmpObstacle.ObstacleID];
		GameObject tmpObstacle1 = new GameObject();
		tmpObstacle1.transform.parent = transform;
		tmpObstacle1.transform.rotation = mOrientation;
		tmpObstacle1.transform.position = transform.position;
		tmpObstacle1.layer = LayerMask.NameToLayer("Item_Obstacle");
		if (tmpObsSize > 1)
		{
			for (int i = 0; i < tmpObsSize; ++i)
			{
				GameObject tmpObstacle2 = Instantiate(tmpObsModel);
				tmpObstacle2.transform.parent = tmpObstacle1.transform;
				// Copies are tiled along local Z by the collider's full world depth; with Length 3
				// and a depth of 2 they sit at Z 0, 2 and 4.
				tmpObstacle2.transform.localPosition = new Vector3(0, 0, i * tmpObstacle2.GetComponent<Collider>().bounds.extents.z * 2);
				tmpObstacle2.transform.localRotation = Quaternion.identity;
			}
		}
		else
		{
			GameObject tmpObstacle2 = Instantiate(tmpObsModel);
			tmpObstacle2.transform.parent = tmpObstacle1.transform;
			ExClass.SetToDefault(tmpObstacle2.transform);
		}
		switch (obsInSceneType)
		{
			case ObstacleInSceneType.Left:
				tmpObstacle1.transform.localPosition += mRoadGap * new Vector3(-1, 0, 0);
				break;
			case ObstacleInSceneType.Middle:
				break;
			case ObstacleInSceneType.Right:
				tmpObstacle1.transform.localPosition += mRoadGap * new Vector3(1, 0, 0);
				break;
			default:
				break;
		}
		// Setting Transform.parent keeps the world pose, so the obstacle stays where it spawned
		// and stops following the boss.
		tmpObstacle1.transform.parent = mParentTransform;
		Transform tail = ExClass.FindDescendant(tmpObstacle1.transform, "Tail");
		if (tail != null)
		{
			tail.gameObject.SetActive(true);
		}
		if (mBossState == BossState.Back)
		{
			tmpObstacle1.transform.localRotation = Quaternion.Euler(0, 180, 0);
		}
		if (tmpObstacle.IsSelfRotate())
		{
			HandleSelfRotate(tmpObstacle, tmpObstacle1);
		}
		if (tmpObstacle.CanTouch > 0)
		{//触碰说明
			TouchableBossItem tmpTouchItem = tmpObstacle1.AddComponent<TouchableBossItem>();
			tmpTouchItem.Init(transform, mTouchableItemThrowSpeedCoef, TouchableBossItemTouched, TouchableBossItemAttackBoss);
			ZhaDanRenAnimationMgr tmpAni = tmpObstacle1.GetComponent<ZhaDanRenAnimationMgr>();
			if (tmpAni != null)
			{
				tmpAni.PlayRun();
			}
		}
		HandlePathType(tmpObstacle, tmpObstacle1, obsInSceneType);
		StartCoroutine(HandleQTEType(tmpObstacle, tmpObstacle1));
		mReleasedObstacles.Add(tmpObstacle1);
	}

	/// <summary>
	/// Only QTE type 2 adds behaviour, a slice target that becomes sliceable once its local height
	/// is zero or more; types 0 and 1 add nothing.
	/// </summary>
	private IEnumerator HandleQTEType(Obstacle obstacle, GameObject go)
	{
		int type = obstacle.QTEType;
		switch (type)
		{
			case 0:
				break;
			case 1:
				break;
			case 2:
				Debug.Log("HandleQteSlice");
				QTESliceObject qteSlice = go.AddComponent<QTESliceObject>();
				qteSlice.WaitForSlice(() => { return qteSlice.transform.localPosition.y >= 0; });
				break;
			default:
				break;
		}
		yield return null;
	}

	/// <summary>
	/// Bumps are ignored at zero HP and, for bosses other than boss 4, during a revival countdown;
	/// otherwise combat pauses through the pending side-change flag while the bump plays out.
	/// </summary>
	private void HandleBump(Obstacle obstacle)
	{
		if (mBossHp == 0)
		{
			return;
		}

		if (mIsFuHuoDaoJiShi && mBossID != (int)UIShowBossId.BOSS4)
		{
			return;
		}
		mIsWillToChangeSide = true;
		StartCoroutine(BumpCoroutine(obstacle));
	}


	private bool BumpDelaytim = false;
	/// <summary>
	/// Boss 4 branch: locks onto the player's lane at the start, shows that lane's tip only when
	/// the boss is behind, waits, then depending on BumpType sweeps across (3), changes side (2) or
	/// charges straight back (other). After the move, the player dies if still in a hit lane. The
	/// other branch charges along a two-lane BumpPath.
	/// </summary>
	private IEnumerator BumpCoroutine(Obstacle obstacle)
	{
		if (mBossID == (int)UIShowBossId.BOSS4)
		{
			SoundManager.instance.PlayingSound("BOSS1Skill");
			GameObject mBunpEffect = mBossModel.transform.FindChild("Effect_BOSSchongfeng(Clone)").gameObject;
			for (int i = 0; i < mBossOpeningLeave.MotuoYanEffect.Count; i++)
			{
				if (mBossOpeningLeave.MotuoYanEffect[i].activeSelf)
				{
					mBossOpeningLeave.MotuoYanEffect[i].SetActive(false);
				}
			}
			RoadPosition mBossRoadPos;
			if (mMainPlayerController.RoadPos == RoadPosition.Left)
			{
				if (mBossState == BossState.Back)
				{
					mRoadTipEffects[0].SetActive(true);
				}

				mBossRoadPos = RoadPosition.Left;
			}
			else if (mMainPlayerController.RoadPos == RoadPosition.Middle)
			{
				if (mBossState == BossState.Back)
				{
					mRoadTipEffects[1].SetActive(true);
				}
				mBossRoadPos = RoadPosition.Middle;
			}
			else
			{
				if (mBossState == BossState.Back)
				{
					mRoadTipEffects[2].SetActive(true);
				}
				mBossRoadPos = RoadPosition.Right;
			}

			// PreSetupTime is divided by 2000, so a value of 3000 waits 1.5 seconds; the same wait
			// is repeated after a revival pause.
			yield return new WaitForSeconds(obstacle.PreSetupTime / 2000.0f);
			// The loop body always ends with yield break, so it acts as a single check: at zero HP
			// the tips are hidden and the boss leaves.
			while (mBossHp == 0)
			{
				for (int index = 0; index < 3; index++)
				{
					mRoadTipEffects[index].SetActive(false);
				}

				mBossOpeningLeave.Leave(AfterLeave);
				yield break;
			}


			while (mIsFuHuoDaoJiShi)
			{
				BumpDelaytim = true;

				yield return null;
			}

			if (BumpDelaytim)
			{
				BumpDelaytim = false;
				yield return new WaitForSeconds(obstacle.PreSetupTime / 2000.0f);
			}

			for (int index = 0; index < 3; index++)
			{
				mRoadTipEffects[index].SetActive(false);
			}

			bool BumptypeisLeft = false;

			if (obstacle.BumpType == 3)
			{
				mBumpIsBack = false;
				mBossAnimationMgr.Animator.Play("Stop1");
				if (mBossRoadPos == RoadPosition.Right)
				{
					BumptypeisLeft = false;
					ChangeSide(mRoadGap);
				}
				else if (mBossRoadPos == RoadPosition.Left)
				{
					BumptypeisLeft = true;
					ChangeSide(-mRoadGap);
				}
				else
				{
					// From the middle lane the sweep direction is random, and BumptypeisLeft
					// records which side was chosen for the later hit test.
					int tm = UnityEngine.Random.Range(0, 2);
					switch (tm)
					{
						case 0:
							BumptypeisLeft = false;
							ChangeSide(mRoadGap);
							break;
						case 1:
							BumptypeisLeft = true;
							ChangeSide(-mRoadGap);
							break;
					}
				}
			}
			else if (obstacle.BumpType == 2)
			{
				mBunpEffect.SetActive(true);
				mBumpIsBack = false;
				if (mBossRoadPos == RoadPosition.Left)
				{
					ChangeSide(-mRoadGap);
				}
				else if (mBossRoadPos == RoadPosition.Right)
				{
					ChangeSide(mRoadGap);
				}
				else
				{
					ChangeSide();
				}
			}
			else
			{
				mBunpEffect.SetActive(true);
				mBumpIsBack = true;
				if (mBossRoadPos == RoadPosition.Left)
				{
					// Charges to local Z -mBumpDistance (default 10) in the locked lane over
					// mBumpTime.
					mBossMoveTo.MoveToWithTime(new Vector3(-mRoadGap, 0, -mBumpDistance), mBumpTime);
				}
				else if (mBossRoadPos == RoadPosition.Middle)
				{
					mBossMoveTo.MoveToWithTime(new Vector3(0, 0, -mBumpDistance), mBumpTime);
				}
				else
				{
					mBossMoveTo.MoveToWithTime(new Vector3(mRoadGap, 0, -mBumpDistance), mBumpTime);
				}
			}

			yield return new WaitForSeconds(mBumpTime);
			// For types 1 and 2, after a further mBumpTime, the player dies if still in the lane
			// that was locked at the start.
			if (obstacle.BumpType != 3)
			{
				if (mMainPlayerController.RoadPos == mBossRoadPos)
				{
					yield return new WaitForSeconds(mBumpTime);
					mMainPlayerController.StartDie();
				}
			}
			else if (obstacle.BumpType == 3)
			{
				// For type 3, after the stop animation and three more mBumpTime, a left sweep
				// kills in the left or middle lane and a right sweep kills in the right or middle
				// lane.
				yield return new WaitForSeconds(mBumpTime);
				mBossAnimationMgr.Animator.Play("Stop2");
				yield return new WaitForSeconds(mBumpTime * 3.0f);
				if (BumptypeisLeft == true)
				{
					if (mMainPlayerController.RoadPos == RoadPosition.Left || mMainPlayerController.RoadPos == RoadPosition.Middle)
					{
						mMainPlayerController.StartDie();
					}
				}
				else
				{
					if (mMainPlayerController.RoadPos == RoadPosition.Right || mMainPlayerController.RoadPos == RoadPosition.Middle)
					{
						mMainPlayerController.StartDie();
					}
				}

			}

			mBunpEffect.SetActive(false);

			for (int i = 0; i < mBossOpeningLeave.MotuoYanEffect.Count; i++)
			{
				if (!mBossOpeningLeave.MotuoYanEffect[i].activeSelf)
				{
					mBossOpeningLeave.MotuoYanEffect[i].SetActive(true);
				}
			}
		}
		else
		{
			// BumpPath containing 1 and 2 charges left, and one containing 2 and 3 charges right;
			// any other path shows no tips and charges right. The wait here is PreSetupTime
			// divided by 1000.
			Debug.Log("冲锋2");
			GameObject mBunpEffect = mBossModel.transform.FindChild("Effect_BOSSchongfeng(Clone)").gameObject;

			mBumpIsBack = true;
			bool isLeft = false;

			Debug.Log("BumpCoroutine");
			Debug.Log("BumpPath:" + obstacle.BumpPath);
			if (obstacle.BumpPath.Contains(1) && obstacle.BumpPath.Contains(2))
			{
				isLeft = true;
				mRoadTipEffects[0].SetActive(true);
				mRoadTipEffects[1].SetActive(true);
			}
			else if (obstacle.BumpPath.Contains(2) && obstacle.BumpPath.Contains(3))
			{
				isLeft = false;
				mRoadTipEffects[1].SetActive(true);
				mRoadTipEffects[2].SetActive(true);
			}

			yield return new WaitForSeconds(obstacle.PreSetupTime / 1000.0f);
			for (int i = 0; i < 3; i++)
			{
				mRoadTipEffects[i].SetActive(false);

			}
			mBunpEffect.SetActive(true);
			if (isLeft)
			{
				mBossMoveTo.MoveToWithTime(new Vector3(-mRoadGap, 0, -mBumpDistance), mBumpTime);
			}
			else
			{
				mBossMoveTo.MoveToWithTime(new Vector3(mRoadGap, 0, -mBumpDistance), mBumpTime);
			}

			yield return new WaitForSeconds(mBumpTime);
			if (isLeft && (mMainPlayerController.RoadPos == RoadPosition.Left || mMainPlayerController.RoadPos == RoadPosition.Middle))
			{
				mMainPlayerController.StartDie();
			}
			else if (!isLeft && (mMainPlayerController.RoadPos == RoadPosition.Right || mMainPlayerController.RoadPos == RoadPosition.Middle))
			{
				mMainPlayerController.StartDie();
			}
			mBunpEffect.SetActive(false);

		}
		// After a straight charge that the player survived, the boss returns to mBackDistance at
		// 60 percent of player speed. On arrival it freezes the animator if the player has died by
		// then, and clears the pending flag so combat resumes.
		if (!mMainPlayerController.IsMainPlayerStatusSet(MainPlayerStatus.DEAD) && obstacle.BumpType == 1)
		{
			mBossMoveTo.MoveToWithSpeed(new Vector3(0, 0, mBackDistance), mMainPlayerController.Speed * 0.6f, delegate
			{
				if (mMainPlayerController.IsMainPlayerStatusSet(MainPlayerStatus.DEAD))
				{
					mBossAnimationMgr.Animator.speed = 0;
				}
				else
				{
					mBossAnimationMgr.Animator.speed = 1;
				}
				mIsWillToChangeSide = false;
			});

			mBumpIsBack = false;
		}
	}

	/// <summary>
	/// Shrinks from 1.5 toward 0.75 over about two seconds: tim falls from 4 to 2 and the scale is
	/// tim / 4 * 1.5, so it reaches 0.75 and stops there.
	/// </summary>
	private IEnumerator BossScaleMoreSmaller()
	{
		float tim = 4;
		float tt = tim;
		while (tim >= 2)
		{
			tim -= Time.deltaTime;

			mBossModel.transform.localScale = new Vector3(tim / tt * 1.5f, tim / tt * 1.5f, tim / tt * 1.5f);
			if (mBossModel.transform.localScale.x <= 0.75f)
			{
				mBossModel.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
				break;
			}
			else if (mBossModel.transform.localScale.y <= 0.75f)
			{
				mBossModel.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
				break;
			}
			else if (mBossModel.transform.localScale.z <= 0.75f)
			{
				mBossModel.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
				break;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Reverse of the shrink: tim rises from 2 to 4, so the scale grows from 0.75 and stops at 1.5.
	/// </summary>
	private IEnumerator BossScaleMoreBigger()
	{
		float tim = 2;
		float tt = 4;
		while (tim <= 4)
		{
			tim += Time.deltaTime;

			mBossModel.transform.localScale = new Vector3(tim / tt * 1.5f, tim / tt * 1.5f, tim / tt * 1.5f);
			if (mBossModel.transform.localScale.x >= 1.5f)
			{
				mBossModel.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
				break;
			}
			else if (mBossModel.transform.localScale.y >= 1.5f)
			{
				mBossModel.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
				break;
			}
			else if (mBossModel.transform.localScale.z >= 1.5f)
			{
				mBossModel.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
				break;
			}

			yield return null;
		}
	}

	/// <summary>
	/// Spins the child named SelfRotate, or the whole object when there is none. The axis is
	/// reversed when the boss is behind and zero in any other state.
	/// </summary>
	private void HandleSelfRotate(Obstacle obstacle, GameObject go)
	{
		Transform selfRotateTransform = ExClass.FindDescendant(go.transform, "SelfRotate");
		GameObject rotateTarget = null;
		if (selfRotateTransform != null)
		{
			rotateTarget = selfRotateTransform.gameObject;
		}
		else
		{
			rotateTarget = go;
		}
		SelfRotate selfRotate = rotateTarget.AddComponent<SelfRotate>();
		Vector3 axis = Vector3.zero;
		if (mBossState == BossState.Front)
		{
			axis = obstacle.GetSelfRotateAxis();
		}
		else if (mBossState == BossState.Back)
		{
			axis = -obstacle.GetSelfRotateAxis();
		}
		selfRotate.Rotate(axis, 90);
	}

	/// <summary>
	/// Path type 1 moves in a straight line and type 2 throws toward the player's lane marker;
	/// other types add no movement.
	/// </summary>
	private void HandlePathType(Obstacle obstacle, GameObject go, ObstacleInSceneType obsInSceneType)
	{
		switch (obstacle.PathType)
		{
			case 1:
				MoveToDirection mtd = go.AddComponent<MoveToDirection>();
				if (mBossState == BossState.Back)
				{
					// The speed is reduced by the skill percentage; at the front the player's
					// speed is added, for example (30 + 20) * (1 - 0.2) = 40 units per second
					// toward -Z.
					mtd.MoveTo(new Vector3(0, 0, 1), obstacle.Speed * (1 - mDescreaseMoveableSpeedPercentage), 200, true);
				}
				else if (mBossState == BossState.Front)
				{
					mtd.MoveTo(new Vector3(0, 0, -1), (obstacle.Speed + mMainPlayerController.Speed) * (1 - mDescreaseMoveableSpeedPercentage), 200, true);
				}
				break;
			case 2:
				ThrowToTarget ttt = go.AddComponent<ThrowToTarget>();
				Transform playerTrans = null;
				switch (obsInSceneType)
				{
					case ObstacleInSceneType.Left:
						playerTrans = mPlayerLeftTransform;
						break;
					case ObstacleInSceneType.Middle:
						playerTrans = mPlayerMiddleTransform;
						break;
					case ObstacleInSceneType.Right:
						playerTrans = mPlayerRightTransform;
						break;
				}
				// On arrival the thrown object is destroyed through ThrowToPlayerAction.
				ttt.MoveToTarget(playerTrans, new Vector3(0, 0, 0), 40, 1, ThrowToPlayerAction);
				if (obstacle.CanTouch > 0)
				{
					// Touchable throws show their touch effect and start accepting touches at 40
					// percent of the flight. In the guide, the effect shows from the start and the
					// guide pauses at 70 percent, where touch handling starts instead.
					ttt.CallbackAtPercent(0.4f, MakeEffect);
					if (mIsInNewUserGuide)
					{
						ExClass.FindDescendant(go.transform, "TouchEffect").gameObject.SetActive(true);
						ttt.CallbackAtPercent(0.7f, MakeEffectForNewGuide);
					}
				}
				break;
			default:
				break;
		}
	}

	private void MakeEffectForNewGuide(GameObject go)
	{
		NewComerGuideRootNode.Instance.BossPauseQTeForNewGuide();
		go.GetComponent<TouchableBossItem>().StartHandleTouch();
	}

	private void MakeEffect(GameObject go)
	{
		GameObject tmpEffect = ExClass.FindDescendant(go.transform, "TouchEffect").gameObject;
		tmpEffect.SetActive(true);
		if (!mIsInNewUserGuide)
		{
			go.GetComponent<TouchableBossItem>().StartHandleTouch();
		}
	}

	private void MakeEffectTouchEarth(GameObject go)
	{
		GameObject tmpEffect = ExClass.FindDescendant(go.transform, "SuiLieEffect").gameObject;
		tmpEffect.SetActive(true);
	}

	private void ThrowToPlayerAction(GameObject go)
	{
		StartCoroutine(ThrowToPlayerActionCoroutine(go));
	}

	/// <summary>
	/// Waiting zero seconds still resumes on a later frame, so the object is destroyed after the
	/// throw callback has returned.
	/// </summary>
	private IEnumerator ThrowToPlayerActionCoroutine(GameObject go)
	{
		yield return new WaitForSeconds(0);
		go.transform.parent = null;
		Destroy(go);
	}

	/// <summary>
	/// Static obstacles spawn only while the boss is in front: placed at the boss in its lane,
	/// dropped from above, then handed over to the current spline node so they stay on the road.
	/// </summary>
	private void SkillStatic(int obstacleId, ObstacleInSceneType obsInSceneType)
	{
		if (mBossState != BossState.Front)
		{
			Debug.Log("SkillStatic Error");
			return;
		}
		Debug.Log("SkillStatic,ID:" + obstacleId);
		Obstacle tmpObstacle = mObstacles[obstacleId];
		GameObject tmpObstacle1 = null;
		GameObject tmpObstacle2 = mObstaclePrefabs[tmpObstacle.ObstacleID];
		tmpObstacle1 = (GameObject)Instantiate(tmpObstacle2);
		tmpObstacle1.transform.parent = transform;
		tmpObstacle1.transform.rotation = mOrientation;
		tmpObstacle1.transform.position = transform.position;
		switch (obsInSceneType)
		{
			case ObstacleInSceneType.Left:
				tmpObstacle1.transform.localPosition += mRoadGap * new Vector3(-1, 0, 0);
				break;
			case ObstacleInSceneType.Middle:
				break;
			case ObstacleInSceneType.Right:
				tmpObstacle1.transform.localPosition += mRoadGap * new Vector3(1, 0, 0);
				break;
			default:
				break;
		}

		StartCoroutine(DropCoroutine(tmpObstacle1.transform, ScenePath.Instance.GetCurrentNode().spline.transform, 10, 0.1f));
		mReleasedObstacles.Add(tmpObstacle1);
	}

	/// <summary>
	/// Lowers the object by height over time at height / time per second (10 / 0.1 = 100 here),
	/// snaps to the exact end point, then reparents it while keeping its world pose.
	/// </summary>
	private IEnumerator DropCoroutine(Transform trans, Transform parent, float height, float time)
	{
		trans.localPosition = trans.localPosition + new Vector3(0, height, 0);
		Vector3 oldPos = trans.localPosition;
		float t = 0;
		float speed = height / time;
		while (t <= time)
		{
			trans.localPosition = oldPos - new Vector3(0, t * speed, 0);
			t += Time.smoothDeltaTime;
			yield return null;
		}
		trans.localPosition = oldPos - new Vector3(0, height, 0);
		trans.parent = parent;
	}

	/// <summary>
	/// A touched item that reaches the boss costs it one HP, plays the hurt effect and is removed.
	/// </summary>
	private void TouchableBossItemAttackBoss(GameObject item)
	{
		Debug.Log("TouchableBossItemAttackBoss");
		Hurt();
		mBossEffectMgr.PlayHurtEffect();
		item.transform.parent = null;
		Destroy(item);
	}

	private void TouchableBossItemTouched(GameObject item)
	{
		ZhaDanRenAnimationMgr animaTor = item.GetComponentInChildren<ZhaDanRenAnimationMgr>();
		if (animaTor != null)
		{
			animaTor.PlayDaFei();
		}
	}
	#endregion

	#region 静态障碍物
	/// <summary>
	/// Order of precedence: any bump type goes to HandleBump, beams are queued, movables spawn only
	/// while no beam sequence runs, and everything else is static. An ID missing from the obstacle
	/// table throws here.
	/// </summary>
	private void ReleaseSkill(int id, ObstacleInSceneType obsInSceneType)
	{
		Debug.Log("ReleaseSkill");
		Obstacle tmpObstacle = mObstacles[id];
		if (tmpObstacle.BumpType >= 1)
		{
			HandleBump(tmpObstacle);
			return;
		}
		if (tmpObstacle.IsBeam())
		{
			mBeamObstacleQueue.Enqueue(new BeamObstacle(tmpObstacle.Action, obsInSceneType, id));
			if (!mIsBeamCoroutine)
			{
				StartCoroutine(ReleaseBeam());
			}
		}
		else if (tmpObstacle.IsMovable())
		{
			if (!mIsBeamCoroutine)
			{
				SkillMoveable(id, obsInSceneType);
			}
		}
		else
		{
			SkillStatic(id, obsInSceneType);
		}
	}
	#endregion

	/// <summary>
	/// What ReleaseBeam needs to replay a queued beam: the release action, the lane and the
	/// obstacle row ID.
	/// </summary>
	public class BeamObstacle
	{
		public ObstacleInSceneType obsInSceneType;
		public int obstacleID;
		public int actionIndex;

		public BeamObstacle(int actionIndex, ObstacleInSceneType obsInSceneType, int obstacleID)
		{
			this.actionIndex = actionIndex;
			this.obsInSceneType = obsInSceneType;
			this.obstacleID = obstacleID;
		}
	}
	private bool misWin;
	#endregion

	#region 战斗开始与结束
	/// <summary>
	/// Runs when the opening ends. First-time guide fights against boss 2 or 4 also start the pause
	/// sequence. It binds the boss UI, fills the HP bar, zeroes the type budget and starts the
	/// fight loop.
	/// </summary>
	private void AfterOpening()
	{

		if (NewComerGuide.Instance != null)
		{
			if (!NewComerGuide.Instance.WhetherEndGuideState(NewComerGuide.GuideState.StartBossOrangutan) && mBossID == 2)
			{
				StartCoroutine(PasueMachanism());
			}
			else if (!NewComerGuide.Instance.WhetherEndGuideState(NewComerGuide.GuideState.StartBossLocomotive) && mBossID == 4)
			{
				NewComerGuide.Instance.SetNewGuideState(NewComerGuide.GuideState.StartBossLocomotive);
				StartCoroutine(PasueMachanism());
			}
		}

		mBossMoveDistance = 0;
		mUiPanel = UIMgr.Instance.GetPanel(UIMgr.UIType.Boss_UI);
		Debug.Log("UIPanel:" + mUiPanel);
		mJiaChengSprite = mUiPanel.transform.FindChild("JiaChengSprite").gameObject;
		Transform tmpHpBar = mUiPanel.transform.FindChild("HpBar");
		mHpBarSliderLabel = tmpHpBar.FindChild("Thumb").FindChild("Label").GetComponent<UILabel>();
		Debug.Log("HpBar:" + tmpHpBar);
		mHpBar = tmpHpBar.GetComponent<UISlider>();
		mJieSuanScoreLabel = ExClass.GetDescendant(mUiPanel.transform, "JieSuanScoreLabel").GetComponent<UILabel>();
		mJieSuanScoreLabel.gameObject.SetActive(false);
		mScoreLabel.text = "0";

		NormalMainSet.m_sInstance.suspendCombo();
		UIMgr.Instance.ShowUI(UIMgr.UIType.Boss_UI, UIMgr.ActionType.RightIn);

		mHpBar.value = 1;
		// HP shown as a whole percentage of the skill's HP, for example 3 of 3 gives 100%.
		mHpBarSliderLabel.text = ((int)(mBossHp / (float)mCurrentBossSkill.BossHp * 100)).ToString() + "%";
		mIsBeamCoroutine = false;

		// One slot per type row, while drops index it by ObsType - 1, so type IDs are expected to
		// run 1 to Count.
		mObsValues = new float[mObsTypes.Count];
		for (int i = 0; i < mObsValues.Length; i++)
		{
			mObsValues[i] = 0;
		}
		mBossModel = mBossModels[mBossID];
		StartCoroutine(BossCombatingCoroutine());

		//处理回调的动作
		if (mIsInNewUserGuide && mAfterBossOpenAction != null)
		{
			mAfterBossOpenAction();
		}


	}
	/// <summary>
	/// Guide intro: centres and locks the player, fills the attention panel with reward, name and a
	/// difficulty sprite chosen by HP (3, 4, or anything else), waits for combat to begin, moves
	/// the camera back, freezes the boss for a second, shows the panel for two seconds, then
	/// unfreezes and restores control.
	/// </summary>
	private IEnumerator PasueMachanism()
	{
		MainPlayerController.Instance.SetMiddle();
		mMainPlayerController.setPlayerCanControl(true);

		//阻止玩家移动
		TouchController.Instance.SetAllLock();
		mBossAttention = UIMgr.Instance.GetPanel(UIMgr.UIType.BossAttention_UI);
		UISprite mNameSprite = ExClass.GetDescendant(mBossAttention.transform, "NameSprite").GetComponent<UISprite>();
		UISprite BossDifficulty = ExClass.GetDescendant(mBossAttention.transform, "BossDifficulty").GetComponent<UISprite>();
		UISprite GeXingSprite = ExClass.GetDescendant(mBossAttention.transform, "GeXingSprite").GetComponent<UISprite>();
		UILabel FenShu = ExClass.GetDescendant(mBossAttention.transform, "FenShu").GetComponent<UILabel>();
		FenShu.text = mCurrentBossSkill.KillRewards.ToString();
		if (mBossID == 2)
		{
			GeXingSprite.spriteName = "Boss_img_07";
			mNameSprite.spriteName = "Boss_img_01";
			if (mCurrentBossSkill.BossHp == 3)
			{
				BossDifficulty.spriteName = "Boss_img_05";
			}
			else if (mCurrentBossSkill.BossHp == 4)
			{
				BossDifficulty.spriteName = "Boss_img_04";
			}
			else
			{
				BossDifficulty.spriteName = "Boss_img_03";
			}

		}
		else if (mBossID == 4)
		{
			GeXingSprite.spriteName = "Boss_img_08";
			mNameSprite.spriteName = "Boss_img_02";
			if (mCurrentBossSkill.BossHp == 3)
			{
				BossDifficulty.spriteName = "Boss_img_05";
			}
			else if (mCurrentBossSkill.BossHp == 4)
			{
				BossDifficulty.spriteName = "Boss_img_04";
			}
			else
			{
				BossDifficulty.spriteName = "Boss_img_03";
			}
		}
		else
		{
			Debug.Log("BossID");
		}
		while (!IsOnBossCombating)
		{
			Debug.Log("return!!!!");
			yield return null;
		}
		if (mBossID == 2)
		{
			CameraPosition.Instance.LerpCamToBossCourtine(CameraPosition.Instance.mMainCamera.transform.position, CameraPosition.Instance.mCamViw.transform.position + new Vector3(0, 0, -30), 2, true, true);
		}
		else
		{
			CameraPosition.Instance.LerpCamToBossCourtine(CameraPosition.Instance.mMainCamera.transform.position, CameraPosition.Instance.mCamViw.transform.position + new Vector3(0, 0, -140), 2, true, true);
		}
		yield return new WaitForSeconds(0.35f);
		mMainPlayerController.setPlayerCanControl(true);
		NormalMainSet.m_sInstance.HidePauseButtonForBossGuide();
		mIsPause = true;
		mBossAnimationMgr.Animator.speed = 0;
		float tim = 1;

		while (tim >= 0)
		{
			tim -= Time.deltaTime;

			yield return null;
		}

		UIMgr.Instance.ShowUI(UIMgr.UIType.BossAttention_UI, UIMgr.ActionType.TopRightIn);
		// mIsPause is cleared inside the body, so this loop runs exactly once.
		while (mIsPause)
		{
			yield return new WaitForSeconds(2f);
			UIMgr.Instance.HideUI(UIMgr.UIType.BossAttention_UI, UIMgr.ActionType.LeftBottomOut);
			yield return new WaitForSeconds(0.5f);
			mBossAnimationMgr.Animator.speed = 1;
			mIsPause = false;
			if (!mIsInNewUserGuide)
			{
				NormalMainSet.m_sInstance.ShowPauseButtonForBossGuide();
				TouchController.Instance.ClearDirectionLock();
			}
			mMainPlayerController.setPlayerCanControl(false);
		}
	}

	/// <summary>
	/// Boss departure: restores camera and player state and removes obstacles, waits until the
	/// player is no longer dead, then scores the fight. A win counts up the score, stops the boss
	/// and plays the bonus flipbook; a loss waits two seconds and resets. On a win, hiding the UI
	/// and Reset happen in TreasureChestIconFollowIE.
	/// </summary>
	private IEnumerator AfterLeave()
	{
		BuffProcessor.Instance.wudieffect();
		mIsPause = false;
		UIMgr.Instance.HideUI(UIMgr.UIType.BossAttention_UI);
		CameraPosition.Instance.boss_displace_value = mCameraPositionArgumentsAboutBoss;

		DestroyObstacles();
		BossLeaveCoinRoad = 3;
		MainPlayerController.Instance.PlayerPositionForBoss(false);
		CameraPosition.Instance.isReverseCamera = false;
		CameraPosition.Instance.SetCamDir(true);
		MainPlayerController.Instance.IsFangXiang = false;

		if (mHpBar != null)
		{
			mHpBar.gameObject.SetActive(false);
		}

		while (mMainPlayerController.IsMainPlayerStatusSet(MainPlayerStatus.DEAD))
		{
			yield return null;
		}

		int tmpBossScore = (int)ScoreMgr.Instance.GetBossScore();

		if (mBossHp == 0)
		{
			MapCreator.Instance._canEnterBossRoad = false;
			misWin = true;
			if (mComboKillBossCount < 3)
			{
				mComboKillBossCount++;
			}

			// The kill reward is multiplied by one plus the passive bonus, and the capped combo
			// count goes with it.
			ScoreMgr.Instance.KillBoss(mCurrentBossSkill.KillRewards * (1 + PassiveSkill.Instance.GetBossPassiveScore()), mComboKillBossCount);
			tmpBossScore = (int)ScoreMgr.Instance.GetBossScore();
			ScoreMgr.Instance.PlusBossScoreForJieSuan();
			mScoreLabel.text = tmpBossScore.ToString();
			mUiPanel.transform.FindChild("BossBattleResultTip").FindChild("ResultWin").gameObject.SetActive(true);


		}
		else
		{
			mComboKillBossCount = 0;
			mUiPanel.transform.FindChild("BossBattleResultTip").FindChild("ResultLose").gameObject.SetActive(true);
			misWin = false;
		}
		if (NewComerGuide.Instance != null)
		{
			// While the first boss guide is unfinished, the result always shows as a win and a
			// chest is placed, but misWin is forced false, so the loss path with its reset
			// follows.
			if (!NewComerGuide.Instance.WhetherEndGuideState(NewComerGuide.GuideState.StartBossOrangutan))
			{
				misWin = false;
				TouchController.Instance.ClearDirectionLock();
				NewComerGuide.Instance.SetNewGuideState(NewComerGuide.GuideState.StartBossOrangutan);
				mUiPanel.transform.FindChild("BossBattleResultTip").FindChild("ResultWin").gameObject.SetActive(true);
				mUiPanel.transform.FindChild("BossBattleResultTip").FindChild("ResultLose").gameObject.SetActive(false);
				AddTheTreasureChest();
			}
		}



		if (misWin)
		{
			mJieSuanScoreLabel.gameObject.SetActive(true);
			float tim = 0;
			while (tim <= 4)
			{
				// The label counts up linearly over four seconds; with a score of 500 it shows 125
				// at one second.
				mJieSuanScoreLabel.text = ((int)(tim / 4 * tmpBossScore)).ToString();
				tim += Time.smoothDeltaTime;
				if (tim >= 2)
				{
					mUiPanel.transform.FindChild("BossBattleResultTip").FindChild("ResultWin").gameObject.SetActive(false);
					mUiPanel.transform.FindChild("BossBattleResultTip").FindChild("ResultLose").gameObject.SetActive(false);
				}
				yield return null;
			}
			mJieSuanScoreLabel.text = tmpBossScore.ToString();
			GameDataStatistics.Intance.WinBossCountData();
			ScenePath.Instance.mBossHasCoinPrize = true;
			ScenePath.Instance.StopBoss(mBossHp == 0);

			AddTheTreasureChest();
			tim = 3;
			float fps = tim;
			int curr = 1;
			mJiaChengSprite.SetActive(true);
			while (tim >= 0)
			{
				tim -= Time.deltaTime;
				if (fps - tim >= 0.1f)
				{
					if (curr < 10)
					{
						// Frames 1 to 9 get three zeros and 10 to 29 get two, giving four-digit
						// suffixes such as 0007 and 0012; a new frame is taken every 0.1 seconds
						// and the sequence wraps after 29.
						mJiaChengSprite.GetComponent<UISprite>().spriteName = "fenshujiacheng000" + curr;
					}
					else
					{
						mJiaChengSprite.GetComponent<UISprite>().spriteName = "fenshujiacheng00" + curr;
					}
					// On frame 8 the count-up label is hidden and the boss score is added, so this
					// happens once per pass through the sequence.
					if (curr == 8)
					{
						mJieSuanScoreLabel.gameObject.SetActive(false);
						ScoreMgr.Instance.PlusBossScore();
						mIsUIShow = false;
					}
					curr++;
					if (curr > 29)
					{
						curr = 1;
					}
					fps = tim;
				}
				yield return null;
			}

			mJiaChengSprite.GetComponent<UISprite>().spriteName = "fenshujiacheng00" + 29;
			mJiaChengSprite.SetActive(false);
		}
		else
		{
			float timfo = 2;
			while (timfo >= 0)
			{
				timfo -= Time.deltaTime;
				yield return null;
			}
			ScenePath.Instance.StopBoss(mBossHp == 0);
			mUiPanel.transform.FindChild("BossBattleResultTip").gameObject.SetActive(false);
			mUiPanel.transform.FindChild("JiaChengSprite").gameObject.SetActive(false);
		}

		SoundManager.instance.changeBGM("Audio/Music_Scene_PVE");
		if (!misWin)
		{
			UIMgr.Instance.HideUI(UIMgr.UIType.Boss_UI, UIMgr.ActionType.RightOut);
			Reset();
		}


		if (Pet.hasPet && SkillUI.Instance != null)
		{
			SkillUI.Instance.SetPetSkillUIItemVisibility(true);
		}

	}

	/// <summary>
	/// Places the chest prefab under the grandparent of the end node's spline, at local (0.25,
	/// -1.5, 35) with scale 2.
	/// </summary>
	private void AddTheTreasureChest()
	{
		Spline mSpline = ScenePath.Instance.mEndObj.spline;
		GameObject mTheCloseBox = Instantiate(Resources.Load("Boss/Items/Duizhan_daojuhezi", typeof(GameObject))) as GameObject;
		mTheCloseBox.transform.parent = mSpline.transform.parent.parent;
		mTheCloseBox.transform.localPosition = new Vector3(0.25f, -1.5f, 35);
		mTheCloseBox.transform.localScale = new Vector3(2, 2, 2);
		mTheCloseBox.transform.localRotation = Quaternion.Euler(Vector3.zero);
	}
	public override void TreasureChestIconFollow()
	{
		StartCoroutine(TreasureChestIconFollowIE());
	}

	/// <summary>
	/// Draws one reward by weight, then lets its icon drift toward a point three units above the
	/// player for two seconds, fading during the last second, before hiding the boss UI and
	/// resetting.
	/// </summary>
	private IEnumerator TreasureChestIconFollowIE()
	{
		UIMgr.Instance.ShowUI(UIMgr.UIType.BossTreasureChest);
		GameObject BossIcon = UIMgr.Instance.GetPanel(UIMgr.UIType.BossTreasureChest);
		UILabel lab = BossIcon.transform.GetChild(0).GetComponent<UILabel>();
		float[] probabilityofchest = new float[5] { 0.15f, 0.1f, 0.3f, 0.3f, 0.15f };
		float ra = 0;
		for (int i = 0; i < probabilityofchest.Length; i++)
		{
			ra += probabilityofchest[i];
		}
		// The weights add up to 1.0, giving cumulative limits of 0.15, 0.25, 0.55, 0.85 and 1.0; a
		// draw of 0.4 falls into the third entry. Random.Range includes its upper bound, so the
		// last test uses <=.
		float ran = UnityEngine.Random.Range(0, ra);
		if (ran < probabilityofchest[0])
		{
			BossIcon.GetComponent<UISprite>().spriteName = "Jiangl_icon_05";
			lab.text = "X 1";
			mTrumpetNum++;
		}
		else if (ran < probabilityofchest[0] + probabilityofchest[1])
		{
			BossIcon.GetComponent<UISprite>().spriteName = "Jiangl_icon_02";
			lab.text = "X 1";
			mResurrectionPotionNum++;
		}
		else if (ran < probabilityofchest[0] + probabilityofchest[1] + probabilityofchest[2])
		{
			BossIcon.GetComponent<UISprite>().spriteName = "Jiangl_icon_10";
			lab.text = "X 1";
			mDiamondsNum++;
		}
		else if (ran < probabilityofchest[0] + probabilityofchest[1] + probabilityofchest[2] + probabilityofchest[3])//gold
		{
			BossIcon.GetComponent<UISprite>().spriteName = "Jiangl_icon_04";
			lab.text = "X 100";
			mCoinNum += 100;
		}
		else if (ran <= probabilityofchest[0] + probabilityofchest[1] + probabilityofchest[2] + probabilityofchest[3] + probabilityofchest[4])
		{
			BossIcon.GetComponent<UISprite>().spriteName = "Jiangl_icon_11";
			lab.text = "X 1";
			mRaffleTicketsNum++;
		}
		float tt = 2.0f;
		BossIcon.SetActive(true);
		while (true)
		{
			tt -= Time.deltaTime;
			if (tt <= 0)
			{
				BossIcon.SetActive(false);
				UIMgr.Instance.HideUI(UIMgr.UIType.Boss_UI, UIMgr.ActionType.RightOut);
				Reset();
				yield break;
			}
			if (tt <= 1)
			{
				BossIcon.GetComponent<UISprite>().alpha = tt;
			}
			Transform MineTran = MainPlayerController.Instance.PlayerObject.transform;
			Vector3 DesPos = MineTran.TransformPoint(new Vector3(0, 3, 0));
			Vector3 temp = Camera.main.WorldToScreenPoint(DesPos);
			// World to screen with the game camera, then screen to world with the UI camera, so
			// the icon tracks the player on the UI layer.
			temp = UICamera.currentCamera.ScreenToWorldPoint(temp);
			temp.z = 0;
			BossIcon.transform.position = Vector3.Lerp(BossIcon.transform.position, temp, Time.deltaTime);
			yield return null;
		}
	}
	#endregion

	#region Boss战斗流程
	public override void resetBossDiff()
	{
		mCurrentBossSkillDifficulty = 1;
		mBossHp = 3;
		mComboKillBossCount = 0;
	}

	/// <summary>
	/// Raises difficulty by one, capped at the highest difficulty in the skill table, so the next
	/// fight uses a harder row, and starts the leave animation.
	/// </summary>
	private void Dead()
	{
		mCurrentBossSkillDifficulty++;
		if (mCurrentBossSkillDifficulty > mSkillDifficultyMax)
		{
			mCurrentBossSkillDifficulty = mSkillDifficultyMax;
		}
		Debug.Log("Boss难度:" + mCurrentBossSkillDifficulty);
		mBossAnimationMgr.PlayLeave();
	}

	private IEnumerator DeadCoroutine()
	{
		yield return null;

	}
	#endregion

	#region Utility
	/// <summary>
	/// True when a uniform draw in [0, 1] is at most the probability, so 1 or more always triggers.
	/// </summary>
	private bool IsTrigger(float probability)
	{
		if (UnityEngine.Random.Range(0.0f, 1.0f) > probability)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// First throws when no skill row matches this boss and difficulty, so every boss needs a row
	/// for each difficulty it can reach.
	/// </summary>
	private BossSkill GetCurrentBossSkill()
	{
		return mBossSkills.Values.Where(bossSkill => bossSkill.BossID == mBossID).Where(bossSkill => bossSkill.Difficulty == mCurrentBossSkillDifficulty).First();
	}

	/// <summary>
	/// Walks the cumulative probabilities; with 0.5, 0.3 and 0.2, a draw of 0.6 picks the second
	/// set. If the probabilities add up to less than the draw, the last set is used, and an empty
	/// list throws.
	/// </summary>
	private BackObstacleSet GetRandomBackObstacle()
	{
		List<int> tmpBackObstacleIds = mCurrentBossSkill.BackObstacle;
		float rnd = UnityEngine.Random.Range(0.0f, 1.0f);
		float accumulation = 0.0f;
		foreach (int backObstacleId in tmpBackObstacleIds)
		{
			accumulation += mBackObstacleSets[backObstacleId].Probability;
			if (rnd < accumulation)
			{
				return mBackObstacleSets[backObstacleId];
			}
		}
		return mBackObstacleSets[tmpBackObstacleIds.Last()];
	}

	/// <summary>
	/// Same cumulative pick as for back sets, but it returns the chosen row's ObstacleSetID rather
	/// than the row itself.
	/// </summary>
	private int GetRandomObstacleID(List<int> obstacleProbabilityIDs)
	{
		float rnd = UnityEngine.Random.Range(0.0f, 1.0f);
		float accumulation = 0.0f;
		foreach (int obstacleProbabilityID in obstacleProbabilityIDs)
		{
			accumulation += mObstacleProbabilitys[obstacleProbabilityID].Probability;
			if (rnd < accumulation)
			{
				return mObstacleProbabilitys[obstacleProbabilityID].ObstacleSetID;
			}
		}
		return mObstacleProbabilitys[obstacleProbabilityIDs.Last()].ObstacleSetID;
	}

	/// <summary>
	/// An obstacle conflicts when its conflict row lists the ID of any obstacle in the given lane
	/// list; an obstacle without a row never conflicts.
	/// </summary>
	private bool IsObstacleConflicting(int obstacleID, List<ObstacleInScene> obss)
	{
		if (mConflictings.ContainsKey(obstacleID))
		{
			Conflicting conflicting = mConflictings[obstacleID];
			foreach (var obs in obss)
			{
				if (conflicting.ConflictingObstacles.Contains(obs.obstacle.ID))
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Any lane value other than the three named ones counts as conflicting, so nothing drops for
	/// it.
	/// </summary>
	private bool IsObstacleConflicting(ObstacleInSceneType type, int obstacleID)
	{
		switch (type)
		{
			case ObstacleInSceneType.Left:
				return IsObstacleConflicting(obstacleID, mLeftObstaclesInScene);
			case ObstacleInSceneType.Middle:
				return IsObstacleConflicting(obstacleID, mMiddleObstaclesInScene);
			case ObstacleInSceneType.Right:
				return IsObstacleConflicting(obstacleID, mRightObstaclesInScene);
			default:
				return true;
		}
	}

	#endregion

	/// <summary>
	/// Speed, AI challenge and item modes never get a boss. Otherwise this waits out a special
	/// road, adds three seconds if one was seen, and then places the trigger.
	/// </summary>
	IEnumerator ConditionOkIE()
	{
		if (MainPlayerController.Instance.m_GameType == GAMETYPE.SPEED_MODE)
		{
			yield break;
		}
		else if (MainPlayerController.Instance.m_GameType == GAMETYPE.AICHALLENGE)
		{
			yield break;
		}
		else if (MainPlayerController.Instance.m_GameType == GAMETYPE.ITEM_MODE)
		{
			yield break;
		}
		while (ScenePath.Instance.mSpecialRoad)
		{
			isSpecialRoad = true;
			yield return null;
		}
		if (isSpecialRoad)
		{
			isSpecialRoad = false;
			yield return new WaitForSeconds(3f);
		}


		AddBossTriggerModel();

		yield return null;
	}


	/// <summary>
	/// mBossID must be chosen before ConditionOKThenInitBossData, which selects the skill row and
	/// model from it.
	/// </summary>
	public override void ConditionOkAndStartBoss()
	{
		mBossID = GetRandomBossID();
		Debug.Log("BossCombatConditionOk");
		mIsBossConditionOK = true;
		MapCreator.Instance._canEnterBossRoad = true;
		ScenePath.Instance.StartBoss(true);
		ConditionOKThenInitBossData();
	}

	private bool isSpecialRoad;

	/// <summary>
	/// Replaces the last child named as a cloned coin under the end node's grandparent with the
	/// trigger, raised 1.5. It then casts a six-unit ray toward the road centre (random direction
	/// from the middle) and destroys the first object hit. With no coin, it retries through
	/// ConditionOkIE, which waits three seconds first.
	/// </summary>
	void AddBossTriggerModel()
	{
		Spline mSpline = ScenePath.Instance.mEndObj.spline;
		GameObject mTheCloseBox = Instantiate(Resources.Load("Boss/Items/BossTrigger", typeof(GameObject))) as GameObject;
		mTheCloseBox.transform.parent = mSpline.transform.parent.parent;
		bool isHaveCoin = false;
		for (int i = mSpline.transform.parent.parent.childCount - 1; i >= 0; i--)
		{
			if (mSpline.transform.parent.parent.GetChild(i).gameObject.name == "ItemCoin(Clone)(Clone)")
			{
				mTheCloseBox.transform.localPosition = mSpline.transform.parent.parent.GetChild(i).localPosition + new Vector3(0f, 1.5f, 0);
				Destroy(mSpline.transform.parent.parent.GetChild(i).gameObject);
				isHaveCoin = true;
				mBossTrigger = mTheCloseBox;
				break;
			}
		}
		if (isHaveCoin)
		{
			RaycastHit tmp;
			if (mTheCloseBox.transform.localPosition.x > 0)
			{
				if (Physics.Raycast(mTheCloseBox.transform.position, -Vector3.right, out tmp, 6))
				{
					Destroy(tmp.transform.gameObject);
				}
			}
			else if (mTheCloseBox.transform.localPosition.x == 0)
			{
				int mTheNum = UnityEngine.Random.Range(0, 2);
				if (mTheNum == 0)
				{
					if (Physics.Raycast(mTheCloseBox.transform.position, -Vector3.right, out tmp, 6))
					{
						Destroy(tmp.transform.gameObject);
					}
				}
				else
				{
					if (Physics.Raycast(mTheCloseBox.transform.position, Vector3.right, out tmp, 6))
					{
						Destroy(tmp.transform.gameObject);
					}
				}
			}
			else
			{
				if (Physics.Raycast(mTheCloseBox.transform.position, Vector3.right, out tmp, 6))
				{
					Destroy(tmp.transform.gameObject);
				}
			}
		}
		else
		{
			isSpecialRoad = true;
			StopCoroutine("ConditionOkIE");
			StartCoroutine("ConditionOkIE");
		}
	}

	#region 检测和获得Boss ID
	/// <summary>
	/// The choice is deterministic: an unfinished boss guide outside single mode forces boss 2 and
	/// turns on guide mode; otherwise scene 0 gets boss 4 and every other scene gets boss 2.
	/// </summary>
	private int GetRandomBossID()
	{
		if (!GameMessageMgr.Instance.mIsSingleModel)
		{
			if (NewComerGuide.Instance != null)
			{
				if (!NewComerGuide.Instance.WhetherEndGuideState(NewComerGuide.GuideState.StartBossOrangutan))
				{
					Debug.Log("新引Boss");
					mIsInNewUserGuide = true;
					return (int)UIShowBossId.BOSS2;
				}
			}
			else
			{
				Debug.Log("未打开新引");
			}
		}

		if (MapCreator.Instance.scene_id == 0)
		{
			return (int)UIShowBossId.BOSS4;
		}
		else
		{
			return (int)UIShowBossId.BOSS2;
		}

	}
	#endregion

	#region 开始Boss战斗
	public override void OnEnterBossScene()
	{
		//统计数据 进入
		GameDataStatistics.Intance.EnterBossSceneData();
		MainPlayerController.Instance.ForceFallingDown();
		Debug.Log("EnterBossScene");
		if (Pet.hasPet && SkillUI.Instance != null)
		{
			SkillUI.Instance.SetPetSkillUIItemVisibility(false);
		}

		// Orientation at 5 units along the current spline, used later for the world rotation of
		// spawned obstacles.
		mOrientation = ScenePath.Instance.GetCurrentNode().spline.GetOrientationByDistance(5);

		// Started by name; the coroutine later calls StopAllCoroutines, which stops every
		// coroutine on this component, then begins the opening.
		StartCoroutine("EnterBossSceneCoroutine");



	}

	/// <summary>
	/// Waits until the player stops flying, hides combo UI, plays a six-second guide intro when
	/// needed, positions player and camera, shows the warning for 2.3 seconds, then marks the fight
	/// active and starts the opening with AfterOpening as its callback.
	/// </summary>
	IEnumerator EnterBossSceneCoroutine()
	{
		while (mMainPlayerController.IsMainPlayerStatusSet(MainPlayerStatus.FLY))
		{
			yield return null;
		}

		if (NormalMainSet.m_sInstance != null)
		{
			NormalMainSet.m_sInstance.suspendCombo();
			NormalMainSet.m_sInstance.HideComboUI();
		}

		if (!GameMessageMgr.Instance.mIsSingleModel && NewComerGuide.Instance != null && NewComerGuideRootNode.Instance != null && !NewComerGuide.Instance.WhetherEndGuideState(NewComerGuide.GuideState.StartBossOrangutan))
		{
			UIMgr.Instance.ShowUI(UIMgr.UIType.NewComer);
			NewComerUI.Instance.HideComerAllUI();
			NewComerGuideRootNode.Instance.StartBoss();
			yield return new WaitForSeconds(6);
		}
		MainPlayerController.Instance.PlayerPositionForBoss(true);
		CameraPosition.Instance.boss_displace_value = 11;
		CameraPosition.Instance.KeepTheDistanceForAxisOfCamera(-1);

		mBosscombatTipsEffect = (GameObject)Instantiate(Resources.Load("Prefabs/Effect/Boss/Effect_jinggaobiaoshi")) as GameObject;
		mBosscombatTipsEffect.transform.parent = Camera.main.transform;
		mBosscombatTipsEffect.transform.localPosition = new Vector3(0f, 2f, 8f);
		mBosscombatTipsEffect.transform.localRotation = Quaternion.Euler(Vector3.zero);
		mBosscombatTipsEffect.transform.localScale = new Vector3(1f, 1f, 1f);
		mBosscombatTipsEffect.SetActive(true);
		SoundManager.instance.PlayingSound("Sound_Boss_Warning");
		yield return new WaitForSeconds(2.3f);
		Destroy(mBosscombatTipsEffect);
		if (mBossID == 4)
		{
			mScoreLabel = ExClass.GetDescendant(UIMgr.Instance.GetPanel(UIMgr.UIType.Boss_UI).transform, "ScoreLabel").GetComponent<UILabel>();
			mIsUIShow = true;
		}

		IsOnBossCombating = true;
		mBossOpeningLeave.IsSmallMonkeyQTE = true;
		ScoreMgr.Instance.ResetBossScore();
		SoundManager.instance.changeBGM("Audio/Music_Boss");
		StopAllCoroutines();
		mBossOpeningLeave.Opening(AfterOpening);
	}





	#endregion

	#region 受伤
	/// <summary>
	/// Ignored outside combat or at zero HP. Each hit lowers HP by one and updates the bar, so 3 to
	/// 2 gives 0.667 and 66%. At zero the boss dies; otherwise it shows the giddy effect for 0.75
	/// seconds and may queue a side change with the skill's change-side probability less the
	/// reduction.
	/// </summary>
	public override void Hurt()
	{
		if (!mIsCombating || mBossHp == 0)
		{
			return;
		}
		mBossHp--;
		mHpBar.value = (float)mBossHp / mCurrentBossSkill.BossHp;
		mHpBarSliderLabel.text = ((int)((float)mBossHp / mCurrentBossSkill.BossHp * 100)).ToString() + "%";
		if (mBossHp == 0)
		{
			GameDataStatistics.Intance.BossTotalTimeData();
			Dead();
		}
		else
		{
			for (int i = 0; i < mBossOpeningLeave.BossCommonEffect.Count; i++)
			{
				if (mBossOpeningLeave.BossCommonEffect[i].name == "GiddyCommonEffect")
				{
					mBossOpeningLeave.BossCommonEffect[i].SetActive(true);
				}
			}
			mBossAnimationMgr.PlayHurt();
			StartCoroutine(DelayDestroyCommonEffect());
			if (mBossState == BossState.Back && ProbabilityUtil.isOK(mCurrentBossSkill.B_ChangeSideProbability - mDescreaseChangeSideProbabilityPercentage))
			{
				mIsWillToChangeSide = true;
			}
			else if (mBossState == BossState.Front && ProbabilityUtil.isOK(mCurrentBossSkill.B_ChangeSideProbability - mDescreaseChangeSideProbabilityPercentage))
			{
				mIsWillToChangeSide = true;
			}
			// Boss 1 then travels a set distance before changing side; the other bosses only set
			// the pending flag here.
			if (mIsWillToChangeSide && mBossID == (int)UIShowBossId.BOSS1)
			{
				StartCoroutine(PreChangeSideCoroutine());
			}
		}
	}

	/// <summary>
	/// Picks a side at random and sends the boss three lane gaps that way, to twice the back
	/// distance. After 3.5 times mBumpTime the player dies unless standing in the outer lane on the
	/// other side.
	/// </summary>
	private IEnumerator DieWithChooseRoad()
	{
		int tm = UnityEngine.Random.Range(0, 2);
		bool isleft = false;
		switch (tm)
		{
			case 0:
				isleft = false;
				Debug.Log("is_NOT_left");
				mBossMoveTo.MoveToWithSpeed(new Vector3(mRoadGap * 3, 0, mBackDistance * 2), mMainPlayerController.Speed);
				break;
			case 1:
				isleft = true;
				Debug.Log("isleft");
				mBossMoveTo.MoveToWithSpeed(new Vector3(-mRoadGap * 3, 0, mBackDistance * 2), mMainPlayerController.Speed);
				break;
			default:
				break;

		}
		float tim = mBumpTime * 3.5f;
		while (true)
		{
			tim -= Time.deltaTime;
			if (tim <= 0)
			{
				Debug.Log("开始死亡");
				break;
			}
			yield return null;
		}


		if (isleft)
		{
			Debug.Log(mMainPlayerController.RoadPos + "++++++++++");
			if (mMainPlayerController.RoadPos != RoadPosition.Right)
			{
				mMainPlayerController.StartDie();
			}
			yield return null;
		}
		else
		{
			Debug.Log(mMainPlayerController.RoadPos + "++++++++++");
			if (mMainPlayerController.RoadPos != RoadPosition.Left)
			{
				mMainPlayerController.StartDie();
			}
			yield return null;
		}

	}

	/// <summary>
	/// Turns off the giddy effect 0.75 seconds after a hit.
	/// </summary>
	IEnumerator DelayDestroyCommonEffect()
	{
		float tim = 0.75f;

		while (true)
		{
			tim -= Time.deltaTime;
			if (tim <= 0)
			{
				for (int i = 0; i < mBossOpeningLeave.BossCommonEffect.Count; i++)
				{
					if (mBossOpeningLeave.BossCommonEffect[i].name == "GiddyCommonEffect")
					{
						mBossOpeningLeave.BossCommonEffect[i].SetActive(false);
					}
				}
				break;
			}
			yield return null;
		}
	}


	/// <summary>
	/// Adds up the player's travel until it reaches mFrontDistance + 30 (120 with the defaults,
	/// about 6 seconds at speed 20), then changes side if the boss is still alive.
	/// </summary>
	private IEnumerator PreChangeSideCoroutine()
	{
		float dist = 0;
		while (dist < mFrontDistance + 30)
		{
			dist += mMainPlayerController.Speed * Time.smoothDeltaTime;
			yield return null;
		}
		if (mBossHp > 0)
		{
			ChangeSide();
		}
	}

	private void SetBool(bool boolparameter, bool setbool)
	{
		if (setbool)
		{
			if (!boolparameter)
			{
				boolparameter = true;
			}
		}
		else
		{
			if (boolparameter)
			{
				boolparameter = false;
			}
		}

	}

	public override void ResetProfs()
	{
		mTrumpetNum = 0;
		mResurrectionPotionNum = 0;
		mDiamondsNum = 0;
		mCoinNum = 0;
		mRaffleTicketsNum = 0;
	}
	#endregion

	/// <summary>
	/// Stores the callback that AfterOpening invokes, and switches to guide mode.
	/// </summary>
	public override void StartBossForNewUserGuide(Action action)
	{
		mAfterBossOpenAction = action;
		mIsInNewUserGuide = true;
	}

	/// <summary>
	/// These guide helpers go through ReleaseSkill with fixed obstacle IDs, so each ID must exist
	/// in the obstacle table and follows the same bump, beam, movable and static order.
	/// </summary>
	public override void ReleaseBumpSkill()
	{
		ReleaseSkill(105, ObstacleInSceneType.Middle);
	}

	public override void ReleaseQTESlice()
	{
		ReleaseSkill(101, ObstacleInSceneType.Middle);
	}

	public override void ReleaseQTETouch()
	{
		ReleaseSkill(103, ObstacleInSceneType.Right);
	}

	public override void ReleaseJinGuBang()
	{
		ReleaseSkill(102, ObstacleInSceneType.Middle);
	}

	/// <summary>
	/// Ends a guide fight early, using the same departure path as a normal fight.
	/// </summary>
	public override void StopBossForNewUserGuide()
	{
		mBossOpeningLeave.Leave(AfterLeave);
	}

	private int index = 0;
}
