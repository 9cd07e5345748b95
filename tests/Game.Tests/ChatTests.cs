// The chat jobs as a player does them, through the scenes the host builds and the server stand-in on a loopback port.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ChatTests : IDisposable
{
    readonly string m_data = Path.Combine(Path.GetTempPath(), "chat-" + Guid.NewGuid().ToString("N"));
    GameServerProcess m_server;

    public ChatTests()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", m_data);
        Engine.Reset();
        MyNet.SocketClient.Instance.Disconnect();
        Scenes.Register();
        Engine.LoadScene(0);
        Engine.Frames(60);
    }

    public void Dispose()
    {
        Engine.Frames(60);
        MyNet.SocketClient.Instance.Disconnect();
        if (m_server != null) m_server.Dispose();
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
    }

    // the game connected to the server stand-in as after login, as player 7 "Dou"
    void Online(string replies)
    {
        m_server = new GameServerProcess(replies);
        Assert.True(MyNet.SocketClient.Instance.Connect("127.0.0.1", m_server.Port));
        MainPlayerController.Instance.m_iUserId = 7;
        MainPlayerController.Instance.m_strUserName = "Dou";
    }

    static void Click(string path) { UICamera.Notify(GameObject.Find(path), "OnClick", null); Engine.Frame(1f / 30); }
    static void Type(string path, string text) { Program.Run("type " + path + " " + text); }
    static string Label(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }
    static bool Until(Func<bool> done) { return GameServerProcess.Wait(() => { Engine.Frame(1f / 30); return done(); }, 10); }

    const string C = "UI Root/Chat(Clone)/";
    const string World = "UI Root/ChatListWorld(Clone)/List/Label";

    [Fact]
    public void LobbyChatShowsHistoryThenTheWorldLinesAndTheHornBanner()
    {
        Online(@"{
          ""gamelogic.chat.getWorld"": { ""reply"": { ""contents"": [ { ""user_id"": 9, ""nick_name"": ""Bob"", ""content"": ""hi all"" } ] } },
          ""gamelogic.chat.world"": { ""reply"": { ""user_id"": 7, ""nick_name"": ""Dou"", ""content"": ""$content"" } },
          ""gamelogic.chat.announceClient"": { ""reply"": { ""announce"": [ { ""interval"": 5, ""content"": ""Welcome"" } ] } } }");
        UIMgr.Instance.ChangeUI(UIMgr.UIType.Chat);    // the lobby's chat button (DaTingUIItem Chat, DaTingChat)
        UILaBa.Instance.SetChatPosition();
        Assert.True(Until(() => Label(World) == "Bob: hi all"));
        Type(C + "Input", "hello {3}");
        Assert.True(Until(() => Label(World) == "Bob: hi all\nDou: hello {3}"));
        Assert.Equal("", GameObject.Find(C + "Input").GetComponent<UIInput>().value);
        Assert.True(m_server.Printed("gamelogic.chat.world"));
        Assert.True(Until(() => GameObject.Find("UI Root/LaBa(Clone)/LaBaControl/Message/text") != null));
    }
}
