/*
 * Drives the pet panel from the selected small item. Selecting an item stores it in
 * QPetData.mItem. SetInfo then fills name, description, level, price buttons and both skills from
 * the static tables, using the pet's level in QPetData. The buy, level-up, use and unload actions
 * only send requests through QPetNet with mItem's ID. The button-state methods toggle QPetUICtrl
 * objects, then refresh the in-use marker on every grid item by matching cur_PetId.
 */
using System.Collections.Generic;
using UnityEngine;
using ALLGameTables;




internal class QPetCtrl {

    /// <summary>
    /// Index in mPetObjLists of the highlighted item; it starts at 0, the item the grid builder
    /// selects first.
    /// </summary>
    private int m_pShowIndex;

    private static QPetCtrl _instance = null;
    /// <summary>
    /// Created on first access and shared, so m_pShowIndex persists between calls.
    /// </summary>
    public static QPetCtrl m_pInstance {
        get {
            if (_instance==null) {
                _instance = new QPetCtrl();
            }
            return _instance;
        }
    }
    #region 宠物小球的点击
	/// <summary>
	/// Unhighlights the previous item, highlights the new one and makes it mItem, then passes the
	/// index to CreatePet. Both indices must lie inside mPetObjLists, or the indexer throws.
	/// </summary>
	public void SetPetSelectByIndex(int _index){
		if(QPetData.Instance.mPetObjLists[m_pShowIndex] != null){
			QPetSmallItem pOldItem = QPetData.Instance.mPetObjLists[m_pShowIndex].GetComponent<QPetSmallItem>();
			if(pOldItem){
				pOldItem.CancelSelected();
			}
		}
		if(QPetData.Instance.mPetObjLists[_index] != null){
			QPetSmallItem pNewItem = QPetData.Instance.mPetObjLists[_index].GetComponent<QPetSmallItem>();
			if(pNewItem){
				pNewItem.SetSelected();
                QPetData.Instance.mItem = pNewItem;

            }
		}
        m_pShowIndex = _index;
		CreatePet.Instance.CurPetSlowBig(m_pShowIndex);
	}
    #endregion


    #region 小球信息的设置
    /// <summary>
    /// 为面板赋值信息
    /// </summary>
    /// <param name="smallItem"></param>
    public void SetInfo(QPetSmallItem smallItem) {
        if (smallItem) {
			//名字
			int petId = smallItem.GetNameID();
			string name = ALLGameTables.ReadAllTables.Instance.TextTables[petId].Chinese;
			QPetUICtrl.m_pInstance.SetName(name);
			
			//说明
			int itemId = smallItem.GetItemID();
            //静态表数据
            int DesId = ALLGameTables.ReadAllTables.Instance.PetTables[itemId].DesText;
            string Des = ALLGameTables.ReadAllTables.Instance.TextTables[DesId].Chinese;
            QPetUICtrl.m_pInstance.SetDescription(Des);

            //动画等级
            int lv = QPetData.Instance.GetPetLevel(itemId);
            if (lv < 1) {
                //设置默认价格
                SetPetBuyPrice(smallItem);
                QPetUICtrl.m_pInstance.SetFlyLevel(1);
            }
			else 
			{
                Debug.Log(lv);
                //升级的金币价格
                SetPetLevelUpPrice(smallItem, lv);
                QPetUICtrl.m_pInstance.SetFlyLevel(lv);
            }

            //设置技能1
            SetPetSkill1(smallItem);

            //设置技能2
            SetPetSkill2(smallItem);
            Debug.Log(lv);
        }
    }
    #endregion


    #region 购买 升级 确定按钮
    public void BuyPet() {
        // These actions only send a request and change nothing in QPetData here; nothing is sent
        // when no item is selected.
        if (QPetData.Instance.mItem) {
            QPetNet.m_Instance.SendBuyPet(QPetData.Instance.mItem.GetItemID());
        }
    }
    public void PetLevelUp() {
        if (QPetData.Instance.mItem) {
            QPetNet.m_Instance.SendLevelUpPet(QPetData.Instance.mItem.GetItemID());
        }
    }
    public void PetUse() {
        if (QPetData.Instance.mItem) {
            QPetNet.m_Instance.SendCurPet(QPetData.Instance.mItem.GetItemID());
        }
    }
    public void PetUnload() {
        // An ID of -1 means no pet, the same value cur_PetId starts with.
        QPetNet.m_Instance.SendCurPet(-1);
    }
    #endregion


