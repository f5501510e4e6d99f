// Replacement for the client framework `hcore` (remote-object part): sessions, the endport of
// client servlets, proxies and the transport. A proxy call is a request to the server listening
// at the session's address (in process: see NetworkSystem.Listen); its arguments and answers are
// copied through the Serializer, and its callback or exception callback runs with the answer.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace hcore
{
    /// <summary>What a server listening at an address does with one request.</summary>
    public interface IServer
    {
        object[] Handle(Session client, string iface, long objectId, string method, object[] args);
    }

    public static class NetworkSystem
    {
        public static bool ReuseOutgoingConnection = true;
        /// <summary>The front-end address used by proxies and addresses made without one.</summary>
        public static Func<string> FrontEnd = () => "";
        static readonly Dictionary<string, IServer> servers = new Dictionary<string, IServer>();
        static Session shared;

        public static void Listen(string address, IServer server) { servers[address] = server; }
        public static void StopListening(string address) { servers.Remove(address); }

        internal static IServer Find(string address)
        {
            IServer s;
            return servers.TryGetValue(address ?? "", out s) ? s : null;
        }

        internal static Session OutgoingSession()
        {
            if (!ReuseOutgoingConnection) return new SessionImp(SessionEndpointType.SET_CLIENT, new Addr());
            if (shared == null || shared.addr.address != FrontEnd()) shared = new SessionImp(SessionEndpointType.SET_CLIENT, new Addr());
            return shared;
        }
    }

    public enum SessionEndpointType { SET_CLIENT, SET_SERVER }

    public class Addr
    {
        public string address;
        public Addr() { address = NetworkSystem.FrontEnd(); }
        public Addr(string address) { this.address = address; }
    }

    public class Connection
    {
        readonly Session session;
        public bool closed;
        internal Connection(Session session) { this.session = session; }

        /// <summary>Drops the connection; every servlet reached through it hears OnClosed.</summary>
        public void Close()
        {
            if (closed) return;
            closed = true;
            foreach (ObjectServlet s in System.Instance.GetEndport().Servlets())
                if (s.session == session) s.OnClosed();
        }
    }

    public class Session
    {
        public readonly Addr addr;
        readonly Connection connection;
        protected Session(Addr addr) { this.addr = addr; connection = new Connection(this); }
        public Connection GetConnection() { return connection; }

        /// <summary>Server side: calls a method of the client servlet bound under the id.</summary>
        public bool Push(long servletId, string method, params object[] args)
        {
            if (connection.closed) return false;
            ObjectServlet s = System.Instance.GetEndport().Find(servletId);
            if (s == null) return false;
            MethodInfo m = s.GetType().GetMethod(method);
            m.Invoke(s, args.Select(a => a == null ? null : Serializer.Copy(a.GetType(), a)).ToArray());
            return true;
        }
    }

    public class SessionImp : Session
    {
        public readonly SessionEndpointType type;
        public SessionImp(SessionEndpointType type, Addr addr) : base(addr) { this.type = type; }
    }

    /// <summary>The client's table of servlets that the server can call.</summary>
    public class Endport
    {
        readonly Dictionary<long, ObjectServlet> servlets = new Dictionary<long, ObjectServlet>();
        public void Bind(ObjectServlet servlet) { servlets[servlet.Id()] = servlet; }
        public void Unbind(long id) { servlets.Remove(id); }
        internal ObjectServlet Find(long id) { ObjectServlet s; return servlets.TryGetValue(id, out s) ? s : null; }
        internal List<ObjectServlet> Servlets() { return servlets.Values.ToList(); }
    }

    public class System
    {
        public static readonly System Instance = new System();
        readonly Endport endport = new Endport();

        public Endport GetEndport() { return endport; }

        /// <summary>A proxy of the class named name + "Proxy", on an outgoing session to the front end.</summary>
        public ObjectProxy CreateProxy(string name, long id)
        {
            Type t = typeof(ObjectProxy).Assembly.GetType("hcore." + name + "Proxy");
            ObjectProxy p = (ObjectProxy)Activator.CreateInstance(t);
            p.id = id;
            p.SetSession(NetworkSystem.OutgoingSession());
            return p;
        }

        /// <summary>A proxy of the class whose interface_name() is iface, on the given session.</summary>
        public ObjectProxy CreateFixedProxy(long id, string iface, Session session)
        {
            Type t = typeof(ObjectProxy).Assembly.GetTypes().First(x => typeof(ObjectProxy).IsAssignableFrom(x)
                && x.GetMethod("interface_name", BindingFlags.Static | BindingFlags.Public) != null
                && (string)x.GetMethod("interface_name", BindingFlags.Static | BindingFlags.Public).Invoke(null, null) == iface);
            ObjectProxy p = (ObjectProxy)Activator.CreateInstance(t);
            p.id = id;
            p.SetSession(session);
            return p;
        }
    }

    public static class IdentityGenerator
    {
        public static int ServerId;
        public static int ZoneId;

        public static long generateIdInServer(int id, int roleId) { return ((long)ServerId << 48) | ((long)(roleId & 0xffff) << 32) | (uint)id; }
        public static long generateIdInServer<T>(int id) { return generateIdInServer(id, typeof(T).Name.GetHashCode()); }
        public static long generateIdInZone<T>(int id) { return ((long)ZoneId << 48) | ((long)(typeof(T).Name.GetHashCode() & 0xffff) << 32) | (uint)id; }
    }

    /// <summary>Raised when a request cannot be delivered or the server failed on it.</summary>
    public class InternerErrorException : runtime_exception
    {
        public InternerErrorException() { }
        public InternerErrorException(string what) : base(what) { }
    }

    public class ObjectProxy
    {
        internal long id;
        Session session;

        public void SetSession(Session session) { this.session = session; }
        public Session GetSession() { return session; }
        public long Id() { return id; }

        /// <summary>Sends one request; ok gets the answer's values, err the server's exception.</summary>
        protected void Call(string method, object[] args, Action<object[]> ok, Callback<runtime_exception> err, bool reopen = false)
        {
            object[] answer;
            runtime_exception error = null;
            try
            {
                IServer server = NetworkSystem.Find(session.addr.address);
                if (server == null) throw new InternerErrorException("cannot connect to " + session.addr.address);
                if (reopen) session.GetConnection().closed = false;
                if (session.GetConnection().closed) throw new InternerErrorException("connection closed");
                string iface = (string)GetType().GetMethod("interface_name", BindingFlags.Static | BindingFlags.Public).Invoke(null, null);
                object[] sent = args.Select(a => a == null ? null : Serializer.Copy(a.GetType(), a)).ToArray();
                answer = server.Handle(session, iface, id, method, sent) ?? new object[0];
                answer = answer.Select(a => a == null ? null : Serializer.Copy(a.GetType(), a)).ToArray();
            }
            catch (runtime_exception e) { error = e; answer = null; }
            catch (Exception e) { error = new InternerErrorException(e.Message); answer = null; }
            if (error == null) { if (ok != null) ok(answer); }
            else if (err != null) err((runtime_exception)Serializer.Copy(error.GetType(), error));
            else LogSystem<LogicLog>.Error(method + " failed: " + error.what_);
        }
    }

    public class ObjectServlet
    {
        readonly long id;
        public readonly string iface;
        internal Session session;

        public ObjectServlet(bool reg, long id, string iface)
        {
            this.id = id;
            this.iface = iface;
            if (reg) System.Instance.GetEndport().Bind(this);
        }

        public long Id() { return id; }
        public void SetSession(Session session) { this.session = session; }
        public virtual void Destroy() { }
        public virtual void OnClosed() { }

        /// <summary>A requested close: the servlet is destroyed, then its connection dropped.</summary>
        public void Close()
        {
            System.Instance.GetEndport().Unbind(id);
            Destroy();
            if (session != null) session.GetConnection().Close();
        }
    }

    /// <summary>The role servlet the game server pushes to.</summary>
    public class ClientRoleServlet : ObjectServlet
    {
        public ClientRoleServlet(bool reg, long id) : base(reg, id, "ClientRole") { }
        public virtual void syncVariableData(List<VariableData> variableData) { }
        public virtual void onResVerChanged() { }
        public virtual void onMoneyChanged(int diamondCount, int ticketCount) { }
        public virtual void onVipChanged(byte vip) { }
        public virtual void onLevelChanged(byte level) { }
        public virtual void syncCommonFlag(int type, bool value) { }
        public virtual void syncCommonData(int type, int value) { }
        public virtual void syncCommonData64(int type, long value) { }
        public virtual void syncCommonDataBlob(int type, NetBuffer value) { }
        public virtual void notice(int noticeType, string content) { }
        public virtual void syncOfflineData(RoleOfflineData roleOfflineData) { }
        public virtual void notifyShutdown(int restartTime) { }
    }

    public static class ServletVariable
    {
        public static Action<Func<int, string, ObjectServlet>> CreateStubsCallback;
    }
}
