// The player card, gifts and sharing as a player reaches them: logged in through the login screen, the lobby's head,
// the friends screen's rows, the ranking's rows, the result page's share button; the server stand-ins on free ports.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class SocialTests : IDisposable
{
    // login, enter and the data the loading page waits for; the player's own info first (the lobby asks it on start)
    const string Data = @"
      ""login.main.login"": { ""reply"": { ""result"": 0, ""token"": ""tk"", ""host"": ""127.0.0.1"", ""port"": PORT, ""user_id"": 7, ""username"": ""$username"" } },
      ""connector.main.enter"": { ""reply"": { ""result"": 0 } },
      ""gamelogic.task.list"": { ""reply"": [] },
      ""gamelogic.time.getTime"": { ""reply"": { ""year"": 2026, ""month"": 12, ""day"": 18, ""hours"": 12, ""minutes"": 0, ""seconds"": 0 } },
      ""gamelogic.shop.list"": { ""reply"": [] },
      ""gamelogic.pet.list"": { ""reply"": [] },
      ""gamelogic.ride.list"": { ""reply"": [], ""pushes"": [ { ""route"": ""OnNewLevel"", ""body"": { ""level"": 5 } } ] },
      ""gamelogic.rank.getFriendRank"": { ""reply"": { ""array"": [
        { ""user_id"": 7, ""nick_name"": ""Dou"" },
        { ""user_id"": 21, ""nick_name"": ""Ann"", ""avatar_id"": 2, ""max_score"": 12345, ""level"": 3, ""vip"": 1, ""praise"": 0 } ] } },";
    const string Self = @"{ ""nick_name"": ""Dou"", ""level"": 5, ""exp"": 30, ""cur_role_id"": 1, ""max_score"": 900, ""i_accept_num"": 2, ""credit"": 40, ""score_rank"": 3, ""item_num"": 4, ""item_rate"": 0.5 }";
    const string Ann = @"{ ""nick_name"": ""Ann"", ""level"": 3, ""exp"": 150, ""cur_role_id"": 2, ""role_level"": 2, ""vip"": 1, ""max_score"": 12345, ""i_accept_num"": 9, ""credit"": 70, ""score_rank"": 1, ""i_accept_rank"": 2, ""item_num"": 10, ""item_rate"": 0.25, ""praise"": 0 }";

    readonly string m_data = Path.Combine(Path.GetTempPath(), "social-" + Guid.NewGuid().ToString("N"));
    GameServerProcess m_login, m_game;

    public SocialTests()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", m_data);
        Engine.Reset();
        Lobby.FreshTips();
        Lobby.FreshMoneyBar();
        JieSuanUIController.Instance = null;    // the result page of an earlier world (its mode is carried to the next page)
        MyNet.SocketClient.Instance.Disconnect();
        Program.Start();
    }

    public void Dispose()
    {
        MyNet.SocketClient.Instance.Disconnect();
        Engine.Frames(90);    // the tips hide themselves
        Lobby.FreshTips();
        if (m_login != null) m_login.Dispose();
        if (m_game != null) m_game.Dispose();
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
    }


    // logs in as player01 through the login screen and waits for the lobby and the player's own info;
    // userInfo: the getUserInfo replies in turn, the player's own first
    void LogIn(string userInfo, string replies = "")
    {
        string all = "{" + Data + @"""gamelogic.information.getUserInfo"": { ""replies"": [ " + userInfo + " ] }," + replies.TrimEnd().TrimEnd(',') + "}";
        m_game = new GameServerProcess(all.Replace("PORT", "0"));
        m_login = new GameServerProcess(all.Replace("PORT", m_game.Port.ToString()));
        Lobby.LogIn(m_login.Port, "player01");
        Assert.True(Until(() => GameObject.Find("UI Root/DaTing(Clone)") != null && !DaTingRootNode.Instance.FirstDaT));
    }

    // Ann's card from the first row of the friends screen
    void OpenAnnsCard(string replies = "")
    {
        LogIn(Self + ", " + Ann, replies);
        Click("UI Root/DaTing(Clone)/haoyou");
        Assert.True(Until(() => Shown("UI Root/Friends(Clone)/background/Scroll0/Grid/0")));
        Click("UI Root/Friends(Clone)/background/Scroll0/Grid/0/Info");
        Assert.True(Until(() => Shown(Card + "RoleNameLabel")));
    }

    static void Click(string path)
    {
        GameObject go = GameObject.Find(path);
        Assert.True(go != null, "no " + path);
        UICamera.Notify(go, "OnClick", null);
        Engine.Frame(1f / 30);
    }
    static string Label(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }
    static bool Shown(string path) { GameObject go = GameObject.Find(path); return go != null && go.activeInHierarchy; }
    static bool Until(Func<bool> done) { return GameServerProcess.Wait(() => { Engine.Frame(1f / 30); return done(); }, 10); }
    static bool Tipped(string text)
    {
        foreach (UITips tip in UIMgr.Instance.GetComponentsInChildren<UITips>())
            if (tip.GetComponentInChildren<UILabel>().text == text) return true;
        return false;
    }
    bool Sent(string text) { return GameServerProcess.Wait(() => { Engine.Frame(1f / 30); return m_login.Printed(text) || m_game.Printed(text); }, 10); }

    const string Card = "UI Root/RoleMsg(Clone)/Page/";
    const string P = "UI Root/Present(Clone)/";

    // the lobby's head opens the player's own card; the signature page sends the new signature
    [Fact]
    public void TheLobbyHeadOpensTheOwnCardWhoseSignatureChangesOnceADay()
    {
        LogIn(Self, @"""gamelogic.information.changeSignature"": { ""replies"": [ { ""result"": 0 }, { ""result"": 2 } ] }");
        Click("UI Root/DaTing(Clone)/Icon");
        Assert.True(Until(() => Shown(Card + "RoleNameLabel")));
        Assert.Equal("Dou", Label(Card + "RoleNameLabel"));
        Assert.Equal("7", Label(Card + "IDLabel"));
        Assert.Equal("900", Label(Card + "ZuiGaoFen/Label"));
        Assert.Equal("3", Label(Card + "ZuiGaoFen/MingCiSprite/PaiMingLabel"));
        Assert.True(Shown(Card + "MeiLiZhi/WeiShangBangSprite"));    // charm rank 0: not on the board
        Assert.Equal("LV:5", Label(Card + "exp/Thumb/Label"));
        Assert.Equal("50%", Label(Card + "DoJuSai/ShengLvSprite/ShengLvLabel"));
        Assert.True(Shown(Card + "ShowSelfButton"));
        Assert.False(Shown(Card + "MakeFriendButton"));
        Assert.False(Shown(Card + "ZengSongButton"));

        Click(Card + "ShowSelfButton/SignButton");
        GameObject.Find(Card + "ChangeSign/Input").GetComponent<UIInput>().value = "run!";
        Click(Card + "ChangeSign/Submit");
        Assert.True(Sent("<- gamelogic.information.changeSignature {\"signature\":\"run!\"}"));
        Assert.True(Until(() => !Shown(Card + "ChangeSign")));
        Click(Card + "ShowSelfButton/SignButton");
        Click(Card + "ChangeSign/Submit");
        Assert.True(Until(() => Shown("UI Root/NoticeWindows(Clone)")));
        Assert.Equal("每天只能更改一次签名！", Label("UI Root/NoticeWindows(Clone)/Label"));
        Assert.True(Shown(Card + "ChangeSign"));
    }

    // another player's card from a friend's row: a friend (remove offered), liked once, a private dialog opened from it
    [Fact]
    public void AFriendsCardShowsTheirDataAndLikesAndOpensADialog()
    {
        OpenAnnsCard(@"""gamelogic.friend.praise"": { ""reply"": { ""result"": 0 } }, ""gamelogic.paper.read"": { ""reply"": { ""paper"": [] } }");
        Assert.Equal("Ann", Label(Card + "RoleNameLabel"));
        Assert.Equal("21", Label(Card + "IDLabel"));
        Assert.Equal("2", Label(Card + "MeiLiZhi/MingCiSprite/PaiMingLabel"));
        Assert.Equal("JueSXX_vip_01", GameObject.Find(Card + "Vip").GetComponent<UISprite>().spriteName);
        Assert.Equal("属性：分数加成10", Label(Card + "XinXi/ShuXingLabelOne"));    // role 2 at level 2's skill
        Assert.True(Shown(Card + "RemoveFriend"));
        Assert.False(Shown(Card + "MakeFriendButton"));
        Assert.False(Shown(Card + "ShowSelfButton"));

        Click(Card + "DianZanButton");
        Assert.True(Sent("<- gamelogic.friend.praise {\"friend_user_id\":21}"));
        Assert.False(Shown(Card + "DianZanButton"));
        Click(Card + "XiaoZhiTiaoButton");
        Assert.True(Until(() => Shown("UI Root/Dialog(Clone)/Name")));
        Assert.Equal("Ann", Label("UI Root/Dialog(Clone)/Name"));
        Assert.True(Sent("<- gamelogic.paper.read {\"user_id\":21}"));
    }

    // a board's row opens that player's card; a player the server does not know opens none
    [Fact]
    public void ABoardRowOpensThePlayersCardAndAnUnknownPlayerNone()
    {
        Func<string, string, string> card = (name, pet) => Ann.Replace(@"""Ann""", "\"" + name + "\"").Replace(@"""praise"": 0", @"""praise"": 0" + pet);
        const string Pet = @", ""cur_pet_index_id"": ";
        LogIn(Self + ", " + card("Ann", Pet + 30001) + ", " + card("Amy", Pet + 30002) + ", " + card("Bea", "") + @", { ""result"": 1 }", @"""gamelogic.rank.getScoreRank"": { ""reply"": { ""leftTime"": 30, ""array"": [
            { ""user_id"": 7, ""nick_name"": ""Dou"", ""avatar_id"": 1, ""max_score"": 900, ""level"": 5, ""rank"": 3 },
            { ""user_id"": 21, ""nick_name"": ""Ann"", ""avatar_id"": 2, ""max_score"": 12345, ""level"": 3, ""vip"": 1, ""rank"": 1 } ] } }");
        Click("UI Root/DaTing(Clone)/paihang");
        ScoreItem row = null;
        Assert.True(Until(() => (row = Array.Find(UIMgr.Instance.GetComponentsInChildren<ScoreItem>(), r => r.user_id == 21)) != null));
        UICamera.Notify(row.transform.Find("Head").gameObject, "OnClick", null);
        Assert.True(Sent("<- gamelogic.information.getUserInfo {\"player_id\":21}"));
        Assert.True(Until(() => Shown(Card + "RoleNameLabel")));
        Assert.Equal("Ann", Label(Card + "RoleNameLabel"));
        // the open card filled again as the row is clicked again: the pet of the moment alone beside the player, or none
        Transform pets = GameObject.Find(Card + "PetModel").transform;
        Assert.Equal(1, pets.childCount);
        foreach (string name in new[] { "Amy", "Bea" })
        {
            UICamera.Notify(row.transform.Find("Head").gameObject, "OnClick", null);
            Assert.True(Until(() => Label(Card + "RoleNameLabel") == name));
            Assert.Equal(name == "Amy" ? 1 : 0, pets.childCount);
        }
        Click(Card + "Close");
        Assert.True(Until(() => !Shown(Card + "RoleNameLabel")));

        UICamera.Notify(row.transform.Find("Head").gameObject, "OnClick", null);
        Assert.True(Until(() => !RoleMsgNet.Instance.IsFindFriend));
        Engine.Frames(30);
        Assert.False(Shown(Card + "RoleNameLabel"));
    }

    // the card's gift button, the gift rows by kind, a gift chosen, confirmed and sent; the server's refusal tipped
    [Fact]
    public void AGiftChosenOnTheCardIsSentAndTheRefusalsAreTipped()
    {
        OpenAnnsCard(@"""gamelogic.gift.send"": { ""replies"": [ { ""result"": 2 }, { ""result"": 4 }, { ""result"": 0, ""diamond"": 15 } ] }");
        Click(Card + "ZengSongButton");
        Assert.True(Until(() => Shown(P + "Grids/Item/PresentItem(Clone)")));
        Assert.Equal("皇冠", Label(P + "Grids/Man/PresentItem(Clone)/Name"));     // outfits of role 1
        Assert.Equal("礼服", Label(P + "Grids/Woman/PresentItem(Clone)/Name"));   // of role 2
        Assert.Equal("飞毯", Label(P + "Grids/Fly/PresentItem(Clone)/Name"));
        Assert.Equal("小猫", Label(P + "Grids/Pet/PresentItem(Clone)/Name"));
        Assert.Equal("喇叭", Label(P + "Grids/Item/PresentItem(Clone)/Name"));    // the shop's gift row (category 40)

        Click(P + "Send");
        Assert.True(Tipped("未选择礼物！"));
        Click(P + "Grids/Item/PresentItem(Clone)");
        Click(P + "Send");
        Assert.Equal("Ann", Label(P + "SureFrame/FriendName"));
        Assert.Equal("300", Label(P + "SureFrame/Price"));
        Click(P + "SureFrame/Sure");
        Assert.True(Sent("<- gamelogic.gift.send {\"id\":4001,\"type\":3,\"to_user_id\":21,\"content\":\"我的心意你最懂！\"}"));
        Assert.True(Until(() => Tipped("钻石不足！")));
        Click(P + "Send");
        Click(P + "SureFrame/Sure");
        Assert.True(Until(() => Tipped("豆豆不足！")));
        Click(P + "Grids/Pet/PresentItem(Clone)");
        Click(P + "Send");
        Click(P + "SureFrame/Sure");
        Assert.True(Sent("\"id\":30002,\"type\":0"));
        Assert.True(Until(() => Tipped("赠送成功！")));
        Assert.Equal("15", Label(P + "Diamond"));
        Assert.Equal("15", Label("UI Root/Money(Clone)/ZhuanShi"));
    }

    // after a logged-in run, the result page's share button opens the share page (5 diamonds the first time only),
    // and a share button tells the server
    [Fact]
    public void SharingTheResultPaysOnceAndTellsTheServer()
    {
        LogIn(Self, @"""gamelogic.gamepve.start"": { ""reply"": { ""result"": 0 } }, ""gamelogic.sdk.attention"": { ""reply"": { ""result"": 0 } },
          ""gamelogic.task.updateTask"": { ""reply"": { ""finish_task"": [], ""process_task"": [], ""score"": 900, ""coin"": 12, ""level"": 5, ""oldLevel"": 5 } }");
        Assert.True(Until(() => PlayerMessage.Instance.mCur_lv == 5));    // OnNewLevel
        Program.Run("click Canvas/dating/start");
        Engine.Frames(30);
        Program.Run("swipe left");
        Engine.Frames(200);
        Program.Run("click Canvas/FuHuoDaoJiShi/no");
        Assert.True(Until(() => Shown("UI Root/JieSuan(Clone)")));
        Click("UI Root/JieSuan(Clone)/btnHelpAndFlaunt");
        Assert.True(Shown("UI Root/Share(Clone)/Label"));
        Assert.True(Tipped("炫耀成功，奖励5钻石"));
        Assert.Equal("5", Label("UI Root/Money(Clone)/ZhuanShi"));
        Click("UI Root/Share(Clone)/WeiXin_Tencent");
        Assert.True(Sent("<- gamelogic.sdk.attention"));
        Click("UI Root/Share(Clone)/Close");
        Assert.False(Shown("UI Root/Share(Clone)/Label"));
        Click("UI Root/JieSuan(Clone)/btnHelpAndFlaunt");
        Assert.True(Shown("UI Root/Share(Clone)/Label"));
        Assert.Equal("5", Label("UI Root/Money(Clone)/ZhuanShi"));
    }

    // the lobby's gift button: a gift chosen first, then the friend from the page's list; too few coins is tipped
    [Fact]
    public void AGiftFromTheLobbyGoesToAFriendChosenFromTheList()
    {
        LogIn(Self, @"""gamelogic.gift.send"": { ""reply"": { ""result"": 3 } }");
        Assert.True(Until(() => AdminTools.Instance.m_ListFriends.Count == 1));
        Click("UI Root/DaTing(Clone)/Present");
        Click(P + "Grids/Fly/PresentItem(Clone)");
        Click(P + "Send");
        Assert.Equal("飞毯", Label(P + "List/Name"));
        Assert.Equal("Ann", Label(P + "List/Friends/FriendItem(Clone)/Name"));
        Click(P + "List/Friends/FriendItem(Clone)/Btn");
        Assert.Equal("Ann", Label(P + "SureFrame/FriendName"));
        Click(P + "SureFrame/Sure");
        Assert.True(Sent("<- gamelogic.gift.send {\"id\":20001,\"type\":1,\"to_user_id\":21"));
        Assert.True(Until(() => Tipped("金币不足！")));
    }

    // in a room's item mode a gift sent is announced to the room and the gift page closes
    [Fact]
    public void AGiftSentInARoomIsAnnouncedThere()
    {
        OpenAnnsCard(@"""gamelogic.gift.send"": { ""reply"": { ""result"": 0 } }, ""pvp.chat.room"": { ""reply"": { ""result"": 0 } }");
        GameObject room = UnityEngine.Object.Instantiate(Resources.Load("UI/WaitingRoom/WaitingRoom")) as GameObject;    // as a joined room
        room.transform.parent = UIMgr.Instance.transform;
        MainPlayerController.Instance.m_GameType = GAMETYPE.ITEM_MODE;
        Click(Card + "ZengSongButton");
        Click(P + "Grids/Pet/PresentItem(Clone)");
        Click(P + "Send");
        Click(P + "SureFrame/Sure");
        Assert.True(Sent("<- pvp.chat.room"));
        Assert.True(GameServerProcess.Wait(() => m_game.Printed("\"attachment\":\"21,小猫\""), 10));
        Assert.True(Until(() => !Shown(P + "Send")));
    }
}
