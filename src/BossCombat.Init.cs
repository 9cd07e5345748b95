/*
 * The setup half of BossCombat. Init runs from Start, once BossLoader has put the boss under
 * BossRoot: BossRoot becomes the parent of the obstacles, effects and lane targets, the mover and
 * the effect manager are added, then the Init* steps run. Checking decides when a boss comes
 * ([CheckCondition] of BossConfig.ini): after distanceA2 metres or coinCountA3 coins since the last
 * roll it rolls probabilityB2 (distance), B3 (coins) or B4 (both); a hit puts the BossTrigger on
 * the road, a miss waits coolingTimeC seconds. Reset ends a fight and waits coolingTimeD seconds.
 */
using UnityEngine;

public partial class BossCombat
{
	private float mCheckingCoolingTime;   // 检测冷却
	private bool mIsBossTriggerAdded;     // BossTrigger已放到路上
	private GameObject mBossTrigger;      // 路上的BossTrigger

	private void Init()
	{
		mParentTransform = transform.parent;
		mMainPlayerController = MainPlayerController.Instance;
		mBossMoveTo = gameObject.AddOrGetComponent<MoveToAction>();
		mBossEffectMgr = gameObject.AddOrGetComponent<BossEffectMgr>();

		InitSomethingAboutObstacles();
		InitBossConfig();
		InitBossSkills();
		InitBossModel();
		InitOthers();

		// 抛向玩家三条道的目标
		mPlayerLeftTransform = CreateLaneTarget("PlayerLeft", -mRoadGap);
		mPlayerMiddleTransform = CreateLaneTarget("PlayerMiddle", 0);
		mPlayerRightTransform = CreateLaneTarget("PlayerRight", mRoadGap);

		// 激光炮预警
		mJiaoGuangPaoJingGao = Instantiate(BossHelper.CreateEffectForBoss("Effect_jinggaobiaoshi"));
		mJiaoGuangPaoJingGao.transform.parent = mParentTransform;
		mJiaoGuangPaoJingGao.transform.localRotation = Quaternion.identity;
		mJiaoGuangPaoJingGao.SetActive(false);
	}

	private Transform CreateLaneTarget(string name, float x)
	{
		Transform target = ExClass.AddChild(mParentTransform.gameObject, name).transform;
		target.localPosition = new Vector3(x, 0, 0);
		return target;
	}

	private void Checking()
	{
		if (mBossCombatChecking == null || !ScenePath.Instance.IsPlaying)
		{
			return;
		}
		float distance = ScenePath.Instance.TotalPlayerRunDistance;
		int coin = ScoreMgr.Instance.GetSingleCoin();
		if (distance < mCheckingDistance || coin < mCheckingScoreCount)
		{
			// 新的一局
			mCheckingDistance = distance;
			mCheckingScoreCount = coin;
		}
		if (mIsBossTriggerAdded && !mIsBossConditionOK && (object)mBossTrigger != null && mBossTrigger == null)
		{
			// 玩家没撞上, BossTrigger随路段销毁了: 重新检测
			mIsBossTriggerAdded = false;
		}
		if (mIsBossConditionOK || mIsBossTriggerAdded || IsOnBossCombating)
		{
			return;
		}
		if (mCheckingCoolingTime > 0)
		{
			mCheckingCoolingTime -= Time.deltaTime;
			return;
		}

		bool distanceOK = distance - mCheckingDistance >= mBossCombatChecking.distanceA2;
		bool coinOK = coin - mCheckingScoreCount >= mBossCombatChecking.coinCountA3;
		if (!distanceOK && !coinOK)
		{
			return;
		}
		mCheckingDistance = distance;
		mCheckingScoreCount = coin;

		float probability = mBossCombatChecking.probabilityB4;
		if (!coinOK)
		{
			probability = mBossCombatChecking.probabilityB2;
		}
		else if (!distanceOK)
		{
			probability = mBossCombatChecking.probabilityB3;
		}
		if (IsTrigger(probability))
		{
			mIsBossTriggerAdded = true;
			mBossTrigger = null;
			StartCoroutine("ConditionOkIE");
		}
		else
		{
			mCheckingCoolingTime = mBossCombatChecking.coolingTimeC;
		}
	}

	public override void Reset()
	{
		StopAllCoroutines();
		mIsBossConditionOK = false;
		mIsBossTriggerAdded = false;
		mIsCombating = false;
		mIsWillToChangeSide = false;
		mIsFuHuoDaoJiShi = false;
		mIsBeamCoroutine = false;
		mIsInNewUserGuide = false;
		mIsUIShow = false;
		mIsPause = false;
		IsOnBossCombating = false;

		DestroyObstacles();
		if (mRoadTipEffects != null)
		{
			foreach (GameObject tip in mRoadTipEffects)
			{
				tip.SetActive(false);
			}
		}
		if (mJiaoGuangPaoJingGao != null)
		{
			mJiaoGuangPaoJingGao.SetActive(false);
		}
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;

		if (mBossCombatChecking != null)
		{
			mCheckingCoolingTime = mBossCombatChecking.coolingTimeD;
		}
		mCheckingDistance = ScenePath.Instance.TotalPlayerRunDistance;
		mCheckingScoreCount = ScoreMgr.Instance.GetSingleCoin();
	}
}
