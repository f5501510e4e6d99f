// The start: the engine's part, done as a small console host. It points the game-server and
// sign-in addresses at this machine, starts their stand-ins, builds the start scene's objects
// (InitLogicOnLoad and the login screen) and runs the frame loop. Each line typed is handed to the
// developer console, except the host words: screens, set, press, wait.
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using hcore;
using UnityEngine;

public static class Host
{
    public static GameServer Server;
    public static SignInServer SignIn;
    public static PrivateLoginUIBehavior LoginScreen;

    static string Setting(string name, string defaultValue)
    {
        return Environment.GetEnvironmentVariable(name) ?? defaultValue;
    }

    /// <summary>Settings: GAME_SERVER_ADDR, GAME_SIGNIN_PORT, GAME_TEST_CODE (and GAME_TABLES_DIR, GAME_SETTINGS_DIR).</summary>
    public static void Start()
    {
        LogicConst.front_end_addr = Setting("GAME_SERVER_ADDR", "127.0.0.1:1342");
        SignIn = new SignInServer(int.Parse(Setting("GAME_SIGNIN_PORT", "18081")), Setting("GAME_TEST_CODE", "123456"));
        LogicConst.oauth_addr = SignIn.url;
        Server = new GameServer(SignIn.Check);
        NetworkSystem.Listen(LogicConst.front_end_addr, Server);
        new GameObject("InitLogicOnLoad").AddComponent<InitLogicOnLoad>();
        LoginScreen = new GameObject("PrivateLoginUI").AddComponent<PrivateLoginUIBehavior>();
    }

    /// <summary>Runs frames for the given game seconds, sleeping a little each frame so that answers can arrive.</summary>
    public static void Wait(float seconds, int sleepMs = 20)
    {
        for (int i = 0; i < Math.Max(1, (int)(seconds / Time.deltaTime)) && !Application.isQuitting; i++)
        {
            Loop.RunFrame();
            Thread.Sleep(sleepMs);
        }
    }

    static UIBehavior Screen(string name)
    {
        return UnityEngine.Object.FindAll<UIBehavior>().FirstOrDefault(s => s.GetType().Name == name);
    }

    static object Field(string path)
    {
        string[] p = path.Split('.');
        UIBehavior screen = Screen(p[0]);
        return screen.GetType().GetField(p[1]).GetValue(screen);
    }

    static string Describe(object v)
    {
        if (v is UILabel) return "label \"" + ((UILabel)v).text + "\"";
        if (v is UIInput) return "input \"" + ((UIInput)v).value + "\"";
        if (v is UIToggle) return "toggle " + ((UIToggle)v).value;
        if (v is UISlider) return "slider " + ((UISlider)v).value;
        if (v is GameObject) return ((GameObject)v).activeSelf ? "shown" : "hidden";
        return v == null ? "null" : v.GetType().Name;
    }

    /// <summary>Handles one typed line; false when it is not a host word.</summary>
    public static bool HostWord(string line)
    {
        string[] p = line.Split(' ');
        switch (p[0])
        {
            case "screens":
                foreach (UIBehavior s in UnityEngine.Object.FindAll<UIBehavior>().Where(s => s.gameObject.activeSelf))
                    foreach (FieldInfo f in s.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                        Console.WriteLine(s.GetType().Name + "." + f.Name + ": " + Describe(f.GetValue(s)));
                return true;
            case "set":
                object field = Field(p[1]);
                string value = string.Join(" ", p.Skip(2));
                if (field is UIInput) ((UIInput)field).value = value;
                else if (field is UIToggle) ((UIToggle)field).value = bool.Parse(value);
                else if (field is UISlider) ((UISlider)field).value = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
                return true;
            case "press":
                string[] m = p[1].Split('.');
                UIBehavior screen = Screen(m[0]);
                object[] args = p.Skip(2).Select(a => Field(m[0] + "." + a)).ToArray();
                screen.GetType().GetMethod(m[1]).Invoke(screen, args);
                return true;
            case "wait":
                Wait(float.Parse(p[1], System.Globalization.CultureInfo.InvariantCulture), 0);
                return true;
        }
        return false;
    }

    public static void Main()
    {
        Start();
        Wait(0.5f);
        string line;
        while (!Application.isQuitting && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            Console.WriteLine("> " + line);
            try
            {
                if (!HostWord(line)) ClientLogic.HandleCommand(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
            Wait(0.5f);
        }
        Wait(2f);
        SignIn.Stop();
    }
}
