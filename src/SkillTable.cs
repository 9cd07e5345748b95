/*
 * Plain data row for one skill. ItemCreator reads Buff as a list of tag codes, plus BuffTime and
 * ChangeSpeed, to queue buffs.
 */
using UnityEngine;
using System.Collections.Generic;


public class SkillTable
{
    public int ID;
    public string Name;
    public string DES;
    public int NextSkillID;

    public int Currency;
    public int UpgradePrice;

    public int Target;
    public int SkillType;//判断是主动还是被动
    public int CDTime;
    public int LaunchChance;

    public int SkillAnim;

    public float ChangeSpeed;
    public int BuffTime;
    public List<int> Buff = new List<int>();//buff数组
    public int BuffAnim;

}
