/*
 * Drives the role layer end to end: each test logs a developer account into the running program
 * through World.Login, sends console or role commands, and checks the printed replies, the
 * singleton components and the events raised. Replies arrive asynchronously, so World.Output keeps
 * stepping frames until the expected text has been written or ten seconds pass. Logging in again
 * replaces Role.Instance, which is how a test switches the current role.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using hcore;
using Xunit;

public class RoleTests
{
    /// <summary>
    /// The until text ends the wait and is usually what the caller asserts on; if it never shows
    /// up, the captured text comes back after the ten-second limit and the assertion fails rather
    /// than hanging. Inside this class the name shadows System.Console.
    /// </summary>
    static string Console(string cmd, string until)
    {
        return World.Output(() => ClientLogic.HandleCommand(cmd), o => o.Contains(until));
    }

    [Fact]
    public void ConsoleCommandsReachTheirResults()
    {
        Assert.Contains("login test1 at game server success!", Console("logintest 2", "login test1 at game server success!"));
        Role role = World.Login("test41");
        // Only the account is given, without the password World.Login adds, so the command reports
        // a parameter error.
        Assert.Contains("参数错误!", Console("login test41", "参数错误!"));
        string package = Console("listrolepackage", "}");
        Assert.Equal(4, package.Split('\n').Count(l => l.Contains("\"itemId\":20")));
        // Unequipping the first worn item leaves three in both the equipment listing and the
        // avatar.
        long worn = RoleAvatar.Instance.getEquipItems().Keys.First();
        Assert.Contains("取消装备成功!", Console("unequip " + worn, "取消装备"));
        Assert.Equal(3, Console("listequip", "}").Split('\n').Count(l => l.Contains("itemUuid")));
        Assert.Equal(3, RoleAvatar.Instance.getAvatar().items.Count);
        Assert.Contains("\"modelId\"", Console("getavatar", "modelId"));
        Assert.Contains("聊天成功!", Console("chat 2 1 hi 0 0 0", "聊天"));
        Assert.Contains("[chat 1] 吴昊: hey", Console("tc1 hey", "hey"));
        Assert.Contains("周岚", Console("tc", "周岚"));
        Assert.Contains("郑凯", Console("tc2 yo", "郑凯"));
        Assert.Contains("查看排行榜成功!", Console("loadRank 1 0 5", "排行榜"));
        Assert.Contains("签到成功!", Console("sign", "签到"));
        Assert.Contains("签到失败！already signed today", Console("sign", "签到"));
        Assert.Contains("enter copy scene 3", Console("entercopy", "copy scene"));
        Assert.Contains("leave copy scene 3", Console("leavecopy", "copy scene"));
        Assert.Contains("创建房间成功!", Console("createroom 1 0 4 room true", "房间"));
        Assert.Contains("离开房间成功!", Console("leaveroom", "房间"));
        Assert.Contains("离开房间失败!not in a room", Console("leaveroom", "房间"));
        Assert.Contains("使用失败!", Console("useitem 100000002 1", "使用"));
        Console("god", "impacts");
        string impacts = null;
        // Here the callback receives the command's result text rather than console output.
        role.handleCmd("addimpact 1", r => impacts = r);
        Assert.Equal("impacts=5173,1", impacts);
        Assert.Contains("命令执行失败！", Console("nosuchword", "命令执行失败"));
    }

    [Fact]
    public void FriendsAreRequestedAnsweredAndDeleted()
    {
        // After both logins test43 is the current role, so requests come from it: the one to
        // test42 succeeds, the one to itself fails.
        long first = World.Login("test42").Uuid;
        long second = World.Login("test43").Uuid;
        Assert.Contains("发送邀请成功!", Console("requestaddfriend " + first, "邀请"));
        Assert.Contains("发送邀请失败!", Console("requestaddfriend " + second, "邀请"));
        // Logging test42 back in makes it the current role so it can answer; role 1 does not
        // exist, so that answer fails with its reason.
        World.Login("test42");
        Assert.Contains("回应失败!no such role 1", Console("responseaddfriend 1 true", "回应"));
        Assert.Contains("回应成功!", Console("responseaddfriend " + second + " true", "回应"));
        Assert.Contains("name=test43", Console("listfriend", "name="));
        Assert.Contains("删除好友成功!", Console("delfriend " + second, "删除好友"));
        Assert.Empty(RoleFriend.Instance.FriendDatas);
        // No callback is passed; the login that follows waits for a new Role.Instance, and the
        // blacklist is listed from that instance.
        Role.Instance.handleCmd("black " + second);
        World.Login("test42");
        Assert.Contains("name=test43", Console("listblacklist", "name="));
        Assert.Contains("删除黑名单成功!", Console("delblacklist " + second, "黑名单"));
        Assert.Contains("删除黑名单失败!", Console("delblacklist " + second, "黑名单"));
    }

    [Fact]
    public void UsingAnItemAndAnExchangeCodeChangeThePackageAndMoney()
    {
        Role role = World.Login("test44");
        string code = null;
        // The code comes back through the callback; redeeming it must add exactly one item with
        // this id, as Single checks.
        role.handleCmd("makecode 100000002", c => code = c);
        RoleInfo.Instance.useExchangeCode(code);
        Item pack = RolePackage.Instance.getAllItems().Single(i => i.ItemId == 100000002);
        int tickets = role.RoleData.ticket;
        Assert.Contains("使用成功!", Console("useitem 100000002 1", "使用"));
        // Using the item adds 10 tickets and removes it from the package; the same code then fails
        // when redeemed again.
        Assert.Equal(tickets + 10, role.RoleData.ticket);
        Assert.Null(RolePackage.Instance.getItem(pack.ItemUuid));
        Assert.Contains("兑换失败", World.Output(() => RoleInfo.Instance.useExchangeCode(code), o => o.Contains("兑换")));
    }

    [Fact]
    public void CommonValuesAndServerPushesUpdateTheRole()
    {
        Role role = World.Login("test45");
        var changes = new List<string>();
        Action<E_CommonFlagChanged> onFlag = e => changes.Add("flag" + e.type + ":" + e.oldValue + ">" + e.newValue);
        // The handler is removed right after the command so it does not see changes made later.
        EventManager.RegisterEventHandler(onFlag);
        role.handleCmd("setflag 7 1");
        EventManager.RemoveEventHandler(onFlag);
        Assert.True(role.getCommonFlag(7));
        Assert.Equal(new[] { "flag7:False>True" }, changes);
        Assert.False(role.getCommonFlag(8));
        role.handleCmd("setdata 3 42");
        role.handleCmd("setdata64 3 5000000000");
        // 5000000000 is beyond int range, so it needs the 64-bit store; the unset index 4 reads as
        // 0.
        Assert.Equal((42, 5000000000L, 0), (role.getCommonData(3), role.getCommonData64(3), role.getCommonData(4)));
        role.setCommonBlob(9, new List<int> { 1, 2 });
        Assert.Equal(new List<int> { 1, 2 }, role.getCommonBlob(9, new List<int>()));
        List<int> value = null;
        Assert.False(role.tryGetCommonBlob(10, ref value));
        Assert.True(role.tryGetCommonBlob(9, ref value));
        Assert.Equal(2, value.Count);

        role.handleCmd("addmoney 5 7");
        // Adding 5 and 7 gives 55 and 107, so this account starts with 50 diamonds and 100
        // tickets.
        Assert.Equal((55, 107), (role.RoleData.diamond, role.RoleData.ticket));
        // With a done check that is always true, Output runs no frames and keeps only what the
        // command prints at once.
        Assert.Contains("白银", World.Output(() => role.handleCmd("setvip 2"), o => true));
        Assert.Equal(2, role.Vip);
        Assert.Contains("升到了3级", World.Output(() => role.handleCmd("setlevel 3"), o => true));
        Assert.Contains("[notice 1] hello all", World.Output(() => role.handleCmd("notice 1 hello all"), o => true));
        Assert.Contains("停机维护", World.Output(() => role.handleCmd("shutdown 60"), o => true));
        role.handleCmd("setvar 1 1");
        Assert.Equal(1, VariableSystem.Get(VariableKey.VK_check_version, -1));
        Assert.Contains("命令执行失败！结果：runtime_exception: unknown command bad", World.Output(() => role.handleCmd("bad"), o => true));
    }

    [Fact]
    public void ALostConnectionReconnectsOrGivesUpAfter30Seconds()
    {
        Role role = World.Login("test46");
        Assert.Contains("Role.Reconnect Success", Console("close", "Reconnect"));
        string result = null;
        role.handleCmd("addmoney 0 0", r => result = r);
        Assert.StartsWith("diamond=", result);

        // With the front-end address no longer listening, the reconnect cannot succeed, so the
        // role gives up and logs out.
        NetworkSystem.StopListening(LogicConst.front_end_addr);
        bool loggedOut = false;
        Action<E_Logout> onLogout = e => loggedOut = true;
        EventManager.RegisterEventHandler(onLogout);
        // Time.time follows the stepped frame loop, so the 30-second limit passes in frames; the
        // elapsed time must fall between 30 and 31 seconds.
        float start = UnityEngine.Time.time;
        string log = Console("close", "Reconnect Timeout");
        NetworkSystem.Listen(LogicConst.front_end_addr, Host.Server);
        EventManager.RemoveEventHandler(onLogout);
        Assert.Contains("Role.Reconnect Timeout!", log);
        Assert.True(loggedOut);
        Assert.InRange(UnityEngine.Time.time - start, 30f, 31f);
    }

    [Fact]
    public void LogoutRunsItsCallbackAndReleasesTheComponents()
    {
        Role role = World.Login("test47");
        bool done = false, loggedOut = false;
        Action<E_Logout> onLogout = e => loggedOut = true;
        EventManager.RegisterEventHandler(onLogout);
        role.Logout(false, () => done = true);
        EventManager.RemoveEventHandler(onLogout);
        Assert.True(done && loggedOut);
        string error = null;
        // After logout the command fails through the error callback with a connection-closed
        // message.
        role.handleCmd("addmoney 0 0", null, e => error = e.what_);
        Assert.Equal("connection closed", error);
    }
}
