// The wardrobe jobs as a player does them: log in, the lobby's wardrobe button, the server stand-in on a free loopback port.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class WardrobeTests : IDisposable
{
    /// <summary>
    /// JSON members with no enclosing braces: LogIn wraps them in braces and appends its extra
    /// text, so any extra must start with a comma, as RoleBuy and ClothBuy do. PORT is replaced in
    /// LogIn; the shop list reply pushes OnAddRoles giving role 1 with expire time -1, and the info
    /// reply's cur_role_id 1 is what LogIn waits for.
    /// </summary>
    const string Login = @"
      ""login.main.login"": { ""reply"": { ""result"": 0, ""token"": ""tk"", ""host"": ""127.0.0.1"", ""port"": PORT, ""user_id"": 7, ""username"": ""$username"" } },
      ""connector.main.enter"": { ""reply"": { ""result"": 0 } },
      ""gamelogic.shop.list"": { ""reply"": [], ""pushes"": [ { ""route"": ""OnAddRoles"", ""body"": { ""roles"": [ 1 ], ""expire_time"": [ -1 ] } } ] },
      ""gamelogic.task.list"": { ""reply"": [ { ""task_id"": 1, ""state"": 0, ""value"": 1, ""coin"": 100 } ] },
      ""gamelogic.time.getTime"": { ""reply"": { ""year"": 2026, ""month"": 12, ""day"": 18, ""hours"": 12, ""minutes"": 0, ""seconds"": 0 } },
      ""gamelogic.information.getUserInfo"": { ""reply"": { ""nick_name"": ""Dou"", ""level"": 5, ""exp"": 30, ""cur_role_id"": 1 } },
      ""gamelogic.equipment.list"": { ""reply"": { ""equipments"": [], ""expire_time"": [] } },
      ""gamelogic.pet.list"": { ""reply"": [] },
      ""gamelogic.ride.list"": { ""reply"": [] }";

    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own data folder.
    /// </summary>
    readonly string m_data = Path.Combine(Path.GetTempPath(), "wardrobe-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// m_server answers the login, m_game the game routes.
    /// </summary>
    GameServerProcess m_server, m_game;

    public WardrobeTests()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", m_data);
        Engine.Reset();
        MyNet.SocketClient.Instance.Disconnect();
        // plain statics outlive Engine.Reset: UIMoney's money bar, the current role
        Lobby.FreshMoneyBar();
        // -1 makes the wait for role 1 in LogIn pass only once this test's info reply has arrived.
        Role.curRoleID = -1;
        Program.Start();
    }

    public void Dispose()
    {
        Engine.Frames(60);
        MyNet.SocketClient.Instance.Disconnect();
        // Either server is null when LogIn was never reached or stopped before assigning it.
        if (m_server != null) m_server.Dispose();
        if (m_game != null) m_game.Dispose();
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
    }

    // logs in through the login screen and waits for the lobby; extra: more replies of the game server
    void LogIn(string extra = "")
    {
        // The game server is started first, with PORT set to 0 in its copy; its port is then
        // written into the login server's reply so the client is sent on to it. Only the game
        // server gets the extra replies.
        m_game = new GameServerProcess("{" + Login.Replace("PORT", "0") + extra + "}");
        m_server = new GameServerProcess("{" + Login.Replace("PORT", m_game.Port.ToString()) + "}");
        Lobby.LogIn(m_server.Port, "player01");
        Assert.True(Until(() => GameObject.Find("UI Root/DaTing(Clone)") != null));
        Assert.True(Until(() => Role.curRoleID == 1));    // the lobby's info reply: the player's current role
        Engine.Frames(30);
    }

    /// <summary>
    /// After the click one frame of 1/30 s runs, so the click's handlers have run before the next
    /// lookup.
    /// </summary>
    static void Click(string path) { UICamera.Notify(GameObject.Find(path), "OnClick", null); Engine.Frame(1f / 30); }
    /// <summary>
    /// Sets the input's value directly, with no click or focus.
    /// </summary>
    static void Type(string path, string text) { GameObject.Find(path).GetComponent<UIInput>().value = text; }
    static string Label(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }
    /// <summary>
    /// Steps one frame before each check, with 10 as Wait's limit.
    /// </summary>
    static bool Until(Func<bool> done) { return GameServerProcess.Wait(() => { Engine.Frame(1f / 30); return done(); }, 10); }

    // the lobby's outfit button asks for the equipment, pet and ride lists; the list reply opens the wardrobe
    void OpenWardrobe(string extra = "")
    {
        LogIn(extra);
        Click("UI Root/DaTing(Clone)/zhuangban");
        // W is declared at the end of the class; consts can be used before their declaration.
        Assert.True(Until(() => GameObject.Find(W) != null));
        Engine.Frames(5);
    }

    /// <summary>
    /// Starts with a comma so it can follow Login's last member. setCurrent answers result 1 and
    /// buy answers success with 100 coins.
    /// </summary>
    const string RoleBuy = @",
      ""gamelogic.role.setCurrent"": { ""reply"": { ""result"": 1 } },
      ""gamelogic.role.buy"": { ""reply"": { ""result"": 0, ""coin"": 100, ""item"": { ""role_id"": ""$id"", ""expire_time"": 0, ""forever"": 1, ""level"": 1 } } }";

    [Fact]
    public void ARoleIsBoughtFromTheCarousel()
    {
        OpenWardrobe(RoleBuy);
        // The carousel starts on runner, role 1, which the OnAddRoles push made owned; Right moves
        // to dancer, priced 500.
        Assert.Equal("runner", Label(W + "/RoleName"));
        Click(W + "/Right");
        Assert.Equal("dancer", Label(W + "/RoleName"));
        Assert.Equal("500", Label(W + "/RoleBuy/Price"));
        Click(W + "/RoleBuy");
        Assert.Equal("dancer", Label(W + "/RoleBuyDialog/Name"));
        Click(W + "/RoleBuyDialog/Yes");
        Assert.True(GameServerProcess.Wait(() => m_game.Printed("gamelogic.role.buy"), 5));
        // The successful buy makes dancer, role 2, the current role.
        Assert.True(Until(() => Role.curRoleID == 2));
        Engine.Frames(5);
    }

    [Fact]
    public void ARoleTooDearIsNotBought()
    {
        // buy answers result 3: the coin tip shows, the role stays 1 and the buy button stays.
        OpenWardrobe(@", ""gamelogic.role.setCurrent"": { ""reply"": { ""result"": 1 } }, ""gamelogic.role.buy"": { ""reply"": { ""result"": 3 } }");
        Click(W + "/Right");
        Click(W + "/RoleBuy");
        Click(W + "/RoleBuyDialog/Yes");
        Assert.True(Until(() => GameObject.Find(W + "/TipCoin") != null));
        Assert.Equal("金币不足，请充值后再试！", Label(W + "/TipCoin/Label"));
        Click(W + "/TipCoin");    // a click closes the tip
        Assert.Null(GameObject.Find(W + "/TipCoin"));
        Assert.Equal(1, Role.curRoleID);
        Assert.NotNull(GameObject.Find(W + "/RoleBuy"));
    }

    // the server answers a bought piece with its push of the new equipment (a week: 604800 s)
    const string ClothBuy = @",
      ""gamelogic.equipment.setCurrent"": { ""reply"": { ""result"": 0 } },
      ""gamelogic.equipment.buy"": { ""reply"": { ""result"": 0, ""coin"": 300 },
        ""pushes"": [ { ""route"": ""OnAddEquips"", ""body"": { ""equipments"": [ 102 ], ""expire_time"": [ 604800 ] } } ] }";
    /// <summary>
    /// Built from W like P and F below.
    /// </summary>
    const string Head = W + "/Panel/0PanelCloth/TouBu/HeadItem(Clone)";    // the first head piece: 皇冠, not owned

    /// <summary>
    /// Precondition: the wardrobe is open and the first head piece is not owned, so its Money label
    /// shows; the confirm frame shows its name and 200 for both price and coin labels.
    /// </summary>
    void BuyTheFirstHead()
    {
        Assert.NotNull(GameObject.Find(Head + "/Money"));
        Click(Head);
        Click(W + "/ClothBuy");
        Assert.Equal("皇冠", Label(W + "/BuySure/Head"));
        Assert.Equal("200", Label(W + "/BuySure/Head/Label"));
        Assert.Equal("200", Label(W + "/BuySure/Coin"));
        Click(W + "/BuySure/Buttons/Buy");
    }

    [Fact]
    public void AnOutfitPieceIsPreviewedThenBoughtForAWeek()
    {
        OpenWardrobe(ClothBuy);
        BuyTheFirstHead();
        Assert.True(Until(() => ClothNet.Instance.IsInEquipLists(102)));
        // The request names the piece in an array: equipment_id [102].
        Assert.True(GameServerProcess.Wait(() => m_game.Printed("gamelogic.equipment.buy {\"equipment_id\":[102]}"), 10));
        Assert.Null(GameObject.Find(W + "/BuySure"));
        Click(Head);
        // The pushed expire time 604800 s divided by 86400 s a day gives 7.
        Assert.Equal("7", Label(Head + "/Expire/Label"));    // days left
    }

    [Fact]
    public void AnOutfitPieceTooDearIsNotBought()
    {
        // buy answers result 2: the diamond tip shows, the Money label stays and 102 is not in the
        // equipment lists.
        OpenWardrobe(@", ""gamelogic.equipment.buy"": { ""reply"": { ""result"": 2 } }");
        BuyTheFirstHead();
        Assert.True(Until(() => GameObject.Find(W + "/TipDiamond") != null));
        Assert.Equal("货币不足，请充值后再试！", Label(W + "/TipDiamond/Label"));
        Click(W + "/TipDiamond");
        Assert.Null(GameObject.Find(W + "/TipDiamond"));
        Assert.NotNull(GameObject.Find(Head + "/Money"));
        Assert.False(ClothNet.Instance.IsInEquipLists(102));
    }

    const string P = W + "/Panel/2PanelPet/PetUI";

    [Fact]
    public void APetIsBoughtOnTheSecondTry()
    {
        // replies are answered in turn: the first buy gets result 3, the second gets success.
        OpenWardrobe(@", ""gamelogic.pet.buy"": { ""replies"": [ { ""result"": 3 },
            { ""result"": 0, ""coin"": 700, ""item"": { ""pet_id"": ""$id"", ""expire_time"": 0, ""forever"": 1, ""level"": 1 } } ] }");
        Click(W + "/2PetTab");
        Assert.Equal("小狗", Label(P + "/Name"));
        Assert.Equal("300", Label(P + "/PetBuyBtn/Price"));
        Click(P + "/PetBuyBtn");
        Click(P + "/BuyUI/Yes");
        // too few coins: the tip, the pet stays for sale
        Assert.True(Until(() => GameObject.Find(W + "/TipCoin") != null));
        Assert.NotNull(GameObject.Find(P + "/PetBuyBtn"));
        Click(P + "/PetBuyBtn");
        Click(P + "/BuyUI/Yes");
        Assert.True(Until(() => GameObject.Find(P + "/PetBuyBtn") == null));
        // The second request carries the pet's id 30001.
        Assert.True(GameServerProcess.Wait(() => m_game.Printed("\"id\":30001"), 10));
        Assert.NotNull(GameObject.Find(P + "/m_pObjPetLevelUp"));
    }

    const string F = W + "/Panel/1PanelFly/FlyUI";

    [Fact]
    public void ARideIsBoughtOnTheSecondTry()
    {
        // First buy answers result 1; its tip is looked for anywhere in Program.Tree rather than
        // at a fixed path.
        OpenWardrobe(@", ""gamelogic.ride.buy"": { ""replies"": [ { ""result"": 1 },
            { ""result"": 0, ""coin"": 200, ""item"": { ""ride_id"": ""$id"", ""expire_time"": 0, ""forever"": 1, ""level"": 1 } } ] }");
        Click(W + "/1FlyTab");
        Assert.Equal("飞毯", Label(F + "/Name"));
        Assert.Equal("800", Label(F + "/FlyBuyBtn/Price"));
        Click(F + "/FlyBuyBtn");
        Click(F + "/BuyUI/Yes");
        // no such ride: the tip, still for sale
        Assert.True(Until(() => Program.Tree(null).Contains("\"飞行器不存在!\"")));
        Assert.NotNull(GameObject.Find(F + "/FlyBuyBtn"));
        Click(F + "/FlyBuyBtn");
        Click(F + "/BuyUI/Yes");
        Assert.True(Until(() => GameObject.Find(F + "/FlyBuyBtn") == null));
        Assert.True(GameServerProcess.Wait(() => m_game.Printed("\"id\":20001"), 10));
    }

    [Fact]
    public void ThePetButtonOpensThePetTabAndReturnGoesBackToTheLobby()
    {
        // Only LogIn, no OpenWardrobe: the lobby's pet button opens the wardrobe straight on its
        // pet tab, with no cloth panel.
        LogIn();
        Click("UI Root/DaTing(Clone)/chongwu");
        Engine.Frames(2);
        Assert.Equal("小狗", Label(P + "/Name"));
        Assert.Null(GameObject.Find(W + "/Panel/0PanelCloth"));
        Click(W + "/Return");    // the player's role (the info's cur_role_id) is restored
        Assert.NotNull(GameObject.Find("UI Root/DaTing(Clone)"));
    }

    const string L = "UI Root/LogIn(Clone)/";
    /// <summary>
    /// Root path of the wardrobe page; Head, P and F are built on it.
    /// </summary>
    const string W = "UI Root/JiaoSeAll(Clone)";
}
