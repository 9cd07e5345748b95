/*
 * Runs one boss's opening and exit. The opening flies a small monkey in front of the camera, shows
 * a tap hint and waits for three taps on it. The last tap throws the monkey away; then the boss is
 * set back, the camera is reversed and the boss model is moved forward with BossRushComplete as
 * the move's callback, and that method invokes the opening callback. The exit plays the leave
 * animation for a fixed time, hides the model and starts the caller's coroutine. ShakeEnd,
 * OnclickEnd, isGamePause and isJInBiLanChecking are shared between the opening coroutine, the tap
 * loop and the hint loop.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class BossOpeningLeaveImp2 : BossOpeningLeaveBase
{
    private GameObject mSmallMonkey;
    private GameObject mSmallMonkeyParent;

    private Vector3 mLeftDir = new Vector3(-1, 0, 0);
    /// <summary>
    /// Z of the point the monkey is thrown toward after its last counted tap.
    /// </summary>
    private float mSmallMonkeyZPos = 250f;
    private Animator mSmallMonkeyAnimator;
    private MoveToDirection mSmallMonkeyMoveToDirection;
    private MoveToAction mSmallMonkeyMoveTo;
    private ThrowToTarget mSmallMonkeyThrowTo;
    private RotateToAction mSmallMonkeyRotateTo;
    /// <summary>
    /// Counted taps left; OpeningCoroutine resets it to 3, and the hint loop ends once it reaches
    /// 0.
    /// </summary>
    private int SmallMonkeyLife = 3;
    private Texture mSmallMonkeyFirstFace;
    private RotationShakeAction mCameraShake;
    private MoveToAction mBossMoveTo;
    private Vector3 mMiddlePos;
    private AnimationMgr mPlayerHavior;
    private GameObject mBumpEffect;
    public static BossOpeningLeaveImp2 Instance;
    private TouchStatus mTouchState;
    /// <summary>
    /// Set by the final tap; the tap loop exits on its next pass.
    /// </summary>
    private bool OnclickEnd = false;
    /// <summary>
    /// While true, the tap loop still counts taps but forces ShakeEnd on and hides both monkey
    /// effects every frame.
    /// </summary>
    private bool isGamePause = false;
    /// <summary>
    /// Lets the tap loop show jinbilaneffect again each frame; it is set 0.75 s after the hint
    /// starts and cleared when the monkey is defeated or in OnPlayerDie.
    /// </summary>
    private bool isJInBiLanChecking = false;
    private GameObject SmallMonkeyHitEffect;
    private GameObject jinbilaneffect;
    private Animator SmallMonkeyAnimatorSpeed;
    private Action mAfterOpeningAction;
    private Func<IEnumerator> mAfterLeaveAction;

    void Awake()
    {
        // The first face is loaded once here so the opening can restore it after the face swap.
        Instance = this;
        mSmallMonkeyFirstFace = Resources.Load("Boss/Mat/Boss_SmallMonkey_D") as Texture;
    }

    // Use this for initialization
    void Start()
    {
        // Builds the monkey, its parent and the effects, all left inactive. Start reads
        // mBossRootTransform and mBossModelBehaviour, so Init must have run before Unity calls
        // Start, and OpeningCoroutine needs Start to have run first.
        SmallMonkeyParentNull = new GameObject("SmallMonkeyParentNull");

        mSmallMonkeyParent = new GameObject("SmallMonkeyParent");
        // The parent rides on the main camera, so the monkey's later positions are relative to the
        // view.
        mSmallMonkeyParent.transform.parent = Camera.main.GetComponent<Camera>().transform;
        mSmallMonkeyParent.transform.SetToDefault();

        mSmallMonkey = Instantiate(Resources.Load("Boss/Animation/SmallMonkey/Boss_SmallMonkey")) as GameObject;
        mSmallMonkey.transform.parent = mSmallMonkeyParent.transform;
        mSmallMonkey.AddComponent<ShakeCoinLabel>();
        SmallMonkeyAnimatorSpeed = mSmallMonkey.GetComponent<Animator>();


        mSmallMonkeyMoveTo = mSmallMonkey.AddComponent<MoveToAction>();
        mSmallMonkeyThrowTo = mSmallMonkey.AddComponent<ThrowToTarget>();
        mSmallMonkeyRotateTo = mSmallMonkey.AddComponent<RotateToAction>();
        mSmallMonkeyMoveToDirection = mSmallMonkeyParent.AddComponent<MoveToDirection>();

        mSmallMonkeyParent.SetActive(false);
        mSmallMonkeyAnimator = mSmallMonkey.GetComponent<Animator>();

        mCameraShake = Camera.main.gameObject.AddComponent<RotationShakeAction>();

        mBumpEffect = Instantiate(Resources.Load("Prefabs/Effect/Boss/Effect_BOSSchongfeng")) as GameObject;
        // Starts under the boss root; the boss entrance moves it under the model.
        mBumpEffect.transform.parent = mBossRootTransform;
        mBumpEffect.SetActive(false);

        SmallMonkeyHitEffect = Instantiate(Resources.Load("Prefabs/Effect/Boss/Effect_xiaohouzidianjitexiao")) as GameObject;
        SmallMonkeyHitEffect.transform.parent = mSmallMonkey.transform;
        SmallMonkeyHitEffect.transform.localPosition = new Vector3(0,0.3f,0.2f);
        SmallMonkeyHitEffect.SetActive(false);

        GameObject giddyGameObject = Instantiate(Resources.Load("Prefabs/Effect/Boss/Effect_boss_yunxuan")) as GameObject;
        giddyGameObject.transform.parent = mBossModelBehaviour.transform;
        giddyGameObject.transform.localPosition = new Vector3(0, 12, 0);
        giddyGameObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
        giddyGameObject.name = "GiddyCommonEffect";
        giddyGameObject.SetActive(false);
        // Added to the shared BossCommonEffect list under the name GiddyCommonEffect, starting
        // hidden.
        BossCommonEffect.Add(giddyGameObject);

        jinbilaneffect = Instantiate(Resources.Load("Prefabs/Effect/Boss/Effect_jinbilan")) as GameObject;
        jinbilaneffect.transform.parent = mSmallMonkey.transform;
        jinbilaneffect.transform.localPosition = new Vector3(0.15f, 0.35f, 0.55f);
        jinbilaneffect.transform.localRotation = Quaternion.Euler(-55, 180, -180);
        jinbilaneffect.SetActive(false);


        ShakeEnd = false;
        OnclickEnd = false;

    }

    public override void Init(Transform bossRootTransform, BossCombatBase bossCombat, BossModelBehaviour bossModelBehaviour,
                              float frontDistance, float backDistance)
    {
        base.Init(bossRootTransform, bossCombat, bossModelBehaviour, frontDistance, backDistance);
        mBossMoveTo = bossModelBehaviour.gameObject.AddOrGetComponent<MoveToAction>();
    }

    public override IEnumerator OpeningCoroutine(Action afterOpeningAction)
    {
        mAfterOpeningAction = afterOpeningAction;

        MainPlayerController.Instance.SetMiddle();
        MainPlayerController.Instance.setPlayerCanControl(true);
        SmallMonkeyParentNullFollow = true;
        // Puts the parent ahead of the camera and up to the right at (11, 9.5, 38); the first move
        // then pulls the monkey to (-11, -1, 0) inside that parent.
        mSmallMonkeyParent.transform.localPosition = new Vector3(11, 9.5f, 38);
        mMiddlePos = mSmallMonkey.transform.localPosition;

        // Reparenting and resetting position, scale 3, yaw 180 and the first face make each run
        // start from the same pose, whatever a previous run or OnQuitGame left.
        mSmallMonkey.transform.parent = mSmallMonkeyParent.transform;

        mSmallMonkey.transform.localPosition = new Vector3(0, 0,0);
        mSmallMonkey.transform.localScale = new Vector3(3, 3, 3);
        mSmallMonkey.transform.localRotation = Quaternion.Euler(0, 180, 0);
        mSmallMonkey.transform.FindChild("S_monkey").gameObject.GetComponent<Renderer>().material.mainTexture = mSmallMonkeyFirstFace;

        mSmallMonkey.SetActive(true);
        mSmallMonkeyParent.SetActive(true);


        BossLoader.Instance.bossCombat.mScoreLabel = ExClass.GetDescendant(UIMgr.Instance.GetPanel(UIMgr.UIType.Boss_UI).transform,
                                                                           "ScoreLabel").GetComponent<UILabel>();
        BossLoader.Instance.bossCombat.mIsUIShow = true;

        // Timing: a 0.5 s move plus a 1.5 s wait while the parent's MoveToDirection runs, so the
        // tap stage begins 2 s into the opening.
        mSmallMonkeyMoveTo.MoveToWithTime(new Vector3(-11, -1, 0.0f), 0.5f);
        yield return new WaitForSeconds(0.5f);
        mSmallMonkeyMoveToDirection.MoveTo(new Vector3(0, -0.375f,-1.1f), 20, 30, true);
        yield return new WaitForSeconds(1.5f);

        // The body runs only if the 0.5 s move left the monkey exactly at (-11, -1, 0). It repeats
        // only if the monkey is back at that exact spot after the body's own move to (-8, 4.5, 0).
        // Each pass resets the life count to 3, starts a new tap loop, and creates a LiePing
        // effect that it destroys at the end of the pass.
        while (Vector3.Distance(mSmallMonkey.transform.localPosition,new Vector3(-11, -1, 0.0f))==0)
        {
            SmallMonkeyLife = 3;
            OnclickEnd = false;
            StartCoroutine(EnterOnclick());
            SmallmonkeyChangeFace();
            SoundManager.instance.PlayingSound("OrangEnter");
            mSmallMonkeyAnimator.SetBool("Slide",true);
            GameObject lieping = Instantiate(Resources.Load("Prefabs/Effect/Boss/LiePing")) as GameObject;
            lieping.transform.parent = mSmallMonkeyParent.transform;
            lieping.transform.localPosition = new Vector3(-11.1f, 0.2f, -6);
            lieping.transform.localRotation = Quaternion.Euler(Vector3.zero);
            lieping.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            SoundManager.instance.PlayingSound("Sound_Orang_Impact");
            yield return new WaitForSeconds(0.5f);
            mSmallMonkey.transform.FindChild("S_monkey").gameObject.GetComponent<Renderer>().material.mainTexture = mSmallMonkeyFirstFace;
            mSmallMonkeyMoveTo.MoveToWithTime(new Vector3(-8, 4.5f , 0), 3);
            yield return new WaitForSeconds(3);

            // The hint starts with a zero timer, so it shows on its first frame; from 0.75 s on,
            // isJInBiLanChecking lets the tap loop show jinbilaneffect.
            mSmallMonkeyAnimator.SetBool("IsYaoDong",true);
            ShakeEnd = false;
            StartCoroutine(ShouZhuaXuLieZhen(0));
            isGamePause = false;
            yield return new WaitForSeconds(0.75f);

            isJInBiLanChecking = true;
            Destroy(lieping);
        }
    }

    /// <summary>
    /// Shows the tap hint in front of the camera whenever its timer has run out. A counted tap or a
    /// pause sets ShakeEnd, which hides the hint and restarts the timer at 3 s. For example, a tap
    /// at 4.0 s hides it until about 7.0 s, and while paused it stays hidden because ShakeEnd stays
    /// true. It destroys the hint and stops on the first expired-timer frame after SmallMonkeyLife
    /// reaches 0.
    /// </summary>
    private IEnumerator ShouZhuaXuLieZhen(float time)
    {

        GameObject mShouZhua = Instantiate(Resources.Load("NewComerGuide/Shoushi")) as GameObject;
        mShouZhua.transform.parent = Camera.main.transform;
        mShouZhua.transform.localPosition = new Vector3(2, 3.5f, 6.5f);
        mShouZhua.transform.localRotation = Quaternion.Euler(0, 0, 0);
        mShouZhua.GetComponent<SkeletonAnimation>().AnimationName = "dianji";
        mShouZhua.SetActive(false);
        while (true)
        {
            time -= Time.deltaTime;
            if (time <= 0)
            {
                mShouZhua.SetActive(true);
                if (ShakeEnd)
                {
                    mShouZhua.SetActive(false);
                    time = 3;
                }
                if (SmallMonkeyLife <= 0)
                {
                    Destroy(mShouZhua);
                    break;
                }
            }
            yield return null;
        }
    }

    private IEnumerator PasueMachanism()
    {
        while (!BossLoader.Instance.bossCombat.IsOnBossCombating)
        {
            yield return null;
        }
        BossLoader.Instance.bossCombat.mIsPause = true;
        SmallMonkeyAnimatorSpeed.speed = 0;
        Debug.Log("12324356");
        while (BossLoader.Instance.bossCombat.mIsPause)
        {
            yield return new WaitForSeconds(3);
            SmallMonkeyAnimatorSpeed.speed = 1;
            BossLoader.Instance.bossCombat.mIsPause = false;
        }
    }

    /// <summary>
    /// Loads the second face from Resources on every call; the opening puts the first face back 0.5
    /// s later.
    /// </summary>
    private void SmallmonkeyChangeFace()
    {
        mSmallMonkey.transform.FindChild("S_monkey").gameObject.GetComponent<Renderer>().material.mainTexture = Resources.Load("Boss/Mat/Boss_SmallMonkey_ZhuangLian_D") as Texture;
    }

    /// <summary>
    /// Clears the monkey-stage flags and starts the boss entrance; it is reached only from the
    /// third counted tap.
    /// </summary>
    private void HitSmallMonkey()
    {
        IsSmallMonkeyQTE = false;
        IsBossComing = true;
        isJInBiLanChecking = false;
        StartCoroutine(HitSmallMonkeyCoroutine());
    }

    /// <summary>
    /// Takes control away, hides the monkey, puts the boss in Back state at z equal to
    /// mBackDistance and reverses the camera. After 3 s it activates the model at local (4, 0, 0)
    /// and moves it to (0, 0.5, 0) over 1.5 s. Each run adds three new hidden effects to
    /// ZadiEffect: two beside the model at x -3.0 and 6.5, and one ahead at z 5.
    /// </summary>
    private IEnumerator HitSmallMonkeyCoroutine()
    {
        MainPlayerController.Instance.setPlayerCanControl(false);
        mSmallMonkeyParent.SetActive(false);

        mBossCombat.SetBossState(BossState.Back);


        mBossCombat.transform.localPosition = new Vector3(0, 0, mBackDistance);


        //********强制视野偏移********
        CameraPosition.Instance.SetCamDir( false );
        CameraPosition.Instance.isReverseCamera = true;
        MainPlayerController.Instance.IsFangXiang = true;
        //***************************

        yield return new WaitForSeconds(3);

        Debug.Log("Big Monkey Rush Up");

        SmallMonkeyParentNullFollow = false;

        mBossModelBehaviour.transform.localPosition = new Vector3(4, 0, 0);
        mBossModelBehaviour.transform.localRotation = Quaternion.Euler(0f, 0, 0);
        mBossModelBehaviour.SetActive(true);

        SoundManager.instance.PlayingSound("BOSS2Enter");

        GameObject mSkill2EffectLeft = Instantiate(Resources.Load("Prefabs/Effect/Boss/BOSS_zadi")) as GameObject;
        mSkill2EffectLeft.transform.parent = mBossModelBehaviour.transform;
        mSkill2EffectLeft.transform.localPosition = new Vector3(-3.0f,0, 10);
        mSkill2EffectLeft.SetActive(false);
        ZadiEffect.Add(mSkill2EffectLeft);
        
        GameObject mSkill2EffectRight = Instantiate(Resources.Load("Prefabs/Effect/Boss/BOSS_zadi")) as GameObject;
        mSkill2EffectRight.transform.parent = mBossModelBehaviour.transform;
        mSkill2EffectRight.transform.localPosition = new Vector3(6.5f, 0, 10);
        mSkill2EffectRight.SetActive(false);
        ZadiEffect.Add(mSkill2EffectRight);

        GameObject mSkill2LuoDiEffect = Instantiate(Resources.Load("Prefabs/Effect/Boss/Effect_boss_tiaochu")) as GameObject;
        mSkill2LuoDiEffect.transform.parent = mBossModelBehaviour.transform;
        mSkill2LuoDiEffect.transform.localPosition = new Vector3(0, 1, 5);
        mSkill2LuoDiEffect.SetActive(false);
        ZadiEffect.Add(mSkill2LuoDiEffect);

        mBossMoveTo.MoveToWithTime(new Vector3(0, 0.5f, 0), 1.5f, BossRushComplete);

        mPlayerHavior = MainPlayerController.Instance.PlayerObject.GetComponent<AnimationMgr>();
        mPlayerHavior.Scare();
        // The bump effect now follows the model, hidden at its origin.
        mBumpEffect.transform.parent = mBossModelBehaviour.transform;
        mBumpEffect.transform.localPosition = Vector3.zero;
        mBumpEffect.transform.localRotation = Quaternion.Euler(0, 0, 0);
        mBumpEffect.SetActive(false);
        yield return null;
    }

    private void BossRushComplete()
    {
        Debug.Log("Big Monkey Rush Complete");
        Debug.Log("Big Monkey In Road");
        if (mAfterOpeningAction != null)
        {
            mAfterOpeningAction();
        }
    }

    private void EffectBreakScrren()
    {
    }

    /// <summary>
    /// Detaching keeps the model's world pose while the leave animation plays; completion comes
    /// after a fixed 2 s, not when the clip ends.
    /// </summary>
    public override IEnumerator LeaveCoroutine(Func<IEnumerator> afterLeaveAction)
    {

       
        mAfterLeaveAction = afterLeaveAction;
       mBossModelBehaviour.transform.parent = null;
        mBossAnimationMgr.PlayLeave();
        yield return new WaitForSeconds(2);
        LeaveAnimationComplete();
        yield return null;
    }

    /// <summary>
    /// Hides the model, returns it under this component and starts the callback's coroutine here,
    /// so OnQuitGame's StopAllCoroutines also stops it.
    /// </summary>
    private void LeaveAnimationComplete()
    {
        mBossModelBehaviour.SetActive(false);
        mBossModelBehaviour.transform.parent = this.transform;
        if (mAfterLeaveAction != null)
        {
            StartCoroutine(mAfterLeaveAction());
        }

    }

    /// <summary>
    /// Per-frame tap loop for the monkey. Every frame it gives the player control and, unless
    /// paused, clears ShakeEnd and the hit effect. A tap raycasts up to 100 units against the
    /// Default layer only (mask 1 &lt;&lt; 0 = 1) and counts when the hit object's name equals the
    /// monkey clone's name. Each counted tap costs one life and then waits 0.5 s, so with 3 lives
    /// the third counted tap comes at least 1 s after the first.
    /// </summary>
    private IEnumerator EnterOnclick()
    {

        while (true)
        {
            MainPlayerController.Instance.setPlayerCanControl(true);
            if (!OnclickEnd)
            {
                if (!isGamePause)
                {
                    ShakeEnd = false;
                    SmallMonkeyHitEffect.SetActive(false);
                    if (isJInBiLanChecking)
                    {
                        jinbilaneffect.SetActive(true);
                    }
                }
                else
                {
                    ShakeEnd = true;
                    SmallMonkeyHitEffect.SetActive(false);
                    jinbilaneffect.SetActive(false);
                }
                if (Input.GetMouseButtonDown(0) || mTouchState == TouchStatus.TouchEnd)
                {
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    int mask = (1 << LayerMask.NameToLayer("Default"));
                    RaycastHit hit;
                    if (Physics.Raycast(ray, out hit, 100.0F, mask))
                    {
                        if (hit.transform.name == mSmallMonkey.name)
                        {

                            SoundManager.instance.PlayingSound("Sound_Orang_Hit");

                            ShakeEnd = true;
                            jinbilaneffect.SetActive(false);
                            //hit something
                            SmallMonkeyLife--;
                            mSmallMonkeyAnimator.SetTrigger("Hurt");
                            SmallMonkeyHitEffect.SetActive(true);
                            if (SmallMonkeyLife <= 0)
                            {
                                OnclickEnd = true;
                                jinbilaneffect.SetActive(false);
                                // Throws the monkey toward (-5, 0, 250); 2.5 s later
                                // HitSmallMonkey starts the boss entrance.
                                mSmallMonkeyThrowTo.MoveToTarget(mSmallMonkey.transform, new Vector3(-5, 0, mSmallMonkeyZPos), 30, 2);
                                mSmallMonkeyAnimator.SetBool("JiFei", true);
                                
                                ScoreMgr.Instance.isLeastScore = false;
                                SoundManager.instance.PlayingSound("OrangExit");
                                yield return new WaitForSeconds(2.5f);
                                HitSmallMonkey();
                            }
                            yield return new WaitForSeconds(0.5f);
                        }
                    }
                }
                yield return null;
            }
            else
            {
                break;
            }
        }
    }

    /// <summary>
    /// After every sequence is stopped, the monkey is put back under its camera-attached parent and
    /// the parent is hidden, so the next opening starts from a hidden monkey.
    /// </summary>
    public override void OnQuitGame()
    {
        base.OnQuitGame();

        mSmallMonkey.transform.parent = mSmallMonkeyParent.transform;
        mSmallMonkeyParent.SetActive(false);
    }

    /// <summary>
    /// While paused, the tap loop keeps ShakeEnd true, which keeps the tap hint hidden.
    /// </summary>
    private void OnPauseGame()
    {
        isGamePause = true;
    }

    private void OnContinueGame()
    {
        isGamePause = false;
    }

    /// <summary>
    /// Stops the tap loop from turning jinbilaneffect back on each frame.
    /// </summary>
    private void OnPlayerDie()
    {
        isJInBiLanChecking = false;
    }
}
