using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

/// <summary>Starts the program once, as the host does, on free ports and a fresh settings folder.</summary>
public static class World
{
    static bool started;

    static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    public static string Root
    {
        get
        {
            string dir = AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "PublicTables"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }
    }

    public static void Start()
    {
        if (started) return;
        started = true;
        Environment.SetEnvironmentVariable("GAME_SETTINGS_DIR", Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N")));
        Environment.SetEnvironmentVariable("GAME_SIGNIN_PORT", FreePort().ToString());
        Environment.SetEnvironmentVariable("GAME_SERVER_ADDR", "127.0.0.1:" + FreePort());
        TableManager.Root = Root;
        Host.Start();
    }

    /// <summary>Runs frames until done holds (or 10 s pass).</summary>
    public static bool Until(Func<bool> done)
    {
        DateTime end = DateTime.UtcNow.AddSeconds(10);
        while (!done() && DateTime.UtcNow < end)
        {
            UnityEngine.Loop.RunFrame();
            Thread.Sleep(5);
        }
        return done();
    }

    /// <summary>Logs a developer test account in through the console's login command.</summary>
    public static Role Login(string account)
    {
        Start();
        Role before = Role.Instance;
        ClientLogic.HandleCommand("login " + account + " 123456");
        Until(() => Role.Instance != before && Role.Instance.Name == account);
        return Role.Instance;
    }

    /// <summary>Console output written while the action and then frames until done run.</summary>
    public static string Output(Action action, Func<string, bool> done)
    {
        TextWriter old = Console.Out;
        var sw = new StringWriter();
        Console.SetOut(TextWriter.Synchronized(sw));
        try
        {
            action();
            Until(() => done(sw.ToString()));
        }
        finally
        {
            Console.SetOut(old);
        }
        return sw.ToString();
    }
}
