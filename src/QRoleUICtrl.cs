/*
 * Runs a role and outfit screen: it wires button callbacks in Start, forwards role actions (move,
 * buy, level up, use, restore) to QRoleCtrl.m_pInstance, and fills labels for level, name, price
 * and skills when other code calls the public setters. Outfit choices live in PlayerClothData as
 * three slot IDs (head, ShangYi, XiaYi), and SetTotal turns each unowned slot into one of label1,
 * label2 and label3 with its name and price. Closing the screen checks those labels: if none is
 * shown it leaves at once through ExitZB, otherwise it opens the buySure popup. Awake must run
 * before Start, because Start fills the arrays that Awake allocates.
 */
using UnityEngine;
using ALLGameTables;

public class QRoleUICtrl : MonoBehaviour {
	/// <summary>
	/// Static handle to the component; Awake sets it, so the last one to wake wins if several
	/// exist.
	/// </summary>
	public   static QRoleUICtrl Instance;
	/// <summary>
	/// Index into Tab and m_pScrollView of the panel now shown; it starts at 0, which matches
	/// SetInit showing panel 0 first.
	/// </summary>
	private int m_pShowIndex;//tab切换序列
    /// <summary>
    /// Real time of the last mRoleUse click, used by mRoleUseCB to detect a second click within 0.2
    /// seconds.
    /// </summary>
    private float time;

    /// <summary>
    /// Three tab objects, filled in Start by child name in the same order as m_pScrollView, so one
    /// index selects both.
    /// </summary>
    private GameObject[] Tab;
	private GameObject[] m_pScrollView;//对应的滑动区域
	public UILabel m_UILable_TotalZhuanShi;
	public UILabel m_UILable_TotalJingBi;

	public GameObject m_pButtonLeftMove;//转换按钮
	public GameObject m_pButtonRightMove;//转换按钮

	public GameObject mReturnButton; //退出按钮
	public UIButton mClothBuyButton; //购买装扮按钮

	//角色等级
	public UILabel m_pLabelRoleLevel;
	//角色名称
	public UILabel m_pLabelRoleName;
	//角色建造
	public GameObject mRoleBuy;
    //最高级
    public GameObject OnceFullLevel;//最高级
    public GameObject RoleBuyBtn;//建造按钮

    //角色升级
    public GameObject mRoleLevelUp;
    //角色未解锁
    public GameObject mRoleLock;
	//角色建造价格
	public UILabel mRolePrice;
	//货币类型
	public UISprite mRoleCurrency;
	//装扮重置
	public GameObject mClothRestore;
	//使用角色
	public GameObject mRoleUse;
	//技能1
	public GameObject mRoleSkill1;
	//技能2
	public GameObject mRoleSkill2;
    //图标2
    public GameObject mRoleSkill2Icon;
    //装扮购买弹出框图
    public GameObject buySure;
	//三个物品需要钱数量标签
	public GameObject label1;
	public GameObject label2;
	public GameObject label3;
	//三个物品总钱数量标签
	public UILabel totalDia;
	//金币总钱
	public UILabel totalMon;
    //确认购买
    public GameObject Clothbuy;

    public GameObject RoleBuy;
    public GameObject RoleBuySec;
    public GameObject RoleBuyExit;
    public GameObject RoleBuyExit2;
    public UILabel RoleBuyName;
    public UISprite RoleBuyCurency;
    public UILabel RoleBuyPrice;


    public GameObject RoleFullLevel;

    public GameObject Exit;
    public GameObject Continue;
    public GameObject LeveUpEffect;
    public GameObject PetLeveUpEffect;
    public GameObject CarLeveUpEffect;

    public GameObject TipCoin;
    public UILabel TipCoinLabel;
    public GameObject TipDiamond;
    public UILabel TipDiamondLabel;

    public GameObject BuyVip;


    public bool isCanBuy1 = false;
    public bool isCanBuy2 = false;
    public bool isCanBuy3 = false;

	/// <summary>
	/// Allocates both three-slot arrays here so Start can fill them, and sets Instance before any
	/// other Start runs.
	/// </summary>
	void Awake(){
		Instance = this;
		Tab = new GameObject[3];
		m_pScrollView = new GameObject[3];
	}

    /// <summary>
    /// Shows the guide effect under the level-up button only while the Role_Shengji guide step is
    /// unfinished; mRoleLevelUpCB hides it again and marks the step done.
    /// </summary>
    public void RoleShengJiEffect()
    {
        if (NewComerGuide.Instance != null && !NewComerGuide.Instance.WhetherEndGuideState(NewComerGuide.GuideState.Role_Shengji))
        {
            mRoleLevelUp.transform.FindChild("XinShouEffect").gameObject.SetActive(true);
        }
    }

