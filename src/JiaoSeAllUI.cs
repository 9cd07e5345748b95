/*
 * Drives a three-tab screen (role, pet, ride) that shows the item centred in a carousel: its name
 * sprite, description, price, currency icon and buy/use buttons. The tabType setter shows at most
 * one tab object. Each Show*Info method reads the centred index from its carousel, fills the
 * widgets from Ride.rides, Role.models or Pet.pets, and stores the selection's ids on
 * JiaoSheNet.m_Instance so JiaoSeAllUIItem.OnClick can send them. Show*Info returns without doing
 * anything unless tabType already equals its tab, so tabType must be set before the refresh call.
 * Instance is assigned in Awake so buttons can reach this component.
 */
using UnityEngine;
using MyNet;

public class JiaoSeAllUI : MonoBehaviour
{

    public enum TabType
    {
        None,
        Role,
        Pet,
        Ride
    }

    /// <summary>
    /// Assigned in Awake. JiaoSeAllUIItem reads tabType through it and calls the Fresh* methods, so
    /// it must be set before any button is clicked.
    /// </summary>
    public static JiaoSeAllUI Instance;
    //货币
    public UILabel lblDaiBi;//待币
    public UILabel lblJinBi;//京币

    public GameObject roleTab;
    public GameObject rideTab;
    public GameObject petTab;

    // 坐骑
    public UISprite m_RideCoinSprite;   // 账户类型图片
    public GameObject m_TipsRide;       // 提示部分所在的物体
    public UILabel m_TipsRideLable;     // 提示部分的文本
    public GameObject m_RideBuy;        // 购买按钮
    public GameObject m_RideUse;        // 使用按钮
    public UISprite m_RideName;         // 坐骑的名字
    public UILabel m_RideDes;           // 坐骑的描述

    // 角色
    public UISprite m_RoleCoinSprite;   // 账户类型图片
    public GameObject m_TipsRole;       // 提示部分所在的物体
    public UILabel m_TipsRoleLable;     // 提示部分的文本
    public GameObject m_RoleBuy;        // 购买按钮
    public GameObject m_RoleUse;        // 使用按钮
    public UISprite m_RoleName;         // 人物的名字
    public UILabel m_RoleDes;          // 人物描述


    // 宠物
    public UISprite m_PetCoinSprite;    // 账户类型图片
    public GameObject m_TipsPet;        // 提示部分所在的物体
    public UILabel m_TipsPetLable;      // 提示部分的文本
    public GameObject m_PetBuy;         // 购买按钮
    public GameObject m_PetUse;         // 使用按钮
    public GameObject m_PetFullLevel;   // 宠物已满级
    public UISprite m_PetName;          // 宠物的名字
    public UILabel m_PetDes;            // 宠物描述

    public GameObject m_PetNextLevel;   // 下一等级的属性提示部分所在物体
    public UILabel m_PetNextDes;        // 下一等级的属性描述

    // 宠物星级
    public GameObject m_PetStar2;       // 二星
    public GameObject m_PetStar3;       // 三星

    // 粒子效果
    public GameObject m_Particle;

    // 返回按钮
    public GameObject mReturnButton;

