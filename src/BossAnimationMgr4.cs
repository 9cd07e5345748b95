/*
 * Boss 4's animation controller. Each frame the base Update calls UpdateAction. Once a Skill1,
 * Skill2, RunLeft, RunRight, Stop1, Stop2, Hurt or Rush clip is at least 99 percent through,
 * UpdateAction writes the encoded transition back to Run. Leave is a bool parameter, Hurt is
 * played directly with its callback and sound, and PlayRun does nothing.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

public class BossAnimationMgr4 : BossAnimationMgrBase
{
    public static BossAnimationMgr4 Instance;

    public override void Awake()
    {
        base.Awake();
    }

    public override void UpdateAction()
    {
        AnimatorStateInfo animatiorInfo = mAnimator.GetCurrentAnimatorStateInfo(0);

        // The value is rewritten every frame while the clip stays at or past 0.99, until the
        // Animator changes state.
        if (animatiorInfo.IsName("Skill1") && animatiorInfo.normalizedTime >= 0.99f)
        {
            Translate(BossAnimationState.SKILL1, BossAnimationState.RUN);
        }
        else if (animatiorInfo.IsName("Skill2") && animatiorInfo.normalizedTime >= 0.99f)
        {
            Translate(BossAnimationState.SKILL2, BossAnimationState.RUN);
        }
        else if (animatiorInfo.IsName("RunLeft") && animatiorInfo.normalizedTime >= 0.99f)
        {
            Translate(BossAnimationState.RUNLEFT, BossAnimationState.RUN);
        }
        else if (animatiorInfo.IsName("RunRight") && animatiorInfo.normalizedTime >= 0.99f)
        {
            Translate(BossAnimationState.RUNRIGHT, BossAnimationState.RUN);
        }
        else if (animatiorInfo.IsName("Stop1") && animatiorInfo.normalizedTime >= 0.99f)
        {
            Translate(BossAnimationState.STOP1, BossAnimationState.RUN);
        }
        else if (animatiorInfo.IsName("Stop2") && animatiorInfo.normalizedTime >= 0.99f)
        {
            Translate(BossAnimationState.STOP2, BossAnimationState.RUN);
        }
        else if (animatiorInfo.IsName("Hurt") && animatiorInfo.normalizedTime >= 0.99f)
        {
            Translate(BossAnimationState.HURT, BossAnimationState.RUN);
        }
        else if (animatiorInfo.IsName("Rush") && animatiorInfo.normalizedTime >= 0.99f)
        {
            Translate(BossAnimationState.RUSH, BossAnimationState.RUN);
        }
        
    }

    /// <summary>
    /// For this boss, returns to Run come only from UpdateAction.
    /// </summary>
    public override void PlayRun()
    {

    }

    public override void PlayLeave()
    {
        mAnimator.SetBool("Leave", true);
    }

    public override void PlayHurt()
    {
        mAnimator.Play("Hurt");
        if (hurtAction != null)
        {
            hurtAction();
        }
        // Uses the same hit sound name as boss 2.
        SoundManager.instance.PlayingSound("Sound_Boss2_Hit");
    }
}
