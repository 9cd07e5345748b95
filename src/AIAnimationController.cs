/*
 * Forwards jump, die and slide requests to the animator only from allowed current states: jump and
 * die from run or slide, slide from run or jump. Each request reads the base layer's current state
 * hash, compares it with hashes cached by the base class, and sets the transition through
 * Translate. Any other current state ignores the request.
 */
using UnityEngine;

public class AIAnimationController : AIAnimationControllerBase
{
    public override void PlayJump()
    {
        if (mAnimator.GetCurrentAnimatorStateInfo(0).nameHash == mRunHash)
        {
            Translate(AIAnimationState.RUN, AIAnimationState.JUMP);
        }
        else if (mAnimator.GetCurrentAnimatorStateInfo(0).nameHash == mSlideHash)
        {
            Translate(AIAnimationState.SLIDE, AIAnimationState.JUMP);
        }
    }

    /// <summary>
    /// Nothing is set here; the animator goes back to run through UpdateAction in the base class
    /// once a jump or slide clip ends.
    /// </summary>
    public override void PlayRun()
    {
    }

    public override void PlayDie()
    {
        if (mAnimator.GetCurrentAnimatorStateInfo(0).nameHash == mRunHash)
        {
            Translate(AIAnimationState.RUN, AIAnimationState.DIE);
        }
        else if (mAnimator.GetCurrentAnimatorStateInfo(0).nameHash == mSlideHash)
        {
            Translate(AIAnimationState.SLIDE, AIAnimationState.DIE);
        }
    }

    public override void PlaySlide()
    {
        if (mAnimator.GetCurrentAnimatorStateInfo(0).nameHash == mRunHash)
        {
            Translate(AIAnimationState.RUN, AIAnimationState.SLIDE);
        }
        else if (mAnimator.GetCurrentAnimatorStateInfo(0).nameHash == mJumpHash)
        {
            Translate(AIAnimationState.JUMP, AIAnimationState.SLIDE);
        }
    }
}
