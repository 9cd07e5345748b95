/*
 * One cell of the vehicle list. SetItemData stores the table data, finds the cell's child objects
 * and fills in the price, icon and ownership marks. Clicking the cell hands its index and the cell
 * itself to FlyCtrl for selection and for the detail panel. The select, use and money marks are
 * switched from outside through the public Set methods. The getters read ids from the stored table
 * row and the level from FlyData.
 */
using UnityEngine;
using MyNet;
using ALLGameTables;
class FlySmallItem : MonoBehaviour
{  
    /// <summary>
    /// Stays null until SetItemData is called, and every method that reads it needs that call
    /// first.
    /// </summary>
    private FlySmallItemData m_pItemData;
    private GameObject m_pExpire;
    private GameObject m_pnoLock; //买过但没有解锁
    private UILabel m_LabelPrice;
    private UISprite m_pSpritePrice;
    private UISprite m_pTextureIcon;
    private GameObject m_pSelect;
    private GameObject m_pButton;
    private GameObject m_Money;
    private GameObject Tag;
    private GameObject Vip;
    private GameObject Gift;
    private GameObject Use;   //使用标签
    private GameObject Lottery;
    private GameObject Exchange;
    private GameObject Charm;
    /// <summary>
    /// Every path below must exist under this cell, because a missing child makes the .gameObject
    /// access throw. The selection frame starts hidden. The click handler is assigned rather than
    /// added, so repeated calls keep only one handler.
    /// </summary>
    private void Init()
    {
        m_pExpire = base.transform.FindChild("Expire").gameObject;
        m_pnoLock = base.transform.FindChild("noLock").gameObject;
        m_LabelPrice = base.transform.FindChild("Money/Label").gameObject.GetComponent<UILabel>();
        m_pTextureIcon = base.transform.FindChild("HeadTexture").gameObject.GetComponent<UISprite>();
        m_pSpritePrice = base.transform.FindChild("Money/Sprite").gameObject.GetComponent<UISprite>();
        m_pSelect = base.transform.FindChild("Select").gameObject;
        m_Money = base.transform.FindChild("Money").gameObject;
        Tag = base.transform.FindChild("Hot").gameObject;
        Vip = base.transform.FindChild("Money/Vip").gameObject;
        Lottery = base.transform.FindChild("Money/Lottery").gameObject;
        Exchange = base.transform.FindChild("Money/Exchange").gameObject;
        Charm = base.transform.FindChild("Money/Charm").gameObject;
        Gift = base.transform.FindChild("Money/Gift").gameObject;
        Use = base.transform.FindChild("Use").gameObject;
        m_pSelect.SetActive(false);
        m_pButton = base.gameObject;
        UIEventListener.Get(m_pButton).onClick = this.ClickButtonCB;
    }

    /// <summary>
    /// Passes this component itself to SetInfo, so the detail panel reads its data from this cell.
    /// </summary>
    void ClickButtonCB(GameObject o)
    {
        FlyCtrl.Instance.SetFlySelectByIndex(this.m_pItemData.m_pIndex);
        FlyCtrl.Instance.SetInfo(this.transform.GetComponent<FlySmallItem>());
    }
    public void SetIndex(int index)
    {
        this.m_pItemData.m_pIndex = index;
    }
    public void SetSelected()
    {
        if (m_pSelect)
        {
            m_pSelect.SetActive(true);
        }
    }
    /// <summary>
    /// Does the same as a click and also turns the frame on. SetSelected, by contrast, only turns
    /// the frame on.
    /// </summary>
    public void FirstSelected()
    {
        if(m_pSelect)
        {
            m_pSelect.SetActive(true);
            FlyCtrl.Instance.SetFlySelectByIndex(this.m_pItemData.m_pIndex);
            FlyCtrl.Instance.SetInfo(this.transform.GetComponent<FlySmallItem>());
        }
    }
    public void CalcelSelected()
    {
        if (m_pSelect)
        {
            m_pSelect.SetActive(false);
        }
    }
    /// <summary>
    /// Init runs before the data is stored, so each cell must receive its data through this method
    /// before any other call.
    /// </summary>
    public void SetItemData(FlySmallItemData itemdata)
    {
        Init();
        this.m_pItemData = itemdata;
        this.SetUIInfo();
    }

