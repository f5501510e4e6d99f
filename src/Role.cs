/*
 * Holds the logged-in role's profile, money and the flag and value maps shared with the server,
 * and serves the calls the server pushes to the client. init stores the login data, then raises
 * events that build the role components such as RoleGame, and then registers the stub and proxy
 * factories. The push handlers overwrite the local copies and dispatch change events with the old
 * and new values. When the connection drops, OnClosed starts a ping loop that either reconnects
 * or, after a timeout, releases everything and returns to login. Logout installs a close callback
 * before closing, so that Destroy can tell a requested close from a lost connection.
 */
using FrameWork.Event;
using hcore;
using System;
using System.Collections.Generic;

[SingltonClass]
public class Role : ClientRoleServlet
{
    public delegate void OnPostLoginMethod();

    private static Role s_instance;

    private RoleProxy m_roleProxy;
    private CommonData m_commonData;
    private CommonData m_sceneCommonData;
    private int m_roleId = 0;
    private LogicObject m_logicObject;
    /// <summary>
    /// Packets from login, kept as given and exposed through LoginDatas.
    /// </summary>
    private Dictionary<int, Packet> m_loginDatas;
    /// <summary>
    /// Set only by Logout; its presence tells Destroy that the close was requested.
    /// </summary>
    private System.Action m_closeCallback;
    /// <summary>
    /// Zero means no reconnect is in progress; otherwise it holds the server time at which the
    /// connection was lost.
    /// </summary>
    private long m_reconnectStartTime = 0;
    /// <summary>
    /// Filled by the E_CreateRoleComponents handlers through AddComponent and emptied by Release.
    /// </summary>
    private List<IRoleComponent> m_components = new List<IRoleComponent>();
    private MessageDispatcher m_msgDispatcher = new MessageDispatcher();

    public OnPostLoginMethod OnPostLogin;

    public Role(bool reg, long id)
        :
        base(reg, id)
    {
        s_instance = this;
    }

    #region Properties

    public static Role Instance
    {
        get { return s_instance; }
    }

    public MessageDispatcher MsgDispatcher
    {
        get { return m_msgDispatcher; }
    }

    public long Uuid
    {
        get { return m_roleData.uuid; }
    }

    public int RoleId
    {
        get { return m_roleId; }
    }

    public string Name
    {
        get { return m_roleData.name; }
    }

    public string IconPath
    {
        get { return m_roleData.iconpath; }
    }

    public byte Gender
    {
        get { return m_roleData.gender; }
    }

    public byte Level
    {
        get { return m_roleData.level; }
    }

    public byte Vip
    {
        get { return m_roleData.vip; }
    }

    public byte Race
    {
        get { return m_roleData.race; }
    }

    public RoleData RoleData
    {
        get { return m_roleData; }
    }

    public bool IsGM
    {
        // Every roleType other than ORDINARY_PLAYER counts as GM.
        get { return m_roleData.roleType != (int)GMType.ORDINARY_PLAYER; }
    }

    public void SetLogicObject(LogicObject obj)
    {
        m_logicObject = obj;
    }

    public LogicObject logicObject
    {
        get {return m_logicObject; }
    }

    public int logicObjectId
    {
        get { return m_logicObject.logicObjectId; }
    }

    public Dictionary<int, Packet> LoginDatas
    {
        get { return m_loginDatas; }
    }

    /// <summary>
    /// Starts as an empty RoleData, so the profile properties read defaults until init replaces it
    /// with the login data.
    /// </summary>
    private RoleData m_roleData = new RoleData();

    #endregion

    /// <summary>
    /// After Logout, runs its callback once and clears it. Any other destroy is treated as a lost
    /// connection: a notice is shown, confirming it logs out, and the role is released.
    /// </summary>
    public override void Destroy()
    {
        if (m_closeCallback != null)
        {
            m_closeCallback();
            m_closeCallback = null;
        }
        else
        {
            EventManager.DispatchEvent(new E_PopUpNotice("不好意思额，服务端连接断开了呢，请稍后重试吧亲~！", () =>
            {
                EventManager.DispatchEvent(new E_Logout(false));
            }, true));
            Release();
        }
    }