    void Start(){
		// Child paths are fixed names; a missing child makes .gameObject throw and stops the rest
		// of Start, including the button wiring.
		Tab[0] = transform.FindChild("0ClothTab").gameObject;
		Tab[1] = transform.FindChild("1FlyTab").gameObject;
		Tab[2] = transform.FindChild("2PetTab").gameObject;

		m_pScrollView[0] = transform.FindChild("Panel/0PanelCloth").gameObject;
		m_pScrollView[1] = transform.FindChild("Panel/1PanelFly").gameObject;
		m_pScrollView[2] = transform.FindChild("Panel/2PanelPet").gameObject;
        // Pending-item labels start hidden, and only SetTotal shows them again for unowned slots.
        label1.SetActive(false);
        label2.SetActive(false);
        label3.SetActive(false);
        // IsZB is set true on entry and set back to false in ExitZB.
        QRoleNet.m_Instance.IsZB = true;

        isCanBuy1 = false;
        isCanBuy2 = false;
        isCanBuy3 = false;
		UIEventListener.Get (mReturnButton).onClick = CloseButtonCB; //退出按钮 
		UIEventListener.Get (m_pButtonLeftMove).onClick = ButtonLeftMoveCB;//转换按钮
		UIEventListener.Get (m_pButtonRightMove).onClick = ButtonRightMoveCB;//转换按钮
        UIEventListener.Get(mClothBuyButton.gameObject).onClick = ClothBuyButtonCB; //购买装扮按钮
		UIEventListener.Get (mRoleBuy).onClick = RoleBuyCB; //购买骑士按钮
		UIEventListener.Get (mRoleLevelUp).onClick = mRoleLevelUpCB; //角色升级按钮
		UIEventListener.Get (mClothRestore).onClick = mColthRestoreCB; //角色复原按钮
		UIEventListener.Get (mRoleUse).onClick = mRoleUseCB; //装扮使用按钮
        UIEventListener.Get(Clothbuy).onClick = mBuyCB; //购买装扮按钮

        UIEventListener.Get(RoleBuySec).onClick = RoleBuySecCB; //购买骑士按钮
        UIEventListener.Get(RoleBuyExit).onClick = RoleBuyExitCB; //购买骑士按钮
        UIEventListener.Get(RoleBuyExit2).onClick = RoleBuyExit2CB; //购买骑士按钮

        UIEventListener.Get(Exit).onClick = ExitCB; //退出提示按钮
        
		// SetInit shows panel 0 to match m_pShowIndex, then the current role's info is loaded
		// through QRoleCtrl.
		SetInit();
		int playId=Role.curRoleID;
		QRoleCtrl.m_pInstance.SetRoleInfo(playId);
	}

	//点击装扮购买
	void ClothBuyButtonCB(GameObject o){
		if (mClothBuyButton != null && buySure != null) {
            buySure.SetActive(true);
            Continue.SetActive(true);
            Exit.SetActive(false);

            SetTotal();
            QRoleNet.m_Instance.IsZB = true;
		}
	}

	//确认购买
	void mBuyCB(GameObject o){
		if (mClothBuyButton != null && Clothbuy != null) {
			BuyZhuangBan.m_Instance.ClickBuy();
		}
	}

	//购买骑士按钮
	void RoleBuyCB(GameObject o){
        if (mRoleBuy != null && RoleBuy != null)
        {
            RoleBuyEnter();
            RoleBuy.SetActive(true);
        }
	}
	/// <summary>
	/// Confirms the role purchase through QRoleCtrl; the RoleBuy popup is not closed here.
	/// </summary>
	void RoleBuySecCB(GameObject o){
        if (RoleBuy != null)
        {
            QRoleCtrl.m_pInstance.BuyRole();

        }

	}
    /// <summary>
    /// This and RoleBuyExit2CB are two close buttons with the same effect: they hide RoleBuy.
    /// </summary>
    void RoleBuyExitCB(GameObject o)
    {
        if (RoleBuyExit != null && RoleBuy != null)
        {
            RoleBuy.SetActive(false);
        }
    }

    void RoleBuyExit2CB(GameObject o)
    {
        if (RoleBuyExit2 != null && RoleBuy != null)
        {
            RoleBuy.SetActive(false);
        }
    }

	/// <summary>
	/// Asks QRoleCtrl to level up the role, then finishes the Role_Shengji guide step if it is
	/// still open.
	/// </summary>
	void mRoleLevelUpCB(GameObject o){
        if (mRoleLevelUp != null)
        {
            Debug.Log("click");
            QRoleCtrl.m_pInstance.LevelUpRole();

        }

        if (NewComerGuide.Instance != null && !NewComerGuide.Instance.WhetherEndGuideState(NewComerGuide.GuideState.Role_Shengji))
        {
            // o is the clicked level-up button, so this hides the same XinShouEffect child that
            // RoleShengJiEffect turned on.
            o.transform.FindChild("XinShouEffect").gameObject.SetActive(false);
            NewComerGuide.Instance.SetNewGuideState(NewComerGuide.GuideState.Role_Shengji);
        }
        

	}

