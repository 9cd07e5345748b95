// The friends jobs as a player does them: logged in through the login screen, the lobby's friends button, the
// friends screen's tabs, rows and buttons; the server stand-in on a free loopback port.
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test gets its own instance, so the constructor and Dispose bracket every test. They reset
/// the singletons and static state that the tests share, including the socket, tips, blacklist and
/// engine. They also start and stop the two server processes that LogIn creates.
/// </summary>
public class FriendsTests : IDisposable
{
    // login, enter and the data the loading page waits for, then the friend routes of each test
    const string Data = @"
      ""login.main.login"": { ""reply"": { ""result"": 0, ""token"": ""tk"", ""host"": ""127.0.0.1"", ""port"": PORT, ""user_id"": 7, ""username"": ""$username"" } },
      ""connector.main.enter"": { ""reply"": { ""result"": 0 } },
      ""gamelogic.task.list"": { ""reply"": [] },
      ""gamelogic.time.getTime"": { ""reply"": { ""year"": 2026, ""month"": 12, ""day"": 18, ""hours"": 12, ""minutes"": 0, ""seconds"": 0 } },
      ""gamelogic.information.getUserInfo"": USERINFO,
      ""gamelogic.shop.list"": { ""reply"": [] },
      ""gamelogic.pet.list"": { ""reply"": [] },
      ""gamelogic.ride.list"": { ""reply"": [] },
      ""gamelogic.rank.getFriendRank"": { ""reply"": { ""array"": [
        { ""user_id"": 7, ""nick_name"": ""Me"" },
        { ""user_id"": 21, ""nick_name"": ""Ann"", ""avatar_id"": 2, ""max_score"": 12345, ""level"": 3, ""vip"": 1, ""praise"": 0 },
        { ""user_id"": 22, ""nick_name"": ""Bob"", ""avatar_id"": 1, ""max_score"": 800, ""level"": 5, ""vip"": 0, ""praise"": 1 } ] } },";
    /// <summary>
    /// Stands in for USERINFO in Data as the own-info reply. AnUnknownIdIsNotFound passes a bare
    /// result 1 in its place.
    /// </summary>
    const string SelfInfo = @"{ ""reply"": { ""nick_name"": ""Me"", ""level"": 5, ""exp"": 30, ""role_id"": 1 } }";
    /// <summary>
    /// Two recommended players, Cat (31) and Dan (32), in that order. Like every route fragment
    /// here, it ends with a comma so fragments can be concatenated into one JSON object.
    /// </summary>
    const string Recommend = @"
      ""gamelogic.friend.ask"": { ""reply"": { ""friends"": [
        { ""user_id"": 31, ""nick_name"": ""Cat"", ""avatar_id"": 1, ""max_score"": 50, ""vip"": 0, ""level"": 1 },
        { ""user_id"": 32, ""nick_name"": ""Dan"", ""avatar_id"": 3, ""max_score"": 70, ""vip"": 2, ""level"": 2 } ] } },";
    /// <summary>
    /// Eve's time is 100 and Fay's is 200. RequestsAreAcceptedOrRejectedOneByOne expects Fay, the
    /// later one, in the first row.
    /// </summary>
    const string Requests = @"
      ""gamelogic.friend.message"": { ""reply"": { ""requests"": [
        { ""friend_user_id"": 41, ""friend_nick_name"": ""Eve"", ""friend_avatar_id"": 1, ""max_score"": 10, ""time"": 100, ""vip"": 0, ""level"": 1, ""avatar_id"": 1 },
        { ""friend_user_id"": 42, ""friend_nick_name"": ""Fay"", ""friend_avatar_id"": 2, ""max_score"": 20, ""time"": 200, ""vip"": 0, ""level"": 2, ""avatar_id"": 2 } ] } },";

