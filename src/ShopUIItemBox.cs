/*
 * View for one shop entry. SetItemBox stores the ids that the grids later match on and fills
 * whichever widgets are assigned. The other methods later update the owned count, price, discount,
 * original price and VIP badge.
 */
using UnityEngine;

public class ShopUIItemBox : MonoBehaviour 
{
	public UISprite Bg;
	public UISprite itemIcon;
	public UILabel itemName;
	public UILabel itemDesc;
	public UILabel itemCountLabel;
	public UILabel itemButtonLabel;
    public UISprite itemButtonSprite;
    public UILabel YuanJiaLabel;
    public UILabel  ShopNumLabel;
    public UISprite YuanJiaSprite;
    public GameObject m_DisCount;
    public GameObject m_Hot;
    public UISprite m_Vip;
    /// <summary>
    /// Static, so it is shared by all boxes and holds the owned count of whichever box set it last.
    /// </summary>
    public static int yaoshuinum;
    
    /// <summary>
    /// Read by the grids: shop_id to look up prices, and itemId to find boxes for an owned-count
    /// update.
    /// </summary>
    public int shop_id;
    public int itemId;
    public int shop_num;
    public int Hot;
    public int YuanJia;
    
	void Start()
	{
		
	}
	
	/// <summary>
	/// Every widget is optional and null-checked, so a prefab lacking one still fills the rest. The
	/// same buttName sprite is used for both the button and the original-price marker.
	/// </summary>
	public void SetItemBox(string iconName, int YuanJia,int Hot, int itemId, int shop_num, int shop_id, int itemTag, int Price_Hot, int YiYouNum,  string itemNameStr, string itemDescStr, string buttName)
	{
        this.Hot = Hot;
        this.itemId = itemId;
        this.shop_id = shop_id;
        this.shop_num = shop_num;
        this.YuanJia = YuanJia;
        
		
		if (itemIcon)
		{
			itemIcon.spriteName = iconName;
		}
		
		
		if (itemDesc)
		{
			itemDesc.text = itemDescStr;
		}
		
		if (itemName)
		{
			itemName.text = itemNameStr;
		}
        if (ShopNumLabel)
        {
            // A quantity of 5 shows as ×5.
            ShopNumLabel.text = "×" + shop_num;
        }
		
		if (itemCountLabel)
		{
			itemCountLabel.text = string.Empty+YiYouNum;
            // Parses the text just built from YiYouNum, so the result equals YiYouNum, for example
            // 3.
            yaoshuinum = int.Parse( itemCountLabel.text);
		}
		
		if (itemButtonLabel)
		{
			itemButtonLabel.text = string.Empty+Price_Hot;
		}
        if (itemButtonSprite)
        {
            itemButtonSprite.spriteName = buttName;
        }
        if (YuanJiaSprite)
        {
            YuanJiaSprite.spriteName = buttName;
        }
        
        if (YuanJiaLabel)
        {
            YuanJiaLabel.text = string.Empty + YuanJia;
        }
        
        // Only a Hot value of 1 shows the hot marker, and any other value hides it.
        if (Hot == 1)
        {
            if (m_Hot)
            {
                m_Hot.SetActive(true);
            }
        }else
        {
            if (m_Hot)
            {
                m_Hot.SetActive(false);
            }
        }
        
	}
	
	public void SetYiYouNum(int Num)
	{
		if (itemCountLabel)
		{
			itemCountLabel.text = string.Empty+Num;
		}
	}
	
	public void SetMoney(int money)
	{
		if (itemButtonLabel)
		{
			itemButtonLabel.text = string.Empty+money;
		}
	}
    
    public void ShowDaZhe()
    {
        if (m_DisCount)
        {
            m_DisCount.SetActive(false);
        }
    }
    
    public void HideDaZhe()
    {
        if (m_DisCount)
        {
            m_DisCount.SetActive(false);
        }
    }
    
    public void HideYuanJia()
    {
        if (YuanJiaLabel)
        {
            YuanJiaLabel.gameObject.SetActive(false);
        }
    }
    
    public void ShowYuanJia()
    {
        if (YuanJiaLabel)
        {
            YuanJiaLabel.gameObject.SetActive(true);
        }
        
    }
    
    /// <summary>
    /// The badge is activated first. VIP 0 then hides it, 1 to 3 each pick a sprite, and any other
    /// level leaves it shown with its previous sprite.
    /// </summary>
    public void ShowVip(int vip)
    {
        if (m_Vip)
        {
            m_Vip.transform.gameObject.SetActive(true);
            if (vip == 0)
            {
                m_Vip.transform.gameObject.SetActive(false);
            }
            else if (vip == 1)
            {
                m_Vip.spriteName = "img_vip_01";
            }
            else if (vip == 2)
            {
                m_Vip.spriteName = "img_vip_02";
            }
            else if (vip == 3)
            {
                m_Vip.spriteName = "img_vip_03";    
            }
        }
    }
	
}
