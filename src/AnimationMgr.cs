/*
 * Drives the player character's Animator by setting named bool, integer and float parameters for
 * lane changes, jumps, slides, rolls, flight, fights and death, and mirrors most of these calls
 * onto an optional MotoAnimationMgr. Input methods such as Left, Right, Jump and Slide read the
 * current parameters to decide whether an action is allowed, and return an AnimationResultStatus
 * telling the caller what happened. UpdateAnimationState and Update poll layer 0's current state
 * and its normalizedTime, and clear flags once a one-shot clip has played through. Update runs
 * every frame, but UpdateAnimationState must be called by the owner. Playback speed is set in
 * Start from MainPlayerController's speed and can later be raised or reset.
 */
using UnityEngine;
using System;

public class AnimationMgr : MonoBehaviour
{
	/// <summary>
	/// Singleton reference assigned in Awake; if more than one instance awakens, the last one wins.
	/// </summary>
	public static AnimationMgr instance;
	/// <summary>
	/// Replaced in Awake by the Animator on the same GameObject, so any inspector value is
	/// overwritten.
	/// </summary>
	public Animator m_anim;
	/// <summary>
	/// Extra amount added on top of m_fNorSpeed by SetNewAniIncSpeed.
	/// </summary>
	public float m_fIncSpeed; //主角特殊动画播放速度
	/// <summary>
	/// Base speed written in Start and restored by ResetAniSpeed.
	/// </summary>
	public float m_fNorSpeed; //主角正常动画播放速度
	/// <summary>
	/// Set in Start; in the scaled branch it keeps the value from before the cap of 2.
	/// </summary>
	public float DieSpeed;    //死亡播放速度

	/// <summary>
	/// Counts normal jumps; its parity picks Jump_A or Jump_B.
	/// </summary>
	private int jumpCount;
	/// <summary>
	/// Incremented on each fresh lane change in Left and Right.
	/// </summary>
	private int flyCount;
	/// <summary>
	/// True while a roll started by Rolling(3) is active; Left, Right and Jump clear it and zero
	/// Rolling.
	/// </summary>
	private bool misHuaXing;

	/// <summary>
	/// True between EnterSevenScendsRoad and ExitSevenScendsRoad; it gates the HuaXing flags set in
	/// Left, Right, Jump and FallingEnd.
	/// </summary>
	private bool mSevenSecends;


	/// <summary>
	/// Every call to this controller is guarded by a null check, so nothing is mirrored until
	/// SetMotoAnimationMgr attaches one.
	/// </summary>
	private MotoAnimationMgr m_MotoAnimationMgr;

	void Awake()
	{
		m_anim = GetComponent<Animator> ();
		jumpCount = 0;
		flyCount = 0;
		instance = this;
	}

	public void SetMotoAnimationMgr(MotoAnimationMgr mgr)
	{
		m_MotoAnimationMgr = mgr;
	}

	
	/// <summary>
	/// Clears both Left and Right, so LeftToRun and RightToRun have the same effect.
	/// </summary>
	public void LeftToRun()
	{
		m_anim.SetBool ("Right", false);
		m_anim.SetBool ("Left", false);
	}
	
	public void RightToRun()
	{
		m_anim.SetBool ("Left", false);
		m_anim.SetBool ("Right", false);
	}

	public void JumpToRun()
	{
		m_anim.SetBool ("Jump", false);
	}

	public void DoubleJumpToRun()
	{
		m_anim.SetBool ("Jump", false);
		m_anim.SetBool ("DoubleJump", false);
	}

	/// <summary>
	/// Writes 10 to the Speed parameter; Speeding writes 13.
	/// </summary>
	public void SpeedingToRun()
	{
		m_anim.SetFloat ("Speed", 10);
	}

	public void Speeding()
	{
		m_anim.SetFloat ("Speed", 13);
	}

	public void SlideToRun()
	{
		m_anim.SetBool ("Slide", false);
	}



	/// <summary>
	/// Clears Love and Loved before writing Specal; Update calls this with 0 once the Dance state
	/// has played through.
	/// </summary>
	public void doSpecalAction(int state)
	{
		m_anim.SetBool("Love", false);
		m_anim.SetBool("Loved", false);
		m_anim.SetInteger("Specal", state);
	}

	/// <summary>
	/// Exactly one of Ride, Moto and Drive becomes true for NORMAL, MOTO or AUTOCAR, and all three
	/// are false for any other ride type. Nearly every action flag is then cleared, FallingEnd is
	/// set true so Jump will accept a normal jump, and RunSpeed and FlySpeed are reset to 0.
	/// </summary>
	public void SetRun(RIDETYPE rideType)
	{
		if (m_MotoAnimationMgr != null)
		{
			m_MotoAnimationMgr.SetRun();
		}
		if(rideType == RIDETYPE.NORMAL)
		{
			m_anim.SetBool("Ride", true);
		}
		else
		{
			m_anim.SetBool("Ride", false);
		}
		if(rideType == RIDETYPE.MOTO)
		{
			m_anim.SetBool("Moto", true);
		}
		else
		{
			m_anim.SetBool("Moto", false);
		}
		if(rideType == RIDETYPE.AUTOCAR)
		{
			m_anim.SetBool("Drive", true);
		}
		else
		{
			m_anim.SetBool("Drive", false);
		}

		m_anim.SetBool("FlyDown", false);
		m_anim.SetBool("FallingEnd", true);
		m_anim.SetBool("Dead", false);
		m_anim.SetBool("FallDown", false);
		m_anim.SetBool("Jump_A", false);
		m_anim.SetBool("Jump_B", false);
		m_anim.SetBool("Slide", false);
		m_anim.SetBool("Left", false);
		m_anim.SetBool("Right", false);
		m_anim.SetBool("DoubleJump", false);
		m_anim.SetBool("Return", false);
		m_anim.SetBool("Left2", false);
		m_anim.SetBool("Right2", false);
		m_anim.SetBool("Falling", false);
		m_anim.SetBool("Flying", false);
		m_anim.SetBool("FlyEnd", false);
		m_anim.SetBool("Idle", false);
		m_anim.SetBool("HuaChan", false);
		m_anim.SetBool("StopHuaChan", false);
		ChangRunAnimation();
		SetFlyAnimation(0);
		m_anim.SetBool("HuaXingIdle", false);
		m_anim.SetBool("FlyDie", false);
		m_anim.SetBool("FlySprint", false);
		m_anim.SetBool("InFlyRoad", false);
	}

