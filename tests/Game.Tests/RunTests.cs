using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class RunTests
{
    readonly ITestOutputHelper o;
    public RunTests(ITestOutputHelper o) { this.o = o; }

    [Fact]
    public void Probe()
    {
        Engine.Reset();
        Engine.EchoLog = false;
        Engine.Log += (t, s) => { if (t != LogType.Log) o.WriteLine(t + ": " + s); };
        Scenes.Register();
        Engine.LoadScene(0);
        Engine.Frames(60);
        var go = new GameObject("start");
        go.AddComponent<UIChangeScene>().Function = UIChangeScene.FunctionType.start;
        UICamera.Notify(go, "OnClick", null);
        Engine.Frames(200);
        o.WriteLine(Program.Tree(null));
    }
}
