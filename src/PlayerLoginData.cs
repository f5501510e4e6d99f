/*
 * The accounts that logged in on this machine, most recent first, kept in PlayerPrefs as one line
 * per account: openid, openkey and the guest flag separated by tabs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PlayerLoginData
{
    public class Account
    {
        public string openid;
        public string openkey;
        public bool guest;
    }

    private const string Key = "HistoryAccounts";

    private List<Account> Load()
    {
        // Empty lines are dropped, so an unset key gives an empty list. Every line must have three
        // tab-separated fields, and only "1" reads as guest.
        return PlayerPrefs.GetString(Key, "").Split('\n').Where(l => l.Length > 0).Select(l => l.Split('\t'))
            .Select(f => new Account { openid = f[0], openkey = f[1], guest = f[2] == "1" }).ToList();
    }

    private void Save(List<Account> accounts)
    {
        PlayerPrefs.SetString(Key, string.Join("\n", accounts.Select(a => a.openid + "\t" + a.openkey + "\t" + (a.guest ? "1" : "0"))));
    }

    public Account GetRecentAccount()
    {
        // Null when no account is stored.
        return Load().FirstOrDefault();
    }

    public void AddHistoryAccount(string openid, string openkey, bool guest)
    {
        List<Account> accounts = Load();
        // Removing before inserting keeps one entry per openid. With [B, A], adding A gives [A,
        // B], where A carries the new key and flag.
        accounts.RemoveAll(a => a.openid == openid);
        accounts.Insert(0, new Account { openid = openid, openkey = openkey, guest = guest });
        Save(accounts);
    }

    public void UpdateHistoryAccount(string openid, string openkey)
    {
        Update(openid, a => a.openkey = openkey);
    }

    public void UpdateHistoryAccount(string openid, bool guest)
    {
        Update(openid, a => a.guest = guest);
    }

    private void Update(string openid, System.Action<Account> change)
    {
        List<Account> accounts = Load();
        // Changes every entry with that openid and keeps the order. When nothing matches, the list
        // is saved unchanged.
        foreach (Account a in accounts.Where(a => a.openid == openid))
        {
            change(a);
        }
        Save(accounts);
    }
}
