// Runs the server stand-in (stubs/GameServer) as a child process on a free loopback port, with a
// replies file in a temp folder; keeps what it prints. Built once if the solution build has not.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

sealed class GameServerProcess : IDisposable
{
    public readonly int Port;
    readonly string m_dir = Path.Combine(Path.GetTempPath(), "gameserver-" + Guid.NewGuid().ToString("N"));
    readonly List<string> m_lines = new List<string>();
    readonly Process m_proc;

    public GameServerProcess(string replies)
    {
        Directory.CreateDirectory(m_dir);
        string file = Path.Combine(m_dir, "replies.json");
        File.WriteAllText(file, replies);
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        Port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();

        ProcessStartInfo psi = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
        psi.ArgumentList.Add(Dll());
        psi.ArgumentList.Add(Port.ToString());
        psi.ArgumentList.Add(file);
        m_proc = Process.Start(psi);
        m_proc.OutputDataReceived += (s, e) => { if (e.Data != null) lock (m_lines) m_lines.Add(e.Data); };
        m_proc.BeginOutputReadLine();
        if (!Wait(() => Printed("listening on"), 30))
        {
            Dispose();
            throw new Exception("GameServer did not start");
        }
    }

    public bool Printed(string text)
    {
        lock (m_lines) return m_lines.Exists(l => l.Contains(text));
    }

    // a line on the server's standard input, e.g. "push <route> <json>"
    public void Type(string line)
    {
        m_proc.StandardInput.WriteLine(line);
        m_proc.StandardInput.Flush();
    }

    public static bool Wait(Func<bool> done, double seconds)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!done())    // done may run a frame: true once is enough
        {
            if (clock.Elapsed.TotalSeconds >= seconds) return false;
            Thread.Sleep(20);
        }
        return true;
    }

    public void Dispose()
    {
        if (!m_proc.HasExited) m_proc.Kill();
        m_proc.WaitForExit();
        m_proc.Dispose();
        Directory.Delete(m_dir, true);
    }

    // stubs/GameServer/bin/<configuration>/net10.0/GameServer.dll beside this test build
    static string Dll()
    {
        DirectoryInfo bin = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd('/', '\\'));   // .../bin/<config>/<tfm>
        DirectoryInfo root = bin;
        while (root != null && !File.Exists(Path.Combine(root.FullName, "Game.sln"))) root = root.Parent;
        string project = Path.Combine(root.FullName, "stubs", "GameServer");
        string dll = Path.Combine(project, "bin", bin.Parent.Name, bin.Name, "GameServer.dll");
        if (!File.Exists(dll))
        {
            Process build = Process.Start("dotnet", new[] { "build", project, "-c", bin.Parent.Name, "-v", "q" });
            build.WaitForExit();
        }
        return dll;
    }
}
