/*
 * Small services of the game logic: notices, payment checks, time strings, the string table,
 * the server clock, timers, server variables and the platform and client ids.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using hcore;

/// <summary>
/// Static helpers that the game logic calls. Notice text beginning with "#" is turned into
/// string-table text by StrDictionary, which reads its file through TableManager.ReadRows on first
/// use. LogicUtil checks the role's ticket and diamond balances before running an action.
/// ServerClock and TimerManager both run on Unity's frame time, and TimerManager.Update must be
/// called each frame for timers to fire. VariableSystem keeps server-set strings and converts them
/// only when they are read.
/// </summary>
public static class Utils
{
    /// <summary>A notice in a box; "#id#param" texts come from the string table.</summary>
    public static void PopUpNotice(string content)
    {
        EventManager.DispatchEvent(new E_PopUpNotice(StrDictionary.Parse(content)));
    }

    public static void CenterNotice(string content)
    {
        LogSystem<LogicLog>.Info("[notice] " + StrDictionary.Parse(content));
    }

    public static void SystemChatNotice(string content, bool system, string sender, int type)
    {
        LogSystem<LogicLog>.Info("[system chat] " + StrDictionary.Parse(content));
    }
}

public static class LogicUtil
{
    public static void CheckUseTicket(string tip, int cost, Action ok, Action cancel = null)
    {
        // The check is >=, so a cost equal to the balance passes.
        Check(tip, Role.Instance.RoleData.ticket >= cost, "点券不足！", ok, cancel);
    }

    public static void CheckUseDiamond(string tip, int cost, Action ok, Action cancel = null)
    {
        Check(tip, Role.Instance.RoleData.diamond >= cost, "钻石不足！", ok, cancel);
    }

    private static void Check(string tip, bool enough, string lack, Action ok, Action cancel)
    {
        // The tip is shown whatever the outcome; when the balance is enough only ok runs,
        // otherwise the shortage notice is shown and then cancel, if one was given.
        Utils.CenterNotice(tip);
        if (enough)
        {
            ok();
            return;
        }
        Utils.PopUpNotice(lack);
        if (cancel != null)
        {
            cancel();
        }
    }
}

public static class TimeUtils
{
    public static string GetDateStr6(long milliseconds)
    {
        // Milliseconds since the Unix epoch are converted to the device's local time zone and
        // shown to the minute, with invariant formatting.
        return DateTimeOffset.FromUnixTimeMilliseconds(milliseconds).ToLocalTime().ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
    }
}

/// <summary>The string table ./PublicTables/StrDictionary.txt: id, tab, text with {0}... for parameters.</summary>
public static class StrDictionary
{
    /// <summary>
    /// Null until the first GetStr call, which fills it once from the table; if an id appears
    /// twice, its later row wins.
    /// </summary>
    private static Dictionary<int, string> s_strs;

    public static string GetStr(int id)
    {
        if (s_strs == null)
        {
            s_strs = new Dictionary<int, string>();
            foreach (List<string> row in TableManager.ReadRows("StrDictionary"))
            {
                s_strs[int.Parse(row[0])] = row[1];
            }
        }
        string str;
        // A missing id yields "#" plus the id, so the lookup that failed stays visible in the
        // text.
        return s_strs.TryGetValue(id, out str) ? str : "#" + id;
    }

    /// <summary>"#833#5" gives string 833 with 5 as its parameter; other text stays.</summary>
    public static string Parse(string content)
    {
        int id;
        if (string.IsNullOrEmpty(content) || content[0] != '#')
        {
            return content;
        }
        // For "#12#a#b" the parts are "12", "a" and "b"; "12" picks the string, and "a" and "b"
        // fill {0} and {1}.
        string[] parts = content.Substring(1).Split('#');
        if (!int.TryParse(parts[0], out id))
        {
            return content;
        }
        object[] args = new object[parts.Length - 1];
        Array.Copy(parts, 1, args, 0, args.Length);
        return string.Format(GetStr(id), args);
    }
}

public class ServerClock
{
    private static ServerClock s_instance = new ServerClock();
    /// <summary>
    /// Taken once, when the static instance is created.
    /// </summary>
    private long m_startTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

    public static ServerClock Instance
    {
        get { return s_instance; }
    }

    /// <summary>Milliseconds, advancing with the game's frame time.</summary>
    public long CurSerTime
    {
        // With Time.time at 2.5 seconds the result is m_startTime plus 2500.
        get { return m_startTime + (long)(UnityEngine.Time.time * 1000); }
    }
}

public class TimerManager
{
    private class Timer
    {
        public Action<object> callback;
        public object obj;
        public float interval;
        public float next;
        public int count;
    }

    private List<Timer> m_timers = new List<Timer>();

    /// <summary>Calls callback(obj) every interval seconds, count times.</summary>
    public void AddTimer(Action<object> callback, object obj, float interval, int count)
    {
        // The first call is due one interval after the timer is added, not at once.
        m_timers.Add(new Timer { callback = callback, obj = obj, interval = interval, next = UnityEngine.Time.time + interval, count = count });
    }

    public void Update()
    {
        // A copy is iterated so callbacks can add or remove timers without breaking the loop.
        foreach (Timer t in m_timers.ToArray())
        {
            if (UnityEngine.Time.time < t.next)
            {
                continue;
            }
            // next moves on from its scheduled time, not from now, so a timer that fell behind
            // fires once per Update until it catches up; with interval 1 and next 10, an Update at
            // 12.3 fires it and sets next to 11.
            t.next += t.interval;
            // The timer is counted down and removed before its callback runs; a count of 3 fires
            // three times, and a count of 0 or less still fires once.
            if (--t.count <= 0)
            {
                m_timers.Remove(t);
            }
            t.callback(t.obj);
        }
    }
}

public enum VariableKey
{
    VK_check_version = 1,
    VK_disable_all_medias = 2,
}

/// <summary>Values the server sets by key (syncVariableData).</summary>
public static class VariableSystem
{
    private static Dictionary<VariableKey, KeyValuePair<string, string>> s_values = new Dictionary<VariableKey, KeyValuePair<string, string>>();

    public static void Add(VariableKey key, string value, string param)
    {
        // A later Add for the same key replaces both the value and the param.
        s_values[key] = new KeyValuePair<string, string>(value, param);
    }

    public static T Get<T>(VariableKey key, T defaultValue)
    {
        KeyValuePair<string, string> value;
        if (!s_values.TryGetValue(key, out value))
        {
            return defaultValue;
        }
        // Only the value is converted, using the invariant culture, so a stored "1" read as int
        // gives 1; the param is not read here.
        return (T)Convert.ChangeType(value.Key, typeof(T), CultureInfo.InvariantCulture);
    }
}

public class BasePlatform
{
    public static BasePlatform instance = new BasePlatform();
    public int platform = 0;
    /// <summary>
    /// The numeric value of the PlatformID enum.
    /// </summary>
    public int osType = (int)Environment.OSVersion.Platform;
    public int subPlatform = 0;
}

public static class PlayerData
{
    /// <summary>
    /// Made anew each time the process starts; the "N" format gives 32 hex digits without hyphens.
    /// </summary>
    public static readonly string ClientId = Guid.NewGuid().ToString("N");
}

public interface IRoleComponent
{
    void Release();
    long GetIdentity();
}

public static class ProxyVariable
{
    public static Action<Func<int, string, ObjectProxy>> CreateProxysCallback;
}

public class LogicObject
{
    public int logicObjectId;
}

public static class AssetLoader
{
    public static bool loadFromAssetBundle = false;
}

public class StreamingAssetsManager
{
    /// <summary>Fetches changed remote resources; none are served here, so it ends at once.</summary>
    public void BeginInitRemoteOnly(Action<Exception> callback)
    {
        // No exception is passed, and the callback runs before this method returns.
        callback(null);
    }
}

public class SoundManager
{
    private static SoundManager s_instance = new SoundManager();

    public static SoundManager Instance
    {
        get { return s_instance; }
    }

    /// <summary>Kept in PlayerPrefs; 1 when never set.</summary>
    public float SystemVolumn
    {
        // Written and read as an invariant-culture string, so the decimal separator matches
        // whatever the device locale is.
        get { return float.Parse(UnityEngine.PlayerPrefs.GetString("SystemVolumn", "1"), CultureInfo.InvariantCulture); }
        set { UnityEngine.PlayerPrefs.SetString("SystemVolumn", value.ToString(CultureInfo.InvariantCulture)); }
    }
}
