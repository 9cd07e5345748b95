/*
 * Keeps the player's owned roles in the static Roles list, one OneRole per role id, holding level,
 * remaining time, a permanence flag and equipped head, cloth and pants ids. The SetRole overloads
 * insert or update an entry by role id, and the getters scan the list linearly. Missing part ids
 * are filled from the default items in ItemTablesForever. Because Roles is static, every caller
 * shares it, and QRoleNet and QRoleCtrl both index it directly by position.
 */
using System.Collections.Generic;
using ALLGameTables;
using UnityEngine;

class QRoleData
{
    private static QRoleData rData_instance;
    /// <summary>
    /// Every lookup returns the first entry with a matching I_RoleId, so each role id is meant to
    /// appear once.
    /// </summary>
    public static List<OneRole> Roles = new List<OneRole>();
    public static QRoleData Instance
    {
        get
        {
            if (rData_instance == null)
            {
                rData_instance = new QRoleData();
            }
            return rData_instance;
        }
    }
    public RoleTable mTable;
    public int cur_RoleId = -1;

    /// <summary>
    /// Updates the time and permanence of the matching entry, or appends a new entry that carries
    /// no level or part ids.
    /// </summary>
    public void SetRole(int carId, int leftTime,int forever)
    {
        for (int i = 0; i < Roles.Count; ++i)
        {
            if (Roles[i].I_RoleId == carId)
            {
                Roles[i].I_RoleId = carId;
                Roles[i].I_LeftTime = leftTime;
                Roles[i].I_Forever = forever;
                if (Roles[i].I_Forever == 1)
                {
                    Roles[i].I_Forever = forever;
                    Roles[i].I_LeftTime = Roles[i].I_LeftTime + leftTime;
                }
                return;
            }
        }

        OneRole role = new OneRole();
        role.I_RoleId = carId;
        role.I_LeftTime = leftTime;
        role.I_Forever = forever;
        Roles.Add(role);
    }
    /// <summary>
    /// For an existing entry that is not yet permanent, the new permanence flag replaces the old
    /// one and time accumulates, e.g. 100 left plus 50 gives 150. Once I_Forever is 1, the time is
    /// left alone. Level is always overwritten.
    /// </summary>
    public void SetRole(int carId, int leftTime, int forever,int level)
    {
        for (int i = 0; i < Roles.Count; ++i)
        {
            if (Roles[i].I_RoleId == carId)
            {
                Roles[i].I_RoleId = carId;
                if (Roles[i].I_Forever != 1)
                {
                    Roles[i].I_Forever = forever;
                    Roles[i].I_LeftTime = Roles[i].I_LeftTime + leftTime;
                }
                Roles[i].Level = level;
                return;
            }
        }

        OneRole role = new OneRole();
        role.I_RoleId = carId;
        role.I_LeftTime = leftTime;
        role.I_Forever = forever;
        role.Level = level;
        Roles.Add(role);
    }
    /// <summary>
    /// Same merge as the four-argument overload, but it also sets parts. Any part id of 0 or below
    /// is replaced by that role's default from ItemTablesForever, which is -1 if no default exists.
    /// </summary>
    public void SetRole(int carId, int leftTime, int forever,int level,int head,int cloth,int pants)
    {
        for (int i = 0; i < Roles.Count; ++i)
        {
            if (Roles[i].I_RoleId == carId)
            {
                Roles[i].I_RoleId = carId;
                if (head <= 0)
                    Roles[i].HeadId = GetDefaultHead(carId);
                else
                    Roles[i].HeadId = head;
                if (cloth <= 0)
                    Roles[i].ClothId = GetDefaultCloth(carId);
                else
                    Roles[i].ClothId = cloth;
                if (pants <= 0)
                    Roles[i].PantsId = GetDefaultPants(carId);
                else
                    Roles[i].PantsId = pants;

                if (Roles[i].I_Forever != 1)
                {
                    Roles[i].I_Forever = forever;
                    Roles[i].I_LeftTime = Roles[i].I_LeftTime + leftTime;
                }
                Roles[i].Level = level; 
                return;
            }
        }

        OneRole role = new OneRole();
        role.I_RoleId = carId;
        role.I_LeftTime = leftTime;
        role.I_Forever = forever;
        role.Level = level;
        if (head <= 0)
            role.HeadId = GetDefaultHead(carId);
        else
            role.HeadId = head;
        if (cloth <= 0)
            role.ClothId = GetDefaultCloth(carId);
        else
            role.ClothId = cloth;
        if (pants <= 0)
            role.PantsId = GetDefaultPants(carId);
        else
            role.PantsId = pants;
        Roles.Add(role);
    }

