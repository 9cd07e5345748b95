/*
 * Small coroutine-driven tweens that move, rotate, shake or throw the GameObject they are attached
 * to. Each subclass stores its parameters, stops any running coroutine, then starts its own
 * UpdateCoroutine by name. Most of these coroutines advance a timer by Time.smoothDeltaTime each
 * frame. ActionBase's Pause, Resume and Stop act on that named coroutine and on mStatus. Only
 * MoveToAction calls a completion Action; ThrowToTarget calls its own arrival and percent
 * callbacks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ActionBase:MonoBehaviour
{
	/// <summary>
	/// Only ThrowToTarget, MoveToDirection and MoveToAction set this to Ing when their coroutine
	/// starts; the others leave it unchanged, so Pause does nothing for them.
	/// </summary>
	protected ActionStatus mStatus;
	protected Action mActionComplete;
	/// <summary>
	/// 时间
	/// </summary>
	protected float mT;
	
	/// <summary>
	/// 缩放系数
	/// </summary>
	protected float sc;
	
	public ActionStatus Status {
		get{ return this.mStatus;}
	}
	
	public bool IsPause {
		get { return this.mStatus == ActionStatus.Pause; }
	}
	
	public virtual void Pause ()
	{
		if (this.mStatus == ActionStatus.Ing) {
			this.mStatus = ActionStatus.Pause;
			// Stopping by the string name works because every subclass starts UpdateCoroutine by
			// that same name.
			this.StopCoroutine ("UpdateCoroutine");
		}
	}
	
	public virtual void Resume ()
	{
		if (this.mStatus == ActionStatus.Pause) {
			// Restarts UpdateCoroutine from its first line rather than continuing it.
			// MoveToAction, for example, re-reads its start position but keeps mT, and the
			// coroutine sets mStatus back to Ing.
			this.StartCoroutine ("UpdateCoroutine");
		}
	}
	
	public void Stop ()
	{
		this.StopAllCoroutines ();
		this.mStatus = ActionStatus.None;
	}
}

public class ThrowToTarget : ActionBase
{
	/// <summary>
	/// A callback that fires once straight-line progress from the start passes percent, a 0–1
	/// fraction of the start-to-target distance.
	/// </summary>
	class PercentCallBack
	{
		public float percent;
		public Action<GameObject> callback;
		
		public PercentCallBack (float percent, Action<GameObject> callback)
		{
			this.percent = percent;
			this.callback = callback;
		}
	}
	
	private float L;
	
	private float H;
	
	private Vector3 mDelta;
	
	private Vector3 mDeltaL;
	
	private Vector3 mStartPoint;
	
	private Transform mTarget;
	
	private Vector3 mReletiveTargetPos;
	
	private float mMovedDistance;
	
	private float mSpeed;
	
	private float mThrowAngle;
	
	private bool mbUsePhysics;
	
	private float mPhysicsTime;
	
	private float mThrowSpeedCoef;
	
	private Vector3 mDirection;
	
	private float mDistance;
	
	private Action<GameObject> mMoveToTargetAction;
	
	private List<PercentCallBack> mCallbacks = new List<PercentCallBack> ();

	float Vh { get { return mSpeed * Mathf.Cos (mThrowAngle); } }
	
	float Vv { get { return mSpeed * Mathf.Sin (mThrowAngle); } }

	public void CallbackAtPercent (float percent,Action<GameObject> callback)
	{
		mCallbacks.Add (new PercentCallBack (percent, callback));
	}
	
	public void MoveToTarget (Transform target, Vector3 relativePos, float throwAngle, float throwSpeedCoef, Action<GameObject> moveToTargetAction = null)
	{
		this.mTarget = target;
		this.mReletiveTargetPos = relativePos;
		this.mThrowAngle = throwAngle / 180.0f * Mathf.PI;
		this.mThrowSpeedCoef = throwSpeedCoef;
		this.mT = 0;
		this.mbUsePhysics = true;
		
		this.mStartPoint = this.transform.localPosition;
		
		this.mDelta = this.mTarget.transform.localPosition + this.mReletiveTargetPos - this.transform.localPosition;
		// Assigning a Vector2 to a Vector3 leaves z at 0, so x holds the horizontal x offset and y
		// holds the z offset.
		this.mDeltaL = new Vector2 (this.mDelta.x, this.mDelta.z);
		this.mSpeed = 25.0f;
		this.mPhysicsTime = mDeltaL.magnitude / Vh * 0.66f;
		// The arc is only computed, and later only applied, when mover and target share a parent,
		// because both work in local coordinates.
		if (this.transform.parent == this.mTarget.transform.parent) {
			this.mDelta = this.mTarget.transform.localPosition + this.mReletiveTargetPos - this.transform.localPosition;
			this.mDeltaL = new Vector2 (this.mDelta.x, this.mDelta.z);
			this.L = this.mDeltaL.magnitude;
			this.H = this.mDelta.y;
			// Launch speed that carries a projectile with g = 9.8 through a point L across and H
			// up, from y = x·tanθ − g·x²/(2v²cos²θ) solved for v. Example: θ = 45°, L = 10, H = 0
			// gives sqrt(980/20) = 7, and 7 / cos 45° ≈ 9.9. A target too high for the angle puts
			// a negative under the root (NaN); exactly at the limit the division is by zero.
			float speed = Mathf.Sqrt (9.8f * L * L / (2 * L * Mathf.Tan (this.mThrowAngle) - 2 * H)) / Mathf.Cos (this.mThrowAngle);
			if (float.IsNaN (speed) || float.IsInfinity (speed)) {
				// No valid arc exists, so UpdateCoroutine eases toward the target with Lerp
				// instead.
				this.mbUsePhysics = false;
			} else {
				this.mSpeed = speed;
			}
		}
		
		
		this.mMoveToTargetAction = moveToTargetAction;
		this.StopAllCoroutines ();
		this.StartCoroutine ("UpdateCoroutine");
	}
	
	int PercentCallBackComparator (PercentCallBack c1, PercentCallBack c2)
	{
		if (c1.percent > c2.percent) {
			return 1;
		} else if (c1.percent == c2.percent) {
			return 0;
		}
		return -1;
	}
	
	IEnumerator UpdateCoroutine ()
	{
		this.mStatus = ActionStatus.Ing;
		
		float totalDistance = Vector3.Distance (mStartPoint, this.mTarget.transform.localPosition + mReletiveTargetPos);
		
		mCallbacks.Sort (PercentCallBackComparator);
		
		while (true) {
			
			// Arrival is tested on world positions within 1 unit, while movement works on local
			// ones; mReletiveTargetPos is added in both spaces.
			if ((this.transform.position - (this.mTarget.transform.position + mReletiveTargetPos)).magnitude < 1f) {
				
				if (this.mMoveToTargetAction != null) {
					
					this.mMoveToTargetAction.Invoke (this.gameObject);
				}
				
				break;
			}
			
			if (this.transform.parent == this.mTarget.transform.parent) {
				
				if (mbUsePhysics) {
					
					this.mT += this.mThrowSpeedCoef * Time.smoothDeltaTime;
					
					// Height from vt − ½gt² with g = 9.8. mThrowSpeedCoef scales how fast the
					// simulated time runs; for example, 2 plays the arc at double speed.
					float dh = (Vv - 4.9f * this.mT) * this.mT;
					
					Vector2 dl = Vh * this.mDeltaL.normalized * this.mT;
					
					this.transform.localPosition = this.mStartPoint + new Vector3 (dl.x, dh, dl.y);
				} else {
					
					Debug.Log ("not use phy");
					
					// Each frame covers a smoothDeltaTime fraction of the remaining gap, so the
					// object slows as it nears and relies on the 1-unit arrival check to stop.
					this.transform.localPosition = Vector3.Lerp (this.transform.localPosition, this.mTarget.localPosition + this.mReletiveTargetPos, Time.smoothDeltaTime);
				}
			}
			
			float curDistance = Vector3.Distance (this.mStartPoint, this.transform.localPosition);
			
			float curPercent = curDistance / totalDistance;
			
			PercentCallBack cb = null;
			
			if (mCallbacks.Count > 0) {
				
				cb = mCallbacks [0];
				
			}
			
			// Only the lowest pending percent is checked, so at most one callback fires per frame
			// even if several thresholds were passed.
			if (cb != null && curPercent > cb.percent) {
				
				cb.callback (this.gameObject);
				
				this.mCallbacks.RemoveAt (0);
				
				
			}
			
			yield return null;
		}
		
		
	}
}

public class MoveToDirection:ActionBase
{
	private Vector3 mDir;
	
	private bool mIsLocal;
	
	private float mSpeed;
	
	private float mDistance;
	
	public void MoveTo (Vector3 dir, float speed, float distance, bool isLocal = true)
	{
		this.mDir = dir.normalized;
		this.mIsLocal = isLocal;
		this.mSpeed = speed;
		this.mDistance = distance;
		this.StopAllCoroutines ();
		// Duration the move needs; for example, distance 10 at speed 5 gives 2 seconds. The loop
		// runs until mT exceeds it, so the last frame can slightly overshoot the distance.
		this.sc = mDistance / mSpeed;
		this.mT = 0;
		this.StartCoroutine ("UpdateCoroutine");
	}
	
	IEnumerator UpdateCoroutine ()
	{
		this.mStatus = ActionStatus.Ing;
		
		while (this.mT <= sc) {
			this.mT += Time.smoothDeltaTime;
			if (this.mIsLocal) {
				this.transform.localPosition += mDir * this.mSpeed * Time.smoothDeltaTime;
			} else {
				this.transform.position += mDir * this.mSpeed * Time.smoothDeltaTime;
			}
			
			yield return null;
		}
		this.mStatus = ActionStatus.None;
	}
}

public class MoveToAction : ActionBase
{
	private Vector3 mPostion;
	
	public void MoveToWithTime (Vector3 position, float time, Action actionComplete = null)
	{
		this.mActionComplete = actionComplete;
		this.mPostion = position;
		this.sc = time;
		this.StopAllCoroutines ();
		this.mT = 0;
		this.StartCoroutine ("UpdateCoroutine");
	}
	
	public void MoveToWithSpeed (Vector3 position, float speed, Action actionComplete = null)
	{
		// Converts speed to a duration; for example, points 10 units apart at speed 5 take 2
		// seconds.
		float time = (this.transform.localPosition - position).magnitude / speed;
		this.MoveToWithTime (position, time, actionComplete);
	}
	
	IEnumerator UpdateCoroutine ()
	{
		this.mStatus = ActionStatus.Ing;
		// The start point is read when the coroutine begins, so the tween runs from wherever the
		// object is at that moment.
		Vector3 oldPos = this.transform.localPosition;

		while (this.mT <= sc) {
			this.mT += Time.smoothDeltaTime;
			// mT/sc can pass 1 on the last frame; Vector3.Lerp clamps it, so the object ends
			// exactly on the target.
			this.transform.localPosition = Vector3.Lerp (oldPos, mPostion, mT / sc);
			yield return null;
		}
		this.mStatus = ActionStatus.None;

		if (this.mActionComplete != null) {
			this.mActionComplete ();
		}
	}
}

public class RotateToAction : ActionBase
{
	private float mTime;
	
	private Vector3 mEuler;
	
	public void RotateTo (Vector3 euler, float time)
	{
		this.mEuler = euler;
		this.mTime = time;
		this.StopAllCoroutines ();
		this.StartCoroutine ("UpdateCoroutine");
	}
	
	IEnumerator UpdateCoroutine ()
	{
		float t = 0;
		Quaternion oldEuler = this.transform.localRotation;
		Quaternion toEuler = Quaternion.Euler (mEuler);
		while (t < this.mTime) {
			t += Time.smoothDeltaTime;
			this.transform.localRotation = Quaternion.Lerp (oldEuler, toEuler, t / this.mTime);
			yield return null;
		}
		this.transform.localRotation = toEuler;
	}
}

public class RotationShakeAction : ActionBase
{
	
	private float mTime;
	
	private Vector3 mAmount;
	
	public void RotationShake (Vector3 amount, float time)
	{
		this.mAmount = amount;
		this.mTime = time;
		this.StopAllCoroutines ();
		this.StartCoroutine ("UpdateCoroutine");
	}
	
	IEnumerator UpdateCoroutine ()
	{
		float t = 0;
		Vector3 oldEuler = this.transform.localRotation.eulerAngles;
		while (t < this.mTime) {
			
			// Picks a fresh random offset within ±amount on each axis every frame and applies it
			// to the starting angles without accumulating; the start rotation is restored at the
			// end.
			Vector3 delta = new Vector3 (UnityEngine.Random.Range (-this.mAmount.x, this.mAmount.x), UnityEngine.Random.Range (-this.mAmount.y, this.mAmount.y), UnityEngine.Random.Range (-this.mAmount.z, this.mAmount.z));
			t += Time.smoothDeltaTime;
			this.transform.localRotation = Quaternion.Euler (oldEuler + delta);
			
			yield return null;
		}
		this.transform.localRotation = Quaternion.Euler (oldEuler);
	}
	
}

public class JumpAction : ActionBase
{
	private float mHeight;
	
	private float mTime;
	
	public void Jump (float height, float time)
	{
		this.mHeight = height;
		this.mTime = time;
		this.StopAllCoroutines ();
		this.StartCoroutine ("UpdateCoroutine");
	}
	
	IEnumerator UpdateCoroutine ()
	{
		float tt = 0;
		Vector3 oldPos = this.transform.localPosition;
		while (tt < this.mTime) {
			// Only y varies: each frame picks a random offset within ±height around the starting
			// y. Random.Range(0, 0) is the int overload and returns 0.
			Vector3 delta = new Vector3 (UnityEngine.Random.Range (0, 0), UnityEngine.Random.Range (-this.mHeight, this.mHeight), UnityEngine.Random.Range (0, 0));
			tt += Time.smoothDeltaTime;
			this.transform.localPosition = new Vector3 (this.transform.localPosition.x, oldPos.y + delta.y, this.transform.localPosition.z);
			yield return null;
		}
		this.transform.localPosition = new Vector3 (this.transform.localPosition.x, oldPos.y, this.transform.localPosition.z);
	}
}

public class FreeFallAction : ActionBase
{
	
	public void Fall ()
	{
		
		this.StopAllCoroutines ();
		
		this.StartCoroutine ("UpdateCoroutine");
		
	}
	
	IEnumerator UpdateCoroutine ()
	{
		
		float t = 0;
		
		float H = this.transform.localPosition.y;
		
		if (H > 0) {
			
			// Fall time for g = 10 from height H; for example, H = 20 gives 2 seconds. y then
			// follows H − 5t² and is snapped to 0 at the end; objects at or below y = 0 don't
			// move.
			float time = Mathf.Sqrt (2 * H / 10);
			while (t < time) {
				
				t += Time.smoothDeltaTime;
				
				this.transform.localPosition = new Vector3 (this.transform.localPosition.x, H - 5 * t * t, this.transform.localPosition.z);
				
				yield return null;
			}
			
			this.transform.localPosition = new Vector3 (this.transform.localPosition.x, 0, this.transform.localPosition.z);
		}
	}
}
	
public class UIFlight:ActionBase
{
	private Vector3 moldpos;
	
	private float mpausetime;
	
	private float mtime;
	
	public void FlewInto (Vector3 oldpos, float pausetime, float time)
	{
		this.moldpos = oldpos;
		this.mpausetime = pausetime;
		this.mtime = time;
		this.StopAllCoroutines ();
		this.StartCoroutine ("UpdateCoroutine");
	}
	
	IEnumerator UpdateCoroutine ()
	{
		// Starts from the current position. The target is always 150 left and 50 down from it,
		// with z set to 0, and is reached after mtime seconds.
		moldpos = this.transform.localPosition;
		float mt = 0;
		float to_origindis = Vector3.Distance (this.transform.localPosition, new Vector3 (0, 0, 0));
		Vector3 targetvec = new Vector3 (this.transform.localPosition.x - 150, this.transform.localPosition.y - 50, 0);
		while (mt <= mtime) {
			mt += Time.smoothDeltaTime;
			this.transform.localPosition = Vector3.Lerp (moldpos, targetvec, mt / mtime);
			
			yield return null;
		}
	}
}
