/*
 * Shows a progress tip for the current daily task during a run and moves it when the target is
 * reached. Start picks the first unfinished task whose numeric type suits the game mode: type 4 in
 * item mode, types 1 to 3 in classic mode. It fills the labels and bar, and hides the object in
 * single mode, during forced guide, or when no task matches. Update then refreshes progress each
 * frame from the item map, score, coins, or the static pickup counter fed by GetItem.
 * ShowTaskComplet plays the tween in reverse, and a coroutine plays it forward three seconds
 * later.
 */
using UnityEngine;
using System.Collections;

public class TaskComplateShowTips : MonoBehaviour
{
    public UILabel _labelTaskContent;
    public UIProgressBar _processBarTask;
    public UILabel _labelTaskVaule;

    /// <summary>
    /// Values follow task.Type as mapped in Start: 1 prop, 2 score, 3 coin, 4 item get.
    /// </summary>
    private enum TaskType
    {
        TASK_TYPE_NONE = 0,
        TASK_TYPE_PROP,//道具  完成进度关联道具数量
        TASK_TYPE_SCORE,//分数
        TASK_TYPE_COIN,//金币
        TASK_TYPE_ITEM_GET,//道具个数
    }

    private Task _currentTask;//当前进行中的任务
    private TaskType _taskType = TaskType.TASK_TYPE_NONE;//当前任务的类型

    /// <summary>
    /// Static so the static GetItem can feed them. Start resets them unless single mode hides the
    /// tip first.
    /// </summary>
    public static int _itemModleTaskValue = 0;//道具模式下收集道具
    public static int _tempItemID = 0;//道具模式下收集道具

    //道具模式下当前任务是否完成（用于一种任务只有一次的情况）
    public static bool _itemModleTaskComplate = false;

    /// <summary>
    /// Counts one pickup only when the ID equals the item ID chosen by Start for a type 4 task.
    /// </summary>
    public static void GetItem(int itemID)
    {
        //如果是道具模式下收集了任务收集的道具
        if (itemID == _tempItemID)
        {
            _itemModleTaskValue += 1;
        }
    }

    void Start()
    {
        if (GameMessageMgr.Instance.mIsSingleModel)
        {
            gameObject.SetActive (false);
            return;
        }


        // Defaults to complete, so Update counts nothing until a type 4 task is found and clears
        // the flag.
        _itemModleTaskComplate = true;
        _itemModleTaskValue = 0;
        _tempItemID = 0;

        if (CheckEnv.Instance.IsForceGuide)
        {
            gameObject.SetActive(false);
            return;
        }

        if (MainPlayerController.Instance.m_GameType == GAMETYPE.ITEM_MODE)
        {
            // Only the first unfinished type 4 task is used; the method returns as soon as one is
            // set.
            foreach (TaskFactory everyDayTask in CreateTask.Instance.mEveryDayTask)
            {
                //获取是否已经完成.
                if (!everyDayTask.isComplete)
                {
                    switch (everyDayTask.task.Type)
                    {
                        case 4:
                            _taskType = TaskType.TASK_TYPE_ITEM_GET;
                            _currentTask = everyDayTask.task;
                            _itemModleTaskComplate = false;

                            //增加记录
                            _tempItemID = _currentTask.ItemID;

                            break;
                    }
                }

                if (_currentTask != null)
                {
                    _labelTaskContent.text = everyDayTask.task.TaskText;
                    _labelTaskVaule.text = everyDayTask.task.progress.ToString() + "/" + everyDayTask.task.value.ToString();
                    // Cast to float so the bar gets a fraction: progress 3 of 10 gives 0.3.
                    _processBarTask.value = (float)everyDayTask.task.progress / (float)everyDayTask.task.value;

                    _itemModleTaskComplate = false;

                    return;
                }
            }
        }
        else if (MainPlayerController.Instance.m_GameType == GAMETYPE.CLASSICS_MODE)
        {
            foreach (TaskFactory everyDayTask in CreateTask.Instance.mEveryDayTask)
            {
                //获取是否已经完成.
                if (!everyDayTask.isComplete)
                {
                    switch (everyDayTask.task.Type)
                    {
                        case 1:
                            _taskType = TaskType.TASK_TYPE_PROP;
                            _currentTask = everyDayTask.task;
                            break;
                        case 2:
                            _taskType = TaskType.TASK_TYPE_SCORE;
                            _currentTask = everyDayTask.task;
                            break;
                        case 3:
                            _taskType = TaskType.TASK_TYPE_COIN;
                            _currentTask = everyDayTask.task;
                            break;
                    }
                    if (_currentTask!=null)
                    {
                        _labelTaskContent.text = everyDayTask.task.TaskText;
                        _labelTaskVaule.text = everyDayTask.task.progress.ToString() + "/" + everyDayTask.task.value.ToString();
                        _processBarTask.value = (float)everyDayTask.task.progress /(float) everyDayTask.task.value;

                        _itemModleTaskComplate = false;

                        return; 
                    }
                }
            }
        }
        
        // Reached when nothing matched, including a game type that is neither item nor classic
        // mode.
        if(_currentTask==null)
        {
            this.gameObject.SetActive(false);
        }

    }


