/*
 * Drives the main camera as a scene-wide singleton. While mbFollow is true, the FollowCamera
 * coroutine eases the camera toward a point above mCamViw and turns it toward mCamViw's parent
 * each frame. StartQQFllow instead glides the camera along a Spline, and FightFollowSmoothly
 * slides it over a fixed time before following again. The follow rate is the player's speed
 * divided by mfFollowSpeed. Start needs mCamViw assigned, because it calls SetCamDir.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CamManager : MonoBehaviour
{
	/// <summary>
	/// Object the camera chases; its parent is the point the camera looks at.
	/// </summary>
	public GameObject 	mCamViw;
	private Camera 		mMainCamera;

	private Vector3 	mFollowTransform;
	/// <summary>
	/// FollowCamera loops only while this is true, so setting it false ends the loop on its next
	/// frame.
	/// </summary>
	private bool 		mbFollow;
	private bool 		mbDir;
	/// <summary>
	/// Divisor for player speed; for example, speed 10 and follow speed 5 give a lerp factor of 2 ×
	/// deltaTime.
	/// </summary>
	private float 		mfFollowSpeed;
	[HideInInspector]
	public
	static CamManager 	Instance;
	[HideInInspector]
	public Vector3 old_pos=Vector3.zero;
	private bool m_bShake=false;
	private bool m_bActive=false;
	private Camera mEffectCamera; 
	private Vector3 targetPosition =new Vector3(0,0,0);
	private bool moveCamera = false;
	public float distance = 9.5f;
	public float ViewAngle = 15.0f;
	
	public Camera GetEffectCamera()
	{
		return mEffectCamera;
	}

	public bool getCamDir()
	{
		return mbDir;
	}
	void  Awake (){
		Instance = this;
		m_bActive =false;
	}
	
	void  Start ()
	{
		mMainCamera	= Camera.main;
		mbFollow	= false; 
		mfFollowSpeed = 5f;
		
		SetCamDir(true);
		// Extra camera made at runtime; clearing only depth at depth 0.8 lets it draw over
		// lower-depth cameras without wiping their colour.
		mEffectCamera = (new GameObject ("EffectCamera", typeof (Camera))).GetComponent<Camera>();
		mEffectCamera.transform.localPosition =new Vector3 (0, 1952368f, 0);
		mEffectCamera.clearFlags = (CameraClearFlags)(CameraClearFlags.Depth);
		mEffectCamera.depth = 0.8f;
	}

	public void StartCamFollow(float speed)
	{
		if (mCamViw == null)
			return ;

		// Setting the speed before the mbFollow check lets a loop that is already running pick up
		// the new rate on its next frame.
		SetCamFollowSpeed(speed);

		m_bActive =false;

		// Starting the coroutine only when not already following keeps repeated calls from
		// stacking follow loops.
		if (mbFollow == false)
		{
			mbFollow = true; 
			
			SetCamFollowSpeed(speed);

			StartCoroutine(FollowCamera());
		}
	}

	public Vector3 GetCameraPos()
	{
		return mCamViw.transform.position;
	}

	public void StartQQFllow(Spline pos)
	{
		if (pos == null)
			return ;
		
		// Clearing the flag ends FollowCamera so it stops pulling against the spline glide.
		mbFollow = false;
		m_bActive =true;
		StartCoroutine(QQFllowCamera(pos));
	}
	public void	SetCamFollowSpeed(float speed)
	{
		mfFollowSpeed = speed;
	}

	/// <summary>
	/// Passing true clears the flag and then goes through StartCamFollow, so following starts at
	/// speed 4; passing false ends the follow loop.
	/// </summary>
	public void setCamFollow(bool follow)
	{
		mbFollow = follow;
		if (mbFollow)
		{
			mbFollow = false;
			StartCamFollow(4);
		}
	}
	
	public void SetCamDir(bool dir)
	{
		mbDir = dir; 
		// True sets the view at z −4.5, behind and 2 up; false sets it at z 14, 3 up.
		if (mbDir)
		{
			mCamViw.transform.localPosition	= new Vector3(0, 2f, -4.5f);
		}
		else
		{
			mCamViw.transform.localPosition	= new Vector3(0, 3f, 14f);
		}
	}

	public void SetFightStartPos()
	{
		mMainCamera.transform.position = new Vector3(0, 4.4f, 5.5f);

		float cam_dis = MainPlayerController.Instance.Speed / mfFollowSpeed;
		Quaternion temp_r = Quaternion.LookRotation( mCamViw.transform.parent.position - mCamViw.transform.position );
		// A single rotation lerp step, applied once per call.
		mMainCamera.transform.rotation = Quaternion.Lerp(mMainCamera.transform.rotation,temp_r,cam_dis*Time.deltaTime);
	}

	public void FightFollowSmoothly()
	{
			Vector3 des_pos  = mCamViw.transform.position + new Vector3(0,2,-2);
			StartCoroutine(FightMoveSmoothly(mMainCamera.transform.position,des_pos));
	}
	
	/// <summary>
	/// Waits 1 s, then adds 50 equal steps 0.02 s apart; a z gap of 5 moves 0.1 per step. It adds
	/// to the current position, so another mover shifts the end point, then it resumes following at
	/// speed 5.
	/// </summary>
	IEnumerator FightMoveSmoothly(Vector3 NowVec, Vector3 DesVec)
	{
		yield return new WaitForSeconds (1);
		
		float fXTemp = (DesVec.x - NowVec.x) / 50.0f;
		float fYTemp = (DesVec.y - NowVec.y) / 50.0f;
		float fZTemp = (DesVec.z - NowVec.z) / 50.0f;
		
		int iTemp = 0;
		while (iTemp < 50)
		{
			mMainCamera.transform.position = mMainCamera.transform.position + new Vector3 (fXTemp, fYTemp, fZTemp);

			iTemp++;
			yield return new WaitForSeconds(0.02f);
		}
		Instance.StartCamFollow(5);
	}

	IEnumerator QQFllowCamera(Spline pos)
	{
		pos.GetPostionByDistance(0);
		float dis =0 ; 
		float out_tm = 0;
		// Ends within 0.1 of the spline end or after 20 s of frame time.
		while (dis + 0.1< pos.Length && out_tm < 20)
		{
			dis +=  Time.deltaTime*MainPlayerController.Instance.Speed ;
			// Moving only 2 × deltaTime of the way each frame makes the camera trail the spline
			// point.
			mMainCamera.transform.position = Vector3.Lerp(mMainCamera.transform.position,pos.GetPostionByDistance(dis) ,2*Time.deltaTime);
			out_tm += Time.deltaTime ; 
		    yield return null;
		}

		yield return null;
	}

	IEnumerator FollowCamera()
	{
		while (mbFollow)
		{
			// Aim point 4 units above the view object.
			mFollowTransform = mCamViw.transform.position + new Vector3(0 , 4f,0)  ;
			float cam_dis = MainPlayerController.Instance.Speed / mfFollowSpeed;

			mMainCamera.transform.position = Vector3.Lerp(mMainCamera.transform.position , mFollowTransform , cam_dis *Time.deltaTime);
			Quaternion mb = Quaternion.LookRotation( mCamViw.transform.parent.position -  mCamViw.transform.position );
			mMainCamera.transform.rotation = Quaternion.Lerp(mMainCamera.transform.rotation , mb, cam_dis*Time.deltaTime);

			yield return null;
		}
	}

	public void SetCameraTarget(Transform target)
	{
		// Only stores the point, raised 3 units; nothing here moves the camera.
		targetPosition = target.localPosition;
		targetPosition.y = target.localPosition.y + 3.0f ;
	}

	public void setCameraPosition(Transform target)
	{
		mMainCamera.transform.position = target.position;
	}

	/// <summary>
	/// Steps pos toward target by at most moveDis without overshooting: pos 2, target 5, moveDis 1
	/// gives 3; moveDis 4 gives 5.
	/// </summary>
	public float MoveTo(float pos, float target, float moveDis)
	{
		if(target < pos)
		{
			if(pos - moveDis < target)
				return target;
			else
				return pos - moveDis;
		}
		else if(target > pos)
		{
			if(pos + moveDis > target)
				return target;
			else
				return pos + moveDis;
		}
		else
			return pos;
	}

	public void ActiveShake(int  type)
	{
		m_bShake =true;
	}

	IEnumerator ShakeCamera()
	{
		float count=0;
		
		 
		Vector3 pos= Vector3.zero; 
				
		int step=0;
		while (count <=1)
		{
			count +=1*Time.smoothDeltaTime;
			Vector3 new_pos= pos;
			
			// The integer tenths of elapsed time flip the z offset between +0.2 and −0.2, for
			// about 1 s in total, before old_pos is restored.
			step = (int)(count*10);
			if (step %2==0)
			{
				new_pos.z += 0.2f;
			}
			else
			{
				new_pos.z -= 0.2f;
			}
			
			mMainCamera.transform.localPosition= new_pos;
			
			yield return 0;
		}
		
		mMainCamera.transform.localPosition = old_pos;
		m_bShake=false;
	}

	IEnumerator ShakeCamera2()
	{
		float count=0;
		
		
		Vector3 pos= Vector3.zero; 
		
		int step=0;
		// A shorter, stronger variant: ±0.5 for about 0.2 s.
		while (count <=0.2f)
		{
			count +=1*Time.smoothDeltaTime;
			Vector3 new_pos= pos;
			
			step = (int)(count*10);
			if (step %2==0)
			{
				new_pos.z += 0.5f;
			}
			else
			{
				new_pos.z -= 0.5f;
			}
			
			mMainCamera.transform.localPosition= new_pos;
			
			yield return 0;
		}
		
		mMainCamera.transform.localPosition = old_pos;
		m_bShake=false;
	}

}
