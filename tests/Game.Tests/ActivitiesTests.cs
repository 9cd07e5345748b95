// The activity jobs as a new player meets them: log in from the single lobby; the first entry to the lobby shows the
// activity centre (new rows and the older centre's widgets), the CD key pages, the first-purchase gift bag, the system
// notice after the sign-in, and the game clock; the login and game servers are server stand-ins on free loopback ports.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit builds a new instance for each test, so the constructor and Dispose run around every test,
/// each with its own data folder and its own pair of server processes.
/// </summary>
public class ActivitiesTests : IDisposable
{
    /// <summary>
    /// The login reply only hands over the token and user 7; LogIn replaces PORT with the game
    /// server process's port.
    /// </summary>
    const string Login = @"{ ""login.main.login"": { ""reply"": { ""result"": 0, ""token"": ""tk"", ""host"": ""127.0.0.1"", ""port"": PORT, ""user_id"": 7 } } }";

    // what the game server answers while the player's data loads; then the job's own routes
    const string Data = @"
      ""connector.main.enter"": { ""reply"": { ""result"": 0 } },
      ""gamelogic.task.list"": { ""reply"": [] },
      ""gamelogic.time.getTime"": { ""reply"": { ""year"": 2026, ""month"": 12, ""day"": 18, ""hours"": 12, ""minutes"": 0, ""seconds"": 0 } },
      ""gamelogic.shop.list"": { ""reply"": [] },
      ""gamelogic.pet.list"": { ""reply"": [] },
      ""gamelogic.ride.list"": { ""reply"": [] },";

    // a login reward to take, a run task (the older centre's 60001 too) and the VIP page; FIRST is the gift's row
    const string List = @"
      ""gamelogic.activity.list"": { ""reply"": { ""activities"": [
        { ""activity_id"": 10001, ""type"": 3, ""state"": 1, ""value"": 3, ""title"": ""连续登录"", ""describe"": ""连续登录3天"", ""begin_time"": ""12-18"", ""end_time"": ""12-25"" },
        { ""activity_id"": 60001, ""type"": 4, ""state"": 0, ""value"": 1200, ""title"": ""跑酷达人"", ""describe"": ""单局5000分"", ""begin_time"": ""12-18"", ""end_time"": ""12-31"" },
        { ""activity_id"": 42001, ""type"": 2, ""state"": 0, ""title"": ""VIP特权"", ""describe"": ""VIP礼包"", ""begin_time"": ""12-18"", ""end_time"": ""12-31"" } FIRST ],
        ""announce"": { ""title"": ""公告"", ""content"": ""圣诞活动开启"" } } },";

    /// <summary>
    /// A new GUID-named temporary folder is created for each test instance.
    /// </summary>
    readonly string m_data = Path.Combine(Path.GetTempPath(), "activities-" + Guid.NewGuid().ToString("N"));
    GameServerProcess m_login, m_game;

    public ActivitiesTests()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", m_data);
        Engine.Reset();
        MyNet.SocketClient.Instance.Disconnect();
        // the activity singletons of earlier tests: no list, no flags, a fresh older centre
        ActivityNetNew.Instance._dataList.Clear();
        ActivityNetNew.Instance._isInAcitity = false;
        ActivityNetNew.Instance._isCDKeyAward = false;
        // CreateActivity is looked up by name in the assembly that holds ActivityNet.
        Type create = typeof(ActivityNet).Assembly.GetType("CreateActivity");
        // The private static sInstance field is replaced with a new object; passing true to
        // Activator.CreateInstance allows a non-public constructor, so the older centre starts
        // with no state from earlier tests.
        create.GetField("sInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Activator.CreateInstance(create, true));
        GameMessageMgr.Instance.SignState = 0;
        Lobby.FreshMoneyBar();
        Program.Start();
    }

    public void Dispose()
    {
        // Sixty frames run before the disconnect, giving the UI time to finish its pending work.
        Engine.Frames(60);
        MyNet.SocketClient.Instance.Disconnect();
        if (m_login != null) m_login.Dispose();
        if (m_game != null) m_game.Dispose();
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
    }