    public override void OnClosed()
    {
        LogSystem<LogicLog>.Info("Role.OnClosed");

        // Guards against starting a second reconnect loop while one is running; the start time is
        // reset to 0 on success and on timeout.
        if (m_reconnectStartTime == 0)
        {
            m_reconnectStartTime = ServerClock.Instance.CurSerTime;
            ReconnectUpdate();
        }
    }

    private void ReconnectUpdate()
    {
        EventManager.DispatchEvent(new E_ShowRotateWaitingBox(30, "断线重连中..."));

        // Each attempt checks the timeout first and then pings. A failed ping calls
        // ReconnectUpdate again, which shows the waiting box and posts a new attempt. For example,
        // a start of 100000 and a current time of 131000 give 31000, which is more than 30 * 1000,
        // so the attempt gives up.
        Action updateCb = () =>
        {
            // 检查重连，超时则回登录界面
            if (m_reconnectStartTime != 0 && ServerClock.Instance.CurSerTime - m_reconnectStartTime > 30 * 1000)
            {
                LogSystem<LogicLog>.Info("Role.Reconnect Timeout!");
                EventManager.DispatchEvent(new E_HideRotateWaitingBox());
                EventManager.DispatchEvent(new E_PopUpNotice("不好意思额，服务端连接断开了呢，请稍后重试吧亲~！", () =>
                {
                    EventManager.DispatchEvent(new E_Logout(false));
                }, true));
                Release();
                m_reconnectStartTime = 0;
                return;
            }

            m_roleProxy.Ping(
                () =>
                {
                    // 重连成功
                    LogSystem<LogicLog>.Info("Role.Reconnect Success");
                    EventManager.DispatchEvent(new E_HideRotateWaitingBox());
                    // After a good ping, the proxy is told to reconnect; clearing the start time
                    // then lets a later OnClosed begin a new loop.
                    m_roleProxy.reConnect();
                    m_reconnectStartTime = 0;
                },
                (e) =>
                {
                    // 再次尝试重连
                    ReconnectUpdate();
                });
        };

        MainLogic.Instance.Post(updateCb);
    }

    /// <summary>
    /// The callback is stored before Close so that Destroy finds it and takes the logout path
    /// rather than the disconnect notice.
    /// </summary>
    public void Logout(bool changeServer, System.Action callback)
    {
        m_closeCallback = () =>
        {
            EventManager.DispatchEvent(new E_Logout(changeServer));
            Release();
            if (callback != null)
            {
                callback.Invoke();
            }
        };

        // 关闭连接
        Close();
    }

    /// <summary>
    /// Every endport binding is removed, first the role's and then those of its components, before
    /// any component is released. Clearing the list means a second call releases no component
    /// again.
    /// </summary>
    public void Release()
    {
        Endport endport = hcore.System.Instance.GetEndport();
        endport.Unbind(Id());
        foreach (IRoleComponent comp in m_components)
        {
            long roleCompId = comp.GetIdentity();
            endport.Unbind(roleCompId);
        }

        foreach (IRoleComponent comp in m_components)
        {
            comp.Release();
        }
        m_components.Clear();
    }

    public void AddComponent(IRoleComponent comp)
    {
        m_components.Add(comp);
    }

    /// <summary>
    /// Proxy factory handed to CreateProxysCallback in init; ids combine the given id with RoleId,
    /// so it needs init to have set the role id and proxy.
    /// </summary>
    ObjectProxy makeProxy(Int32 id, string iface)
    {
        return hcore.System.Instance.CreateFixedProxy(IdentityGenerator.generateIdInServer(id, RoleId),
            iface,
            getProxy().GetSession());
    }

    /// <summary>
    /// Stub factory for CreateStubsCallback; each stub is bound to the endport at once, with an id
    /// built the same way as in makeProxy.
    /// </summary>
    ObjectServlet makeStub(Int32 id, string iface)
    {
        Endport endport = hcore.System.Instance.GetEndport();

        ObjectServlet stub = new ObjectServlet(false, IdentityGenerator.generateIdInServer(id, RoleId), iface);
        endport.Bind(stub);
        return stub;
    }