    #region 按钮显示
    //购买按钮用到的信息
    public void SetPetBuyPrice(QPetSmallItem smallItem) {
        //界面
        InitPetUIChange(smallItem);
        //价格金币起价
        int EquipID = smallItem.GetEquipID();
        int Currency = ALLGameTables.ReadAllTables.Instance.EquipTables[EquipID].Currency;
        int price = ALLGameTables.ReadAllTables.Instance.EquipTables[EquipID].Price;
        //根据金钱不同显示
        if ( Currency == 0) {
            QPetUICtrl.m_pInstance.SetCoin(price);
        }
        if ( Currency == 1) {
            QPetUICtrl.m_pInstance.SetDiamond(price);
        }
    }
    //获得宠物等级需要的信息
    public int GetPetLeveOrder(int rId,int rlevel) {

        int result = 1;
        foreach (int id in ALLGameTables.ReadAllTables.Instance.PetLevelTables.Keys) {
            if (ALLGameTables.ReadAllTables.Instance.PetLevelTables[id].ID == rId && ALLGameTables.ReadAllTables.Instance.PetLevelTables[id].LV == rlevel) {
                result = ALLGameTables.ReadAllTables.Instance.PetLevelTables[id].Order;
                break;
            }
        }
        return result;
    }
    //等级升级需要用到的信息
    public void SetPetLevelUpPrice(QPetSmallItem smallItem, int lv) {
        //一共能升多少级
        int topLevel = ALLGameTables.ReadAllTables.Instance.PetTables[smallItem.GetItemID()].TopLevel;

        if (lv < topLevel) {
            //升级界面
            PetBuyUIChange(smallItem);
            //价格金币起价

            int Id = smallItem.GetItemID();
            int level = lv ;
            int order = GetPetLeveOrder(Id, level);

            int Currency = ALLGameTables.ReadAllTables.Instance.PetLevelTables[order].Currency;
            int price = ALLGameTables.ReadAllTables.Instance.PetLevelTables[order].UpgradePrice;

            //根据金钱不同显示
            if (Currency == 0) {
                QPetUICtrl.m_pInstance.SetCoin(price);
            }
            else if (Currency == 1) {
                QPetUICtrl.m_pInstance.SetDiamond(price);
            }
        }
        else {
            //等级上限界面
            PetFullLevelUIChange(smallItem);
        }

    }