	/// <summary>
	/// The default of 0 is what SetRun relies on.
	/// </summary>
	public void ChangRunAnimation(float runSpeed = 0f)
	{
		m_anim.SetFloat("RunSpeed", runSpeed);
	}

	/// <summary>
	/// Same ride-type selection and flag reset as SetRun, but it also sets Specal to 2 and leaves
	/// RunSpeed, FlySpeed and the flight-level flags untouched.
	/// </summary>
	public void SetWalk(RIDETYPE rideType)
	{
		if (m_MotoAnimationMgr != null)
		{
			m_MotoAnimationMgr.SetRun();
		}
		if(rideType == RIDETYPE.NORMAL)
		{
			m_anim.SetBool("Ride", true);
		}
		else
		{
			m_anim.SetBool("Ride", false);
		}
		if(rideType == RIDETYPE.MOTO)
		{
			m_anim.SetBool("Moto", true);
		}
		else
		{
			m_anim.SetBool("Moto", false);
		}
		if(rideType == RIDETYPE.AUTOCAR)
		{
			m_anim.SetBool("Drive", true);
		}
		else
		{
			m_anim.SetBool("Drive", false);
		}

		m_anim.SetBool("FlyDown", false);
		m_anim.SetInteger("Specal", 2);
		m_anim.SetBool("FallingEnd", true);
		m_anim.SetBool("Dead", false);
		m_anim.SetBool("FallDown", false);
		m_anim.SetBool("Jump_A", false);
		m_anim.SetBool("Jump_B", false);
		m_anim.SetBool("Slide", false);
		m_anim.SetBool("Left", false);
		m_anim.SetBool("Right", false);
		m_anim.SetBool("DoubleJump", false);
		m_anim.SetBool("Return", false);
		m_anim.SetBool("Left2", false);
		m_anim.SetBool("Right2", false);
		m_anim.SetBool("Falling", false);
		m_anim.SetBool("Flying", false);
		m_anim.SetBool("FlyEnd", false);
		m_anim.SetBool("Idle", false);
		m_anim.SetBool("HuaChan", false);
		m_anim.SetBool("StopHuaChan", false);
	}

	/// <summary>
	/// Idle and FallingEnd are the only flags left true, Ride is forced off whatever the ride type,
	/// and the controller's slide flags are cleared.
	/// </summary>
	public void SetIdle()
	{
		m_anim.SetInteger("Specal", 0);
		m_anim.SetBool("Ride", false);
		m_anim.SetBool("FallingEnd", true);
		m_anim.SetBool("Dead", false);
		m_anim.SetBool("FallDown", false);
		m_anim.SetBool("Jump_A", false);
		m_anim.SetBool("Jump_B", false);
		m_anim.SetBool("Slide", false);
		m_anim.SetBool("Left", false);
		m_anim.SetBool("Right", false);
		m_anim.SetBool("DoubleJump", false);
		m_anim.SetBool("Return", false);
		m_anim.SetBool("Left2", false);
		m_anim.SetBool("Right2", false);
		m_anim.SetBool("Falling", false);
		m_anim.SetBool("Flying", false);
		m_anim.SetBool("FlyEnd", false);
		m_anim.SetBool("Idle", true);
		m_anim.SetBool("HuaChan", false);
		m_anim.SetBool("StopHuaChan", false);
		m_anim.SetBool("FlyDown", false);
		DoLoved(false);
		DoLove(false);
		MainPlayerController.Instance.isSlide = false;
		MainPlayerController.Instance.isSlideBuffer = false;
	}

	/// <summary>
	/// Entering flight clears Falling; leaving it with false leaves Falling as it was.
	/// </summary>
	public void Flying(bool flag)
	{
		m_anim.SetBool ("FlyDown", false);
		m_anim.SetInteger ("Rolling", 0);
		m_anim.SetInteger("Specal", 0);
		m_anim.SetBool("Flying",flag);
		if(flag){
			m_anim.SetBool("Falling", false);
		}
	}


	/// <summary>
	/// Starting and stopping use separate flags and neither call clears the other; SetRun and
	/// SetWalk reset both.
	/// </summary>
	public void StartHuachan(bool start_hua)
	{
		if (start_hua)
		{
			m_anim.SetBool("HuaChan", true);

		}
		else
		{
			m_anim.SetBool("StopHuaChan", true);
		}
	}
	/// <summary>
	/// Flag 3 starts a roll only when neither Jump_A nor Jump_B is set; otherwise the request is
	/// ignored and misHuaXing keeps its value. Any other flag ends the roll state, and 2 also runs
	/// Return first. Update calls Rolling(0) and then Return once Rolling_Finish has played
	/// through.
	/// </summary>
	public void Rolling(int flag)
	{
		if (flag == 3)
		{
			if (!m_anim.GetBool("Jump_A") && !m_anim.GetBool("Jump_B")) 
			{
				misHuaXing = true;
				m_anim.SetInteger ("Rolling", flag);
			}
		} 
		else 
		{
			misHuaXing = false;
			if(flag == 2){
				Return();
			}
			m_anim.SetInteger ("Rolling", flag);
		}
	}

