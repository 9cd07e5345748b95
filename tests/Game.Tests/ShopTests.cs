// The shop jobs (coin/diamond shop, recharge, VIP, DouDou exchange and slot machine) through the views and the
// server stand-in on a free loopback port.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class ShopTests : IDisposable
{
    readonly string m_data = Path.Combine(Path.GetTempPath(), "shop-" + Guid.NewGuid().ToString("N"));
    Server m_server;

    public ShopTests()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", m_data);
        Engine.Reset();
        // the money bar of an earlier world (UIMoney keeps it in a static, as the one world of the game does)
        typeof(UIMoney).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        MyNet.SocketClient.Instance.Disconnect();
        Scenes.Register();
        Engine.LoadScene(0);
        Engine.Frames(60);
    }

    public void Dispose()
    {
        MyNet.SocketClient.Instance.Disconnect();
        if (m_server != null) m_server.Dispose();
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", null);
    }

    // connected to the stand-in, the bag loaded (gamelogic.shop.list, as the loading page asks), with this money
    void Online(string replies, int coin, int diamond, int vip = 0)
    {
        m_server = new Server(@"{ ""gamelogic.shop.list"": { ""reply"": [ { ""item_id"": 500, ""number"": 2 }, { ""item_id"": 600, ""number"": 0 } ] }, " + replies.TrimStart('{'));
        Assert.True(MyNet.SocketClient.Instance.ConnectMasterSvr("127.0.0.1:" + m_server.Port));
        ShopNet.m_Instance.RequireList();
        Assert.True(Until(() => ShopNet.m_Instance.RequireSuccess));
        ScoreMgr.Instance.SetTotalCoin(coin);
        ScoreMgr.Instance.SetTotalDaibi(diamond);
        ScoreMgr.Instance.SetVip(vip);
    }

    // the lobby's shop button: DaTingUIItem (itemType Shop) opens the page, DaTingGoShop shows the coin tab
    static void OpenShop()
    {
        UIMgr.Instance.ChangeUI(UIMgr.UIType.Shop);
        UICamera.Notify(new GameObject("ShopButton").AddComponent<DaTingGoShop>().gameObject, "OnClick", null);
        Engine.Frames(2);
    }

    static void Click(string path) { Program.Run("click " + path); }
    static string Label(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }
    static bool Until(Func<bool> done) { return Server.Wait(() => { Engine.Frame(1f / 30); return done(); }, 10); }
    static bool Tip(string text) { return Program.Tree(null).Contains("\"" + text + "\""); }

    const string S = "UI Root/Shop(Clone)/";

    [Fact]
    public void BuyingInTheCoinShopTakesTheVipPriceAndFillsTheBag()
    {
        Online(@"{ ""gamelogic.shop.buy"": { ""reply"": { ""result"": 0 } } }", 1000, 50, vip: 1);
        OpenShop();
        string item = S + "JinBiView/Grid/JinBiItemBox(Clone)";
        Assert.Equal("喇叭", Label(item + "/Name"));
        Assert.Equal("270", Label(item + "/Buy/Price"));    // VIP 1 price
        Assert.Equal("2", Label(item + "/Own"));
        Click(item + "/Buy");
        Assert.True(Until(() => ScoreMgr.Instance.GetTotalCoin() == 730));
        Assert.True(m_server.Printed("\"id\":101"));
        Assert.Equal("3", Label(item + "/Own"));
        Assert.Equal(3, ALLGameTables.ReadAllTables.Instance.GetNumByShopID(500));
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

    public sealed class Server : IDisposable
    {
        public readonly int Port;
        readonly string m_file = Path.GetTempFileName();
        readonly System.Collections.Generic.List<string> m_lines = new System.Collections.Generic.List<string>();
        readonly Process m_proc;

        public Server(string replies)
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            Port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            File.WriteAllText(m_file, replies);
            var psi = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
            psi.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "GameServer.dll"));
            psi.ArgumentList.Add(Port.ToString());
            psi.ArgumentList.Add(m_file);
            m_proc = Process.Start(psi);
            m_proc.OutputDataReceived += (s, e) => { if (e.Data != null) lock (m_lines) m_lines.Add(e.Data); };
            m_proc.BeginOutputReadLine();
            if (!Wait(() => Printed("listening on"), 30)) throw new Exception("GameServer did not start");
        }

        public bool Printed(string text) { lock (m_lines) return m_lines.Exists(l => l.Contains(text)); }

        public static bool Wait(Func<bool> done, double seconds)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!done() && clock.Elapsed.TotalSeconds < seconds) Thread.Sleep(10);
            return done();
        }

        public void Dispose()
        {
            if (!m_proc.HasExited) m_proc.Kill();
            m_proc.WaitForExit();
            File.Delete(m_file);
        }
    }
}
