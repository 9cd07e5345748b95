/*
 * Detail panel of the vehicle screen. Start publishes the instance through m_pInstance and wires
 * the buttons to FlyCtrl actions, and FlyCtrl and FlyNet fill the name, description, price, skills
 * and level through the public setters. Buying takes two steps. The buy button calls SetBuySure,
 * which either sends the player to another screen or fills and opens BuyUI; the confirm button
 * there then calls FlyCtrl.BuyFly, and the buy reply in FlyNet hides BuyUI. A newcomer-guide
 * effect on the level-up button stays visible until the guide step ZhuangBan_Fly_ShengJi is
 * finished.
 */
using UnityEngine;
using ALLGameTables;

class FlyUICtrl : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so it is null until this panel has started. FlyNet's buy reply dereferences
    /// it.
    /// </summary>
    public static FlyUICtrl m_pInstance;
    public UILabel m_pLabelName;
    public UILabel m_pLabelDes;
    public GameObject m_pObjFlyBuy;
    public GameObject m_pObjFlyLevelUp;
    public UISprite m_pSpriteFlyBuyMoney;
    public UILabel m_pLabelFlyBuyMoney;
    public GameObject m_pObjFlyUse;
    public GameObject m_pObjFlyUnload;
    public UILabel m_pObjFlyLevel;
    public GameObject FlySkill1;
    public GameObject FlySKill1Icon;
    public GameObject FlySkill2;
    public GameObject FlySKill2Icon;
    public UILabel Namelabel;
    public UILabel PriceLabel;
    public UISprite PriceSprite;
    public GameObject Buybtn;
    public GameObject Exit;
    public GameObject Exit2;
    public GameObject BuyUI;
    public GameObject FullLevel;


    /// <summary>
    /// The guide effect is shown only when the guide exists and that step is not finished.
    /// </summary>
    void Start()
    {
        m_pInstance = this;
        UIEventListener.Get(m_pObjFlyBuy).onClick = this.FlyBuyCB;
        UIEventListener.Get(m_pObjFlyLevelUp).onClick = this.FlyLevelUpCB;
        UIEventListener.Get(m_pObjFlyUse).onClick = this.FlyUseCB;
        UIEventListener.Get(m_pObjFlyUnload).onClick = this.FlyUnloadCB;
        UIEventListener.Get(Buybtn).onClick = this.FlyBuySureCB;
        UIEventListener.Get(Exit).onClick = this.FlyExitCB;
        UIEventListener.Get(Exit2).onClick = this.FlyExit2CB;

        if (NewComerGuide.Instance != null && !NewComerGuide.Instance.WhetherEndGuideState(NewComerGuide.GuideState.ZhuangBan_Fly_ShengJi))
        {
            GameObject SignEffect = base.transform.FindChild("FlyLevelUpBtn").FindChild("XinShouEffect").gameObject;
            SignEffect.SetActive(true);
        }
    }

    private void FlyBuyCB(GameObject o)
    {
        if (BuyUI)
        {
            this.SetBuySure();
        }
    }

    /// <summary>
    /// Both BuyUI and Buybtn must be set; otherwise the confirm click does nothing.
    /// </summary>
    private void FlyBuySureCB(GameObject o)
    {
        if (BuyUI && Buybtn)
        {
            FlyCtrl.Instance.BuyFly();
        }
    }

    private void FlyExitCB(GameObject o)
    {
        if (BuyUI)
        {
            BuyUI.SetActive(false);
        }
    }

    /// <summary>
    /// Does the same as FlyExitCB, so both close buttons hide BuyUI.
    /// </summary>
    private void FlyExit2CB(GameObject o)
    {
        if (BuyUI)
        {
            BuyUI.SetActive(false);
        }
    }

    /// <summary>
    /// The level-up request is sent first. Then, if the step is not finished, the effect is hidden
    /// and the step is marked done, so Start will not show the effect again.
    /// </summary>
    private void FlyLevelUpCB(GameObject o)
    {
        FlyCtrl.Instance.FlyLevelUp();
        if (NewComerGuide.Instance == null)
            return;

        if (!NewComerGuide.Instance.WhetherEndGuideState(NewComerGuide.GuideState.ZhuangBan_Fly_ShengJi))
        {
            GameObject SignEffect = base.transform.FindChild("FlyLevelUpBtn").FindChild("XinShouEffect").gameObject;
            SignEffect.SetActive(false);

            NewComerGuide.Instance.SetNewGuideState(NewComerGuide.GuideState.ZhuangBan_Fly_ShengJi);
        }
    }

    private void FlyUseCB(GameObject o)
    {
        FlyCtrl.Instance.FlyUse();

    }

    private void FlyUnloadCB(GameObject o)
    {
        FlyCtrl.Instance.FlyUnload();
    }

    public void SetName(string _name)
    {
        if (m_pLabelName)
        {
            m_pLabelName.text = _name;
        }
    }

    public void SetDescription(string _des)
    {
        if (m_pLabelDes)
        {
            m_pLabelDes.text = _des;
        }
    }


    /// <summary>
    /// SetCoin and SetDiamond differ only in the currency sprite.
    /// </summary>
    public void SetCoin(int price)
    {
        if (m_pSpriteFlyBuyMoney)
        {
            m_pSpriteFlyBuyMoney.spriteName = "Gongy_img_06";
        }
        if (m_pLabelFlyBuyMoney)
        {
            m_pLabelFlyBuyMoney.text = string.Empty + price;
        }
    }
    public void SetDiamond(int price)
    {
        if (m_pSpriteFlyBuyMoney)
        {
            m_pSpriteFlyBuyMoney.spriteName = "Gongy_img_09";
        }
        if (m_pLabelFlyBuyMoney)
        {
            m_pLabelFlyBuyMoney.text = string.Empty + price;
        }
    }
    /// <summary>
    /// A skill id of 0 hides the row; otherwise the label, slider value and icon are filled in. The
    /// row needs a descendant named Label and a UISlider among its children.
    /// </summary>
    public void SetSkill1(int skill1, float value, string des, string Icon)
    {
        if (FlySkill1)
        {
            if (skill1 != 0)
            {
                FlySkill1.SetActive(true);
                ExClass.GetDescendant(FlySkill1.transform, "Label").GetComponent<UILabel>().text = des;
                FlySkill1.GetComponentInChildren<UISlider>().value = value;
                if (FlySKill1Icon)
                {
                    FlySKill1Icon.GetComponent<UISprite>().spriteName = Icon;
                }

            }
            else
            {
                FlySkill1.SetActive(false);
            }
        }
    }
    public void SetSkill2(int skill2, float value, string des, string Icon)
    {
        if (FlySkill2)
        {
            if (skill2 != 0)
            {
                FlySkill2.SetActive(true);

                ExClass.GetDescendant(FlySkill2.transform, "Label").GetComponent<UILabel>().text = des;
                FlySkill2.GetComponentInChildren<UISlider>().value = value;
                if (FlySKill2Icon)
                {
                    FlySKill2Icon.GetComponent<UISprite>().spriteName = Icon;
                }

            }
            else
            {
                FlySkill2.SetActive(false);
            }
        }
    }




    /// <summary>
    /// For example, level 3 is shown as "LV.3".
    /// </summary>
    public void SetFlyLevel(int level)
    {
        if (m_pObjFlyLevel)
        {
            m_pObjFlyLevel.text = "LV." + level;
        }
    }

    /// <summary>
    /// Currency 3 opens the gift bag, 4 shows a cannot-buy tip, and 5 and 6 open the DouDou shop.
    /// Every other currency, including 2, fills the price and name from the tables and opens BuyUI.
    /// Only 0 and 1 change the price sprite, so 2 keeps whatever sprite was there before.
    /// </summary>
    public void SetBuySure()
    {
        int equipID = FlyData.Instance.mItem.GetFlyEquipID();
        int typeCur = ReadAllTables.Instance.EquipTables[equipID].Currency;
        if (typeCur == 3)   //3为礼包
        {
            UIMgr.Instance.ShowUI(UIMgr.UIType.GiftBag);
        }
        else if (typeCur == 4)
        {
            NoticeWindowsController.Instance.ShowTips("该物品不能直接购买！");
        }
        else if (typeCur == 5)
        {
            UIMgr.Instance.ShowUI(UIMgr.UIType.DouDouShop);
        }
        else if (typeCur == 6)
        {
            UIMgr.Instance.ShowUI(UIMgr.UIType.DouDouShop);
        }
        else
        {
            int Price = ReadAllTables.Instance.EquipTables[equipID].Price;

            if (typeCur == 0)
            {
                PriceSprite.spriteName = "Gongy_img_05";
            }
            else if (typeCur == 1)
            {
                PriceSprite.spriteName = "Gongy_img_08";
            }
            PriceLabel.text = string.Empty + Price;
            int Name = FlyData.Instance.mItem.GetNameID();

            // Name is a key into the text table, and its Chinese column is shown.
            string str1 = ReadAllTables.Instance.TextTables[Name].Chinese;
            Namelabel.text = str1;

            BuyUI.SetActive(true);  //出现购买界面

        }
    }

}
