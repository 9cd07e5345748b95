/*
 * Shows one currency pack in the money shop: SetItem stores the pack's fields, writes quantity and
 * price labels, and picks background, hot badge, icon and currency mark from Category, where 11 is
 * gold and 12 is diamond per the code's own comments.
 */
using UnityEngine;

public class ShopMoneyItem : MonoBehaviour
{
    //组件对象
    public UISprite m_bg;
    public UILabel m_Num;
    public UILabel m_Money;
    public UISprite m_WuPinIcon;
    public GameObject RMB;
    public GameObject ZS;
    public GameObject m_Hot;

    /// <summary>
    /// Copies of the values passed to SetItem; SetIcon reads Category and Hot from them, so SetItem
    /// must store them first.
    /// </summary>
    public int ID;
    public int Quantity;
    public int Price;
    public int Category;
    public int m_Icon;
    public int Hot;
    //物品和状态对象
    public void SetItem(int Hot, int m_Icon, int ID,int Quantity,int Price,int Category)
    {
        this.Hot = Hot;
        this.m_Icon = m_Icon;
        this.ID = ID;
        this.Quantity = Quantity;
        this.Price = Price;
        this.Category = Category;
        SetIcon(m_Icon);
        m_Num.text = "" + Quantity;
        m_Money.text = "" + Price;
    }
    //对组件属性的设置功能的实现
	void SetIcon( int num ) 
    {
        // Gold packs use Huob_img_0 plus num for num up to 4 (3 gives Huob_img_03) and Huob_img_04
        // above that, and show ZS instead of RMB; any Category other than 11 or 12 changes
        // nothing.
        if (Category == 11)//金币
        {
            if (m_bg)
            {
                m_bg.spriteName = "Huob_img_14";
                // The badge is shown only when Hot is 1, and only when both background and badge
                // are assigned.
                if (m_Hot)
                {
                    if (Hot == 1)
                    {
                        m_Hot.SetActive(true);
                    }
                    else
                    {
                        m_Hot.SetActive(false);
                    }
                }
            }
            if (m_WuPinIcon)
            {
                if (num <= 4)
                {
                    m_WuPinIcon.spriteName = "Huob_img_0" + num;
                }
                else
                {
                    m_WuPinIcon.spriteName = "Huob_img_04";
                }
            }
            RMB.SetActive(false);
            ZS.SetActive(true);
        }
        else if (Category == 12)//钻石
        {
            if (m_bg)
            {
                m_bg.spriteName = "Huob_img_15";
                if (m_Hot)
                {
                    if (Hot == 1)
                    {
                        m_Hot.SetActive(true);
                    }
                    else
                    {
                        m_Hot.SetActive(false);
                    }
                }
            }
            if (m_WuPinIcon)
            {
                // Diamond icons are shifted by four to follow the gold ones: 2 gives Huob_img_06,
                // 5 gives Huob_img_09, larger values Huob_img_10; RMB is shown instead of ZS.
                if (num <=5)
                {
                    num = num + 4;
                    m_WuPinIcon.spriteName = "Huob_img_0" + num;
                }
                else
                {
                    m_WuPinIcon.spriteName = "Huob_img_10";
                }
            }
            RMB.SetActive(true);
            ZS.SetActive(false);
        }
	}
}