    /// <summary>
    /// Starts as None, the enum's default value. Assigning None first therefore changes nothing,
    /// while the first assignment of any other tab toggles the tab objects.
    /// </summary>
    private TabType mTabType;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // When GetFirstRole returns null, the loop below leaves the role buttons as they are in
        // the scene.
        ALLGameTables.RoleTable curRole=JiaoSheNet.m_Instance.GetFirstRole();
        //遍历所有role
        for (int i = 0; i < ALLGameTables.ReadAllTables.Instance.Roles.Count; i++)
        {
            // Each table row is checked in order, and the loop stops at the first row that decides
            // the button state.
            int _roleId=ALLGameTables.ReadAllTables.Instance.Roles[i].I_RoleId;
            if (curRole != null)
            {
                if (m_RoleDes != null)
                {
                    m_RoleDes.text = Role.models[0].m_RoleDes;
                }

                if (m_RoleName != null)
                {
                    m_RoleName.spriteName = Role.models[0].m_NameIcon;
                }

                // This test does not depend on the row. If the first role is the one in use, the
                // loop breaks on its first pass with the in-use button shown.
                if (Role.curRoleID == curRole.ID)
                {
                    m_RoleUse.SetActive(true);
                    // The in-use sprite is applied and the UIButton is disabled, so the button
                    // shows its state but does not react.
                    m_RoleUse.GetComponent<UIButton>().normalSprite = "butt_shiyongzhong_01";
                    m_RoleUse.GetComponent<UIButton>().enabled = false;
                    m_RoleBuy.SetActive(false);
                    break;
                }
                else
                {
                    // Otherwise the Use button is shown and Buy hidden once a table row has the
                    // same id as the first role.
                    if (curRole.ID == _roleId)
                    {
                        m_RoleUse.SetActive(true);
                        m_RoleBuy.SetActive(false);
                        break;
                    }
                }
            }

        }
        // Replaces any inspector value with the child at this path. If the path is missing,
        // Transform.FindChild returns null and reading gameObject throws.
        mReturnButton = transform.FindChild("Panel_Common/mReturnButton").gameObject;
        UIEventListener.Get(mReturnButton).onClick = CloseButtonCB;

    }

    /// <summary>
    /// Closes the clothing preview first, then switches to the DaTing UI with the ScaleOutBack
    /// transition.
    /// </summary>
    private void CloseButtonCB(GameObject o)
    {
        ChangeToCloth.Instance.CloseCloth();
        UIMgr.Instance.ChangeUI(UIMgr.UIType.DaTing, UIMgr.ActionType.ScaleOutBack);
    }

    public TabType tabType
    {
        get
        {
            return mTabType;
        }
        set
        {

            // Assigning the current value again is ignored, so selecting the open tab does not
            // re-toggle objects. Each case activates one tab object and deactivates the other two;
            // None hides all three.
            if (value != mTabType)
            {
                mTabType = value;
                switch (mTabType)
                {
                    case TabType.Pet:
                        roleTab.SetActive(false);
                        rideTab.SetActive(false);
                        petTab.SetActive(true);
                        break;
                    case TabType.Ride:
                        rideTab.SetActive(true);
                        petTab.SetActive(false);
                        roleTab.SetActive(false);
                        break;
                    case TabType.Role:
                        roleTab.SetActive(true);
                        petTab.SetActive(false);
                        rideTab.SetActive(false);
                        break;
                    case TabType.None:
                        roleTab.SetActive(false);
                        rideTab.SetActive(false);
                        petTab.SetActive(false);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// 提示部分显示
    /// </summary>
    /// <param name="text">提示文本</param>
    public void SetTipsRideShow(string text)
    {
        // Shows the ride tips object and sets its text. HideTipsRide hides the object but keeps
        // the text.
        m_TipsRide.SetActive(true);
        m_TipsRideLable.text = text;
    }
    /// <summary>
    /// 提示部分的隐藏
    /// </summary>
    public void HideTipsRide()
    {
        m_TipsRide.SetActive(false);
    }
    /// <summary>
    ///  提示部分的显示
    /// </summary>
    /// <param name="text">提示文本</param>
    public void SetTipsRoleShow(string text)
    {
        // Same as SetTipsRideShow, for the role tab's tips object.
        m_TipsRole.SetActive(true);
        m_TipsRoleLable.text = text;
    }      
    /// <summary> 
    /// 提示部分的隐藏
    /// </summary>
    public void HideTipsRole()
    {
        m_TipsRole.SetActive(false);
    }
    /// <summary>
    /// 显示坐骑的基本信息
    /// </summary>
    public void ShowRideInfo()
    {
         //刷新的时候判断是哪一个Tab
        if (tabType == TabType.Ride)
        {
	        // The carousel's centre id is used directly as an index into Ride.rides.
	        int _centerID=CreateZuoJis.Instance.GetCenterPlayerID();
            UILabel buyLabel = m_RideBuy.GetComponentInChildren<UILabel>();
            if (buyLabel != null)
            {
                buyLabel.text = Ride.rides[_centerID].price.ToString();
            }
            if (m_RideCoinSprite != null)
            {
                // Currency 0 selects the daijinbi sprite and 1 the jinbi sprite. Any other value
                // keeps the sprite set by the previous refresh.
                if (Ride.rides[_centerID].m_Currency == 0)
                {
                    m_RideCoinSprite.spriteName = "img_daijinbi_01";
                }
                else if (Ride.rides[_centerID].m_Currency == 1)
                {
                    m_RideCoinSprite.spriteName = "img_jinbi_01";
                }
            }
            if (m_RideDes != null)
            {
                m_RideDes.text = Ride.rides[_centerID].m_description;
            }
            if (m_RideName != null)
            {
                m_RideName.spriteName = Ride.rides[_centerID].m_NameIcon;
            }

            // The equip id and car id are read later by JiaoSeAllUIItem.OnClick: the equip id for
            // Op_Buy, the car id for Op_Use.
            JiaoSheNet.m_Instance.CenterRideEquipID = Ride.rides[_centerID].equipId;
            JiaoSheNet.m_Instance.CenterRideCarId = Ride.rides[_centerID].carId; //选中坐骑的在表格里的carid

            //如果中间模型坐骑跟当前所使用的坐骑相同的话，设为已使用
            int _selectCarId = JiaoSheNet.m_Instance.CenterRideCarId;  

            int _curRide = Ride.curRideID; //当前使用坐骑  
	        m_RideUse.SetActive(true);
            // -1 counts as "no ride". If both ids are -1, the else branch runs.
            if (_selectCarId == _curRide && _selectCarId!=-1)
            {
                // On the ride tab, Op_Used keeps the button enabled (see SetItemType), so clicking
                // it sends SendCurRide(-1).
                m_RideUse.GetComponent<JiaoSeAllUIItem>().SetItemType(JiaoSeAllUIItem.ItemType.Op_Used);
                m_RideBuy.SetActive(false);
            }
            else
            {
                m_RideBuy.SetActive(true);
                m_RideUse.GetComponent<JiaoSeAllUIItem>().SetItemType(JiaoSeAllUIItem.ItemType.Op_Use);
                // If the selected carId appears in ReadAllTables.Instance.Cars, Buy is hidden and
                // Use is shown. The return skips the final step that hides Use.
                foreach (var _item in ALLGameTables.ReadAllTables.Instance.Cars)
                {
                    if (_selectCarId == _item.I_CarId)
                    {
                        m_RideBuy.SetActive(false);
                        m_RideUse.GetComponent<JiaoSeAllUIItem>().SetItemType(JiaoSeAllUIItem.ItemType.Op_Use);
                        return;
                    }
                }
                // Reached only when no Cars entry matched, so only the Buy button remains visible.
                m_RideUse.SetActive(false);
            }
        }
    }
    /// <summary>
    /// 显示人物的基本信息
    /// </summary>
    public void ShowRoleInfo()
    {
        if (tabType == TabType.Role)
        {
	        // The role tab's centre index comes from BasePlayerCircle, not from a carousel
	        // specific to this screen, and indexes Role.models.
	        int _selectRoleIndex=BasePlayerCircle.Instance.GetCenterPlayerID();
            if (m_RoleCoinSprite != null)
            {
                if (Role.models[_selectRoleIndex].m_Currency == 0)
                {
                    m_RoleCoinSprite.spriteName = "img_daijinbi_01";
                }
                else if (Role.models[_selectRoleIndex].m_Currency == 1)
                {
                    m_RoleCoinSprite.spriteName = "img_jinbi_01";
                }
            }
            if (m_RoleDes != null)
            {
                m_RoleDes.text = Role.models[_selectRoleIndex].m_RoleDes;
            }
            if (m_RoleName != null)
            {
                m_RoleName.spriteName = Role.models[_selectRoleIndex].m_NameIcon;
            }
            // Stored for JiaoSeAllUIItem.OnClick. The role tab never touches the Use/Buy buttons
            // here; Start sets them once.
            JiaoSheNet.m_Instance.CenterRoleEquipID = Role.models[_selectRoleIndex].m_EquipId;
            JiaoSheNet.m_Instance.CenterRoleId = Role.models[_selectRoleIndex].m_RoleId;
        }
    }
    /// <summary>
    /// 显示宠物的基本信息
    /// </summary>
    public void ShowPetInfo()
    {
        if (tabType == TabType.Pet)
        {
	        // The centre index from CreatePets selects the entry in Pet.pets.
	        int _centerID=CreatePets.Instance.GetCenterPlayerID();
            if (m_PetName != null)
            {
                m_PetName.spriteName = Pet.pets[_centerID].m_NameIcon;
            }

            JiaoSheNet.m_Instance.CenterPetEquipID = Pet.pets[_centerID].m_PetEquipId;
            JiaoSheNet.m_Instance.CenterPetId = Pet.pets[_centerID].m_PetId;
            // GetLevel returns 0 when the pet id is absent from the Pets table, so such a pet gets
            // the level 0 (buy) layout below.
            JiaoSheNet.m_Instance.CenterPetLevel = GetLevel(JiaoSheNet.m_Instance.CenterPetId);

            // This is the pet id. It is also used as the index into PetTables in every branch
            // below.
            int _selectedPetIndex = JiaoSheNet.m_Instance.CenterPetId;
            int _curPetIndex = Pet.curPetID;

            // If the centred pet is the one in use, the Use button becomes Rest (which sends -1);
            // otherwise it is Use. A centred id of -1 always gets Use.
            if (_selectedPetIndex == _curPetIndex && _selectedPetIndex != -1)
            {
                m_PetUse.GetComponent<JiaoSeAllUIItem>().SetItemType(JiaoSeAllUIItem.ItemType.Op_Rest);
            }
            else
            {
                m_PetUse.GetComponent<JiaoSeAllUIItem>().SetItemType(JiaoSeAllUIItem.ItemType.Op_Use);
            }


            // 更新提升描述和按钮UI
            m_PetFullLevel.SetActive(false);
            // Four branches cover levels 3 to 0. For any other level, only m_PetFullLevel is
            // changed (hidden) and the rest keeps its previous state.
            if (JiaoSheNet.m_Instance.CenterPetLevel == 3)    // 满级状态
            {
                //满级特效
                m_PetFullLevel.SetActive(true);
                m_PetBuy.SetActive(false);
                m_PetUse.SetActive(true);
                if (m_PetDes != null)
                {
                    // "[Value]" in the skill's SkillText is replaced by that level's value. For
                    // LevelValue {5,10,15}, level 3 shows 15.
                    int _skillID = ALLGameTables.ReadAllTables.Instance.PetTables[_selectedPetIndex].Skill1; 
                    string _skillText = ALLGameTables.ReadAllTables.Instance.PetSkillTables[_skillID].SkillText;
                    int _skillValue = ALLGameTables.ReadAllTables.Instance.PetSkillTables[_skillID].LevelValue[2];
                    _skillText = _skillText.Replace("[Value]", "" + _skillValue);
                    m_PetDes.text = _skillText;
                }
                m_PetNextLevel.SetActive(false);
                m_PetStar2.SetActive(true);
                m_PetStar3.SetActive(true);
            }
            else if (JiaoSheNet.m_Instance.CenterPetLevel == 2)  // 二级状态
            {
                m_PetBuy.SetActive(true);
                // SetItemType(Op_Upgrade) already writes the upgrade price into this label from
                // JiaoSheNet's level. The block below writes the same price again and also sets
                // the currency sprite.
                m_PetBuy.GetComponent<JiaoSeAllUIItem>().SetItemType(JiaoSeAllUIItem.ItemType.Op_Upgrade);

                //刷新购买按钮的升级金钱数量
                UILabel buyLabel = m_PetBuy.GetComponentInChildren<UILabel>();
                if (buyLabel != null)
                {
                    int _skillID = ALLGameTables.ReadAllTables.Instance.PetTables[_selectedPetIndex].Skill1;
                    // UpgradePrice[1] is the price for going from level 2 to 3; the level 1 branch
                    // uses [0].
                    int _upgradePrice = ALLGameTables.ReadAllTables.Instance.PetSkillTables[_skillID].UpgradePrice[1];
                    int _upgradeCurrency = ALLGameTables.ReadAllTables.Instance.PetSkillTables[_skillID].Currency;
                    buyLabel.text = "" + _upgradePrice;
                    if (m_PetCoinSprite != null)
                    {
                        if (_upgradeCurrency == 0)
                        {
                            m_PetCoinSprite.spriteName = "img_daijinbi_01";
                        }
                        else if (_upgradeCurrency == 1)
                        {
                            m_PetCoinSprite.spriteName = "img_jinbi_01";   // 京币
                        }
                    }
                }

                // 刷新UI的使用按钮
                m_PetUse.SetActive(true);

                // 刷新UI的下一等级描述部分
                m_PetNextLevel.SetActive(true);
                if (m_PetNextDes != null)
                {
                    int _skillID = ALLGameTables.ReadAllTables.Instance.PetTables[_selectedPetIndex].Skill1;
                    string _skillText = ALLGameTables.ReadAllTables.Instance.PetSkillTables[_skillID].SkillText;
                    // At level 2 the current description uses LevelValue[1] and the next-level one
                    // uses LevelValue[2]. For {5,10,15} that gives 10 now and 15 next.
                    int _skillValue = ALLGameTables.ReadAllTables.Instance.PetSkillTables[_skillID].LevelValue[2];
                    _skillText = _skillText.Replace("[Value]", "" + _skillValue);
                    m_PetNextDes.text = _skillText;
                }

                // 刷新UI的当前属性描述
                if (m_PetDes != null)
                {
                    int _skillID = ALLGameTables.ReadAllTables.Instance.PetTables[_selectedPetIndex].Skill1;
                    string _skillText = ALLGameTables.ReadAllTables.Instance.PetSkillTables[_skillID].SkillText;
                    int _skillValue = ALLGameTables.ReadAllTables.Instance.PetSkillTables[_skillID].LevelValue[1];
                    _skillText = _skillText.Replace("[Value]", "" + _skillValue);
                    m_PetDes.text = _skillText;
                }

                // 刷新UI的星级部分
                m_PetStar2.SetActive(true);
                m_PetStar3.SetActive(false);
            }
            else if (JiaoSheNet.m_Instance.CenterPetLevel == 1)  // 一级状态
            {
                m_PetBuy.SetActive(true);
                m_PetBuy.GetComponent<JiaoSeAllUIItem>().SetItemType(JiaoSeAllUIItem.ItemType.Op_Upgrade);

                //刷新购买按钮的升级金钱数量
                UILabel buyLabel = m_PetBuy.GetComponentInChildren<UILabel>();
                if (buyLabel != null)
                {
                    int _skillID = ALLGameTables.ReadAllTables.Instance.PetTables[_selectedPetIndex].Skill1;
                    int _upgradePrice = ALLGameTables.ReadAllTables.Instance.PetSkillTables[_skillID].UpgradePrice[0];
                    int _upgradeCurrency = ALLGameTables.ReadAllTables.Instance.PetSkillTables[_skillID].Currency;
                    buyLabel.text = "" + _upgradePrice;
                    if (m_PetCoinSprite != null)
                    {
                        if (_upgradeCurrency == 0)
                        {
                            m_PetCoinSprite.spriteName = "img_daijinbi_01";
                        }
                        else if (_upgradeCurrency == 1)
                        {
                            m_PetCoinSprite.spriteName = "img_jinbi_01";   // 京币
                        }
                    }
                }

                // 刷新UI的使用按钮
                m_PetUse.SetActive(true);

                // 刷新UI的下一等级描述部分
                m_PetNextLevel.SetActive(true);
                if (m_PetNextDes != null)
                {
                    int _skillID = ALLGameTables.ReadAllTables.Instance.PetTables[_selectedPetIndex].Skill1;
                    string _skillText = ALLGameTables.ReadAllTables.Instance.PetSkillTables[_skillID].SkillText;
                    // At level 1 the next-level value is LevelValue[1] and the current one
                    // LevelValue[0]. For {5,10,15} that gives 5 now and 10 next.
                    int _skillValue = ALLGameTables.ReadAllTables.Instance.PetSkillTables[_skillID].LevelValue[1];
                    _skillText = _skillText.Replace("[Value]", "" + _skillValue);
                    m_PetNextDes.text = _skillText;
                }

                // 刷新UI的当前属性描述
                if (m_PetDes != null)
                {
                    int _skillID = ALLGameTables.ReadAllTables.Instance.PetTables[_selectedPetIndex].Skill1;
                    string _skillText = ALLGameTables.ReadAllTables.Instance.PetSkillTables[_skillID].SkillText;
                    int _skillValue = ALLGameTables.ReadAllTables.Instance.PetSkillTables[_skillID].LevelValue[0];
                    _skillText = _skillText.Replace("[Value]", "" + _skillValue);
                    m_PetDes.text = _skillText;
                }

                // 刷新UI的星级部分
                m_PetStar2.SetActive(false);
                m_PetStar3.SetActive(false);
            }
            else if (JiaoSheNet.m_Instance.CenterPetLevel == 0)   // 新手初始状态
            {
                // Level 0 means the pet is not yet bought: the Buy button shows the pet's own
                // price and currency from Pet.pets, and Use is hidden.
                m_PetBuy.SetActive(true);
                m_PetBuy.GetComponent<JiaoSeAllUIItem>().SetItemType(JiaoSeAllUIItem.ItemType.Op_Buy);

                UILabel buyLabel = m_PetBuy.GetComponentInChildren<UILabel>();
                if (buyLabel != null)
                {
                    buyLabel.text = Pet.pets[_centerID].price.ToString();
                }
                if (m_PetCoinSprite != null)
                {
                    if (Pet.pets[_centerID].m_Currency == 0)
                        m_PetCoinSprite.spriteName = "img_daijinbi_01";
                    else if (Pet.pets[_centerID].m_Currency == 1)
                        m_PetCoinSprite.spriteName = "img_jinbi_01";
                }

                // 刷新UI的使用按钮
                m_PetUse.SetActive(false);

                // 刷新UI的下一等级描述部分
                m_PetNextLevel.SetActive(true);
                if (m_PetNextDes != null)
                {
                    int _skillID = ALLGameTables.ReadAllTables.Instance.PetTables[_selectedPetIndex].Skill1;
                    string _skillText = ALLGameTables.ReadAllTables.Instance.PetSkillTables[_skillID].SkillText;
                    // The level 0 layout shows the same values as level 1: current LevelValue[0]
                    // and next LevelValue[1].
                    int _skillValue = ALLGameTables.ReadAllTables.Instance.PetSkillTables[_skillID].LevelValue[1];
                    _skillText = _skillText.Replace("[Value]", "" + _skillValue);
                    m_PetNextDes.text = _skillText;
                }

                // 刷新UI的当前属性描述
                if (m_PetDes != null)
                {
                    int _skillID = ALLGameTables.ReadAllTables.Instance.PetTables[_selectedPetIndex].Skill1;
                    string _skillText = ALLGameTables.ReadAllTables.Instance.PetSkillTables[_skillID].SkillText;
                    int _skillValue = ALLGameTables.ReadAllTables.Instance.PetSkillTables[_skillID].LevelValue[0];
                    _skillText = _skillText.Replace("[Value]", "" + _skillValue);
                    m_PetDes.text = _skillText;
                }

                // 刷新UI的星级部分
                m_PetStar2.SetActive(false);
                m_PetStar3.SetActive(false);
            }
        }
    }

    public void FreshFirstPet()
    {
        // Each Fresh* method only forwards to its Show*Info, so it likewise does nothing unless
        // tabType already matches.
        ShowPetInfo();
    }
    public void FreshFirstRide()
    {
        ShowRideInfo();
    }
    public void FreshFirstRole()
    {
        ShowRoleInfo();
    }

    /// <summary>
    /// 得到宠物的等级
    /// </summary>
    public int GetLevel(int itemId)
    {
        // Linear search of the Pets table. It returns the level of the first row whose I_PetId
        // equals itemId, or 0 if there is none.
        for (int i = 0; i < ALLGameTables.ReadAllTables.Instance.Pets.Count; i++)
        {
            int _petId = ALLGameTables.ReadAllTables.Instance.Pets[i].I_PetId;
            if (_petId == itemId)
            {
                return ALLGameTables.ReadAllTables.Instance.Pets[i].level;
            }
        }
        return 0;
    }

    /// <summary>
    /// 播放粒子效果
    /// </summary>
    public void PlayParticle()
    {
        // Uses Unity's object-to-bool conversion, so a destroyed particle object counts as
        // missing.
        if (m_Particle)
        {
            m_Particle.SetActive(true);
            ParticleSystem _p = m_Particle.GetComponent<ParticleSystem>();
            if (_p)
            {
                _p.Play();
            }
            // If the system reports stopped right after Play, StopParticle deactivates the object
            // again.
            if (_p && _p.isStopped)
                StopParticle();
        }
    }

    /// <summary>
    /// 停止粒子效果
    /// </summary>
    public void StopParticle()
    {
        if (m_Particle)
        {
            m_Particle.SetActive(true);
            ParticleSystem _p = m_Particle.GetComponent<ParticleSystem>();
            if (_p)
            {
                _p.Stop();
            }
            // The object ends inactive whether or not a ParticleSystem was found on it.
            m_Particle.SetActive(false);
        }
    }
}