	/// <summary>
	/// Only HuaXingIdle is set true; the other HuaXing flags and InFlyRoad are cleared.
	/// </summary>
	public void EnterSevenScendsRoad()
	{
		mSevenSecends = true;
		m_anim.SetBool("HuaXingIdle", true);
		m_anim.SetBool("HuaXingToRun", false);
		m_anim.SetBool("HuaXingJump", false);
		m_anim.SetBool("HuaXingDown", false);
		m_anim.SetBool("HuaXingLeft", false);
		m_anim.SetBool("HuaXingRight", false);
		m_anim.SetBool("HuaXingRight", false);
		m_anim.SetBool("HuaXingRush", false);
		m_anim.SetBool("HuaXingEnd", false);
		m_anim.SetBool("InFlyRoad", false);
	}

	/// <summary>
	/// Leaves through HuaXingToRun; Update calls this once HuaXingRush3 has played through.
	/// </summary>
	public void ExitSevenScendsRoad()
	{
		mSevenSecends = false;
		m_anim.SetBool("HuaXingIdle", false);
		m_anim.SetBool("HuaXingJump", false);
		m_anim.SetBool("HuaXingDown", false);
		m_anim.SetBool("HuaXingLeft", false);
		m_anim.SetBool("HuaXingRight", false);
		m_anim.SetBool("HuaXingRight", false);
		m_anim.SetBool("HuaXingRush", false);
		m_anim.SetBool("HuaXingToRun", true);
		m_anim.SetBool("HuaXingEnd", false);

		m_anim.SetBool("InFlyRoad", false);
	}

	/// <summary>
	/// Inside a fly road the rush plays as FlySprint; elsewhere the HuaXing rush replaces the idle
	/// pose.
	/// </summary>
	public void HuaXingRush()
	{
		if(ScenePath.Instance.mIsInFlyRoad)
		{
			m_anim.SetBool("FlySprint", true);
		}
		else
		{
			m_anim.SetBool("HuaXingRush", true);
			m_anim.SetBool("HuaXingIdle", false);
		}
	}
	
	/// <summary>
	/// Clears both rush flags, so it ends either branch of HuaXingRush.
	/// </summary>
	public void HuaXingEnd()
	{
		m_anim.SetBool("FlySprint", false);
		m_anim.SetBool("HuaXingEnd", true);
		m_anim.SetBool("HuaXingRush", false);
	}

	/// <summary>
	/// Passes true to setPlayerCanControl, then Return clears earlier action flags. Update clears
	/// Scare at normalizedTime 0.58 and passes false.
	/// </summary>
	public void Scare()
	{
		MainPlayerController.Instance.setPlayerCanControl (true);
		Return ();
		m_anim.SetBool("Scare", true);
	}

	/// <summary>
	/// Same pattern as Scare; Update ends it at normalizedTime 0.9.
	/// </summary>
	public void Bomob()
	{
		MainPlayerController.Instance.setPlayerCanControl(true);
		Return();
		m_anim.SetBool("Bomob", true);
	}

	/// <summary>
	/// Sleep, WakeUp and WakeUp2 form a chain: WakeUp2 clears Sleep, and WakeUp clears WakeUp2.
	/// </summary>
	public void Sleep()
	{
		m_anim.SetBool("Sleep", true);
	}

	public void WakeUp()
	{
		m_anim.SetBool("WakeUp", true);
		m_anim.SetBool("WakeUp2", false);
	}
	
	public void WakeUp2()
	{
		m_anim.SetBool("WakeUp2", true);
		m_anim.SetBool("Sleep", false);
	}

	/// <summary>
	/// Random.Range with int arguments excludes the upper bound, so Ready gets 1 to 4. FightWin,
	/// FightLose, Flash and Return write 0 instead.
	/// </summary>
	public void Ready()
	{
		m_anim.SetBool("Scare", false);
		m_anim.SetBool("Bomob", false);
		int ready = UnityEngine.Random.Range (1, 5);
		m_anim.SetBool("FightWin", false);
		m_anim.SetBool("FightLose", false);
		m_anim.SetBool("Flash", false);
		m_anim.SetInteger("Ready", ready);
	}

	/// <summary>
	/// The three fight results exclude each other: each one clears the other two after Return.
	/// </summary>
	public void FightWin()
	{
		Return ();
		m_anim.SetInteger("Ready", 0);
		m_anim.SetBool("FightLose", false);
		m_anim.SetBool("Flash", false);
		m_anim.SetBool("FightWin", true);
	}

	public void FightLose()
	{
		Return ();
		m_anim.SetInteger("Ready", 0);
		m_anim.SetBool("FightWin", false);
		m_anim.SetBool("Flash", false);
		m_anim.SetBool("FightLose", true);
	}

	/// <summary>
	/// Update clears Flash at normalizedTime 0.8, then passes false to setPlayerCanControl and
	/// calls Return.
	/// </summary>
	public void Flash()
	{
		Return ();
		m_anim.SetInteger("Ready", 0);
		m_anim.SetBool("FightWin", false);
		m_anim.SetBool("FightLose", false);
		m_anim.SetBool("Flash", true);
	}