	void mColthRestoreCB(GameObject o){
		if (mClothRestore != null) {
			QRoleCtrl.m_pInstance.ClothRestore();
		}
	}

	/// <summary>
	/// Acts on a double click: SetRole runs only when two clicks come within 0.2 seconds. For
	/// example, clicks at 10.00 and 10.15 give a gap of 0.15, so SetRole runs. Because time is
	/// updated on every click, a third click at 10.30 runs it again.
	/// </summary>
	void mRoleUseCB(GameObject o){
		if (mRoleUse != null) {
            if (Time.realtimeSinceStartup - time <= 0.2f)
            {
                QRoleCtrl.m_pInstance.SetRole();
            }
            time = Time.realtimeSinceStartup;
		}
	}

	//左右切换按钮
	void ButtonLeftMoveCB(GameObject o){
		QRoleCtrl.m_pInstance.SetRoleMoveLeft();		
        SetClear();
	}

	void ButtonRightMoveCB(GameObject o){
		QRoleCtrl.m_pInstance.SetRoleMoveRight();
        SetClear();
	}

    //退出
    void ExitCB(GameObject o)
    {
        ExitZB();
    }

    /// <summary>
    /// Leaves the screen. It clears the pet and fly object lists, restores the worn outfit through
    /// QRoleCtrl, switches to DaTing, plays the cancel sound and clears IsZB.
    /// </summary>
    void ExitZB() 
    {
        QPetData.Instance.mPetObjLists.Clear();
        FlyData.mFlyObjLists.Clear();
        QRoleCtrl.m_pInstance.ClothRestore();
        UIMgr.Instance.ChangeUI(UIMgr.UIType.DaTing);
        SoundManager.instance.PlayingSound("BtnNo");
        QRoleNet.m_Instance.IsZB = false;
    }

	/// <summary>
	/// SetTotal runs first so the label visibility reflects the current picks, and Judge sets the
	/// HaveBuy flags. If no label is shown there is nothing to buy and the screen exits. Otherwise
	/// buySure opens with Exit shown instead of Continue.
	/// </summary>
	void CloseButtonCB(GameObject o){	
        if (mReturnButton != null)
        {	        
            SetTotal();
            Judge();
            if (label1.activeSelf == false && label2.activeSelf == false && label3.activeSelf == false)
            {
                ExitZB();
            }
            else if (buySure != null)
            {
                buySure.SetActive(true);
                Continue.SetActive(false);
                Exit.SetActive(true);
            }
        }
	}

	/// <summary>
	/// Each flag is true only when its slot ID is nonzero and not in the equip list. For example, a
	/// head ID of 0 gives false, and an unowned head ID of 5 gives true.
	/// </summary>
	public void Judge(){
		if (ClothNet.Instance.IsInEquipLists (PlayerClothData.m_ClothCurHeadItemID) || PlayerClothData.m_ClothCurHeadItemID == 0) {
			PlayerClothData.HaveBuyHead = false;
		} else {
			PlayerClothData.HaveBuyHead = true;
		}

		if (ClothNet.Instance.IsInEquipLists (PlayerClothData.m_ClothCurShangYiItemID) || PlayerClothData.m_ClothCurShangYiItemID == 0) {
			PlayerClothData.HaveBuyCloth = false;
		} else {
			PlayerClothData.HaveBuyCloth = true;
		}

		if (ClothNet.Instance.IsInEquipLists (PlayerClothData.m_ClothCurXiaYiItemID) || PlayerClothData.m_ClothCurXiaYiItemID == 0) {
			PlayerClothData.HaveBuyPants = false;
		} else {
			PlayerClothData.HaveBuyPants = true;
		}
	}

	/// <summary>
	/// When Vip is set, each flag is true when the Role_Cur ID is in the equip list. When Vip is
	/// not set, nothing changes, so the flags keep their previous values.
	/// </summary>
	public void JudgeVip(){
		if (ChangeBuyManage.Instance.Vip) {
			if (ClothNet.Instance.IsInEquipLists (PlayerClothData.Role_CurHeadId)) {
				PlayerClothData.HaveBuyHeadVip = true;
			} else {
				PlayerClothData.HaveBuyHeadVip = false;
			}

			if (ClothNet.Instance.IsInEquipLists (PlayerClothData.Role_CurClothId)) {
				PlayerClothData.HaveBuyClothVip = true;
			} else {
				PlayerClothData.HaveBuyClothVip = false;
			}

			if (ClothNet.Instance.IsInEquipLists (PlayerClothData.Role_CurPantsId)) {
				PlayerClothData.HaveBuyPantsVip = true;
			} else {
				PlayerClothData.HaveBuyPantsVip = false;
			}

		} else {

		}
	}