    // logs in from the single lobby (settings, account list, change account); the lobby's first entry asks for the
    // activity list again and shows the centre
    void LogIn(string jobReplies, string first = "")
    {
        // The reply set is "{" + Data + List + the job's routes + "}"; Data and List each end with
        // a comma, so the job's routes close the object, and FIRST is replaced by first, which is
        // an extra row or nothing.
        m_game = new GameServerProcess("{" + Data + List.Replace("FIRST", first) + jobReplies + "}");
        m_login = new GameServerProcess(Login.Replace("PORT", m_game.Port.ToString()));
        Lobby.LogIn(m_login.Port, "newbie01");
        // The first ActivityChildShow row appearing is the sign that the lobby's first entry has
        // opened the activity centre.
        Assert.True(Until(() => GameObject.Find(A + "Center/List/Grid/ActivityChildShow(Clone)") != null));
        Engine.Frames(20);    // the centre's scale-in
    }

    /// <summary>
    /// Looks the path up and hands it to the GameObject overload, which notifies OnClick and then
    /// runs one 1/30 s frame.
    /// </summary>
    static void Click(string path) { Click(GameObject.Find(path)); }
    static void Click(GameObject go) { UICamera.Notify(go, "OnClick", null); Engine.Frame(1f / 30); }
    static string Label(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }
    static string Sprite(string path) { return GameObject.Find(path).GetComponent<UISprite>().spriteName; }
    /// <summary>
    /// The waits here always allow 20 s, with one 1/30 s frame per poll.
    /// </summary>
    static bool Until(Func<bool> done) { return GameServerProcess.Wait(() => { Engine.Frame(1f / 30); return done(); }, 20); }
    /// <summary>
    /// The grid is found under the activity root, and i indexes its children in hierarchy order.
    /// </summary>
    static Transform Row(string grid, int i) { return GameObject.Find(A + grid).transform.GetChild(i); }

    /// <summary>
    /// D is the path prefix of the lobby and A the path prefix of the activity page.
    /// </summary>
    const string D = "UI Root/DaTing(Clone)/", A = "UI Root/Activity(Clone)/";

