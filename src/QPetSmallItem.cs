/*
 * Drives one pet tile in the pet list. SetItemData looks up the tile's child widgets, stores the
 * table row and index, and fills in the icon, price and tag. Clicking the tile, or calling
 * FirstSetSelected for the initial choice, hands the index and this component to QPetCtrl so it
 * can mark the selection and show details. The other methods toggle the lock, expiry, selection
 * and in-use markers and expose the row's ids; SetUnLock reads ownership data from QPetData.
 */
using UnityEngine;
using System;

class QPetSmallItem : MonoBehaviour
{
	
    /// <summary>
    /// Null until SetItemData runs, and the click handler, the getters and SetIndex all read it, so
    /// each of them needs SetItemData first.
    /// </summary>
    public QPetSmallItemData m_pItemData;

    GameObject m_pLock;
    UILabel m_LabelPrice;
    UISprite m_pSpriteIcon;
    UISprite m_pHeadTexture;
    GameObject m_pSelect;
    GameObject m_pButton;

	/**物品是用金币，还是用钻石**/
	GameObject m_Money;
	GameObject m_ExpireTime;
	GameObject Tag;
    GameObject Vip;
    GameObject Use;
    GameObject Lottery;
    GameObject Exchange;
    GameObject Charm;
    GameObject Gift;
    /// <summary>
    /// Children are found by fixed paths such as Money/Label; a missing child makes FindChild
    /// return null, and the .gameObject access then throws.
    /// </summary>
    private void Init()
    {
        m_pLock = transform.FindChild("Lock").gameObject;
        m_pHeadTexture = transform.FindChild("HeadTexture").gameObject.GetComponent<UISprite>();
        m_LabelPrice = transform.FindChild("Money/Label").gameObject.GetComponent<UILabel>();
        m_pSpriteIcon = transform.FindChild("Money/Sprite").gameObject.GetComponent<UISprite>();
        m_pSelect = transform.FindChild("Select").gameObject;
        m_Money = transform.FindChild("Money").gameObject;
		m_ExpireTime = transform.FindChild ("Expire").gameObject;
		Tag = transform.FindChild("Hot").gameObject;
        Vip = transform.FindChild("Money/Vip").gameObject;
        Lottery = transform.FindChild("Money/Lottery").gameObject;
        Exchange = transform.FindChild("Money/Exchange").gameObject;
        Charm = transform.FindChild("Money/Charm").gameObject;
        Gift = transform.FindChild("Money/Gift").gameObject;
        Use = transform.FindChild("Use").gameObject;
        m_pSelect.SetActive(false);
        m_pButton = gameObject;
        UIEventListener.Get(m_pButton).onClick = this.ClickButtonCB;
    }

    void ClickButtonCB(GameObject o)
    {
		QPetCtrl.m_pInstance.SetPetSelectByIndex(m_pItemData.m_pIndex);
		QPetCtrl.m_pInstance.SetInfo(transform.GetComponent<QPetSmallItem>());
    }

	//赋值
    public void SetIndex(int index)
    {
        m_pItemData.m_pIndex = index;
    }

    public void SetSelected()
    {
        if (m_pSelect)
        {
            m_pSelect.SetActive(true);
        }
    }
    public void FirstSetSelected()
    {
        if (m_pSelect)
        {
            m_pSelect.SetActive(true);
			// Unlike SetSelected, this also tells QPetCtrl about the selection and shows the
			// details, as a click would.
			QPetCtrl.m_pInstance.SetPetSelectByIndex(m_pItemData.m_pIndex);
			QPetCtrl.m_pInstance.SetInfo(transform.GetComponent<QPetSmallItem>());
        }
    }
    public void SetLock()
    {
        if (m_pLock)
        {
            m_pLock.SetActive(false);
        }
    }
	//是否是限时
	public void SetUnLock()
	{
        int id = m_pItemData.mTable.ID;
        int forever = 0;
        int leftTime = 0;
        // Scans every owned pet in QPetData.Pets for this tile's table ID; if more than one entry
        // matches, the last one's values are used, and with no match forever stays 0.
        for (int i = 0; i <QPetData.Instance.Pets.Count; i++)
        {
            if (id == QPetData.Instance.Pets[i].I_PetId)
            {
                forever = QPetData.Instance.Pets[i].I_Forever;
                leftTime = QPetData.Instance.Pets[i].I_LeftTime;
                // Remaining time is treated as seconds and cut to whole days by integer division,
                // e.g. 172800 gives 2 and 86399 gives 0.
                leftTime = leftTime / 86400;
            }
        }
        // A forever value of 1 shows the day count and hides the lock; any other value, including
        // no match, shows the lock and hides the expiry label.
        if (forever == 1)
            {
                if (m_ExpireTime)
                {
                    m_ExpireTime.SetActive(true);
                    m_pLock.SetActive(false);
                    m_ExpireTime.GetComponent<UILabel>().text=string.Empty+leftTime;
                }
            }
        else
        {
            if (m_pLock)
            {
                m_pLock.SetActive(true);
                m_ExpireTime.SetActive(false);
            }
        }
        
		HideMoney();
	}
	
