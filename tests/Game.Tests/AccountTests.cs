// The account jobs as a player does them: the login screen's inputs and buttons, the server stand-in on a free loopback port.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class AccountTests : IDisposable
{
    // the login server names the game server (its port comes in for PORT)
    const string LoginReplies = @"{
      ""login.main.login"": { ""reply"": { ""result"": 0, ""token"": ""tk"", ""host"": ""127.0.0.1"", ""port"": PORT, ""user_id"": 7, ""username"": ""$username"" } } }";
    /// <summary>
    /// Enter is a bare route entry with no outer braces, so it can be wrapped as the whole game
    /// reply set (OpenLogin's default "{ " + Enter + " }") or combined with other routes.
    /// </summary>
    const string Enter = @"""connector.main.enter"": { ""reply"": { ""result"": 0 } }";

    /// <summary>
    /// A new GUID in "N" format (32 hex digits, no hyphens) gives each test instance its own data
    /// folder, so one test's saved account list is never read by another.
    /// </summary>
    readonly string m_data = Path.Combine(Path.GetTempPath(), "account-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// m_server serves the login routes and m_game the game routes; both stay null until OpenLogin
    /// runs, which is why Dispose checks them.
    /// </summary>
    GameServerProcess m_server, m_game;

    public AccountTests()
    {
        // The tests later read AccountList.json from under m_data, so the variable has to be set
        // before Program.Start and before anything writes account data.
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", m_data);
        // Singletons such as MyNet.SocketClient.Instance outlive a test, so the engine, tips,
        // socket and money bar are reset before the program starts again.
        Engine.Reset();
        Lobby.FreshTips();
        MyNet.SocketClient.Instance.Disconnect();
        Lobby.FreshMoneyBar();
        Program.Start();
    }

    public void Dispose()
    {
        // The client disconnects before the server processes are disposed, and the variable is
        // cleared so the next test starts without this folder.
        Lobby.FreshTips();
        MyNet.SocketClient.Instance.Disconnect();
        if (m_server != null) m_server.Dispose();
        if (m_game != null) m_game.Dispose();
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
    }


    // the login screen, reached from the single lobby: settings, the account list, change account
    void OpenLogin(string replies, string gameReplies = "{ " + Enter + " }")
    {
        // The game server process has to exist first, because its port is written into the login
        // replies on the next line.
        m_game = new GameServerProcess(gameReplies);
        m_server = new GameServerProcess(replies.Replace("PORT", m_game.Port.ToString()));
        Lobby.OpenLogin(m_server.Port);
    }

    /// <summary>
    /// One frame of 1/30 s after the OnClick notification lets the handler's immediate effects show
    /// before the caller looks; slower effects need Until.
    /// </summary>
    static void Click(string path) { UICamera.Notify(GameObject.Find(path), "OnClick", null); Engine.Frame(1f / 30); }
    /// <summary>
    /// The input's value is set directly and no frame runs, so nothing reacts until a later Click
    /// or Until.
    /// </summary>
    static void Type(string path, string text) { GameObject.Find(path).GetComponent<UIInput>().value = text; }
    static string Label(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }
    /// <summary>
    /// Each poll first advances one 1/30 s frame, so the game keeps running while the test waits; a
    /// false result means the time ran out, which RetryOnTheTimeOutPageEntersTheGameServerAgain
    /// relies on.
    /// </summary>
    static bool Until(Func<bool> done, double seconds = 10) { return GameServerProcess.Wait(() => { Engine.Frame(1f / 30); return done(); }, seconds); }

    [Fact]
    public void LogInSavesTheAccount()
    {
        OpenLogin(LoginReplies);
        Type(L + "Login/Account", "player01");
        Type(L + "Login/Password", "secret01");
        Click(L + "Login/LoginButton");
        // The socket's state must reach 2, and then the game server process must log the enter
        // route within 5 s.
        Assert.True(Until(() => MyNet.SocketClient.Instance.m_nState == 2));
        Assert.True(GameServerProcess.Wait(() => m_game.Printed("connector.main.enter"), 5));
        // The path is built from m_data, so this checks that the game wrote its account list under
        // the folder named by GAME_DATA_DIR.
        string saved = File.ReadAllText(Path.Combine(m_data, "AccountList", "AccountList.json"));
        Assert.Contains("player01", saved);
    }

    [Fact]
    public void AGuestBindsAPhoneFromTheSettings()
    {
        // TrimEnd('}') drops only the final brace, because a space stands before the next one ("1
        // } } }" becomes "1 } } "); the two account routes are then added and the closing " }"
        // shuts the outer object again.
        OpenLogin(LoginReplies, DataReplies.TrimEnd('}') + @", ""gamelogic.account.getSecurityCode"": { ""reply"": { ""result"": 0 } }, ""gamelogic.account.update"": { ""reply"": { ""result"": 0 } } }");
        Click(L + "Login/Exit");
        Click(L + "LogInStart/Start");    // the quick login: a guest
        Assert.True(Until(() => GameObject.Find("UI Root/DaTing(Clone)") != null));
        Click("UI Root/DaTing(Clone)/SettingButton");
        // The settings page gets 40 frames before its Account/Down button is looked up.
        Engine.Frames(40);
        Click("UI Root/Setting(Clone)/Account/Down");
        Click("UI Root/Setting(Clone)/Account/UnBound/Bind");
        const string R = "UI Root/Register(Clone)/";
        Type(R + "Account", "player01");
        Type(R + "Email", "13800000000");
        Click(R + "GetCode");
        // The timer label reaching this text is the sign that GetCode went through on the client.
        Assert.True(Until(() => Label(R + "TimeSprite/Time") == "119秒"));
        // The security code request must carry user_id 7 from the login reply and, as "mobile",
        // the number that was typed into the Email field.
        Assert.True(GameServerProcess.Wait(() => m_game.Printed("\"user_id\":7,\"mobile\":\"13800000000\""), 10));
        Type(R + "Password", "secret01");
        Type(R + "PasswordCheck", "secret01");
        Type(R + "Code", "123456");
        // The checkbox is ticked before submitting; RegisterGetsACodeThenSavesTheNewAccount shows
        // that a submit without it is refused with a protocol warning.
        Click(R + "Protocol/SimpleCheckbox");
        Click(R + "SubmitButton");
        // The bind is complete once AccountType reads 1 after the update reply.
        Assert.True(Until(() => PlayerMessage.Instance.AccountType == 1));
        Assert.Null(GameObject.Find("UI Root/Register(Clone)"));
        Assert.NotNull(GameObject.Find("UI Root/Setting(Clone)/Account/Bounded"));    // the open settings page shows the bind
        Assert.Null(GameObject.Find("UI Root/Setting(Clone)/Account/UnBound"));
    }

    const string DataReplies = @"{
      ""connector.main.enter"": { ""reply"": { ""result"": 0, ""nick_name"": ""Dou"", ""coin"": 1000, ""diamond"": 20 } },
      ""gamelogic.task.list"": { ""reply"": [ { ""task_id"": 1, ""state"": 0, ""value"": 1, ""coin"": 100 } ] },
      ""gamelogic.time.getTime"": { ""reply"": { ""year"": 2026, ""month"": 12, ""day"": 18, ""hours"": 12, ""minutes"": 0, ""seconds"": 0 } },
      ""gamelogic.shop.list"": { ""reply"": [ { ""item_id"": 600, ""number"": 3 } ],
        ""pushes"": [ { ""route"": ""OnUpdatePlayer"", ""body"": { ""coin"": 1234 } } ] },
      ""gamelogic.pet.list"": { ""reply"": [] },
      ""gamelogic.ride.list"": { ""reply"": [] },
      ""gamelogic.information.getUserInfo"": { ""reply"": { ""nick_name"": ""Dou"", ""level"": 8, ""exp"": 30, ""cur_role_id"": 1 } } }";

    [Fact]
    public void AfterLoginThePlayersDataIsLoadedIntoTheLobby()
    {
        // The bag table is static and keeps its counts from earlier tests, so the test takes the
        // starting count and expects it to rise by the 3 that shop.list returns for item 600.
        int tickets = ALLGameTables.ReadAllTables.Instance.GetNumByShopID(600);    // the bag is one static table
        OpenLogin(LoginReplies, DataReplies);
        Type(L + "Login/Account", "player01");
        Type(L + "Login/Password", "secret01");
        Click(L + "Login/LoginButton");
        Assert.True(Until(() => GameObject.Find("UI Root/DaTing(Clone)") != null));
        // shop.list replied with item 600 and number 3, so the count must be exactly tickets + 3.
        Assert.Equal(tickets + 3, ALLGameTables.ReadAllTables.Instance.GetNumByShopID(600));
        Assert.Equal("Dou", GameObject.Find("UI Root/DaTing(Clone)/Name").GetComponent<UILabel>().text);    // shown on the first entry
        // The level comes from the getUserInfo reply (level 8), which can arrive after the lobby
        // opens, so it is polled rather than read at once.
        Assert.True(Until(() => Label("UI Root/DaTing(Clone)/Level") == "Lv:8"));    // and the own info's level, exp and head
        Assert.Equal("Toux_da_01", GameObject.Find("UI Root/DaTing(Clone)/Icon").GetComponent<UISprite>().spriteName);
        // The enter reply said coin 1000, but the OnUpdatePlayer push sent with the shop.list
        // reply said 1234, and the later value is the one shown.
        Assert.Equal("1234", Label("UI Root/Money(Clone)/JinBi"));    // the coins pushed while the data loaded
        Assert.Equal("20", Label("UI Root/Money(Clone)/ZhuanShi"));    // the diamonds the enter reply named
    }

    [Fact]
    public void LogoutPushGoesBackToTheSingleLobby()
    {
        OpenLogin(LoginReplies, DataReplies);
        Type(L + "Login/Account", "player01");
        Type(L + "Login/Password", "secret01");
        Click(L + "Login/LoginButton");
        Assert.True(Until(() => GameObject.Find("UI Root/DaTing(Clone)") != null));
        // Type sends a command line to the game server process; here it makes the process push
        // OnLogout with an empty body.
        m_game.Type("push OnLogout {}");
        Assert.True(Until(() => GameObject.Find("UI Root/SingleDaTing(Clone)") != null));
        // After the logout push the socket must no longer be in state 2.
        Assert.False(MyNet.SocketClient.Instance.m_nState == 2);
    }

    [Fact]
    public void RetryOnTheTimeOutPageEntersTheGameServerAgain()
    {
        OpenLogin(LoginReplies);
        Type(L + "Login/Account", "player01");
        Type(L + "Login/Password", "secret01");
        Click(L + "Login/LoginButton");
        Assert.True(Until(() => MyNet.SocketClient.Instance.m_nState == 2));
        m_game.Type("drop");    // the game server loses the connection: the reconnect page, then the time-out page
        Assert.True(Until(() => GameObject.Find("UI Root/TryConnect(Clone)") != null));
        Assert.True(Until(() => GameObject.Find("UI Root/SingleModel(Clone)/TimeOutWithSingleModel/Retry") != null));
        Click("UI Root/SingleModel(Clone)/TimeOutWithSingleModel/Retry");
        Assert.True(Until(() => m_game.Printed("[2] <- connector.main.enter")));    // entered again on a new connection
        // The 100 connect calls are followed by a 2 s window, and Until must return false, so the
        // reconnect page may not appear at any point in it.
        for (int i = 0; i < 100; i++) MyNet.SocketClient.Instance.ConnectMainSvr("127.0.0.1", m_game.Port);    // closed on purpose, as for a fight server
        Assert.False(Until(() => GameObject.Find("UI Root/TryConnect(Clone)") != null, 2));
    }

    [Fact]
    public void AWrongPasswordReplyShowsItsWarning()
    {
        // Only the login route is given, and it answers result 2; OpenLogin's default enter route
        // is still served but is never reached.
        OpenLogin(@"{ ""login.main.login"": { ""reply"": { ""result"": 2 } } }");
        Type(L + "Login/Account", "player01");
        Type(L + "Login/Password", "wrong001");
        Click(L + "Login/LoginButton");
        // A refused login leaves the socket in state 3, and the warning is read only after that
        // state is reached.
        Assert.True(Until(() => MyNet.SocketClient.Instance.m_nState == 3));
        Assert.Equal("密码错误", Label(L + "Login/ReminderLable/PasswordLabel"));
    }

    [Fact]
    public void RegisterGetsACodeThenSavesTheNewAccount()
    {
        // Both register routes belong to the login server process, so the game server process only
        // gets OpenLogin's default enter route.
        OpenLogin(@"{ ""login.main.getSecurityCode"": { ""reply"": { ""result"": 0 } }, ""login.main.Register"": { ""reply"": { ""result"": 0 } } }");
        Click(L + "Login/Buttons/Register");
        Type(L + "Register/Account", "newbie01");
        Type(L + "Register/Email", "13800000000");
        Click(L + "Register/GetCode");
        Assert.True(Until(() => Label(L + "Register/TimeSprite/Time") == "119秒"));
        Type(L + "Register/Password", "secret01");
        Type(L + "Register/PasswordCheck", "secret01");
        Type(L + "Register/Code", "123456");
        Click(L + "Register/SubmitButton");
        // The warning is read right after the click's single frame with no wait, so it is set on
        // the client without a server round trip.
        Assert.Equal("请同意《注册协议》!", Label(L + "Register/ReminderLable/ProtocolLabel"));
        Click(L + "Register/Protocol/SimpleCheckbox");
        Click(L + "Register/SubmitButton");
        // A successful Register reply brings back the Login page, and the new account name must
        // then be in the saved list.
        Assert.True(Until(() => GameObject.Find(L + "Login") != null));
        Assert.Contains("newbie01", File.ReadAllText(Path.Combine(m_data, "AccountList", "AccountList.json")));
    }

    [Fact]
    public void ForgottenPasswordIsChangedWithACode()
    {
        // The update route lists two replies; the test expects the first submit to get result 1
        // and the second to get result 0.
        OpenLogin(@"{ ""login.main.getSecurityCode"": { ""reply"": { ""result"": 0 } }, ""login.main.update"": { ""replies"": [ { ""result"": 1 }, { ""result"": 0 } ] } }");
        Click(L + "Login/Buttons/ForgetPassword");
        Type(L + "LogInForgetpassword/Account", "player01");
        Click(L + "LogInForgetpassword/GetCode");
        Assert.True(Until(() => Label(L + "LogInForgetpassword/TimeSprite/Time") == "119秒"));
        Type(L + "LogInForgetpassword/Code", "123456");
        Type(L + "LogInForgetpassword/Password", "newpass01");
        Type(L + "LogInForgetpassword/PasswordCheck", "newpass01");
        Click(L + "LogInForgetpassword/SubmitButton");
        // result 1 (no such account): the code button is back and the page stays
        Assert.True(Until(() => GameObject.Find(L + "LogInForgetpassword/GetCode") != null));
        Assert.NotNull(GameObject.Find(L + "LogInForgetpassword"));
        // The second submit reuses the code and passwords already typed, and its result 0 reply
        // returns the player to the Login page.
        Click(L + "LogInForgetpassword/SubmitButton");
        Assert.True(Until(() => GameObject.Find(L + "Login") != null));
    }

    /// <summary>
    /// L is the path prefix of the login screen, and every L + "…" path in this class starts with
    /// it.
    /// </summary>
    const string L = "UI Root/LogIn(Clone)/";
}