    /// <summary>
    /// A per-test folder passed to the game through GAME_DATA_DIR. The tests later search it for
    /// the cache files the game writes, such as fendavex.xml and rank.xml.
    /// </summary>
    readonly string m_data = Path.Combine(Path.GetTempPath(), "friends-" + Guid.NewGuid().ToString("N"));
    GameServerProcess m_login, m_game;

    public FriendsTests()
    {
        // Set before Program.Start so the game starts with this test's data folder.
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", m_data);
        Engine.Reset();
        Lobby.FreshTips();
        MyNet.SocketClient.Instance.Disconnect();
        // The blacklist lives on a singleton and would otherwise carry rows from an earlier test
        // into TheBlacklistIsClearedOneByOneOrAll.
        AdminTools.Instance.m_ListBlacks.Clear();
        Program.Start();
    }

    public void Dispose()
    {
        // Drops the client's connection before the server processes are killed below.
        MyNet.SocketClient.Instance.Disconnect();
        Engine.Frames(60);    // the tips hide themselves
        Lobby.FreshTips();
        if (m_login != null) m_login.Dispose();
        if (m_game != null) m_game.Dispose();
        // Cleared so a later test class does not inherit this test's folder.
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
    }


    // logs in (below), then clicks the lobby's friends button
    void OpenFriends(string replies, string userInfo = SelfInfo)
    {
        LogIn(replies, userInfo);
        Click("UI Root/DaTing(Clone)/haoyou");
    }

    // logs in as player01 through the login screen and waits for the lobby
    void LogIn(string replies, string userInfo = SelfInfo)
    {
        // The own-info reply is swapped in for USERINFO. The test's routes are then appended with
        // their trailing whitespace and comma trimmed, and the whole is wrapped in braces to form
        // the replies file.
        string all = "{" + Data.Replace("USERINFO", userInfo) + replies.TrimEnd().TrimEnd(',') + "}";
        // The game server starts first because the login reply must carry its port. Its own copy
        // gets port 0.
        m_game = new GameServerProcess(all.Replace("PORT", "0"));
        // The login server's copy names the game server's real port. For example, if the game
        // server got 50123, the login reply says "port": 50123.
        m_login = new GameServerProcess(all.Replace("PORT", m_game.Port.ToString()));
        Lobby.LogIn(m_login.Port, "player01");
        // The ranking reply has three rows, including the player's own id 7. The wait expects
        // exactly two friends, Ann and Bob, and fails after 10 seconds.
        Assert.True(Until(() => GameObject.Find("UI Root/DaTing(Clone)") != null && AdminTools.Instance.m_ListFriends.Count == 2));
    }

    /// <summary>
    /// Writes the same line to both processes, since the test does not track which one the client
    /// is connected to.
    /// </summary>
    void Push(string line) { m_login.Type(line); m_game.Type(line); }    // to whichever the client is on
    /// <summary>
    /// Runs one frame at 30 fps after the click so the handler's UI changes take effect before the
    /// next check.
    /// </summary>
    static void Click(string path) { UICamera.Notify(GameObject.Find(path), "OnClick", null); Engine.Frame(1f / 30); }
    static string Label(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }
    /// <summary>
    /// False both when the object is missing and when it or a parent is inactive.
    /// </summary>
    static bool Shown(string path) { GameObject go = GameObject.Find(path); return go != null && go.activeInHierarchy; }
    /// <summary>
    /// Each poll runs one game frame before checking, every 20 ms for up to 10 seconds.
    /// </summary>
    static bool Until(Func<bool> done) { return GameServerProcess.Wait(() => { Engine.Frame(1f / 30); return done(); }, 10); }
    /// <summary>
    /// True if any UITips under UIMgr shows exactly this text.
    /// </summary>
    static bool Tipped(string text)
    {
        foreach (UITips tip in UIMgr.Instance.GetComponentsInChildren<UITips>())
            if (tip.GetComponentInChildren<UILabel>().text == text) return true;
        return false;
    }
    /// <summary>
    /// Checks the printed output of both processes, because a request may go to either server.
    /// Gives up after 5 seconds.
    /// </summary>
    bool Sent(string text) { return GameServerProcess.Wait(() => m_login.Printed(text) || m_game.Printed(text), 5); }