    void Update()
    {
        if (GameMessageMgr.Instance.mIsSingleModel)
        {
            return;
        }

        if (MainPlayerController.Instance.m_GameType == GAMETYPE.ITEM_MODE)
        {
            // Setting the flag after the target is met stops further updates and a second
            // completion animation.
            if (_taskType == TaskType.TASK_TYPE_ITEM_GET && (!_itemModleTaskComplate))
            {
                _labelTaskVaule.text = _itemModleTaskValue.ToString() + "/" + _currentTask.value.ToString();
                _processBarTask.value = (float)_itemModleTaskValue / (float)_currentTask.value;

                if (_itemModleTaskValue >= _currentTask.value)
                {
                    ShowTaskComplet();

                    _itemModleTaskComplate = true;
                }
            }
        }
        else
        {
            switch (_taskType)
            {
                case TaskType.TASK_TYPE_PROP:
                    // Progress is the task item's count in ItemMap. Nothing updates while the item
                    // is absent.
                    int itemID = _currentTask.ItemID;
                    if (GameMessageMgr.Instance.ItemMap.ContainsKey(itemID))
                    {
                        int value = GameMessageMgr.Instance.ItemMap[itemID];
                        _labelTaskVaule.text = value.ToString() + "/" + _currentTask.value.ToString();
                        _processBarTask.value = (float)value / (float)_currentTask.value;
                        // Completion is judged from the bar value, which is count divided by
                        // target.
                        if (_processBarTask.value >= 1)
                        {
                            ShowTaskComplet();
                        }
                    }
                    break;
                case TaskType.TASK_TYPE_SCORE:
                    if (ScoreMgr.Instance.GetSingleScore() >= _currentTask.value)
                    {
                        ShowTaskComplet();
                    }

                    // The shown score is capped at the target, so 1500 against 1000 displays
                    // 1000/1000 with a full bar.
                    int score = ScoreMgr.Instance.GetSingleScore() < _currentTask.value ? ScoreMgr.Instance.GetSingleScore() : _currentTask.value;

                    _labelTaskVaule.text = score.ToString() + "/" + _currentTask.value.ToString();
                    _processBarTask.value = (float)score / (float)_currentTask.value;

                    break;
                case TaskType.TASK_TYPE_COIN:
                    if (ScoreMgr.Instance.GetSingleCoin() >= _currentTask.value)
                    {
                        ShowTaskComplet();
                    }

                    int coin = ScoreMgr.Instance.GetSingleCoin() < _currentTask.value ? ScoreMgr.Instance.GetSingleCoin() : _currentTask.value;

                    _labelTaskVaule.text = coin.ToString() + "/" + _currentTask.value.ToString();
                    _processBarTask.value = (float)coin / (float)_currentTask.value;

                    break;
            }
        }

    }

    /// <summary>
    /// Resetting _taskType ends the per-frame checks outside item mode, so the completion plays
    /// once. This happens only when a TweenPosition is present.
    /// </summary>
    private void ShowTaskComplet()
    {
        TweenPosition tweenPosition = GetComponent<TweenPosition>();
        if (tweenPosition)
        {
            tweenPosition.enabled=true;
            tweenPosition.delay = 0f;
            tweenPosition.duration = 1f;
            tweenPosition.PlayReverse();
            _taskType = TaskType.TASK_TYPE_NONE;

            // Started by name, so the string must match the coroutine's method name.
            StartCoroutine("TipsStartGoAway");
        }
    }

    /// <summary>
    /// After three seconds, plays the tween forward again, undoing the earlier PlayReverse.
    /// </summary>
    IEnumerator TipsStartGoAway()
    {
        yield return new WaitForSeconds(3f);
        TweenPosition tweenPosition = GetComponent<TweenPosition>();
        if (tweenPosition)
        {
            tweenPosition.enabled = true;
            tweenPosition.delay = 0f;
            tweenPosition.duration = 1f;
            tweenPosition.Play();
            _taskType = TaskType.TASK_TYPE_NONE;
        }
    }

    
}
