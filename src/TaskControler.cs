/*
 * Refreshes the task panel's badges each time it is enabled. It shows a friend-request count and
 * the number of daily tasks still to finish, and also exposes that number statically as
 * TaskComplateCount.
 */
using UnityEngine;

/// <summary>
/// 任务面板控制器.
/// </summary>
public class TaskControler : MonoBehaviour
{
    //完成任务的个数
    public UILabel _labelTaskNeedFinsh;
    public GameObject _friendNeedCheck;

    /// <summary>
    /// Remaining count from the last refresh; it stays at its default 0 until the panel is first
    /// enabled.
    /// </summary>
    public static int TaskComplateCount;

    // Use this for initialization
    void Start()
    {
       
    }


    void OnEnable()
    {
        UpdateTaskComplateCount();
    }

    private void UpdateTaskComplateCount()
    {
        if(FriendsController.Instance!=null)
        {
            if(FriendsController.Instance.GetFriendMsg()>0)//有好友请求
            {
                _friendNeedCheck.SetActive(true);
                _friendNeedCheck.transform.Find("Label").GetComponent<UILabel>().text = FriendsController.Instance.GetFriendMsg().ToString();
            }
            else
            {
                _friendNeedCheck.SetActive(false);
            }
        }
        else
        {
            // Without a FriendsController instance, the pending count is read from AdminTools.
            if (AdminTools.Instance.FriendsMegNum > 0)
            {
                _friendNeedCheck.SetActive(true);
                _friendNeedCheck.transform.Find("Label").GetComponent<UILabel>().text = AdminTools.Instance.FriendsMegNum.ToString();
            }
            else
            {
                _friendNeedCheck.SetActive(false);
            }
        }

        int taskCompleteCount = 0;

        for (int i = 0; i < CreateTask.Instance.mEveryDayTask.Count; i++)
        {
            // Only tasks in state 2 count as finished.
            if(CreateTask.Instance.mEveryDayTask[i].state==2)//此任务不可领奖.
            {
                taskCompleteCount++;
            }
        }

        // Remaining is 3 minus finished: with 1 finished it shows 2, and at 0 or below the label
        // and its parent are hidden. The value is stored statically even when no label is
        // assigned.
        taskCompleteCount=3-taskCompleteCount;
        if(_labelTaskNeedFinsh!=null)
        {
            _labelTaskNeedFinsh.text = taskCompleteCount.ToString();

            if(taskCompleteCount<=0)
            {
                _labelTaskNeedFinsh.parent.gameObject.SetActive(false);
                _labelTaskNeedFinsh.gameObject.SetActive(false);
            }
            else
            {
                _labelTaskNeedFinsh.parent.gameObject.SetActive(true);
                _labelTaskNeedFinsh.gameObject.SetActive(true);
            }
            
        }

        TaskComplateCount = taskCompleteCount;
    }



    // Update is called once per frame
    void Update()
    {
        


    }
}
