/*
 * Runs the pet detail panel. Start wires its buttons to callbacks that forward buy, confirm,
 * level-up, use and unload to QPetCtrl, and the public setters let QPetCtrl fill in the name,
 * description, price, skills and level. Buying takes two steps: for some currency codes the buy
 * button opens a confirmation dialog, while other codes open a different screen or show a tip; the
 * dialog's confirm button then calls BuyPet. The level-up button also drives one new-player guide
 * step, showing a highlight until that step is recorded as done.
 */
using UnityEngine;

class QPetUICtrl : MonoBehaviour
{
    public static QPetUICtrl m_pInstance;

    public UILabel m_pLabelName;	//名称
    public UILabel m_pLabelDes;		//描述

    //使用， 卸载， 购买， 升级

    public GameObject m_pObjPetUse;
    public GameObject m_pObjPetUnload;

    public GameObject m_pObjPetBuy;
    public GameObject m_pObjPetLevelUp;
    public UISprite m_pSpritePetBuyMoney;//货币类型
    public UILabel m_pLabelPetBuyMoney;//宠物价格
	public UILabel m_pObjPetLevel;

    public GameObject PetSkill1;
    public GameObject PetSkill1Icon;
    public GameObject PetSkill2;
    public GameObject PetSkill2Icon;

    public UILabel Namelabel;
    public UILabel PriceLabel;
    public UISprite PriceSprite;
    public GameObject Buybtn;
    public GameObject Exit;
    public GameObject Exit2;
    public GameObject BuyUI;
    public GameObject FullLevel;       
    void Start()
    {
        // Set in Start, so m_pInstance stays null until this component's Start has run.
        m_pInstance = this;

        UIEventListener.Get(m_pObjPetBuy).onClick = this.PetBuyCB;
        UIEventListener.Get(m_pObjPetLevelUp).onClick = this.PetLevelUpCB;
        UIEventListener.Get(m_pObjPetUse).onClick = this.PetUseCB;
        UIEventListener.Get(m_pObjPetUnload).onClick = this.PetUnloadCB;
        UIEventListener.Get(Buybtn).onClick = this.PetBuySureCB;
        UIEventListener.Get(Exit).onClick = this.PetExitCB;
        UIEventListener.Get(Exit2).onClick = this.PetExit2CB;


        // The highlight appears only when a guide exists and the pet level-up step is not yet
        // finished; with no guide instance nothing is shown.
        if (NewComerGuide.Instance != null && !NewComerGuide.Instance.WhetherEndGuideState(NewComerGuide.GuideState.ZhuangBan_Pet_ShengJi))
        {//服务器记录宠物的引导时，不要显示
            GameObject XinShouEffectEffect = transform.FindChild("PetLevelUpBtn").FindChild("XinShouEffect").gameObject;
            XinShouEffectEffect.SetActive(true);
        }
    }

    //以下为回调函数


    void PetBuyCB(GameObject o)
    {
        // With no BuyUI assigned, the buy button does nothing.
        if (BuyUI)
        {
            this.SetBuySure();
        }
        
    }
    void PetBuySureCB(GameObject o)
    {
        QPetCtrl.m_pInstance.BuyPet();
    }
    void PetExitCB(GameObject o)
    {
        // Exit and Exit2 do the same thing: each closes the dialog without sending anything.
        if (BuyUI)
        {
            BuyUI.SetActive(false);
        }
    }
    void PetExit2CB(GameObject o)
    {
        if (BuyUI)
        {
            BuyUI.SetActive(false);
        }
    }

    void PetLevelUpCB(GameObject o)
    {
        QPetCtrl.m_pInstance.PetLevelUp();

        // The level-up request is sent before the guide check, so it goes out even when there is
        // no guide.
        if (NewComerGuide.Instance == null)
        {
            return;
        }
        if (!NewComerGuide.Instance.WhetherEndGuideState(NewComerGuide.GuideState.ZhuangBan_Pet_ShengJi))
        {
            GameObject XinShouEffectEffect = transform.FindChild("PetLevelUpBtn").FindChild("XinShouEffect").gameObject;
            XinShouEffectEffect.SetActive(false);
            NewComerGuide.Instance.SetNewGuideState(NewComerGuide.GuideState.ZhuangBan_Pet_ShengJi);
        }


    }

    void PetUseCB(GameObject o)
    {
        QPetCtrl.m_pInstance.PetUse();
    }

    void PetUnloadCB(GameObject o)
    {
        QPetCtrl.m_pInstance.PetUnload();
    }

    //设置显示信息

