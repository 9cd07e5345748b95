using UnityEngine;

public class TaskTable 
{
    /// <summary>
    /// 任务类型：ITEM = 0,SCORE = 1,COIN = 2,BOUT = 3,NEWSCORE = 4//
    /// </summary>
    public int type;
    /// <summary>
    /// Item任务时的唯一表示
    /// </summary>
    public int Id;
    /// <summary>
    /// 任务描述
    /// </summary>
    public string des;
    /// <summary>
    /// 目标完成值
    /// </summary>
    public int value;

    public int isAdd;
    /// <summary>
    /// 当需要收集Item时才有数据  分为古文物 记忆碎片 符篆 解药
    /// </summary>
    public int itemType;

    public int win;

    public int ID;

    public int Type;

    public int Added;

    public int ItemID;

    public string Text;

    public string TaskText;

    public int Mode;

    public int Weight;

    public int Value;
}

public class ActivityTaskTable
{
    public int ID;

    public int Type;

    public int Value;

    public int Added;

    public int ItemType;
    
}


public class StateTaskTable
{
    public int ID;

    public int Score;

    public int RemindScore;

    public int RewardID;

    public int RewardNum;
}
