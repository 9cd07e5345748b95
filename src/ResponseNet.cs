/*
 * In Start, registers TaskProgress for two task-update message names. The handler writes into the
 * daily task list in CreateTask.Instance and into GameMessageMgr.
 */
using UnityEngine;
using SimpleJSON;

public class ResponseNet : MonoBehaviour
{
    public ResponseNet()
    {
    }

    // Use this for initialization
    void Start()
    {
        MyNet.GameMsgHandler.Instance.AddCustomHandler("updateTask", TaskProgress);
        MyNet.GameMsgHandler.Instance.AddCustomHandler("gamelogic.task.updateTask", TaskProgress);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void TaskProgress(int cmd, JSONNode j)
    {
        JSONArray finishtaskIds = j.HasField("finish_task") ? j.GetField("finish_task").list : null;
        // With no finish_task list, no task is marked complete here and later fields are still read.
        if (finishtaskIds != null)
        for (int i = 0; i < finishtaskIds.Count; i++)
        {
            int task_id = finishtaskIds[i].n;
            // Every task whose ID matches is marked complete with state 1, so duplicate ids update
            // all of their matches.
            foreach (TaskFactory task in CreateTask.Instance.mEveryDayTask)
            {
                if (task_id == task.task.ID)
                {
                    task.isComplete = true;
                    task.state = 1;
                }
            }
        }
        // A new state-task id rebuilds that task right away.
        if (j.HasField("task_state"))
        {
            GameMessageMgr.Instance.currentStateTaskID = j.GetField("task_state").n;
            CreateTask.Instance.CreateStateTask();
        }
        if (j.HasField("threeTaskDoneCoin"))
        {
            GameMessageMgr.Instance._taskAwardCoint = j.GetField("threeTaskDoneCoin").n;
        }
        JSONArray processtasks = j.HasField("process_task") ? j.GetField("process_task").list : null;
        if (processtasks == null)
            return;
        for (int i = 0; i < processtasks.Count; i++)
        {
            if (processtasks[i].HasField("task_id"))
            {
                int task_id = processtasks[i].GetField("task_id").n;
                // An entry changes progress only when it has both task_id and value.
                if (processtasks[i].HasField("value"))
                {
                    int progress = processtasks[i].GetField("value").n;
                    foreach (TaskFactory task in CreateTask.Instance.mEveryDayTask)
                    {
                        if (task.task.ID == task_id)
                        {
                            task.task.progress = progress;
                        }
                    }
                }
            }
        }
    }
}
