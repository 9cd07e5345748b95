/*
 * Computes end-of-run progress for open daily and activity tasks and builds the JSON reports of
 * it. Deside walks a daily task list and ActivityDeside walks the open activity tasks. Each feeds
 * the reading its task type needs into UpdateProgress and records the new progress:
 * TotalCoinCount, the run score, item counts or a challenge result. Tasks already complete are
 * skipped and produce no entry.
 */
using UnityEngine;

public class TaskDeside
{
    private static TaskDeside sInstance;
    // a challenge task: an additive one counts a won challenge (a pvp result above the rival's score), another any run
    void ChallengeProgress(Task task)
    {
        if (task.isAdd == 1)
        {
            if (JieSuanUIController.Instance.cur_model == Cur_Model.pvp)
            {
                // Only a score strictly above the rival's adds 1; a tie does not count.
                int score = (int)ScoreMgr.Instance.ResultScore();
                if (score > ChallengeController.Instance.score)
                {
                    task.UpdateProgress(1);
                }
            }
            
        }
        else
        {
            task.UpdateProgress(1);
        }
    }

    /// <summary>
    /// The type of entry i is read from CreateTask.Instance.mEveryDayTask, not from list, so list
    /// must line up with that list index for index; a longer list throws. task_id reports the
    /// position i, not the table ID. Types other than the four handled add no entry. Example: an
    /// open additive coin task at index 2, with progress 100 and a TotalCoinCount of 50, reports
    /// task_id 2 and Value 150.
    /// </summary>
    public JSONObject Deside(System.Collections.Generic.List<TaskFactory> list)
    {
        JSONObject message = new JSONObject();

            
        for (int i = 0; i < list.Count; i++)
        {
            //判断是否已经完成
            //根据不同的任务类型更新不用的进度情况

            if (list[i].isComplete == false)
            {
                switch (CreateTask.Instance.mEveryDayTask[i].taskType)
                {
                    case TaskType.coin:
                        {
                            list[i].task.UpdateProgress(GameMessageMgr.Instance.TotalCoinCount);

                            JSONObject json = new JSONObject();
                            json.AddField("task_id", i);
                            json.AddField("Value", list[i].task.progress);

                            message.Add(json);
                        }
                        break;
                    case TaskType.item:
                        {
                            // Item tasks read their own counts. The 0 only matters for a
                            // non-additive item task, whose progress it sets to 0.
                            list[i].task.UpdateProgress(0);

                            JSONObject json = new JSONObject();
                            json.AddField("task_id", i);
                            json.AddField("Value", list[i].task.progress);
                            
                            message.Add(json);
                        }
                        break;
                    case TaskType.score:
                        {
                            list[i].task.UpdateProgress((int)ScoreMgr.Instance.ResultScore());

                            JSONObject json = new JSONObject();
                            json.AddField("task_id", i);
                            json.AddField("Value", list[i].task.progress);
                            
                            message.Add(json);
                        }
                        break;

                    case TaskType.chanllenge:
                        ChallengeProgress(list[i].task);

                        JSONObject json1 = new JSONObject();
                        json1.AddField("task_id", i);
                        json1.AddField("Value", list[i].task.progress);

                        message.Add(json1);
                        break;

                }
            }
        }

        return message;

    }

    /// <summary>
    /// Collects open activity ids whose integer division by 10000 gives 6: 60012 and 61500 qualify,
    /// 70001 does not. Each collected id must exist in mActivityAllMap.
    /// </summary>
    public JSONObject ActivityDeside()
    {
        System.Collections.Generic.List<ActivityFactory> list = new System.Collections.Generic.List<ActivityFactory>();

        foreach (int id in CreateActivity.Instance.mOpeningActivityCenterList)
        {
            if (id / 10000 == 6)
            {
                list.Add(CreateActivity.Instance.mActivityAllMap[id]);
            }
        }

        JSONObject message = new JSONObject();

        for (int i = 0; i < list.Count; i++)
        {
            //判断是否已经完成
            //根据不同的任务类型更新不用的进度情况

            ActivityTask activity = list[i].activity as ActivityTask;

            if (activity.taskFac.isComplete  == false)
            {
                // Coin tasks have no case here, and expend tasks arrive typed as item. After the
                // task's progress changes, activity.UpdateProgress is called so the activity
                // reflects it.
                switch (activity.taskFac.taskType)
                {
                    case TaskType.chanllenge:
                        {
                            ChallengeProgress(activity.taskFac.task);

                            activity.UpdateProgress();

                            JSONObject json = new JSONObject();
                            json.AddField("activity_id", activity.taskFac.ID);
                            json.AddField("process", activity.taskFac.task.progress);

                            message.Add(json);
                        }
                        break;
                    case TaskType.item:
                        {
                            activity.taskFac.task.UpdateProgress(0);

                            activity.UpdateProgress();

                            JSONObject json = new JSONObject();
                            json.AddField("activity_id", activity.taskFac.ID);
                            json.AddField("process", activity.taskFac.task.progress);

                            message.Add(json);
                        }
                        break;
                    case TaskType.score:
                        {
                            activity.taskFac.task.UpdateProgress((int)ScoreMgr.Instance.ResultScore());

                            activity.UpdateProgress();

                            JSONObject json = new JSONObject();
                            json.AddField("activity_id", activity.taskFac.ID);
                            json.AddField("process", activity.taskFac.task.progress);

                            message.Add(json);
                        }
                        break;
                }
            }
        }
        
        // Wraps the array under an activities field; each entry carries the factory ID as
        // activity_id and the task's progress as process.
        JSONObject json1 = new JSONObject();
        json1.AddField("activities", message);
        return json1;
    }

    public static TaskDeside Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = new TaskDeside();
            }
            return sInstance;
        }
    }
}
