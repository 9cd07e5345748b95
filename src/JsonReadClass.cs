/*
 * Loads the game's JSON tables into one shared instance, keeping some as lists and indexing others
 * by ID in dictionaries. The private constructor does all the loading, so the tables are filled
 * when the static field is initialized, before any caller reads Instance. JieSuanNet reads
 * mEXPList by level minus one and adds that row's GoldBuff and ScoreBuff to its coin and score
 * bonuses.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ALLGameTables;
using ConchScript;

public class JsonReadClass
{
    /// <summary>
    /// Dictionary.Add throws on a repeated key, so IDs must be unique in every table indexed here;
    /// the route tips are the only table that skips duplicates.
    /// </summary>
    private JsonReadClass()
    {     
        // The loaded list replaces the field's initial list, and mBuffMap indexes the same objects
        // by ID.
        PassiveBuffTableList = JSonTable.ReadFromJSonFile<PassiveBuffTable>("Buff/PassiveSkill");
        foreach (PassiveBuffTable t in PassiveBuffTableList)
        {
            mBuffMap.Add(t.ID, t);
        }

        List<SkillTable> skillList = JSonTable.ReadFromJSonFile<SkillTable>("Buff/Skill");
        foreach (SkillTable t in skillList)
        {
            mSkillMap.Add(t.ID, t);
        }


        ItemTableList = JSonTable.ReadFromJSonFile<ItemTable>("HuanZhuang/Item");
        TextTableList = JSonTable.ReadFromJSonFile<TextTable>("HuanZhuang/Text");
        RoleTableList = JSonTable.ReadFromJSonFile<RoleTable>("HuanZhuang/Role");

        List<SpecialItem> mItemList = JSonTable.ReadFromJSonFile<SpecialItem>("Item/SpecialItem");
        foreach (SpecialItem item in mItemList)
        {
            mSpecialItemMap.Add(item.ID, item);
        }

        List<SignRewardData> mRwardList = JSonTable.ReadFromJSonFile<SignRewardData>("SignRward");
        foreach (var item in mRwardList)
        {
            mSignRwardMap.Add(item.ID, item);
        }

        List<SignData> mSignList = JSonTable.ReadFromJSonFile<SignData>("Sign");
        foreach (var item in mSignList)
        {
            mSignMap.Add(item.ID, item);
        }

        List<HuangguanData> mTitleList = JSonTable.ReadFromJSonFile<HuangguanData>("Title");
        foreach (var item in mTitleList)
        {
            mHuangguanMap.Add(item.ID, item);
        }

        mTipsList = JSonTable.ReadFromJSonFile<Tip>("Tips");

        
        // Row n-1 is the one used for level n, so row order matters.
        mEXPList = JSonTable.ReadFromJSonFile<EXP>("Exp");



        List<RouteTips> mRouteTip = JSonTable.ReadFromJSonFile<RouteTips>("RouteNotice");
        foreach (var item in mRouteTip)
        {
            // Tips are keyed by the encoded protocol, not the raw string, and when two entries
            // encode to the same key the first one is kept.
            if (!mRouteTipsMap.ContainsKey(TransferProtocol.Instance.EncodeCmd(item.Protocol)))
                mRouteTipsMap.Add(TransferProtocol.Instance.EncodeCmd(item.Protocol), item);
        }
    }

    private static JsonReadClass sInstance = new JsonReadClass();

    public static JsonReadClass Instance
    {
        get
        {
            if (sInstance == null)
            {
                // sInstance is already built by its static initializer, so this branch creates one
                // only if the field is null.
                sInstance = new JsonReadClass();
            }
            return sInstance;
        }
    }

    #region  新技能相关数据
    /// <summary>
    /// Field initializers run before the constructor body, so the dictionaries exist when the
    /// constructor adds to them; the lists initialized here are replaced by the loaded ones.
    /// </summary>
    public List<ItemTable> ItemTableList = new List<ItemTable>();
    public List<TextTable> TextTableList = new List<TextTable>();
    public List<RoleTable> RoleTableList = new List<RoleTable>();
    public Dictionary<int, SpecialItem> mSpecialItemMap = new Dictionary<int, SpecialItem>();
    public Dictionary<int, SignRewardData> mSignRwardMap = new Dictionary<int, SignRewardData>();
    public Dictionary<int, SignData> mSignMap = new Dictionary<int, SignData>();
    public Dictionary<int, HuangguanData> mHuangguanMap = new Dictionary<int, HuangguanData>();
    public List<Tip> mTipsList = new List<Tip>();
    public List<EXP> mEXPList = new List<EXP>();
    public Dictionary<int, RouteTips> mRouteTipsMap = new Dictionary<int, RouteTips>();
    //主动技能
    public Dictionary<int, SkillTable> mSkillMap = new Dictionary<int, SkillTable>();
    //被动技能
    public List<PassiveBuffTable> PassiveBuffTableList = new List<PassiveBuffTable>();
    public Dictionary<int, PassiveBuffTable> mBuffMap = new Dictionary<int, PassiveBuffTable>();
    #endregion
}

public class SpecialItem
{
    public int ID;
    public int NameText;
    public string Icon;
    public int Type;
    public int SellerCategory;
    public int SellerID;
    public int Value;
    public string DES;
    public string Atlas;
}

public class Tip
{
    public int ID;
    public string Tips;
}

public class EXP
{
    public int ID;
    public int Exp;
    /// <summary>
    /// Added as fractions to the coin and score bonuses, so 0.1 raises the count by a tenth.
    /// </summary>
    public float GoldBuff;
    public float ScoreBuff;
}

public class RouteTips
{
    public string Protocol;
    public string Request;
    public List<int> Return = new List<int>();
    public List<string> Message = new List<string>();
}

public class PassiveBuffTable
{
    public int ID;
    public string Name;
    public string DES;
    public int NextSkillID;
    public int Currency;
    public int UpgradePrice;
    public int Effect1;
    public float Value1;
    public int IsPercentage1;
    public int AffectPet;
    public int AffectItem;
    public int Effect2;
    public float Value2;
    public int IsPercentage2;
}