    //初始化宠物按钮互动
    public void InitPetUIChange(QPetSmallItem SmallItem) {
		QPetUICtrl.m_pInstance.m_pObjPetUse.SetActive(false);
		QPetUICtrl.m_pInstance.m_pObjPetLevelUp.SetActive(false);
		QPetUICtrl.m_pInstance.m_pObjPetBuy.SetActive(true);
        QPetUICtrl.m_pInstance.FullLevel.SetActive(false);
        SetUseOrUnload(SmallItem);

        if (SmallItem) {
            SmallItem.SetLock();
        }
    }
	/// <summary>
	/// State for a held pet below its top level: use and level-up show, buy and the full-level mark
	/// hide, and the item's price is hidden.
	/// </summary>
	public void PetBuyUIChange(QPetSmallItem SmallItem){
        QPetUICtrl.m_pInstance.m_pObjPetUse.SetActive(true);
		QPetUICtrl.m_pInstance.m_pObjPetBuy.SetActive(false);
		QPetUICtrl.m_pInstance.m_pObjPetLevelUp.SetActive(true);
        QPetUICtrl.m_pInstance.FullLevel.SetActive(false);
        SetUseOrUnload(SmallItem);

        if (SmallItem) {
            SmallItem.SetUnLock();
        }
        SmallItem.HideMoney();
    }
	/// <summary>
	/// State for a held pet at its top level: use and the full-level mark show, while buy and
	/// level-up hide.
	/// </summary>
	public void PetFullLevelUIChange(QPetSmallItem SmallItem){
        QPetUICtrl.m_pInstance.m_pObjPetUse.SetActive(true);
		QPetUICtrl.m_pInstance.m_pObjPetBuy.SetActive(false);
		QPetUICtrl.m_pInstance.m_pObjPetLevelUp.SetActive(false);
        QPetUICtrl.m_pInstance.FullLevel.SetActive(true);
        SetUseOrUnload(SmallItem);

        if (SmallItem) {
            SmallItem.SetUnLock();
        }
        SmallItem.HideMoney();
    }
	/// <summary>
	/// For the equipped pet, swaps use for unload; for any other pet, hides unload and leaves use
	/// as the caller set it. Then refreshes the markers on every item.
	/// </summary>
	public void SetUseOrUnload(QPetSmallItem SmallItem) {

		if (QPetData.Instance.cur_PetId == SmallItem.GetItemID()) {
            QPetUICtrl.m_pInstance.m_pObjPetUse.SetActive(false);
            QPetUICtrl.m_pInstance.m_pObjPetUnload.SetActive(true);
        }
		else {
            QPetUICtrl.m_pInstance.m_pObjPetUnload.SetActive(false);
        }

		//处理显示使用和卸下
		SetUseOrUnUse();
	}
	/// <summary>
	/// Refreshes the markers, then forces use on and unload off whatever the current item is.
	/// </summary>
	public void SetUnUse(){
		SetUseOrUnUse ();
		QPetUICtrl.m_pInstance.m_pObjPetUse.SetActive(true);
		QPetUICtrl.m_pInstance.m_pObjPetUnload.SetActive(false);
	}
	public void SetUseOrUnUse(QPetSmallItem SmallItem){
		if(QPetData.Instance.cur_PetId == SmallItem.GetItemID()){
			SmallItem.SetUse();
		}else{
			SmallItem.SetUnUse();
		}
	}
	/// <summary>
	/// The dictionary is walked only for its count and order; i indexes mPetObjLists in step with
	/// it.
	/// </summary>
	public void SetUseOrUnUse(){
		int i=0;
		foreach (KeyValuePair<int, ALLGameTables.PetTable> kvp in QPetData.Instance.mDictPetTableOrders) {
            if (QPetData.Instance.mPetObjLists[i] != null)
            {
                QPetSmallItem pSmallItem1;
                pSmallItem1 = QPetData.Instance.mPetObjLists[i].GetComponent<QPetSmallItem>();
                if (pSmallItem1)
                {
                    m_pInstance.SetUseOrUnUse(pSmallItem1);
                }
            }
            i++;
        }
	}
    #endregion



    #region  技能设置
    /// <summary>
    /// 激活技能
    /// </summary>
    /// <param name="smallItem"></param>
    public void SetPetSkill1(QPetSmallItem smallItem) {
        //激活状态下技能1作用
		int Id = smallItem.GetItemID();
		int level = 0;
        //如果宠物没解锁，显示宠物一级时的属性
		level = QPetData.Instance.GetPetLevel (Id);
        if (level < 1) {
            int order = GetPetLeveOrder(Id, 1);
			//默认显示技能1
			int Skill1 = ALLGameTables.ReadAllTables.Instance.PetLevelTables [order].Skill1;
            //如果Skill1仍然等于0
            if (Skill1==0) {
                QPetUICtrl.m_pInstance.SetSkill1(Skill1, 0, null, null);
                return;
            }
			string Name = ALLGameTables.ReadAllTables.Instance.SkillTables[Skill1].Name;
            string Skill1ICON = ALLGameTables.ReadAllTables.Instance.SkillTables[Skill1].ICON;

			QPetUICtrl.m_pInstance.SetSkill1(Skill1, 0, Name, Skill1ICON);	
		} 
		else {
			int order1 = GetPetLeveOrder(Id, level);
            //如果宠物已解锁，从宠物等级静态表里查找技能描述    
            int Skill1 = ALLGameTables.ReadAllTables.Instance.PetLevelTables[order1].Skill1;
            if (Skill1 == 0) {
                QPetUICtrl.m_pInstance.SetSkill1(Skill1, 0, null, null);
                return;
            }
            string Des = ALLGameTables.ReadAllTables.Instance.SkillTables[Skill1].DES;
            string Skill1ICON = ALLGameTables.ReadAllTables.Instance.SkillTables[Skill1].ICON;
            //符合策划要求的宠物进度
            int TopLevel = ALLGameTables.ReadAllTables.Instance.PetTables[Id].TopLevel;
            // Float division does not throw, so a TopLevel of 0 yields an infinite or NaN
            // progress.
            float progress = ((float)level) / ((float)TopLevel);

            QPetUICtrl.m_pInstance.SetSkill1(Skill1, progress, Des, Skill1ICON);
        }

        


    }

