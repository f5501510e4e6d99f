/*
 * Requests to the sign-in service at LogicConst.oauth_addr. Each request is a GET through
 * DranetixLoginUtils.PostHttp; the JSON answer carries "error" (0 on success) and, on success,
 * the account's openid and openkey. Callbacks run on the main thread.
 */
using System;
using SimpleJSON;

/// <summary>
/// Each public method builds an action name and an escaped query and leaves the answer to Request.
/// Uri.EscapeDataString turns &amp; and = inside a value into %26 and %3D, so a phone such as
/// "1&amp;x=2" stays a single parameter.
/// </summary>
public static class DranetixLoginInterface
{
    public static void GuestLogin(Action<int> error, Action<string, string> ok)
    {
        // The guest request sends an empty query, so its URL ends in "guest?".
        Request("guest", "", error, n => ok(n["openid"], n["openkey"]));
    }

    /// <summary>The callback gets 0 when the code was sent, else the error code.</summary>
    public static void ReqVerifyCode(string phone, string idcard, Action<int> callback)
    {
        // callback serves as both the error path and the success path, so it gets 0 on success and
        // otherwise the answer's code, or 404.
        Request("verifycode", "phone=" + Uri.EscapeDataString(phone) + "&idcard=" + Uri.EscapeDataString(idcard), callback, n => callback(0));
    }

    public static void LoginByVerifyCode(string phone, string code, string idcard, Action<int> error, Action<string, string, bool> ok)
    {
        Request("login", "phone=" + Uri.EscapeDataString(phone) + "&code=" + Uri.EscapeDataString(code) + "&idcard=" + Uri.EscapeDataString(idcard),
            error, n => ok(n["openid"], n["openkey"], n["verifycard"].AsBool));
    }

    public static void SetPwd(string openid, string openkey, string phone, string pwd, Action<int> error, Action<string, string> ok)
    {
        Request("setpwd", "openid=" + Uri.EscapeDataString(openid) + "&openkey=" + Uri.EscapeDataString(openkey)
            + "&phone=" + Uri.EscapeDataString(phone) + "&pwd=" + Uri.EscapeDataString(pwd), error, n => ok(n["openid"], n["openkey"]));
    }

    public static void UpdateAccessToken(string openid, string openkey, string idcard, Action<int> error, Action<string, string, bool> ok)
    {
        Request("token", "openid=" + Uri.EscapeDataString(openid) + "&openkey=" + Uri.EscapeDataString(openkey) + "&idcard=" + Uri.EscapeDataString(idcard),
            error, n => ok(n["openid"], n["openkey"], n["verifycard"].AsBool));
    }

    private static void Request(string action, string query, Action<int> error, Action<JSONNode> ok)
    {
        MainLogic main = MainLogic.Instance;
        // Instance is read before the request is sent, so the answer callback only queues work
        // onto an existing MainLogic and never creates one. The queued parsing then runs inside
        // MainLogic.Update.
        DranetixLoginUtils.PostHttp(LogicConst.oauth_addr + "/" + action + "?" + query, text => main.Post(() =>
        {
            JSONNode answer;
            try
            {
                answer = JSON.Parse(text);
            }
            catch (Exception)
            {
                error(404);
                return;
            }
            // A throwing parse and a missing error field both end as 404. For example, {"error":7}
            // calls error(7), {"error":0,...} reaches ok, and {} calls error(404).
            int code = answer["error"] == null ? 404 : answer["error"].AsInt;
            if (code != 0)
            {
                error(code);
                return;
            }
            ok(answer);
        }));
    }
}
