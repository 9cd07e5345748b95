/*
 * Scripts a boss's opening entrance and its exit. Start preloads a hidden dizziness effect and a
 * hidden charge-impact effect. Init must run before OpeningCoroutine so that the MoveToAction
 * exists. OpeningCoroutine waits, flips the camera, scares the player, places the boss behind the
 * path end and rushes it to its local origin; when the rush completes, the caller's after-opening
 * action runs. LeaveCoroutine plays the leave animation for about two seconds, then hides the
 * boss, puts it back under this object and starts the caller's after-leave coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossOpeningLeaveImp4 : BossOpeningLeaveBase
{

	private MoveToAction mBossMoveTo;
	/// <summary>
	/// Stored here because BossRushComplete invokes it later, not the coroutine itself.
	/// </summary>
	private Action mAfterOpeningAction;
	private Func<IEnumerator> mAfterLeaveAction;
	private AnimationMgr mPlayerHavior;
	// 冲锋碰撞特效
	private GameObject mBumpEffect;
	void Start ()
	{
		GameObject go = Instantiate (Resources.Load ("Prefabs/Effect/Boss/Effect_boss_yunxuan")) as GameObject;
		go.transform.parent = this.mBossModelBehaviour.transform;
		go.transform.localPosition = new UnityEngine.Vector3 (0, 8f, 0);
		go.name = "GiddyCommonEffect";
		go.SetActive (false);
		BossCommonEffect.Add (go);
		mBumpEffect = Instantiate (Resources.Load ("Prefabs/Effect/Boss/Effect_BOSSchongfeng")) as GameObject;
		mBumpEffect.SetActive (false);
	}

	public override void Init (Transform bossRootTransform, BossCombatBase bossCombat, BossModelBehaviour bossModelBehaviour, float frontDistance, float backDistance)
	{
		base.Init (bossRootTransform, bossCombat, bossModelBehaviour, frontDistance, backDistance);
		this.mBossMoveTo = bossModelBehaviour.gameObject.AddOrGetComponent<MoveToAction> ();
	}

	public override IEnumerator OpeningCoroutine (Action afterOpeningAction)
	{
		this.mAfterOpeningAction = afterOpeningAction;
		yield return new WaitForSeconds (3.0f);

		this.IsBossComing = true;
		this.mBossCombat.SetBossState (BossState.Back);
		this.mBossCombat.transform.localPosition = new Vector3 (0, 0, mBackDistance);
		(CameraPosition.Instance).SetCamDir (false);
		(CameraPosition.Instance).isReverseCamera = true;
		MainPlayerController.Instance.IsFangXiang = true;

		yield return new WaitForSeconds (3f);

		Debug.Log ("MotoMan Opening");
		mPlayerHavior = MainPlayerController.Instance.PlayerObject.GetComponent<AnimationMgr> ();
		mPlayerHavior.Scare ();

		//调整Boss的冲撞起点
		Transform pa = mBossModelBehaviour.transform.parent;
		Spline sp = ScenePath.Instance.mEndObj.spline;
		// Index of the second-to-last child of the spline's grandparent, so that grandparent needs
		// at least two children for the index to be valid.
		int pp = sp.transform.parent.parent.childCount - 2;
		mBossModelBehaviour.transform.parent = sp.transform.parent.parent as Transform;
		// Places the boss 200 units back along z from that child, in the grandparent's space,
		// facing that space's forward.
		mBossModelBehaviour.transform.localPosition = sp.transform.parent.parent.GetChild (pp).localPosition + new Vector3 (0, 0, -200);
		mBossModelBehaviour.transform.localRotation = Quaternion.Euler (0, 0, 0);
		// Assigning transform.parent keeps the world position, so the spot chosen in the spline's
		// space carries over into the original parent's local coordinates.
		mBossModelBehaviour.transform.parent = pa;
		// Subtracting the local y sets the height to zero in the original parent's space, the same
		// level as the rush target at the origin.
		mBossModelBehaviour.transform.localPosition += new Vector3 (0, -mBossModelBehaviour.transform.localPosition.y, 0);
		mBossModelBehaviour.SetActive (true);

		SoundManager.instance.PlayingSound ("BOSS1Enter");
		// Lerps from the placed point to the local origin in one second. BossRushComplete fires at
		// the end, after this coroutine has already finished.
		mBossMoveTo.MoveToWithTime (new Vector3 (0, 0, 0), 1f, BossRushComplete);
		mBumpEffect.transform.parent = this.mBossModelBehaviour.transform;
		mBumpEffect.transform.localScale = new UnityEngine.Vector3 (1, 1, 1);
		mBumpEffect.transform.localRotation = Quaternion.Euler (0, 0, 0);
		mBumpEffect.transform.localPosition = new UnityEngine.Vector3 (0, 0f, 0);
		mBumpEffect.SetActive (false);


		//加上摩托特效
		GameObject mMotuoEffect1 = Instantiate (Resources.Load ("Prefabs/Effect/Boss/Effect_motuoyan")) as GameObject;
		mMotuoEffect1.name = "Effect_motuoyan1";
		mMotuoEffect1.transform.parent = this.mBossModelBehaviour.transform.FindChild ("Boss04_Motuo");
		mMotuoEffect1.transform.localPosition = new UnityEngine.Vector3 (-0.2f, 2.3f, 0.4f);
		mMotuoEffect1.transform.localRotation = Quaternion.Euler (-90, 180, 0);
		mMotuoEffect1.SetActive (true);

		GameObject mMotuoEffect2 = Instantiate (Resources.Load ("Prefabs/Effect/Boss/Effect_motuoyan")) as GameObject;
		mMotuoEffect2.name = "Effect_motuoyan2";
		mMotuoEffect2.transform.parent = this.mBossModelBehaviour.transform.FindChild ("Boss04_Motuo");
		mMotuoEffect2.transform.localPosition = new UnityEngine.Vector3 (-0.2f, -3.3f, 0.5f);
		mMotuoEffect2.transform.localRotation = Quaternion.Euler (-80, 5, -180);
		mMotuoEffect2.SetActive (true);

		//特效加入到MotuoYanEffect中
		MotuoYanEffect.Add (mMotuoEffect1);
		MotuoYanEffect.Add (mMotuoEffect2);
		//执行后清空马车的行为-- 防止景物影响镜头
		for (int i = BossCommonEffect.Count - 1; i >= 0; i--) {
			if (BossCommonEffect [i].name == "BossBus") {
				GameObject waitDestroyEffect = BossCommonEffect [i];
				BossCommonEffect.RemoveAt (i);
				Destroy (waitDestroyEffect);
			}
		}
	}

	private void BossRushComplete ()
	{
		if (mAfterOpeningAction != null) {
			mAfterOpeningAction ();
		}
	}

	public override IEnumerator LeaveCoroutine (Func<IEnumerator> afterLeaveAction)
	{
		Debug.Log ("LeaveCoroutine");
		this.mAfterLeaveAction = afterLeaveAction;
		// Without the flag the model is detached to the scene root and stops following its parent
		// while it leaves.
		if (!this.BossJiCheNanLeaveWithFront) {
			this.mBossModelBehaviour.transform.parent = null;
		}
		this.mBossAnimationMgr.PlayLeave ();

		// Adds up smoothed frame time until two seconds pass, giving the leave animation time to
		// play before the model is hidden.
		float t = 0;
		while (t < 2f) {
			yield return null;
			t += Time.smoothDeltaTime;
		}
		LeaveAnimationComplete ();
		yield return null;
	}

	private void LeaveAnimationComplete ()
	{
		this.mBossModelBehaviour.SetActive (false);
		this.mBossModelBehaviour.transform.parent = this.transform;
		if (mAfterLeaveAction != null) {
			StartCoroutine (mAfterLeaveAction ());
		}
	}

	void Update ()
	{
	}

	public override void  OnQuitGame ()
	{
		base.OnQuitGame ();
		this.mBossModelBehaviour.SetActive (false);
	}
}
