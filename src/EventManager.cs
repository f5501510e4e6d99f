/*
 * Game events: EventManager keeps the handlers of each event class in a MessageDispatcher and
 * calls them, in the order they registered, when an event of that class is dispatched. The E_*
 * classes below are the events the logic and screens raise and handle.
 */
using System;
using System.Collections.Generic;
using hcore;

/// <summary>
/// All event classes share one dispatcher, keyed by the compile-time type argument rather than the
/// object's runtime class. So DispatchEvent&lt;E_CommonValueChanged&lt;bool&gt;&gt; does not reach
/// handlers registered for E_CommonFlagChanged, and the reverse holds too.
/// </summary>
public static class EventManager
{
    private static MessageDispatcher s_dispatcher = new MessageDispatcher();

    public static void RegisterEventHandler<T>(Action<T> handler)
    {
        // Registering the same handler twice makes it run twice per dispatch.
        s_dispatcher.Register(handler);
    }

    public static void RemoveEventHandler<T>(Action<T> handler)
    {
        // Needs a delegate equal to the registered one; a new lambda that captures different
        // variables does not match. Only one matching entry is removed per call.
        s_dispatcher.Remove(handler);
    }

    public static void DispatchEvent<T>(T evt)
    {
        // Handlers run synchronously on the calling thread, in registration order, before this
        // returns. When T has no handlers, nothing happens.
        s_dispatcher.Dispatch(evt);
    }
}

public class E_CreateRoleComponents
{
    public Role role;
    public LoginData loginData;
    public int lineId;
    public Session session;

    public E_CreateRoleComponents(Role role, LoginData loginData, int lineId, Session session)
    {
        this.role = role;
        this.loginData = loginData;
        this.lineId = lineId;
        this.session = session;
    }
}

public class E_StartRoleComponents { }

public class E_PostLogin { }

public class E_Logout
{
    public bool changeServer;
    public E_Logout(bool changeServer) { this.changeServer = changeServer; }
}

/// <summary>
/// Starts true, and every handler gets this same object. After DispatchEvent the raiser can read
/// whether any handler set it to false.
/// </summary>
public class E_CheckCanEnterRoom
{
    public bool can = true;
}

public class E_PopUpNotice
{
    public string content;
    public Action callback;
    public bool modal;

    /// <summary>
    /// The NoticeHandlers handler logs the content, runs callback only when it is not null, and
    /// does not look at modal.
    /// </summary>
    public E_PopUpNotice(string content, Action callback = null, bool modal = false)
    {
        this.content = content;
        this.callback = callback;
        this.modal = modal;
    }
}

public class E_RollNotice
{
    public string content;
    public int type;
    public E_RollNotice(string content, int type) { this.content = content; this.type = type; }
}

public class E_ShowInputBox
{
    public string title;
    public int maxLength;
    /// <summary>
    /// The console handler in NoticeHandlers invokes this with the line it reads, without checking
    /// for null, so it must be set.
    /// </summary>
    public Action<string> callback;

    public E_ShowInputBox(string title, int maxLength, Action<string> callback)
    {
        this.title = title;
        this.maxLength = maxLength;
        this.callback = callback;
    }
}

public class E_ShowRotateWaitingBox
{
    public float seconds;
    public string content;
    /// <summary>
    /// With the default empty content, the console handler logs nothing.
    /// </summary>
    public E_ShowRotateWaitingBox(float seconds = 0, string content = "") { this.seconds = seconds; this.content = content; }
}

public class E_HideRotateWaitingBox { }

public class E_StopContinueHandleError { }

public class E_MoneyChanged { }

public class E_VipChanged { }

public class E_LevelChanged { }

/// <summary>
/// The four subclasses fix T to the value types of CommonData's four dictionaries: bool, int, long
/// and NetBuffer. Because dispatch keys on the exact type, handlers register for the subclass that
/// is raised.
/// </summary>
public class E_CommonValueChanged<T>
{
    public int type;
    public T oldValue;
    public T newValue;

    public E_CommonValueChanged(int type, T oldValue, T newValue)
    {
        this.type = type;
        this.oldValue = oldValue;
        this.newValue = newValue;
    }
}

public class E_CommonFlagChanged : E_CommonValueChanged<bool>
{
    public E_CommonFlagChanged(int type, bool oldValue, bool newValue) : base(type, oldValue, newValue) { }
}

public class E_CommonDataChanged : E_CommonValueChanged<int>
{
    public E_CommonDataChanged(int type, int oldValue, int newValue) : base(type, oldValue, newValue) { }
}

public class E_CommonData64Changed : E_CommonValueChanged<long>
{
    public E_CommonData64Changed(int type, long oldValue, long newValue) : base(type, oldValue, newValue) { }
}

public class E_CommonBlobChanged : E_CommonValueChanged<NetBuffer>
{
    public E_CommonBlobChanged(int type, NetBuffer oldValue, NetBuffer newValue) : base(type, oldValue, newValue) { }
}

public class E_Chat
{
    public ChatData chat;
    public E_Chat(ChatData chat) { this.chat = chat; }
}

public class E_CollectItemTipsMenu
{
    public Item item;
    /// <summary>
    /// Handlers receive this same list, so entries they add are visible to the raiser once dispatch
    /// returns.
    /// </summary>
    public List<KeyValuePair<string, Action<Item>>> menus;

    public E_CollectItemTipsMenu(Item item, List<KeyValuePair<string, Action<Item>>> menus)
    {
        this.item = item;
        this.menus = menus;
    }
}
