// Replacement for the framework's generated proxies and interface ids (hcore): each method is a
// request to the game server (see ObjectProxy.Call); the answer's values go to the callback.
using System.Collections.Generic;

namespace hcore
{
    public class RoleInterface { }

    public class RoleProxy : ObjectProxy
    {
        public static string interface_name() { return "Role"; }
        public void Ping(Callback callback = null, Callback<runtime_exception> exception_callback = null)
        {
            Call("Ping", new object[0], a => { if (callback != null) callback(); }, exception_callback, true);
        }
        public void reConnect() { Call("reConnect", new object[0], null, null); }
        public void handleCmd(string cmd, Callback<string> callback = null, Callback<runtime_exception> exception_callback = null)
        {
            Call("handleCmd", new object[] { cmd }, a => { if (callback != null) callback((string)a[0]); }, exception_callback);
        }
        public void postLogin() { Call("postLogin", new object[0], null, null); }
    }

    public class RoleGameInterface { }

    public class RoleGameProxy : ObjectProxy
    {
        public static string interface_name() { return "RoleGame"; }
        public void enterGame(int gameType, Callback<int, int> callback = null, Callback<runtime_exception> exception_callback = null)
        {
            Call("enterGame", new object[] { gameType }, a => { if (callback != null) callback((int)a[0], (int)a[1]); }, exception_callback);
        }
        public void endGame(Callback callback = null, Callback<runtime_exception> exception_callback = null)
        {
            Call("endGame", new object[0], a => { if (callback != null) callback(); }, exception_callback);
        }
        public void endLevel(int data1, int data2, int data3, Callback<int, int, int, int, int> callback = null, Callback<runtime_exception> exception_callback = null)
        {
            Call("endLevel", new object[] { data1, data2, data3 }, a => { if (callback != null) callback((int)a[0], (int)a[1], (int)a[2], (int)a[3], (int)a[4]); }, exception_callback);
        }
        public void nextLevel(Callback callback = null, Callback<runtime_exception> exception_callback = null)
        {
            Call("nextLevel", new object[0], a => { if (callback != null) callback(); }, exception_callback);
        }
        public void setCurLevel(int level, Callback callback = null, Callback<runtime_exception> exception_callback = null)
        {
            Call("setCurLevel", new object[] { level }, a => { if (callback != null) callback(); }, exception_callback);
        }
        public void restartLevel(Callback callback = null, Callback<runtime_exception> exception_callback = null)
        {
            Call("restartLevel", new object[0], a => { if (callback != null) callback(); }, exception_callback);
        }
        public void rechallengeLevel(Callback callback = null, Callback<runtime_exception> exception_callback = null)
        {
            Call("rechallengeLevel", new object[0], a => { if (callback != null) callback(); }, exception_callback);
        }
        public void setMode(int mode, Callback<int> callback = null, Callback<runtime_exception> exception_callback = null)
        {
            Call("setMode", new object[] { mode }, a => { if (callback != null) callback((int)a[0]); }, exception_callback);
        }
        public void assist(int index, Callback callback = null, Callback<runtime_exception> exception_callback = null)
        {
            Call("assist", new object[] { index }, a => { if (callback != null) callback(); }, exception_callback);
        }
    }

    public class LoginInterface { }

    public class LoginProxy : ObjectProxy
    {
        public static string interface_name() { return "Login"; }
        public void loadRoleList(string openId, string openKey, int platform, int osType, int subPlatform, Callback<List<RoleData>> callback = null, Callback<runtime_exception> exception_callback = null)
        {
            Call("loadRoleList", new object[] { openId, openKey, platform, osType, subPlatform }, a => { if (callback != null) callback((List<RoleData>)a[0]); }, exception_callback);
        }
        public void login(string openId, string openKey, int platform, int osType, int subPlatform, long uuid, int apkVersion, int lineId, Callback<string, int> callback = null, Callback<runtime_exception> exception_callback = null)
        {
            Call("login", new object[] { openId, openKey, platform, osType, subPlatform, uuid, apkVersion, lineId }, a => { if (callback != null) callback((string)a[0], (int)a[1]); }, exception_callback);
        }
        public void createRole(string openId, string openKey, int platform, int osType, int subPlatform, string name, byte gender, byte race, string iconPath, List<int> items, List<byte> appearence, Callback<long> callback = null, Callback<runtime_exception> exception_callback = null)
        {
            Call("createRole", new object[] { openId, openKey, platform, osType, subPlatform, name, gender, race, iconPath, items, appearence }, a => { if (callback != null) callback((long)a[0]); }, exception_callback);
        }
    }

    public class RolePackageInterface { }

    public class RolePackageProxy : ObjectProxy
    {
        public static string interface_name() { return "RolePackage"; }
        public void useItem(int itemId, int count, long targetUuid, int param1, int param2, Callback<List<ItemData>> callback = null, Callback<runtime_exception> exception_callback = null)
        {
            Call("useItem", new object[] { itemId, count, targetUuid, param1, param2 }, a => { if (callback != null) callback((List<ItemData>)a[0]); }, exception_callback);
        }
    }

    public class RoleAvatarInterface { }

