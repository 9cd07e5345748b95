/*
 * Wraps a Task together with its TaskType, its server state and a completion flag. Each
 * constructor overload builds only the types it lists, so passing any other type leaves task null
 * and taskType at its default. Expend is built as an ItemTask and recorded as item.
 */
using UnityEngine;

public class TaskFactory
{
    public Task task;

    /// <summary>
    /// Set for activity tasks by CreateTask.ParseActivityTask; daily tasks keep their ID on the
    /// inner Task.
    /// </summary>
    public int ID;

    /// <summary>
    /// TaskDeside updates only tasks where this is false.
    /// </summary>
    public bool isComplete = false;
    /// <summary>
    /// 任务是否已经完成或者领取，0未完成，1，完成，2，已领
    /// </summary>
    public int state = 0;

    public TaskType taskType;

    public TaskFactory(TaskType type,int value , int isAdd)
    {
        switch (type)
        {
            case TaskType.coin:
                task = new CoinTask(value, isAdd);
                taskType = TaskType.coin;
                break;

            case TaskType.score:
                task = new ScoreTask(value, isAdd);
                taskType = TaskType.score;
                break;
            case TaskType.chanllenge:
                task = new ChanllengeTask(value, isAdd);
                taskType = TaskType.chanllenge;
                break;
        }
    }

    public TaskFactory(TaskType type, StateTaskTable table)
    { 
        switch (type)
        {
            case TaskType.newSocre:
                task = new NewScoreTask(table.Score,table.RemindScore,table.RewardID,table.RewardNum);
                taskType = TaskType.newSocre;
                break;
        }
    }
    public TaskFactory(TaskType type, int itemID, int value, int isAdd)
    {
        switch (type)
        {
            case TaskType.item:
                task = new ItemTask(itemID, value, isAdd);
                taskType = TaskType.item;
                break;
            case TaskType.expend:
                task = new ItemTask(itemID, value, isAdd);
                taskType = TaskType.item;
                break;
        }
    }

    /// <summary>
    /// Marks the task complete once progress reaches the target, for example 10 of 10; it never
    /// clears the flag.
    /// </summary>
    void Update()
    {
        if (!isComplete)
        {
            if (task.progress >= task.value)
            {
                isComplete = true;
            }
            
        }
    }
}
