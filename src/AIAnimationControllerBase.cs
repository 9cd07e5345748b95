/*
 * Drives an Animator through one integer parameter named "state" that encodes a from/to pair of
 * AIAnimationState values. Awake caches the Animator and the full-path hashes of four base-layer
 * states. Each frame, Update sends a jump or slide back to run once its clip is nearly done.
 * Subclasses supply the Play methods, which do nothing here.
 */
using UnityEngine;

public class AIAnimationControllerBase : MonoBehaviour
{
    protected Animator mAnimator;

    protected int mJumpHash;
    protected int mSlideHash;
    protected int mDieHash;
    protected int mRunHash;

    void Awake()
    {
        mAnimator = GetComponent<Animator>();

        mJumpHash = Animator.StringToHash("Base Layer.Jump");
        mSlideHash = Animator.StringToHash("Base Layer.Slide");
        mDieHash = Animator.StringToHash("Base Layer.Die");
        mRunHash = Animator.StringToHash("Base Layer.Run");
    }

    /// <summary>
    /// Puts the source state above the low eight bits and the target in the low eight. For example,
    /// source 1 and target 3 give 256 + 3 = 259. The encoded pair can only be read back while the
    /// target value is below 256.
    /// </summary>
    public static int TransitionState(AIAnimationState s1, AIAnimationState s2)
    {
        int t1 = (int)s1 << 8;
        int t2 = (int)s2;
        int s = t1 + t2;
        return s;
    }

    public virtual void PlayJump()
    {

    }

    public virtual void PlaySlide()
    {
 
    }

    public virtual void PlayDie()
    {

    }

    public virtual void PlayRun()
    {

    }

    public void UpdateAction()
    {
        AnimatorStateInfo currentInfo = mAnimator.GetCurrentAnimatorStateInfo(0);
        if (currentInfo.nameHash == mJumpHash)
        {
            // At 0.99 of normalized time the clip counts as finished. Values above 1 also pass, so
            // a clip that has run past its end still triggers the switch to run.
            if (currentInfo.normalizedTime >= 0.99f)
            {
                Translate(AIAnimationState.JUMP, AIAnimationState.RUN);
            }
        }
        else if (currentInfo.nameHash == mSlideHash)
        {
            if (currentInfo.normalizedTime >= 0.99f)
            {
                Translate(AIAnimationState.SLIDE, AIAnimationState.RUN);
            }
        }
    }

    void Update()
    {
        UpdateAction();
    }

    protected void Translate(AIAnimationState s1, AIAnimationState s2)
    {
        // The parameter keeps the last encoded pair until the next Translate call.
        mAnimator.SetInteger("state", TransitionState(s1, s2));
    }
}