	/// <summary>
	/// Shared reset used before most one-shot actions. It sets Return true, which
	/// UpdateAnimationState clears once a Return state finishes. It clears Jump_A but not Jump_B or
	/// DoubleJump.
	/// </summary>
	public void Return()
	{
		m_anim.SetInteger("Ready", 0);
		m_anim.SetBool("FightWin", false);
		m_anim.SetBool("FightLose", false);
		m_anim.SetBool("Flash", false);
		
		m_anim.SetBool("Scare", false);
		m_anim.SetBool("Bomob", false);
		if (m_MotoAnimationMgr != null)
		{
			m_MotoAnimationMgr.SetRun();
		}
		m_anim.SetBool("Left", false);
		m_anim.SetBool("Left2", false);
		m_anim.SetBool("Right", false);
		m_anim.SetBool("Right2", false);
		m_anim.SetBool("Return", true);
		m_anim.SetBool("Love", false);
		m_anim.SetBool("Loved", false);
		m_anim.SetBool("Jump_A", false);
	}

	/// <summary>
	/// Returns SUCCESS for a reversed or fresh left move, FAIL if already moving left, FLY if
	/// airborne, and SLIDE_TO_JUMP if a slide was active. Example: with Right set, Left swaps to
	/// Left and returns at once, before the airborne check.
	/// </summary>
	public AnimationResultStatus Left()
	{
		// 如果之前正在滚动，在按一次左键取消滚动
		if (misHuaXing)
		{
			misHuaXing = false;
			m_anim.SetInteger ("Rolling", 0);
			m_anim.SetBool("Slide", false);
		}
		// Set at most once until FallingEnd clears it again.
		if(mSevenSecends && !m_anim.GetBool("HuaXingLeft"))
		{
			m_anim.SetBool("HuaXingLeft", true);
		}
		if (m_anim.GetBool ("FlyDown")) 
		{
			m_anim.SetBool("FlyDown",false);
		}
		// Reversing a move keeps its level: Right becomes Left and Right2 becomes Left2.
		if (m_anim.GetBool ("Right"))
		{
			m_anim.SetBool ("Right", false);
			m_anim.SetBool ("Right2", false);
			m_anim.SetBool ("Left", true);
			if (m_MotoAnimationMgr != null)
			{
				m_MotoAnimationMgr.Left();
			}
			return AnimationResultStatus.SUCCESS;
		} 
		else if(m_anim.GetBool("Right2"))
		{
			m_anim.SetBool ("Right2", false);
			m_anim.SetBool ("Right", false);
			m_anim.SetBool ("Left2", true);
			if (m_MotoAnimationMgr != null)
			{
				m_MotoAnimationMgr.Left();
			}
			return AnimationResultStatus.SUCCESS;
		}
		
		// 已经向左移了，不再动作动作了
		if (m_anim.GetBool ("Left") || m_anim.GetBool ("Left2")) 
		{
			return AnimationResultStatus.FAIL;
		}
		if (m_anim.GetBool ("Jump_A") || m_anim.GetBool ("Jump_B") || m_anim.GetBool ("DoubleJump")) 
		{
			return AnimationResultStatus.FLY;
		}
		// With FallingEnd false, Jump will not start a normal jump until FallingEnd or another
		// reset sets it again.
		m_anim.SetBool ("FallingEnd", false);
		m_anim.SetBool ("Left2", false);
		m_anim.SetBool ("Left", true);
		m_anim.SetBool ("Right", false);

		flyCount++;

		// 如果正在滑壘,自动起跳
		if (m_anim.GetBool ("Slide")) 
		{
			return AnimationResultStatus.SLIDE_TO_JUMP;
		}
		// Reached only on a fresh move; the SLIDE_TO_JUMP return above skips the mirror call.
		if (m_MotoAnimationMgr != null)
		{
			m_MotoAnimationMgr.Left();
		}
		return AnimationResultStatus.SUCCESS;
	}
	
	
	/// <summary>
	/// Mirrors Left, except that a missing Animator returns FALSE, and the roll is cancelled only
	/// on the fresh-move path, after the slide check.
	/// </summary>
	public AnimationResultStatus Right()
	{
		if (m_anim == null) 
		{
			return AnimationResultStatus.FALSE;
		}
		if(mSevenSecends && !m_anim.GetBool("HuaXingRight"))
		{
			m_anim.SetBool("HuaXingRight", true);
		}
		if (m_anim.GetBool ("FlyDown")) 
		{
			m_anim.SetBool("FlyDown",false);
		}
		if (m_anim.GetBool ("Left")) 
		{
			m_anim.SetBool ("Right", true);
			m_anim.SetBool ("Left", false);
			m_anim.SetBool ("Left2", false);

			if (m_MotoAnimationMgr != null)
			{
				m_MotoAnimationMgr.Right();
			}
			return AnimationResultStatus.SUCCESS;
		} 
		else if (m_anim.GetBool ("Left2")) 
		{
			// Left2 maps to Right2, keeping the move's level.
			m_anim.SetBool ("Right2", true);
			m_anim.SetBool ("Left", false);
			m_anim.SetBool ("Left2", false);

			if (m_MotoAnimationMgr != null)
			{
				m_MotoAnimationMgr.Right();
			}
			return AnimationResultStatus.SUCCESS;
		}
		
		// 如正在向右移动中不处理
		if (m_anim.GetBool ("Right") || m_anim.GetBool ("Right2")) 
		{
			return AnimationResultStatus.FAIL;
		}
		if (m_anim.GetBool ("Jump_A") || m_anim.GetBool ("Jump_B") || m_anim.GetBool ("DoubleJump")) 
		{
			return AnimationResultStatus.FLY;
		}
		
		m_anim.SetBool ("FallingEnd", false);
		m_anim.SetBool ("Right", true);
		m_anim.SetBool ("Left", false);
		m_anim.SetBool ("Right2", false);

		flyCount++;
		
		// 如果正在滑壘,自动起跳
		if (m_anim.GetBool ("Slide")) 
		{
			return AnimationResultStatus.SLIDE_TO_JUMP;
		}
		if (m_MotoAnimationMgr != null)
		{
			m_MotoAnimationMgr.Right();
		}
		// 如果之前正在滚动，在按一次右键取消滚动
		if (misHuaXing) 
		{
			misHuaXing = false;
			m_anim.SetInteger ("Rolling", 0);
			m_anim.SetBool("Slide",false);
		}

		return AnimationResultStatus.SUCCESS;
	}
	