    [Fact]
    public void TheLobbyShowsTheActivityCentreWhoseRowsTakeAPrizeOrGoToTheirScreen()
    {
        // The getPrize reply has two items, 100 and 110, with counts 500 and 5; the Award page
        // then shows Icon1 and Icon2 with these counts and no Icon3.
        LogIn(@"""gamelogic.activity.getPrize"": { ""reply"": { ""result"": 0, ""itemIds"": [100, 110], ""counts"": [500, 5] } }");
        Assert.Equal("圣诞活动开启", Label(A + "Center/Announce"));
        // Row 0 is activity 10001, the first in the list, with state 1; its button shows the
        // Huod_text_02 sprite.
        Transform login = Row("Center/List/Grid", 0);
        Assert.Equal("连续登录", login.Find("Title").GetComponent<UILabel>().text);
        Assert.Equal("Huod_text_02", login.Find("Button/Text").GetComponent<UISprite>().spriteName);    // "get"
        Click(login.Find("Button").gameObject);
        Assert.True(Until(() => GameObject.Find(A + "Award") != null));
        Assert.True(Until(() => m_game.Printed(@"gamelogic.activity.getPrize {""activity_id"":10001}")));
        Assert.Equal("img_jinbi", Sprite(A + "Award/Icon1"));
        Assert.Equal("X500", Label(A + "Award/Icon1/Count"));
        Assert.Equal("X5", Label(A + "Award/Icon2/Count"));
        Assert.Null(GameObject.Find(A + "Award/Icon3"));
        Click(A + "Award/OkButton");
        Assert.Null(GameObject.Find(A + "Award"));
        // not to be taken yet: the VIP row goes to the VIP page and asks nothing
        Click(Row("Center/List/Grid", 2).Find("Button").gameObject);
        Engine.Frames(5);
        Assert.NotNull(GameObject.Find("UI Root/Vip(Clone)"));
        // A request that was not sent cannot be waited for, so the test sleeps 300 ms to let any
        // stray request reach the log before checking that none came.
        System.Threading.Thread.Sleep(300);
        Assert.False(m_game.Printed(@"{""activity_id"":42001}"));
    }

    [Fact]
    public void TheOlderCentreShowsTheListedTasksAndAProgressPushReopensItWithOneTakeable()
    {
        LogIn(@"""gamelogic.activity.getPrize"": { ""reply"": { ""result"": 0, ""itemIds"": [100], ""counts"": [500] } }");
        // In the older centre's Widgets, row 0 is activity 60001 and row 1 the VIP activity, while
        // row 2 is the CD key row, which is there even though the list has no such entry.
        Transform run = Row("Center/Widgets", 0);
        Assert.Equal("跑酷达人", run.Find("normal/TitleLabel").GetComponent<UILabel>().text);
        Assert.Equal("VIP特权", Row("Center/Widgets", 1).Find("normal/TitleLabel").GetComponent<UILabel>().text);
        Assert.Equal("兑换码", Row("Center/Widgets", 2).Find("normal/TitleLabel").GetComponent<UILabel>().text);    // always there
        Click(run.Find("normal").gameObject);
        // Clicking the normal face shows the press face, and with no progress push yet the
        // progress reads 0.
        Assert.Equal("完成度：0 / 5000", run.Find("press/Progress").GetComponent<UILabel>().text);
        Click(A + "Center/closeButton");
        Engine.Frames(5);
        // The pushed progress of 5200 must reopen the centre with that row showing the finished
        // sprite, and the press face then reads 5200 against 5000.
        m_game.Type(@"push gamelogic.activity.getProgress {""activities"":[{""activity_id"":60001,""process"":5200}]}");
        Assert.True(Until(() => GameObject.Find(A + "Center/Widgets/ActivityCenterWidget(Clone)") != null));
        run = Row("Center/Widgets", 0);
        Assert.Equal("Huod_text_02", run.Find("normal/button").GetComponent<UIButton>().normalSprite);    // finished
        Click(run.Find("normal").gameObject);
        Assert.Equal("完成度：5200 / 5000", run.Find("press/Progress").GetComponent<UILabel>().text);
        Click(run.Find("press/button").gameObject);
        Assert.True(Until(() => m_game.Printed(@"gamelogic.activity.getPrize {""activity_id"":60001}")));
    }

    [Fact]
    public void ACDKeyIsCheckedForLengthThenByTheServerAndItsRewardPopsUp()
    {
        // The first useCode call gets result 0 and the second gets result 2, in that order.
        LogIn(@"""gamelogic.activity.useCode"": { ""replies"": [ { ""result"": 0 }, { ""result"": 2 } ] }");
        Click(Row("Center/Widgets", 2).Find("normal/button").gameObject);    // the CD key row
        UIInput input = GameObject.Find(A + "CDkey/CDkeyInput").GetComponent<UIInput>();
        // Pressing OK with an empty input only sets the notice.
        Click(A + "CDkey/OkButton");
        Assert.Equal("请输入兑换码！", Label(A + "CDkey/NoticeLabel"));
        // "GIFT0000" has 8 characters, short of 16, so the length notice appears, and the 300 ms
        // sleep then shows that no useCode request was sent.
        input.value = "GIFT0000";
        Click(A + "CDkey/OkButton");
        Assert.Equal("您输入的兑换码不是16位！", Label(A + "CDkey/NoticeLabel"));
        System.Threading.Thread.Sleep(300);
        Assert.False(m_game.Printed("gamelogic.activity.useCode"));
        // This code has 16 characters, so it is sent and answered with the first reply, result 0.
        input.value = "GIFT000011112222";
        Click(A + "CDkey/OkButton");
        Assert.True(Until(() => GameObject.Find("UI Root/RewardPanel(Clone)/Rewards/reward(Clone)") != null));
        Assert.True(Until(() => m_game.Printed(@"gamelogic.activity.useCode {""code"":""GIFT000011112222""}")));
        Transform rewards = GameObject.Find("UI Root/RewardPanel(Clone)/Rewards").transform;    // CDkeyReward "GIFT"
        // The reward panel has two entries, and the second shows img_zuanshi with x10.
        Assert.Equal(2, rewards.childCount);
        Assert.Equal("img_zuanshi", rewards.GetChild(1).GetComponent<UISprite>().spriteName);
        Assert.Equal("x10", rewards.GetChild(1).GetChild(0).GetComponent<UILabel>().text);
        Click("UI Root/RewardPanel(Clone)/Button");
        // The second 16-character code gets the second reply, result 2, and that notice is polled
        // for because it arrives from the server.
        input.value = "HORN000011112222";
        Click(A + "CDkey/OkButton");
        Assert.True(Until(() => Label(A + "CDkey/NoticeLabel") == "兑换码已经被使用！"));
    }

    [Fact]
    public void TheActivityPageCDKeySendsTheCodeAndShowsTheAwardOrTheServersReason()
    {
        // On this page the reply's own items are shown: item 500 with count 3 on success, and on
        // result 5 the info text exactly as the server sent it.
        LogIn(@"""gamelogic.activity.useCode"": { ""replies"": [ { ""result"": 0, ""itemIds"": [500], ""counts"": [3] }, { ""result"": 5, ""info"": ""兑换码不存在"" } ] }");
        Click(A + "Center/CDKeyTab");
        // Text is typed here through Program.Run's "type" command rather than by setting
        // UIInput.value directly.
        Program.Run("type " + A + "CDKeyNew/Input HORN000011112222");
        Click(A + "CDKeyNew/Ok");
        Assert.True(Until(() => GameObject.Find(A + "Award") != null));
        Assert.True(Until(() => m_game.Printed(@"gamelogic.activity.useCode {""code"":""HORN000011112222""}")));
        // A successful code closes CDKeyNew and opens Award, which carries the CDKeyGet marker.
        Assert.Null(GameObject.Find(A + "CDKeyNew"));
        Assert.Equal("img_laba", Sprite(A + "Award/Icon1"));
        Assert.Equal("X3", Label(A + "Award/Icon1/Count"));
        Assert.NotNull(GameObject.Find(A + "Award/CDKeyGet"));
        Click(A + "Award/OkButton");
        Click(A + "Center/CDKeyTab");
        Program.Run("type " + A + "CDKeyNew/Input NOPE000011112222");
        Click(A + "CDKeyNew/Ok");
        Assert.True(Until(() => GameObject.Find(A + "CDKeyNew/Error") != null));
        Assert.Equal("兑换码不存在", Label(A + "CDKeyNew/Error"));
        // A refused code shows the Error label and opens no Award.
        Assert.Null(GameObject.Find(A + "Award"));
    }

    /// <summary>
    /// Gift begins with ", " so that it can follow the list's last row when it replaces FIRST;
    /// STATE becomes 1 (bought) or 0 (not bought).
    /// </summary>
    const string Gift = @", { ""activity_id"": 20001, ""type"": 6, ""state"": STATE, ""title"": ""首充礼包"", ""describe"": ""首充礼包"", ""begin_time"": ""12-18"", ""end_time"": ""12-31"" }";

    [Fact]
    public void ABoughtFirstGiftIsReceivedThroughItsThreePages()
    {
        // With state 1 the gift page offers Receive and not Buy, and getPrize answers with item
        // 110, count 60.
        LogIn(@"""gamelogic.activity.getPrize"": { ""reply"": { ""result"": 0, ""itemIds"": [110], ""counts"": [60] } }", Gift.Replace("STATE", "1"));
        Click(A + "Center/closeButton");
        Click(D + "Gift");
        const string G = "UI Root/GiftBag(Clone)/";
        Assert.Null(GameObject.Find(G + "BK/Buy"));
        Click(G + "BK/Receive");
        Assert.True(Until(() => m_game.Printed(@"gamelogic.activity.getPrize {""activity_id"":20001}")));
        // with no activity centre open, the prize reply marks the gift taken and drops its row from the list
        Assert.True(Until(() => ActivityNetNew.Instance.GetFirstGiftID() == 0));
        // After the prize the BK page closes, and the Fly, Diamond and Money pages are confirmed
        // one after another.
        Assert.Null(GameObject.Find(G + "BK"));
        Click(G + "Fly/FlySure");
        Click(G + "Diamond/DiamondSure");
        Click(G + "Money/MoneySure");
        Assert.Null(GameObject.Find("UI Root/GiftBag(Clone)"));
        // Once the last page is confirmed, the gift page and the lobby's Gift button are both gone
        // and the player is marked as having received it.
        Assert.Null(GameObject.Find(D + "Gift"));
        Assert.True(Player.MainPlayer.isHaveRecive);
    }

    [Fact]
    public void AFirstGiftNotYetBoughtOffersTheDiamondShopInstead()
    {
        // With state 0 the page offers Buy instead of Receive, and Buy closes the gift page and
        // opens the money bar's diamond panel.
        LogIn("", Gift.Replace("STATE", "0"));
        Click(A + "Center/closeButton");
        Click(D + "Gift");
        Assert.Null(GameObject.Find("UI Root/GiftBag(Clone)/BK/Receive"));
        Click("UI Root/GiftBag(Clone)/BK/Buy");
        Assert.Null(GameObject.Find("UI Root/GiftBag(Clone)"));
        Assert.NotNull(GameObject.Find("UI Root/Money(Clone)/Recharge/DiamondPanel"));
        System.Threading.Thread.Sleep(300);
        // The sleep gives any request time to arrive before the check that no getPrize was sent.
        Assert.False(m_game.Printed("gamelogic.activity.getPrize"));
    }

    [Fact]
    public void ClosingTheCentreShowsTheSignInAndAfterItTheSystemNotice()
    {
        // No job routes are added, so the game server process answers only the data and list
        // routes.
        LogIn("");
        Click(A + "Center/closeButton");
        Engine.Frames(5);
        Assert.Null(GameObject.Find("UI Root/Activity(Clone)"));
        Assert.NotNull(GameObject.Find("UI Root/Sign(Clone)"));
        Click("UI Root/Sign(Clone)/Close");
        Engine.Frames(20);
        const string N = "UI Root/SysNotice(Clone)/";
        Assert.StartsWith("亲爱的玩家", Label(N + "Notice/Text"));
        // The activity button replaces the notice text with a centre embedded in the notice that
        // has no closeButton, and it switches to the butt_huodongzhongxin_01 sprite.
        Click(N + "ActivityButton");
        Assert.Null(GameObject.Find(N + "Notice"));
        Assert.NotNull(GameObject.Find(N + "Activity/Activity(Clone)/Center"));
        Assert.Null(GameObject.Find(N + "Activity/Activity(Clone)/Center/closeButton"));    // the notice's own close
        Assert.Equal("butt_huodongzhongxin_01", Sprite(N + "ActivityButton"));
        Click(N + "NoticeButton");
        Assert.NotNull(GameObject.Find(N + "Notice/Text"));
        // Thirty frames after the close, the whole notice must be gone.
        Click(N + "CloseButton");
        Engine.Frames(30);
        Assert.Null(GameObject.Find("UI Root/SysNotice(Clone)"));
    }

    [Fact]
    public void TheServerClockRunsAndTimesTheChatCooldownAndTheVipHours()
    {
        LogIn(@"""gamelogic.chat.world"": { ""reply"": { ""user_id"": 7, ""nick_name"": ""Dou"", ""content"": ""$content"" } }");
        GameClock clock = GameClock.Instance;
        // The clock starts at the time given in the getTime reply from Data.
        Assert.Equal(new DateTime(2026, 12, 18, 12, 0, 0), clock.CurrentTimeToDateTime());
        Engine.Frames(120);
        Assert.Equal(4, clock.GetSecond());    // 120 frames of 1/30 s
        // a reply without every field leaves the time
        m_game.Type(@"push gamelogic.time.getTime {""year"":2030,""month"":1}");
        // Frames run on both sides of the 300 ms sleep so the push is received and handled before
        // the year is checked.
        Engine.Frames(10);
        System.Threading.Thread.Sleep(300);
        Engine.Frames(10);
        Assert.Equal(2026, clock.GetYear());
        // two lines within ChatManage's 2 s: the second waits
        Click(A + "Center/closeButton");
        Click(D + "Chat");
        const string C = "UI Root/Chat(Clone)/";
        Program.Run("type " + C + "Input hello");
        Program.Run("type " + C + "Input again");
        // Both lines are typed with no frame between them, so the second lands within the
        // cooldown; it is refused with the tips text and stays in the input.
        Assert.Contains("秒内不可发送", Label(C + "Tips/Label"));
        Assert.Equal("again", GameObject.Find(C + "Input").GetComponent<UIInput>().value);
        // Seventy frames of 1/30 s come to about 2.33 s, past the 2 s cooldown, so the same line
        // can be sent again.
        Engine.Frames(70);
        Program.Run("type " + C + "Input again");
        Assert.True(Until(() => m_game.Printed(@"gamelogic.chat.world {""content"":""again""}")));
        // VIP 1 with one hour left counts down on the clock once the VIP page has read it
        ScoreMgr.Instance.VipTime1 = 1;
        ScoreMgr.Instance.SetVip(1);
        UIMgr.Instance.ChangeUI(UIMgr.UIType.Vip);
        Engine.Frame(1f / 30);
        Assert.True(clock.IsVipDaoJiShi);
        // Thirty-five frames of 100 s come to 3500 s, under the hour, so VIP 1 stays.
        for (int i = 0; i < 35; i++) Engine.Frame(100f);
        Assert.Equal(1, ScoreMgr.Instance.GetVip());
        // Two more frames bring the total to 3700 s, past 3600 s, so the VIP level falls to 0.
        for (int i = 0; i < 2; i++) Engine.Frame(100f);
        Assert.Equal(0, ScoreMgr.Instance.GetVip());
    }
}
