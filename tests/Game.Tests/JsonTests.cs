using MyNet;
using UnityEngine;
using Xunit;

public class JsonTests
{
    [Fact]
    public void TaskTablesLoadFromResourcesIntoTheTasks()
    {
        Engine.Reset();
        CreateTask tasks = CreateTask.Instance;    // reads Task/Task, Task/Target, Activity/ActivityTask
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

    [Fact]
    public void MailNumReplyTravelsThroughTheRouteSchema()
    {
        Engine.Reset();
        int route = BodyCodec.RouteCode("gamelogic.message.mailNum");
        Assert.Equal("gamelogic.message.mailNum", BodyCodec.RouteName(route));

        // the server encodes the reply by the route file's "response" schema: field ids, not names
        JSONObject reply = new JSONObject("{\"mail_num\":2,\"challenge_num\":0,\"charm_num\":1,\"chat_num\":3}");
        byte[] wire = BodyCodec.Encode(route, reply, false);
        Assert.Equal(new byte[] { 4, 1, 2, 2, 0, 3, 1, 4, 3 }, wire);

        SimpleJSON.JSONNode got = BodyCodec.Decode(route, wire, false);
        Assert.Equal(2, got.GetField("mail_num").n);
        Assert.Equal(3, got.GetField("chat_num").n);
    }

    [Fact]
    public void RequestWithoutSchemaTravelsAsJsonText()
    {
        Engine.Reset();
        int route = BodyCodec.RouteCode("gamelogic.task.getPrize");
        JSONObject request = new JSONObject(JSONObject.Type.OBJECT);
        request.AddField("task_id", 3);

        byte[] wire = BodyCodec.Encode(route, request, true);
        Assert.Equal("{\"task_id\":3}", System.Text.Encoding.UTF8.GetString(wire));
        Assert.Equal(3, BodyCodec.Decode(route, wire, true).GetField("task_id").n);
    }
}