    /// <summary>
    /// The fields must be set before the events fire, since component handlers such as RoleGame's
    /// read RoleId, the session and the login data. E_StartRoleComponents follows only after every
    /// component has been created.
    /// </summary>
    public void init(RoleProxy proxy, LoginData data, Dictionary<int, Packet> packets, int roleId, int lineId)
    {
        m_roleProxy = proxy;
        m_roleData = data.roleData;
        m_roleId = roleId;
        m_loginDatas = packets;
        m_commonData = data.commonData;
        m_sceneCommonData = data.sceneCommonData;

        EventManager.DispatchEvent(new E_CreateRoleComponents(this, data, lineId, proxy.GetSession()));
        EventManager.DispatchEvent(new E_StartRoleComponents());

        if (ServletVariable.CreateStubsCallback != null)
        {
            ServletVariable.CreateStubsCallback(makeStub);
        }
        if (ProxyVariable.CreateProxysCallback != null)
        {
            ProxyVariable.CreateProxysCallback(makeProxy);
        }
    }

    // 设置功能开放标记位
    public void setCommonFlag(int flagId, bool value)
    {
        m_commonData.commonFlag[flagId] = value;
    }

    /// <summary>
    /// A flag that was never set reads as false.
    /// </summary>
    public bool getCommonFlag(int flagId)
    {
        bool value = false;
        m_commonData.commonFlag.TryGetValue(flagId, out value);
        return value;
    }

    // 设置数值标记
    public void setCommonData(int flagId, int value)
    {
        m_commonData.commonData[flagId] = value;
    }

    /// <summary>
    /// Missing ids read as 0; the same holds for getCommonData64.
    /// </summary>
    public int getCommonData(int flagId)
    {
        int ret = 0;
        m_commonData.commonData.TryGetValue(flagId, out ret);
        return ret;
    }

    // 设置数值标记
    public void setCommonData64(int flagId, long value)
    {
        m_commonData.commonData64[flagId] = value;
    }

    public long getCommonData64(int flagId)
    {
        long ret = 0;
        m_commonData.commonData64.TryGetValue(flagId, out ret);
        return ret;
    }

    // 设置二进制标记
    public void setCommonBlob<T>(int flagId, T data)
    {
        // Serializes the value into a fresh buffer, 32 given as its starting size, and replaces
        // any blob already stored under the id.
        NetBuffer buffer = new NetBuffer(32);
        Serializer.Save<T>(new NetOutStream(buffer), 0, data);
        m_commonData.commonDataBlob[flagId] = buffer;
    }

    /// <summary>
    /// Returns defaultValue only when no blob is stored; a stored blob is always deserialized as T.
    /// </summary>
    public T getCommonBlob<T>(int flagId, T defaultValue)
    {
        NetBuffer buffer;
        if (!m_commonData.commonDataBlob.TryGetValue(flagId, out buffer))
        {
            return defaultValue;
        }
        return Serializer.Load<T>(new NetInStream(buffer));
    }

    public bool tryGetCommonBlob<T>(int flagId, ref T value)
    {
        NetBuffer buffer;
        if (!m_commonData.commonDataBlob.TryGetValue(flagId, out buffer))
        {
            return false;
        }
        // value is boxed so the serializer can fill the existing object through ref. On a missing
        // blob the method returns false and leaves value as it was.
        object ret = value;
        Serializer.Load(new NetInStream(buffer), 0, typeof(T), ref ret);
        value = (T)ret;
        return true;
    }

    #region client stub interface
    /// <summary>
    /// Each entry is passed on to VariableSystem in list order.
    /// </summary>
    public override void syncVariableData(List<VariableData> variableData)
    {
        foreach (VariableData vd in variableData)
        {
            VariableSystem.Add(vd.key, vd.value, vd.param);
        }
    }

    public override void onResVerChanged()
    {
        // Tables are reloaded only when the remote init reports no error; on error the loaded
        // tables stay.
        Singleton<StreamingAssetsManager>.instance.BeginInitRemoteOnly((e) =>
        {
            if (e == null)
            {
                TableManager.reloadAll();
            }
        });
    }

    public override void onMoneyChanged(int diamondCount, int ticketCount)
    {
        // Both totals are replaced with the values sent, not adjusted; RoleGame reads ticket to
        // decide whether a challenge can be paid with tickets.
        m_roleData.diamond = diamondCount;
        m_roleData.ticket = ticketCount;

        EventManager.DispatchEvent(new E_MoneyChanged());
    }

