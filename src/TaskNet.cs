/*
 * Requests the daily task list from the server and rebuilds local task state from the reply.
 * Building the instance registers ParseTask for gamelogic.task.list, so the asynchronous request
 * sent by SendMsg ends in ParseTask. ParseTask refills CreateTask, sets the stage target, starts
 * the clock and data requests, and hides the loading indicator that SendMsg showed.
 */
using UnityEngine;
using MyNet;

public class TaskNet
{
    SocketClient m_pGameSock = new SocketClient();
    private static TaskNet sInstance = new TaskNet();
    public TaskNet()
    {
        GameMsgHandler.Instance.AddCustomHandler("gamelogic.task.list", ParseTask);
    }

    public void SendMsg()
    {

        SocketClient.Instance.RequestAsyn("gamelogic.task.list", null);
        UIMgr.Instance.ShowNetLoading();
    }

    /// <summary>
    /// Clears the daily list first so that repeated replies do not stack, and keeps entries in
    /// reply order, which TaskDeside indexes by. Entries missing any of the four fields are
    /// skipped. Each accepted entry overwrites _taskAwardCoint, so the coin of the last one is
    /// kept.
    /// </summary>
    public void ParseTask(int cmd, SimpleJSON.JSONNode j)
    {
        CreateTask.Instance.mEveryDayTask.Clear();
        foreach (SimpleJSON.JSONNode elementJson in j.list)
        {
            if (elementJson.HasField("task_id") &&
                elementJson.HasField("state") &&
                elementJson.HasField("value") &&
            elementJson.HasField("coin"))
            {
                GameMessageMgr.Instance._taskAwardCoint = elementJson.GetField("coin").n;
                CreateTask.Instance.ParseTask(elementJson.GetField("task_id").n, elementJson.GetField("state").n, elementJson.GetField("value").n);
            }
        }

        CreateTask.Instance.CreateStateTask();

        GameClock.Instance.SendMsg();

        RequireNetDate.Instance.RequireData();
        UIMgr.Instance.HideNetLoading();
    }

    /// <summary>
    /// Instantiates the Activity prefab through ResourceManager; the new object is not kept in a
    /// field.
    /// </summary>
    void FinishLoadActivityHandler()
    {
        GameObject _activityRootNode = (GameObject)GameObject.Instantiate(ResourceManager.Instance.GetResource("Assets/Resources/Prefabs/Activity"));
    }
    public static TaskNet Instance
    {

        get
        {
            if (sInstance == null)
            {
                sInstance = new TaskNet();
            }
            return sInstance;
        }
    }
}
