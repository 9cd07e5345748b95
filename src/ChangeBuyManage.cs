/*
 * Drives the outfit purchase panel for the character at the center of the player circle, with
 * head, top and lower-body tabs held in three arrays. Awake sizes those arrays from the table's
 * maximum equipment count and shows the new-player guide tip when that step is unfinished. Update
 * waits until all three tab sets are flagged as created, selects the worn items once, and while a
 * countdown flag is on ticks down time-limited equipment. SetNameAndShuoMing fills price, currency
 * sprite, acquisition flags and localized text, and ClickChangeShow decides per slot whether a
 * purchase is pending, while the selection methods match bag lists to tabs by the same index.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 装扮的购买
/// </summary>
public class ChangeBuyManage : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the other methods, including this class's own Update, reach the panel through
    /// it.
    /// </summary>
    public static ChangeBuyManage Instance;
    //引导换装部分
	public bool isEnterHuangZhuang ;
	// 八个头部装扮按钮
	public GameObject[] TouBuTab ;             //一套完整的衣服分为头部、上衣，下衣
	public GameObject[] ShangYiTab ;           //根据导表的来设置的
	public GameObject[] XiaYiTab ;             //头部，上衣和下衣全部使用动态创建的方式
	
	public UILabel Name ;                      //显示提示文本的地方
	public UILabel ShuoMing ;
    //绑定的引导的预设
    public GameObject YinDaoTips;

    public UILabel Price;
    /// <summary>
    /// showName and showDestext hold the last localized text chosen by ChangeLanguage; Update
    /// appends the remaining time to showName for the selected limited item.
    /// </summary>
    public string showName = string.Empty;
    public string showDestext = string.Empty;
    /// <summary>
    /// Sprite name for the currency icon; empty whenever the item is not bought with gold or
    /// diamonds.
    /// </summary>
    public string showSprite = string.Empty;

    private int num;   //头部静态的个数
	public int showPrice;    //显示改装扮多少价格
	public int CenterPlayerID ;
	/// <summary>
	/// Center player ID at the last completed SetDefultSelect or SetRestoreSelect; starting at -1
	/// makes the first SetDefultSelect always run.
	/// </summary>
	public int BeforeCenterRoleID = -1;
	
	//三种选项类型
	public bool Vip , Gift ,Lottery ;

    public bool Exchange,Charm;
	
    /// <summary>
    /// mousePress keeps the ChangeCloth coroutine looping; TotalTime gathers frame time for the
    /// once-per-second countdown in Update.
    /// </summary>
    private bool mousePress;
    private float TotalTime;
    /// <summary>
    /// 货币类型
    /// </summary>
    public  UISprite m_MoneySprite;
	#region 装扮动态创建标记
	/// <summary>
	/// Update waits for all three to be true, selects the worn items once, then clears them.
	/// </summary>
	public bool isCreateTouBu;
	public bool isCreateShangyi ;
	public bool isCreateXiayi ;
	#endregion
	/// <summary>
	/// 装扮购买按钮
	/// </summary>
    public GameObject m_ButtBuy;
   
    void Awake()
    {
        // The arrays are replaced with empty ones of the table's maximum size, so entries stay
        // null until filled, and every loop below skips null entries.
        num = ALLGameTables.ReadAllTables.Instance.m_MaxEquipNum;
        Instance = this;
        TouBuTab = new GameObject[num];
        ShangYiTab = new GameObject[num];
        XiaYiTab = new GameObject[num];
       
        //新手引导
        if (NewComerGuide.Instance!=null) {
            // The tip shows only while the clothing step of the guide has not ended; its label
            // comes from the guide text table with literal \n sequences turned into real line
            // breaks.
            if (!NewComerGuide.Instance.WhetherEndGuideState(NewComerGuide.GuideState.ChangeCloth))
            {
                YinDaoTips.gameObject.SetActive(true);
                if (NewComerGuideRootNode.Instance!=null)
                {
                    YinDaoTips.transform.FindChild("Sprite").FindChild("Label").GetComponent<UILabel>().text = NewComerGuideRootNode.Instance.Textstr[14].Replace("\\n", "\n");
                }
                UIEventListener.Get(YinDaoTips).onClick = HideGuideUI;
            }
            else
            {
                YinDaoTips.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Hides the clicked tip, plays the role level-up effect and marks the clothing guide step as
    /// done, so Awake keeps the tip hidden afterwards.
    /// </summary>
    void HideGuideUI(GameObject ob){
        ob.SetActive (false);
        if(NewComerGuide.Instance!=null){
			QRoleUICtrl.Instance.RoleShengJiEffect();
            NewComerGuide.Instance.SetNewGuideState(NewComerGuide.GuideState.ChangeCloth);
        }
    }
	void Start(){
		// Caches the center player and starts with the buy button hidden.
		int roleID = BasePlayerCircle.Instance.GetCenterPlayerID();  //获得当前中心玩家id
		CenterPlayerID = roleID;
		 HideClothButtonBuy();
    }
    /// <summary>
    /// 隐藏装扮按钮
    /// </summary>
    public void HideClothButtonBuy()
    {    
        if (m_ButtBuy)
        {
            m_ButtBuy.SetActive(false);
        }
    }
    /// <summary>
    /// 显示装扮按钮
    /// </summary>
    public void ShowClothButtonBuy()
    {
        if (m_ButtBuy)
        {
        }
    }

    /// <summary>
    /// Calls UpdateZhuangBan once per frame for as long as mousePress stays true.
    /// </summary>
    IEnumerator ChangeCloth()
    {
        while (mousePress)
        {
			UpdateZhuangBan();
            yield return null;
        }
    }
	//单次更新服装的显示
	public void UpdateZhuangBan(){
		
	}
	
	void Update(){
		if(isCreateTouBu &&isCreateShangyi&&isCreateXiayi)
		{
			Instance.SetDefultSelect();
			isCreateTouBu = false;
			isCreateShangyi = false;
			isCreateXiayi = false;
		}
		else
		{
			// While the countdown flag is on, SetDefultSelect runs every frame but only does work
			// when the center player has changed.
			if(ALLGameTables.ReadAllTables.Instance.m_StartDaoJiShi)
			{
				Instance.SetDefultSelect();
				TotalTime += Time.deltaTime;
				for(int i=0;i<ClothNet.Instance.Unlockequipments.Count;i++)
				{
					int equipItemId = ClothNet.Instance.Unlockequipments[i];
					int equipId = ALLGameTables.ReadAllTables.Instance.ItemTables[equipItemId].EquipID;						
					int timerLimit = ALLGameTables.ReadAllTables.Instance.EquipTables[equipId].TimeLimit;
					// Only equipment whose table TimeLimit is 1 counts down; its timer is read
					// from expires at the same index as in Unlockequipments.
					if(timerLimit==1){
						int timer = ClothNet.Instance.expires[i];
						// Once more than one second has built up, every limited timer drops by
						// 1000 in this pass and TotalTime loses one at the end: 0.98 + 0.03 = 1.01
						// takes 1000 off each timer and leaves 0.01.
						if(TotalTime > 1){  //如果减到0则装扮消失
							timer -= 1000;
						}
						// The new time goes to the table view and is written back so the next
						// second starts from it.
						ALLGameTables.ReadAllTables.Instance.SetEquipmentShow(equipItemId,true,timer);
						ClothNet.Instance.expires[i] = timer;
						int curEquipId = PlayerClothData.m_ClothCurEquipID;
						if(curEquipId>0)
						{
							int curItemId = ALLGameTables.ReadAllTables.Instance.EquipTables[curEquipId].ItemID;
							// When the ticking item is the one currently selected, the name label
							// shows the remaining time after the item name; a null string from
							// ShowLeftTime leaves the label as it is.
							if(curItemId == equipItemId)
							{
								string timerStr = ALLGameTables.ReadAllTables.Instance.ShowLeftTime(timer);
								if(timerStr != null)
								{									
									Name.text = showName+timerStr;
								}
							}
						}
						
						// At zero, with an item selected, the selected item's display is switched
						// off with time -1, the entry at this index leaves the unlocked list, and
						// ClickChangeShow refreshes the buy button and pending IDs.
						if(timer <=0 && curEquipId>0){
							int curItemId = ALLGameTables.ReadAllTables.Instance.EquipTables[curEquipId].ItemID;
							ALLGameTables.ReadAllTables.Instance.SetEquipmentShow(curItemId,false,-1);
							ClothNet.Instance.Unlockequipments.RemoveAt(i);
							ClickChangeShow();
						}	
					}
				}
				if(TotalTime>1)
				TotalTime -- ;
			}
		}
	}
	/// <summary>
	/// Sets price, currency sprite and the five flags from the equipment's Currency column, then
	/// loads localized text. For example, currency 1 uses the diamond sprite with the table price
	/// and clears every flag, while currency 3 sets Gift with no sprite and price 0. A value
	/// outside 0 to 6 keeps the price, sprite and flags from the previous call.
	/// </summary>
	public  void SetNameAndShuoMing(int _name,int _destext,int _equipid){

		int _currency = ALLGameTables.ReadAllTables.Instance.EquipTables[_equipid].Currency;
		if (_currency == 0) {  //购买金币
			showSprite = "Gongy_img_07";
			showPrice = ALLGameTables.ReadAllTables.Instance.EquipTables [_equipid].Price;
			Vip = false;
			Gift = false;
            Charm = false;
            Lottery = false;
            Exchange = false;
		}
		if (_currency == 1) {  //购买钻石
			showSprite = "Gongy_img_10";
			showPrice = ALLGameTables.ReadAllTables.Instance.EquipTables [_equipid].Price;
			Vip = false;
			Gift = false;
            Charm = false;
            Lottery = false;
            Exchange = false;
		}
		if(_currency == 2){  //VIP
			Vip = true;
			showSprite = string.Empty;
			showPrice = 0 ;
			Gift = false;
            Charm = false;
            Lottery = false;
            Exchange = false;
		}
		if(_currency == 3){  //豪礼
			Gift = true;
			showSprite = string.Empty;
			showPrice = 0 ;
			Vip = false;
            Charm = false;
            Lottery = false;
            Exchange = false;
		}
        if (_currency == 4)
        {  //魅力
            Charm = true;
            Gift = false;
            showSprite = string.Empty;
            showPrice = 0;
            Vip = false;
            Lottery = false;
            Exchange = false;
        }
        if (_currency == 5)
        {  //彩票
            Lottery = true;
            Gift = false;
            showSprite = string.Empty;
            showPrice = 0;
            Vip = false;
            Charm = false;
            Exchange = false;
        }
        if (_currency == 6)
        {   //兑换
            Exchange = true;
            Gift = false;
            showSprite = string.Empty;
            showPrice = 0;
            Vip = false;
            Charm = false;
            Lottery = false;
        }
		ChangeLanguage(_name,_destext);
	}
	/// <summary>
	/// Reads the name and description rows from the column matching the current language; any other
	/// language keeps the previous text.
	/// </summary>
	private void ChangeLanguage(int _name, int _destext)
	{
		
		ALLGameTables.ReadAllTables.LanguageTag lan = ALLGameTables.ReadAllTables.Instance.LanguageType;
		switch(lan)
		{
		case ALLGameTables.ReadAllTables.LanguageTag.chinese:
			showName = ALLGameTables.ReadAllTables.Instance.TextTables [_name].Chinese;
			showDestext = ALLGameTables.ReadAllTables.Instance.TextTables [_destext].Chinese;
			break;
		case ALLGameTables.ReadAllTables.LanguageTag.English:
			showName = ALLGameTables.ReadAllTables.Instance.TextTables [_name].English;
			showDestext = ALLGameTables.ReadAllTables.Instance.TextTables [_destext].English;
			break;
		case ALLGameTables.ReadAllTables.LanguageTag.japanese:
			showName = ALLGameTables.ReadAllTables.Instance.TextTables [_name].Japanese;
			showDestext = ALLGameTables.ReadAllTables.Instance.TextTables [_destext].Japanese;
			break;
		case ALLGameTables.ReadAllTables.LanguageTag.French:
			showName = ALLGameTables.ReadAllTables.Instance.TextTables [_name].France;
			showDestext = ALLGameTables.ReadAllTables.Instance.TextTables [_destext].France;
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// Asks the server to equip the current outfit, but only when the current item is in ClothNet's
	/// equip lists; equipment_id is set on ClothNet before the send call.
	/// </summary>
	public void SendMsg_SetCurZhuangBan()
	{
        if (!ClothNet.Instance.IsInEquipLists(PlayerClothData.m_ClothCurItemID))
		{
			return ;
		}
		ClothNet.Instance.equipment_id  = PlayerClothData.m_ClothCurEquipID;
		ClothNet.Instance.SendMsg(ClothNet.ZhuangBeiMSG.SetCurrentZhuangBei);		   
	}
	
	private void UpdateNameShow()
	{
		Name.text = showName;
	}

    /// <summary>
    /// Refreshes purchase state for the slot given by the table's cloth type and index for the
    /// center player: types 1, 2 and 4 write the head, top and lower-body buy IDs, and any other
    /// type or a null equipment changes nothing.
    /// </summary>
    public void ClickChangeShow()
    {

        int equipmentTag = ALLGameTables.ReadAllTables.Instance.m_ClothType;
        ALLGameTables.OneEquipment equ = ALLGameTables.ReadAllTables.Instance.GetEquipment(BasePlayerCircle.Instance.CenterPlayerID, ALLGameTables.ReadAllTables.Instance.m_ClothType, ALLGameTables.ReadAllTables.Instance.m_ClothIndex);
        if (equ != null)
        {
            switch (equipmentTag)
            {
                case 1:  //头部
                    // A shown equipment needs no purchase: the buy button is hidden, the pending
                    // head buy cleared, the remaining time copied from the equipment, and the
                    // center model confirmed.
                    if (equ.m_Show)
                    {
                        HideClothButtonBuy();
                        ALLGameTables.ReadAllTables.Instance.m_BuyTouBuID = 0;
                        ALLGameTables.ReadAllTables.Instance.m_LeftTime = equ.LeftTime;
                        Role.models[BasePlayerCircle.Instance.CenterPlayerID].Confirm();
                    }
                    else
                    {
                        ShowClothButtonBuy();
                        // Only currency 0 or 1 (gold or diamonds) becomes the pending buy; for 2
                        // and above (VIP, gift, charm, lottery, exchange) the ID is 0, and -1
                        // marks no remaining time.
                        if (ALLGameTables.ReadAllTables.Instance.EquipTables[PlayerClothData.m_ClothCurEquipID].Currency >= 2)
                        {
                            ALLGameTables.ReadAllTables.Instance.m_BuyTouBuID = 0;
                        }
                        else
                        {
                            ALLGameTables.ReadAllTables.Instance.m_BuyTouBuID = PlayerClothData.m_ClothCurEquipID;
                        }
                        ALLGameTables.ReadAllTables.Instance.m_LeftTime = -1;
                    }
                    // The selected index is remembered per slot whichever branch ran.
                    ALLGameTables.ReadAllTables.Instance.m_ClothTouBuIndex = ALLGameTables.ReadAllTables.Instance.m_ClothIndex;
                    break;
                case 2:  //上衣                     
                    if (equ.m_Show)
                    {
                        HideClothButtonBuy();
                        ALLGameTables.ReadAllTables.Instance.m_BuyShangYiID = 0;
                        ALLGameTables.ReadAllTables.Instance.m_LeftTime = equ.LeftTime;
                        Role.models[BasePlayerCircle.Instance.CenterPlayerID].Confirm();
                    }
                    else
                    {
                        ShowClothButtonBuy();
                        if (ALLGameTables.ReadAllTables.Instance.EquipTables[PlayerClothData.m_ClothCurEquipID].Currency >= 2)
                        {
                            ALLGameTables.ReadAllTables.Instance.m_BuyShangYiID = 0;
                        }
                        else
                        {
                            ALLGameTables.ReadAllTables.Instance.m_BuyShangYiID = PlayerClothData.m_ClothCurEquipID;
                        }
                        ALLGameTables.ReadAllTables.Instance.m_LeftTime = -1;
                    }
                    ALLGameTables.ReadAllTables.Instance.m_ClothShangYiIndex = ALLGameTables.ReadAllTables.Instance.m_ClothIndex;
                    break;

                // Type 4 writes the lower-body fields.
                case 4:  //鞋袜
                    if (equ.m_Show)
                    {
                        HideClothButtonBuy();
                        ALLGameTables.ReadAllTables.Instance.m_BuyXiaYiID = 0;
                        ALLGameTables.ReadAllTables.Instance.m_LeftTime = equ.LeftTime;
                        Role.models[BasePlayerCircle.Instance.CenterPlayerID].Confirm();
                    }
                    else
                    {
                        ShowClothButtonBuy();
                        if (ALLGameTables.ReadAllTables.Instance.EquipTables[PlayerClothData.m_ClothCurEquipID].Currency >= 2)
                        {
                            ALLGameTables.ReadAllTables.Instance.m_BuyXiaYiID = 0;
                        }
                        else
                        {
                            ALLGameTables.ReadAllTables.Instance.m_BuyXiaYiID = PlayerClothData.m_ClothCurEquipID;
                        }
                        ALLGameTables.ReadAllTables.Instance.m_LeftTime = -1;
                    }
                    ALLGameTables.ReadAllTables.Instance.m_ClothXiaYiIndex = ALLGameTables.ReadAllTables.Instance.m_ClothIndex;
                    break;
            }
        }
    }

	/// <summary>
	///进入界面，玩家默认耀眼服装
	/// </summary>
	public void   SetResroe(){
		// Role IDs are the center player index plus one; with model data present, the first tab of
		// each slot is clicked as if the player had picked it.
		int roleId = BasePlayerCircle.Instance.GetCenterPlayerID()+1;
		if (Role.GetModelDataById (roleId) != null) {
			if (TouBuTab[0]!=null&&TouBuTab[0].GetComponent<ClothSelected>() != null) {
				TouBuTab[0].GetComponent<ClothSelected>().OnClick();
			}
			if (ShangYiTab[0]!=null&&ShangYiTab[0].GetComponent<ClothSelected>() != null) {
				ShangYiTab[0].GetComponent<ClothSelected>().OnClick();
			}
			if (XiaYiTab[0]!=null&&XiaYiTab[0].GetComponent<ClothSelected>() != null) {
				XiaYiTab[0].GetComponent<ClothSelected>().OnClick();
			}
		}
	}
	
	public void SetDefultSelect()
	{
		// Does nothing until the center player differs from BeforeCenterRoleID. Tabs are
		// refreshed, then per slot a worn ID of -1 selects the first tab; otherwise the tab whose
		// bag list entry at the same index equals the worn ID is selected and put on the model.
		// Each bag list must reach the last non-null tab index.
		if (BasePlayerCircle.Instance.GetCenterPlayerID()!=BeforeCenterRoleID) {
			UpdateClothIcon ();
			int roleId = BasePlayerCircle.Instance.GetCenterPlayerID()+1;
			if(Role.GetModelDataById(roleId) != null)
			{
				List<int> listShangYi =PlayerBagControl.m_instance.GetShangyiEquips(roleId);
				List<int> listXiaYi =PlayerBagControl.m_instance.GetXiayiEquips(roleId);
				List<int> listTouBu =PlayerBagControl.m_instance.GetHeadEquips(roleId);
				int cHead =QRoleData.Instance.GetHead(roleId);
				int cCloth =QRoleData.Instance.GetCloth(roleId);
				int cPant =QRoleData.Instance.GetPants(roleId);
				//头部初始化
				if(cHead==-1)
				{
					if(TouBuTab[0]!=null&&TouBuTab[0].GetComponent<ClothSelected>() != null)
					{
						TouBuTab[0].GetComponent<ClothSelected>().SelectedFirst();
					}
				}
				else
				{
					for(int i=0;i<TouBuTab.Length;i++)
					{
						if(TouBuTab[i]!=null&&TouBuTab[i].GetComponent<ClothSelected>() != null)
						{
							int itemId = listTouBu[i];
							if(itemId == cHead)
							{
								TouBuTab[i].GetComponent<ClothSelected>().Selected();
								QRoleCtrl.m_pInstance.SetModelHead(itemId);
							}
					    }
                    }
                }
                //上衣初始化
                if (cCloth == -1)
				{
					if(ShangYiTab[0]!=null&&ShangYiTab[0].GetComponent<ClothSelected>() != null)
					{
						ShangYiTab[0].GetComponent<ClothSelected>().SelectedFirst();
					}
				}
				else
				{
					for(int i=0;i<ShangYiTab.Length;i++)
					{
						if(ShangYiTab[i]!=null&&ShangYiTab[i].GetComponent<ClothSelected>() != null)
						{
							int itemId = listShangYi[i];
							if(itemId == cCloth)
							{
								ShangYiTab[i].GetComponent<ClothSelected>().Selected();
								QRoleCtrl.m_pInstance.SetModelCloth(itemId);
							}
						}
					}
				}
                //下衣初始化
                if (cPant == -1)
				{
					if(XiaYiTab[0]!=null&&XiaYiTab[0].GetComponent<ClothSelected>() != null)
					{
						XiaYiTab[0].GetComponent<ClothSelected>().SelectedFirst();
					}
				}
				else
				{
					for(int i=0;i<XiaYiTab.Length;i++)
					{
						if(XiaYiTab[i]!=null&&XiaYiTab[i].GetComponent<ClothSelected>() != null)
						{
							int itemId = listXiaYi[i];
							if(itemId == cPant)
							{
								XiaYiTab[i].GetComponent<ClothSelected>().Selected();
								QRoleCtrl.m_pInstance.SetModelPants(itemId);
							}
						}
			    	}
                }
              	// Recorded only when model data exists, so a missing model makes the next call try
              	// again.
              	Instance.BeforeCenterRoleID = BasePlayerCircle.Instance.GetCenterPlayerID();
			}	 
		}

	}
	/// <summary>
	///当roleId改变是,恢复到原来装扮状态
	/// </summary>
	public void SetRestoreSelect()
	{
		// Same matching as SetDefultSelect but with no change check, worn IDs read from
		// QRoleData.Roles at QRoleNet's current role index, and tabs only selected, not put on the
		// model.
		UpdateClothIcon ();
			int roleId = BasePlayerCircle.Instance.GetCenterPlayerID()+1;
			if(Role.GetModelDataById(roleId) != null)
			{
				List<int> listShangYi =PlayerBagControl.m_instance.GetShangyiEquips(roleId);
				List<int> listXiaYi =PlayerBagControl.m_instance.GetXiayiEquips(roleId);
				List<int> listTouBu =PlayerBagControl.m_instance.GetHeadEquips(roleId);
				int curRoleId = QRoleNet.m_Instance.GetCurRolesI();

				int cHead =QRoleData.Roles[curRoleId].HeadId;
				int cCloth =QRoleData.Roles[curRoleId].ClothId;
				int cPant =QRoleData.Roles[curRoleId].PantsId;
				//头部初始化
				if(cHead==-1)
				{
					if(TouBuTab[0]!=null&&TouBuTab[0].GetComponent<ClothSelected>() != null)
					{
						TouBuTab[0].GetComponent<ClothSelected>().SelectedFirst();
					}
				}
				else
				{
					for(int i=0;i<TouBuTab.Length;i++)
					{
						if(TouBuTab[i]!=null&&TouBuTab[i].GetComponent<ClothSelected>() != null)
						{
							int itemId = listTouBu[i];
							if(itemId == cHead)
							{
								TouBuTab[i].GetComponent<ClothSelected>().Selected();
							}
						}
					}
				}
				//上衣初始化
				if(cCloth==-1)
				{
					if(ShangYiTab[0]!=null&&ShangYiTab[0].GetComponent<ClothSelected>() != null)
					{
						ShangYiTab[0].GetComponent<ClothSelected>().SelectedFirst();
					}
				}
				else
				{
					for(int i=0;i<ShangYiTab.Length;i++)
					{
						if(ShangYiTab[i]!=null&&ShangYiTab[i].GetComponent<ClothSelected>() != null)
						{
							int itemId = listShangYi[i];
							if(itemId == cCloth)
							{
								ShangYiTab[i].GetComponent<ClothSelected>().Selected();
							}
						}
					}
				}
                //下衣初始化
                if(cPant==-1)
				{
					if(XiaYiTab[0]!=null&&XiaYiTab[0].GetComponent<ClothSelected>() != null)
					{
						XiaYiTab[0].GetComponent<ClothSelected>().SelectedFirst();
					}
				}
				else
				{
					for(int i=0;i<XiaYiTab.Length;i++)
					{
						if(XiaYiTab[i]!=null&&XiaYiTab[i].GetComponent<ClothSelected>() != null)
						{
							int itemId = listXiaYi[i];
							if(itemId == cPant)
							{
								XiaYiTab[i].GetComponent<ClothSelected>().Selected();						
							}
						}
					}
				}
			
			Instance.BeforeCenterRoleID = BasePlayerCircle.Instance.GetCenterPlayerID();
			}
		
	}

	public void UpdateClothIcon()
	{
		// Gives each non-null tab its item ID, its icon from ItemTables, and its name and
		// description, taking the ID from the center role's bag list at the tab's index.
		int currentRoleId = BasePlayerCircle.Instance.GetCenterPlayerID()+1;
		List<int> listShangYi =PlayerBagControl.m_instance.GetShangyiEquips(currentRoleId);
		List<int> listXiaYi =PlayerBagControl.m_instance.GetXiayiEquips(currentRoleId);
		List<int> listTouBu =PlayerBagControl.m_instance.GetHeadEquips(currentRoleId);
		//头部初始化
		for(int i=0;i<TouBuTab.Length;i++)
		{
		    if(TouBuTab[i]!=null&&TouBuTab[i].GetComponent<ClothSelected>() != null)
			{
				int itemId = listTouBu[i];
				string icon = ALLGameTables.ReadAllTables.Instance.ItemTables[itemId].Icon;
				TouBuTab[i].GetComponent<ClothSelected>().SetInfo(itemId,icon);
				TouBuTab[i].GetComponent<ClothSelected>().UpdateNameAndShuoMing(itemId);

			}
		}
		//上衣初始化
		for(int i=0;i<ShangYiTab.Length;i++)
		{
			if(ShangYiTab[i]!=null&&ShangYiTab[i].GetComponent<ClothSelected>() != null)
			{
				int itemId = listShangYi[i];
				string icon = ALLGameTables.ReadAllTables.Instance.ItemTables[itemId].Icon;
				ShangYiTab[i].GetComponent<ClothSelected>().SetInfo(itemId,icon);
				ShangYiTab[i].GetComponent<ClothSelected>().UpdateNameAndShuoMing(itemId);
			}
		}

		//下衣初始化
		for(int i=0;i<XiaYiTab.Length;i++)
		{
		    if(XiaYiTab[i]!=null&&XiaYiTab[i].GetComponent<ClothSelected>() !=null)
			{
				int itemId = listXiaYi[i];
				string icon = ALLGameTables.ReadAllTables.Instance.ItemTables[itemId].Icon;
				XiaYiTab[i].GetComponent<ClothSelected>().SetInfo(itemId,icon);
				XiaYiTab[i].GetComponent<ClothSelected>().UpdateNameAndShuoMing(itemId);
			}
		}
	}
	//设置默认选择第一个
	public void SetDefaultSelect()
	{
		// Unlike SetDefultSelect, selects the first tab of each slot whenever model data exists,
		// whatever is worn.
		int roleId = BasePlayerCircle.Instance.GetCenterPlayerID()+1;
		if (Role.GetModelDataById (roleId) != null) {
			if(TouBuTab[0]!=null&&TouBuTab[0].GetComponent<ClothSelected>() != null)
			{
				TouBuTab[0].GetComponent<ClothSelected>().SelectedFirst();
			}
			if(ShangYiTab[0]!=null&&ShangYiTab[0].GetComponent<ClothSelected>() != null)
			{
				ShangYiTab[0].GetComponent<ClothSelected>().SelectedFirst();
			}
			if(XiaYiTab[0]!=null&&XiaYiTab[0].GetComponent<ClothSelected>() != null)
			{
				XiaYiTab[0].GetComponent<ClothSelected>().SelectedFirst();
			}
		}
	}
}
