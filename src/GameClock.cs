/*
 * Keeps a local copy of server wall-clock time, seeded by the "gamelogic.time.getTime" reply and
 * advanced each frame from unscaled time, with a new request after every tenth minute rollover.
 * Callers read the parts through the getters, convert them to a DateTime, measure same-day
 * intervals, and register callbacks that UpdateFunc fires when the clock equals a given moment.
 * The same Update also drives the VIP tier countdowns through ScoreMgr, a purchase-success tip
 * that needs both the ClothNet and JiaoSheNet flags, and two chat cooldown timers. Awake must set
 * Instance before other scripts use it, and Start registers the reply handler.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class GameClock : MonoBehaviour {
	//单例
    private static GameClock sInstance;

    private int mYear;
    private int mMonth;
    private int mDay;
    private int mHour;
    private int mMinute;
    private int mSecond;
    private int mCount;
    private int mSendMsgCount;//发送时间计数
    private float mElapsed;
	
	/// <summary>
	/// Gates UpdateVipTime each frame; only VipDaoJiShi sets it and nothing in this class clears
	/// it.
	/// </summary>
	public bool IsVipDaoJiShi;
	/// <summary>
	/// Remaining seconds for VIP tiers 1, 2 and 3; only the counter for the current tier is
	/// decremented.
	/// </summary>
	public float vipTimeSecond1;
	public float vipTimeSecond2;
	public float vipTimeSecond3;
	
	/// <summary>
	/// While a clicked flag is true, UpdateChatTimeLimite accumulates the matching start time and
	/// reports through the matching IsStartTime flag whether the cooldown is still running.
	/// </summary>
	public bool m_IsClicked = false;
	public bool m_IsSiLiaoClicked = false;
		
	public float m_StartTime = 0f;
	public float m_SiLiaoStartTime = 0f;
		
	public bool m_IsStartTime = false;
	public bool m_IsSiLiaoStartTime = false;
	
    /// <summary>
    /// Maps a position in mFuncList to the moment that callback should fire; RemoveTimeCallBack
    /// reindexes the keys so they keep matching list positions.
    /// </summary>
    private Dictionary<int,DateTime> mFuncIndexMap = new Dictionary<int, DateTime>();
    private List<TimeCallBack> mFuncList = new List<TimeCallBack>();

		
    //初始化
    static public GameClock Instance
    {
        get {
            return sInstance;
        }
    }

    void Awake() {
        sInstance = this;
    }
    
    // Use this for initialization
    void Start() {
        MyNet.GameMsgHandler.Instance.AddCustomHandler("gamelogic.time.getTime", IniTime);
    }
    //发送请求
    public void SendMsg()
    {
        MyNet.SocketClient.Instance.RequestAsyn("gamelogic.time.getTime", null);
    }
    /// <summary>
    /// Runs on the server's time reply. The six fields are copied only when all of them are
    /// present, but the sub-second accumulator is reset either way, so a partial reply keeps the
    /// old time and restarts the current second.
    /// </summary>
    private void IniTime(int cmd,JSONNode j) 
    {
        if (j.HasField("year") && j.HasField("month")&& j.HasField("day")&& j.HasField("hours") && j.HasField("minutes") && j.HasField("seconds")) {
            mYear = j.GetField("year").n;
            mMonth = j.GetField("month").n;
            mDay = j.GetField("day").n;
            mHour = j.GetField("hours").n;
            mMinute = j.GetField("minutes").n;
            mSecond = j.GetField("seconds").n;
        }
        this.mCount = 0;
        this.mElapsed = 0f;
    }
    //逢0走时
    private void UpdateTime()
    {
        // Unscaled time keeps the clock running while Time.timeScale is slowed or zero. At most
        // one second is added per frame; any excess stays in mElapsed and is used on later frames.
        mElapsed += Time.unscaledDeltaTime;
        if (mElapsed >= 1f)
        {
            ++mSecond;
            mElapsed -= 1f;
            if (mSecond == 60)
            {
                mMinute++;
                mSecond = 0;
                // mSendMsgCount counts minute rollovers, so every tenth one triggers SendMsg to
                // resync from the server.
                mSendMsgCount++;
                if (mSendMsgCount%10==0)//每十次请求服务器时间
                {
                    SendMsg();
                }
                if (mMinute == 60)
                {
                    mHour++;
                    mMinute = 0;
                    if (mHour == 24)
                    {
                        mDay++;
                        mHour = 0;
                        // Day rollover: mDay is incremented first and then compared with one past
                        // the month's last day. February rolls at 30 when the year divides by 4
                        // and at 29 otherwise; 31-day months roll at 32, the rest at 31. Month 13
                        // becomes January of the next year.
                        if (mMonth == 2)
                        {
                            if (mYear % 4 == 0)
                            {
                                if (mDay == 30 )
                                {
                                    mMonth++;
                                    mDay = 1;
                                    if (mMonth == 13)
                                    {
                                        mYear++;
                                        mMonth = 1;
                                    }
                                }
                            }
                            else {
                                if (mDay == 29)
                                {
                                    mMonth++;
                                    mDay = 1;
                                    if (mMonth == 13)
                                    {
                                        mYear++;
                                        mMonth = 1;
                                    }
                                }
                            }
                        }
                        else 
                        {
                            if (mMonth == 1 || mMonth == 3 || mMonth == 5 || mMonth == 7 || mMonth == 8 || mMonth == 10 || mMonth == 12)
                            {
                                if (mDay == 32)
                                {
                                    mMonth++;
                                    mDay = 1;
                                    if (mMonth == 13)
                                    {
                                        mYear++;
                                        mMonth = 1;
                                    }
                                }
                            }
                            else {
                                if (mDay == 31)
                                {
                                    mMonth++;
                                    mDay = 1;
                                    if (mMonth == 13)
                                    {
                                        mYear++;
                                        mMonth = 1;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    //得到某年
    public int GetYear() 
    {
        return mYear;
    }
    //得到某月
    public int GetMonth()
    {
        return mMonth;
    }
    /// <summary>
    /// 得到某天
    /// </summary>
    public int GetDay()
    {
        return mDay;
    }

    /// <summary>
    /// 得到某小时
    /// </summary>
    public int GetHour()
    {
        return mHour;
    }

    /// <summary>
    /// 得到某分钟
    /// </summary>
    public int GetMinute()
    {
        return mMinute;
    }
    /// <summary>
    /// 得到某秒
    /// </summary>
    public int GetSecond()
    {
        return mSecond;
    }

    /// 相差时间，单位秒
    public int TimeInterval(DateTime time) 
    {
        int interval = 0;
        // Returns -1 when the clock's date is one or more days after the argument's date.
        // Otherwise only time of day is compared: clock 10:05:00 against 10:00:30 gives -30 + 300
        // + 0 = 270 seconds, and an argument later in the day gives a negative result.
        if ((CurrentTimeToDateTime().Date - time.Date).Days >= 1)
        {
            return -1;
        }
        else
        {
            interval += GetSecond() - time.Second;
            interval += (GetMinute() - time.Minute) * 60;
            interval += (GetHour() - time.Hour) * 60 * 60;
            return interval;
        }
    }

    /// <summary>
    /// 当前日期转成DateTime
    /// </summary>
    public DateTime CurrentTimeToDateTime()
    {
        // The parts are joined as Y/M/D H:M:S text and parsed by Convert.ToDateTime, which follows
        // the current culture's date format.
        string datatype = GetYear()+"/"+ GetMonth()+"/"+ GetDay()+" "+ GetHour()+":"+GetMinute()+":"+GetSecond();
        DateTime d = Convert.ToDateTime(datatype);
        return d;
    }

    /// <summary>
    /// 注册时间回调
    /// </summary>
    /// <param name="d">指定回调时间</param>
    public void RegisterTimeCallBack(TimeCallBack func, DateTime d) 
    {
        mFuncList.Add(func);
        mFuncIndexMap.Add(mFuncList.Count - 1, d);
    }

    /// <summary>
    /// 移除回调
    /// </summary>
    public void RemoveTimeCallBack(TimeCallBack func) 
    {
        // Only the first delegate equal to func is removed; when none matches, nothing changes.
        int index = -1;
        for (int i = 0; i < mFuncList.Count; i++) 
        {
            if (func == mFuncList[i]) 
            {
                index = i;
                break;
            }
        }
        if (index < 0)
        {
            return;
        }
        mFuncList.RemoveAt(index);
        // Keys below the removed position keep their value, keys above shift down by one and the
        // removed key is dropped; removing index 1 of three moves old key 2 to 1.
        Dictionary<int, DateTime> shifted = new Dictionary<int, DateTime>();
        foreach (KeyValuePair<int, DateTime> kv in mFuncIndexMap)
        {
            if (kv.Key < index)
            {
                shifted.Add(kv.Key, kv.Value);
            }
            else if (kv.Key > index)
            {
                shifted.Add(kv.Key - 1, kv.Value);
            }
        }
        mFuncIndexMap = shifted;
    }

    /// <summary>
    /// 更新时间
    /// </summary>
	public void UpdateFunc()
    {
        TimeCallBack f = null;
        // Each moment is compared with the clock to the exact second, so a callback fires only if
        // this runs during that second, and at most one matching callback runs per call.
        foreach (int index in mFuncIndexMap.Keys) 
        {
            if (CurrentTimeToDateTime() == mFuncIndexMap[index]) 
            {
                f = mFuncList[index];
                break;
            }
        }
        if (f != null)
        {
            f();
        }
    }



	void Update () 
    {
        // The clock advances first. The chat cooldowns are skipped on a frame where both purchase
        // flags are set, and both flags are cleared once the tip has been handled.
        UpdateTime();
		if(IsVipDaoJiShi)
		{
			UpdateVipTime();
			
		}
		if(ClothNet.Instance.IsBuyClothSuccess && JiaoSheNet.m_Instance.IsBuyRoleSuccess)
		{
			if(BuyZhuangBan._instance != null)
			{
				BuyZhuangBan._instance.m_ShowBuySuccessTips.SetActive(true);
				BuyZhuangBan._instance.m_TextTips.text="购买成功";
			}
			ClothNet.Instance.IsBuyClothSuccess = false;
			JiaoSheNet.m_Instance.IsBuyRoleSuccess = false;
		}
		else
		{
			UpdateChatTimeLimite();
		}
	}
	
	void UpdateChatTimeLimite()
	{
		if(m_IsClicked)
		{
			// Uses scaled deltaTime, unlike the clock, so the cooldown pauses with Time.timeScale.
			// Once the total reaches ChatManage's limit, the timer and both flags reset.
			m_StartTime+=Time.deltaTime;
			if(m_StartTime<ChatManage.Instance.m_LimiteTime)
			{
				m_IsStartTime = true;
				m_IsClicked=true;
			}
			else
			{
				m_StartTime=0f;
				m_IsStartTime = false;
				m_IsClicked=false;
			}
		}
		if(m_IsSiLiaoClicked)
		{
			m_SiLiaoStartTime+=Time.deltaTime;
			if(m_SiLiaoStartTime<ChatManage.Instance.m_LimiteTimeSiLiao)
			{
				m_IsSiLiaoStartTime = true;
				m_IsSiLiaoClicked=true;
			}
			else
			{
				m_SiLiaoStartTime=0f;
				m_IsSiLiaoStartTime = false;
				m_IsSiLiaoClicked=false;
			}
		}
	}
	
	#region VIP倒计时
	public void VipDaoJiShi(int hour)
	{
		// Only an hour value of 2 or less turns the countdown on; larger values leave the flag as
		// it was.
		if(hour<=2)
		{
			IsVipDaoJiShi = true;
		}
	}
	
	void UpdateVipTime()
	{
		// When the current tier's counter drops below one second, the tier falls to the highest
		// lower tier whose ScoreMgr VipTime is positive, or to 0; at tier 3 with VipTime2 = 0 and
		// VipTime1 > 0 the result is tier 1.
		int NowVip=ScoreMgr.Instance.GetVip();
		if(NowVip==3)
		{
			vipTimeSecond3-=Time.deltaTime;
			if(vipTimeSecond3<1)
			{
				if(ScoreMgr.Instance.VipTime2>0)
				{
					ScoreMgr.Instance.SetVip(2);
				}
				else
				{
					if(ScoreMgr.Instance.VipTime1>0)
					{
						ScoreMgr.Instance.SetVip(1);
					}
					else
					{
						ScoreMgr.Instance.SetVip(0);
					}
				}
			}
		}
		else if(NowVip==2)
		{
			vipTimeSecond2-=Time.deltaTime;
			if(vipTimeSecond2<1)
			{
				if(ScoreMgr.Instance.VipTime1>0)
				{
					ScoreMgr.Instance.SetVip(1);
				}
				else
				{
					ScoreMgr.Instance.SetVip(0);
				}
				
			}
		}
		else if(NowVip==1)
		{
			vipTimeSecond1-=Time.deltaTime;
			if(vipTimeSecond1<1)
			{
				ScoreMgr.Instance.SetVip(0);
			}
		}
	}
	
	public string ShowLeftTime(int leftTime,string HourStyle,string MinuteStyle,string SecondStyle = "")
	{
		string showTime=string.Empty;
		if(leftTime>0)
		{
			string temp=string.Empty;
			
			///时
			int hour=leftTime/1000/60/60;
			if(hour>=0&&hour<10)
			{
				temp+="0"+hour+HourStyle;
			}
			else
			{
				temp+=hour+HourStyle;
			}
			
			///分
			int minute=(leftTime-hour*60*60*1000)/1000/60;
			if(minute>=0&&minute<10)
			{
				temp+="0"+minute;
			}
			else
			{
				temp+=minute;
			}
			
			showTime=temp;
			return showTime;
		}
		return null;
	}
	#endregion
}