    /// <summary>
    /// Stores the level on the matching entry and returns true only if it is at or below the role's
    /// TopLevel. A level above the top is still stored but reported as false, and an unknown role
    /// returns false.
    /// </summary>
    public bool SetRole(int RoleId,int level)
    {                                                    
        for (int i = 0; i < Roles.Count; i++)
        {
            if (Roles[i].I_RoleId == RoleId)
            {
                Roles[i].Level = level;
                if (Roles[i].Level <= ReadAllTables.Instance.RoleTables[RoleId].TopLevel)
                {
                    return true;
                }
            }
        }
        return false;
    }
    //获取职业等级
    public int GetRoleLevel(int RoleId)
    {
        // Returns -1 for roles not in the list; QRoleCtrl reads any value below 1 as not bought.
        for (int i = 0; i < Roles.Count; i++)
        {
            if (Roles[i].I_RoleId == RoleId)
            {
                return Roles[i].Level;
            }
        }
        return -1;
    }

    //升一级
    public int RoleLevelUp(int rid)
    {
        // Increments the matching entry's level and returns the new value, or -1 if the role is
        // not owned. TopLevel is not checked here; QRoleNet checks it afterwards through
        // SetRole(int, int).
        for (int i = 0; i < Roles.Count; i++)
        {
            if (Roles[i].I_RoleId == rid)
            {
                Roles[i].Level = Roles[i].Level + 1;
                return Roles[i].Level;
            }
        }
        return -1;
    }

    /// <summary>
    /// 根据职业id获取默认头部ID
    /// </summary>
    public int GetDefaultHead(int roleid)
    {
        // Part 1 is the head. The whole table is scanned without stopping, so when several items
        // match, the last one in key enumeration order wins; -1 means none.
        int headid = -1;
        foreach (int key in ReadAllTables.Instance.ItemTablesForever.Keys)
        {
            if (ReadAllTables.Instance.ItemTablesForever[key].Role == roleid && ReadAllTables.Instance.ItemTablesForever[key].Part == 1)
            {
                headid = ReadAllTables.Instance.ItemTablesForever[key].ID;
                
            }
        }
        return headid;      
    }
    /// <summary>
    /// 根据职业id获取默认上衣ID
    /// </summary>
    public int GetDefaultCloth(int roleid)
    {
        // Same scan as GetDefaultHead, matching part 2.
        int clothid = -1;
        foreach (int key in ReadAllTables.Instance.ItemTablesForever.Keys)
        {
            if (ReadAllTables.Instance.ItemTablesForever[key].Role == roleid && ReadAllTables.Instance.ItemTablesForever[key].Part == 2)
            {
                clothid = ReadAllTables.Instance.ItemTablesForever[key].ID;

            }
        }
        return clothid;
    }
    /// <summary>
    /// 根据职业id获取默认裤子ID
    /// </summary>
    public int GetDefaultPants(int roleid)
    {
        // Same scan as GetDefaultHead, matching part 4.
        int pantid = -1;
        foreach (int key in ReadAllTables.Instance.ItemTablesForever.Keys)
        {
            if (ReadAllTables.Instance.ItemTablesForever[key].Role == roleid && ReadAllTables.Instance.ItemTablesForever[key].Part == 4)
            {
                pantid = ReadAllTables.Instance.ItemTablesForever[key].ID;

            }
        }
        return pantid;
    }

    /// <summary>
    /// Returns the stored head id of an owned role. If the role is absent from a non-empty list,
    /// the default is looked up instead, but an empty list returns -1 without a lookup. GetCloth
    /// and GetPants follow the same pattern.
    /// </summary>
    public int GetHead(int roleid)
    {
        int headid = -1;
        for (int i = 0; i < Roles.Count; i++)
        {
            if (Roles[i].I_RoleId == roleid)
            {
                headid = Roles[i].HeadId;
                return headid;
            }
            else
            {
                headid = GetDefaultHead(roleid);
            }
        }
        return headid;
    }
    public int GetCloth(int roleid)
    {
        int clothid = -1;
        for (int i = 0; i < Roles.Count; i++)
        {
            if (Roles[i].I_RoleId == roleid)
            {
                clothid = Roles[i].ClothId;
                return clothid;
            }
            else
            {
                clothid = GetDefaultCloth(roleid);
            }
        }
        return clothid;
    }
    public int GetPants(int roleid)
    {
        int pantid = -1;
        for (int i = 0; i < Roles.Count; i++)
        {
            if (Roles[i].I_RoleId == roleid)
            {
                pantid = Roles[i].PantsId;
                return pantid;
            }
            else
            {
                pantid = GetDefaultPants(roleid);
            }
        }
        return pantid;
    }
    /// <summary>
    /// 判断个人是否拥有该职业
    /// </summary>
    public bool JudgeHaveRole(int roleid)
    {
        // Returns true as soon as an entry with this role id is found.
        bool flag = false;
        for (int i = 0; i < Roles.Count; i++)
        {
            if (Roles[i].I_RoleId == roleid)
            {
                flag = true;
                return flag;
            }
        }
        return flag;
    }
}