    public override void onVipChanged(byte vip)
    {
        m_roleData.vip = vip;

        Table_Vip tv = Table_Vip.getById(vip);
        // The chat notice names the tier and, when the tier's VehicleId is above 0, also names the
        // mount it grants.
        if (tv.VehicleId > 0)
        {
            Utils.SystemChatNotice("恭喜您贵族等级提升到了["
                + tv.Name
                + "]，获得了" + tv.Name + "专属座驾！",
                true, "", 0);
        }
        else
        {
            Utils.SystemChatNotice("恭喜您贵族等级提升到了["
                + tv.Name
                + "]！",
                true, "", 0);
        }

        EventManager.DispatchEvent(new E_VipChanged());
    }

    public override void onLevelChanged(byte level)
    {
        m_roleData.level = level;

        Utils.SystemChatNotice("恭喜您升到了"
            + level
            + "级！",
            true, "", 0);

        EventManager.DispatchEvent(new E_LevelChanged());
    }

    public override void syncCommonFlag(int type, bool value)
    {
        // A type never seen before reports false as its old value; the data and blob syncs below
        // use 0 and null in the same way.
        bool oldValue = false;
        m_commonData.commonFlag.TryGetValue(type, out oldValue);
        m_commonData.commonFlag[type] = value;

        EventManager.DispatchEvent(new E_CommonFlagChanged(type, oldValue, value));
    }

    public override void syncCommonData(int type, int value)
    {
        int oldValue = 0;
        m_commonData.commonData.TryGetValue(type, out oldValue);
        m_commonData.commonData[type] = value;

        EventManager.DispatchEvent(new E_CommonDataChanged(type, oldValue, value));
    }

    public override void syncCommonData64(int type, long value)
    {
        long oldValue = 0;
        m_commonData.commonData64.TryGetValue(type, out oldValue);
        m_commonData.commonData64[type] = value;

        EventManager.DispatchEvent(new E_CommonData64Changed(type, oldValue, value));
    }

    public override void syncCommonDataBlob(int type, NetBuffer value)
    {
        NetBuffer oldValue = null;
        m_commonData.commonDataBlob.TryGetValue(type, out oldValue);
        m_commonData.commonDataBlob[type] = value;

        EventManager.DispatchEvent(new E_CommonBlobChanged(type, oldValue, value));
    }

    public override void notice(int noticeType, string content)
    {
        MainLogic.GameMessageDispatcher.Dispatch(new MsgNotice(noticeType, content));
    }

    public override void syncOfflineData(RoleOfflineData roleOfflineData)
    {
        RoleOffline.Instance.handleOfflineData(roleOfflineData);
    }

    public override void notifyShutdown(int restartTime)
    {
        // The notice is shown once now and again by two one-shot timers given 90 and 180. The
        // 1000L factor makes the product a long, so a large restartTime cannot overflow int.
        EventManager.DispatchEvent(new E_RollNotice("#898#" + TimeUtils.GetDateStr6(restartTime * 1000L), 0));
        Singleton<TimerManager>.instance.AddTimer((obj) =>
        {
            EventManager.DispatchEvent(new E_RollNotice("#898#" + TimeUtils.GetDateStr6(restartTime * 1000L), 0));
        }, this, 90, 1);
        Singleton<TimerManager>.instance.AddTimer((obj) =>
        {
            EventManager.DispatchEvent(new E_RollNotice("#898#" + TimeUtils.GetDateStr6(restartTime * 1000L), 0));
        }, this, 180, 1);
    }
    #endregion

    public void handleCmd(string cmd, Callback<string> callback = null, Callback<runtime_exception> exception_callback = null)
    {
        // On failure the command's error text is always shown before the caller's exception
        // callback, if any, is run.
        m_roleProxy.handleCmd(cmd,
            callback,
            (e) =>
            {
                Utils.CenterNotice("命令执行失败！结果：" + e.ToString());
                if (exception_callback != null)
                {
                    exception_callback(e);
                }
            });
    }

    public RoleProxy getProxy()
    {
        return m_roleProxy;
    }
}
