// The shop jobs (coin/diamond shop, recharge, VIP, DouDou exchange and slot machine) through the views and the
// server stand-in on a free loopback port.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ShopTests : IDisposable
{
    readonly string m_data = Path.Combine(Path.GetTempPath(), "shop-" + Guid.NewGuid().ToString("N"));
    GameServerProcess m_server;

    public ShopTests()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", m_data);
        Engine.Reset();
        Lobby.FreshMoneyBar();
        ALLGameTables.ReadAllTables.Instance.Shops.Clear();    // and its bag
        ShopNet.m_Instance.m_RequireFreshJinBi = true;         // and the price refresh a fresh ShopNet asks for
        JiaoSheNet.m_Instance.PetRequireSuccess = JiaoSheNet.m_Instance.FlyRequireSuccess = false;    // and the pet and ride lists of an earlier login
        MyNet.SocketClient.Instance.Disconnect();
        Program.Start();
    }

    public void Dispose()
    {
        Engine.Frames(90);    // the tips shown go away (their list outlives the world)
        GameMessageMgr.Instance.mIsSingleModel = true;    // as a fresh start has it
        MyNet.SocketClient.Instance.Disconnect();
        if (m_server != null) m_server.Dispose();
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
    }

    // connected to the stand-in, the bag loaded (gamelogic.shop.list, as the loading page asks), with this money
    void Online(string replies, int coin, int diamond, int vip = 0)
    {
        m_server = new GameServerProcess(@"{ ""gamelogic.shop.list"": { ""reply"": [ { ""item_id"": 500, ""number"": 2 }, { ""item_id"": 600, ""number"": 0 } ] }, " + replies.TrimStart('{'));
        Assert.True(MyNet.SocketClient.Instance.ConnectMasterSvr("127.0.0.1:" + m_server.Port));
        ShopNet.m_Instance.RequireSuccess = false;    // as RequireNetDate.Init
        ShopNet.m_Instance.RequireList();
        Assert.True(Until(() => ShopNet.m_Instance.RequireSuccess));
        ScoreMgr.Instance.SetTotalCoin(coin);
        ScoreMgr.Instance.SetTotalDaibi(diamond);
        ScoreMgr.Instance.SetVip(vip);
        GameMessageMgr.Instance.mIsSingleModel = false;    // online, as after the login
        UIMgr.Instance.ChangeUI(UIMgr.UIType.DaTing);      // the lobby, with its money bar
        Engine.Frames(2);
    }

    // the lobby's shop button: DaTingUIItem (itemType Shop) opens the page, DaTingGoShop shows the coin tab
    static void OpenShop() { Click("UI Root/DaTing(Clone)/ShopButton"); Engine.Frames(2); }

    static void Click(string path) { Program.Run("click " + path); }
    static string Label(string path) { GameObject go = GameObject.Find(path); return go == null ? null : go.GetComponent<UILabel>().text; }
    static bool Until(Func<bool> done) { return GameServerProcess.Wait(() => { Engine.Frame(1f / 30); return done(); }, 10); }
    static bool Tip(string text) { return Program.Tree(null).Contains("\"" + text + "\""); }

    const string S = "UI Root/Shop(Clone)/";

    [Fact]
    public void BuyingInTheCoinShopTakesTheVipPriceAndFillsTheBag()
    {
        Online(@"{ ""gamelogic.shop.buy"": { ""reply"": { ""result"": 0 } } }", 1000, 50, vip: 1);
        Click("UI Root/DaTing(Clone)/ShopSelect");    // the shop's entry choice over the lobby, closed again
        Assert.NotNull(GameObject.Find("UI Root/ShopSelect(Clone)"));
        Click("UI Root/ShopSelect(Clone)/Close");
        Assert.Null(GameObject.Find("UI Root/ShopSelect(Clone)"));
        OpenShop();
        string item = S + "JinBiView/Grid/JinBiItemBox(Clone)";
        Assert.Equal("喇叭", Label(item + "/Name"));
        Assert.Equal("270", Label(item + "/Buy/Price"));    // VIP 1 price
        Assert.Equal("2", Label(item + "/Own"));
        Click(item + "/Buy");
        Assert.True(Until(() => ScoreMgr.Instance.GetTotalCoin() == 730));
        Assert.True(GameServerProcess.Wait(() => m_server.Printed("\"id\":101"), 10));
        Assert.Equal("3", Label(item + "/Own"));
        Assert.Equal(3, ALLGameTables.ReadAllTables.Instance.GetNumByShopID(500));
    }

    // the player's data on entry names the hours of VIP left: the coin tab shows the VIP price, on each open of the shop
    [Fact]
    public void TheEntrysVipPricesTheShopOnEveryOpen()
    {
        Online(@"{ ""connector.main.enter"": { ""reply"": { ""result"": 0, ""vip_validate_time1"": 48, ""coin"": 500, ""diamond"": 9 } } }", 0, 0);
        MyNet.GameMsgHandler.Instance.OnServerLoginRemote("tk", "127.0.0.1", m_server.Port, 7);    // as the login's reply does
        Assert.True(Until(() => ScoreMgr.Instance.GetVip() == 1));
        Assert.Equal(500, ScoreMgr.Instance.GetTotalCoin());
        const string Price = S + "JinBiView/Grid/JinBiItemBox(Clone)/Buy/Price";
        OpenShop();
        Assert.Equal("270", Label(Price));
        Click(S + "Back");
        OpenShop();
        Assert.Equal("270", Label(Price));
    }

    [Fact]
    public void ABuyTheServerRefusesChangesNothing()
    {
        Online(@"{ ""gamelogic.shop.buy"": { ""reply"": { ""result"": 1 } } }", 100, 0);
        OpenShop();
        Click(S + "JinBiView/Grid/JinBiItemBox(Clone)/Buy");
        Assert.True(Until(() => Tip("购买失败")));
        Assert.Equal(100, ScoreMgr.Instance.GetTotalCoin());
        Assert.Equal(2, ALLGameTables.ReadAllTables.Instance.GetNumByShopID(500));
    }

    // the order goes to the billing stand-in, which answers unpaid: nothing follows; answered paid (a test's switch), the
    // game checks the order with the server; no diamonds either way
    [Fact]
    public void ARechargeOrderGoesToBillingAndOnlyAPaidOneIsChecked()
    {
        Online(@"{ ""gamelogic.sdk.order"": { ""replies"": [ { ""result"": 0, ""order_id"": 77, ""amount"": 6 }, { ""result"": 0, ""order_id"": 78, ""amount"": 6 } ] },
                   ""gamelogic.sdk.selectOrder"": { ""reply"": { ""result"": 0 } } }", 0, 5);
        OpenShop();
        Click(S + "Diamond");    // the diamond count's "+": the recharge panel on its diamond tab
        Engine.Frames(2);
        const string R = "UI Root/Money(Clone)/Recharge/DiamondPanel/Items/chongzhiitemorder(Clone)";
        Assert.Equal("60", Label(R + "/Num"));
        Click(R);
        var order = typeof(UseForSDK).GetField("OrderID", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        Assert.True(Until(() => (int)order.GetValue(UseForSDK.instance) == 77));    // the order's reply, handed to billing
        Assert.True(m_server.Printed("<- gamelogic.sdk.order {\"shop_id\":401}"));
        var paid = typeof(Billing).GetField("s_Paid", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
        paid.SetValue(null, true);
        try
        {
            Click(R);
            Assert.True(Until(() => m_server.Printed("<- gamelogic.sdk.selectOrder {\"order_id\":78}")));
        }
        finally { paid.SetValue(null, false); }
        Assert.False(m_server.Printed("<- gamelogic.sdk.selectOrder {\"order_id\":77}"));
        Assert.Equal(5, ScoreMgr.Instance.GetTotalDaibi());
    }

    [Fact]
    public void CoinsBoughtWithDiamondsAreAdded()
    {
        Online(@"{ ""gamelogic.shop.buy"": { ""reply"": { ""result"": 0, ""diamond"": 40 } } }", 100, 50);
        OpenShop();
        Click(S + "Coin");
        Engine.Frames(2);
        Click("UI Root/Money(Clone)/Recharge/CoinPanel/Items/chongzhiitem(Clone)");
        Assert.True(Until(() => ScoreMgr.Instance.GetTotalCoin() == 1100));
        Assert.Equal(40, ScoreMgr.Instance.GetTotalDaibi());
        Assert.Equal("1100", Label("UI Root/Money(Clone)/JinBi"));
    }

    const string V = "UI Root/Vip(Clone)/";

    [Fact]
    public void BuyingBronzeVipAddsItsDaysAndTheLevel()
    {
        Online(@"{ ""gamelogic.shop.buy"": { ""replies"": [ { ""result"": 0, ""diamond"": 20 }, { ""result"": 1 } ] } }", 0, 50);
        ScoreMgr.Instance.VipTime1 = 48;    // hours left, as the player's data gives them
        Click("UI Root/DaTing(Clone)/VipButton");
        Engine.Frames(2);
        Assert.Equal("2", Label(V + "QingTongView/Buy/Days"));
        Click(V + "QingTongView/Buy");
        Assert.True(Until(() => ScoreMgr.Instance.GetVip() == 1));
        Assert.Equal("32", Label(V + "QingTongView/Buy/Days"));
        Assert.Equal(20, ScoreMgr.Instance.GetTotalDaibi());
        // the gold level with too few diamonds: the server refuses, the page says so
        Click(V + "HuangJinTab");
        Click(V + "HuangJinView/Buy");
        Assert.True(Until(() => GameObject.Find(V + "DiamondNotEnough") != null));
        Assert.Equal(1, ScoreMgr.Instance.GetVip());
    }

    const string D = "UI Root/DouDouShop(Clone)/";

    [Fact]
    public void DouDouBuysAnItemAndTheFreeDailySpinWinsItsPrize()
    {
        Online(@"{ ""gamelogic.gamble.checkFirst"": { ""reply"": { ""result"": 0, ""first"": 1 } },
                   ""gamelogic.gamble.ownList"": { ""reply"": [ { ""item_ids"": 3002, ""expire_time"": 0 } ] },
                   ""gamelogic.gamble.buy"": { ""replies"": [ { ""result"": 2 }, { ""result"": 0, ""item_ids"": 3001, ""expire_time"": 0 } ] },
                   ""gamelogic.gamble.do"": { ""reply"": { ""result"": 0, ""gamble_id"": 9 } },
                   ""gamelogic.gamble.list"": { ""reply"": [ { ""gamble_id"": 9, ""create_time"": ""12-18 12:00"" } ] } }", 0, 10);
        CreateLogInArchive.Instance.CreateFolders();    // the player's folder, as the loading does
        Role.curRoleID = 1;
        Click("UI Root/DaTing(Clone)/DouDouButton");
        Assert.True(Until(() => GameObject.Find(D + "Free") != null));
        string item = D + "Items/Grid/DDShopItem(Clone)";
        Assert.True(Until(() => GameObject.Find(D + "Items/Grid").transform.GetChild(1).Find("Price").GetComponent<UILabel>().text == "已拥有"));    // the own list's reply
        Assert.Equal("限时头饰", Label(item + "/Name"));
        Click(item);
        Click(D + "ConfirmBuy/Ok");
        Assert.True(Until(() => Tip("豆豆不足!")));
        Click(item);
        Click(D + "ConfirmBuy/Ok");
        Assert.True(Until(() => Label(item + "/Price") == "已拥有"));

        Click(D + "StartSlot");
        Assert.True(Until(() => GameObject.Find(D + "PrizeTips") != null));
        Assert.Equal("获得:钻石x5", Label(D + "PrizeTips/Label"));
        Assert.Equal(15, ScoreMgr.Instance.GetTotalDaibi());
        Assert.False(GameTime.Instance.judgeHasFreeSlot());    // the day's free spin is used
        Click(D + "RecordButton");
        Assert.True(Until(() => Label(D + "PrizeRecord/Bar0/timeval") == "钻石*5"));
    }
}
