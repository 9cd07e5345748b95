/*
 * Loads equipment-skill records from a JSON table once into a map keyed by record ID, and on
 * UseSkill looks up the records matching the current model's head, body and leg IDs. The Instance
 * getter creates the object and calls Init on first access, so the map is filled before UseSkill
 * reads it; UseSkill indexes mEquipSkillMap directly and needs Init to have run. Each matched
 * record goes to UseSingleSkill in head, body, leg order.
 */
using System.Collections.Generic;
using UnityEngine;
using ALLGameTables;
/// <summary>
/// 换装技能管理器 
/// </summary>
public class EquipSkillManager
{
    /// <summary>
    /// Keyed by EquipSkill.ID; Dictionary.Add throws on a repeated key, so IDs in the source table
    /// must be unique.
    /// </summary>
    Dictionary<int, EquipSkill> mEquipSkillMap;
    MainPlayerController mMainPlayerController;
    /// <summary>
    /// 换装族技能的——不能同时使用的冲刺
    /// </summary>
    RoleBuff openingSprint;
    public EquipSkillManager()
    {

    }
    private static EquipSkillManager sInstance = null;
    public static EquipSkillManager Instance
    {
        get
        {
            if(sInstance == null)
            {
                sInstance = new EquipSkillManager();
                sInstance.Init();
            }
        
            return sInstance;
        }
    }
    public Dictionary<int, EquipSkill> EquipSkillMap
    {
        get
        {
            return mEquipSkillMap;
        }
    }
    public void Init()
    {
        // The guard makes later Init calls skip the reload; only the controller reference below is
        // refreshed on every call.
        if (mEquipSkillMap == null)
        {
            mEquipSkillMap = new Dictionary<int, EquipSkill>();
            List<EquipSkill> lEquipSkillList = JSonTable.ReadFromJSonFile<EquipSkill>("HuanZhuang/SkillEffect");
            foreach(var oEquipSkill in lEquipSkillList)
            {
                mEquipSkillMap.Add(oEquipSkill.ID, oEquipSkill);
            }
        }

        mMainPlayerController = MainPlayerController.Instance;
    }
    void UseSingleSkill(EquipSkill skill)
    {
    }
    public void UseSkill()
    {
        // Reset at the start of every call, before any slot is checked.
        openingSprint = null;
        // A negative ID or one with no table entry is skipped below, so that slot yields no skill.
        int lCurBootIndex = Role.curModel.head_id;
        int lCurClothesIndex = Role.curModel.body_id;
        int lCurTrousersIndex = Role.curModel.leg_id;
        EquipSkill lBootSkill = null;
        EquipSkill lClothesSkill = null;
        EquipSkill lTrousersSkill = null;
        if (lCurBootIndex >= 0 && mEquipSkillMap.ContainsKey(lCurBootIndex))
        {
            lBootSkill = mEquipSkillMap[lCurBootIndex];
            UseSingleSkill(lBootSkill);
        }
        if(lCurClothesIndex >= 0 && mEquipSkillMap.ContainsKey(lCurClothesIndex))
        {
            lClothesSkill = mEquipSkillMap[lCurClothesIndex];
            UseSingleSkill(lClothesSkill);
        }
        if(lCurTrousersIndex >= 0 && mEquipSkillMap.ContainsKey(lCurTrousersIndex))
        {
            lTrousersSkill = mEquipSkillMap[lCurTrousersIndex];
            UseSingleSkill(lTrousersSkill);
        }
        
    }
}
