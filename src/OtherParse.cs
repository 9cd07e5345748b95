/*
 * Plain data rows for sign-in tables: a monthly reward row, a per-day sign row and an icon/atlas
 * record. Each item-id list has a count list beside it, paired by index.
 */
using System.Collections.Generic;

public class SignRewardData
{
    public int ID;//日期

    /// <summary>
    /// Reward.UpdateReward reads only Continue and Total. It treats ids below 99999 as special
    /// items and the rest as equipment.
    /// </summary>
    public List<int> Continue = new List<int>();//连续奖励
    public List<int> ContinueCount = new List<int>();//连续奖励数量

    public List<int> Total = new List<int>();//累计奖励
    public List<int> TotalCount = new List<int>();//累计奖励数量

    public List<int> Reward = new List<int>();//签到其他奖励
    public List<int> Count = new List<int>();//其他奖励数量
}

public class SignData
{
    public int ID;//ID
    public int VIP;//VIP
    public int Multiple;//倍数

    public List<int> Reward = new List<int>();//奖励道具
    public List<int> Count = new List<int>();//道具数量
}
public class HuangguanData
{
    public int ID;
    public string Icon;
    public string Atlas;
}
