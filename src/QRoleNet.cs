/*
 * Sends role buy, level-up and set-current requests to the server as JSON objects carrying an id,
 * and handles the matching replies by updating QRoleData, the money display, PlayerClothData and
 * the role screen. The handlers are registered in the constructor, so they exist only once
 * m_Instance has been read. Buy and level-up show a network loading overlay that their reply
 * handlers hide. Set-current records the requested role in m_WantUseRoleId and applies it only
 * when the reply reports success; reply results are numeric codes with 0 meaning success.
 */
using UnityEngine;
using MyNet;
using ALLGameTables;
class QRoleNet
{
    public bool IsBuyRoleSuccess=false;
    public int CenterRoleEquipID = -1;
    public int CenterRoleId = -1;
    private static QRoleNet _instance = null;
    public static QRoleNet m_Instance
    {
        get
        {
            if (_instance == null)
                _instance = new QRoleNet();
            return _instance;
        }
    }
    private int m_wantBuyRoleId = -1;
    private int m_WantUseRoleId = -1;
    public bool IsZB = false;
    /// <summary>
    /// Runs once through the lazy m_Instance getter and binds each route name to its reply handler.
    /// </summary>
    public QRoleNet()
    {
        GameMsgHandler.Instance.AddCustomHandler("gamelogic.role.buy", ReceiveRolePurchase);
        GameMsgHandler.Instance.AddCustomHandler("gamelogic.role.levelup", ReceiveRoleLevelUp);
        GameMsgHandler.Instance.AddCustomHandler("gamelogic.role.setCurrent", ReceiveCurrentRole);
    }