    public void CancelSelected()
    {
        if (m_pSelect)
        {
            m_pSelect.SetActive(false);
        }
    }
    public void SetItemData(QPetSmallItemData itemdata)
    {
        Init();
        m_pItemData = itemdata;
        SetUIInfo();
    }
    public void SetUIInfo()
    {
        if (m_pHeadTexture)
        {
            m_pHeadTexture.spriteName = m_pItemData.mTable.NameIcon;
        }
        SetPrice();
    }

    void SetPrice()
    {
        if (m_LabelPrice)
        {
            // Price and currency come from the equip table row at the tile's EquipID, which must
            // exist in EquipTables.
            int Num = ALLGameTables.ReadAllTables.Instance.EquipTables[m_pItemData.mTable.EquipID].Price;
			int flag = ALLGameTables.ReadAllTables.Instance.EquipTables[m_pItemData.mTable.EquipID].Currency;
            if (flag == 0 && m_pSpriteIcon)
            {
                m_pSpriteIcon.spriteName = "Gongy_img_07";
                m_LabelPrice.text = string.Empty + Num;
            }
            if (flag == 1 && m_pSpriteIcon)
            {
                m_pSpriteIcon.spriteName = "Gongy_img_10";
                m_LabelPrice.text = string.Empty+Num;
            }
            // Currency codes 2 to 6 hide the number and icon and show one marker each (2 Vip, 3
            // Gift, 4 Charm, 5 Lottery, 6 Exchange); codes outside 0 to 6 leave the price block
            // untouched.
            if (flag == 2)
            {
                m_pSpriteIcon.gameObject.SetActive(false);
                m_LabelPrice.gameObject.SetActive(false);
                Vip.SetActive(true);
            }

            if (flag == 3)
            {
                m_pSpriteIcon.gameObject.SetActive(false);
                m_LabelPrice.gameObject.SetActive(false);
                Gift.SetActive(true);
            }

            if (flag == 4)
            {
                m_pSpriteIcon.gameObject.SetActive(false);
                m_LabelPrice.gameObject.SetActive(false);
                Charm.SetActive(true);
            }

            if (flag == 5)
            {
                m_pSpriteIcon.gameObject.SetActive(false);
                m_LabelPrice.gameObject.SetActive(false);
                Lottery.SetActive(true);
            }

            if (flag == 6)
            {
                m_pSpriteIcon.gameObject.SetActive(false);
                m_LabelPrice.gameObject.SetActive(false);
                Exchange.SetActive(true);
            }
        }
		if(Tag)
		{
			int petTag =m_pItemData.mTable.ID;
			int petNew =  ALLGameTables.ReadAllTables.Instance.PetTables[petTag].New ;
			int petHot =  ALLGameTables.ReadAllTables.Instance.PetTables[petTag].Hot ;
			// New and Hot pick the badge: only New set gives one sprite, only Hot set gives the
			// other, and both or neither hide the badge.
			if(petNew ==1 && petHot==0 )
			{
                Tag.SetActive(true);
				Tag.GetComponent<UISprite>().spriteName="Zhuangb_img_19";
			}
			else if(petNew ==0 && petHot==1 )
			{
                Tag.SetActive(true);
				Tag.GetComponent<UISprite>().spriteName="Zhuangb_img_20";
			}
			else
			{
				Tag.SetActive(false);
			}
		}
    }
    public void SetUse()
    {
        if (Use)
        {
            Use.SetActive(true);
        }

    }
    public void SetUnUse()
    {
        if (Use)
        {
            Use.SetActive(false);
        }

    }
    public int GetNameID()
    {
        return m_pItemData.mTable.Name;
    }
    public int GetEquipID()
    {
         return m_pItemData.mTable.EquipID;
    }
    public int GetItemID()
    {
        return m_pItemData.mTable.ID;
    }
    /// <summary>
    /// The level is looked up in QPetData by table ID, not stored on the tile.
    /// </summary>
    public int GetPetLevel()
    {
        return QPetData.Instance.GetPetLevel(m_pItemData.mTable.ID);
    }
	/**隐藏价格**/
	public void HideMoney()
	{
		if(m_Money)
		{
			m_Money.SetActive(false);
		}
	}
	public DateTime ConvertIntDateTime(int d)
    {
        // Treats d as seconds after 1970-01-01, with that start first passed through the current
        // time zone's ToLocalTime; e.g. d = 3600 gives one hour after the converted start.
        DateTime time = DateTime.MinValue;
        System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        time = startTime.AddSeconds(d);
        return time;
    }
}
