/*
 * Drives the VIP panel for three tiers, indexed 0 to 2: it switches tab pages, shows the days left
 * on each tier and applies purchased time. Start converts the hours kept in ScoreMgr into seconds
 * on GameClock before SetVipDayInit reads those seconds, so that order matters; it then starts the
 * GameClock countdown for the current tier. VipChangeTable tabs call SetVipDayInit and
 * HideAndShowBtn when pressed. SetVipDayShow(int, int) adds bought hours to both ScoreMgr and
 * GameClock so the two stay in step.
 */
using UnityEngine;

public class VipControl : MonoBehaviour
{

    public static VipControl Instance;


    /// <summary>
    /// Tab, ScrollView, _vipFrameAnimation and _vipSprite are indexed by tier 0 to 2, and
    /// HideAndShowBtn needs at least three entries in each.
    /// </summary>
    public GameObject[] Tab;
    public GameObject[] ScrollView;
	public GameObject[] _vipFrameAnimation;
	public GameObject[] _vipSprite;
	//---------购买成功或者失败的文本提示
	public GameObject m_BuyResultTips;
	public UILabel m_BuyResLabel;
	//---------三种VIP的剩余天数显示文本
	public UILabel m_QingTongLabel;
	public UILabel m_BaiYinLabel;
	public UILabel m_HuangJinLabel;
    //-------------------------剩余文字显示
    public UISprite _qingTongSpriteHad;
    public UISprite _baiYinSpriteHad;
    public UISprite _huangJinSpriteHad;

    //剩余天数不等于0时，设置按钮的背影
    public GameObject _qingTongButton;
    public GameObject _baiYingButton;
    public GameObject _huangJinButton;
    GameObject m_VipBiaoShi;


    //==================坐骑=============================
    //坐骑的全部窗口
    public GameObject ZuoJiView;
    public GameObject m_ButtZuoJiView;
    public GameObject m_ButtZuoJiSelect;
    public bool IsShowZuoJi;
    public bool IsBuyedZuoJi;
    //角色的全部窗口
    public GameObject RoleView;
    //角色按钮的动效
    public GameObject m_ButtRoleView;
    public GameObject m_ButtRoleSelect;
    public bool IsShowRole;
    public bool IsBuyedRole;
    public GameObject m_QingTongStars;
    public GameObject m_BaiYingStars;
    public GameObject m_HuangJingStars;
	public GameObject _diamondNotEnugh;
    [HideInInspector]
    public int iShowingIndex = 0;


    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Stored times are in hours and GameClock holds seconds, so 2 hours becomes 7200.
        GameClock.Instance.vipTimeSecond1 = ScoreMgr.Instance.VipTime1 * 3600;
        GameClock.Instance.vipTimeSecond2 = ScoreMgr.Instance.VipTime2 * 3600;
        GameClock.Instance.vipTimeSecond3 = ScoreMgr.Instance.VipTime3 * 3600;
        //下面剩余天数===
        SetVipDayInit();

