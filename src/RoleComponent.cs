/*
 * Base of the role components other than RoleGame. Like RoleGame, each one is built by an
 * E_CreateRoleComponents handler for every role that logs in, bound to its fixed proxy (when it
 * talks to the server), becomes the static Instance and is added to the role.
 */
using hcore;

public abstract class RoleComponent<T, TProxy> : IRoleComponent where T : RoleComponent<T, TProxy>, new() where TProxy : ObjectProxy
{
    private static T s_instance;

    protected Role m_role;
    protected TProxy m_proxy;

    public static T Instance
    {
        get { return s_instance; }
    }

    /// <summary>Called from each component's [InitOnLoad] method; a null interfaceName means no proxy.</summary>
    protected static void RegisterComponent<TInterface>(string interfaceName)
    {
        EventManager.RegisterEventHandler<E_CreateRoleComponents>((evt) =>
        {
            T comp = new T();
            comp.m_role = evt.role;
            if (interfaceName != null)
            {
                comp.m_proxy = (TProxy)hcore.System.Instance.CreateFixedProxy(
                    IdentityGenerator.generateIdInServer<TInterface>(evt.role.RoleId), interfaceName, evt.session);
            }
            s_instance = comp;
            comp.init(evt.loginData);
            evt.role.AddComponent(comp);
        });
    }

    protected virtual void init(LoginData loginData)
    {
    }

    public virtual void Release()
    {
    }

    public long GetIdentity()
    {
        return 0;
    }
}
