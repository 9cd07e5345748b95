/*
 * Drives the coin and diamond counters of the money bar and keeps ScoreMgr totals in step. Awake
 * registers Instance and finds the two labels, and Start fills them from single-player coin data
 * or the ScoreMgr totals. The add and spend methods read a ScoreMgr total, change it and pass it
 * to SetJinBiShow or SetZhuanShiShow, which update both the label and the stored total.
 * SetMoneyShow only repaints the labels. The rest shows tips and buy results, opens the purchase
 * panels and, during the forced guide, disables the Diamond and Coin button colliders.
 */
using UnityEngine;

public class MoneyControl : MonoBehaviour {

	public static MoneyControl Instance;
	private UILabel m_labelJinBi = null;
	private UILabel m_labelZhuanShi = null;
	public GameObject m_gMoneyTips;

	public GameObject m_gBuyResultTips;
	public UILabel m_labelBuyRes;
	public GameObject Diamond;
	public GameObject Coin;

	public void OnEnable()
	{ 
	}
	
	private void  Awake()
	{
		// Each Awake overwrites this, so the most recently awakened bar is the one reached through
		// Instance.
		Instance = this;
		// the bar's own labels: money pushed before it first shows (Start) lands on them
		m_labelJinBi = transform.FindChild("JinBi").GetComponent<UILabel>();
		m_labelZhuanShi = transform.FindChild("ZhuanShi").GetComponent<UILabel>();
	}

    private void Start()
    {
        int diamondCounts = ScoreMgr.Instance.GetTotalDaibi();
        int coinCounts = ScoreMgr.Instance.GetTotalCoin();

        // Single-player shows the MM_DATA coin data with diamonds fixed at 0.
        if (GameMessageMgr.Instance.mIsSingleModel)
            SetMoneyShow(MM_DATA.GetCoinData(), 0);
        else
            ResetJinbiAndZuanshiForConnetNet();    // online: the money the server pushed
    }

	public void HideBoxCollider()
	{

		// Colliders are only disabled during the forced guide; RevertHideBoxCollider re-enables
		// them only once the guide is off and ForceGuideEndToDaing is set.
		if(CheckEnv.Instance.IsForceGuide == true)
		{
			if(Diamond.GetComponent<BoxCollider>() != null )
			{
				Diamond.GetComponent<BoxCollider> ().enabled = false;
			}
			if (Coin.GetComponent<BoxCollider>() != null )
			{
				Coin.GetComponent<BoxCollider> ().enabled = false;
			}
		}
	} 
	public void RevertHideBoxCollider()
	{

		if(CheckEnv.Instance.IsForceGuide == false && CheckEnv.Instance.ForceGuideEndToDaing == true)
		{
			if(Diamond.GetComponent<BoxCollider>() != null )
			{
				Diamond.GetComponent<BoxCollider> ().enabled = true;
			}
			if (Coin.GetComponent<BoxCollider>() != null )
			{
				Coin.GetComponent<BoxCollider> ().enabled = true;
			}
		}
	} 
	public void ResetJinbiAndZuanshiForSingle()
	{
		SetMoneyShow(0, 0);
	}

	private void ResetJinbiAndZuanshiForConnetNet()
	{
        int zhuanshi = ScoreMgr.Instance.GetTotalDaibi();

        int jinbi = ScoreMgr.Instance.GetTotalCoin();
		SetMoneyShow(jinbi, zhuanshi);
	}

	/// <summary>
	/// Display only, nothing is stored: values at or above 9999999 coins or 999999 diamonds show
	/// the cap, and values at or below 0 show 0.
	/// </summary>
	public void SetMoneyShow(int JinBi, int ZhuanShi)
	{
		if (JinBi >= 9999999)
		{
			m_labelJinBi.text = string.Empty + 9999999;
		}
		else if (JinBi <= 0)
		{
			m_labelJinBi.text = string.Empty + 0;
		}
		else
		{
			m_labelJinBi.text = string.Empty + JinBi;
		}

		if (ZhuanShi >= 999999)
		{
			m_labelZhuanShi.text = string.Empty + 999999;
		}
		else if (ZhuanShi <= 0)
		{
			m_labelZhuanShi.text = string.Empty + 0;
		}
		else
		{
			m_labelZhuanShi.text = string.Empty + ZhuanShi;
		}
	}