	/// <summary>
	/// The checks run in this order. A roll is cancelled, then the HuaXing jump is flagged. After
	/// that, NormalFalling allows a double jump, a lane move gives FAIL, and an existing DoubleJump
	/// gives FALSE. A single jump past half its clip becomes DOUBLE_JUMP. Only the grounded state,
	/// FallingEnd true, starts a new jump.
	/// </summary>
	public AnimationResultStatus Jump()
	{
		//如果滚动中，起跳先退出滚动
		if (misHuaXing) 
		{
			// Calling FallingEnd sets FallingEnd true, so a roll can go straight into a normal
			// jump below.
			FallingEnd ();
			misHuaXing = false;
			m_anim.SetInteger ("Rolling", 0);
			m_anim.SetBool("Slide", false);
		}
		if(mSevenSecends)
		{
			m_anim.SetBool("HuaXingJump", true);
			m_anim.SetBool("HuaXingIdle", false);
		}
		// NormalFalling is set by NormalFalling() and cleared by FallingEnd(). While it is set, a
		// jump press becomes a double jump unless the controller limits it.
		if(m_anim.GetBool("NormalFalling"))
		{
			if (!MainPlayerController.Instance.IsMainPlayerLimitAction
			    (MainPlayerLimitActionStatus.DOUBLE_JUMP)) {
				m_anim.SetBool("DoubleJump", true);
				if (m_MotoAnimationMgr != null)
				{
					m_MotoAnimationMgr.DoubleJump();
				}
				return AnimationResultStatus.DOUBLE_JUMP;
			}
			else
			{
				return AnimationResultStatus.FALSE;
			}
		}
		
		// 如果在移动状态下忽略
		if (m_anim.GetBool ("Left") || m_anim.GetBool ("Right")) 
		{
			return AnimationResultStatus.FAIL;
		}
		
		// 如果滞空状态则跳起
		if (m_anim.GetBool ("DoubleJump"))
		{
			return AnimationResultStatus.FALSE;
		}
		if (m_anim.GetBool ("Jump_A") || m_anim.GetBool ("Jump_B")) 
		{
			// normalizedTime is the fraction of the layer-0 clip played, so a second jump is
			// accepted only from the first jump's midpoint; earlier presses return FAIL.
			if (m_anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.5f) {
				if (!MainPlayerController.Instance.IsMainPlayerLimitAction
					(MainPlayerLimitActionStatus.DOUBLE_JUMP)) {
					m_anim.SetBool("DoubleJump", true);
					if (m_MotoAnimationMgr != null)
					{
						m_MotoAnimationMgr.DoubleJump();
					}
					return AnimationResultStatus.DOUBLE_JUMP;
				}
				else
				{
					return AnimationResultStatus.FALSE;
				}
			}
			return AnimationResultStatus.FAIL;
		}
		
		
		// 正常起跳
		if (m_anim.GetBool("FallingEnd")) {
			// Parity alternates the take-off: the first jump makes jumpCount 1 and plays Jump_B,
			// the second makes it 2 and plays Jump_A.
			jumpCount ++;
			if (jumpCount % 2 == 0) 
			{
				m_anim.SetBool("Jump_A", true);
			} 
			else 
			{
				m_anim.SetBool ("Jump_B", true);
			}
			m_anim.SetBool("FallingEnd", false);

			// 如果正在滑壘,自动起跳
			if (m_anim.GetBool ("Slide")) 
			{
				// Returns before the mirror call, leaving the slide-to-jump handling to the
				// caller.
				return AnimationResultStatus.SLIDE_TO_JUMP;
			}

			if (m_MotoAnimationMgr != null)
			{
				m_MotoAnimationMgr.Jump();
			}
			// 如果之前正在滚动，在按一次跳跃取消滚动
			if (misHuaXing) 
			{
				m_anim.SetInteger ("Rolling", 0);
				m_anim.SetBool("Ride",false);
			}
			return AnimationResultStatus.SUCCESS;
		}
		
		return AnimationResultStatus.FAIL;
	}
	
	
	/// <summary>
	/// Acts only when the current layer-0 state has played once, with normalizedTime at 1 or more.
	/// Lane jumps and returns end through FallingEnd. FlyLeft and FlyRight swap their move flag for
	/// FlyDown. FlyLand switches to Falling and returns FALLING. If no listed state matches, the
	/// player counts as landed when local y is below 0.2 and neither JUMP nor HORIZONTAL_MOVE is
	/// set.
	/// </summary>
	public AnimationResultStatus UpdateAnimationState()
	{
		if (m_anim.GetCurrentAnimatorStateInfo (0).IsName ("JumpLeft") || m_anim.GetCurrentAnimatorStateInfo (0).IsName ("JumpRight") ||
			m_anim.GetCurrentAnimatorStateInfo (0).IsName ("RideJumpLeft") || m_anim.GetCurrentAnimatorStateInfo (0).IsName ("RideJumpRight") ||
			m_anim.GetCurrentAnimatorStateInfo (0).IsName ("MotoLeft") || m_anim.GetCurrentAnimatorStateInfo (0).IsName ("MotoRight")) 
		{
					
			if (m_anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1) 
			{
				FallingEnd();
			}
		} 
		else if (m_anim.GetCurrentAnimatorStateInfo (0).IsName ("FlyLeft")) 
		{
			if (m_anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1) 
			{
				m_anim.SetBool("Left", false);
				m_anim.SetBool("FlyDown", true);
			}
		}
		else if (m_anim.GetCurrentAnimatorStateInfo (0).IsName ("FlyRight")) 
		{
			if (m_anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1) 
			{
				m_anim.SetBool("Right", false);
				m_anim.SetBool("FlyDown", true);
			}
		}
		else if (m_anim.GetCurrentAnimatorStateInfo (0).IsName ("FlyLeft2")) 
		{
			if (m_anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1) 
			{
				m_anim.SetBool("Left2", false);
			}
		}
		else if (m_anim.GetCurrentAnimatorStateInfo (0).IsName ("FlyRight2")) 
		{
			if (m_anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1) 
			{
				m_anim.SetBool("Right2", false);
			}
		}
		else if (m_anim.GetCurrentAnimatorStateInfo (0).IsName ("FlyLand")) 
		{
			if (m_anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1) 
			{
				m_anim.SetBool("FallingEnd", false);
				m_anim.SetBool("Falling", true);
				return AnimationResultStatus.FALLING;
			}
		}
		else if (m_anim.GetCurrentAnimatorStateInfo (0).IsName ("ReturnRight") || m_anim.GetCurrentAnimatorStateInfo (0).IsName ("ReturnLeft")
				|| m_anim.GetCurrentAnimatorStateInfo (0).IsName ("RideReturnLeft") || m_anim.GetCurrentAnimatorStateInfo (0).IsName ("RideReturnRight")
			    || m_anim.GetCurrentAnimatorStateInfo (0).IsName ("MotoReturnLeft") || m_anim.GetCurrentAnimatorStateInfo (0).IsName ("MotoReturnRight")) 
		{
			if (m_anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1) 
			{
				// Clears the flag Return() set, then resets the landing flags.
				m_anim.SetBool("Return", false);
				FallingEnd();
			}
		}
		else if(MainPlayerController.Instance.gameObject.transform.localPosition.y < 0.2
			&& !MainPlayerController.Instance.IsMainPlayerStatusSet(MainPlayerStatus.JUMP)
			&& !MainPlayerController.Instance.IsMainPlayerStatusSet(MainPlayerStatus.HORIZONTAL_MOVE))
		{
			FallingEnd();
		}
		return AnimationResultStatus.SUCCESS;
	}