        //Vip方面设置天数
        int curVip = ScoreMgr.Instance.GetVip();
        // Only tiers 1 to 3 start a countdown, each with its own hours; any other value leaves the
        // clock untouched.
        if (curVip == 3)
        {
            GameClock.Instance.VipDaoJiShi(ScoreMgr.Instance.VipTime3);
        }
        else if (curVip == 2)
        {
            GameClock.Instance.VipDaoJiShi(ScoreMgr.Instance.VipTime2);
        }
        else if (curVip == 1)
        {
            GameClock.Instance.VipDaoJiShi(ScoreMgr.Instance.VipTime1);
        }
    }

    /// <summary>
    /// First reverts the tab shown before, which clears its chosen flag so it can be pressed again.
    /// It then hides all three pages and shows only iChangingIndex, which must be between 0 and 2.
    /// </summary>
    public void HideAndShowBtn(int iChangingIndex)
    {
        //---恢复标签到NormalS
        GameObject ChangeTableScript = Tab[iShowingIndex];
        VipChangeTable HimScript = ChangeTableScript.GetComponent<VipChangeTable>();
        HimScript.RevertScale();
        //---显示与隐藏
        for (int i = 0; i < 3; i++)
        {
            ScrollView[i].SetActive(false);
			_vipFrameAnimation[i].SetActive(false);
			_vipSprite[i].SetActive(false);
        }
        ScrollView[iChangingIndex].SetActive(true);
		_vipFrameAnimation[iChangingIndex].SetActive(true);
		_vipSprite[iChangingIndex].SetActive(true);
        // Set last, so the next call reverts the tab that is shown now.
        iShowingIndex = iChangingIndex;
    }

	//================================
	//显示文本提示
	public void ShowBuyResult(string text)
	{
		// Activates the result tip object and writes the given text into its label.
		m_BuyResultTips.SetActive(true);
		m_BuyResLabel.text = text;
	}
	//============================
	public void SetVipShow()
	{
		
	}
	//============================
	public void SetVipDayShow(int day)
	{
		// Updates only the display of the player's current tier. A day count of 0 hides that
		// tier's remaining-time sprite, and any other value is written to its label; other tiers
		// are left as they are.
		int curVip = ScoreMgr.Instance.GetVip();
		if (curVip == 1)
		{
			if (day == 0)
			{
				_qingTongSpriteHad.gameObject.SetActive(false);
			}
			else
			{
				m_QingTongLabel.text = "" + day;
			}
			
		}
		else if (curVip == 2)
		{
			if (day == 0)
			{
				_baiYinSpriteHad.gameObject.SetActive(false);
			}
			else
			{
				m_BaiYinLabel.text = "" + day;
			}
	
		}
		else if (curVip == 3)
		{
			
			if (day == 0)
			{
				_huangJinSpriteHad.gameObject.SetActive(false);
			}
			else
			{
				m_HuangJinLabel.text = "" + day;
			}
			
		}
	}
	//============================
	public void SetVipDayShow(int Vip, int hour)
	{

        // Adds purchased hours to the given tier in both ScoreMgr and GameClock, then shows the
        // day count rounded up. On an empty tier, 24 hours gives 86400 seconds and 1 day, while 25
        // hours gives 2 days. It reactivates the label and sprite and gives the button the
        // active-tier sprites.
        if (Vip == 1)
        {
            ScoreMgr.Instance.VipTime1 = ScoreMgr.Instance.VipTime1 + hour;
            GameClock.Instance.vipTimeSecond1 = GameClock.Instance.vipTimeSecond1 + hour * 3600;
            int count = Mathf.CeilToInt(GameClock.Instance.vipTimeSecond1 / 3600f / 24f);
            m_QingTongLabel.gameObject.SetActive(true);
            m_QingTongLabel.text = "" + count;
            _qingTongSpriteHad.gameObject.SetActive(true);
            _qingTongButton.gameObject.GetComponent<UISprite>().spriteName = "Gongy_butt_9";
            _qingTongButton.gameObject.GetComponent<UIButton>().normalSprite = "Gongy_butt_9";
            _qingTongButton.transform.Find("Sprite").gameObject.GetComponent<UISprite>().spriteName = "Vip_text_05";
        }
        else if (Vip == 2)
        {
            ScoreMgr.Instance.VipTime2 = ScoreMgr.Instance.VipTime2 + hour;
            GameClock.Instance.vipTimeSecond2 = GameClock.Instance.vipTimeSecond2 + hour * 3600;
            int count = Mathf.CeilToInt(GameClock.Instance.vipTimeSecond2 / 3600f / 24f);
            m_BaiYinLabel.gameObject.SetActive(true);
            m_BaiYinLabel.text = "" + count;
            _baiYinSpriteHad.gameObject.SetActive(true);
            _baiYingButton.gameObject.GetComponent<UISprite>().spriteName = "Gongy_butt_9";
            _baiYingButton.gameObject.GetComponent<UIButton>().normalSprite = "Gongy_butt_9";
            _baiYingButton.transform.Find("Sprite").gameObject.GetComponent<UISprite>().spriteName = "Vip_text_05";
        }
        else if (Vip == 3)
        {
            ScoreMgr.Instance.VipTime3 = ScoreMgr.Instance.VipTime3 + hour;
            GameClock.Instance.vipTimeSecond3 = GameClock.Instance.vipTimeSecond3 + hour * 3600;
            int count = Mathf.CeilToInt(GameClock.Instance.vipTimeSecond3 / 3600f / 24f);
            m_HuangJinLabel.gameObject.SetActive(true);
            m_HuangJinLabel.text = "" + count;
            _huangJinSpriteHad.gameObject.SetActive(true);
            _huangJinButton.gameObject.GetComponent<UISprite>().spriteName = "Gongy_butt_9";
            _huangJinButton.gameObject.GetComponent<UIButton>().normalSprite = "Gongy_butt_9";
            _huangJinButton.transform.Find("Sprite").gameObject.GetComponent<UISprite>().spriteName = "Vip_text_05";
        }
    }
    //------------------------
    public void SetVipDayInit()
    {
        // For each tier, days are seconds / 86400 rounded up, so 90000 seconds shows 2 days;
        // dividing by 3600f keeps the fraction for CeilToInt to round.
        int count = Mathf.CeilToInt(GameClock.Instance.vipTimeSecond1 / 3600f / 24f);
        // Zero or negative time hides that tier's label and remaining-time sprite and gives its
        // button the inactive sprites.
        if (count <= 0)
        {
            count = 0;
            _qingTongSpriteHad.gameObject.SetActive(false);
            m_QingTongLabel.gameObject.SetActive(false); 
            _qingTongButton.gameObject.GetComponent<UISprite>().spriteName = "Gongy_butt_08";
            _qingTongButton.gameObject.GetComponent<UIButton>().normalSprite = "Gongy_butt_08";
            _qingTongButton.transform.Find("Sprite").gameObject.GetComponent<UISprite>().spriteName = "Vip_text_04";
        }
        else
        {
            // A positive count updates the text and the active sprites but does not reactivate the
            // label or sprite; SetVipDayShow(int, int) does that.
            m_QingTongLabel.text = "" + count;
            _qingTongButton.gameObject.GetComponent<UISprite>().spriteName = "Gongy_butt_9";
            _qingTongButton.gameObject.GetComponent<UIButton>().normalSprite = "Gongy_butt_9";
            _qingTongButton.transform.Find("Sprite").gameObject.GetComponent<UISprite>().spriteName = "Vip_text_05";
        }
        count = Mathf.CeilToInt(GameClock.Instance.vipTimeSecond2 / 3600f / 24f);
        if (count <= 0)
        {
            count = 0;
            _baiYinSpriteHad.gameObject.SetActive(false);
            m_BaiYinLabel.gameObject.SetActive(false); 
            _baiYingButton.gameObject.GetComponent<UISprite>().spriteName = "Gongy_butt_08";
            _baiYingButton.gameObject.GetComponent<UIButton>().normalSprite = "Gongy_butt_08";
            _baiYingButton.transform.Find("Sprite").gameObject.GetComponent<UISprite>().spriteName = "Vip_text_04";
        }
        else
        {
            m_BaiYinLabel.text = "" + count;
            _baiYingButton.gameObject.GetComponent<UISprite>().spriteName = "Gongy_butt_9";
            _baiYingButton.gameObject.GetComponent<UIButton>().normalSprite = "Gongy_butt_9";
            _baiYingButton.transform.Find("Sprite").gameObject.GetComponent<UISprite>().spriteName = "Vip_text_05";
        }
        count = Mathf.CeilToInt(GameClock.Instance.vipTimeSecond3 / 3600f / 24f);
        if (count <= 0)
        {
            count = 0;
            _huangJinSpriteHad.gameObject.SetActive(false);
            m_HuangJinLabel.gameObject.SetActive(false);
            _huangJinButton.gameObject.GetComponent<UISprite>().spriteName = "Gongy_butt_08";
            _huangJinButton.gameObject.GetComponent<UIButton>().normalSprite = "Gongy_butt_08";
            _huangJinButton.transform.Find("Sprite").gameObject.GetComponent<UISprite>().spriteName = "Vip_text_04";
        }
        else
        {
            m_HuangJinLabel.text = "" + count;
            _huangJinButton.gameObject.GetComponent<UISprite>().spriteName = "Gongy_butt_9";
            _huangJinButton.gameObject.GetComponent<UIButton>().normalSprite = "Gongy_butt_9";
            _huangJinButton.transform.Find("Sprite").gameObject.GetComponent<UISprite>().spriteName = "Vip_text_05";
        }
    }
}
