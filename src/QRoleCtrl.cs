/*
 * Drives the role selection screen. It steps the centered role of the player circle left or right,
 * fills the UI with that role's name, talents, level and price, and sends buy, level-up and
 * set-current requests through QRoleNet. The circle index from BasePlayerCircle is 0-based, while
 * role ids used with the tables and QRoleData are that index plus one, so each method converts
 * before looking anything up. SetRoleInfo is the shared refresh path, and QRoleNet also calls it
 * after a purchase or level-up reply. ClothRestore and the SetModel methods change parts on the
 * centered entry of Role.models.
 */
using UnityEngine;
using ALLGameTables;

class QRoleCtrl
{
    private static QRoleCtrl _instance = null;
    public static QRoleCtrl m_pInstance
    {
        get 
        {
            if(_instance == null)
            {
                _instance = new QRoleCtrl();
            }
            return _instance;
        }
    }
	//根据id播放由其它职业介绍其职业的音乐
	public void PlayingSoundByRoleId(int roleId)
	{
    	// The clip name is built from the 1-based role id, so role 3 plays "Role3Introduce".
    	SoundManager.instance.PlayingSound("Role" + roleId + "Introduce");
	}
	/// <summary>
	/// Advances the circle one step and wraps from the last index to 0. With four entries in
	/// NewPlayers, index 3 becomes 0, so role id 1 is shown, sent as the current role and announced
	/// with "Role1Introduce".
	/// </summary>
	public void SetRoleMoveRight()
	{
		 int cur_tableId = BasePlayerCircle.Instance.GetCenterPlayerID();

        if (cur_tableId == BasePlayerCircle.Instance.NewPlayers.Length - 1)
            cur_tableId = 0;
        else
        {
            cur_tableId++;
        }
        BasePlayerCircle.Instance.SetUsedPlayerCenterPosition(cur_tableId);
	
        // Converts the new 0-based circle index into the 1-based role id that the tables and the
        // server use.
        cur_tableId = cur_tableId + 1;
        SetRoleInfo(cur_tableId);
        // Centering a role also asks the server to make it the current role; the local switch
        // happens only when the reply arrives.
        m_pInstance.SetRole();
        ChangeBuyManage.Instance.SetDefultSelect();
		
		PlayingSoundByRoleId(cur_tableId);
	}
	/// <summary>
	/// Mirror of SetRoleMoveRight: index 0 wraps to the last entry of NewPlayers, otherwise the
	/// index drops by one.
	/// </summary>
	public void SetRoleMoveLeft()
	{
        int cur_tableId = BasePlayerCircle.Instance.GetCenterPlayerID();

        if (cur_tableId == 0)
            cur_tableId = BasePlayerCircle.Instance.NewPlayers.Length - 1;
        else
        {
            cur_tableId--;
        }
        BasePlayerCircle.Instance.SetUsedPlayerCenterPosition(cur_tableId);
        cur_tableId = cur_tableId + 1;
        SetRoleInfo(cur_tableId);
        m_pInstance.SetRole();
        ChangeBuyManage.Instance.SetDefultSelect();
		
		PlayingSoundByRoleId(cur_tableId);
	}

	/// <summary>
	/// Refreshes every role panel for one role id. SetRoleLevel runs here because it also chooses
	/// between the buy, level-up and full-level button sets.
	/// </summary>
	public void SetRoleInfo(int roleid)
	{
        SetRoleTalent(roleid);
		SetRoleName(roleid);
		SetRoleLevel(roleid);
		SetRoleSkill2(roleid);
		SelectTabs.Instance.SelectTab(roleid);
	}
	public void SetRoleName(int roleid)
	{
        // The role id doubles as the key into TextTables for the display name.
        string roleName = ReadAllTables.Instance.TextTables[roleid].Chinese;
		QRoleUICtrl.Instance.SetRoleName(roleName,roleid);
	}
	public void SetRoleTalent(int roleid)
	{
		int sklld1=ReadAllTables.Instance.RoleTables[roleid].Skill1;
		string r_talent=string.Empty;
		// A Skill1 of 0 means the role has no talent, so an empty description is shown instead of
		// doing a table lookup.
		if(sklld1 != 0)
		{
			r_talent=ReadAllTables.Instance.PassiveSkillTables[sklld1].DES;
        }
		QRoleUICtrl.Instance.SetSkill1(r_talent);
	}

