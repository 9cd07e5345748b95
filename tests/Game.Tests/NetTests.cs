/*
 * Starts a loopback game server that answers with canned replies, points CheckEnv at its port and
 * starts the network. It then steps frames until MessageNet's mail-count request has gone and its
 * reply is applied, and checks that a pushed OnNewMail raises the count.
 */
using System;
using System.Net;
using MyNet;
using UnityEngine;
using Xunit;

public class NetTests
{
    const string Replies = "{ \"gamelogic.message.mailNum\": { \"reply\": { \"mail_num\": 2, \"challenge_num\": 1, \"charm_num\": 0, \"chat_num\": 5 } } }";

    [Fact]
    public void MailNumRoundTripAndATypedPushReachTheHandlers()
    {
        Engine.Reset();
        using GameServerProcess server = new GameServerProcess(Replies);
        new GameObject("UI Root").AddComponent<UIMgr>();
        CheckEnv env = new GameObject("CheckEnv").AddComponent<CheckEnv>();
        env.ipAddr = IPAddress.Loopback + ":" + server.Port;    // the inspector's address, over the setting
        Engine.Frame(1f / 30);    // their Start, as in the scene
        env.StartGameNet();
        MessageNet messages = MessageNet.m_Instance;
        // Cleared first, so the wait below can only pass on the reply to this Init.
        messages.isReceiveXinXiNum = false;

        messages.Init();
        Assert.True(FramesUntil(() => messages.isReceiveXinXiNum));
        Assert.True(GameServerProcess.Wait(() => server.Printed("<- gamelogic.message.mailNum"), 10));
        // 2 and 5 are the reply's mail_num and chat_num in Replies.
        Assert.Equal(2, messages.m_EmailNum);
        Assert.Equal(5, messages.m_XiaoZhiTiaoNum);

        server.Type("push OnNewMail {\"type\":3}");    // a new note: the count goes up
        Assert.True(FramesUntil(() => messages.m_XiaoZhiTiaoNum == 6));
        SocketClient.Instance.Disconnect();
    }

    /// <summary>
    /// Each poll runs one 1/30 s frame before checking, and returns false once Wait's limit of 10
    /// runs out.
    /// </summary>
    static bool FramesUntil(Func<bool> seen)
    {
        return GameServerProcess.Wait(() => { Engine.Frame(1f / 30); return seen(); }, 10);
    }
}
