/*
 * Loads the daily task, stage target and activity task tables from JSON once, when the shared
 * instance is built, and turns server task records into TaskFactory objects. ParseTask appends
 * daily tasks to mEveryDayTask in the order they arrive, and TaskDeside later reads that list by
 * index. CreateStateTask picks the current stage target from the player's stage id.
 * ParseActivityTask builds one activity task on demand without storing it. All three index the
 * tables loaded by the constructor, so an id outside those tables throws.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreateTask
{
    /// <summary>
    /// Created by the static initializer, so the three JSON tables load the first time the class is
    /// touched, not on the first Instance access.
    /// </summary>
    private static CreateTask sInstace = new CreateTask();

    /// <summary>
    /// Stage target built by CreateStateTask; null until that runs.
    /// </summary>
    public TaskFactory mCurrentStateTask;

    public List<TaskTable> mTaskList = new List<TaskTable>();

    public List<StateTaskTable > mStateTaskList = new List<StateTaskTable>();

    public List<ActivityTaskTable> mActivityTaskList = new List<ActivityTaskTable>();

    /// <summary>
    /// Daily tasks appended by ParseTask; TaskNet clears this list before each refill from the
    /// server.
    /// </summary>
    public List<TaskFactory> mEveryDayTask = new List<TaskFactory>();

    public List<TaskFactory> mActivityTask = new List<TaskFactory>();

    /// <summary>
    /// ID-keyed copy of mActivityTaskList used by ParseActivityTask; a duplicate ID in the table
    /// makes Add throw during construction.
    /// </summary>
    public Dictionary<int, ActivityTaskTable> mActivityMap = new Dictionary<int, ActivityTaskTable>();
    public CreateTask()
    {
        mTaskList = JSonTable.ReadFromJSonFile<TaskTable>("Task/Task");

        mStateTaskList = JSonTable.ReadFromJSonFile<StateTaskTable>("Task/Target");

        mActivityTaskList = JSonTable.ReadFromJSonFile<ActivityTaskTable>("Activity/ActivityTask");

        foreach (ActivityTaskTable t in mActivityTaskList)
        {
            mActivityMap.Add(t.ID, t);
        }
    }
    /// <summary>
    /// taskId is 1-based, so task 1 reads mTaskList[0]. The lowercase type column picks the kind: 0
    /// item, 1 score, 2 coin, 3 challenge; any other type adds nothing. isComplete is the server
    /// state. 0 keeps the given progress and leaves the task open. 1 or 2 marks the task complete
    /// and leaves progress at 0. Any other value is stored in state while isComplete stays false.
    /// </summary>
    public void ParseTask(int taskId,int isComplete,int progress)
    {
        TaskTable talbe = mTaskList[taskId - 1];

        switch (talbe.type)
        {
            case 0:
                {

                    // The constructor takes the lowercase value and isAdd columns, but value is
                    // then overwritten below with the uppercase Value column, so Value is the
                    // target the task ends up with.
                    TaskFactory task = new TaskFactory(TaskType.item, talbe.itemType, talbe.value, talbe.isAdd);

                    task.task.des = talbe.des;
                    task.task.TaskText = talbe.TaskText;
                    task.task.Text= talbe.Text;
                    task.task.ItemID = talbe.ItemID;
                    task.task.value = talbe.Value;
                    task.task.Type = talbe.Type;
                    task.task.ID = talbe.ID;

                    // state keeps the raw server value next to the bool, so a claimed task (2) can
                    // be told apart from one that is merely done (1).
                    task.state = isComplete;
                    if (isComplete == 0)
                    {
                        task.task.progress = progress;
                        task.isComplete = false;
                    }
                    else if (isComplete == 1 || isComplete == 2)
                    {
                        task.isComplete = true;
                    }
                    
                    mEveryDayTask.Add(task);
                }
                break;
            
            case 1:
                {
                    TaskFactory task = new TaskFactory(TaskType.score, talbe.value, talbe.isAdd);
                    
                    task.task.des = talbe.des;
                    task.task.TaskText = talbe.TaskText;
                    task.task.Text = talbe.Text;
                    task.task.ItemID = talbe.ItemID;
                    task.task.value = talbe.Value;
                    task.task.Type = talbe.Type;
                    task.task.ID = talbe.ID;
                    
                    task.state = isComplete;
                    if (isComplete == 0)
                    {
                        task.task.progress = progress;
                        task.isComplete = false;
                    }
                    else if (isComplete == 1 || isComplete == 2)
                    {
                        task.isComplete = true;
                    }
                    
                    mEveryDayTask.Add(task);
                }
                break;
            case 2:
                {
                    TaskFactory task = new TaskFactory(TaskType.coin, talbe.value, talbe.isAdd);
                    
                    task.task.des = talbe.des;
                    task.task.TaskText = talbe.TaskText;
                    task.task.Text = talbe.Text;
                    task.task.ItemID = talbe.ItemID;
                    task.task.value = talbe.Value;
                    task.task.Type = talbe.Type;
                    task.task.ID = talbe.ID;
                    
                    task.state = isComplete;
                    if (isComplete == 0)
                    {
                        task.task.progress = progress;
                        task.isComplete = false;
                    }
                    else if (isComplete == 1 || isComplete == 2)
                    {
                        task.isComplete = true;
                    }
                    
                    mEveryDayTask.Add(task);
                }
                break;
            case 3:
                {
                    TaskFactory task = new TaskFactory(TaskType.chanllenge, talbe.value, talbe.isAdd);

                    task.task.des = talbe.des;
                    task.task.TaskText = talbe.TaskText;
                    task.task.Text = talbe.Text;
                    task.task.ItemID = talbe.ItemID;
                    task.task.value = talbe.Value;
                    task.task.Type = talbe.Type;
                    task.task.ID = talbe.ID;

                    task.state = isComplete;
                    if (isComplete == 0)
                    {
                        task.task.progress = progress;
                        task.isComplete = false;
                    }
                    else if (isComplete == 1 || isComplete == 2)
                    {
                        task.isComplete = true;
                    }

                    mEveryDayTask.Add(task);
                }
                break;
        }
    }

    /// <summary>
    /// Stage ids are 1-based and clamped at the bottom: id 3 picks mStateTaskList[2], while 0 and 1
    /// both pick entry 0. An id beyond the table throws.
    /// </summary>
    public void CreateStateTask()
    {
        int count = GameMessageMgr.Instance.currentStateTaskID - 1 > 0 ? GameMessageMgr.Instance.currentStateTaskID - 1 : 0; 
        mCurrentStateTask = new TaskFactory(TaskType.newSocre, mStateTaskList[count]);
    }

    /// <summary>
    /// Activity types are numbered differently from daily ones: 0 score, 1 item, 2 challenge, 3
    /// expend. The ID is put on the TaskFactory, not on the inner Task. An unknown type returns
    /// null, and a taskId missing from mActivityMap throws KeyNotFoundException.
    /// </summary>
    public TaskFactory ParseActivityTask(int taskId, int progress)
    {
        ActivityTaskTable table = mActivityMap[taskId];

        TaskFactory task = null;
        switch (table.Type)
        {
            case 0:
                {
                    task = new TaskFactory(TaskType.score, table.Value, table.Added);
                    task.ID = table.ID;
                    task.task.progress = progress;
                }
                break;
            case 1:
                {
                    task = new TaskFactory(TaskType.item, table.ItemType, table.Value, table.Added);
                    task.ID = table.ID;
                    task.task.progress = progress;
                }
                break;
            case 2:
                {
                    task = new TaskFactory(TaskType.chanllenge, table.Value, table.Added);
                    task.ID = table.ID;
                    task.task.progress = progress;
                }
                break;
            case 3:
                {
                    // TaskFactory builds expend as an ItemTask and records it as TaskType.item.
                    task = new TaskFactory(TaskType.expend, table.ItemType, table.Value, table.Added);
                    task.ID = table.ID;
                    task.task.progress = progress;
                }
                break;
        }
        return task;
    }

    /// <summary>
    /// Rebuilds the instance only if the field was cleared; the static initializer normally has it
    /// ready.
    /// </summary>
    public static CreateTask Instance
    {
        get
        {
            if (sInstace == null)
            {
                sInstace = new CreateTask();
            }
            return sInstace;
        }
    }
}