    public void SendBuyRole(int Id)
    {
        JSONObject j = new JSONObject(JSONObject.Type.OBJECT);
        j.AddField("id", Id);

        SocketClient.Instance.RequestAsyn("gamelogic.role.buy", j);

        // The overlay stays up until ReceiveRolePurchase hides it.
        UIMgr.Instance.ShowNetLoading();
    }
    public void SendLevelUpRole(int Id)
    {
        JSONObject j = new JSONObject(JSONObject.Type.OBJECT);
        j.AddField("id", Id);

        SocketClient.Instance.RequestAsyn("gamelogic.role.levelup", j);
		UnityEngine.Debug.Log("roleid"+Id);
		 UIMgr.Instance.ShowNetLoading();
    }
    public void SendCurRole(int Id)
    {
        // Remembered so that ReceiveCurrentRole knows which role to apply, because that handler
        // does not read an id from the reply.
        m_WantUseRoleId = Id;
        JSONObject j = new JSONObject(JSONObject.Type.OBJECT);
        j.AddField("id", Id);

        SocketClient.Instance.RequestAsyn("gamelogic.role.setCurrent", j);
    }
    //返回购买信息
    private void ReceiveRolePurchase(int cmd, SimpleJSON.JSONNode j)
    {
        // Hidden first so that every outcome, including a reply with no result, clears the
        // overlay.
        UIMgr.Instance.HideNetLoading();
        if (j.HasField("result"))
        {
            int result = j.GetField("result").n;
			UnityEngine.Debug.Log("receivebuy"+result);
            // The buy panel closes for every result code.
            QRoleUICtrl.Instance.RoleBuy.SetActive(false);
            if (result == 0)
            {
                if (j.HasField("item"))
                {
                    SimpleJSON.JSONNode item = j.GetField("item");
                    // All four item fields must be present; otherwise a success result changes
                    // nothing beyond closing the panel.
                    if (item.HasField("role_id") && item.HasField("expire_time") &&
                        item.HasField("forever") && item.HasField("level"))
                    {
                        int roleId = item.GetField("role_id").n;
                        int expeireTime = item.GetField("expire_time").n;
                        int forever = item.GetField("forever").n;         //1表示永久
                        int level = item.GetField("level").n;

                        int headid = -1, clothid = -1, pantsid = -1;
                        // Picks default parts for the new role: part 1 is head, 2 is cloth and 4
                        // is pants. The last match wins and -1 means none, matching the QRoleData
                        // default lookups.
                        foreach (int key in ReadAllTables.Instance.ItemTablesForever.Keys)
                        {
                            if (ReadAllTables.Instance.ItemTablesForever[key].Role == roleId)
                            {
                                if (ReadAllTables.Instance.ItemTablesForever[key].Part == 1)
                                    headid = ReadAllTables.Instance.ItemTablesForever[key].ID;
                                if (ReadAllTables.Instance.ItemTablesForever[key].Part == 2)
                                    clothid = ReadAllTables.Instance.ItemTablesForever[key].ID;
                                if (ReadAllTables.Instance.ItemTablesForever[key].Part == 4)
                                    pantsid = ReadAllTables.Instance.ItemTablesForever[key].ID;

                            }
                        }
                        QRoleData.Instance.SetRole(roleId,expeireTime,forever,level,headid,clothid,pantsid);
                        //设置显示  
                        QRoleCtrl.m_pInstance.SetRoleInfo(roleId);

                        // Balances in the reply override the locally known totals; a missing field
                        // keeps the current total.
                        int oldcoin = ScoreMgr.Instance.GetTotalCoin();
                        int old_daibi = ScoreMgr.Instance.GetTotalDaibi();
                        if (j.HasField("coin"))
                            oldcoin = j.GetField("coin").n;
                        if (j.HasField("diamond"))
                            old_daibi = j.GetField("diamond").n;
                        MoneyControl.Instance.SetMoneyShow(oldcoin, old_daibi);
                        NoticeWindowsController.Instance.ShowTips("购买成功!");
                        
                        // A purchase makes the bought role current locally without a separate
                        // set-current request.
                        m_WantUseRoleId = roleId;
                        Player.MainPlayer.setRole(m_WantUseRoleId);
                        Role.curRoleID = m_WantUseRoleId;
                        
                        PlayerClothData.RoleId = Role.curRoleID;

                        // GetCurRolesI finds the new role because the SetRole call above has
                        // already added it to the list.
                        int cur_index = QRoleNet.m_Instance.GetCurRolesI();
                        PlayerClothData.Role_CurHeadId = QRoleData.Roles[cur_index].HeadId;
                        PlayerClothData.Role_CurClothId = QRoleData.Roles[cur_index].ClothId;
                        PlayerClothData.Role_CurPantsId = QRoleData.Roles[cur_index].PantsId;
						
						
                        BasePlayerCircle.Instance.DoChooseAction();
						
						
						
                    }
                }
            }
            // Purchase codes are 1 for an unknown role, 2 for too few diamonds and 3 for too few
            // coins; the level-up reply numbers these differently.
            if(result == 1)
            {
                NoticeWindowsController.Instance.ShowTips("角色不存在!");
            }
            if (result == 2)
            {
                QRoleUICtrl.Instance.SetDiamondTipsShow("钻石不足,请充值后再试！");
            }
            if (result == 3)
			{
                QRoleUICtrl.Instance.SetCoinTipsShow("金币不足，请充值后再试！");
			}
        }
        else
        {
            NoticeWindowsController.Instance.ShowTips("购买失败!");
        }
    }
    //返回升级信息
    private void ReceiveRoleLevelUp(int cmd, SimpleJSON.JSONNode j)
    {
        UIMgr.Instance.HideNetLoading();
        if (j.HasField("result"))
        {
            int result = j.GetField("result").n;
            UnityEngine.Debug.Log("receivelevelup"+result);
            if (result == 0)
            {

                SoundManager.instance.PlayingSound("LevelUp");
                // The reply does not name the role, so the level-up is applied to whichever role
                // is centered when the reply arrives.
                int rid = BasePlayerCircle.Instance.GetCenterPlayerID() + 1;
                int level = QRoleData.Instance.RoleLevelUp(rid);
                // Success feedback runs only when the new level is within TopLevel.
                if (QRoleData.Instance.SetRole(rid, level))
                {
                    NoticeWindowsController.Instance.ShowTips("升级成功!");
                    // The first time, the effect object is activated; later times replay its
                    // ParticleSystem.
                    if (!QRoleUICtrl.Instance.LeveUpEffect.activeSelf)
                        QRoleUICtrl.Instance.LeveUpEffect.SetActive(true);
                    else
                        QRoleUICtrl.Instance.LeveUpEffect.GetComponent<ParticleSystem>().Play();
					UnityEngine.Debug.Log("rolelevel"+level);
                    QRoleCtrl.m_pInstance.SetRoleInfo(rid);                
                    int oldcoin = ScoreMgr.Instance.GetTotalCoin();
                    int old_daibi = ScoreMgr.Instance.GetTotalDaibi();
                    if (j.HasField("coin"))
                        oldcoin = j.GetField("coin").n;
                    if (j.HasField("diamond"))
                        old_daibi = j.GetField("diamond").n;
                    MoneyControl.Instance.SetMoneyShow(oldcoin, old_daibi);
                    BasePlayerCircle.Instance.DoLevelUpAction();
                }
            }
            // Level-up codes are 1 for an unknown role, 2 for already at top level, 3 for too few
            // diamonds and 4 for too few coins.
            if (result == 1)
            {
                NoticeWindowsController.Instance.ShowTips("角色不存在!");
            }
            if (result == 2)
            {
                NoticeWindowsController.Instance.ShowTips("已满级!");           
                QRoleCtrl.m_pInstance.RoleFullLevelUIChange(BasePlayerCircle.Instance.GetCenterPlayerID() + 1);
            }
            if (result == 3)
            {
				QRoleUICtrl.Instance.SetDiamondTipsShow("钻石不足，请充值后再试！");
			}
            if (result == 4)
            {
				QRoleUICtrl.Instance.SetCoinTipsShow("金币不足，请充值后再试！");
			}
        }
        else
        {
            NoticeWindowsController.Instance.ShowTips("升级失败!");
        }
    }
	/// <summary>
	/// There is no overlay to hide, since SendCurRole never shows one. On success, the requested
	/// role becomes current and its saved parts are copied to PlayerClothData; on failure, the
	/// pending id is cleared.
	/// </summary>
	private void ReceiveCurrentRole(int cmd, SimpleJSON.JSONNode j)
    {
        if (j.HasField("result"))
        {
            int result = j.GetField("result").n;
            if (result == 0)
            {
                Player.MainPlayer.setRole(m_WantUseRoleId);
                Role.curRoleID = m_WantUseRoleId;
                PlayerClothData.RoleId = Role.curRoleID;

                int cur_index = QRoleNet.m_Instance.GetCurRolesI();
                PlayerClothData.Role_CurHeadId = QRoleData.Roles[cur_index].HeadId;
                PlayerClothData.Role_CurClothId = QRoleData.Roles[cur_index].ClothId;
                PlayerClothData.Role_CurPantsId = QRoleData.Roles[cur_index].PantsId;
					
				BasePlayerCircle.Instance.DoChooseAction();
                PlayerMessage.Instance.mRole_id = PlayerClothData.RoleId;
            }
            else
            {
                m_WantUseRoleId = -1;
            }
        }
    }

    /// <summary>
    /// Gives the index in QRoleData.Roles of Role.curRoleID and returns 0 when it is absent, which
    /// cannot be told apart from the first entry.
    /// </summary>
    public int GetCurRolesI()
    {
        int index = 0;
        for (int i = 0; i < QRoleData.Roles.Count; ++i)
        {
            if (QRoleData.Roles[i].I_RoleId == Role.curRoleID)
            {
                index = i;
                return index;
            }
        }
        return index;
    }

    /// <summary>
    /// Gives the index of the centered role's entry, comparing against CenterPlayerID + 1 because
    /// role ids are 1-based; returns -1 when that role is not owned.
    /// </summary>
    public int GetCenterPlayerI()
    {
        int index = -1;
        for (int i = 0; i < QRoleData.Roles.Count; ++i)
        {
            if (QRoleData.Roles[i].I_RoleId == BasePlayerCircle.Instance.CenterPlayerID+1)
            {
                index = i;
                return index;
            }
        }
        return index;
    }
}
