/*
 * Turns a slot dial about its z axis so it lands on a numbered segment, then reports the prize.
 * SpinTo resets the state and starts a spin. Update drives spinUpdate, which speeds the dial up
 * until half the given time has passed and then hands the remaining time to GoToStop.
 * gotoStopUpdate covers the leftover angle, snaps the dial onto the segment and calls
 * stopSpinLogic, which shows the prize and re-enables the start button through ShopDouDou. Callers
 * can poll IsStop and getSlotNo for the result.
 */
using UnityEngine;

public class SpinSlot : MonoBehaviour {
	public enum SPIN_STATE
	{
		ST_ACCELERATION = 0,
		ST_CONSTANT=1,
		ST_DEACCELERATION = 2,
		ST_STOP = 3,
	}
	private float m_CurrentRotation;
	private float m_CurSpinSpeed;//当前旋钮旋转速度
	/// <summary>
	/// Degrees per second added each second. From rest, the dial reaches the 150 maximum after
	/// about one second.
	/// </summary>
	private float _Acceleration = 150f;//旋钮角加速度
	public int m_DecelerationRound = 2;//减速需要转的旋转数
	public float m_MaxSpinSpeed = 150f;//旋钮最大转动速度
	public float m_MinSpinSpeed = 3f;//旋钮最小转动速度
	private SPIN_STATE m_SpinState = SPIN_STATE.ST_STOP;

	private int m_No = -1;			//对应的数字
	private float m_RemainRotation = 0.0f;	//剩余需要转的角度
	private float _fAglPerNo=0.0f;
	private bool m_bClockwise = true;		//true-顺时针，false-逆时针

    private bool _isSpin=false;
    private bool _isGoToStop=false;
    private float _fTotalSpinTime=0.0f;
    private float _fTotalGoToStopTime=0.0f;
    private float m_AglDistance=0.0f;
    private float _fCurSpinTime=0.0f;
    private float _fBeginStopTime=0.0f;
    public GameObject _rootShop=null;
    public GameObject _slotBase=null;
    public int _slotItemNum=10;
    
    public int getSlotNo()
    {
        return m_No;
    }

    /// <summary>
    /// Clears the timers and phase flags but leaves m_No, the spin direction and the dial's current
    /// angle untouched.
    /// </summary>
    public void Reset(){
		m_CurSpinSpeed=0.0f;
        _isSpin=false;
        _isGoToStop=false;
        _fTotalSpinTime=0.0f;
        _fTotalGoToStopTime=0.0f;
        m_AglDistance=0.0f;
        _fCurSpinTime=0;
        _fBeginStopTime=0;
	}
    
    public void StartSpinTo()
    {
        
    }

    /// <summary>
    /// time covers the whole spin: the first half speeds up and the rest slows down. nNo has to lie
    /// in 0 to _slotItemNum-1 for a prize to be shown at the end.
    /// </summary>
    public void SpinTo(int nNo, float time, bool isClockwise = true)
    {
        Reset();
        m_SpinState = SPIN_STATE.ST_ACCELERATION;
        m_No = nNo;
        m_bClockwise = isClockwise;
        m_CurSpinSpeed = 0.0f;
        _fTotalSpinTime = time;
        _fCurSpinTime = 0;
        _isSpin = true;
    }

    /// <summary>
    /// The distance is the forward gap to the target segment plus one full extra turn. With 10
    /// segments and m_No 3, the target is 108 degrees. Clockwise from 50 degrees, the gap is 58 and
    /// the distance is 418. Counter-clockwise, the gap is (50-108+360)%360 = 302 and the distance
    /// is 662.
    /// </summary>
    public void GoToStop(float timeLen, float speed=100f)
    {
        _fTotalGoToStopTime = timeLen;
        float fCurAgl = this.transform.eulerAngles.z;
        float dir = 1;
        if (m_bClockwise)
        {
            float fTargetAgl = m_No * 360f / _slotItemNum;
            float fDeltaAgl = (fTargetAgl - fCurAgl+360)%360;
            m_AglDistance = fDeltaAgl+dir*360;
        }
        else
        {
            float fTargetAgl = m_No * 360f / _slotItemNum;
            float fDeltaAgl = (fCurAgl-fTargetAgl+360)%360;
            m_AglDistance = fDeltaAgl+dir*360;
        }
        _isGoToStop = true;
        _isSpin = false;
    }
    
    private void spinUpdate()
    {
        _fCurSpinTime += Time.deltaTime;
        // Once half of the total time has passed, the rest of it goes to the stopping phase.
        if (_fCurSpinTime > _fTotalSpinTime/2)
        {
            GoToStop(_fTotalSpinTime - _fCurSpinTime);
            return;
        }
        if (m_CurSpinSpeed < m_MaxSpinSpeed)
        {
            // Can pass the maximum by up to one frame's step, since the check runs before the
            // increase.
            m_CurSpinSpeed += _Acceleration * Time.deltaTime;
        }
        float rotateAgl = getRotation(m_CurSpinSpeed, m_bClockwise);
        this.transform.Rotate(Vector3.forward * rotateAgl);
    }
    
    private void gotoStopUpdate()
    {
        if (_fTotalGoToStopTime > 0)
        {
            // a*T works out to 2 * remaining angle / remaining time, recomputed every frame from
            // what is left. 418 degrees with 2 seconds left gives 418 degrees per second.
            float a= (2*m_AglDistance) / (_fTotalGoToStopTime*_fTotalGoToStopTime);
            m_CurSpinSpeed = a * _fTotalGoToStopTime;
            float rotateAgl = getRotation(m_CurSpinSpeed, m_bClockwise);
            this.transform.Rotate(Vector3.forward * rotateAgl);
            m_AglDistance -= Mathf.Abs(rotateAgl);
            _fTotalGoToStopTime -= Time.deltaTime;
        }
        else
        {
            // Time is up, so the dial is snapped exactly onto the segment, whatever small angle
            // was left.
            _isGoToStop = false;
            m_SpinState = SPIN_STATE.ST_STOP;
            SetAglToNo(m_No);
            stopSpinLogic();
        }
    }
    
    /// <summary>
    /// Turns a speed into this frame's angle, negated for the counter-clockwise direction.
    /// </summary>
    private float getRotation(float speed, bool isClockwize)
    {
        if (isClockwize)
        {
            return speed * Time.deltaTime;
        }
        else
        {
            return (-speed) * Time.deltaTime;
        }
    }

    public bool IsStop()
    {
        return m_SpinState == SPIN_STATE.ST_STOP;
    }

    /// <summary>
    /// Segment 3 of 10 gives 108 degrees.
    /// </summary>
    public void SetAglToNo(int nNo)
    {
        float rad = nNo*360f/_slotItemNum;
        this.transform.eulerAngles = new Vector3(0.0f,0.0f,rad);
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if (_isSpin)
        {
            spinUpdate();
        }
        if (_isGoToStop)
        {
            gotoStopUpdate();
        }
	}
    
	private void stopSpinLogic()
	{
		// Out-of-range numbers, including the initial -1, stop the dial without showing a prize or
		// re-enabling the button.
		if(m_No>=0&&m_No<_slotItemNum)
        {
            GameObject prize = _slotBase.GetComponent<SlotPrize>().getPrizeObj(m_No);
            SlotItem item = prize.GetComponent<SlotItem>();
            _rootShop.GetComponent<ShopDouDou>().openPrizeResultTip(item.getName(), item.getNum().ToString(), m_No);
            _rootShop.GetComponent<ShopDouDou>().setBtStartSlotEnabled(true);
		}	
	}
}
