/*
 * The role components that only ask the server and keep what it answers: chat, ranks, friends,
 * daily sign-in, rooms and the role's own info.
 */
using System.Collections.Generic;
using hcore;

/// <summary>
/// Each class registers itself on load through RegisterComponent with its proxy's interface name,
/// so every role that logs in gets one instance bound to a fixed proxy. The public methods forward
/// their arguments to the proxy and pass it a success lambda that first updates the component's
/// local state and then calls the caller's callback. RoleFriend and RoleRoom keep state from login
/// data and answers, RoleInfo writes to the role's data, and useExchangeCode writes into
/// RolePackage. Exception callbacks go to the proxy unchanged, except in RoleInfo, where a failure
/// pops up a notice.
/// </summary>
public class RoleChat : RoleComponent<RoleChat, RoleChatProxy>
{
    [InitOnLoad]
    private static void init()
    {
        RegisterComponent<RoleChatInterface>(RoleChatProxy.interface_name());
    }

    /// <summary>The chat the server accepted is raised as E_Chat.</summary>
    public void chat(byte chatType, byte messageType, string message, long receiverUuid, byte receiverGender, string receiverName, int param,
        Callback callback = null, Callback<runtime_exception> exception_callback = null)
    {
        // The event is raised before the caller's callback, so listeners already have the chat
        // when the caller continues.
        m_proxy.chat(chatType, messageType, message, receiverUuid, receiverGender, receiverName, param, (chat) =>
        {
            EventManager.DispatchEvent(new E_Chat(chat));
            if (callback != null)
            {
                callback();
            }
        }, exception_callback);
    }
}

public class RoleRank : RoleComponent<RoleRank, RoleRankProxy>
{
    [InitOnLoad]
    private static void init()
    {
        RegisterComponent<RoleRankInterface>(RoleRankProxy.interface_name());
    }

    public void loadRanks(int rankType, int start, int count, Callback<List<RankData>, int, int, int> callback, Callback<runtime_exception> exception_callback = null)
    {
        // Ranks are not kept here; the caller's callback receives the answer directly.
        m_proxy.loadRanks(rankType, start, count, callback, exception_callback);
    }
}

public class RoleFriend : RoleComponent<RoleFriend, RoleFriendProxy>
{
    /// <summary>
    /// Both maps are keyed by uuid and filled from login data; after that, friends change only
    /// through responseAddFriend and delFriend, and the black list only through delBlackList.
    /// </summary>
    private Dictionary<long, FriendData> m_friends = new Dictionary<long, FriendData>();
    private Dictionary<long, FriendData> m_blackList = new Dictionary<long, FriendData>();

    [InitOnLoad]
    private static void init()
    {
        RegisterComponent<RoleFriendInterface>(RoleFriendProxy.interface_name());
    }

    protected override void init(LoginData loginData)
    {
        // Indexer assignment means a uuid that appears twice in the login data keeps its last
        // entry instead of throwing.
        loginData.friends.ForEach(f => m_friends[f.uuid] = f);
        loginData.blackList.ForEach(f => m_blackList[f.uuid] = f);
    }

    /// <summary>
    /// The live dictionary is returned, not a copy, so callers see later changes, and anything they
    /// change alters this component's state.
    /// </summary>
    public Dictionary<long, FriendData> FriendDatas
    {
        get { return m_friends; }
    }

    public Dictionary<long, FriendData> BlackListDatas
    {
        get { return m_blackList; }
    }

    public void requestAddFriend(long uuid, Callback callback = null, Callback<runtime_exception> exception_callback = null)
    {
        // Nothing is stored locally when a request is sent; the friend list changes only in
        // responseAddFriend.
        m_proxy.requestAddFriend(uuid, callback, exception_callback);
    }

