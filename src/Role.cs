/*
 * Keeps a static list of role ModelData built from the role table on first use. Price, currency
 * and display name for each role come from its equipment row. curRoleID and curRoleIndex track the
 * selected role. SetModelData updates one role's part IDs, and GetCurRoleEquipIDs keeps only the
 * unlocked equipment from ClothNet that belongs to the current role.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Role
{
    public static int curRoleID = -1;
    public static int curRoleIndex;
    static List<ModelData> mModels;

    public int id;
    public string name;
    public string[] description;
    public int price;
    public int serverId;
    public bool isLock;
    public List<RoleBuff> buffs;
    public static ModelData curModel
    {
        get
        {
            // The search runs again on each read. CountCurRole does not reset the index, so an
            // unmatched curRoleID returns the role found last time, or models[0] if none was ever
            // found, because the static index starts at 0.
            CountCurRole();
            if (curRoleIndex < models.Count && curRoleIndex >= 0)
            {
                return models[curRoleIndex];
            }
            else
            {
                return null;
            }
        }
    }
    public static void CountCurRole()
    {
        for (int i = 0; i < models.Count; i++)
        {
            if (models[i].id == curRoleID)
            {
                curRoleIndex = i;
                break;
            }
        }
    }


    public static List<int> GetCurRoleEquipIDs()
    {
        List<int> equipIDs = new List<int>();
        int curRoleId = Role.curRoleID;
        // Role IDs below 1 count as no selection and produce an empty list.
        if (curRoleId >= 1)
        {
            for (int m = 0; m < ClothNet.Instance.Unlockequipments.Count; m++)
            {
                int id = ClothNet.Instance.Unlockequipments[m];
                bool flag = ALLGameTables.ReadAllTables.Instance.JudgeItemidOwerRoleID(curRoleId, id);
                if (flag)
                {
                    equipIDs.Add(id);
                }
            }

        }
        return equipIDs;
    }

    public static void SetModelData(int id, int head_id, int body_id, int leg_id, int forever)
    {
        foreach (ModelData item in models)
        {
            if (item.id == id)
            {
                item.head_id = head_id;
                item.body_id = body_id;
                item.leg_id = leg_id;
                item.forever = forever;
                // The cur_ IDs are set to the same values, so the current and stored part IDs
                // match after this call. An ID with no matching model changes nothing.
                item.cur_body_id = body_id;
                item.cur_leg_id = leg_id;
                item.cur_head_id = head_id;
                break;
            }
        }
    }
    public static ModelData GetModelDataById(int id)
    {
        foreach (ModelData item in models)
        {
            if (item.id == id)
            {
                return item;
            }
        }
        return null;
    }
    public static List<ModelData> models
    {
        get
        {
            if (mModels == null)
            {
                mModels = new List<ModelData>();
                foreach (KeyValuePair<int, ALLGameTables.RoleTable> t in ALLGameTables.ReadAllTables.Instance.RoleTables)
                {
                    int equipId = t.Value.EquipID;
                    int roleId = t.Value.ID;
                    int price = ALLGameTables.ReadAllTables.Instance.EquipTables[equipId].Price;
                    int money = ALLGameTables.ReadAllTables.Instance.EquipTables[equipId].Currency;
                    // The display name uses the equipment row's Name text index, not a field of
                    // the role row.
                    int textIndex = ALLGameTables.ReadAllTables.Instance.EquipTables[equipId].Name;
                    string textEquip = t.Value.Des;//装备描述

                    string name = ALLGameTables.ReadAllTables.Instance.TextTables[textIndex].Chinese;

                    string cn = t.Value.NameIcon;

                    mModels.Add(new ModelData(cn, textEquip, money, roleId, equipId, price, name, t.Value.ID, -1, -1, -1, 0, t.Value.Asset, t.Value.Asset2));
                }
            }
            return mModels;
        }
    }

}