	//选项卡切换
	public void ChangeTab(int _index , GameObject ob = null){
		// Resets the old tab's scale and hides its panel before showing the new one. _index must
		// be 0 to 2, or the array access throws.
		GameObject ob_t = Tab[m_pShowIndex];
		DontDestroyOnLoad(ob_t);
		ob_t.GetComponent<PlayerChangeTab> ().RevertScale ();
		m_pScrollView[m_pShowIndex].SetActive(false);
		m_pScrollView[_index].SetActive(true);
		m_pShowIndex = _index;
		// ob is an optional extra object, such as an indicator, that is hidden after the switch.
		if(ob != null){
			ob.SetActive(false);
		}
	}

	//填写总钱数
	public void setTotalMoney(int _itemid){
		PlayerClothData.SetCurClothIDs (_itemid);
		PlayerClothData.SetTotalMoney ();	
		setTotalJingBi (PlayerTotalBuy.TotalMoney_JingBi);
		setTotalZhuanShi (PlayerTotalBuy.TotalMoney_ZhuanShi);
	}

	//填写经币数量
	private void setTotalJingBi(int num){
		if(m_UILable_TotalJingBi != null ){
			// Skipped quietly when the label is not assigned in the Inspector.
			m_UILable_TotalJingBi.text = "" + num;
		}
	}

	//填写钻石数量
	private void setTotalZhuanShi(int num){
		if(m_UILable_TotalZhuanShi != null ){
			m_UILable_TotalZhuanShi.text = "" + num;
		}
	}

	//设置滑动区域显示并显示第一个
	private void SetInit(){
		// Panel 0 is shown and every other panel is hidden, matching the initial m_pShowIndex of
		// 0.
		for(int i = 0; i < m_pScrollView.Length; i++){
			if(i != 0){
				m_pScrollView[i].transform.gameObject.SetActive(false);
				}else{
				m_pScrollView[i].transform.gameObject.SetActive(true);
				}
		}
	}

	//设置角色等级
	public void SetRoleLevel(int level){
		if(m_pLabelRoleLevel){
			m_pLabelRoleLevel.text = ""+level;	
		}
	}

	//设置角色名称
	public void SetRoleName(string name, int id){
        if (m_pLabelRoleName)
        {
            m_pLabelRoleName.text = name;
        }
	}

	/// <summary>
	/// Coin price: a 36x36 sprite named Gongy_img_06, the same sprite SetTotal uses for currency 0.
	/// </summary>
	public void SetCoin(int price){
		if (mRoleCurrency) {
			mRoleCurrency.SetDimensions (36, 36);
			mRoleCurrency.spriteName = "Gongy_img_06";     
		}
		if (mRolePrice) {
			mRolePrice.text = "" + price;
		}
	}

	/// <summary>
	/// Diamond price: a 44x33 sprite named Gongy_img_09, the same sprite SetTotal uses for currency
	/// 1.
	/// </summary>
	public void SetDiamond(int price){
		if (mRoleCurrency) {
			mRoleCurrency.SetDimensions (44, 33);
			mRoleCurrency.spriteName = "Gongy_img_09";     
		}
		if (mRolePrice) {
			mRolePrice.text = "" + price;
		}
	}

    //建造确认框 设置
    public void RoleBuyEnter() {
        // The text key is the center player ID plus one; for example, a center ID of 2 reads
        // TextTables[3].
        int playId = BasePlayerCircle.Instance.GetCenterPlayerID() + 1;
        string name;
        name = name = ALLGameTables.ReadAllTables.Instance.TextTables[playId].Chinese;
        RoleBuyName.text = name;

        // Copies from mRoleCurrency and mRolePrice, so the popup shows whatever SetCoin or
        // SetDiamond wrote last.
        RoleBuyCurency.spriteName = mRoleCurrency.spriteName;
        RoleBuyPrice.text = mRolePrice.text;
    }
	//设置技能
	public void SetSkill1(string text){
		if (mRoleSkill1) {
			mRoleSkill1.GetComponent<UILabel>().text = text;
		}
	}