	public void SetJinBiShow(int JinBi)
	{
		if (JinBi >= 9999999)
		{
			m_labelJinBi.text = string.Empty + 9999999;
		}
		else if (JinBi <= 0)
		{
			m_labelJinBi.text = string.Empty + 0;
		}
		else
		{
			m_labelJinBi.text = string.Empty + JinBi;
		}
        // Stores the raw total, not the shown one.
        ScoreMgr.Instance.SetTotalCoin(JinBi);
	}

	public void SetZhuanShiShow(int ZhuanShi)
	{
		if (ZhuanShi >= 999999)
		{
			m_labelZhuanShi.text = string.Empty + 999999;
		}
		else if (ZhuanShi <= 0)
		{
			m_labelZhuanShi.text = string.Empty + 0;
		}
		else
		{
			m_labelZhuanShi.text = string.Empty + ZhuanShi;
		}
        ScoreMgr.Instance.SetTotalDaibi(ZhuanShi);
	}
	
	public void ShowTips()
	{
		if(m_gMoneyTips)
		{
			m_gMoneyTips.SetActive(true);
		}
	}

	public void HideTips()
	{
		if(m_gMoneyTips)
		{
			m_gMoneyTips.SetActive(false);
		}
	}

	public void ShowBuyResult(string text)
	{
		m_gBuyResultTips.SetActive(true);
		m_labelBuyRes.text = text;
	}

	/// <summary>
	/// currency 0 spends coins, 1 spends diamonds, any other value does nothing; the subtraction is
	/// applied as is, so 50 coins at price 80 shows 0 and stores -30.
	/// </summary>
	public void DeleteJiaoSheAllMoney(int price, int currency)
	{
		if(currency == 0)
		{
            int coin = ScoreMgr.Instance.GetTotalCoin();
            coin -= price;
            SetJinBiShow(coin);
		}
        else if (currency == 1)
        {
            int zhuanshi = ScoreMgr.Instance.GetTotalDaibi();
            zhuanshi -= price;
            SetZhuanShiShow(zhuanshi);
        }
	}

	//增加金雹和砖石
	public void AddJinBiAndZhuanShi(int coin, int zhuanshi)
	{
		// Each half goes through its own Set*Show, so both totals are stored.
		AddJinBi(coin);
		AddZhuanShi(zhuanshi);
	}
	public void AddJinBi(int coin)
	{
		Debug.Log("coin" + coin);
        int jinbi = ScoreMgr.Instance.GetTotalCoin();
		jinbi += coin;
		SetJinBiShow(jinbi);
	}

	public void AddZhuanShi(int zhuanshi)
	{
        int zuanshi = ScoreMgr.Instance.GetTotalDaibi(); 
		zuanshi += zhuanshi;
		SetZhuanShiShow(zuanshi);
	}

	public void SetDiamondShow()
	{
		// Opens the diamond purchase view, then forces its first tab through
		// MoneyChangeCtrl.Change.
		if(Diamond)
		{
			Diamond.GetComponent<HideSelf_ShowOther>().Show();
			Diamond.GetComponent<HideSelf_ShowOther>().Toggle1.GetComponent<MoneyChangeCtrl>().Change();
		}
	}
	public void SetDiamondHide()
	{
	}

	public void SetCoinShow()
	{
		if(Coin)
		{
			Coin.GetComponent<HideSelf_ShowOther>().Show();
			Coin.GetComponent<HideSelf_ShowOther>().Toggle1.GetComponent<MoneyChangeCtrl>().Change();
		}
	}

	public void SetCoinHide()
	{
	}
    public void UpdataMoney()
    {

    }
}