	public void SetRoleSkill2(int roleid)
	{
		// GetRoleLevel returns -1 for a role not in QRoleData.Roles, so any value below 1 is
		// treated as not bought.
		int curLevel=QRoleData.Instance.GetRoleLevel(roleid);
        if (curLevel < 1)     //未购买
        {
            // An unowned role previews its level 1 skill row with the progress bar at 0.
            int curOrder = GetRoleLeveOrder(roleid, 1);
            int sklid2 = ReadAllTables.Instance.RoleLevelTables[curOrder].Skill2;
            string r_talent_name = ReadAllTables.Instance.PassiveSkillTables[sklid2].Name;
            string iconName = ReadAllTables.Instance.PassiveSkillTables[sklid2].ICON;
            string r_talentvalue = string.Empty;
            // IsPercentage 0 shows the value truncated to an integer. Any other value shows it
            // times 100 with a percent sign, so 0.15 reads as 15%.
            int isTure = ReadAllTables.Instance.PassiveSkillTables[sklid2].IsPercentage;
            if (isTure == 0)
            {
                int r_talent_value = (int)ReadAllTables.Instance.PassiveSkillTables[sklid2].Value;
                r_talentvalue += string.Empty + r_talent_name + r_talent_value + string.Empty;
            }
            else
            {
                float r_talent_value = ReadAllTables.Instance.PassiveSkillTables[sklid2].Value * 100;
                r_talentvalue += string.Empty + r_talent_name + r_talent_value + "%";
            }
            QRoleUICtrl.Instance.SetSkill2(sklid2, 0, r_talentvalue, iconName);
        }
        else          //已购买
        {
            int curOrder = GetRoleLeveOrder(roleid, curLevel);
            int skld2 = ReadAllTables.Instance.RoleLevelTables[curOrder].Skill2;       //技能id
            string r_talent_name = ReadAllTables.Instance.PassiveSkillTables[skld2].Name;
            string iconName = ReadAllTables.Instance.PassiveSkillTables[skld2].ICON;
            int topLevel = ReadAllTables.Instance.RoleTables[roleid].TopLevel;
            //技能滚动条的值
            float skillSlider = (float)curLevel / (float)topLevel;
            string r_talentvalue = string.Empty;
            int isTure = ReadAllTables.Instance.PassiveSkillTables[skld2].IsPercentage;
            if (isTure == 0)
            {
                int r_talent_value = (int)ReadAllTables.Instance.PassiveSkillTables[skld2].Value;
                int next_skll2 = ReadAllTables.Instance.PassiveSkillTables[skld2].NextSkillID;
                // A NextSkillID of 0 ends the chain; otherwise the next skill's value is appended
                // as "→(+next)" so the player sees what upgrading gives.
                if (next_skll2 != 0)
                {
                    int next_r_talent_value = (int)ReadAllTables.Instance.PassiveSkillTables[next_skll2].Value;
                    r_talentvalue += string.Empty + r_talent_name + r_talent_value + "→(+" + next_r_talent_value + ")";
                }
                else
                    r_talentvalue += string.Empty + r_talent_name + r_talent_value + string.Empty;
            }
            else
            {
                float r_talent_value = ReadAllTables.Instance.PassiveSkillTables[skld2].Value * 100;
                int next_skll2 = ReadAllTables.Instance.PassiveSkillTables[skld2].NextSkillID;
                if (next_skll2 != 0)
                {
                    float next_r_talent_value = ReadAllTables.Instance.PassiveSkillTables[next_skll2].Value * 100;
                    r_talentvalue += string.Empty + r_talent_name + r_talent_value + "%→(+" + next_r_talent_value + "%)";
                }
                else
                    r_talentvalue += string.Empty + r_talent_name + r_talent_value + "%";
            }
            QRoleUICtrl.Instance.SetSkill2(skld2, skillSlider, r_talentvalue, iconName);
        }
	}

	public void SetRoleLevel(int roleid)
	{
		// The shown level is at least 1, because unowned roles report -1.
		int curLevel=QRoleData.Instance.GetRoleLevel(roleid);
		int topLevel = ReadAllTables.Instance.RoleTables[roleid].TopLevel;
		if(curLevel < 1)
        {
        	QRoleUICtrl.Instance.SetRoleLevel(1);
        	
        }
        else
        {
        	QRoleUICtrl.Instance.SetRoleLevel(curLevel);
        }
		// Unowned roles show the purchase price; owned roles show the level-up price or the
		// full-level state.
		if(curLevel<1)
        {
            SetRoleBuyPrice(roleid);
        }
        else
        {
            SetRoleLevelUpPrice(roleid, curLevel);
        }


	}
	/// <summary>
	/// Sends the ID column of the centered role's RoleTables row, whereas LevelUpRole sends the
	/// 1-based role id directly.
	/// </summary>
	public void BuyRole()
	{
        int roleid=BasePlayerCircle.Instance.GetCenterPlayerID()+1;
        int tableid = ReadAllTables.Instance.RoleTables[roleid].ID;
        QRoleNet.m_Instance.SendBuyRole(tableid);
		
		UnityEngine.Debug.Log("Buy");
	}

