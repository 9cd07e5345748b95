/*
 * Animates and moves another competitor in the fight mode and can also drive it as a simulated
 * opponent. Commands arrive through ActionCommand, which corrects the parent controller's walk
 * speed, sets animator parameters and snaps the lane x; Update then slides the model sideways or
 * along a jump arc a frame at a time and clears animator flags near the end of their clips. Item
 * effects are queued by OtherProcessFightItemBuff and drained by the BuffPool coroutine, which
 * restarts a timed coroutine per item id that changes speed and later restores it. When
 * CheckEnv.Instance.AIOpen is set, a forward raycast, trigger hits and a periodic item-sending
 * loop act for the opponent, gated by StartTri. Init must run before any buff is queued, because
 * it creates the queue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OtherPlayerAnimatorController : MonoBehaviour
{
    /// <summary>
    /// Owner whose WalkSpeed is driven here and whose local z is used as the distance run; filled
    /// from the parent transform by Init or StopGame when unassigned.
    /// </summary>
    public OtherPlayerController ParentPlayerController;
    [HideInInspector]
    public string m_strPlayerName;
    [HideInInspector]
    public bool m_bEliminate = false;
    [HideInInspector]
    public int m_PlayerId;
    [HideInInspector]
    public Transform m_WaitingPos;
    private Animator m_anim;
    /// <summary>
    /// Local position captured in Start; ResetLocalPos puts it back.
    /// </summary>
    private Vector3 m_NormalPos;
    /// <summary>
    /// Direction of the lane change in progress (-1 or 1); Update calls CaculateDisX while it is
    /// nonzero, and CaculateDisX sets it to 0 when the move is done.
    /// </summary>
    private int m_iHorizontal = 0;
    private int m_iVertical = 0;
    /// <summary>
    /// Sideways offset covered so far in the current lane change, kept within plus or minus
    /// MoveDistanceX and reset to 0 by ActionCommand.
    /// </summary>
    private float m_MovePFX = 0;
    private float m_LeftBounderX;
    private float m_fTempX;
    /// <summary>
    /// Phase flags of a jump: m_bHalf1 is set at the top of the rise and m_bHalf2 when the fall is
    /// back at 0.
    /// </summary>
    private bool m_bHalf1 = false;
    private bool m_bHalf2 = false;
    /// <summary>
    /// One lane width; GetCurPos and the lane snap in ActionCommand use the same spacing of 3.
    /// </summary>
    private float MoveDistanceX = 3;
    private float MoveDistanceY = 3;//跳起的最大高度
    private float m_MovePFY = 0;
    private float m_LeftBounderY;
    private float m_fTempY;
    private float mSpeedX = 60;
    private float mSpeedY = 10;
    /// <summary>
    /// Set*Ahead moves forward by fTempPlus and Set*Behind moves back by fTemp; their sum, 2, is
    /// the distance OtherSpeedingAtStart covers.
    /// </summary>
    private float fTemp = 0.5f;
    private float fTempPlus = 1.5f;
    private float m_fStartSpeedingTime = 5;//起步的时间
    private float m_fSecondInterval = 0.05f;
    private float m_fFightStartSpeed = 0;
    private float m_fTotalRelativePos = 0;
    private float m_fRelativePos = 0;
    [HideInInspector]
    public bool IsBreakBombCountTime = false;
    private bool m_bRide = false;
    /// <summary>
    /// Speed the simulated opponent passes to ActionCommand: 25 normally, 33 during item 6, 8 lower
    /// during item 8.
    /// </summary>
    private float curspeed = 25;
    public int AIdis = 5;
    private int AIpos = 2;
    private int AIh;
    /// <summary>
    /// Latch for raycast reactions: Update clears it when it hands a hit to AIMove, and DelayVoid
    /// sets it again after a delay.
    /// </summary>
    private bool fixstart = true;
    /// <summary>
    /// Pending item effects, filled by OtherProcessFightItemBuff and emptied by BuffPool.
    /// </summary>
    private Queue<StructBuff> m_QueBuff;


    /// <summary>
    /// Child object one unit above the model, used as the origin of the opponent's forward ray.
    /// </summary>
    private GameObject PlayerRay;
    private RaycastHit hit;
    private Ray ray;
    /// <summary>
    /// Percent chance that the opponent dodges; JudgeAIRate rewrites it every frame while the
    /// opponent is active, and JudgeAIitemId reads it to pick items.
    /// </summary>
    public int AIrate = 70;
    /// <summary>
    /// Set for 0.32 s after a zero-speed command; while set, ActionCommand leaves WalkSpeed alone
    /// so a following command cannot restart the model at once.
    /// </summary>
    private bool otherdead = false;
    private int OtherReleaseId = 0;
    private bool m_bTrackCouting = false;
    /// <summary>
    /// One queued item effect: iItemId picks the coroutine, fTime is its length in seconds and iSub
    /// is the handle from ShowItemEffect that HideEffectShow needs later.
    /// </summary>
    public struct StructBuff
    {
        public int iItemId;
        public float fTime;
        public int iSub;
    }
    void Start()
    {
        m_anim = GetComponent<Animator>();
        m_NormalPos = transform.localPosition;
        // 1.5 + 0.5 = 2 units of forward travel for the starting sprint.
        m_fRelativePos = fTempPlus + fTemp;
        // 0.05 * 2 / 5 = 0.02 units per 0.05 s step, so OtherSpeedingAtStart needs 100 steps,
        // about 5 seconds, to cover the 2 units.
        m_fFightStartSpeed = m_fSecondInterval * m_fRelativePos / m_fStartSpeedingTime;

        // Update's raycast reads PlayerRay, so the AI logic depends on Start having run.
        PlayerRay = new GameObject();
        PlayerRay.name = "PlayerRay";
        PlayerRay.transform.parent = this.transform;
        PlayerRay.transform.localPosition = new Vector3(0, 1, 0);
        PlayerRay.transform.localRotation = Quaternion.identity;
        PlayerRay.transform.localScale = Vector3.one;
    }
    public void Init()
    {
        // Resets per-round state; clearing the queue stops buffs left from an earlier round from
        // firing.
        m_bEliminate = false;
        if (ParentPlayerController == null)
        {
            ParentPlayerController = transform.parent.GetComponent<OtherPlayerController>();
        }
        if (m_QueBuff == null)
        {
            m_QueBuff = new Queue<StructBuff>();
        }
        else
        {
            m_QueBuff.Clear();
        }
        if(MainPlayerController.Instance.m_GameType == GAMETYPE.ITEM_MODE)//只有道具模式才能激活BUFF池
        {
            this.gameObject.SetActive(true);
            StartCoroutine("BuffPool");
        }
    }
    public void StopGame()
    {
        // Halts the parent and sets the animator speed to 0; in item mode StopAllCoroutines also
        // ends BuffPool, every buff timer, PvpRobot and the bomb countdown, so running buffs stop
        // before their restore steps.
        if (ParentPlayerController == null)
        {
            ParentPlayerController = transform.parent.GetComponent<OtherPlayerController>();
        }
        if (ParentPlayerController != null)
        {
            ParentPlayerController.SetStill();
        }
        RunToIdle();
        if (MainPlayerController.Instance.m_GameType == GAMETYPE.ITEM_MODE)
        {
            StopAllCoroutines();
        }
    }
    public void ResetLocalPos()
    {
        transform.localPosition = m_NormalPos;
    }
    private IEnumerator BuffPool()
	{
		// Takes at most one buff per frame, so several buffs queued together are applied over
		// consecutive frames.
		while(true)
		{
			if(m_QueBuff.Count>0)
			{
				StructBuff buff = m_QueBuff.Dequeue();
				Processbuff(buff);
			}
			yield return null;
		}
	}
	private void Processbuff(StructBuff buff)
	{
		// Coroutines are started and stopped by name, so the same item arriving again restarts its
		// timer instead of stacking, while different items run side by side; ids outside 0 to 9 do
		// nothing.
		switch(buff.iItemId)
		{
		case 0:
			StopCoroutine("SanyecaoCoroutine");
			StartCoroutine("SanyecaoCoroutine",buff);
			break;
		case 1:
			StopCoroutine("BoomCoroutine");
			StartCoroutine("BoomCoroutine",buff);
			break;
		case 2:
			StopCoroutine("DarkCloudCoroutine");
			StartCoroutine("DarkCloudCoroutine",buff);
			break;
		case 3:
			StopCoroutine("WineCoroutine");
			StartCoroutine("WineCoroutine",buff);
			break;
		case 4:
			StopCoroutine("XueqiuCoroutine");
			StartCoroutine("XueqiuCoroutine",buff);
			break;
		case 5:
			StopCoroutine("ShieldCoroutine");
			StartCoroutine("ShieldCoroutine",buff);
			break;
		case 6:
			StopCoroutine("SpeedingCoroutine");
			StartCoroutine("SpeedingCoroutine",buff);
			break;
		case 7:
			StopCoroutine("CollectCoroutine");
			StartCoroutine("CollectCoroutine",buff);
			break;
		case 8:
			StopCoroutine("UFOCoroutine");
			StartCoroutine("UFOCoroutine",buff);
			break;
        case 9:
          			StopCoroutine("DileiCoroutine");
          			StartCoroutine("DileiCoroutine",buff);
          			break;
        default:
			break;
		}
	}
	public void OtherProcessFightItemBuff(int user_id, int itemId,float fRealTime,float XPos, float YPos, float ZPos)
	{
        // Stored for the buff coroutines, which pass it to ManageBackViewCam when they end, and
        // for AIBuff.
        m_PlayerId = user_id;
        // Items 6, 2 and 9 do not switch the back-view camera on; all others do, before the shield
        // check below.
        if(itemId != 6 && itemId != 2 && itemId != 9)
        {
            FightGameController.Instance.ManageBackViewCam(user_id,true);
        }
        // An active shield blocks every item except the shield itself (5) and 9.
        if(itemId != 5 && IsShieldProtecting() && itemId != 9)
        {
            return;
        }
        int sub = 0;
        StructBuff buff = new StructBuff();
        buff.iItemId = itemId;
        buff.fTime = fRealTime;
        switch(itemId)
        {
            case 0:
            case 1:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
            Debug.Log("Other 倒计时结束 开始处理 特效！");
            sub = FightItemEffect.Instance.ShowItemEffect(transform, itemId, user_id, false, 0, 0, 0);
            buff.iSub = sub;
            break;
            // Item 2 is the only one shown at a given world position; the rest pass zeros.
            case 2:
            sub = FightItemEffect.Instance.ShowItemEffect(transform, itemId, user_id, true, XPos, YPos, ZPos);
            buff.iSub = sub;
            break;
            default:
            break;
        }
        Debug.Log("Other 倒计时结束 开始处理 buff开始！");
        // Only ids 0 to 9 are queued, matching the cases in Processbuff.
        if (itemId > -1 && itemId < 10)
        {
            m_QueBuff.Enqueue(buff);
        }
    }
    private bool IsShieldProtecting()
    {
        // The shield counts as up only while a direct child with this clone name exists and is
        // active in the hierarchy.
        Transform trans = transform.Find("Effect_dunpai(Clone)");
        if (trans != null)
        {
            return trans.gameObject.activeInHierarchy;
        }
        return false;
    }
    private bool IsAttackiveShieldProtecting()
    {
        Transform trans = transform.Find("Effect_pvp_zheshedunpai(Clone)");
        if (trans != null)
        {
            return trans.gameObject.activeInHierarchy;
        }
        return false;
    }
    private IEnumerator SanyecaoCoroutine(StructBuff buff)
    {
        // Slows the parent for fTime seconds, then restores normal speed and hides the effect.
        ParentPlayerController.Slowing();
        yield return new WaitForSeconds(buff.fTime);
        ParentPlayerController.SetNormalSpeed();
        FightItemEffect.Instance.HideEffectShow(buff.iItemId, buff.iSub);
        FightGameController.Instance.ManageBackViewCam(m_PlayerId,false);
    }
    private IEnumerator BoomCoroutine(StructBuff buff)
    {
        // Uses a fixed 1.5 s stop and ignores fTime; Flash resets the animator first, and Return
        // puts it back to running.
        ParentPlayerController.SetStill();
        Flash();
        yield return new WaitForSeconds(1.5f);
        Return();
        ParentPlayerController.SetNormalSpeed();
        FightItemEffect.Instance.HideEffectShow(buff.iItemId, buff.iSub);
        FightGameController.Instance.ManageBackViewCam(m_PlayerId,false);
    }
    private IEnumerator XueqiuCoroutine(StructBuff buff)
    {
        ParentPlayerController.SetStill();
        yield return new WaitForSeconds(buff.fTime);
        ParentPlayerController.SetNormalSpeed();
        FightItemEffect.Instance.HideEffectShow(buff.iItemId, buff.iSub);
        FightGameController.Instance.ManageBackViewCam(m_PlayerId,false);
    }
    private IEnumerator WineCoroutine(StructBuff buff)
    {
        // Stops the parent for fTime seconds in all, playing Flash after the first 0.6 s; with
        // fTime 3 the second wait is 2.4 s.
        ParentPlayerController.SetStill();
        yield return new WaitForSeconds(0.6f);
        Flash();
        yield return new WaitForSeconds(buff.fTime-0.6f);
        ParentPlayerController.SetNormalSpeed();
        FightItemEffect.Instance.HideEffectShow(buff.iItemId, buff.iSub);
        FightGameController.Instance.ManageBackViewCam(m_PlayerId, false);
    }
    private IEnumerator DileiCoroutine(StructBuff buff)
    {
        // Places three mines at x = 3, 0 and -3 (i = 0, 1, 2) at this model's z and registers each
        // in BuffProcessor.Instance.Dilei; nothing here removes them.
        for (int i = 0; i < 3; ++i)
        {
            GameObject dilei = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Effect/daoju/Effect_daoju_dilei"));
            BuffProcessor.Instance.Dilei.Add(dilei);
            dilei.transform.position = new Vector3((1-i)*3,0,this.transform.position.z);
        }
        yield return null;
    }
    private IEnumerator DarkCloudCoroutine(StructBuff buff)
    {
        // Only times the effect and hides it; the parent's speed is not touched.
        yield return new WaitForSeconds(buff.fTime);
        FightItemEffect.Instance.HideEffectShow(buff.iItemId, buff.iSub);
        FightGameController.Instance.ManageBackViewCam(m_PlayerId,false);
    }
    private IEnumerator SpeedingCoroutine(StructBuff buff)
    {
        // Raises curspeed to 33 so the opponent's later commands keep the higher speed.
        ParentPlayerController.Speeding();
        curspeed = 33;
        yield return new WaitForSeconds(buff.fTime);
        // While AIfuhuo is running it owns the speed restore, so the normal speed is not set here.
        if(!IsinFuhuo)
        {
            ParentPlayerController.SetNormalSpeed();
            curspeed = 25;
        }
        if(buff.iItemId == 6)
        {
            FightItemEffect.Instance.HideEffectShow(buff.iItemId, buff.iSub);
        }
        FightGameController.Instance.ManageBackViewCam(m_PlayerId,false);
    }
    private IEnumerator ShieldCoroutine(StructBuff buff)
    {
        // The shield effect object stays active for fTime seconds; IsShieldProtecting reads that
        // object to block other items meanwhile.
        yield return new WaitForSeconds(buff.fTime);
        FightItemEffect.Instance.HideEffectShow(buff.iItemId, buff.iSub);
        FightGameController.Instance.ManageBackViewCam(m_PlayerId,false);
    }
    private IEnumerator CollectCoroutine(StructBuff buff)
    {
        // Hides the effect after fTime without touching speed or the camera.
        yield return new WaitForSeconds(buff.fTime);
        FightItemEffect.Instance.HideEffectShow(buff.iItemId, buff.iSub);
    }
    private IEnumerator UFOCoroutine(StructBuff buff)
    {
        // Lowers speed by 8 and afterwards sets it back to a fixed 25 instead of adding 8; from 25
        // that is 17 then 25, and a restart during the effect lowers 17 to 9 before the end sets
        // 25.
        ParentPlayerController.WalkSpeed -= 8;
        curspeed -= 8;
        yield return new WaitForSeconds(buff.fTime);
        ParentPlayerController.WalkSpeed = 25;
        curspeed = 25;
        FightItemEffect.Instance.HideEffectShow(buff.iItemId, buff.iSub);
        FightGameController.Instance.ManageBackViewCam(m_PlayerId, false);
    }
    public void SetRight()
    {
        // Moves one lane width right of the current local x, marks the model as in play and starts
        // the opponent's item loop if the AI is on.
        transform.localPosition = new Vector3(transform.localPosition.x+MoveDistanceX, transform.localPosition.y, transform.localPosition.z);
        InGame = true;
        StartPvpRobot();
    }

    public void SetLeft()
    {
        transform.localPosition = new Vector3(transform.localPosition.x-MoveDistanceX, transform.localPosition.y, transform.localPosition.z);
        InGame = true;
        StartPvpRobot();
    }

    public void SetMiddle()
    {
        // Leaves the position unchanged and only marks the model in play and starts the item loop.
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
        InGame = true;
        StartPvpRobot();
    }

    public void SetLeftAhead()
    {
        // One lane left and fTempPlus (1.5) forward.
        transform.localPosition = new Vector3(transform.localPosition.x - MoveDistanceX, transform.localPosition.y, transform.localPosition.z + fTempPlus);
        InGame = true;
        StartPvpRobot();
    }
    public void SetRightAhead()
    {
        transform.localPosition = new Vector3(transform.localPosition.x + MoveDistanceX, transform.localPosition.y, transform.localPosition.z + fTempPlus);
        InGame = true;
        StartPvpRobot();
    }
    public void SetLeftBehind()
    {
        // One lane left and fTemp (0.5) back.
        transform.localPosition = new Vector3(transform.localPosition.x - MoveDistanceX, transform.localPosition.y, transform.localPosition.z - fTemp);
        InGame = true;
        StartPvpRobot();
    }
    public void SetRightBehind()
    {
        transform.localPosition = new Vector3(transform.localPosition.x + MoveDistanceX, transform.localPosition.y, transform.localPosition.z - fTemp);
        InGame = true;
        StartPvpRobot();
    }
    public void ResetAction()
    {
        // Clears every state, speed and direction parameter this class sets, so the animator
        // starts from a neutral state.
        m_anim.SetInteger("Ready", 0);
        m_anim.SetBool("FightWin", false);
        m_anim.SetBool("FightLose", false);
        m_anim.SetBool("Flash", false);

        m_anim.SetBool("Dead", false);
        m_anim.SetBool("Love", false);
        m_anim.SetBool("Loved", false);
        m_anim.SetBool("Scare", false);
        m_anim.SetBool("Bomob", false);
        m_anim.SetBool("Dance", false);

        m_anim.SetFloat("Speed", 0);
        m_anim.SetInteger("Hozirontal", 0);
        m_anim.SetInteger("Vertical", 0);
    }
    public void Ready()
    {
        // Random.Range with int bounds excludes the upper one, so the pose is 1 to 4.
        int iReady = UnityEngine.Random.Range(1, 5);
        m_anim.SetBool("FightWin", false);
        m_anim.SetBool("FightLose", false);
        m_anim.SetBool("Flash", false);
        m_anim.SetInteger("Ready", iReady);
        // Lets triggers and the raycast drive the opponent from here on.
        OpenAllAITri();
    }
    public void FightWin()
    {
        // Also stops and hides any bomb countdown and switches the opponent logic off so the model
        // stays put at the end.
        ResetAction();
        m_anim.SetInteger("Ready", 0);
        m_anim.SetBool("FightLose", false);
        m_anim.SetBool("Flash", false);
        m_anim.SetBool("FightWin", true);
        StopTrackCount();
        //再结束时停止AI运动
        StopAllAITri();
    }
    public void FightLose()
    {
        ResetAction();
        m_anim.SetInteger("Ready", 0);
        m_anim.SetBool("FightWin", false);
        m_anim.SetBool("Flash", false);
        m_anim.SetBool("FightLose", true);
        StopTrackCount();
        StopAllAITri();
    }
    public void Flash()
    {
        // ResetAction also sets Speed to 0; Update clears Flash at 80 % of the clip and calls
        // IdleToRun.
        ResetAction();
        m_anim.SetInteger("Ready", 0);
        m_anim.SetBool("FightWin", false);
        m_anim.SetBool("FightLose", false);
        m_anim.SetBool("Flash", true);
    }
    public void Return()
    {
        // Clears the hit and state flags and restores the running speed parameter, as after a
        // bomb.
        m_anim.SetInteger("Ready", 0);
        m_anim.SetBool("FightWin", false);
        m_anim.SetBool("FightLose", false);
        m_anim.SetBool("Flash", false);
        m_anim.SetBool("Dead", false);
        m_anim.SetBool("Love", false);
        m_anim.SetBool("Loved", false);
        IdleToRun();
    }
    public void Dance()
    {
        m_anim.SetBool("Love", false);
        m_anim.SetBool("Loved", false);
        m_anim.SetBool("Dance", true);
    }
    public void Thriller() { m_anim.SetBool("Scare", true); }
    public void RunToLeft() { m_anim.SetInteger("Horizontal", -1); }
    public void RunToRight() { m_anim.SetInteger("Horizontal", 1); }
    public void RunToJump() { m_anim.SetInteger("Vertical", 1); }
    public void RunToSlide() { m_anim.SetInteger("Vertical", -1); }
    public void SetDead() { m_anim.SetBool("Dead", true); }
    public void RevertVertical() { m_anim.SetInteger("Vertical", 0); }
    public void RevertHorizontal() { m_anim.SetInteger("Horizontal", 0); }
    public void IdleToRun()
    {
        // Riding uses 0.2 and running 0.1, so SetRide must be set before this for the right value.
        if (m_bRide)
            m_anim.SetFloat("Speed", 0.2f);
        else
            m_anim.SetFloat("Speed", 0.1f);
    }
    public void IdleToWalk() { m_anim.SetFloat("Speed", 0.3f); }
    public void RunToIdle() { m_anim.SetFloat("Speed", 0); }
    public void SetRide(bool bRide) { m_bRide = bRide; }
    /// <summary>
    /// Leaves riding and sets the running value 0.1 in one step.
    /// </summary>
    public void RideToRun()
    {
        m_bRide = false;
        m_anim.SetFloat("Speed", 0.1f);
    }
    public void DoLove(bool state)
    {
        m_anim.SetBool("Dance", false);
        m_anim.SetBool("Loved", false);
        m_anim.SetBool("Love", state);
    }
    public void DoLoved(bool state)
    {
        m_anim.SetBool("Dance", false);
        m_anim.SetBool("Love", false);
        m_anim.SetBool("Loved", state);
    }
    //计算总共跑的距离

    public float GetTotalDistance()
    {
        // With no parent the distance counts as 0.
        if (ParentPlayerController == null)
        {
            return 0;
        }
        return ParentPlayerController.transform.localPosition.z;
    }
    /// <summary>
    /// Applies one movement command: corrects speed, starts the sideways move or jump, sets the
    /// dead flag for iAnimator 1 and clears it for 2, may queue a bomb for 100, and snaps x to the
    /// lane roadpos the move starts from.
    /// </summary>
    public void ActionCommand(int iHorizontal, int iVertical, int iAnimator, float iSpeed, float distance,int roadpos)
    {
        //调整速度
        if (ParentPlayerController == null)
        {
            return;
        }
        // A moving command is sped up or slowed down so this model catches up with the sender's
        // distance.
        if(iSpeed != 0 && !ParentPlayerController.InStill)
        {
            redis(distance,ref iSpeed);
        }
        // A stopped parent overrides any speed in the command.
        if(ParentPlayerController.InStill)
        {
            iSpeed = 0;
        }
        //人物位置移动动画判断
        if (iHorizontal != 0)
        {
            // Starts a lane change from the snapped lane below; CaculateDisX then moves one lane
            // width over later frames.
            m_anim.SetInteger("Hozirontal", iHorizontal);
            m_MovePFX = 0;
            m_iHorizontal = iHorizontal;
        }
        if (iVertical == 1) //跳
        {
            // A jump resets both arc phases and the height offset; a slide (-1) only sets the
            // animator parameter.
            m_bHalf1 = false;
            m_bHalf2 = false;
            m_MovePFY = 0;
            m_iVertical = iVertical;
        }
        m_anim.SetInteger("Vertical", iVertical);
        //人物状态变化

        if (iAnimator == 1) { m_anim.SetBool("Dead", true); }
        else if (iAnimator == 2) { m_anim.SetBool("Dead", false);}

        // Skipped in the 0.32 s after a zero-speed command, so that command's stop holds.
        if (!otherdead && ParentPlayerController != null)
            ParentPlayerController.WalkSpeed = iSpeed;
        if(iSpeed ==0)
        {
            // Each zero-speed command starts a new 0.32 s window.
            StartCoroutine(DeadDistance());
        }
        //处理BUFF捡到
        if(iAnimator == 100)
        {
            // Code 100 queues item 1 on this model with a time of 0, which BoomCoroutine does not
            // use.
            OtherProcessFightItemBuff(m_PlayerId, 1, 0, 0, 0, 0);
        }
        // Lane 0, 1 or 2 maps to x = -3, 0 or 3; from lane 2 with iHorizontal -1 the model is
        // snapped to 3 and then slides to 0.
        transform.localPosition = new Vector3(3 * (roadpos - 1), transform.localPosition.y, transform.localPosition.z);
    }
    IEnumerator DeadDistance()
    {
        // Blocks WalkSpeed writes in ActionCommand for 0.32 s.
        otherdead = true;
        yield return new WaitForSeconds(0.32f); ;
        otherdead = false;
    }
    //AI模拟
    //判断开启AI
    private void StartPvpRobot()
    {
        // Does nothing while the AI switch is off.
        if(CheckEnv.Instance.AIOpen)
        StartCoroutine(PvpRobot());
    }
    IEnumerator PvpRobot()
    {
        // Waits 8 s, then every 5 s while the game status is FIGHTGAMING sends one item as this
        // player; item 7 is rerolled and item 1 gets a 5 s countdown.
        yield return new WaitForSeconds(8);
        while (AdminTools.Instance.m_GameStatus == APPSTATUS.FIGHTGAMING)
        {
            yield return new WaitForSeconds(5);
            OtherReleaseId = 0;
            do
            {
                OtherReleaseId = JudgeAIitemId();
            } while (OtherReleaseId == 7);
            Debug.Log("ai发送者的ID" + OtherReleaseId);
            int BombTimeCount = 0;
            if (OtherReleaseId == 1)
            {
                BombTimeCount = 5;
            }
            FightGameController.Instance.SendItemFight(OtherReleaseId,0,BombTimeCount,m_PlayerId);
        }
    }
    //强制下车
    private IEnumerator ForceDownBus()
    {
        // After 3 s the model is put back to y = 0; OnBus keeps Update from starting this more
        // than once at a time.
        yield return new WaitForSeconds(3);
        transform.localPosition = new Vector3(transform.localPosition.x, 0, transform.localPosition.z);
        OnBus = false;
    }

    /// <summary>
    /// Runs the position checks first, then the lateral and jump movement, then animator cleanup
    /// and last the opponent raycast.
    /// </summary>
    private void Update()
    {
        //强制下车
        if(transform.localPosition.y >= 3.7f && !OnBus)
        {
            OnBus = true;
            StartCoroutine(ForceDownBus());
        }
        //AI开关判断
        if(!CheckEnv.Instance.AIOpen)
        {
            StopAllAITri();
        }
        if(CheckEnv.Instance.AIOpen && InGame)
        {
            // Recomputed every frame from the gap to the main player.
            AIrate = JudgeAIRate();
        }
        //丢失位置重置
        if(GetCurPos() < 0 || GetCurPos() > 2)
        {
            transform.localPosition = new Vector3(0,transform.localPosition.y,transform.localPosition.z);
        }
        if (m_iHorizontal != 0)
        {
            CaculateDisX();
        }
        if (m_iVertical != 0)
        {
            CaculateDisY();
        }
        //人物状态更替
        if (m_anim.GetCurrentAnimatorStateInfo(0).IsName("Flash"))
        {
            // Clears each held flag once its clip has played past the given normalized time, 0.8
            // or 1.
            if (m_anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.8f && m_anim.GetBool("Flash"))
            {
                m_anim.SetBool("Flash", false);
                IdleToRun();
            }
        }
        if (m_anim.GetCurrentAnimatorStateInfo(0).IsName("RightEnd"))
        {
            if (m_anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.8f)
            {
                m_anim.SetInteger("Hozirontal", 0);
            }
        }
        if (m_anim.GetCurrentAnimatorStateInfo(0).IsName("LeftEnd"))
        {
            if (m_anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.8f)
            {
                m_anim.SetInteger("Hozirontal", 0);
            }
        }
        if (m_anim.GetCurrentAnimatorStateInfo(0).IsName("JumpEnd"))
        {
            if (m_anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
            {
                m_anim.SetInteger("Vertical", 0);
            }
        }
        if (m_anim.GetCurrentAnimatorStateInfo(0).IsName("Slide"))
        {
            if (m_anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
            {
                m_anim.SetInteger("Vertical", 0);
            }
        }
        if (m_anim.GetCurrentAnimatorStateInfo(0).IsName("Dance"))
        {
            if (m_anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.8f)
            {
                m_anim.SetBool("Dance", false);
            }
        }
        if (m_anim.GetCurrentAnimatorStateInfo(0).IsName("Love"))
        {
            if (m_anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f)
            {
                m_anim.SetBool("Love", false);
            }
        }
        if (m_anim.GetCurrentAnimatorStateInfo(0).IsName("Loved"))
        {
            if (m_anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f)
            {
                m_anim.SetBool("Loved", false);
            }
        }

        //AI逻辑
        if (CheckEnv.Instance.AIOpen && StartTri)
        {
            // The ray goes 3.5 units forward from PlayerRay; only one hit is handled until
            // fixstart is set again.
            ray = new Ray(PlayerRay.transform.position, transform.forward);
            if (Physics.Raycast(ray, out hit, 3.5f) && fixstart)
            {
                fixstart = false;
                GameObject target = hit.transform.gameObject;
                AIMove(ref target);
            }
        }
    }
    private IEnumerator DelayVoid(float time = 0.3f)
    {
        // Holds off raycast reactions for the given time, 0.3 s by default.
        fixstart = false;
        yield return new WaitForSeconds(time);
        fixstart = true;
    }
    private void AIMove(ref GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        if (StopAIMove)
        {
            return;
        }
        // Coins, speed pickups, mines and item boxes are not dodged; the AI only pauses 0.3 s.
        if (obj.tag == "Coin" ||
            obj.name == "ItemSpeedUp(Clone)" ||
            obj.name == "Effect_daoju_dilei(Clone)" ||
            obj.name == "Duizhan_daojuhezi")
        {
            StartCoroutine(DelayVoid());
            return;
        }
        // Same lane formula as GetCurPos.
        int nowx = ((int)transform.localPosition.x + 6) / 3 - 1;
        Item item = obj.GetComponent<Item>();
        if (item == null)
            return;
        //躲障碍物
        if (item.slide)
        {
            ActionCommand(0,-1,0,curspeed, GetTotalDistance(),nowx);
            StartCoroutine(DelayVoid());
            return;
        }
        if (item.jump)
        {
            ActionCommand(0,1,0, curspeed, GetTotalDistance(),nowx);
            StartCoroutine(DelayVoid());
            return; 
        }
        //躲鬼火
        AIpos = GetCurPos();
        //随机选择是否走
        if (!RandomTrue())
            return;
        // From the right lane the only move is left, from the left lane only right.
        if (AIpos == 2)
        {
            AIh = -1;
            ActionCommand(AIh, 0, 0, curspeed, GetTotalDistance(), AIpos);
            StartCoroutine(DelayVoid());
            return;
        }
        if(AIpos == 1)
        {
            // Range(0, 100) is 0 to 99, so 51 of the 100 values pick left.
            if(UnityEngine.Random.Range(0,100) <=50)
            {
                AIh = -1;
            }
            else
            {
                AIh = 1;
            }
            ActionCommand(AIh, 0, 0, curspeed, GetTotalDistance(), AIpos);
            StartCoroutine(DelayVoid());
            return;
        }
        if (AIpos == 0)
        {
            AIh = 1;
            ActionCommand(AIh, 0, 0, curspeed, GetTotalDistance(), AIpos);
            StartCoroutine(DelayVoid());
            return;
        }
    }
    //AIbuff
    private void AIBuff(int user_id, int itemId)
    {
        // Applies the item to this model itself with a 5 s time.
        OtherProcessFightItemBuff(user_id, itemId, 5, 0,0,0);
    }
    public void OtherSpeeding()
    {
        // Starts the 2-unit starting sprint.
        StartCoroutine(OtherSpeedingAtStart());
    }
    private IEnumerator OtherSpeedingAtStart()
    {
        // Moves 0.02 units every 0.05 s until 2 units are covered or the dead flag is set, then
        // resets the running total for the next use.
        while (true)
        {
            yield return new WaitForSeconds(m_fSecondInterval);
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z + m_fFightStartSpeed);
            m_fTotalRelativePos += m_fFightStartSpeed;
            if (m_fTotalRelativePos >= m_fRelativePos || m_anim.GetBool("Dead"))
            {
                m_fTotalRelativePos = 0;
                break;
            }
        }
    }
    /// <summary>
    /// Moves at 60 units per second and clamps the last step so the total is exactly one lane
    /// width; at 60 fps that is 1 unit a frame, done in 3 frames.
    /// </summary>
    private void CaculateDisX()
    {//水平移动
        if (m_iHorizontal < 0)
        {
            m_LeftBounderX = -MoveDistanceX;
            if (m_MovePFX > m_LeftBounderX)//到目标位
            {
                m_fTempX = -mSpeedX * Time.deltaTime;
                if ((m_MovePFX + m_fTempX) < m_LeftBounderX)
                {
                    // The last step is cut to what is left to the bound, so the model stops on the
                    // lane.
                    m_fTempX = m_LeftBounderX - m_MovePFX;
                    m_MovePFX = m_LeftBounderX;
                }
                else
                {
                    m_MovePFX = m_MovePFX + m_fTempX;
                }
                transform.localPosition = new Vector3(transform.localPosition.x + m_fTempX, transform.localPosition.y, transform.localPosition.z);
            }
            else
            {
                m_iHorizontal = 0;
            }
        }
        else
        {
            m_LeftBounderX = MoveDistanceX;
            if (m_MovePFX < m_LeftBounderX)
            {
                m_fTempX = mSpeedX * Time.deltaTime;
                if ((m_MovePFX + m_fTempX) > m_LeftBounderX)
                {
                    m_fTempX = m_LeftBounderX - m_MovePFX;
                    m_MovePFX = m_LeftBounderX;
                }
                else
                {
                    m_MovePFX += m_fTempX;
                }
                transform.localPosition = new Vector3(transform.localPosition.x + m_fTempX, transform.localPosition.y, transform.localPosition.z);
            }
            else
            {
                m_iHorizontal = 0;
            }
        }
    }
    private void CaculateDisY()
    {//计算垂直位移
        // Rises at 10 units per second to 3 and falls back to 0, 0.3 s each way, about 0.17 units
        // a frame at 60 fps.
        if (!m_bHalf1 || !m_bHalf2)
        {
            if (!m_bHalf1)//前半部分
            {
                m_LeftBounderY = MoveDistanceY;
                if (m_MovePFY < m_LeftBounderY)
                {
                    m_fTempY = mSpeedY * Time.deltaTime;
                    if ((m_MovePFY + m_fTempY) > m_LeftBounderY)
                    {
                        m_fTempY = m_LeftBounderY - m_MovePFY;
                        // Reaching the top clamps the offset and switches to the fall on the next
                        // frame.
                        m_MovePFY = m_LeftBounderY;
                        m_bHalf1 = true;
                    }
                    else
                    {
                        m_MovePFY += m_fTempY;
                    }
                    transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + m_fTempY, transform.localPosition.z);
                }
            }
            else if (!m_bHalf2)
            {
                m_LeftBounderY = 0;
                m_fTempY = -mSpeedY * Time.deltaTime;
                if ((m_MovePFY + m_fTempY) < m_LeftBounderY)
                {
                    // The fall is clamped at 0 so the model lands at its starting height.
                    m_fTempY = m_LeftBounderY - m_MovePFY;
                    m_MovePFY = m_LeftBounderY;
                    m_bHalf2 = true;
                }
                else
                {
                    m_MovePFY = m_MovePFY + m_fTempY;
                }
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + m_fTempY, transform.localPosition.z);
            }
        }
        else if (m_bHalf1 && m_bHalf2)
        {
            m_iVertical = 0;
        }
    }

    #region 战斗内部模拟场景的方法接口
    /// <summary>
    /// State for the bomb countdown, set by TrackCount and read by TrackCountCoroutime.
    /// </summary>
    private GameObject m_ModelObj = null;
    private Transform m_ParentTran = null;
    private Transform m_TargetTran = null;
    private float m_fTime;
    private int m_iTargetId;
    private int m_iItemId;
    private float m_fRealTime;
    public float m_fBoomCountTime = 0;
    public bool IsInCountDown = false;
    private bool m_bMine = false;
    private bool StartTri = false;
    private bool OnBus = false;
    private bool InGame = false;
    /// <summary>
    /// Bomb model, created the first time a countdown runs and reused after.
    /// </summary>
    public GameObject boom;
    /// <summary>
    /// True during AIfuhuo; SpeedingCoroutine then leaves the speed restore to AIfuhuo.
    /// </summary>
    public bool IsinFuhuo = false;
    private bool StopAIMove = false;
    /// <summary>
    /// 道具倒计时特效的显示和工作。
    /// </summary>
    public void TrackCount(GameObject Modelobj, Transform ParentTransform, Transform TargetTran, float fTime, int iTargetId, int iItemId, float fRealTime, float fBoomCountTime, bool bMine = false)
    {
        // Stores the countdown data and starts the coroutine by name so StopTrackCount can stop
        // it.
        m_ModelObj = Modelobj;
        m_ParentTran = ParentTransform;
        m_TargetTran = TargetTran;
        m_fTime = fTime;
        m_iTargetId = iTargetId;
        m_iItemId = iItemId;
        m_fRealTime = fRealTime;
        m_fBoomCountTime = fBoomCountTime;
        m_bMine = bMine;
        StartCoroutine("TrackCountCoroutime");
    }
    /// <summary>
    /// 重新计时器，炸弹的时间。
    /// StopTrackCount.
    /// 结算时候调用影藏炸弹特效
    /// </summary>
    public float StopTrackCount()
    {
        // Returns the time left so the caller can carry the countdown on.
        if (m_ModelObj != null) { m_ModelObj.SetActive(false); }
        if (boom != null) { boom.SetActive(false); }
        StopCoroutine("TrackCountCoroutime");
        return m_fBoomCountTime;
    }
    /// <summary>
    /// 协程计时器.
    /// </summary>
    private IEnumerator TrackCountCoroutime()
    {
        // With a shield active the countdown is dropped and nothing is applied.
        IsInCountDown = true;
        if (FightGameController.Instance.OtherAttackiveShieldOrShielding(m_PlayerId) == true)
        {
            IsInCountDown = false;
            yield break;
        }
        if (boom == null)
        {
            // Created 2.2 units above this model and parented to it so it follows the model.
            boom = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(FightItemEffect.Instance.GetModelPath(1)));
            boom.transform.parent = this.transform;
            boom.transform.position = this.transform.position + new Vector3(0,2.2f,0);
            boom.transform.rotation = this.transform.rotation;
        }
        else
        {
            boom.SetActive(true);
        }
        // Counts down in 0.5 s steps; from 5 the loop waits 11 times, 5.5 s, ending at -0.5.
        while (!IsBreakBombCountTime && m_fBoomCountTime >= 0)
        {
            Debug.Log("Other 倒计时开 开始处理 逻辑！" + m_fBoomCountTime);
            yield return new WaitForSeconds(0.5f);
            m_fBoomCountTime -= 0.5f;
        }
        // Only a countdown that ran out applies the item to the target; one broken off early does
        // not.
        if (m_fBoomCountTime <= 0)
        {
            Debug.Log("Other 倒计时结束 开始处理 逻辑！");
            if (boom != null)
            {
                boom.SetActive(false);
            }
            FightGameController.Instance.ProcessFightItemBuff(m_iTargetId, m_iItemId, m_fRealTime, 0, 0, 0);
            IsInCountDown = false;
            IsBreakBombCountTime = false;
        }
        IsBreakBombCountTime = false;
        IsInCountDown = false;
        boom.SetActive(false);
    }

    /// <summary>
    /// 其他玩家攻击了 有效护盾
    /// </summary>
    public bool AttackiveShieldOrShielding()
    {
        // True when either kind of shield is up.
        if (IsShieldProtecting() || IsAttackiveShieldProtecting())
        {
            return true;
        }
        return false;
    }
    public virtual void OnTriggerEnter(Collider other)
    {
        // Triggers are ignored until OpenAllAITri has run.
        if(!StartTri)
        {
            return;
        }
        if (other.name == "ground" || other.name == "Player") { return; }
        if (other.name =="FightItemEnd(Clone)")
        {
            // Disabling the end marker's collider stops a second trigger from ending the game
            // again.
            other.GetComponent<BoxCollider>().enabled = false;
            StopGame();
            MainPlayerController.Instance.StopFightGame();
            FightGameController.Instance.SendItemGameEnd();
            InGame = false;
            return;
        }
        AIDie(ref other);
    }
    private IEnumerator StopAiMove()
    {
        // Turns trigger and raycast handling off for 3 s, then back on and lets AIMove act again.
        StopAllAITri();
        yield return new WaitForSeconds(3);
        OpenAllAITri();
        StopAIMove = false;
    }
    //AI 遇到障碍物有概率跳动动画
    private void AIDie(ref Collider obj)
    {
        if (obj == null)
        {
            return;
        }
        if (CheckEnv.Instance.AIOpen == false)
        {
            return;
        }
        Item item = obj.GetComponent<Item>();
        if (item == null)
            return;
        // Slide and jump obstacles were handled by the raycast, so a touch only pauses reactions
        // for 2 s.
        if (item.slide || item.jump)
        {
            StartCoroutine(DelayVoid(2));
            return;
        }
        // This roadblock freezes the opponent logic for 3 s.
        if (obj.name == "FK_roadblock49(Clone)")
        {
            StopAIMove = true;
            StartCoroutine(StopAiMove());
            StartCoroutine(DelayVoid(2));
            return;
        }
        if (obj.name == "ItemCoin(Clone)(Clone)")
        {
            return;
        }
        // Touching the speed pickup applies item 6 to this player, touching a mine applies 9.
        if (obj.name == "ItemSpeedUp(Clone)")
        {
            AIBuff(m_PlayerId, 6);
            return;
        }
        if (obj.name == "Effect_daoju_dilei(Clone)")
        {
            AIBuff(m_PlayerId, 9);
            StartCoroutine(DelayVoid(1.5f));
            return;
        }
        //前方整体障碍物
        if (obj.gameObject.layer == LayerMask.NameToLayer("Item_Obstacle") && obj.gameObject.tag == "Item")
        {
            ActionCommand(0, 0, 1, 0, GetTotalDistance() ,GetCurPos());
            StartCoroutine(DelayVoid(1.8f));
            StartCoroutine(AIfuhuo());
        }
    }
    private IEnumerator AIfuhuo()
    {
        // Speed is held at 0 for 1.5 s; the zero-speed window from ActionCommand lasts only 0.32
        // s, so the revive command below can set speed again.
        IsinFuhuo = true;
        StopAIMove = false;
        ParentPlayerController.WalkSpeed = 0;
        yield return new WaitForSeconds(1.5f);
        IsinFuhuo = false;
        if (!ParentPlayerController.InStill)
        {
            ParentPlayerController.SetNormalSpeed();
        }
        // Code 2 clears the dead flag and restarts at the parent's normal speed.
        ActionCommand(0, 0, 2, ParentPlayerController.NormalSpeed, GetTotalDistance(), GetCurPos());
    }
    #endregion
    /// <summary>
    /// The x is truncated to an int: x = -3, 0 or 3 gives lane 0, 1 or 2; x = 2.9 gives lane 1 and
    /// x = -4 gives -1.
    /// </summary>
    private int GetCurPos()
    {
        //自身所在的row
        return ((int)transform.localPosition.x + 6) / 3 - 1;
    }
    //AI概率出现障碍物转向 效果
    private bool RandomItem(int num)
    {
        // True with num percent chance, as Range(0, 100) gives 0 to 99.
        if (UnityEngine.Random.Range(0, 100) < num)
            return true;
        else
            return false;
    }
    //影响ai生效
    private bool RandomTrue()
    {
        // True with AIrate percent chance; 100 always dodges.
        if (UnityEngine.Random.Range(0, 100) < AIrate)
            return true;
        else
            return false;
    }
    //关闭AI支配
    public void StopAllAITri()
    {
        // Turns off both trigger and raycast handling for the opponent.
        this.StartTri = false;
    }
    public void OpenAllAITri()
    {
        this.StartTri = true;
    }
    //通过距离决定当前AI概率 然后通过概率判断出道具
    public int JudgeAIRate()
    {
        // Positive when the main player is ahead; ahead gives 96 + distance % 50 capped at 100, so
        // 0, 1, 2, 3 give 96 to 99, 4 to 49 give 100 and 50 gives 96 again. Behind by less than 50
        // gives 100, further behind 80.
        int distance = (int)(MainPlayerController.Instance.transform.parent.localPosition.z - GetTotalDistance());
        if (distance >= 0)
        {
            AIrate = distance % 50 + 96;
            if (AIrate >= 100)
                return 100;
            return AIrate;
        }
        if (distance > -50)
            return 100;
        return 80;
    }
    public int JudgeAIitemId()
    {
        // At rate 100: item 6 at 60 %, else 4 at 60 % (24 % overall), else 3 (16 %); rates 97 to
        // 99 pair 6 at 60 % with one other item, and any other rate picks 0 to 9 evenly.
        if (AIrate == 100)
        {
            if (RandomItem(60))
                return 6;
            if (RandomItem(60))
                return 4;
            return 3;
        }
        if (AIrate == 99)
        {
            if (RandomItem(60))
                return 6;
            return 3;
        }
        if (AIrate == 98)
        {
            if (RandomItem(60))
                return 6;
            return 0;
        }
        if (AIrate == 97)
        {
            if (RandomItem(60))
                return 6;
            return 8;
        }
        return UnityEngine.Random.Range(0, 10);
    }
    private void redis(float rdistance,ref float riSpeed)
    {
        // The steps add up: a target 3 units ahead gives +1 +1.5 +3 = +5.5, 6 ahead gives +8.5,
        // 0.6 behind gives -1 and within 0.5 nothing changes.
        if (rdistance > GetTotalDistance() + 0.5)
        {
            riSpeed += 1;
        }
        if (rdistance < GetTotalDistance() - 0.5)
        {
            riSpeed -= 1;
        }
        if (rdistance > GetTotalDistance() + 0.8)
        {
            riSpeed += 1.5f;
        }
        if (rdistance < GetTotalDistance() - 0.8)
        {
            riSpeed -= 1.5f;
        }
        if (rdistance > GetTotalDistance() + 2)
        {
            riSpeed += 3;
        }
        if (rdistance < GetTotalDistance() - 2)
        {
            riSpeed -= 3;
        }
        if (rdistance > GetTotalDistance() + 5)
        {
            riSpeed += 3;
        }
        if (rdistance < GetTotalDistance() - 5)
        {
            riSpeed -= 3;
        }
    }
    private void ResetPosfinal(float rdistance)
    {
        // Puts the parent 1.5 units ahead of the given distance, keeping its x and y.
        ParentPlayerController.transform.localPosition = new Vector3(ParentPlayerController.transform.localPosition.x, ParentPlayerController.transform.localPosition.y, rdistance + 1.5f);
    }
}
