/*
 * Runs a slice quick-time event on a thrown boss object. WaitForSlice prepares four child pieces
 * as gravity-free rigidbodies, locks player input and starts a per-frame coroutine. While the
 * supplied validator returns true, a trail effect follows the pointer, and dragging across this
 * object's layer marks a hit. On a hit the throw and spin components pause, the static one-shot
 * AfterHitAction runs, and Posui pushes the pieces apart before dropping them under gravity.
 * Player input is unlocked when the coroutine ends, with or without a hit.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class QTESliceObject : ActionBase 
{
    public static Action AfterHitAction;
    ThrowToTarget mThrowToTarget;
    SelfRotate mSelfRotate;

    Camera mUICamera;
    GameObject mTailEffect;
    Func<bool> mValidateFunc;
    Vector3 mCurrentPos;
    TouchStatus mTouchStatus;

    float mPreviousAngle;
    float mPreviousSelfRotateSpeed;
    float mCurrentSelfRotateSpeed;
    bool mIsSlice;
    List<Transform> mSubObjects = new List<Transform>();
    int[] mUpIndex = { 1, 2 };
    int[] mDownIndex = { 3, 4 };

    public void WaitForSlice(Func<bool> validateFunc)
    {
        mValidateFunc = validateFunc;
        mUICamera = GameObject.Find("/UI/Camera").GetComponent<Camera>();

        if (mTailEffect == null)
        {
            mTailEffect = Instantiate(Resources.Load("Prefabs/Effect/Boss/Effect_tuowei")) as GameObject;
        }

        // Children named 1 to 4 are gathered only on the first call, so later calls reuse the same
        // rigidbodies.
        if (mSubObjects.Count == 0)
        {
            for (int i = 1; i <= 4; i++)
            {
                Debug.Log(i);
                GameObject tmpObj = ExClass.FindDescendant(transform, i.ToString()).gameObject;
                Rigidbody body = tmpObj.AddComponent<Rigidbody>();
                body.mass = 1;
                body.angularDrag = 0.05f;
                body.useGravity = false;
                mSubObjects.Add(tmpObj.transform);
            }
        }

        mT = 0;

        mThrowToTarget = GetComponent<ThrowToTarget>();
        mSelfRotate = GetComponent<SelfRotate>();

        if (MainPlayerController.Instance != null)
        {
            MainPlayerController.Instance.IsLimitInput = true;
        }
        mIsSlice = false;

        // The coroutine is started by name, so the method must keep the name UpdateCoroutine.
        StartCoroutine("UpdateCoroutine");
    }

    IEnumerator UpdateCoroutine()
    {
        mTouchStatus = TouchStatus.NotTouch;
        bool isHit = false;
        if (!mIsSlice)
        {
            while (mValidateFunc())
            {
                Vector3 mousePos = Input.mousePosition;
                Vector3 screenPos = mUICamera.ScreenToWorldPoint(new Vector3(mousePos.x, mousePos.y, -1));
                mTailEffect.transform.position = new Vector3(screenPos.x, screenPos.y, -1);

                if (Input.GetMouseButtonDown(0))
                {
                    mCurrentPos = Input.mousePosition;
                    mTouchStatus = TouchStatus.TouchBegin;
                }

                // The press frame also counts as held, so TouchBegin becomes Touching on that same
                // frame and raycasting starts from the next one.
                if (Input.GetMouseButton(0))
                {
                    float angle = CalculateAngle.GetAngle(mCurrentPos, Input.mousePosition);

                    mCurrentPos = Input.mousePosition;
                    if (mTouchStatus == TouchStatus.TouchBegin)
                    {
                        mTouchStatus = TouchStatus.Touching;
                    }
                    else if (mTouchStatus == TouchStatus.Touching)
                    {
                        Ray ray = Camera.main.ScreenPointToRay(mCurrentPos);
                        // Only colliders on this object's own layer within 100 units count, and
                        // once set, isHit stays true for the rest of the event.
                        if (Physics.Raycast(ray, 100, 1 << gameObject.layer))
                        {
                            isHit = true;
                        }
                    }
                    mPreviousAngle = angle;
                }

                // Release ends the loop only after a hit; releasing without one lets the player
                // try again while the validator holds.
                if (Input.GetMouseButtonUp(0))
                {
                    if(isHit)
                    {
                        Debug.Log("TouchEnd");
                        mTouchStatus = TouchStatus.TouchEnd;
                        break;
                    }
                }

                yield return null;
            }
        }

        if (!isHit)
        {
        }

        else
        {
            // This branch is reached on any hit, including one where the validator turned false
            // before the button was released.
            if (mThrowToTarget != null)
            {
                mThrowToTarget.Pause();
            }

            if (mSelfRotate != null)
            {
                mSelfRotate.Pause();
            }

            if (AfterHitAction != null)
            {
                AfterHitAction();
                // The action is cleared after one call so a later slice does not repeat it.
                AfterHitAction = null;
            }

            StartCoroutine(Posui());
           
        }

        // Runs on both outcomes, undoing the input lock taken in WaitForSlice.
        if (MainPlayerController.Instance != null)
        {
            MainPlayerController.Instance.IsLimitInput = false;
        }
    }

    private IEnumerator Posui()
    {
        Debug.Log("Posui");
        // Each piece gets an impulse of 5 along its own local axis: piece 0 toward -Z, 1 toward
        // -X, 2 toward +Z and 3 toward +X, spreading the four apart.
        for (int i = 0; i < mSubObjects.Count; i++)
        {
            float coef = 5;
            switch (i)
            {
                case 0:
                    mSubObjects[i].GetComponent<Rigidbody>().AddRelativeForce(new Vector3(0, 0, -1) * coef, ForceMode.Impulse);
                    break;
                case 1:
                    mSubObjects[i].GetComponent<Rigidbody>().AddRelativeForce(new Vector3(-1, 0, 0) * coef, ForceMode.Impulse);
                    break;
                case 2:
                    mSubObjects[i].GetComponent<Rigidbody>().AddRelativeForce(new Vector3(0, 0, 1) * coef, ForceMode.Impulse);
                    break;
                case 3:
                    mSubObjects[i].GetComponent<Rigidbody>().AddRelativeForce(new Vector3(1, 0, 0) * coef, ForceMode.Impulse);
                    break;
            }
        }

        // Gravity is enabled only 0.2 seconds later, so the pieces first fly apart without
        // falling.
        yield return new WaitForSeconds(0.2f);
        FallDown();
    }

    private void FallDown()
    {
        Debug.Log("FallDown");
        for (int i = 0; i < mSubObjects.Count; i++)
        {
            mSubObjects[i].GetComponent<Rigidbody>().useGravity = true;
        }
    }

}