	public void LevelUpRole()
	{
        int roleid = BasePlayerCircle.Instance.GetCenterPlayerID() + 1;
        QRoleNet.m_Instance.SendLevelUpRole(roleid);
	}

	/// <summary>
	/// Requests the centered role as current; QRoleNet stores the id and applies it only on a
	/// result 0 reply.
	/// </summary>
	public void SetRole()
	{
		int center_id=BasePlayerCircle.Instance.GetCenterPlayerID()+1;
		QRoleNet.m_Instance.SendCurRole(center_id);
	}
	/// <summary>
	/// The purchase price comes from the equipment row linked by the role's EquipID. Currency 0
	/// shows coins, 1 shows diamonds, and any other value leaves the price display untouched.
	/// </summary>
	public void SetRoleBuyPrice(int rid)
	{
        InitRoleUIChange();
        int equipId = ReadAllTables.Instance.RoleTables[rid].EquipID;
        int moneyType = ReadAllTables.Instance.EquipTables[equipId].Currency;
        int price = ReadAllTables.Instance.EquipTables[equipId].Price;
        if (moneyType == 0)
        {
            QRoleUICtrl.Instance.SetCoin(price);
        }
        else if (moneyType == 1)
        {
            QRoleUICtrl.Instance.SetDiamond(price);
        }
	}
	
	/// <summary>
	/// Scans RoleLevelTables for the row whose ID equals the role id and whose LV equals the level,
	/// and returns its Order, which callers then use as the key into the same table. If no row
	/// matches, 1 is returned, so callers read the row keyed 1.
	/// </summary>
	public int GetRoleLeveOrder(int rId,int rlevel)
	{
        int Order = 1;
        foreach (int key in ReadAllTables.Instance.RoleLevelTables.Keys)
        {
            if (ReadAllTables.Instance.RoleLevelTables[key].ID == rId && ReadAllTables.Instance.RoleLevelTables[key].LV == rlevel)
            {
                Order = ReadAllTables.Instance.RoleLevelTables[key].Order;
                break;
            }
        }
		return Order;
	}
	
	/// <summary>
	/// Below TopLevel, the price is read from the current level's row. At or above TopLevel, the
	/// full-level state is shown and no price is set.
	/// </summary>
	public void SetRoleLevelUpPrice(int rid,int lv)
	{
        int rTopLevel = ReadAllTables.Instance.RoleTables[rid].TopLevel;
        if (lv < rTopLevel)
        {
            RoleBuyUIChange(rid);
            int curRoleOrder = GetRoleLeveOrder(rid, lv);
            int moneyType = ReadAllTables.Instance.RoleLevelTables[curRoleOrder].Currency;
            int price = ReadAllTables.Instance.RoleLevelTables[curRoleOrder].UpgradePrice;
            if (moneyType == 0)
            {
                QRoleUICtrl.Instance.SetCoin(price);
            }
            else if (moneyType == 1)
            {
                QRoleUICtrl.Instance.SetDiamond(price);
            }
        }
        else
        {
            RoleFullLevelUIChange(rid);
        }

	}

    /// <summary>
    /// Shows the buy panel and locks the tab of the centered role, taking the id from the circle
    /// rather than from a parameter.
    /// </summary>
    public void InitRoleUIChange()
    {
        QRoleUICtrl.Instance.RoleBuyBtn.SetActive(true);
        QRoleUICtrl.Instance.mRoleLevelUp.SetActive(false);      
        int roleId = BasePlayerCircle.Instance.GetCenterPlayerID() + 1;
        SelectTabs.Instance.SetLock(roleId);
        QRoleUICtrl.Instance.mRoleBuy.SetActive(true);
        QRoleUICtrl.Instance.OnceFullLevel.SetActive(false);
        QRoleUICtrl.Instance.RoleFullLevel.SetActive(false);

    }

