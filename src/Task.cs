/*
 * Task holds one target's data, and the subclasses differ only in how UpdateProgress folds a new
 * reading into progress. Additive modes add the reading; the others replace progress with it. In
 * some subclasses isAdd chooses between the two, while challenge tasks always add and expend tasks
 * always replace. TaskFactory.Update compares progress with value.
 */
using UnityEngine;

public class Task 
{
    /// <summary>
    /// 描述完成的百分比或进度
    /// </summary>
    public int progress;
    /// <summary>
    /// 目标值
    /// </summary>
    public int value;
    /// <summary>
    /// 描述每一条就任务的具体信息
    /// </summary>
    public string des;

    public int isAdd;

    public int ID;

    public int Type;

    public int Added;

    public int ItemID;

    public string Text;

    public string TaskText;

    public int Mode;

    public int Weight;

    public int Score;

    public int RemindScore;
    
    public int RewardID;

    public int RewardNum;

    /// <summary>
    /// The base version ignores the reading.
    /// </summary>
    public virtual void UpdateProgress(int value) { }
}

class CoinTask : Task
{
    public CoinTask(int value, int isAdd)
    {

        this.value = value;
        this.isAdd = isAdd;
    }
    /// <summary>
    /// isAdd 1 accumulates: progress 40 plus a reading of 25 gives 65. Any other isAdd replaces,
    /// giving 25.
    /// </summary>
    public override void UpdateProgress(int value)
    {
        if (isAdd == 1)
        {
            progress += value;
        }
        else
        {
            progress = value;
        }
    }

}

/// <summary>
/// The constructor never sets isAdd, so it stays 0 and UpdateProgress replaces progress.
/// </summary>
class NewScoreTask : Task
{
    public NewScoreTask(int Score, int RemindScore, int RewardID, int RewardNum)
    {
        this.Score = Score;
        this.RemindScore = RemindScore;
        this.RewardID = RewardID;
        this.RewardNum = RewardNum;
    }
    public override void UpdateProgress(int value)
    {
        if (isAdd == 1)
        {
            progress += value;
        }
        else if (isAdd == 0)
        {
            progress = value;
        }
    }
}
class ScoreTask : Task
{
    public ScoreTask(int value, int isAdd)
    {

        this.value = value;
        this.isAdd = isAdd;
    }
    /// <summary>
    /// Only isAdd 1 or 0 changes progress; any other value leaves it unchanged.
    /// </summary>
    public override void UpdateProgress(int value)
    {
        if (isAdd == 1)
        {
            progress += value;
        }
        else if (isAdd == 0)
        {
            progress = value;
        }
    }
}

class ItemTask : Task
{
    public int itemID;
    public ItemTask(int item, int count, int isAdd)
    {
        this.value = count;
        itemID = item;
        this.isAdd = isAdd;
    }
    /// <summary>
    /// In additive mode the argument is ignored. Progress grows by the count stored for itemID in
    /// GameMessageMgr.ItemMap, or not at all if the key is absent. In the other mode progress
    /// becomes the argument.
    /// </summary>
    public override void UpdateProgress(int value)
    {
        if (isAdd == 1)
        {
            if (GameMessageMgr.Instance.ItemMap.ContainsKey(itemID))
            {
                progress += GameMessageMgr.Instance.ItemMap[itemID];
            }
        }
        else
        {
            progress = value;
        }
    }
}

class ChanllengeTask : Task
{
    public ChanllengeTask(int value, int isAdd)
    {
        this.value = value;
        this.isAdd = isAdd;
    }

    /// <summary>
    /// Always adds, whatever isAdd holds.
    /// </summary>
    public override void UpdateProgress(int value)
    {
        progress += value;
    }
}

class ExpendTask : Task
{
    public int itemID;
    public ExpendTask(int item, int count, int isAdd)
    {
        this.value = count;
        itemID = item;
        this.isAdd = isAdd;
    }
    /// <summary>
    /// Always replaces progress with the reading.
    /// </summary>
    public override void UpdateProgress(int value)
    {
        progress = value;
    }

}