    /// <summary>
    /// The scroll's suffix selects the tab's list: 0 for friends, 1 for recommended, 2 for
    /// requests, 3 for the blacklist.
    /// </summary>
    const string F = "UI Root/Friends(Clone)/";
    const string S = F + "background/Scroll";

    [Fact]
    public void TheFriendListComesWithTheFriendRankingAndIsCachedForTheDay()
    {
        OpenFriends("");
        Assert.True(Until(() => Shown(S + "0/Grid/1")));
        Assert.Equal("Ann", Label(S + "0/Grid/0/Name/name"));
        // The score 12345 is shown with a thousands separator.
        Assert.Equal("12,345", Label(S + "0/Grid/0/Score"));
        Assert.Equal("Bob", Label(S + "0/Grid/1/Name/name"));
        Assert.False(Shown(S + "0/Grid/2"));
        Assert.Equal("2", Label(F + "Num"));
        Assert.Equal("100", Label(F + "Limit"));    // no VIP
        // The cache file may sit in any subfolder of the data folder, so the first match is read.
        string cache = File.ReadAllText(Directory.GetFiles(m_data, "fendavex.xml", SearchOption.AllDirectories)[0]);
        Assert.Contains("FriendsName=\"Ann\"", cache);
    }

    [Fact]
    public void ARecommendedPlayerIsAskedAndLeavesTheList()
    {
        // "replies" gives one answer per call, in order. The first is for Cat's Add button and the
        // second for AddAll.
        OpenFriends(Recommend + @"""gamelogic.friend.askFriends"": { ""replies"": [ { ""result"": 0 }, { ""result"": 0 } ] },");
        Click(F + "Tab1");
        Assert.True(Until(() => Shown(S + "1/Grid/1")));
        Assert.Equal("Cat", Label(S + "1/Grid/0/Name/name"));
        Click(S + "1/Grid/0/Add");
        Assert.True(Sent("\"ids\":[31]"));
        Assert.True(Until(() => Tipped("好友申请已发送！")));
        // Once Cat is removed, Dan moves up into row 0 and row 1 is hidden.
        Assert.True(Until(() => Label(S + "1/Grid/0/Name/name") == "Dan" && !Shown(S + "1/Grid/1")));
        Click(F + "background/RecommendBtns/AddAll");
        // Only Dan is left, so AddAll sends just his id.
        Assert.True(Sent("\"ids\":[32]"));
        Assert.True(Until(() => Tipped("一键申请好友成功！")));
        Assert.False(Shown(S + "1/Grid/0"));
    }

    [Fact]
    public void AFullFriendListShowsTheLimitWarning()
    {
        // Result 1 is the full-list answer. Cat therefore stays in the list and the warning window
        // opens.
        OpenFriends(Recommend + @"""gamelogic.friend.askFriends"": { ""reply"": { ""result"": 1 } },");
        Click(F + "Tab1");
        Assert.True(Until(() => Shown(S + "1/Grid/0")));
        Click(S + "1/Grid/0/Add");
        Assert.True(Until(() => GameObject.Find("UI Root/FriendLimitWarn(Clone)") != null));
        Assert.Equal("Cat", Label(S + "1/Grid/0/Name/name"));
        Click("UI Root/FriendLimitWarn(Clone)/Close");
        Assert.Null(GameObject.Find("UI Root/FriendLimitWarn(Clone)"));
    }

    [Fact]
    public void TheRankingsFriendsPageGoesBackToTheRankingAndTheRankingToTheLobby()
    {
        // LogIn rather than OpenFriends, because the friends screen is reached here through the
        // ranking's friends board.
        LogIn("");
        Click("UI Root/DaTing(Clone)/paihang");
        Click("UI Root/Ranking(Clone)/Tab3");
        Click("UI Root/Ranking(Clone)/HaoYou/Friends");
        Click(F + "Back");
        Assert.NotNull(GameObject.Find("UI Root/Ranking(Clone)/HaoYou"));    // back on the friends board
        Click("UI Root/Ranking(Clone)/Back");
        Assert.NotNull(GameObject.Find("UI Root/DaTing(Clone)"));
    }

    [Fact]
    public void RequestsAreAcceptedOrRejectedOneByOne()
    {
        OpenFriends(Requests + @"""gamelogic.friend.agree"": { ""reply"": { ""result"": 0 } },");
        Click(F + "Tab2");
        Assert.True(Until(() => Shown(S + "2/Grid/1")));
        Assert.Equal("Fay", Label(S + "2/Grid/0/Name/name"));    // newest first
        Assert.Equal("2", Label(F + "Tab2/num/Label"));
        Click(S + "2/Grid/0/Accept");
        // agree 1 means accept. Fay's id 42 is in the first row.
        Assert.True(Sent("\"friend_user_id\":42,\"agree\":1"));
        Assert.True(Until(() => !Shown(S + "2/Grid/1")));
        Assert.Equal("Eve", Label(S + "2/Grid/0/Name/name"));
        Assert.True(Until(() => m_game.Printed("getFriendRank") || m_login.Printed("getFriendRank")));
        Click(S + "2/Grid/0/Ignore");
        // agree 0 means ignore. Eve's 41 is the only request left.
        Assert.True(Sent("\"friend_user_id\":41,\"agree\":0"));
        Assert.False(Shown(S + "2/Grid/0"));
        // The request counter badge is hidden once no requests remain.
        Assert.False(Shown(F + "Tab2/num"));
    }

    [Fact]
    public void APushedRequestJoinsTheListAndAllAreAccepted()
    {
        OpenFriends(Requests + @"""gamelogic.friend.agrees"": { ""reply"": { ""result"": 0 } },");
        Click(F + "Tab2");
        Assert.True(Until(() => Shown(S + "2/Grid/1")));
        // The pushed request from Gus is appended as row 2 after the listed ones, and the counter
        // goes from 2 to 3.
        Push(@"push OnAskFriend {""friend_user_id"":43,""friend_nick_name"":""Gus"",""friend_avatar_id"":1,""max_score"":5,""update_time"":300,""level"":1,""avatar_id"":1}");
        Assert.True(Until(() => Shown(S + "2/Grid/2")));
        Assert.Equal("Gus", Label(S + "2/Grid/2/Name/name"));
        Assert.Equal("3", Label(F + "Tab2/num/Label"));
        Click(F + "background/MessageBtns/AcceptAll");
        // The ids follow the rows' order: Fay, Eve, then the pushed Gus.
        Assert.True(Sent("\"ids\":[42,41,43],\"agree\":1"));
        Assert.True(Until(() => Tipped("一键同意加为好友成功！")));
        Assert.False(Shown(S + "2/Grid/0"));
    }

    [Fact]
    public void AcceptingAllWithNoRequestsOnlyTells()
    {
        OpenFriends("");
        Click(F + "Tab2");
        Click(F + "background/MessageBtns/AcceptAll");
        // Checked right after the click's single frame, with no wait. Nothing is sent because
        // there are no requests.
        Assert.True(Tipped("没有可以添加好友的玩家！"));
        Click(F + "background/MessageBtns/RefuseAll");
        Assert.True(Tipped("没有可以拒绝好友的玩家！"));
    }

    [Fact]
    public void AFriendIsLikedOnceADay()
    {
        // The first like of Ann gets result 0. The direct second call below gets result 1, which
        // shows "already liked".
        OpenFriends(@"""gamelogic.friend.praise"": { ""replies"": [ { ""result"": 0 }, { ""result"": 1 } ] },");
        Assert.True(Until(() => Shown(S + "0/Grid/1")));
        // Bob's praise is 1 in the ranking reply, so his like button starts hidden.
        Assert.False(Shown(S + "0/Grid/1/Zan"));    // Bob was liked today
        Click(S + "0/Grid/0/Zan");
        Assert.True(Sent("\"friend_user_id\":21"));
        Assert.True(Until(() => Tipped("点赞成功")));
        Assert.False(Shown(S + "0/Grid/0/Zan"));
        Assert.Equal(1, AdminTools.Instance.m_ListFriends[0].iSent);
        // Called on the controller because Ann's like button is already hidden.
        FriendsController.Instance.SendDianZanMsg(21);    // a second like of the same friend
        Assert.True(Until(() => Tipped("已经点过赞了")));
    }

    [Fact]
    public void APushedDeletionLeavesTheFriendList()
    {
        OpenFriends("");
        Assert.True(Until(() => Shown(S + "0/Grid/1")));
        // Deletes Ann (21). Bob moves up to row 0 and the count drops to 1.
        Push(@"push OnDeleteFriend {""friend_user_id"":21}");
        Assert.True(Until(() => !Shown(S + "0/Grid/1")));
        Assert.Equal("Bob", Label(S + "0/Grid/0/Name/name"));
        Assert.Equal("1", Label(F + "Num"));
    }

    [Fact]
    public void TheBlacklistIsClearedOneByOneOrAll()
    {
        OpenFriends("");
        // Bob (22) is a friend. Id 55 is in no reply, yet it still gets the second blacklist row.
        AdminTools.Instance.AddPeopleToBlackList(22);    // as the room chat's black button does
        AdminTools.Instance.AddPeopleToBlackList(55);
        Click(F + "Tab3");
        Assert.True(Until(() => Shown(S + "3/Grid/1")));
        Assert.Equal("Bob", Label(S + "3/Grid/0/Name/name"));
        Click(S + "3/Grid/0/Remove");
        Assert.False(AdminTools.Instance.IsInBlackList(22));
        Assert.False(Shown(S + "3/Grid/1"));
        Click(F + "background/BlackBtns/RemoveAll");
        Assert.Empty(AdminTools.Instance.m_ListBlacks);
        Assert.False(Shown(S + "3/Grid/0"));
    }

    [Fact]
    public void AnUnknownIdIsNotFound()
    {
        // The user-info route here answers only result 1, for every call.
        OpenFriends("", @"{ ""reply"": { ""result"": 1 } }");    // no such player
        Assert.True(Until(() => Shown(F + "Find/FindButton")));
        // The id 7 comes from the login reply's user_id.
        Assert.Equal("7", Label(F + "Find/mineID"));    // the player's own id
        GameObject.Find(F + "Find/Input").GetComponent<UIInput>().value = "99";
        Click(F + "Find/FindButton");
        Assert.True(Sent("{\"player_id\":99}"));
        Assert.True(Until(() => Shown(F + "Find/nofind")));
        Assert.False(RoleMsgNet.Instance.IsFindFriend);
    }

    // the rankings: the lobby's ranking button, the tabs, a like from the charm board
    const string Boards = @"
      ""gamelogic.rank.getScoreRank"": { ""reply"": { ""leftTime"": 30, ""array"": [
        { ""user_id"": 7, ""nick_name"": ""Me"", ""avatar_id"": 1, ""max_score"": 500, ""level"": 5, ""rank"": RANK },
        { ""user_id"": 21, ""nick_name"": ""Ann"", ""avatar_id"": 2, ""max_score"": 12345, ""level"": 3, ""vip"": 1, ""rank"": 1 },
        { ""user_id"": 22, ""nick_name"": ""Bob"", ""avatar_id"": 1, ""max_score"": 800, ""level"": 5, ""rank"": 2 }SELF ] } },
      ""gamelogic.rank.getMeiLiRank"": { ""reply"": { ""leftTime"": 60, ""array"": [
        { ""user_id"": 7, ""nick_name"": ""Me"", ""avatar_id"": 1, ""i_accept_num"": 0, ""level"": 5, ""praise"": 0, ""rank"": 0 },
        { ""user_id"": 21, ""nick_name"": ""Ann"", ""avatar_id"": 2, ""i_accept_num"": 9, ""level"": 3, ""praise"": 0, ""rank"": 1 },
        { ""user_id"": 22, ""nick_name"": ""Bob"", ""avatar_id"": 1, ""i_accept_num"": 4, ""level"": 5, ""praise"": 1, ""rank"": 2 } ] } },
      ""gamelogic.friend.praise"": { ""reply"": { ""result"": 0 } },";
    /// <summary>
    /// Prefix of the ranking screen's paths.
    /// </summary>
    const string R = "UI Root/Ranking(Clone)/";

    [Fact]
    public void TheBoardsShowTheirRankingsAndACharmRowIsLiked()
    {
        // RANK gives the own row rank 3. SELF appends a fourth row for user 7 after Ann and Bob.
        LogIn(Boards.Replace("RANK", "3").Replace("SELF", @", { ""user_id"": 7, ""nick_name"": ""Me"", ""avatar_id"": 1, ""max_score"": 500, ""level"": 5, ""rank"": 3 }"));
        Click("UI Root/DaTing(Clone)/paihang");
        // Inactive components are skipped by GetComponentsInChildren. The four rows therefore
        // count as three.
        Assert.True(Until(() => GameObject.Find(R + "Score/Grid").GetComponentsInChildren<ScoreItem>().Length == 3));    // slot 0 (the own row) is hidden
        ScoreItem[] rows = GameObject.Find(R + "Score/Grid").GetComponentsInChildren<ScoreItem>();
        Assert.Equal("Ann", rows[0].nameLabel.text);
        Assert.Equal("12,345", rows[0].scoreLabel.text);
        Assert.Equal("您的当前排名是3,请继续加油努力哦", Label(R + "Score/Ranking"));
        Engine.Frames(40);    // the boards' first countdown tick has asked for all four
        Click(R + "Tab1");
        // Two charm rows: Ann and Bob, without the own rank-0 row.
        Assert.True(Until(() => GameObject.Find(R + "MeiLi/Grid").GetComponentsInChildren<MeiLiItem>().Length == 2));
        MeiLiItem ann = GameObject.Find(R + "MeiLi/Grid").GetComponentsInChildren<MeiLiItem>()[0];
        Assert.Equal(21, ann.user_id);
        Assert.False(GameObject.Find(R + "MeiLi/Grid").GetComponentsInChildren<MeiLiItem>()[1].SpriteTiaoZhan.gameObject.activeSelf);    // Bob liked today
        UICamera.Notify(ann.SpriteTiaoZhan.gameObject, "OnClick", null);
        Assert.True(Sent("\"friend_user_id\":21"));
        Assert.True(Until(() => Tipped("点赞成功")));
        Assert.False(ann.SpriteTiaoZhan.gameObject.activeSelf);
        // The rankings are cached to rank.xml under the data folder.
        Assert.Contains("<IP src=", File.ReadAllText(Directory.GetFiles(m_data, "rank.xml", SearchOption.AllDirectories)[0]));
    }

    [Fact]
    public void AnUnrankedPlayerSeesTheNotRankedTip()
    {
        // Rank 0 with no extra own row is the unranked case. The tip shows and the rank sentence
        // is hidden.
        LogIn(Boards.Replace("RANK", "0").Replace("SELF", ""));
        Click("UI Root/DaTing(Clone)/paihang");
        Assert.True(Until(() => Shown(R + "weishengbangTips")));
        Assert.False(Shown(R + "Score/Ranking"));
    }
}
