/*
 * Spins this object each frame around an axis at a speed in degrees per second, which Speed can
 * change mid-spin.
 */
using UnityEngine;
using System.Collections;

public class SelfRotate : ActionBase 
{
    Vector3 mAxis;
    float mSpeed;

    public float Speed
    {
        get
        {
            return mSpeed;
        }
        set
        {
            mSpeed = value;
        }
    }

    public void Rotate(Vector3 axis, float speed)
    {
        mAxis = axis;
        mSpeed = speed;
        // Stopping the coroutine by name first keeps a single spin loop running when Rotate is
        // called again.
        StopCoroutine("UpdateCoroutine");
        StartCoroutine("UpdateCoroutine");
    }
	
	IEnumerator UpdateCoroutine()
    {
        mStatus = ActionStatus.Ing;
        while (true)
        {
            transform.Rotate(mAxis, Time.smoothDeltaTime * mSpeed);

            yield return null;
        }
        
    }
}
