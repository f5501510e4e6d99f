/*
 * Logs an account's role in: the role list and role creation go to the login server with the
 * account's openId and openKey, Login gets an access token there and then logs in at the hall
 * server, and InitRole builds the Role from the hall's answer and raises E_PostLogin.
 */
using System.Collections.Generic;
using hcore;

public class LoginLogic
{
    public string openId;
    public string openKey;

    [InitOnLoad]
    private static void init()
    {
        // Proxies made without an address go to the front end named by LogicConst.
        NetworkSystem.FrontEnd = () => LogicConst.front_end_addr;
    }

    public void LoadRoleList(Callback<List<RoleData>> callback, Callback<runtime_exception> exception_callback = null)
    {
        ClientLogic.LoginProxy.loadRoleList(openId, openKey, BasePlatform.instance.platform, BasePlatform.instance.osType, BasePlatform.instance.subPlatform,
            callback, exception_callback);
    }

    public void Login(long uuid, int zoneId, Callback<LoginData> callback, Callback<runtime_exception> exception_callback = null)
    {
        IdentityGenerator.ZoneId = zoneId;
        ClientLogic.LoginProxy.login(openId, openKey, BasePlatform.instance.platform, BasePlatform.instance.osType, BasePlatform.instance.subPlatform,
            uuid, LogicConst.ApkVersion, -1, (accesstoken, hallId) =>
            {
                IdentityGenerator.ServerId = hallId;
                ClientHallProxy hall = (ClientHallProxy)hcore.System.Instance.CreateProxy("ClientHall", IdentityGenerator.generateIdInServer<ClientHallInterface>(0));
                hall.SetSession(new SessionImp(SessionEndpointType.SET_CLIENT, new Addr()));
                hall.login(new ClientLoginData(uuid, accesstoken, PlayerData.ClientId), -1, (roleProxy, loginData, roleId, lineId) =>
                {
                    roleProxy.SetSession(hall.GetSession());
                    InitRole(roleProxy, loginData, roleId, lineId);
                    roleProxy.postLogin();
                    if (callback != null)
                    {
                        callback(loginData);
                    }
                }, exception_callback);
            }, exception_callback);
    }

    /// <summary>Makes the logged-in Role, bound to the role proxy's session for the server's pushes.</summary>
    public void InitRole(RoleProxy roleProxy, LoginData loginData, int roleId, int lineId)
    {
        Role role = new Role(true, loginData.roleData.uuid);
        role.SetSession(roleProxy.GetSession());
        role.init(roleProxy, loginData, new Dictionary<int, Packet>(), roleId, lineId);
        EventManager.DispatchEvent(new E_PostLogin());
    }

    /// <summary>Creates a role for the account and logs it in.</summary>
    public void createRole(string name, byte gender, byte race, string iconPath, List<int> items, List<byte> appearence, Callback<runtime_exception> exception_callback = null)
    {
        ClientLogic.LoginProxy.createRole(openId, openKey, BasePlatform.instance.platform, BasePlatform.instance.osType, BasePlatform.instance.subPlatform,
            name, gender, race, iconPath, items, appearence, uuid => Login(uuid, IdentityGenerator.ZoneId, null, exception_callback), exception_callback);
    }
}
