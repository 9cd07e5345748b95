/*
 * Waits for a click on a boss item and then throws it at a target. Init must supply the target,
 * speed factor and callbacks before StartHandleTouch begins polling the mouse every frame. A click
 * whose raycast hits this item runs the one-shot static AfterTouchAction, the touch callback and a
 * ThrowToTarget move, then plays a sound and stops polling.
 */
using UnityEngine;
using System.Collections;
using System;

public class TouchableBossItem : MonoBehaviour
{
    public static Action AfterTouchAction;

    Transform mTarget;
    float mThrowSpeedCoef;
    Action<GameObject> mTouchAction;
    Action<GameObject> mMoveToTargetAction;

    public void Init(Transform target, float throwSpeedCoef, Action<GameObject> touchAction, Action<GameObject> moveToTargetAction)
    {
        mTarget = target;
        mThrowSpeedCoef = throwSpeedCoef;
        mTouchAction = touchAction;
        mMoveToTargetAction = moveToTargetAction;

    }
	
	void Start () 
    {
	
	}

    public void StartHandleTouch()
    {
        StartCoroutine(HandleTouch());
    }

    IEnumerator HandleTouch()
    {
        while (true)
        {
            if (Input.GetMouseButtonDown(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 1000))
                {
                    // This runs for any raycast hit, even one off this item, while the guide's
                    // StartBossOrangutan stage is unfinished.
                    if (NewComerGuide.Instance != null && !NewComerGuide.Instance.WhetherEndGuideState(NewComerGuide.GuideState.StartBossOrangutan))
                    {
                        NewComerGuideRootNode.Instance.SlicedEnd();
                    }
                    GameObject tmpObj = hit.transform.gameObject;
                    // Clicks that miss or hit another object leave the loop running for the next
                    // frame.
                    if (ExClass.IsDescendant(tmpObj.transform, transform))
                    {
                        if (AfterTouchAction != null)
                        {
                            AfterTouchAction();
                            // The action is cleared after use so only the first touched item
                            // triggers it.
                            AfterTouchAction = null;
                        }

                        if (mTouchAction != null)
                        {
                            mTouchAction(gameObject);
                        }
                        // An existing ThrowToTarget on this object or its children is reused; one
                        // is added only when none exists.
                        ThrowToTarget throwTarget = GetComponentInChildren<ThrowToTarget>();
                        if (throwTarget == null)
                        {
                            throwTarget = gameObject.AddComponent<ThrowToTarget>();
                        }
                        throwTarget.MoveToTarget(mTarget, new Vector3(0, 1, 0), 40, mThrowSpeedCoef, mMoveToTargetAction);
                        SoundManager.instance.PlayingSound("Sound_Boss2_Rebound");
                        break;
                    }
                }
            }
            yield return null;
        }
    }
}
