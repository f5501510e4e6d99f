// Stand-in for the sign-in (oauth) service: a small HTTP server on 127.0.0.1 that keeps guest
// and phone accounts with their passwords in the file accounts.txt in the folder named by the
// setting GAME_SETTINGS_DIR (default ./settings), login codes in memory, and answers GET requests
// with JSON ({"error":0,...} or an error code). A requested login code is "sent" by writing it to
// the log. Accounts named test<number> are the developer test accounts: they log in with the test
// code given to the constructor. Not the real service: no SMS.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

public class SignInServer
{
    class Account { public string openId, openKey, phone, pwd; public bool guest; }

    readonly HttpListener listener = new HttpListener();
    readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
    readonly Dictionary<string, KeyValuePair<string, DateTime>> codes = new Dictionary<string, KeyValuePair<string, DateTime>>();
    readonly string testCode;
    readonly Random random = new Random();
    public readonly string url;

    static string FilePath
    {
        get { return Path.Combine(Environment.GetEnvironmentVariable("GAME_SETTINGS_DIR") ?? "settings", "accounts.txt"); }
    }

    public SignInServer(int port, string testCode)
    {
        this.testCode = testCode;
        if (File.Exists(FilePath))
            foreach (string[] f in File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(f => f.Length == 5))
                accounts[f[0]] = new Account { openId = f[0], openKey = f[1], phone = f[2] == "" ? null : f[2], pwd = f[3] == "" ? null : f[3], guest = f[4] == "1" };
        url = "http://127.0.0.1:" + port + "/oauth";
        listener.Prefixes.Add(url + "/");
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Stop() { listener.Close(); }

    /// <summary>Writes every account to accounts.txt, one tab-separated line each.</summary>
    void Save()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
        File.WriteAllLines(FilePath, accounts.Values.Select(a => string.Join("\t", a.openId, a.openKey, a.phone, a.pwd, a.guest ? "1" : "0")));
    }

    /// <summary>Whether the open key is the account's current one (asked by the game server).</summary>
    public bool Check(string openId, string openKey)
    {
        lock (accounts)
        {
            Account a;
            return openId != null && accounts.TryGetValue(openId, out a) && a.openKey == openKey;
        }
    }

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext ctx;
            try { ctx = listener.GetContext(); } catch (Exception) { return; }
            Dictionary<string, object> answer;
            lock (accounts) answer = Answer(ctx.Request.Url.AbsolutePath.Split('/').Last(), ctx.Request.QueryString);
            byte[] body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(answer));
            ctx.Response.ContentType = "application/json";
            ctx.Response.OutputStream.Write(body, 0, body.Length);
            ctx.Response.Close();
        }
    }

    Dictionary<string, object> Error(int code) { return new Dictionary<string, object> { { "error", code } }; }

    Dictionary<string, object> Keys(Account a)
    {
        a.openKey = Guid.NewGuid().ToString("N");
        Save();
        return new Dictionary<string, object> { { "error", 0 }, { "openid", a.openId }, { "openkey", a.openKey }, { "verifycard", false } };
    }

    Account ByPhone(string phone) { return accounts.Values.FirstOrDefault(a => a.phone == phone); }

    static bool IsTest(string phone) { return phone != null && phone.StartsWith("test") && phone.Length > 4 && phone.Substring(4).All(char.IsDigit); }

    static bool IsPhone(string phone) { return phone != null && phone.Length == 11 && phone.All(char.IsDigit) && phone[0] == '1'; }

    Dictionary<string, object> Answer(string action, System.Collections.Specialized.NameValueCollection q)
    {
        string phone = q["phone"];
        Account a;
        switch (action)
        {
            case "guest":
                a = new Account { openId = "guest" + Guid.NewGuid().ToString("N").Substring(0, 12), guest = true };
                accounts[a.openId] = a;
                return Keys(a);
            case "verifycode":
                if (!IsPhone(phone)) return Error(10002);
                KeyValuePair<string, DateTime> sent;
                if (codes.TryGetValue(phone, out sent) && DateTime.UtcNow - sent.Value < TimeSpan.FromSeconds(60)) return Error(10005);
                string code = random.Next(100000, 1000000).ToString();
                codes[phone] = new KeyValuePair<string, DateTime>(code, DateTime.UtcNow);
                Console.WriteLine("[sign-in] login code for " + phone + ": " + code);
                return Error(0);
            case "login":
                if (IsTest(phone))
                {
                    if (q["code"] != testCode) return Error(10007);
                }
                else
                {
                    if (!IsPhone(phone)) return Error(10002);
                    if (!codes.TryGetValue(phone, out sent) || sent.Key != q["code"]) return Error(10007);
                    if (DateTime.UtcNow - sent.Value > TimeSpan.FromMinutes(5)) return Error(10008);
                    codes.Remove(phone);
                }
                a = ByPhone(phone);
                if (a == null)
                {
                    a = new Account { openId = "phone" + Guid.NewGuid().ToString("N").Substring(0, 12), phone = phone };
                    accounts[a.openId] = a;
                }
                return Keys(a);
            case "setpwd":
                if (!Check(q["openid"], q["openkey"])) return Error(10013);
                if (!IsPhone(phone) && !IsTest(phone)) return Error(10002);
                Account owner = ByPhone(phone);
                if (owner != null && owner.openId != q["openid"]) return Error(10018);
                if (string.IsNullOrEmpty(q["pwd"]) || q["pwd"].Length < 6) return Error(10009);
                a = accounts[q["openid"]];
                a.phone = phone;
                a.pwd = q["pwd"];
                a.guest = false;
                return Keys(a);
            case "token":
                if (q["openid"] == null || !accounts.TryGetValue(q["openid"], out a)) return Error(10006);
                if (a.openKey != q["openkey"]) return Error(10013);
                return Keys(a);
        }
        return Error(10009);
    }
}