	/// <summary>
	/// A skill2 of 0 hides the whole block; any other value shows it and fills the description,
	/// slider value and icon.
	/// </summary>
	public void SetSkill2(int skill2, float value, string des, string Icon){
		if (mRoleSkill2) {
			if (skill2 != 0) {
				mRoleSkill2.SetActive (true);
				ExClass.GetDescendant (mRoleSkill2.transform, "Label").GetComponent<UILabel> ().text = des;
				mRoleSkill2.GetComponentInChildren<UISlider> ().value = value;
                if (mRoleSkill2Icon)
                {
                    mRoleSkill2Icon.GetComponent<UISprite>().spriteName = Icon;
                }
			} else {
				mRoleSkill2.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Copies PlayerTotalBuy's two totals into the buySure popup labels.
	/// </summary>
	public void Enter(){
		totalMon.text = "" + PlayerTotalBuy.TotalMoney_JingBi;
		totalDia.text = "" + PlayerTotalBuy.TotalMoney_ZhuanShi;
	}

	public void SetClear(){
		// Each slot is reset the same way: empty texts, the coin sprite, its PlayerClothData ID
		// set to 0, and the label hidden. Later SetTotal calls skip slots with ID 0, so these
		// labels stay hidden until a new item is picked.
		label1.GetComponent<UILabel> ().text = "";
		ExClass.GetDescendant (label1.transform, "Label").GetComponent<UILabel> ().text = ""; 
		ExClass.GetDescendant (label1.transform, "Sprite").GetComponent<UISprite> ().spriteName = "Gongy_img_06";
		PlayerClothData.m_ClothCurHeadItemID = 0;
		label1.SetActive(false);

		label2.GetComponent<UILabel> ().text = "";
		ExClass.GetDescendant (label2.transform, "Label").GetComponent<UILabel> ().text = ""; 
		ExClass.GetDescendant (label2.transform, "Sprite").GetComponent<UISprite> ().spriteName = "Gongy_img_06";
		PlayerClothData.m_ClothCurShangYiItemID = 0;
		label2.SetActive(false);

		label3.GetComponent<UILabel> ().text = "";
		ExClass.GetDescendant (label3.transform, "Label").GetComponent<UILabel> ().text = ""; 
		ExClass.GetDescendant (label3.transform, "Sprite").GetComponent<UISprite> ().spriteName = "Gongy_img_06";
		PlayerClothData.m_ClothCurXiaYiItemID = 0;
		label3.SetActive(false);

		// Totals and all six HaveBuy flags are zeroed too, so a later Judge or purchase starts
		// from an empty selection.
		PlayerTotalBuy.TotalMoney_JingBi = 0;
		PlayerTotalBuy.TotalMoney_ZhuanShi = 0;
		PlayerClothData.HaveBuyHeadVip = false;
		PlayerClothData.HaveBuyClothVip = false;
		PlayerClothData.HaveBuyPantsVip = false;
		PlayerClothData.HaveBuyHead = false;
		PlayerClothData.HaveBuyCloth = false;
		PlayerClothData.HaveBuyPants = false;
	}

	public void SetTotal(){
		// Slots are handled one at a time. An ID of 0 leaves the label untouched, an owned item
		// hides it, and an unowned item shows its name and price. The branches for head, ShangYi
		// and XiaYi differ only in the slot IDs and the label they use.
		if (PlayerClothData.m_ClothCurHeadItemID > 0) {
			if (!ClothNet.Instance.IsInEquipLists (PlayerClothData.m_ClothCurHeadItemID)) {
				int EquipID = PlayerClothData.m_ClothCurHeadEquipID;

				int currency = 0;
				int price = 0;
				string objName = string.Empty;
				// If the equip row is missing, currency and price stay 0, so the label shows the
				// coin sprite with a price of 0.
				if (ReadAllTables.Instance.EquipTables.ContainsKey (EquipID)) {
					currency = ReadAllTables.Instance.EquipTables [EquipID].Currency;
					price = ReadAllTables.Instance.EquipTables [EquipID].Price;					
				}

				// The display name is resolved in two steps: ItemTables gives a text ID, and
				// TextTables gives the Chinese string.
				int nameID = ReadAllTables.Instance.ItemTables [PlayerClothData.m_ClothCurHeadItemID].Name;//获取PlayEquip名字对应id
				objName = ReadAllTables.Instance.TextTables [nameID].Chinese;//根据id在text表里获取对应的中文名

				label1.SetActive (true);
				label1.GetComponent<UILabel> ().text = objName;
				// Currency picks which child to show: 0 and 1 show the sprite and price, 2 shows
				// vip, 4 Charm, 5 Lottery and 6 Exchange. Any other value keeps the children as
				// they were.
				if (currency == 0) {
					ExClass.GetDescendant (label1.transform, "Sprite").gameObject.SetActive (true);
					ExClass.GetDescendant (label1.transform, "Label").gameObject.SetActive (true);
					ExClass.GetDescendant (label1.transform, "vip").gameObject.SetActive (false);
					ExClass.GetDescendant (label1.transform, "Lottery").gameObject.SetActive (false);
					ExClass.GetDescendant (label1.transform, "Exchange").gameObject.SetActive (false);
					ExClass.GetDescendant (label1.transform, "Charm").gameObject.SetActive (false);
					ExClass.GetDescendant (label1.transform, "Sprite").GetComponent<UISprite> ().spriteName = "Gongy_img_06";
					ExClass.GetDescendant (label1.transform, "Label").GetComponent<UILabel> ().text = "" + price;
				}
                
				if (currency == 1) {
					ExClass.GetDescendant (label1.transform, "Sprite").gameObject.SetActive (true);
					ExClass.GetDescendant (label1.transform, "Label").gameObject.SetActive (true);
					ExClass.GetDescendant (label1.transform, "vip").gameObject.SetActive (false);
					ExClass.GetDescendant (label1.transform, "Lottery").gameObject.SetActive (false);
					ExClass.GetDescendant (label1.transform, "Exchange").gameObject.SetActive (false);
					ExClass.GetDescendant (label1.transform, "Charm").gameObject.SetActive (false);
					ExClass.GetDescendant (label1.transform, "Sprite").GetComponent<UISprite> ().spriteName = "Gongy_img_09";
					ExClass.GetDescendant (label1.transform, "Label").GetComponent<UILabel> ().text = "" + price;
				}

				if (currency == 2) {
					ExClass.GetDescendant (label1.transform, "Sprite").gameObject.SetActive (false);
					ExClass.GetDescendant (label1.transform, "Label").gameObject.SetActive (false);
					ExClass.GetDescendant (label1.transform, "vip").gameObject.SetActive (true);
					ExClass.GetDescendant (label1.transform, "Lottery").gameObject.SetActive (false);
					ExClass.GetDescendant (label1.transform, "Exchange").gameObject.SetActive (false);
					ExClass.GetDescendant (label1.transform, "Charm").gameObject.SetActive (false);
				}

				// Currency 3 hides the whole label, so CloseButtonCB treats this slot as having
				// nothing to buy.
				if (currency == 3) {
					label1.SetActive(false);
				}

				if (currency == 4) {
					ExClass.GetDescendant (label1.transform, "Sprite").gameObject.SetActive (false);
					ExClass.GetDescendant (label1.transform, "Label").gameObject.SetActive (false);
					ExClass.GetDescendant (label1.transform, "vip").gameObject.SetActive (false);
					ExClass.GetDescendant (label1.transform, "Lottery").gameObject.SetActive (false);
					ExClass.GetDescendant (label1.transform, "Exchange").gameObject.SetActive (false);
					ExClass.GetDescendant (label1.transform, "Charm").gameObject.SetActive (true);
				}

				if (currency == 5) {
					ExClass.GetDescendant (label1.transform, "Sprite").gameObject.SetActive (false);
					ExClass.GetDescendant (label1.transform, "Label").gameObject.SetActive (false);
					ExClass.GetDescendant (label1.transform, "vip").gameObject.SetActive (false);
					ExClass.GetDescendant (label1.transform, "Lottery").gameObject.SetActive (true);
					ExClass.GetDescendant (label1.transform, "Exchange").gameObject.SetActive (false);
					ExClass.GetDescendant (label1.transform, "Charm").gameObject.SetActive (false);
				}

				if (currency == 6) {
					ExClass.GetDescendant (label1.transform, "Sprite").gameObject.SetActive (false);
					ExClass.GetDescendant (label1.transform, "Label").gameObject.SetActive (false);
					ExClass.GetDescendant (label1.transform, "vip").gameObject.SetActive (false);
					ExClass.GetDescendant (label1.transform, "Lottery").gameObject.SetActive (false);
					ExClass.GetDescendant (label1.transform, "Exchange").gameObject.SetActive (true);
					ExClass.GetDescendant (label1.transform, "Charm").gameObject.SetActive (false);
				}

			} else {
				// The item is already owned, so nothing is shown for this slot.
				label1.SetActive(false);
			}
		}		

		// Same steps as the head slot, using the ShangYi IDs and label2.
		if (PlayerClothData.m_ClothCurShangYiItemID > 0) {
			if (!ClothNet.Instance.IsInEquipLists (PlayerClothData.m_ClothCurShangYiItemID)) {
				int currency = 0;
				int price = 0;
				string objName = string.Empty;
				int EquipID = PlayerClothData.m_ClothCurShangYiEquipID;
				if (ReadAllTables.Instance.EquipTables.ContainsKey (EquipID)) {
					currency = ReadAllTables.Instance.EquipTables [EquipID].Currency;
					price = ReadAllTables.Instance.EquipTables [EquipID].Price;					
				}

				int nameID = ReadAllTables.Instance.ItemTables [PlayerClothData.m_ClothCurShangYiItemID].Name;//获取PlayEquip名字对应id
				objName = ReadAllTables.Instance.TextTables [nameID].Chinese;//根据id在text表里获取对应的中文名

				label2.SetActive (true);
				label2.GetComponent<UILabel> ().text = objName;
				if (currency == 0) {
					ExClass.GetDescendant (label2.transform, "Sprite").gameObject.SetActive (true);
					ExClass.GetDescendant (label2.transform, "Label").gameObject.SetActive (true);
					ExClass.GetDescendant (label2.transform, "vip").gameObject.SetActive (false);
					ExClass.GetDescendant (label2.transform, "Lottery").gameObject.SetActive (false);
					ExClass.GetDescendant (label2.transform, "Exchange").gameObject.SetActive (false);
					ExClass.GetDescendant (label2.transform, "Charm").gameObject.SetActive (false);
					ExClass.GetDescendant (label2.transform, "Sprite").GetComponent<UISprite> ().spriteName = "Gongy_img_06";
					ExClass.GetDescendant (label2.transform, "Label").GetComponent<UILabel> ().text = "" + price;
				}

				if (currency == 1) {
					ExClass.GetDescendant (label2.transform, "Sprite").gameObject.SetActive (true);
					ExClass.GetDescendant (label2.transform, "Label").gameObject.SetActive (true);
					ExClass.GetDescendant (label2.transform, "vip").gameObject.SetActive (false);
					ExClass.GetDescendant (label2.transform, "Lottery").gameObject.SetActive (false);
					ExClass.GetDescendant (label2.transform, "Exchange").gameObject.SetActive (false);
					ExClass.GetDescendant (label2.transform, "Charm").gameObject.SetActive (false);
					ExClass.GetDescendant (label2.transform, "Sprite").GetComponent<UISprite> ().spriteName = "Gongy_img_09";
					ExClass.GetDescendant (label2.transform, "Label").GetComponent<UILabel> ().text = "" + price;
				}

				if (currency == 2) {
					ExClass.GetDescendant (label2.transform, "Sprite").gameObject.SetActive (false);
					ExClass.GetDescendant (label2.transform, "Label").gameObject.SetActive (false);
					ExClass.GetDescendant (label2.transform, "vip").gameObject.SetActive (true);
					ExClass.GetDescendant (label2.transform, "Lottery").gameObject.SetActive (false);
					ExClass.GetDescendant (label2.transform, "Exchange").gameObject.SetActive (false);
					ExClass.GetDescendant (label2.transform, "Charm").gameObject.SetActive (false);
				}

				if (currency == 3) {
					label2.SetActive(false);
				}

				if (currency == 4) {
					ExClass.GetDescendant (label2.transform, "Sprite").gameObject.SetActive (false);
					ExClass.GetDescendant (label2.transform, "Label").gameObject.SetActive (false);
					ExClass.GetDescendant (label2.transform, "vip").gameObject.SetActive (false);
					ExClass.GetDescendant (label2.transform, "Lottery").gameObject.SetActive (false);
					ExClass.GetDescendant (label2.transform, "Exchange").gameObject.SetActive (false);
					ExClass.GetDescendant (label2.transform, "Charm").gameObject.SetActive (true);
				}

				if (currency == 5) {
					ExClass.GetDescendant (label2.transform, "Sprite").gameObject.SetActive (false);
					ExClass.GetDescendant (label2.transform, "Label").gameObject.SetActive (false);
					ExClass.GetDescendant (label2.transform, "vip").gameObject.SetActive (false);
					ExClass.GetDescendant (label2.transform, "Lottery").gameObject.SetActive (true);
					ExClass.GetDescendant (label2.transform, "Exchange").gameObject.SetActive (false);
					ExClass.GetDescendant (label2.transform, "Charm").gameObject.SetActive (false);
				}

				if (currency == 6) {
					ExClass.GetDescendant (label2.transform, "Sprite").gameObject.SetActive (false);
					ExClass.GetDescendant (label2.transform, "Label").gameObject.SetActive (false);
					ExClass.GetDescendant (label2.transform, "vip").gameObject.SetActive (false);
					ExClass.GetDescendant (label2.transform, "Lottery").gameObject.SetActive (false);
					ExClass.GetDescendant (label2.transform, "Exchange").gameObject.SetActive (true);
					ExClass.GetDescendant (label2.transform, "Charm").gameObject.SetActive (false);
				}
			} else {
				label2.SetActive(false);
			}
		}

		// Same steps as the head slot, using the XiaYi IDs and label3.
		if (PlayerClothData.m_ClothCurXiaYiItemID > 0) {
			if (!ClothNet.Instance.IsInEquipLists (PlayerClothData.m_ClothCurXiaYiItemID)) {
				int EquipID = PlayerClothData.m_ClothCurXiaYiEquipID;
				int currency = 0;
				int price = 0;
				string objName = string.Empty;
				if (ReadAllTables.Instance.EquipTables.ContainsKey (EquipID)) {
					currency = ReadAllTables.Instance.EquipTables [EquipID].Currency;
					price = ReadAllTables.Instance.EquipTables [EquipID].Price;					
				}

				int nameID = ReadAllTables.Instance.ItemTables [PlayerClothData.m_ClothCurXiaYiItemID].Name;//获取PlayEquip名字对应id
				objName = ReadAllTables.Instance.TextTables [nameID].Chinese;//根据id在text表里获取对应的中文名
				label3.SetActive (true);
				label3.GetComponent<UILabel> ().text = objName;
				if (currency == 0) {
					ExClass.GetDescendant (label3.transform, "Sprite").gameObject.SetActive (true);
					ExClass.GetDescendant (label3.transform, "Label").gameObject.SetActive (true);
					ExClass.GetDescendant (label3.transform, "vip").gameObject.SetActive (false);
					ExClass.GetDescendant (label3.transform, "Lottery").gameObject.SetActive (false);
					ExClass.GetDescendant (label3.transform, "Exchange").gameObject.SetActive (false);
					ExClass.GetDescendant (label3.transform, "Charm").gameObject.SetActive (false);
					ExClass.GetDescendant (label3.transform, "Sprite").GetComponent<UISprite> ().spriteName = "Gongy_img_06";
					ExClass.GetDescendant (label3.transform, "Label").GetComponent<UILabel> ().text = "" + price;
				}

				if (currency == 1) {
					ExClass.GetDescendant (label3.transform, "Sprite").gameObject.SetActive (true);
					ExClass.GetDescendant (label3.transform, "Label").gameObject.SetActive (true);
					ExClass.GetDescendant (label3.transform, "vip").gameObject.SetActive (false);
					ExClass.GetDescendant (label3.transform, "Lottery").gameObject.SetActive (false);
					ExClass.GetDescendant (label3.transform, "Exchange").gameObject.SetActive (false);
					ExClass.GetDescendant (label3.transform, "Charm").gameObject.SetActive (false);
					ExClass.GetDescendant (label3.transform, "Sprite").GetComponent<UISprite> ().spriteName = "Gongy_img_09";
					ExClass.GetDescendant (label3.transform, "Label").GetComponent<UILabel> ().text = "" + price;
				}

				if (currency == 2) {
					ExClass.GetDescendant (label3.transform, "Sprite").gameObject.SetActive (false);
					ExClass.GetDescendant (label3.transform, "Label").gameObject.SetActive (false);
					ExClass.GetDescendant (label3.transform, "vip").gameObject.SetActive (true);
					ExClass.GetDescendant (label3.transform, "Lottery").gameObject.SetActive (false);
					ExClass.GetDescendant (label3.transform, "Exchange").gameObject.SetActive (false);
					ExClass.GetDescendant (label3.transform, "Charm").gameObject.SetActive (false);
				}

				if (currency == 3) {
					label3.SetActive(false);
				}

				if (currency == 4) {
					ExClass.GetDescendant (label3.transform, "Sprite").gameObject.SetActive (false);
					ExClass.GetDescendant (label3.transform, "Label").gameObject.SetActive (false);
					ExClass.GetDescendant (label3.transform, "vip").gameObject.SetActive (false);
					ExClass.GetDescendant (label3.transform, "Lottery").gameObject.SetActive (false);
					ExClass.GetDescendant (label3.transform, "Exchange").gameObject.SetActive (false);
					ExClass.GetDescendant (label3.transform, "Charm").gameObject.SetActive (true);
				}

				if (currency == 5) {
					ExClass.GetDescendant (label3.transform, "Sprite").gameObject.SetActive (false);
					ExClass.GetDescendant (label3.transform, "Label").gameObject.SetActive (false);
					ExClass.GetDescendant (label3.transform, "vip").gameObject.SetActive (false);
					ExClass.GetDescendant (label3.transform, "Lottery").gameObject.SetActive (true);
					ExClass.GetDescendant (label3.transform, "Exchange").gameObject.SetActive (false);
					ExClass.GetDescendant (label3.transform, "Charm").gameObject.SetActive (false);
				}

				if (currency == 6) {
					ExClass.GetDescendant (label3.transform, "Sprite").gameObject.SetActive (false);
					ExClass.GetDescendant (label3.transform, "Label").gameObject.SetActive (false);
					ExClass.GetDescendant (label3.transform, "vip").gameObject.SetActive (false);
					ExClass.GetDescendant (label3.transform, "Lottery").gameObject.SetActive (false);
					ExClass.GetDescendant (label3.transform, "Exchange").gameObject.SetActive (true);
					ExClass.GetDescendant (label3.transform, "Charm").gameObject.SetActive (false);
				}
			} else {
				label3.SetActive(false);
			}
		}

		// Refreshes the popup totals from PlayerTotalBuy; SetTotal itself does not change those
		// totals.
		Enter ();
	}
    /// <summary>
    /// Shows the coin tip with the given text; nothing in this class hides it again.
    /// </summary>
    public void SetCoinTipsShow(string text)
    {
        TipCoin.SetActive(true);
        TipCoinLabel.text = text;
    }

    /// <summary>
    /// Shows the diamond tip with the given text; as with the coin tip, hiding is left to other
    /// code.
    /// </summary>
    public void SetDiamondTipsShow(string text)
    {
        TipDiamond.SetActive(true);
        TipDiamondLabel.text = text;
    }
}