	/// <summary>
	/// Negative Animator speed means clips play backwards; EndLeftOrRightJump flips it back.
	/// </summary>
	public bool IsTurnBack()
	{
		return m_anim.speed < 0;
	}
	
	/// <summary>
	/// Returns 0 outside JumpLeft and JumpRight, which EndLeftOrRightJump treats as finished when
	/// playing backwards.
	/// </summary>
	public float GetLeftJumpAnimatorTime()
	{
		if (!m_anim.GetCurrentAnimatorStateInfo (0).IsName ("JumpLeft")
		    && !m_anim.GetCurrentAnimatorStateInfo (0).IsName ("JumpRight"))
				return 0;
		return m_anim.GetCurrentAnimatorStateInfo(0).normalizedTime;
	}

	/// <summary>
	/// Forward playback ends when the jump clip reaches 1. Reverse playback ends at 0 and flips the
	/// speed sign. Example: speed -1.2 reaching time 0 returns true and leaves speed at 1.2.
	/// </summary>
	public bool EndLeftOrRightJump()
	{
		if (m_anim.speed > 0) {
						if (GetLeftJumpAnimatorTime () >= 1) {
							return true;
						}
				} 
		else 
		{
						if (GetLeftJumpAnimatorTime () <= 0) 
			{
							m_anim.speed = -m_anim.speed;
							return true;
						}
				}
		return false;
	}

	public bool IsHighJump()
	{
		return false;
	}

	public void NormalFalling()
	{
		// Also sets FallingEnd true, but Jump checks NormalFalling first, so the next press
		// becomes a double jump.
		m_anim.SetBool ("NormalFalling", true);
		m_anim.SetBool("FallingEnd", true);
	}

	/// <summary>
	/// Landing reset: clears every jump and lane-move flag and sets FallingEnd, the grounded marker
	/// Jump needs. The HuaXing move flags are cleared only during a HuaXing segment.
	/// </summary>
	public void FallingEnd()
	{
		if (m_MotoAnimationMgr != null)
		{
			m_MotoAnimationMgr.FallingEnd();
		}
		m_anim.SetBool ("NormalFalling", false);
		m_anim.SetBool("FallingEnd", true);
		m_anim.SetBool("DoubleJump", false);
		m_anim.SetBool("Jump_A", false);
		m_anim.SetBool("Jump_B", false);
		m_anim.SetBool("Dead", false);
		m_anim.SetBool("FallDown", false);
		m_anim.SetBool("Left", false);
		m_anim.SetBool("Right", false);
		m_anim.SetBool("Left2", false);
		m_anim.SetBool("Right2", false);

		if(mSevenSecends)
		{
			m_anim.SetBool("HuaXingJump", false);
			m_anim.SetBool("HuaXingRight", false);
			m_anim.SetBool("HuaXingLeft", false);
		}
	}

