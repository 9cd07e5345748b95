/*
 * Shared base for boss animation controllers, with two ways to drive the Animator. One is an
 * integer BossState parameter holding an encoded from/to pair (Translate, ResetBossState); the
 * other is trigger and bool parameters (the ForNewAni and ForBoss2 methods). Each release method
 * stops all running coroutines and starts a SkillCoroutine, which clears BossState a frame later
 * and passes obstacle ids to skillAction. Update forwards to the virtual UpdateAction, which sends
 * finished Skill1 to Skill4 and Hurt states back to Run. Boss 4's skill 2 shifts two exhaust
 * effects for 1.5 seconds. Boss 2's skill 2 shows ZadiEffect objects after 0.75 seconds and hides
 * them when the skill callback runs.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;

/// <summary>
/// TransitionState packs these values, so reordering entries changes every integer written to
/// BossState.
/// </summary>
public enum BossAnimationState
{
    NONE = 0,
    IDLE,
    RUN,
    LEAVE1,
    LEAVE2,
    SKILL1,
    SKILL2,
    SKILL3,
    SKILL4,
    RUSH_BEGIN,
    RUSH_LOOP,
    RUSH_LOOP_COMPLETE,
    RUSH,
    HURT,
    DEAD,
    RUNLEFT,
    RUNRIGHT,
    STOP1,
    STOP2
}

public abstract class BossAnimationMgrBase : MonoBehaviour
{
    /// <summary>
    /// Found on boss 4's first skill 2 release; until then they are null, and ResetMotuoEffects is
    /// skipped.
    /// </summary>
    GameObject MotuoEffect1;
    GameObject MotuoEffect2;

    protected AnimatorClipInfo[] mAnimationClips;
    /// <summary>
    /// Called with each obstacle id and scene type once a skill's coroutine reaches its callback
    /// point.
    /// </summary>
    public Action<int, ObstacleInSceneType> skillAction;
    public System.Action leaveAnimationCompleteAction;
    public System.Action deadLeaveAction;
    public System.Action hurtAction;
    protected Animator mAnimator;

    protected bool mIsSetLeaveEvent;

    public abstract void PlayRun();

    public abstract void PlayLeave();

    public abstract void PlayHurt();

    public virtual IEnumerator WaitForLeaveAnimationComplete()
    {
        yield return null;
    }

    /// <summary>
    /// Packs the source state into the bits above 8 and the target into the low 8 bits: RUN (2) to
    /// SKILL1 (5) gives (2 &lt;&lt; 8) + 5 = 517. Every enum value is below 256, so the two fields
    /// never overlap.
    /// </summary>
    public static int TransitionState(BossAnimationState s1, BossAnimationState s2)
    {
        int first = (int)s1 << 8;
        int second = (int)s2;
        int value = first + second;
        return value;
    }

    public void Translate(BossAnimationState s1, BossAnimationState s2)
    {
        mAnimator.SetInteger("BossState", TransitionState(s1, s2));
    }

    /// <summary>
    /// Writes 0, the same value TransitionState(NONE, NONE) yields, replacing the encoded pair
    /// written by Translate.
    /// </summary>
    protected void ResetBossState()
    {
        mAnimator.SetInteger("BossState", 0);
    }
    /// <summary>
    /// 为boss2服务的方法
    /// </summary>
    /// <param name="actionIndex"></param>
    /// <param name="obsTags"></param>
    /// <returns></returns>
    protected virtual IEnumerator SkillCoroutine(int actionIndex, List<ObstacleTag> obsTags)
    {
        // Waits a frame so the Animator evaluates the new parameters before BossState is cleared.
        yield return null;
        ResetBossState();
        while (mAnimator.IsInTransition(0))
        {
            yield return null;
        }
        // Waits until the Skill clip reaches 80 percent. For actionIndex 5 the name Skill5 is
        // checked, and if that state is not current the wait ends at once.
        while (CurrentStateEquals("Skill" + actionIndex) && mAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime<0.8f)
        {
            yield return null;
        }
        // With no skillAction set, the obstacle ids are not recorded in statistics either.
        if (skillAction != null)
        {
            for (int i = 0; i < obsTags.Count; i++)
            {
                skillAction(obsTags[i].Id, obsTags[i].ObsInSceneType);
                GameDataStatistics.Intance.BossObstacleIdData(obsTags[i].Id);
            }
        }
        
        // Hides the effects that PlayEffect turned on for boss 2's skill 2.
        if(BossLoader.Instance.bossCombat.mBossID ==2 && actionIndex ==2)
        {
            StartCoroutine(HideEffect());            
        }
    }

    IEnumerator HideEffect()
    {
        for(int x =0;x<BossLoader.Instance.bossCombat.mBossOpeningLeave.ZadiEffect.Count;x++)
        {
            BossLoader.Instance.bossCombat.mBossOpeningLeave.ZadiEffect[x].SetActive(false);
        }
        yield return null;
    }
    protected virtual IEnumerator SkillCoroutine(int actionIndex, int obstacleId, ObstacleInSceneType obsInSceneType)
    {
        // Unlike the list version, this fires the callback one frame after release without waiting
        // on the animation.
        yield return null;
        ResetBossState();
        if (skillAction != null)
        {
            skillAction(obstacleId, obsInSceneType);
        }

    }
    public Animator Animator
    {
        get { return mAnimator; }
    }

    /// <summary>
    /// Checks layer 0 only.
    /// </summary>
    public bool CurrentStateEquals(string name)
    {
        return mAnimator.GetCurrentAnimatorStateInfo(0).IsName(name);
    }

    /// <summary>
    /// Subclasses that override this must call base.Awake, or mAnimator stays null for every method
    /// here.
    /// </summary>
    public virtual void Awake()
    {
        mAnimator = GetComponent<Animator>();
        mIsSetLeaveEvent = false;
    }

    void Update()
    {
        UpdateAction();
    }

    void OnEnable()
    {
        mAnimator.speed = 1.0f;
       
    }

    void OnPlayerDie()
    {
    }

    void OnPlayerFuHuo()
    {
        mAnimator.speed = 1.0f;
    }

    /// <summary>
    /// Stops pending skill callbacks and effect timers.
    /// </summary>
    void OnQuitGame()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// Bool parameters cleared before each trigger-based release so that an earlier request does
    /// not stay set.
    /// </summary>
    string[] str = new string[] { "Run", "Skill1", "Skill2", "Skill3", "Skill4", "Rush" };
    /// <summary>
    /// boss的新动画状机来驱动
    /// </summary>
    /// <param name="actionIndex"></param>
    /// <param name="obstacleId"></param>
    /// <param name="obsInSceneType"></param>
    public virtual void PlayReleaseSkillForNewAni(int actionIndex, int obstacleId, ObstacleInSceneType obsInSceneType)
    {

        // Recorded on every call, whatever actionIndex is and whether or not an animation starts.
        GameDataStatistics.Intance.BossObstacleIdData(obstacleId);
        for (int i = 0; i < str.Length; i++)
        {
            mAnimator.SetBool(str[i], false);
        }
        // From Run the skill is fired by trigger; in any other state the matching bool is set
        // instead. Indices outside 1 to 5 set neither.
        if (CurrentStateEquals("Run"))
        {
            switch (actionIndex)
            {
                case 1:
                    mAnimator.SetTrigger("Skill1Trigger");
                    break;
                case 2:
                    mAnimator.SetTrigger("Skill2Trigger");
                    break;
                case 3:
                    mAnimator.SetTrigger("Skill3Trigger");
                    break;
                case 4:
                    mAnimator.SetTrigger("Skill4Trigger");
                    break;
                case 5:
                    mAnimator.SetTrigger("RushTrigger");
                    break;
            }
        }
        else
        {
            switch (actionIndex)
            {
                case 1:
                    mAnimator.SetBool("Skill1", true);
                    break;
                case 2:
                    mAnimator.SetBool("Skill2", true);
                    break;
                case 3:
                    mAnimator.SetBool("Skill3", true);
                    break;
                case 4:
                    mAnimator.SetBool("Skill4", true);
                    break;
                case 5:
                    mAnimator.SetBool("Rush", true);
                    break;
            }
        }
        // Snaps the exhaust effects back in case an earlier boss 4 skill 2 left them shifted.
        if (MotuoEffect1 != null && MotuoEffect2 != null)
        {
            ResetMotuoEffects();
        }
        // Cancels the previous SkillCoroutine and any pending effect timers, so a quick second
        // release drops the first release's callback.
        StopAllCoroutines();
        StartCoroutine(SkillCoroutine(actionIndex, obstacleId, obsInSceneType));
        if(BossLoader.Instance.bossCombat.mBossID == 4 && actionIndex == 2)
        {
            // Finds the effects by child name on each such release.
            MotuoEffect1 = BossLoader.Instance.bossCombat.mBossModel.transform.FindChild("Boss04_Motuo").gameObject.transform.FindChild("Effect_motuoyan1").gameObject;
            MotuoEffect2 = BossLoader.Instance.bossCombat.mBossModel.transform.FindChild("Boss04_Motuo").gameObject.transform.FindChild("Effect_motuoyan2").gameObject;
            // Started after StopAllCoroutines, so it survives this call and resets the positions
            // 1.5 seconds later.
            StartCoroutine(ADDEffectDispace());
            // Places each effect 75 percent of the way to its target: effect 1 goes to (-1.25,
            // 2.3, 0.4) and effect 2 to (1.0, 0.9, 0.425).
            MotuoEffect1.transform.localPosition = Vector3.Lerp(new Vector3(-0.2f, 2.3f, 0.4f),new Vector3(-1.6f, 2.3f, 0.4f),0.75f);
            MotuoEffect2.transform.localPosition = Vector3.Lerp(new Vector3(-0.2f, -3.3f, 0.5f), new Vector3(1.4f, 2.3f, 0.4f), 0.75f);
        }
        
    }
    /// <summary>
    /// 播放普通释放技能攻击动画方式
    /// </summary>
    /// <param name="actionIndex"></param>
    /// <param name="obstacleId"></param>
    /// <param name="obsInSceneType"></param>
    public virtual void PlayReleaseSkill(int actionIndex, int obstacleId, ObstacleInSceneType obsInSceneType)
    {
        // Everything after the statistics call needs the Run state; from any other state no
        // animation, coroutine or skillAction follows.
        GameDataStatistics.Intance.BossObstacleIdData(obstacleId);
        if (CurrentStateEquals("Run"))
        {
            switch (actionIndex)
            {
                case 1:
                    Translate(BossAnimationState.RUN, BossAnimationState.SKILL1);
                    break;
                case 2:
                    Translate(BossAnimationState.RUN, BossAnimationState.SKILL2);
                    break;
                case 3:
                    Translate(BossAnimationState.RUN, BossAnimationState.SKILL3);
                    break;
                case 4:
                    // Here index 4 maps to STOP1, while the list overload maps it to SKILL4.
                    Translate(BossAnimationState.RUN, BossAnimationState.STOP1);
                    break;
                case 5:
                    Translate(BossAnimationState.RUN, BossAnimationState.RUSH);
                    break;
                case 6:
                    Translate(BossAnimationState.RUN, BossAnimationState.RUN);
                    break;
            }
            if (MotuoEffect1 != null && MotuoEffect2 != null)
            {
                ResetMotuoEffects();
            }
            StopAllCoroutines();
            StartCoroutine(SkillCoroutine(actionIndex, obstacleId, obsInSceneType));
            if (BossLoader.Instance.bossCombat.mBossID == 4 && actionIndex == 2)
            {
                MotuoEffect1 = BossLoader.Instance.bossCombat.mBossModel.transform.FindChild("Boss04_Motuo").gameObject.transform.FindChild("Effect_motuoyan1").gameObject;
                MotuoEffect2 = BossLoader.Instance.bossCombat.mBossModel.transform.FindChild("Boss04_Motuo").gameObject.transform.FindChild("Effect_motuoyan2").gameObject;
                StartCoroutine(ADDEffectDispace());
                MotuoEffect1.transform.localPosition = Vector3.Lerp(new Vector3(-0.2f, 2.3f, 0.4f), new Vector3(-1.6f, 2.3f, 0.4f), 0.75f);
                MotuoEffect2.transform.localPosition = Vector3.Lerp(new Vector3(-0.2f, -3.3f, 0.5f), new Vector3(1.4f, 2.3f, 0.4f), 0.75f);
            }
        }
    }

    IEnumerator ADDEffectDispace()
    {
        // A release within these 1.5 seconds calls StopAllCoroutines and cancels this reset.
        yield return new WaitForSeconds(1.5f);
        ResetMotuoEffects();
    }

    // the exhaust effects back at their default positions
    void ResetMotuoEffects()
    {
        // Both fields must already be assigned; every caller checks them or has just set them.
        MotuoEffect1.transform.localPosition = new Vector3(-0.2f, 2.3f, 0.4f);
        MotuoEffect2.transform.localPosition = new Vector3(-0.2f, -3.3f, 0.5f);
    }
    /// <summary>
    /// boss2视野内があるので，需要特殊处理，一打三或一打四
    /// </summary>
    /// <param name="actionIndex"></param>
    /// <param name="obsTags"></param>
    public virtual void PlayReleaseSkillForBoss2(int actionIndex, List<ObstacleTag> obsTags)
    {
       
       
        // Unlike PlayReleaseSkillForNewAni, no bool is set outside Run after clearing, and
        // statistics are left to SkillCoroutine.
        for (int i = 0; i < str.Length; i++)
        {
            mAnimator.SetBool(str[i], false);
        }
        if (CurrentStateEquals("Run"))
        {
            switch (actionIndex)
            {
                case 1:
                    mAnimator.SetTrigger("Skill1Trigger");
                    break;
                case 2:
                    mAnimator.SetTrigger("Skill2Trigger");
                    break;
                case 3:
                    mAnimator.SetTrigger("Skill3Trigger");
                    break;
                case 4:
                    mAnimator.SetTrigger("Skill4Trigger");
                    break;
                case 5:
                    mAnimator.SetTrigger("RushTrigger");
                    break;
                // Any index other than 1 to 5, such as 6, fires RunTrigger.
                default:
                    mAnimator.SetTrigger("RunTrigger");
                    break;
            }
        }
        StopAllCoroutines();
        // Started in every state, so the callback can fire even when no skill trigger was set.
        StartCoroutine(SkillCoroutine(actionIndex, obsTags));

        if (BossLoader.Instance.bossCombat.mBossID == 2&&actionIndex==2 )
        {
           StartCoroutine(PlayEffect());            
        }
    }

   
    IEnumerator PlayEffect()
    {
        // Shows every ZadiEffect 0.75 seconds after release, unless a later release stops this
        // first.
        yield return new WaitForSeconds(0.75f);
        for (int x = 0; x < BossLoader.Instance.bossCombat.mBossOpeningLeave.ZadiEffect.Count; x++)
        {
            BossLoader.Instance.bossCombat.mBossOpeningLeave.ZadiEffect[x].SetActive(true);
        }
    }
    /// <summary>
    /// 对其他boss服务的
    /// </summary>
    /// <param name="actionIndex"></param>
    /// <param name="obsTags"></param>
    public virtual void PlayReleaseSkill(int actionIndex, List<ObstacleTag> obsTags)
    {
        // Here index 4 maps to SKILL4; the coroutine below starts whether or not the boss was in
        // Run.
        if (CurrentStateEquals("Run"))
        {
            switch (actionIndex)
            {
                case 1:
                    Translate(BossAnimationState.RUN, BossAnimationState.SKILL1);
                    break;
                case 2:
                    Translate(BossAnimationState.RUN, BossAnimationState.SKILL2);
                    break;
                case 3:
                    Translate(BossAnimationState.RUN, BossAnimationState.SKILL3);
                    break;
                case 4:
                    Translate(BossAnimationState.RUN, BossAnimationState.SKILL4);
                    break;
                case 5:
                    Translate(BossAnimationState.RUN, BossAnimationState.RUSH);
                    break;
                case 6:
                    Translate(BossAnimationState.RUN, BossAnimationState.RUN);
                    break;
            }
        }
        StopAllCoroutines();
        StartCoroutine(SkillCoroutine(actionIndex, obsTags));

        if (BossLoader.Instance.bossCombat.mBossID == 2 && actionIndex == 2)
        {
            StartCoroutine(PlayEffect());
        }
    }
    public virtual void UpdateAction()
    {
        // Rush and the boss 4 movement states are not handled here; BossAnimationMgr4 overrides
        // this method.
        const string transString = "BossState";
        AnimatorStateInfo animatiorInfo = mAnimator.GetCurrentAnimatorStateInfo(0);

        // Rewritten every frame while a finished clip stays current; SkillCoroutine's
        // ResetBossState can overwrite it.
        if (animatiorInfo.IsName("Skill1") && animatiorInfo.normalizedTime >= 0.99f)
        {
            mAnimator.SetInteger(transString, TransitionState(BossAnimationState.SKILL1, BossAnimationState.RUN));
        }
        else if (animatiorInfo.IsName("Skill2") && animatiorInfo.normalizedTime >= 0.99f)
        {
            mAnimator.SetInteger(transString, TransitionState(BossAnimationState.SKILL2, BossAnimationState.RUN));
        }
        else if (animatiorInfo.IsName("Skill3") && animatiorInfo.normalizedTime >= 0.99f)
        {
            mAnimator.SetInteger(transString, TransitionState(BossAnimationState.SKILL3, BossAnimationState.RUN));
        }
        else if (animatiorInfo.IsName("Skill4") && animatiorInfo.normalizedTime >= 0.99f)
        {
            mAnimator.SetInteger(transString, TransitionState(BossAnimationState.SKILL4, BossAnimationState.RUN));
        }
        else if (animatiorInfo.IsName("Hurt") && animatiorInfo.normalizedTime >= 0.99f)
        {
            mAnimator.SetInteger(transString, TransitionState(BossAnimationState.HURT, BossAnimationState.RUN));
        }
    }

}
