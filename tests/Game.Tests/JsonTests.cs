/*
 * Checks that parsing the task tables fills the daily task list and the activity tasks. A parsed
 * row becomes a typed task that carries the table's goal and text, plus the progress passed in.
 */
using UnityEngine;
using Xunit;

public class JsonTests
{
    [Fact]
    public void TaskTablesLoadFromResourcesIntoTheTasks()
    {
        Engine.Reset();
        CreateTask tasks = CreateTask.Instance;    // reads Task/Task, Task/Target, Activity/ActivityTask
        // Cleared so the parsed task lands at index 0, whatever earlier tests left in the shared
        // instance.
        tasks.mEveryDayTask.Clear();

        tasks.ParseTask(2, 0, 120);                // as the server's task list names row 2, in progress
        TaskFactory coin = tasks.mEveryDayTask[0];
        Assert.Equal(TaskType.coin, coin.taskType);
        Assert.Equal(500, coin.task.value);
        Assert.Equal(120, coin.task.progress);
        Assert.Equal("累计获得500金币", coin.task.TaskText);

        TaskFactory activity = tasks.ParseActivityTask(102, 4);
        Assert.Equal(TaskType.item, activity.taskType);
        Assert.Equal(20, activity.task.value);
        Assert.Equal(5000, tasks.mStateTaskList[1].Score);
    }
}