	/// <summary>
	/// 按道具类型输出Boss战中的死亡类型
	/// </summary>
	public void DieInTheWarOfBoss()
	{
		//被猴子，猴群触碰到死亡类型
		switch(Item.Instance.typeItem)
		{
			// Each case only writes a log line; item types not listed pass through the switch with
			// no output.
			case Item.TypeItem.BossAmonkey:
				Debug.Log("一只猴子死亡");
				break;

			case Item.TypeItem.BossJinGuBang:
				Debug.Log("金箍棒死亡");
				break;

			case Item.TypeItem.BossLotOfmonkeyFont:
				Debug.Log("群猴子前死亡");
				break;

			case Item.TypeItem.BossLotOfmonkeyBack:
				Debug.Log("群猴子后死亡");
				break;
			case Item.TypeItem.BossXiangjiao:
				Debug.Log("香蕉死亡");
				break;
		}
	}
	/// <summary>
	/// When Helper's fall-down flag is set, rolling ends and FallDown plays, and the flag is
	/// cleared so the next death uses the other branch unless it is set again. Otherwise DieType
	/// picks the variant, 1 in ITEM_MODE and 0 elsewhere, and Dead plays.
	/// </summary>
	public void Die()
	{
		if (Helper.Instance.mIsFallDownDie) {
			Rolling(0);
			m_anim.SetBool ("FallDown", true);
			Helper.Instance.mIsFallDownDie = false;
		} else {
			if(MainPlayerController.Instance.m_GameType == GAMETYPE.ITEM_MODE)
			{
				m_anim.SetFloat("DieType", 1);
			}
			else
			{
				m_anim.SetFloat("DieType", 0);
			}
			m_anim.SetInteger("Rolling", 0);
			m_anim.SetBool("Sleep", false);
			m_anim.SetBool("Dead", true);
		}
	}

	/// <summary>
	/// Returns FAIL while moving sideways or already sliding. Returns DOWN when it turns a mid-air
	/// jump into a slide. Returns SUCCESS for a grounded slide, which also starts the slide camera
	/// effect if it is not already running.
	/// </summary>
	public AnimationResultStatus Slide()
	{
		if (m_anim.GetBool("Left") || m_anim.GetBool("Right") || m_anim.GetBool("Slide"))
		{
			return AnimationResultStatus.FAIL;
		} 
		else if (m_anim.GetBool("DoubleJump") || m_anim.GetBool("Jump_A") || m_anim.GetBool("Jump_B"))
		{
			m_anim.SetBool("DoubleJump", false);
			m_anim.SetBool("Jump_A", false);
			m_anim.SetBool("Jump_B", false);
			m_anim.SetBool("Slide", true);
			if (m_MotoAnimationMgr != null)
			{
				m_MotoAnimationMgr.Slide(true);
			}
			return AnimationResultStatus.DOWN;
		}
		else 
		{
			m_anim.SetBool("Slide", true);
			if (m_MotoAnimationMgr != null)
			{
				m_MotoAnimationMgr.Slide(true);
			}
			if( CameraPosition.Instance.isSlideCamera == false )
				CameraPosition.Instance.startSlideCameraEffect();
		}
		return AnimationResultStatus.SUCCESS;
	}

	public void StopSlide()
	{
		// Only Slide and the mirror are reset; the camera effect started by Slide is left to its
		// own owner.
		m_anim.SetBool ("Slide", false);
		if (m_MotoAnimationMgr != null)
		{
			m_MotoAnimationMgr.Slide(false);
		}
	}
	
	/// <summary>
	/// Skill and SkillEnd exclude each other; IsFinishedSkill reports true once the Skill state has
	/// played through.
	/// </summary>
	public void Skill()
	{
		m_anim.SetBool ("Skill", true);
		m_anim.SetBool ("SkillEnd", false);
	}
	
	public void SkillEnd()
	{
		m_anim.SetBool ("SkillEnd", true);
		m_anim.SetBool ("Skill", false);
	}
	
	public bool IsFinishedSkill()
	{
		return (m_anim.GetCurrentAnimatorStateInfo (0).IsName ("Skill")
				&& m_anim.GetCurrentAnimatorStateInfo (0).normalizedTime >= 1);
	}

	/// <summary>
	/// 获取当前的动画重放速度
	/// </summary>
	/// <returns>The now ani S peed.</returns>
	public float GetNowAniSPeed()
	{
		return m_anim.speed;
	}

	/// <summary>
	/// 设置最新的主角动画速度
	/// </summary>
	/// <param name="value">Value.</param>
	public void SetNewAniIncSpeed(float value)
	{
		// Stores the increment and adds it to the normal speed: with m_fNorSpeed 1.2 and value 0.3
		// the Animator runs at 1.5.
		m_fIncSpeed = value;
		m_anim.speed = m_fNorSpeed + value;

	}
	
	/// <summary>
	/// 重置动画速度为标准速度
	/// </summary>
	public void ResetAniSpeed()
	{
		// m_fIncSpeed keeps its last value; only the Animator speed is reset.
		m_anim.speed = m_fNorSpeed;
	}

	#region 飞行关卡动画处理
	
	/// <summary>
	/// 设置飞行关卡加速飞行
	/// </summary>
	/// <param name="flySpeed">Fly speed.</param>
	public void SetFlyAnimation (float flySpeed)
	{
		m_anim.SetFloat("FlySpeed", flySpeed);
	}
	
