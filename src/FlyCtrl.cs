/*
 * Drives the vehicle info panel and the shop buttons from the selected tile. SetFlySelectByIndex
 * moves the highlight and stores the tile in FlyData.Instance.mItem. The buy, upgrade, equip and
 * unequip handlers read that tile to build their FlyNet requests. SetInfo picks the panel state
 * from the owned level: not owned shows the buy price at level 1, owned below the top level shows
 * the upgrade price, and at the top level shows the full-level panel. Every state change also
 * refreshes the equip and unequip buttons and the equipped mark on each tile by comparing IDs with
 * FlyData.Instance.cur_FlyId.
 */
using UnityEngine;
using System.Collections.Generic;


class FlyCtrl
{
    /// <summary>
    /// Created on first access to Instance; nothing here ever resets it.
    /// </summary>
    private static FlyCtrl _instance = null;

    public static FlyCtrl Instance 
    {
        get 
        {
            if (_instance == null)
            {
                _instance = new FlyCtrl();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Index of the highlighted tile; it starts at 0, matching the first tile FlyCreateBigItem
    /// selects.
    /// </summary>
    int m_pShowIndex = 0;
    public void SetFlySelectByIndex(int _index)
    {
        // Clears the old highlight before setting the new one. Both indexes must lie inside
        // mFlyObjLists or the list indexer throws.
        if (FlyData.mFlyObjLists[m_pShowIndex] != null)
        {
            FlySmallItem item0 = FlyData.mFlyObjLists[m_pShowIndex].GetComponent<FlySmallItem>();
            if (item0)
            {
                item0.CalcelSelected();
            }
        }

        if (FlyData.mFlyObjLists[_index] != null)
        {
            FlySmallItem item = FlyData.mFlyObjLists[_index].GetComponent<FlySmallItem>();
            if (item)
            {
                item.SetSelected();
                // mItem changes only when the new slot has a FlySmallItem; otherwise the action
                // buttons still act on the previously stored tile.
                FlyData.Instance.mItem = item;
            }
        }

        m_pShowIndex = _index;
        CreateFly.Instance.CurFlySlowBig(m_pShowIndex);
    }

    /// <summary>
    /// 第一次进入购买界面，需要设置第一个座驾信息
    /// </summary>
    /// <param name="smallItem"></param>
    public void SetInfo(FlySmallItem smallItem)
    {
        // A null tile leaves the whole panel unchanged.
        if (smallItem)
        {
            // Name and description IDs are keys into TextTables, and the Chinese column is shown
            // as-is.
            int nameStrID = smallItem.GetNameID();
            string name = ALLGameTables.ReadAllTables.Instance.TextTables[nameStrID].Chinese;
            FlyUICtrl.m_pInstance.SetName(name);

            int DesStrid = smallItem.GetDesID();
            string Des = ALLGameTables.ReadAllTables.Instance.TextTables[DesStrid].Chinese;
            FlyUICtrl.m_pInstance.SetDescription(Des);

            int rId = smallItem.GetFlyID();
            // GetCarLevel returns −1 for a vehicle not in the owned list, so any level below 1
            // means not owned.
            int rLv = FlyData.Instance.GetCarLevel(rId);
            if (rLv < 1)
            {
                SetFlyBuyPrice(smallItem);
                // An unowned vehicle is previewed as level 1.
                FlyUICtrl.m_pInstance.SetFlyLevel(1);
            }
            else
            {
                // Owned: the price and the level shown are both for the current level.
                SetFlyLevelUpPrice(smallItem, rLv);
                FlyUICtrl.m_pInstance.SetFlyLevel(rLv);
            }

            SetFlySkill1(smallItem);
            SetFlySkill2(smallItem);
        }
    }

    public void SetFlySkill1(FlySmallItem smallItem)
    {
        int rId = smallItem.GetFlyID();
        int rlevel = FlyData.Instance.GetCarLevel(rId);
        if(rlevel < 1)
        {
            // Not owned: skills come from the level-1 row, with progress 0 and no next-level
            // preview.
            int order = GetFlyLeveOrder(rId, 1);
            int Skill1ID = ALLGameTables.ReadAllTables.Instance.CarLevelTables[order].Skill1;
            // Skill ID 0 means the row has no first skill; the UI then gets ID 0 with null text
            // and icon.
            if (Skill1ID == 0)
            {
                FlyUICtrl.m_pInstance.SetSkill1(Skill1ID, 0, null, null);
                return;
            }
            string skill1Name = ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[Skill1ID].Name;
            string skill1Icon = ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[Skill1ID].ICON;
            string sk = string.Empty;
            // IsPercentage 0 shows the raw value. Any other value multiplies by 100 and adds a
            // percent sign, so 0.5 shows as "50%".
            int desValue = ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[Skill1ID].IsPercentage;
            if (desValue == 0)
            {
                float value = ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[Skill1ID].Value;
                sk = skill1Name + value;
            }
            else
            {
                float value = ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[Skill1ID].Value*100;
                sk = skill1Name + value + "%";
            }
            FlyUICtrl.m_pInstance.SetSkill1(Skill1ID, 0 , sk, skill1Icon);
        }
        else
        {
            // Owned: the skill comes from the current level's row.
            int order = GetFlyLeveOrder(rId, rlevel);
            int Skill1ID = ALLGameTables.ReadAllTables.Instance.CarLevelTables[order].Skill1;
            if (Skill1ID == 0)
            {
                FlyUICtrl.m_pInstance.SetSkill1(Skill1ID, 0, null, null);
                return;
            }
            string skill1Name = ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[Skill1ID].Name;
            string skill1Icon = ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[Skill1ID].ICON;

            int topLevel = ALLGameTables.ReadAllTables.Instance.CarTables[rId].TopLevel;
            // Progress is level over top level: level 3 of 10 gives 0.3.
            float value0 = (float)rlevel / topLevel;

            string str2 = string.Empty;
            int desValue = ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[Skill1ID].IsPercentage;
            if (desValue == 0)
            {
                float value = ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[Skill1ID].Value;
                // A non-zero NextSkillID appends the next skill's value, so values 5 and 8 give
                // the name followed by "5→(+8)".
                int NextSkill = ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[Skill1ID].NextSkillID;
                if (NextSkill != 0)
                {
                    float value2 = ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[NextSkill].Value;
                    str2 = skill1Name + value + "→(+"  + value2 +")";
                }
                else
                {
                    str2 = skill1Name + value;
                }
            }
            else
            {
                float value = ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[Skill1ID].Value * 100;
                int NextSkill = ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[Skill1ID].NextSkillID;
                if (NextSkill != 0)
                {
                    float value2 = ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[NextSkill].Value*100;
                    // The percentage form of the preview: 0.5 and 0.75 give the name followed by
                    // "50%→ (+75%)".
                    str2 = skill1Name + value + "%→ (+" + value2 + "%)";
                }
                else
                {
                    str2 = skill1Name + value + "%";
                }
            }
            FlyUICtrl.m_pInstance.SetSkill1(Skill1ID, value0, str2, skill1Icon);
        }
    }

    /// <summary>
    /// Same steps as SetFlySkill1, reading the Skill2 column and passing the result to SetSkill2.
    /// </summary>
    public void SetFlySkill2(FlySmallItem smallItem)
    {
        int rId = smallItem.GetFlyID();
        int rlevel = FlyData.Instance.GetCarLevel(rId);
        if (rlevel < 1)
        {
            int order = GetFlyLeveOrder(rId, 1);
            int Skill2ID = ALLGameTables.ReadAllTables.Instance.CarLevelTables[order].Skill2;
            if (Skill2ID == 0)
            {
                FlyUICtrl.m_pInstance.SetSkill2(Skill2ID, 0, null, null);
                return;
            }
            string skill2Name = ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[Skill2ID].Name;
            string skill2Icon = ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[Skill2ID].ICON;
            string sk = string.Empty;
            int desValue = ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[Skill2ID].IsPercentage;
            if (desValue == 0)
            {
                float value = ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[Skill2ID].Value;
                sk = skill2Name + value;
            }
            else
            {
                float value = ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[Skill2ID].Value * 100;
                sk = skill2Name + value + "%";
            }
            FlyUICtrl.m_pInstance.SetSkill2(Skill2ID, 0, sk, skill2Icon);
        }
        else
        {
            int order = GetFlyLeveOrder(rId, rlevel);
            int Skill2ID = ALLGameTables.ReadAllTables.Instance.CarLevelTables[order].Skill2;
            if (Skill2ID == 0)
            {
                FlyUICtrl.m_pInstance.SetSkill2(Skill2ID, 0, null, null);
                return;
            }
            string skill2Name = ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[Skill2ID].Name;
            string skill2Icon = ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[Skill2ID].ICON;

            int topLevel = ALLGameTables.ReadAllTables.Instance.CarTables[rId].TopLevel;
            float value0 = (float)rlevel / topLevel;


            string str = string.Empty;
            int desValue = ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[Skill2ID].IsPercentage;
            if (desValue == 0)
            {
                float value = ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[Skill2ID].Value;
                int NextSkill = ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[Skill2ID].NextSkillID;
                if (NextSkill != 0)
                {
                    float value2 = ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[NextSkill].Value;
                    str = skill2Name + value + "→(+"  + value2 +")";
                }
                else
                {
                    str = skill2Name + value;
                }
            }
            else
            {
                float value = ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[Skill2ID].Value * 100;
                int NextSkill = ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[Skill2ID].NextSkillID;
                if (NextSkill != 0)
                {
                    float value2 = ALLGameTables.ReadAllTables.Instance.PassiveSkillTables[NextSkill].Value*100;
                    str =skill2Name + value + "%→ (+" + value2 + "%)";
                }
                else
                {
                    str = skill2Name + value + "%";
                }
            }
            FlyUICtrl.m_pInstance.SetSkill2(Skill2ID, value0, str, skill2Icon);
        }
    }
    #region Button online
    /// <summary>
    /// 购买座驾
    /// </summary>
    public void BuyFly()
    {
        // mItem stays null until a tile is assigned to it, for example by SetFlySelectByIndex;
        // with no selection no request is sent.
        if (FlyData.Instance.mItem)
        {
            FlyNet.m_Instance.SendBuyFly(FlyData.Instance.mItem.GetFlyID());
        }
    }

    /// <summary>
    /// 升级座驾
    /// </summary>
    public void FlyLevelUp()
    {
        // Sends only the vehicle ID; this method does not raise the level held in FlyData.
        if (FlyData.Instance.mItem)
        {
            FlyNet.m_Instance.SendLevelUpFly(FlyData.Instance.mItem.GetFlyID());
        }
    }

    /// <summary>
    /// 穿上
    /// </summary>
    public void FlyUse()
    {
        // Sends the selected vehicle's ID; cur_FlyId is not changed here, so tile marks stay as
        // they are until it changes.
        if (FlyData.Instance.mItem)
        {
            FlyNet.m_Instance.SendCurFly(FlyData.Instance.mItem.GetFlyID());
        }
    }

    /// <summary>
    /// 卸载
    /// </summary>
    public void FlyUnload()
    {
       // −1 matches cur_FlyId's starting value, so no tile ID compares equal to it.
       FlyNet.m_Instance.SendCurFly(-1);
    }
    #endregion
    /// <summary>
    /// 设置购买价格，该方法需要被设置一次，可在选择item时触发.在设置时切换到购买UI
    /// </summary>
    /// <param name="smallItem"></param>
    public void SetFlyBuyPrice(FlySmallItem smallItem)
    {
        // SmallItem must be non-null here, because InitFlyUIChange passes it to SetUseOrUnload,
        // which calls GetFlyID on it.
        InitFlyUIChange(smallItem);

        // Price and currency come from the equipment row named by the tile's equip ID. Currency 0
        // writes the price with SetCoin and 1 with SetDiamond; any other value writes no price.
        int eqid = smallItem.GetFlyEquipID();
        int curre = ALLGameTables.ReadAllTables.Instance.EquipTables[eqid].Currency;
        int price = ALLGameTables.ReadAllTables.Instance.EquipTables[eqid].Price;
        if (curre == 0)
        {
            FlyUICtrl.m_pInstance.SetCoin(price);
        }else if(curre == 1)
        {
            FlyUICtrl.m_pInstance.SetDiamond(price);
        }
    }

    /// <summary>
    /// 根据rid,rlevel 获取相对应CSV中order
    /// </summary>
    /// <param name="rId"></param>
    /// <param name="rlevel"></param>
    /// <returns></returns>
    public int GetFlyLeveOrder(int rId, int rlevel)
    {
        // Linear scan over every row, where the first row matching both ID and LV wins. With no
        // match the result falls back to order 1.
        int order = 1;
        foreach (int js in ALLGameTables.ReadAllTables.Instance.CarLevelTables.Keys)
        {
            if (ALLGameTables.ReadAllTables.Instance.CarLevelTables[js].ID == rId && ALLGameTables.ReadAllTables.Instance.CarLevelTables[js].LV == rlevel)
            {
                // Callers use the returned Order as the key into CarLevelTables.
                order = ALLGameTables.ReadAllTables.Instance.CarLevelTables[js].Order;
                break;
            }
        }
        return order;
    }

    /// <summary>
    /// 设置升级价格，在设置时切换到 升级UI状态
    /// </summary>
    /// <param name="smallItem"></param>
    public void SetFlyLevelUpPrice(FlySmallItem smallItem,int lv)
    {
        int mtopLevel = ALLGameTables.ReadAllTables.Instance.CarTables[smallItem.GetFlyID()].TopLevel;
        // Below the top level, shows the upgrade layout and the price; at or above it, shows the
        // full-level layout with no price. With top level 10, level 9 shows a price and level 10
        // shows full level.
        if (lv < mtopLevel)
        {
            FlyBuyUIChange(smallItem);
            int rid = smallItem.GetFlyID();
            int rlevel = lv;
            int order = GetFlyLeveOrder(rid, rlevel);

            // Upgrade cost comes from the current level's row, so a vehicle at level 4 uses the
            // row with LV 4.
            int curre = ALLGameTables.ReadAllTables.Instance.CarLevelTables[order].Currency;
            int price = ALLGameTables.ReadAllTables.Instance.CarLevelTables[order].UpgradePrice;
            if (curre == 0)
            {
                FlyUICtrl.m_pInstance.SetCoin(price);
            }
            else if (curre == 1)
            {
                FlyUICtrl.m_pInstance.SetDiamond(price);
            }
        }
        else
        {
            FlyFullLevelUIChange(smallItem);
        }
    }
    /// <summary>
    /// 切换到购买UI状态
    /// </summary>
    public void InitFlyUIChange(FlySmallItem SmallItem)
    {
        // Buy layout: only the buy group is visible and the equip button is hidden.
        FlyUICtrl.m_pInstance.m_pObjFlyLevelUp.SetActive(false);
        FlyUICtrl.m_pInstance.m_pObjFlyBuy.SetActive(true);
        FlyUICtrl.m_pInstance.FullLevel.SetActive(false);
        FlyUICtrl.m_pInstance.m_pObjFlyUse.SetActive(false);
        // SmallItem must be non-null, because SetUseOrUnload calls GetFlyID on it.
        SetUseOrUnload(SmallItem);
        if (SmallItem)
        {
            SmallItem.SetLock();
        }
    }

    public void FlyBuyUIChange(FlySmallItem SmallItem)
    {
        // Upgrade layout: the level-up group and the equip button are visible.
        FlyUICtrl.m_pInstance.m_pObjFlyBuy.SetActive(false);
        FlyUICtrl.m_pInstance.m_pObjFlyLevelUp.SetActive(true);
        FlyUICtrl.m_pInstance.FullLevel.SetActive(false);
        // SetUseOrUnload may hide the equip button again if this vehicle is the equipped one.
        FlyUICtrl.m_pInstance.m_pObjFlyUse.SetActive(true);
        SetUseOrUnload(SmallItem);
        if (SmallItem)
        {
            SmallItem.SetLock();
        }
    }

    public void FlyFullLevelUIChange(FlySmallItem SmallItem)
    {
        // Full-level layout: no price group is shown, and the full-level marker and the equip
        // button are visible.
        FlyUICtrl.m_pInstance.m_pObjFlyBuy.SetActive(false);
        FlyUICtrl.m_pInstance.m_pObjFlyLevelUp.SetActive(false);
        FlyUICtrl.m_pInstance.FullLevel.SetActive(true);
        FlyUICtrl.m_pInstance.m_pObjFlyUse.SetActive(true);
        SetUseOrUnload(SmallItem);
        if (SmallItem)
        {
            SmallItem.SetLock();
        }
    }

    /// <summary>
    /// 根据具体情况隐藏 穿上or 卸下
    /// </summary>
    /// <param name="SmallItem"></param>
    public void SetUseOrUnload(FlySmallItem SmallItem)
    {
        // The equipped vehicle shows unequip in place of equip. For any other vehicle only unequip
        // is hidden, and equip keeps the state the caller set.
        if (FlyData.Instance.cur_FlyId == SmallItem.GetFlyID())
        {
            FlyUICtrl.m_pInstance.m_pObjFlyUse.SetActive(false);
            FlyUICtrl.m_pInstance.m_pObjFlyUnload.SetActive(true);
        }
        else
        {
            FlyUICtrl.m_pInstance.m_pObjFlyUnload.SetActive(false);
        }

        // Then refreshes the equipped mark on every tile.
        SetUseOrUnUse();
    }

    /// <summary>
    /// 设置 使用座驾 部分Item信息
    /// </summary>
    public void SetUnUse()
    {
        // Refreshes the tile marks first, then always shows equip and hides unequip, whatever tile
        // is selected.
        SetUseOrUnUse();

        FlyUICtrl.m_pInstance.m_pObjFlyUse.SetActive(true);
        FlyUICtrl.m_pInstance.m_pObjFlyUnload.SetActive(false);
    }

    public void SetUseOrUnUse(FlySmallItem SmallItem)
    {
        
        // Only tiles whose ID equals cur_FlyId are marked as equipped; with cur_FlyId at −1 every
        // tile shows as unequipped.
        if (FlyData.Instance.cur_FlyId == SmallItem.GetFlyID())
        {
            SmallItem.SetUse();
        }
        else
        {
            SmallItem.SetUnUse();
        }
    }

    public void SetUseOrUnUse()
    {
        int i = 0;
        // Walks the tiles by position alongside the table entries, as FlyCreateBigItem does; the
        // entry values themselves are not read.
        foreach (KeyValuePair<int, ALLGameTables.CarTable> keyvalue in FlyData.mDictCarTableOrders)
        {
            if (FlyData.mFlyObjLists[i] != null)
            {
                FlySmallItem flySmallItem = FlyData.mFlyObjLists[i].GetComponent<FlySmallItem>();
                if (flySmallItem)
                {
                    Instance.SetUseOrUnUse(flySmallItem);
                }
            }
            i++;
        }
    }
}
