// The mailbox jobs as a player does them: the lobby's badge, the XinXi screen's tabs and rows, the server stand-in
// on a free loopback port answering MessageNet (and GameHelpNet) from the replies each test gives.
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit makes a new instance for each test, so each test gets its own m_data folder and server.
/// Dispose runs after every test, even a failed one, to close the socket, stop the server process
/// and clear the data-folder variable.
/// </summary>
public class MailTests : IDisposable
{
    /// <summary>
    /// GameObject.Find returns the first match for Row, which the asserts treat as the top row, the
    /// newest mail.
    /// </summary>
    const string X = "UI Root/XinXi(Clone)/";
    const string Row = X + "Pages/Email/Grid/EmailItem(Clone)/";

    // two mails: a system one with 50 gold (100) and a plain notice; the list comes newest last and shows newest first
    const string Mails = @"""gamelogic.message.mailNum"": { ""reply"": { ""mail_num"": 2, ""challenge_num"": 1, ""charm_num"": 1, ""chat_num"": 0 } },
      ""gamelogic.message.mail"": { ""reply"": [
        { ""index_id"": 11, ""user_id"": 0, ""nick_name"": ""sys"", ""avatar_id"": 1, ""title"": ""gift"", ""content"": ""50 gold"", ""send_time"": ""12-17"", ""type"": 1, ""new_flag"": 1, ""attachment"": [[100, 50]] },
        { ""index_id"": 12, ""user_id"": 0, ""nick_name"": ""sys"", ""avatar_id"": 1, ""title"": ""notice"", ""content"": ""servers down at 3"", ""send_time"": ""12-18"", ""type"": 1, ""new_flag"": 1, ""attachment"": [[0, 0]] } ] }";

    /// <summary>
    /// A unique temp folder per instance, passed to the game through GAME_DATA_DIR in Lobby so
    /// saved player files don't leak between tests.
    /// </summary>
    readonly string m_data = Path.Combine(Path.GetTempPath(), "mail-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Set only in Lobby; it stays null when a test fails before reaching it, hence the null check
    /// in Dispose.
    /// </summary>
    GameServerProcess m_server;

    public void Dispose()
    {
        Engine.Frames(90);    // the tips hide themselves
        // The game's side of the connection closes before the server process goes away.
        MyNet.SocketClient.Instance.Disconnect();
        if (m_server != null) m_server.Dispose();
        // Cleared so a later test that never calls Lobby doesn't read this test's folder.
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
    }

    // started, connected and in the online lobby with the counts loaded (as after the login's data load)
    void Lobby(string replies)
    {
        // Set before Engine.Reset and Program.Start, so the game built below reads its data from
        // this test's folder.
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", m_data);
        ZhuceRootNode.IsGoPVE = false;    // a help run of an earlier test: its run's loading
        Engine.Reset();
        // Drops any connection an earlier test left open before the game is started again.
        MyNet.SocketClient.Instance.Disconnect();
        Program.Start();
        // The replies object maps each route to one "reply", to "replies" given in turn (first
        // call gets the first), or to a reply plus "pushes" sent after it. Each test joins its
        // route entries with commas inside these braces.
        m_server = new GameServerProcess("{ " + replies + " }");
        CheckEnv.Instance.ipAddr = "127.0.0.1:" + m_server.Port;
        // StartGameNet has to come after the address above is set, since it connects to the port
        // of the server just started.
        CheckEnv.Instance.StartGameNet();
        // Single-player mode is switched off before the lobby UI is built.
        GameMessageMgr.Instance.mIsSingleModel = false;
        CreateLogInArchive.Instance.CreateFolders();
        UIMgr.Instance.ChangeUI(UIMgr.UIType.DaTing);
        // Init asks for the counts. The assert waits until the server has logged its mailNum
        // reply, and the five frames let that reply reach the lobby badge.
        MessageNet.m_Instance.Init();
        Assert.True(Sent("-> reply gamelogic.message.mailNum"));
        Engine.Frames(5);
    }

    void OpenMailbox(string replies)
    {
        Lobby(replies);
        Click("UI Root/DaTing(Clone)/XinXi");
    }

    static void Click(string path)
    {
        // Asserting first makes a wrong path fail with its name instead of a null reference inside
        // Notify; the frame afterwards lets the click's handler show its effects.
        GameObject go = GameObject.Find(path);
        Assert.True(go != null, "no " + path);
        UICamera.Notify(go, "OnClick", null);
        Engine.Frame(1f / 30);
    }
    static string Label(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }
    /// <summary>
    /// Counts the children of a page's grid. GameObject.Find skips inactive objects, so this only
    /// works for the tab currently shown.
    /// </summary>
    static int Rows(string page) { return GameObject.Find(X + "Pages/" + page + "/Grid").transform.childCount; }
    /// <summary>
    /// Steps one frame per poll until done holds, within the limit of 10 given to
    /// GameServerProcess.Wait; returns false on time-out so the caller's Assert.True fails.
    /// </summary>
    static bool Until(Func<bool> done) { return GameServerProcess.Wait(() => { Engine.Frame(1f / 30); return done(); }, 10); }
    /// <summary>
    /// Matches the server process's printed log: "&lt;- route" lines are requests it received,
    /// "-&gt; reply route" lines its answers, and request bodies appear as JSON.
    /// </summary>
    bool Sent(string text) { return GameServerProcess.Wait(() => { Engine.Frame(1f / 30); return m_server.Printed(text); }, 10); }

    [Fact]
    public void TheLobbyBadgeCountsUnreadAndTheMailboxListsTheMailsNewestFirst()
    {
        Lobby(Mails);
        // The badge adds up the four counts from mailNum: 2 + 1 + 1 + 0 = 4.
        Assert.Equal("4", Label("UI Root/DaTing(Clone)/XinXi/JiaoBiao/Label"));
        Click("UI Root/DaTing(Clone)/XinXi");
        Assert.True(Until(() => Rows("Email") == 2));
        // The Email tab shows mail_num, 2.
        Assert.Equal("2", Label(X + "Tabs/Email/Num"));
        // The first row holds mail 12, the last one in the reply, which bears out the newest-first
        // order.
        Assert.Equal("servers down at 3", Label(Row + "m_LabelContent"));
        // For a type 1 mail the name label shows the game's fixed system text, not the reply's
        // nick_name "sys".
        Assert.Equal("系统消息", Label(Row + "m_LabelName"));
        // Both rows share a name, so GameObject.Find can't reach the second one; the host's tree
        // command picks it out with the #2 suffix and shows mail 11's content.
        Assert.Contains("m_LabelContent \"50 gold\"", Program.Run("tree " + X + "Pages/Email/Grid/EmailItem(Clone)#2"));    // the second row, as the host names it
        Assert.Null(GameObject.Find(X + "Pages/Email/NoEmail"));    // hidden
    }

    [Fact]
    public void OpeningAMailReadsItOnceAndLowersTheCount()
    {
        OpenMailbox(Mails + @", ""gamelogic.message.read"": { ""reply"": { ""result"": 0 } }");
        Assert.True(Until(() => Rows("Email") == 2));
        Click(Row + "Open");
        // Opening the top row sends a read for its index_id, 12.
        Assert.True(Sent("{\"index_id\":12}"));
        // The read's result 0 lowers the Email count from 2 to 1.
        Assert.True(Until(() => Label(X + "Tabs/Email/Num") == "1"));
        Assert.True(GameObject.Find(Row + "Objs").activeSelf);
        Click(Row + "Open");    // closes again, no second read
        Engine.Frames(10);
        Assert.False(GameObject.Find(Row).transform.Find("Objs").gameObject.activeSelf);
        // m_EmailNum still at 1 after the close shows the mail was not read a second time.
        Assert.Equal(1, MessageNet.m_Instance.m_EmailNum);
    }

    [Fact]
    public void DeletingAMailTakesItsRowAwayOnlyWhenTheServerAgrees()
    {
        OpenMailbox(Mails + @", ""gamelogic.message.read"": { ""reply"": { ""result"": 0 } },
          ""gamelogic.message.delete"": { ""replies"": [ { ""result"": 1 }, { ""result"": 0 } ] }");
        Assert.True(Until(() => Rows("Email") == 2));
        Click(Row + "Open");
        Click(Row + "Objs/Delete");    // refused: the row stays
        // Waiting for the server's log of the delete request means the refusal, result 1 (the
        // first listed reply), is on its way before rows are counted.
        Assert.True(Sent("<- gamelogic.message.delete"));
        Engine.Frames(10);
        Assert.Equal(2, Rows("Email"));
        // The second delete gets result 0, the next reply in turn, so this time the row goes.
        Click(Row + "Objs/Delete");
        Assert.True(Until(() => Rows("Email") == 1));
        // The row left on top is mail 11, the one not deleted.
        Assert.Equal(11, GameObject.Find(Row).GetComponent<EmailItem>().index_id);
    }

    [Fact]
    public void TakingAnAttachmentRemovesTheMailAndAMissingOneIsSaid()
    {
        OpenMailbox(Mails + @", ""gamelogic.message.delete"": { ""reply"": { ""result"": 0 } },
          ""gamelogic.message.getAttachment"": { ""replies"": [ { ""result"": 2 }, { ""result"": 0 } ] }");
        Assert.True(Until(() => Rows("Email") == 2));
        Click(Row + "LingQu");    // the notice has nothing to take: taking it deletes it
        Assert.True(Until(() => Rows("Email") == 1));
        // Mail 11, now on top, shows its attachment count of 50 from [[100, 50]].
        Assert.Equal("×50", Label(Row + "IconNum"));
        Click(Row + "LingQu");
        // The first getAttachment reply is result 2, which the game reports as a tip while keeping
        // the row.
        Assert.True(Sent("{\"index_id\":11}"));
        Assert.True(Until(() => NoticeWindowsController.Instance.mCurrentTipsList.Count > 0));
        Assert.Equal("附件不存在!", Label("UI Root/Tips(Clone)/GameObject/Tips"));
        Assert.Equal(1, Rows("Email"));
        // The second reply, result 0, takes the attachment and removes the last row, so the
        // empty-box label shows.
        Click(Row + "LingQu");
        Assert.True(Until(() => Rows("Email") == 0));
        Assert.True(GameObject.Find(X + "Pages/Email/NoEmail").activeSelf);
    }

    [Fact]
    public void ClearingAllAsksFirstThenDeletesEveryRow()
    {
        OpenMailbox(Mails + @", ""gamelogic.message.delete"": { ""reply"": { ""result"": 0 } }");
        Assert.True(Until(() => Rows("Email") == 2));
        Click(X + "QingKong");
        Engine.Frames(20);
        // The confirmation window's question is checked before answering yes.
        Assert.Equal("是否删除所有邮件", Label("UI Root/NoticeWindows(Clone)/Label"));
        Click("UI Root/NoticeWindows(Clone)/YesButton");
        // One delete names every listed mail in row order, 12 then 11, as repeated index_id keys
        // in a single body.
        Assert.True(Sent("{\"index_id\":12,\"index_id\":11}"));
        Assert.True(Until(() => Rows("Email") == 0));
        Assert.True(GameObject.Find(X + "Pages/Email/NoEmail").activeSelf);
    }

    [Fact]
    public void TakingAllAttachmentsTakesEveryMailAtOnce()
    {
        OpenMailbox(Mails + @", ""gamelogic.message.getAttachment"": { ""reply"": { ""result"": 0 } }");
        Assert.True(Until(() => Rows("Email") == 2));
        Click(X + "LingQu");
        // Like clearing, taking all sends one getAttachment naming both ids in row order.
        Assert.True(Sent("{\"index_id\":12,\"index_id\":11}"));
        Assert.True(Until(() => Rows("Email") == 0));
    }

    [Fact]
    public void ALikeIsLikedBackAndDeletedAndChallengesHaveTheirTab()
    {
        OpenMailbox(Mails + @", ""gamelogic.message.charm"": { ""reply"": [
            { ""index_id"": 31, ""user_id"": 8, ""nick_name"": ""Ann"", ""avatar_id"": 2, ""i_accept_num"": 1, ""send_time"": ""12-18"", ""new_flag"": 1 } ] },
          ""gamelogic.message.challenge"": { ""reply"": [
            { ""index_id"": 21, ""user_id"": 9, ""nick_name"": ""Bob"", ""avatar_id"": 1, ""max_score"": 900, ""send_time"": ""12-18"", ""score_dis"": 40, ""sub_type"": 0, ""vip"": 1, ""new_flag"": 1 } ] },
          ""gamelogic.message.read"": { ""reply"": { ""result"": 0 } },
          ""gamelogic.friend.praise"": { ""reply"": { ""result"": 0 } },
          ""gamelogic.message.delete"": { ""reply"": { ""result"": 0 } }");
        Click(X + "Tabs/TiaoZhan");
        Assert.True(Until(() => Rows("TiaoZhan") == 1));
        // Switching tab hides the Email page, which is why Rows is always asked of the tab on
        // show.
        Assert.Null(GameObject.Find(X + "Pages/Email"));    // hidden
        // The challenge row's text is built from the sender's nick_name and max_score.
        Assert.StartsWith("[Bob]挑战了你,并以900的分数", Label(X + "Pages/TiaoZhan/Grid/MessageChallengeItem(Clone)/m_LabelContent"));

        Click(X + "Tabs/MeiLi");
        Assert.True(Until(() => Rows("MeiLi") == 1));
        const string like = X + "Pages/MeiLi/Grid/MessageMeiLiItem(Clone)/";
        Click(like + "Open");
        // Once the like is read the charm count is zero, and the tab's number object is gone
        // entirely instead of showing 0.
        Assert.True(Until(() => GameObject.Find(X + "Tabs/MeiLi/Num") == null));    // read: no count left
        Click(like + "Objs/HuiZan");
        // Liking back praises the sender by his user_id, 8. The row then goes with the delete
        // reply, and the praise result 0 shows a tip.
        Assert.True(Sent("{\"friend_user_id\":8}"));
        Assert.True(Until(() => Rows("MeiLi") == 0));
        Assert.True(Until(() => NoticeWindowsController.Instance.mCurrentTipsList.Count > 0));
        Assert.Equal("点赞成功", Label("UI Root/Tips(Clone)/GameObject/Tips"));
    }

    [Fact]
    public void ANewNotePushRaisesTheCountAndIsListed()
    {
        OpenMailbox(Mails + @", ""gamelogic.message.chat"": { ""reply"": [] }");
        Click(X + "Tabs/Paper");
        Assert.True(Sent("<- gamelogic.message.chat"));
        // Type writes a command to the server process; "push OnNewMail" sends this type 3 note
        // without any request.
        m_server.Type("push OnNewMail {\"type\":3,\"index_id\":41,\"user_id\":8,\"nick_name\":\"Ann\",\"avatar_id\":2,\"content\":\"hi\",\"send_time\":\"12-18\",\"send_time2\":\"10:00\"}");
        Assert.True(Until(() => Rows("Paper") == 1));
        // The pushed note raises the Paper count from the chat_num of 0 to 1.
        Assert.Equal("1", Label(X + "Tabs/Paper/Num"));
        Assert.Equal("hi", Label(X + "Pages/Paper/Grid/PaperItem(Clone)/m_LabelContent"));
    }

    // a deleted notes row stays gone when a pushed note lists the rows again; its sender's other note goes when the
    // mailbox closes, the deleted one is not asked for again
    [Fact]
    public void ADeletedNoteStaysGoneAfterAPushAndIsAskedForOnce()
    {
        // Three notes from two senders: Ann (8) sent 43 and 41, Bob (9) sent 42. The tab lists one
        // row per sender, hence the two rows awaited below.
        OpenMailbox(Mails + @", ""gamelogic.message.delete"": { ""reply"": { ""result"": 0 } }, ""gamelogic.message.chat"": { ""reply"": [
            { ""index_id"": 43, ""user_id"": 8, ""nick_name"": ""Ann"", ""avatar_id"": 2, ""content"": ""again?"", ""send_time"": ""12-18"", ""send_time2"": ""10:03"" },
            { ""index_id"": 42, ""user_id"": 9, ""nick_name"": ""Bob"", ""avatar_id"": 1, ""content"": ""gg"", ""send_time"": ""12-18"", ""send_time2"": ""10:02"" },
            { ""index_id"": 41, ""user_id"": 8, ""nick_name"": ""Ann"", ""avatar_id"": 2, ""content"": ""hi"", ""send_time"": ""12-18"", ""send_time2"": ""10:01"" } ] }");
        Click(X + "Tabs/Paper");
        Assert.True(Until(() => Rows("Paper") == 2));
        Click(X + "Pages/Paper/Grid/PaperItem(Clone)/Open");
        // The first row is Ann's, as the later check that no row has user_id 8 bears out. Deleting
        // it removes her row.
        Click(X + "Pages/Paper/Grid/PaperItem(Clone)/Objs/Delete");
        Assert.True(Until(() => Rows("Paper") == 1));
        m_server.Type("push OnNewMail {\"type\":3,\"index_id\":44,\"user_id\":10,\"nick_name\":\"Cid\",\"avatar_id\":1,\"content\":\"yo\",\"send_time\":\"12-18\",\"send_time2\":\"10:04\"}");
        // A note from a third sender, Cid, lists the rows again: Bob's and Cid's, without Ann's
        // row coming back.
        Assert.True(Until(() => Rows("Paper") == 2));
        foreach (Transform row in GameObject.Find(X + "Pages/Paper/Grid").transform)
            Assert.NotEqual(8, row.GetComponent<PaperItem>().user_id);
        Click(X + "Back");
        // The delete logged on leaving names only 41, Ann's note still held when the mailbox
        // closes.
        Assert.True(Sent("<- gamelogic.message.delete {\"index_id\":41}"));
    }

    [Fact]
    public void ACrownTakenFromAMailIsSharedWhenItsTitlePushArrives()
    {
        // A single mail whose attachment is item 10000001; taking it gets result 0 and then a
        // pushed OnAddTitles with that same id.
        OpenMailbox(@"""gamelogic.message.mailNum"": { ""reply"": { ""mail_num"": 1, ""challenge_num"": 0, ""charm_num"": 0, ""chat_num"": 0 } },
          ""gamelogic.message.mail"": { ""reply"": [
            { ""index_id"": 13, ""nick_name"": ""sys"", ""content"": ""a crown"", ""send_time"": ""12-18"", ""type"": 1, ""attachment"": [[10000001, 1]] } ] },
          ""gamelogic.message.getAttachment"": { ""reply"": { ""result"": 0 }, ""pushes"": [ { ""route"": ""OnAddTitles"", ""body"": { ""titles"": 10000001, ""expire_time"": 0 } } ] }");
        // Cleared first, so the wait below passes only once the pushed title sets the flag again.
        MessageNet.m_Instance.GongYongRole = false;
        Assert.True(Until(() => Rows("Email") == 1));
        Click(Row + "LingQu");
        Assert.True(Until(() => MessageNet.m_Instance.GongYongRole));
        Assert.Equal(0, Rows("Email"));
    }

    [Fact]
    public void AHelpRequestAlreadyAnsweredIsNotEnteredAgain()
    {
        // A type 2 help mail with help_state 1; taking it must not enter the help.
        OpenMailbox(@"""gamelogic.message.mailNum"": { ""reply"": { ""mail_num"": 1, ""challenge_num"": 0, ""charm_num"": 0, ""chat_num"": 0 } },
          ""gamelogic.message.mail"": { ""reply"": [
            { ""index_id"": 14, ""nick_name"": ""Ann"", ""send_time"": ""12-18"", ""type"": 2, ""help_id"": 5, ""help_state"": 1, ""attachment"": [[0, 0]] } ] },
          ""gamelogic.task.enterHelp"": { ""reply"": { ""type"": 0 } }");
        Assert.True(Until(() => Rows("Email") == 1));
        // A help mail's subject shows the sender in brackets, a fixed help text and send_time on
        // three lines.
        Assert.Equal("[Ann]\n向你求助!\n12-18", Label(Row + "m_ZhuTi"));
        Click(Row + "LingQu");
        Engine.Frames(30);
        // Thirty frames give a stray enterHelp request time to reach the server before its log is
        // checked.
        Assert.False(m_server.Printed("<- gamelogic.task.enterHelp"));
    }

    // accepting an open help request enters it: its id goes to the server and the reply sets the result page's help mode
    [Fact]
    public void AcceptingAnOpenHelpRequestEntersItInTheRepliedMode()
    {
        OpenMailbox(@"""gamelogic.message.mailNum"": { ""reply"": { ""mail_num"": 1, ""challenge_num"": 0, ""charm_num"": 0, ""chat_num"": 0 } },
          ""gamelogic.message.mail"": { ""reply"": [
            { ""index_id"": 15, ""nick_name"": ""Bob"", ""send_time"": ""12-18"", ""type"": 2, ""help_id"": 6, ""help_state"": 0, ""attachment"": [[0, 0]] } ] },
          ""gamelogic.task.enterHelp"": { ""reply"": { ""type"": 1, ""value"": 2 } }");
        JieSuanUIController.Instance = null;    // the result page of an earlier world (its mode is carried to the next page)
        UIMgr.Instance.GotoDatingLoading();    // as the login's data load does: the result page made once, beforehand
        Assert.True(Until(() => Rows("Email") == 1));
        Click(Row + "LingQu");
        // The request carries the mail's help_id, 6.
        Assert.True(Sent("<- gamelogic.task.enterHelp {\"help_id\":6}"));
        // Reply type 1 puts the result page into pvphelp and keeps the help id.
        Assert.True(Until(() => JieSuanUIController.Instance.cur_model == Cur_Model.pvphelp));
        Assert.Equal(6, JieSuanUIController.Instance.mHelpID);
    }

    // accepted for a run (type 0), the help run starts after the loading page, as a run task's go, in the help mode
    [Fact]
    public void AcceptingAnOpenHelpRequestForARunStartsTheRunInTheHelpMode()
    {
        OpenMailbox(@"""gamelogic.message.mailNum"": { ""reply"": { ""mail_num"": 1, ""challenge_num"": 0, ""charm_num"": 0, ""chat_num"": 0 } },
          ""gamelogic.message.mail"": { ""reply"": [
            { ""index_id"": 16, ""nick_name"": ""Cid"", ""send_time"": ""12-18"", ""type"": 2, ""help_id"": 44, ""help_state"": 0, ""attachment"": [[0, 0]] } ] },
          ""gamelogic.task.enterHelp"": { ""reply"": { ""type"": 0 } }, ""gamelogic.gamepve.start"": { ""reply"": { ""result"": 0 } }");
        JieSuanUIController.Instance = null;
        UIMgr.Instance.GotoDatingLoading();    // the result page, as the login's data load makes it
        Assert.True(Until(() => Rows("Email") == 1));
        Click(Row + "LingQu");
        // Reply type 0 starts a run: the zhuCe loading page appears and the mailbox is gone.
        Assert.True(Until(() => GameObject.Find("UI Root/zhuCe(Clone)") != null));
        Assert.Null(GameObject.Find(X));
        // A run distance past 5 shows the run is under way; this wait steps ten frames per poll,
        // with a limit of 20.
        Assert.True(GameServerProcess.Wait(() => { Engine.Frames(10); return ScenePath.Instance.TotalPlayerRunDistance > 5; }, 20));
        // Type 0 leads to pvehelp, where the type 1 reply above gave pvphelp.
        Assert.Equal(Cur_Model.pvehelp, JieSuanUIController.Instance.cur_model);
    }

    // a notes row opens the notes conversation with its sender, the note in it
    [Fact]
    public void ANotesRowOpensTheConversationWithItsSender()
    {
        OpenMailbox(Mails + @", ""gamelogic.message.chat"": { ""reply"": [
            { ""type"": 3, ""index_id"": 41, ""user_id"": 8, ""nick_name"": ""Ann"", ""avatar_id"": 2, ""content"": ""race me tonight?"", ""send_time"": ""12-18"", ""send_time2"": ""10:00"", ""new_flag"": 1 } ] }");
        Click(X + "Tabs/Paper");
        Assert.True(Until(() => Rows("Paper") == 1));
        // Detail opens the conversation screen with the sender, rather than expanding the row in
        // place.
        Click(X + "Pages/Paper/Grid/PaperItem(Clone)/Detail");
        Assert.Equal("Ann", Label("UI Root/XiaoZhiTiao(Clone)/Name"));
        Assert.Equal("race me tonight?", Label("UI Root/XiaoZhiTiao(Clone)/View/node/text"));
    }
}