	/// <summary>
	/// 设置飞行关卡上下飞动画
	/// </summary>
	/// <param name="flyUp">If set to <c>true</c> fly up.</param>
	public void SetFlyUp (bool flyUp)
	{
		// FlyUp and FlyDown are written as opposites, so exactly one of them is true after this
		// call.
		m_anim.SetBool("FlyUp", flyUp);
		m_anim.SetBool("FlyDown", !flyUp);
	}
	
	/// <summary>
	/// 设置飞行死亡动画
	/// </summary>
	public void SetFlyDie () {
		m_anim.SetBool("FlyDie", true);
	}
	
	/// <summary>
	/// 设置飞行关冲刺动画
	/// </summary>
	/// <param name="flySprint">If set to <c>true</c> fly sprint.</param>
	public void SetFlySprint (bool flySprint) {
		m_anim.SetBool("FlySprint", flySprint);
	}

	#endregion

	// Use this for initialization
	void Start () {
		
		// A controller speed of 20 or less uses a fixed 0.72 for normal and death speed.
		if (MainPlayerController.Instance.Speed <= 20)
		{
			m_fIncSpeed = 0f;
			m_anim.speed = 0.72f;
			m_fNorSpeed = m_anim.speed;
			DieSpeed = m_anim.speed;
			UnityEngine.Debug.Log("死亡3---" + m_fNorSpeed);
		}
		else if(CheckEnv.Instance.IsForceGuide == false && MainPlayerController.Instance.m_GameType != GAMETYPE.ITEM_MODE)
		{
			// Above 20, outside forced guide and ITEM_MODE, speed scales by 0.04: controller speed
			// 30 gives 1.2, and 60 gives 2.4, which is capped to 2 for m_fNorSpeed while DieSpeed
			// keeps 2.4. In the remaining cases Start leaves the speeds as they were.
			m_fIncSpeed = 0f;
			m_anim.speed = 0.04f * MainPlayerController.Instance.Speed;
			DieSpeed = m_anim.speed;
			if (m_anim.speed > 2) 
			{
				m_anim.speed = 2;
				m_fNorSpeed = m_anim.speed;
				UnityEngine.Debug.Log("死亡1---" + m_fNorSpeed);
			}
			else
			{
				m_fNorSpeed = m_anim.speed;
				UnityEngine.Debug.Log("死亡2---" + m_fNorSpeed);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// Polls layer 0 every frame and turns off Love, Loved and Dance once their state has
		// played through.
		if (m_anim.GetCurrentAnimatorStateInfo(0).IsName("Love"))
		{
			if (m_anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
			{
				DoLove(false);
			}
		}
		
		if (m_anim.GetCurrentAnimatorStateInfo(0).IsName("Loved"))
		{
			if (m_anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
			{
				DoLoved(false);
			}
		}

		if (m_anim.GetCurrentAnimatorStateInfo(0).IsName("Dance"))
		{
			if (m_anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
			{
				doSpecalAction(0);
			}
		}

		// A finished Rolling_Finish clip returns to running through Rolling(0) and then Return.
		if (m_anim.GetCurrentAnimatorStateInfo(0).IsName("Rolling_Finish"))
		{
			if (m_anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
			{
				Rolling(0);
				Return();
			}
		}
		
		if (m_anim.GetCurrentAnimatorStateInfo(0).IsName("HuaXingRush3"))
		{
			if(m_anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
			{
				ExitSevenScendsRoad();
			}
		}

		if (m_anim.GetCurrentAnimatorStateInfo(0).IsName("Scare"))
		{
			// Also checking the bool makes this fire once: Scare is cleared at once, so later
			// frames in the same state skip it.
			if(m_anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.58f  && m_anim.GetBool("Scare"))
			{
				m_anim.SetBool("Scare", false);
				//惊吓动作结束后恢复主角移动
				MainPlayerController.Instance.setPlayerCanControl(false);
				Return();
			}
		}
		
		if (m_anim.GetCurrentAnimatorStateInfo(0).IsName("Bomob"))
		{
			if(m_anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.9f && m_anim.GetBool("Bomob")) 
			{
				m_anim.SetBool("Bomob", false);
				//惊吓动作结束后恢复主角移动
				MainPlayerController.Instance.setPlayerCanControl(false);
				Return();
			}
		}
		if (m_anim.GetCurrentAnimatorStateInfo(0).IsName("Flash"))
		{
			if(m_anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.8f && m_anim.GetBool("Flash")
			  ) 
			{
				m_anim.SetBool("Flash", false);
				//惊吓动作结束后恢复主角移动
				MainPlayerController.Instance.setPlayerCanControl(false);
				Return();
			}
		}


	}
	
	
	/// <summary>
	/// DoLove and DoLoved both write Specal 0 before setting their flag; Update turns each flag off
	/// when its state has played through.
	/// </summary>
	public void DoLove(bool state)
	{
		m_anim.SetInteger("Specal", 0);
		m_anim.SetBool("Love", state);
	}
	
	public void DoLoved(bool state)
	{
		m_anim.SetInteger("Specal", 0);
		m_anim.SetBool("Loved", state);
	}
	/// <summary>
	/// Returned by Left, Right, Jump, Slide and UpdateAnimationState. FALSE comes from a missing
	/// Animator or a double jump that is refused, and FAIL from a rejected move, jump or slide.
	/// </summary>
	public enum AnimationResultStatus
	{
		SUCCESS,
		FAIL,
		FALSE,
		RETURN,
		FLY,
		SLIDE_TO_JUMP,
		DOUBLE_JUMP,
		DOWN,
		FALLING
	}
}