    /// <summary>
    /// Same split as skill 1, but read from PassiveSkillTables. The label is the name followed by
    /// the value; when IsPercentage is nonzero, the value is multiplied by 100 and gets a % sign,
    /// so 0.15 shows as 15%.
    /// </summary>
    public void SetPetSkill2(QPetSmallItem smallItem) {
        //激活状态下技能2作用
		int Id = smallItem.GetItemID();
		int level = 0;
		//动画等级
		level = QPetData.Instance.GetPetLevel (Id);
		if (level < 1) {
			int order = GetPetLeveOrder(Id, 1);
           //如果宠物没解锁，默认显示技能2
            int Skill2 = ALLGameTables.ReadAllTables.Instance.PetLevelTables[order].Skill2;
            if (Skill2 == 0) {
                QPetUICtrl.m_pInstance.SetSkill2(Skill2, 0, null, null);
                return;
            }

			string Name = ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[Skill2].Name;
            string Skill1ICON = ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[Skill2].ICON;

            //以防万一技能属性表数据有误加个判断值是多少增加多少%，
            string SkillName = string.Empty;
            int IsPercentage = ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[Skill2].IsPercentage;
            if (IsPercentage == 0) {
                float Value = ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[Skill2].Value;
                SkillName = Name + Value;
            }
            else {
                float Value = ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[Skill2].Value * 100f;
                SkillName = Name + Value + "%";
            }
              
            QPetUICtrl.m_pInstance.SetSkill2(Skill2, 0, SkillName, Skill1ICON);
        }
		else {
           // For held pets, the label also shows the next skill's value when NextSkillID is
           // nonzero, e.g. Name20→(+25) for a flat value of 20 with a next value of 25.
           int order = GetPetLeveOrder(Id, level);
            int Skill2 = ALLGameTables.ReadAllTables.Instance.PetLevelTables[order].Skill2;
            if (Skill2 == 0) {
                QPetUICtrl.m_pInstance.SetSkill2(Skill2, 0, null, null);
                return;
            }
            //如果宠物已解锁，从宠物等级静态表里查找技能描述      
			string Name = ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[Skill2].Name;
            string Skill1ICON = ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[Skill2].ICON;
            //符合策划要求的宠物进度
			int TopLevel = ALLGameTables.ReadAllTables.Instance.PetTables[Id].TopLevel;
			float progress = ((float)level) / ((float)TopLevel);
			
			//以防万一技能属性表数据有误加个判断值是多少增加多少%，
			string SkillName=string.Empty;			
            int IsPercentage = ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[Skill2].IsPercentage;
			if(IsPercentage == 0){
				// The current flat value is cast to int, so 20.7 shows as 20, while NextValue
				// keeps its fraction.
				int Value =(int)ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[Skill2].Value;
                int NextSkillid = ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[Skill2].NextSkillID;
                if (NextSkillid != 0)
                {
                    float NextValue = ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[NextSkillid].Value;
                    SkillName = Name + Value + "→(+" + NextValue + ")";
                }
                else
                {
                    SkillName = Name + Value;
                }
            }
			else{
				float Value =(ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[Skill2].Value*100f);
                int NextSkillid = ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[Skill2].NextSkillID;
                if (NextSkillid != 0)
                {
                    float NextValue = (ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[NextSkillid].Value*100f);
                    SkillName = Name + Value + "%→ (+" + NextValue + "%)";
                }
                else
                {
                    SkillName = Name + Value+"%";
                }
            }
		    QPetUICtrl.m_pInstance.SetSkill2(Skill2, progress, SkillName, Skill1ICON);
		
		}
		
	}
	#endregion

}
