/*
 * Scene singleton for the shop screen. Awake publishes it as Instance, Start binds the diamond and
 * coin buttons to MoneyControl, and the tab methods refresh a tab's money and press that tab.
 */
using UnityEngine;

public class ShopUI : MonoBehaviour 
{
	public static ShopUI Instance;
	// 用于显示购买结果的提示框.
	public GameObject m_TipsBuyResult;    
	// 用于显示提示框上的文字.
	public UILabel m_LabelBuy;  
	// 金币Tab.
	public UIButton JingBiTab; 
	// 钻石Tab. 
	public UIButton ZhuanShiTab; 
    
    public GameObject Diamond;
    public GameObject Coin;
    
	void Awake()
	{
		Instance = this;
	} 
	
	void Start()
	{
		UIEventListener.Get( Diamond ).onClick = DiamondShowCB;
        UIEventListener.Get( Coin ).onClick = CoinShowCB;
		
	}
	
	public void ShowBuyResultTips(string text)
	{
		m_TipsBuyResult.SetActive(true);
		m_LabelBuy.text = text;
	}
	
	public void ShowJinBiTab()
	{
        // Each step is skipped when the tab or its component is missing. The coin tab refreshes
        // before it is pressed, while the diamond tab refreshes after.
        if (JingBiTab)
        {
			FreshShopMoney fresh = JingBiTab.GetComponent<FreshShopMoney>();
			if (fresh)
			{
				fresh.FreshJinbi();
			}
			
			ShopChangeTable change = JingBiTab.GetComponent<ShopChangeTable>();
			if (change)
			{
				change.FirstEnterPressDown();
			}
        }
	}
	
	public void ShowZhuanShiTab()
	{
		if (ZhuanShiTab)
		{
			ShopChangeTable change = ZhuanShiTab.GetComponent<ShopChangeTable>();
			if (change)
			{
				change.FirstEnterPressDown();
			}
			FreshShopMoney fresh = ZhuanShiTab.GetComponent<FreshShopMoney>();
			if (fresh)
			{
				fresh.FreshZhuanShi();
			}
		}
	}
	
	
    /// <summary>
    /// Each callback checks its own button field rather than the clicked argument.
    /// </summary>
    void DiamondShowCB(GameObject o)
    {
        if (Diamond)
        {
            MoneyControl.Instance.SetDiamondShow();
        }
    }
    void CoinShowCB(GameObject o)
    {
        if (Coin)
        {
            MoneyControl.Instance.SetCoinShow();
        }
    }
}