    // 名子
    public void SetName(string _name)
    {
        if (m_pLabelName)
        {
            m_pLabelName.text = _name;
        }
    }
    // 描述
    public void SetDescription(string _text)
    {
        if (m_pLabelDes)
        {
            m_pLabelDes.text = _text;
        }
    }
    // 购买
    public void ShowBuyButton()
    {
        if (m_pObjPetBuy)
        {
            m_pObjPetBuy.SetActive(true);
        }
    }
    // 设置金币图标
    public void SetCoin(int price)
    {
        if (m_pSpritePetBuyMoney)
        {
            m_pSpritePetBuyMoney.spriteName = "Gongy_img_06";
        }
        if (m_pLabelPetBuyMoney)
        {
            m_pLabelPetBuyMoney.text = string.Empty+price;
        }
    }

    //设置钻石图标
    public void SetDiamond(int price)
    {
        if (m_pSpritePetBuyMoney)
        {
            m_pSpritePetBuyMoney.spriteName = "Gongy_img_09";
        }
        if (m_pLabelPetBuyMoney)
        {
            m_pLabelPetBuyMoney.text = string.Empty+price;
        }
    }

    public void LoadModel(string modelName)
    {
    }



    public void SetSkill1(int skill1,float value,string des,string Icon)
    {
        if (PetSkill1)
        {
            // A skill id of 0 hides the skill row entirely.
            if (skill1 != 0)
            {
                PetSkill1.SetActive(true);
                ExClass.GetDescendant(PetSkill1.transform, "Label").GetComponent<UILabel>().text = des;
                // Any positive value is raised or cut to 1, so skill 1's slider is either full or
                // shows a value of 0 or below, e.g. 0.4 gives 1; SetSkill2 passes its value
                // through unchanged.
                if (value > 0)
                {
                    value = 1;
                }
                PetSkill1.GetComponentInChildren<UISlider>().value = value;
                if (PetSkill1Icon)
                {
                    PetSkill1Icon.GetComponent<UISprite>().spriteName = Icon;
                }
            }
            else
            {
                PetSkill1.SetActive(false);
            }
        }
    }
    public void SetSkill2(int skill2, float value, string des,string Icon)
    {
        if (PetSkill2)
        {
            if (skill2 != 0)
            {
                PetSkill2.SetActive(true);
                ExClass.GetDescendant(PetSkill2.transform, "Label").GetComponent<UILabel>().text = des;
                PetSkill2.GetComponentInChildren<UISlider>().value = value;
                if (PetSkill2Icon)
                {
                    PetSkill2Icon.GetComponent<UISprite>().spriteName = Icon;
                }
            }
            else
            {
                PetSkill2.SetActive(false);
            }
        }
    }
	//设置等级
	public void SetFlyLevel(int level)
	{
		if(m_pObjPetLevel)
		{
			// For example, level 3 shows as LV.3.
			m_pObjPetLevel.text="LV."+level;
		}
	}
    public void SetBuySure()
    {
        int petId = QPetData.Instance.mItem.GetEquipID();
        // The currency comes from the equip row of the pet selected in QPetData: 3 opens the gift
        // bag, 4 shows a tip, and 5 and 6 open the same shop, each returning before the dialog is
        // filled.
        int Flag = ALLGameTables.ReadAllTables.Instance.EquipTables[petId].Currency;
        if (Flag == 3)
        {
            UIMgr.Instance.ShowUI(UIMgr.UIType.GiftBag);
            return;
        }

        if (Flag == 4)
        {
            NoticeWindowsController.Instance.ShowTips("该物品不能直接购买！");
            return;
        }
        if (Flag == 5)
        {
            UIMgr.Instance.ShowUI(UIMgr.UIType.DouDouShop);
            return;
        }
        if (Flag == 6)
        {
            UIMgr.Instance.ShowUI(UIMgr.UIType.DouDouShop);
            return;
        }
        int Num = ALLGameTables.ReadAllTables.Instance.EquipTables[petId].Price;
        // Only codes 0 and 1 change the price sprite; any other code that reaches here, such as 2,
        // keeps the sprite from the last time the dialog was filled.
        if (Flag == 0)
        {
            PriceSprite.spriteName = "Gongy_img_05";
        }
        else if (Flag == 1)
        {
            PriceSprite.spriteName = "Gongy_img_08";
        }
        PriceLabel.text = string.Empty + Num;
        int NameId = QPetData.Instance.mItem.GetNameID();
        // The title is the Chinese column of the text table row at the pet's name id.
        string Name = ALLGameTables.ReadAllTables.Instance.TextTables[NameId].Chinese;
        Namelabel.text = Name;
        // The dialog is closed by Exit or Exit2, or by QPetNet once a buy reply with a result
        // arrives.
        BuyUI.SetActive(true);
    }
}
