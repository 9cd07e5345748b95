/*
 * Sums the effects of the current role's equipment into an array indexed by effect type. Awake
 * loads the SkillEffect table from JSON and sizes skillEffectValues. UseSkillEffect then takes two
 * effect IDs per equipped item, finds each one in the table and adds its Value to the slot for its
 * EffectType.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 技能根据效果分类的
/// </summary>
public class SkillEffect
{
    public int ID;
    public int EffectType;
    public string Name;
    public int SkillLevel;
    public float Value;
    public int Percentage;
    public string DES;
}


/// <summary>
///   技能功效的管理类
/// </summary>
public class SkillEffectMgr : MonoBehaviour
{
    public static SkillEffectMgr Instance;
    public int skillEffectCount = 26;
    private List<SkillEffect> mSkillEffects;
    public float[] skillEffectValues;

    void Awake()
    {
        Instance = this;
        InitSkillEffectActionMap();        
    }

    void Start()
    {

    }
    // 加载技能数据

    /// <summary>
    /// 初始化效果和技能的映射
    /// </summary>
    public void InitSkillEffectActionMap()
    {
        mSkillEffects = JSonTable.ReadFromJSonFile<SkillEffect>(("Json/SkillEffect"));
        // There is one slot per effect type from 0 through skillEffectCount, so every EffectType
        // in the table must fall in that range. With the default of 26, the array has 27 slots.
        skillEffectValues = new float[skillEffectCount + 1];
    }

    /// <summary>
    /// 使用技能后会造成的效果
    /// </summary>
    public void UseSkillEffect()
    {
        List<int> skillids = GetCurrentRoleSkillEffectIDs();

        // Totals are rebuilt from zero on every call instead of being added to the previous
        // result.
        for (int i = 0; i <= skillEffectCount; i++)
            skillEffectValues[i] = 0f;
        foreach (int id in skillids)
        {
            // An ID of 0 is skipped without a table lookup.
            if (id == 0)
            {
                continue;
            }
            SkillEffect mSkillEffect = mSkillEffects.Find(e => { return e.ID == id; });
            if (mSkillEffect == null)  return;

            int effectType = mSkillEffect.EffectType;
            // Example: two equipped effects that both have EffectType 3 and Value 5 leave
            // skillEffectValues[3] at 10.
            skillEffectValues[effectType] += mSkillEffect.Value;

        }

    }

    public List<int> GetCurrentRoleSkillEffectIDs()
    {
        List<int> skilllds = new List<int>();
        // Each equipped item adds both its Effect1 and its Effect2, so the list holds two entries
        // per item, zeros included.
        foreach (var id in Role.GetCurRoleEquipIDs())
        {
            skilllds.Add(ALLGameTables.ReadAllTables.Instance.ItemTables[id].Effect1);
            skilllds.Add(ALLGameTables.ReadAllTables.Instance.ItemTables[id].Effect2);
        }
        return skilllds;
    }
}