    /// <summary>
    /// Shows the level-up panel for an owned role and unlocks its tab.
    /// </summary>
    public void RoleBuyUIChange(int roleid)
    {
        QRoleUICtrl.Instance.RoleBuyBtn.SetActive(true);
        SelectTabs.Instance.SetUnLock(roleid);
        QRoleUICtrl.Instance.mRoleBuy.SetActive(false);
        QRoleUICtrl.Instance.mRoleLevelUp.SetActive(true);
        QRoleUICtrl.Instance.OnceFullLevel.SetActive(false);
        QRoleUICtrl.Instance.RoleFullLevel.SetActive(false);
    }
    
    /// <summary>
    /// Hides both buy and level-up controls and shows the full-level marker.
    /// </summary>
    public void RoleFullLevelUIChange(int roleid)
    {
        SelectTabs.Instance.SetUnLock(roleid);
        QRoleUICtrl.Instance.RoleBuyBtn.SetActive(false);
        QRoleUICtrl.Instance.mRoleLevelUp.SetActive(false);
        QRoleUICtrl.Instance.OnceFullLevel.SetActive(false);
        QRoleUICtrl.Instance.RoleFullLevel.SetActive(true);
    }


	/// <summary>
	/// Returns the screen to the role and parts saved in PlayerClothData. Centering needs RoleId -
	/// 1 because the circle is 0-based; after that, the panels, selection and model parts are
	/// restored and every model is confirmed.
	/// </summary>
	public void ClothRestore()
	{
		BasePlayerCircle.Instance.SetUsedPlayerCenterPosition(PlayerClothData.RoleId - 1);
        SetRoleInfo(PlayerClothData.RoleId);
		ChangeBuyManage.Instance.SetRestoreSelect();
        
        SetRoleModelRestore();
        
        QRoleUICtrl.Instance.SetClear();
        RoleModelConfirm();
	}
	/// <summary>
	/// Reapplies the stored head, cloth and pants of the current role to the centered model.
	/// GetCurRolesI falls back to index 0 if the current role is not in the list.
	/// </summary>
	public void SetRoleModelRestore()
	{
        int roleindex = QRoleNet.m_Instance.GetCurRolesI();
        Role.models[BasePlayerCircle.Instance.CenterPlayerID].ChangePart(BasePlayerCircle.Instance.GetCenterPlayer(), Role.models[BasePlayerCircle.Instance.CenterPlayerID].pathName, QRoleData.Roles[roleindex].HeadId);
        Role.models[BasePlayerCircle.Instance.CenterPlayerID].ChangePart(BasePlayerCircle.Instance.GetCenterPlayer(), Role.models[BasePlayerCircle.Instance.CenterPlayerID].pathName, QRoleData.Roles[roleindex].ClothId);
        Role.models[BasePlayerCircle.Instance.CenterPlayerID].ChangePart(BasePlayerCircle.Instance.GetCenterPlayer(), Role.models[BasePlayerCircle.Instance.CenterPlayerID].pathName, QRoleData.Roles[roleindex].PantsId);
        UnityEngine.Debug.Log(QRoleNet.m_Instance.GetCurRolesI() + "--" + roleindex + "--" + QRoleData.Roles[roleindex].HeadId + 
            "--" + QRoleData.Roles[roleindex].ClothId + "--" + QRoleData.Roles[roleindex].PantsId);
	}

    /// <summary>
    /// Confirms models 0 through m_RoleNum - 1, so Role.models must hold at least m_RoleNum
    /// entries.
    /// </summary>
    public void RoleModelConfirm()
    {
        for (int i = 0; i < ReadAllTables.Instance.m_RoleNum; i++)
            Role.models[i].Confirm();
    }
	/// <summary>
	/// Puts a head part on the centered model by passing the part id straight to ChangePart;
	/// SetModelCloth and SetModelPants do the same for their parts.
	/// </summary>
	public void SetModelHead(int head)
	{
        Role.models[BasePlayerCircle.Instance.CenterPlayerID].ChangePart(BasePlayerCircle.Instance.GetCenterPlayer(), Role.models[BasePlayerCircle.Instance.CenterPlayerID].pathName, head);
	}
	public void SetModelCloth(int cloth)
	{
        Role.models[BasePlayerCircle.Instance.CenterPlayerID].ChangePart(BasePlayerCircle.Instance.GetCenterPlayer(), Role.models[BasePlayerCircle.Instance.CenterPlayerID].pathName, cloth);
	}
	public void SetModelPants(int pants)
	{
        Role.models[BasePlayerCircle.Instance.CenterPlayerID].ChangePart(BasePlayerCircle.Instance.GetCenterPlayer(), Role.models[BasePlayerCircle.Instance.CenterPlayerID].pathName, pants);
	}
}