    public class RoleAvatarProxy : ObjectProxy
    {
        public static string interface_name() { return "RoleAvatar"; }
        public void equip(long ownerUuid, List<long> itemUuids, Callback<List<long>, List<long>> callback = null, Callback<runtime_exception> exception_callback = null)
        {
            Call("equip", new object[] { ownerUuid, itemUuids }, a => { if (callback != null) callback((List<long>)a[0], (List<long>)a[1]); }, exception_callback);
        }
        public void unequip(long ownerUuid, long itemUuid, Callback<long> callback = null, Callback<runtime_exception> exception_callback = null)
        {
            Call("unequip", new object[] { ownerUuid, itemUuid }, a => { if (callback != null) callback((long)a[0]); }, exception_callback);
        }
    }

    public class RoleChatInterface { }

    public class RoleChatProxy : ObjectProxy
    {
        public static string interface_name() { return "RoleChat"; }
        public void chat(byte chatType, byte messageType, string message, long receiverUuid, byte receiverGender, string receiverName, int param, Callback<ChatData> callback = null, Callback<runtime_exception> exception_callback = null)
        {
            Call("chat", new object[] { chatType, messageType, message, receiverUuid, receiverGender, receiverName, param }, a => { if (callback != null) callback((ChatData)a[0]); }, exception_callback);
        }
    }

    public class RoleRankInterface { }

    public class RoleRankProxy : ObjectProxy
    {
        public static string interface_name() { return "RoleRank"; }
        public void loadRanks(int rankType, int start, int count, Callback<List<RankData>, int, int, int> callback = null, Callback<runtime_exception> exception_callback = null)
        {
            Call("loadRanks", new object[] { rankType, start, count }, a => { if (callback != null) callback((List<RankData>)a[0], (int)a[1], (int)a[2], (int)a[3]); }, exception_callback);
        }
    }

    public class RoleFriendInterface { }

    public class RoleFriendProxy : ObjectProxy
    {
        public static string interface_name() { return "RoleFriend"; }
        public void requestAddFriend(long uuid, Callback callback = null, Callback<runtime_exception> exception_callback = null)
        {
            Call("requestAddFriend", new object[] { uuid }, a => { if (callback != null) callback(); }, exception_callback);
        }
        public void responseAddFriend(long uuid, bool accept, Callback<FriendData> callback = null, Callback<runtime_exception> exception_callback = null)
        {
            Call("responseAddFriend", new object[] { uuid, accept }, a => { if (callback != null) callback((FriendData)a[0]); }, exception_callback);
        }
        public void delFriend(long uuid, Callback callback = null, Callback<runtime_exception> exception_callback = null)
        {
            Call("delFriend", new object[] { uuid }, a => { if (callback != null) callback(); }, exception_callback);
        }
        public void delBlackList(long uuid, Callback callback = null, Callback<runtime_exception> exception_callback = null)
        {
            Call("delBlackList", new object[] { uuid }, a => { if (callback != null) callback(); }, exception_callback);
        }
    }

    public class RoleOtherThingInterface { }

    public class RoleOtherThingProxy : ObjectProxy
    {
        public static string interface_name() { return "RoleOtherThing"; }
        public void sign(Callback callback = null, Callback<runtime_exception> exception_callback = null)
        {
            Call("sign", new object[0], a => { if (callback != null) callback(); }, exception_callback);
        }
    }

    public class RoleRoomInterface { }

    public class RoleRoomProxy : ObjectProxy
    {
        public static string interface_name() { return "RoleRoom"; }
        public void createRoom(int gameType, int mode, int maxCount, string name, string password, bool open, NetBuffer setting, Callback<long> callback = null, Callback<runtime_exception> exception_callback = null)
        {
            Call("createRoom", new object[] { gameType, mode, maxCount, name, password, open, setting }, a => { if (callback != null) callback((long)a[0]); }, exception_callback);
        }
        public void leaveRoom(Callback callback = null, Callback<runtime_exception> exception_callback = null)
        {
            Call("leaveRoom", new object[0], a => { if (callback != null) callback(); }, exception_callback);
        }
    }

    public class RoleInfoInterface { }

    public class RoleInfoProxy : ObjectProxy
    {
        public static string interface_name() { return "RoleInfo"; }
        public void changeName(string name, Callback callback = null, Callback<runtime_exception> exception_callback = null)
        {
            Call("changeName", new object[] { name }, a => { if (callback != null) callback(); }, exception_callback);
        }
        public void useExchangeCode(string code, Callback<List<ItemData>> callback = null, Callback<runtime_exception> exception_callback = null)
        {
            Call("useExchangeCode", new object[] { code }, a => { if (callback != null) callback((List<ItemData>)a[0]); }, exception_callback);
        }
    }

    public class ClientHallInterface { }

    public class ClientHallProxy : ObjectProxy
    {
        public static string interface_name() { return "ClientHall"; }

        /// <summary>The answer names the role object; the role proxy shares this proxy's session.</summary>
        public void login(ClientLoginData data, int lineId, Callback<RoleProxy, LoginData, int, int> callback = null, Callback<runtime_exception> exception_callback = null)
        {
            Call("login", new object[] { data, lineId }, a =>
            {
                RoleProxy role = (RoleProxy)System.Instance.CreateFixedProxy((long)a[0], RoleProxy.interface_name(), GetSession());
                if (callback != null) callback(role, (LoginData)a[1], (int)a[2], (int)a[3]);
            }, exception_callback);
        }
    }
}
