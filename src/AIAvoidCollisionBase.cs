/*
 * Holds shared state for AI obstacle avoidance. UpdateLogic binds the runner object, its parent
 * transform, its animation controller and a raycast mask for the Item_Obstacle layer, so it must
 * run before these fields are used. Action status flags combine as bits.
 */
using UnityEngine;

public class AIAvoidCollisionBase : MonoBehaviour
{       
    protected GameObject mAIPlayer;
    protected Transform mAIRoadPos;
	protected AIAnimationControllerBase mAiAnimationController;

	protected LayerMask mMask;

    protected AIActionStatus mAIActionStatus;

    public void SetActionStatus(AIActionStatus s)
    {
        // OR adds the flag while keeping the others, so AIActionStatus works as a bit-flag set.
        mAIActionStatus |= s;
    }

    public void UnSetActionStatus(AIActionStatus s)
    {
        if (IsActionStatusSet(s))
        {
            // Clears only the bits of s.
            mAIActionStatus &= ~s;
        }
    }

    public bool IsActionStatusSet(AIActionStatus s)
    {
        return (mAIActionStatus & s) == 0 ? false : true;
    }

    public virtual void UpdateLogic(GameObject go)
    {
        mAIPlayer = go;
        mAIRoadPos = mAIPlayer.transform.parent;
		mAiAnimationController = mAIPlayer.GetComponent<AIAnimationControllerBase> ();

		mMask = 1 << LayerMask.NameToLayer ("Item_Obstacle");
    }
}