    public void SetUIInfo()
    {

        this.SetPrice();
        this.SetIcon();
        this.SetLock();
    }
    /// <summary>
    /// Currency 0 and 1 show an icon with the price. Currencies 2 to 6 hide the price and show a
    /// badge instead: 2 Vip, 3 Gift, 4 Charm, 5 Lottery, 6 Exchange. Any other value leaves the
    /// defaults.
    /// </summary>
    private void SetPrice()
    {
        if(m_LabelPrice)
        {
            // Price and currency come from the equipment table keyed by EquipID. The tag flags
            // come from the car table keyed by ID.
            int id = this.m_pItemData.mTable.EquipID;
            int Price = ReadAllTables.Instance.EquipTables[id].Price;
            int typeCur = ReadAllTables.Instance.EquipTables[id].Currency;
            if(typeCur==0&&m_pSpritePrice)
            {
                m_pSpritePrice.spriteName = "Gongy_img_07";
                m_LabelPrice.text = string.Empty +Price;
            }
            if (typeCur == 1 && m_pSpritePrice)
            {
                m_pSpritePrice.spriteName = "Gongy_img_10";
                m_LabelPrice.text= string.Empty + Price;
            }
            if(typeCur == 2)
            {
                m_pSpritePrice.gameObject.SetActive(false);
                m_LabelPrice.gameObject.SetActive(false);
                Vip.SetActive(true);
            }
            if(typeCur == 3)  //礼包
            {
                m_pSpritePrice.gameObject.SetActive(false);
                m_LabelPrice.gameObject.SetActive(false);
                Gift.SetActive(true);
            }
            if(typeCur == 4)
            {
                m_pSpritePrice.gameObject.SetActive(false);
                m_LabelPrice.gameObject.SetActive(false);
                Charm.SetActive(true);
            }
            if(typeCur == 5)
            {
                m_pSpritePrice.gameObject.SetActive(false);
                m_LabelPrice.gameObject.SetActive(false);
                Lottery.SetActive(true);
            }
            if(typeCur == 6)
            {
                m_pSpritePrice.gameObject.SetActive(false);
                m_LabelPrice.gameObject.SetActive(false);
                Exchange.SetActive(true);
            }
        }
        if(Tag)
        {
            int tmp_CarID = this.m_pItemData.mTable.ID;
            int New = ReadAllTables.Instance.CarTables[tmp_CarID].New;
            int Hot = ReadAllTables.Instance.CarTables[tmp_CarID].Hot;
            // A tag is shown only when exactly one of New and Hot is set. Rows with both flags, or
            // neither, hide it.
            if (New == 1 && Hot == 0)
            {
                Tag.SetActive(true);
                Tag.GetComponent<UISprite>().spriteName = "Zhuangb_img_19";
            }
            else if (New == 0 && Hot == 1)
            {
                Tag.SetActive(true);
                Tag.GetComponent<UISprite>().spriteName = "Zhuangb_img_20";
            }
            else
            {
                Tag.SetActive(false);
            }
        }
    }

    /// <summary>
    /// m_pLock being true marks an owned vehicle; SetUnLock sets it, and the buy reply calls
    /// SetUnLock. An owned cell hides its price and shows either the day count or the noLock mark.
    /// A cell that is not owned only hides noLock.
    /// </summary>
    public void SetLock()
    {
        if(m_pItemData.m_pLock)
        {
            int getlimittime = this.m_pItemData.mTable.ID;
            int forever = 0;
            int expire = 0;
            // If several entries match, the last one wins. With no match, forever and expire stay
            // 0, which shows noLock.
            for (int i = 0;i < FlyData.Instance.Cars.Count;i++)
            {
                if(getlimittime == FlyData.Instance.Cars[i].I_CarId)
                {
                    forever = FlyData.Instance.Cars[i].I_Forever;
                    expire = FlyData.Instance.Cars[i].I_LeftTime;
                    // Integer division drops the remainder, so 200000 seconds left gives 2.
                    expire = expire / 86400;  //一天的秒数
                }
            }
            if(forever ==1 )
            {
                if (m_pExpire)
                {
                    m_pExpire.SetActive(true);
                    m_pnoLock.SetActive(false);
                    m_pExpire.GetComponent<UILabel>().text = string.Empty + expire;
                }
            }
            else
            {
                if(m_pnoLock)
                {
                    m_pnoLock.SetActive(true);
                    m_pExpire.SetActive(false);
                }
            }
            this.HideMoney();
        
        }
        else
        {
            if(m_pnoLock)
            {
                m_pnoLock.SetActive(false);   //解锁对应的进度条
            }
        }
    }
    /// <summary>
    /// Shows noLock and hides the money without changing m_pLock.
    /// </summary>
    public void SetHas()
    {
        m_pnoLock.SetActive(true);
        HideMoney();
    }
    /// <summary>
    /// Only sets the flag. Call SetLock or SetUIInfo to refresh the display.
    /// </summary>
    public void SetUnLock()
    {
        this.m_pItemData.m_pLock = true;
    }


    public void SetUse()
    {
        if(Use)
        {
            Use.SetActive(true);    //使用中
        }
    }
    public void SetUnUse()
    {
        if(Use)
        {
            Use.SetActive(false);
        }
    }
    
    public void SetIcon()
    {
        if (m_pTextureIcon)
        {
            m_pTextureIcon.spriteName = m_pItemData.mTable.NameIcon;
        }
    }
    public int GetFlyEquipID()
    {
        return m_pItemData.mTable.EquipID;
    }
    public int GetFlyID()
    {
        return m_pItemData.mTable.ID;
    }
    public int GetNameID()
    {
        return m_pItemData.mTable.Name;
    }
    public int GetDesID()
    {
        return m_pItemData.mTable.DesText;
    }
    /// <summary>
    /// The level comes from FlyData by the table ID; the cell does not store it.
    /// </summary>
    public int GetFlyLevel()
    {
        return FlyData.Instance.GetCarLevel(m_pItemData.mTable.ID);
    }

    public void HideMoney()
    {
        if(m_Money)
        {
            m_Money.SetActive(false);
        }
    }

    /// <summary>
    /// Treats d as seconds after the Unix epoch. The epoch is converted to local time before d is
    /// added, so 86400 gives one day after it.
    /// </summary>
    public System.DateTime ConvertIntDateTime(int d)
    {
       System.DateTime time = System.DateTime.MinValue;
        time = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)).AddSeconds(d);
        return time;
    }

}
