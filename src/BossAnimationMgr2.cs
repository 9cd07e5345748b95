/*
 * Boss 2's animation controller, built on BossAnimationMgrBase. It plays Open when enabled, plays
 * Hurt directly with its callback and sound, and starts Leave by trigger. Its coroutines wait for
 * the Hurt clip to finish before writing an encoded transition. Instance is set after base.Awake,
 * so mAnimator already exists when other code reaches it.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;

public class BossAnimationMgr2 : BossAnimationMgrBase
{
    public static BossAnimationMgr2 Instance;

    public System.Action rushLoopAction;

    public override void PlayRun()
    {
        // Only leaves RushLoop; from any other state this does nothing.
        if (CurrentStateEquals("RushLoop"))
        {
            Translate(BossAnimationState.RUSH_LOOP, BossAnimationState.RUN);
        }
    }

    public override void PlayHurt()
    {
        mAnimator.Play("Hurt");
        if (hurtAction != null)
        {
            hurtAction();
        }
        SoundManager.instance.PlayingSound("Sound_Boss2_Hit");
    }

    void OnEnable()
    {
        mAnimator.Play("Open");
    }

    public override void PlayLeave()
    {
        mAnimator.SetTrigger("LeaveTrigger");
    }

    private IEnumerator HurtToDead()
    {
        // Stops waiting once Hurt completes a full pass or another state takes over.
        while (CurrentStateEquals("Hurt") && mAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime <= 1.0f)
        {
            yield return null;
        }
        Translate(BossAnimationState.HURT, BossAnimationState.DEAD);
    }

    public void PlayRush()
    {
        // Ignored unless Hurt is the current state.
        if (CurrentStateEquals("Hurt"))
        {
            StartCoroutine(HurtToRush());
        }
    }

    private IEnumerator HurtToRush()
    {
        while (CurrentStateEquals("Hurt") && mAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime <= 1.0f)
        {
            yield return null;
        }
        Translate(BossAnimationState.HURT, BossAnimationState.RUSH_BEGIN);
    }

    public void AfterLeave()
    {
        if (leaveAnimationCompleteAction != null)
        {
            leaveAnimationCompleteAction();
        }
    }

    public override IEnumerator WaitForLeaveAnimationComplete()
    {
        AnimatorStateInfo info = mAnimator.GetCurrentAnimatorStateInfo(0);
        while (true)
        {
            info = mAnimator.GetCurrentAnimatorStateInfo(0);
            // Finishes once Leave passes 60 percent of its clip; it keeps waiting if Leave never
            // plays.
            if (info.IsName("Leave") && info.normalizedTime > 0.6f)
            {
                break;
            }
            yield return null;
        }
    }

    public override void Awake()
    {
        base.Awake();
        Instance = this;
    }
}