    public void responseAddFriend(long uuid, bool accept, Callback callback = null, Callback<runtime_exception> exception_callback = null)
    {
        m_proxy.responseAddFriend(uuid, accept, (friend) =>
        {
            // A declined request still calls the callback but stores nothing; an accepted one
            // stores the returned friend under the uuid that was passed in.
            if (accept)
            {
                m_friends[uuid] = friend;
            }
            if (callback != null)
            {
                callback();
            }
        }, exception_callback);
    }

    public void delFriend(long uuid, Callback callback = null, Callback<runtime_exception> exception_callback = null)
    {
        m_proxy.delFriend(uuid, () =>
        {
            // The entry is removed only after the server succeeds; removing a uuid that is not in
            // the map does nothing.
            m_friends.Remove(uuid);
            if (callback != null)
            {
                callback();
            }
        }, exception_callback);
    }

    public void delBlackList(long uuid, Callback callback = null, Callback<runtime_exception> exception_callback = null)
    {
        m_proxy.delBlackList(uuid, () =>
        {
            m_blackList.Remove(uuid);
            if (callback != null)
            {
                callback();
            }
        }, exception_callback);
    }
}

public class RoleOtherThing : RoleComponent<RoleOtherThing, RoleOtherThingProxy>
{
    [InitOnLoad]
    private static void init()
    {
        RegisterComponent<RoleOtherThingInterface>(RoleOtherThingProxy.interface_name());
    }

    public void sign(Callback callback = null, Callback<runtime_exception> exception_callback = null)
    {
        // Nothing is stored locally; the result reaches only the caller's callbacks.
        m_proxy.sign(callback, exception_callback);
    }
}

public class RoleRoom : RoleComponent<RoleRoom, RoleRoomProxy>
{
    /// <summary>
    /// Set only by the answers to createRoom and leaveRoom.
    /// </summary>
    private long m_roomId;

    [InitOnLoad]
    private static void init()
    {
        RegisterComponent<RoleRoomInterface>(RoleRoomProxy.interface_name());
    }

    /// <summary>0 when the role is in no room.</summary>
    public long RoomId
    {
        get { return m_roomId; }
    }

    public void createRoom(int gameType, int mode, int maxCount, string name, string password, bool open, NetBuffer setting,
        Callback callback = null, Callback<runtime_exception> exception_callback = null)
    {
        m_proxy.createRoom(gameType, mode, maxCount, name, password, open, setting, (roomId) =>
        {
            // The id comes from the server's answer, not from the arguments.
            m_roomId = roomId;
            if (callback != null)
            {
                callback();
            }
        }, exception_callback);
    }

    public void leaveRoom(Callback callback = null, Callback<runtime_exception> exception_callback = null)
    {
        m_proxy.leaveRoom(() =>
        {
            // Reset only after the server confirms, so on an exception the old room id stays.
            m_roomId = 0;
            if (callback != null)
            {
                callback();
            }
        }, exception_callback);
    }
}

public class RoleInfo : RoleComponent<RoleInfo, RoleInfoProxy>
{
    [InitOnLoad]
    private static void init()
    {
        RegisterComponent<RoleInfoInterface>(RoleInfoProxy.interface_name());
    }

    public void changeName(string name, Callback callback = null, Callback<runtime_exception> exception_callback = null)
    {
        // The name changes locally only on success; when no exception callback is given, a failure
        // pops up a notice with the server's message.
        m_proxy.changeName(name, () =>
        {
            m_role.RoleData.name = name;
            if (callback != null)
            {
                callback();
            }
        }, exception_callback ?? ((e) => Utils.PopUpNotice("改名失败：" + e.what_)));
    }

    /// <summary>The items the code gives go into the package.</summary>
    public void useExchangeCode(string code)
    {
        // The caller gets no callbacks. Each returned item goes through RolePackage.updateItem, so
        // a count of 0 removes it, a known uuid is updated and a new one is created, and a notice
        // follows either way.
        m_proxy.useExchangeCode(code, (items) =>
        {
            items.ForEach(RolePackage.Instance.updateItem);
            Utils.PopUpNotice("兑换成功！");
        }, (e) => Utils.PopUpNotice("兑换失败：" + e.what_));
    }
}
