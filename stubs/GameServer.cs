// Stand-in for the game's servers (login, hall and role objects): keeps accounts, roles and their
// package, avatar, friends, ranks, rooms and mini-game progress in memory, answers every proxy
// call from that state, and pushes changes to the client's role servlet. It reads the same
// PublicTables as the client. Not the real server: no persistence, one process, one zone.
using System;
using System.Collections.Generic;
using System.Linq;
using hcore;

public class GameServer : IServer
{
    class RoleState
    {
        public string openId;
        public RoleData data = new RoleData();
        public CommonData common = new CommonData();
        public ClientRoleGamesData games = new ClientRoleGamesData();
        public List<ItemData> items = new List<ItemData>();
        public Avatar avatar = new Avatar();
        public HashSet<long> friends = new HashSet<long>(), blackList = new HashSet<long>(), requests = new HashSet<long>();
        public Dictionary<string, int> bestScores = new Dictionary<string, int>();
        public RoleOfflineData offline = new RoleOfflineData();
        public List<string> impacts = new List<string>();
        public int curGame = -1, curLevel = -1, curMode = 0;
        public long room, signedDay = -1;
        public Session session;
    }

    readonly Func<string, string, bool> checkOpenKey;
    readonly Dictionary<long, RoleState> roles = new Dictionary<long, RoleState>();
    readonly Dictionary<string, long> tokens = new Dictionary<string, long>();
    readonly Dictionary<Session, RoleState> online = new Dictionary<Session, RoleState>();
    readonly Dictionary<string, int> exchangeCodes = new Dictionary<string, int>();
    long nextUuid = 10001, nextItemUuid = 1, nextRoom = 1;

    /// <param name="checkOpenKey">asks the sign-in service whether an open id and key belong together</param>
    public GameServer(Func<string, string, bool> checkOpenKey) { this.checkOpenKey = checkOpenKey; }

    static runtime_exception Fail(string why) { return new runtime_exception(why); }

    public object[] Handle(Session client, string iface, long objectId, string method, object[] a)
    {
        if (iface == "Login") return HandleLogin(method, a);
        if (iface == "ClientHall") return HallLogin(client, (ClientLoginData)a[0], (int)a[1]);
        RoleState r;
        if (!online.TryGetValue(client, out r)) throw Fail("not logged in");
        switch (iface + "." + method)
        {
            case "Role.Ping": case "Role.reConnect": case "Role.postLogin":
                if (method == "postLogin" && r.offline.chats.Count > 0)
                {
                    Push(r, "syncOfflineData", r.offline);
                    r.offline = new RoleOfflineData();
                }
                return null;
            case "Role.handleCmd": return new object[] { Command(r, (string)a[0]) };
            case "RolePackage.useItem": return new object[] { UseItem(r, (int)a[0], (int)a[1]) };
            case "RoleAvatar.equip": return Equip(r, (List<long>)a[1]);
            case "RoleAvatar.unequip":
                ItemData worn = r.items.Find(i => i.itemUuid == (long)a[1] && i.dressed == 1);
                if (worn == null) throw Fail("item not equipped");
                worn.dressed = 0;
                worn.dresserId = 0;
                return new object[] { worn.itemUuid };
            case "RoleChat.chat": return new object[] { Chat(r, (byte)a[0], (byte)a[1], (string)a[2], (long)a[3]) };
            case "RoleRank.loadRanks": return Ranks(r, (int)a[0], (int)a[1], (int)a[2]);
            case "RoleFriend.requestAddFriend":
                RoleState target = Find((long)a[0]);
                if (target == r || r.friends.Contains(target.data.uuid)) throw Fail("already friends");
                if (target.blackList.Contains(r.data.uuid)) throw Fail("blocked");
                target.requests.Add(r.data.uuid);
                return null;
            case "RoleFriend.responseAddFriend":
                RoleState from = Find((long)a[0]);
                if (!r.requests.Remove(from.data.uuid)) throw Fail("no friend request");
                if ((bool)a[1]) { r.friends.Add(from.data.uuid); from.friends.Add(r.data.uuid); }
                return new object[] { new FriendData { uuid = from.data.uuid, friendData = from.data } };
            case "RoleFriend.delFriend":
                if (!r.friends.Remove((long)a[0])) throw Fail("not a friend");
                Find((long)a[0]).friends.Remove(r.data.uuid);
                return null;
            case "RoleFriend.delBlackList":
                if (!r.blackList.Remove((long)a[0])) throw Fail("not in black list");
                return null;
            case "RoleOtherThing.sign":
                long today = DateTime.Today.Ticks / TimeSpan.TicksPerDay;
                if (r.signedDay == today) throw Fail("already signed today");
                r.signedDay = today;
                Pay(r, -10, 0);
                return null;
            case "RoleRoom.createRoom":
                if (r.room != 0) throw Fail("already in a room");
                if (string.IsNullOrEmpty((string)a[3])) throw Fail("room name empty");
                r.room = nextRoom++;
                return new object[] { r.room };
            case "RoleRoom.leaveRoom":
                if (r.room == 0) throw Fail("not in a room");
                r.room = 0;
                return null;
            case "RoleInfo.changeName":
                CheckName((string)a[0]);
                r.data.name = (string)a[0];
                return null;
            case "RoleInfo.useExchangeCode":
                int itemId;
                if (!exchangeCodes.TryGetValue((string)a[0], out itemId)) throw Fail("invalid exchange code");
                exchangeCodes.Remove((string)a[0]);
                return new object[] { new List<ItemData> { AddItem(r, itemId, 1) } };
        }
        if (iface == "RoleGame") return Game(r, method, a);
        throw Fail("unknown call " + iface + "." + method);
    }

    object[] HandleLogin(string method, object[] a)
    {
        string openId = (string)a[0];
        if (!checkOpenKey(openId, (string)a[1])) throw Fail("invalid open key");
        List<RoleState> mine = roles.Values.Where(x => x.openId == openId).ToList();
        if (method == "loadRoleList") return new object[] { mine.Select(x => x.data).ToList() };
        if (method == "login")
        {
            long uuid = (long)a[5];
            if (!mine.Any(x => x.data.uuid == uuid)) throw Fail("no such role");
            string token = Guid.NewGuid().ToString("N");
            tokens[token] = uuid;
            return new object[] { token, 1 };
        }
        // createRole
        string name = (string)a[5];
        CheckName(name);
        RoleState r = new RoleState { openId = openId };
        r.data = new RoleData { uuid = nextUuid++, zoneId = 1, name = name, gender = (byte)a[6], race = (byte)a[7], iconpath = (string)a[8], level = 1, diamond = 50, ticket = 100 };
        r.avatar.appearenceData = (List<byte>)a[10];
        roles[r.data.uuid] = r;
        // the items chosen at creation are the role's first outfit
        foreach (int itemId in (List<int>)a[9])
        {
            ItemData item = AddItem(r, itemId, 1);
            item.dressed = 1;
            item.dresserId = r.data.uuid;
        }
        return new object[] { r.data.uuid };
    }

    object[] HallLogin(Session client, ClientLoginData data, int lineId)
    {
        long uuid;
        if (!tokens.TryGetValue(data.accessToken ?? "", out uuid) || uuid != data.uuid) throw Fail("invalid access token");
        tokens.Remove(data.accessToken);
        RoleState r = roles[uuid];
        r.session = client;
        online[client] = r;
        LoginData login = new LoginData { roleData = r.data, commonData = r.common, roleGamesData = r.games, items = r.items, avatar = r.avatar };
        login.friends = r.friends.Select(f => new FriendData { uuid = f, friendData = roles[f].data }).ToList();
        login.blackList = r.blackList.Select(f => new FriendData { uuid = f, friendData = roles[f].data }).ToList();
        return new object[] { uuid, login, (int)(uuid - 10000), lineId < 0 ? 1 : lineId };
    }

    void CheckName(string name)
    {
        if (string.IsNullOrEmpty(name)) throw Fail("name empty");
        if (roles.Values.Any(x => x.data.name == name)) throw Fail("name taken");
    }

    RoleState Find(long uuid)
    {
        RoleState r;
        if (!roles.TryGetValue(uuid, out r)) throw Fail("no such role " + uuid);
        return r;
    }

    void Push(RoleState r, string method, params object[] args)
    {
        if (r.session != null) r.session.Push(r.data.uuid, method, args);
    }

    /// <summary>Takes diamonds and tickets (negative amounts give), then tells the client.</summary>
    void Pay(RoleState r, int tickets, int diamonds)
    {
        if (r.data.ticket < tickets) throw Fail("not enough tickets");
        if (r.data.diamond < diamonds) throw Fail("not enough diamonds");
        r.data.ticket -= tickets;
        r.data.diamond -= diamonds;
        Push(r, "onMoneyChanged", r.data.diamond, r.data.ticket);
    }

    ItemData AddItem(RoleState r, int itemId, int count)
    {
        if (Table_Item.getById(itemId) == null) throw Fail("no such item " + itemId);
        ItemData item = new ItemData { itemUuid = nextItemUuid++, itemId = itemId, count = count, ownerUuid = r.data.uuid };
        r.items.Add(item);
        return item;
    }

    List<ItemData> UseItem(RoleState r, int itemId, int count)
    {
        Table_ItemLogic logic = Table_ItemLogic.getByItemId(itemId);
        if (logic == null) throw Fail("item cannot be used");
        ItemData item = r.items.Find(i => i.itemId == itemId && i.count >= count);
        if (count <= 0 || item == null) throw Fail("not enough items");
        item.count -= count;
        if (item.count == 0) r.items.Remove(item);
        if (logic.LogicType == 1) Pay(r, -logic.Param * count, 0);
        else if (logic.LogicType == 2) Pay(r, 0, -logic.Param * count);
        return new List<ItemData> { item };
    }

    object[] Equip(RoleState r, List<long> uuids)
    {
        List<long> equips = new List<long>(), unequips = new List<long>();
        foreach (long uuid in uuids)
        {
            ItemData item = r.items.Find(i => i.itemUuid == uuid);
            if (item == null) throw Fail("no such item " + uuid);
            Table_Item t = Table_Item.getById(item.itemId);
            if (t.Type != (int)ItemType.ITEM_CLOTH) throw Fail("item cannot be equipped");
            List<PlayerPartType> parts = EquipItem.GetPartTypes(t);
            foreach (ItemData other in r.items.Where(i => i.dressed == 1 && i != item).ToList())
                if (EquipItem.GetPartTypes(Table_Item.getById(other.itemId)).Intersect(parts).Any())
                {
                    other.dressed = 0;
                    other.dresserId = 0;
                    unequips.Add(other.itemUuid);
                }
            item.dressed = 1;
            item.dresserId = r.data.uuid;
            equips.Add(uuid);
        }
        return new object[] { equips, unequips };
    }

    ChatData Chat(RoleState r, byte chatType, byte messageType, string message, long receiver)
    {
        if (string.IsNullOrEmpty(message) || message.Length > 100) throw Fail("bad message length");
        ChatData chat = new ChatData { chat_type = chatType, message_type = messageType, message = message, sender_uuid = r.data.uuid, name = r.data.name, gender = r.data.gender, receiver_uuid = receiver };
        if (chatType == 1)
        {
            RoleState to = Find(receiver);
            if (to.blackList.Contains(r.data.uuid)) throw Fail("blocked");
            if (to.session == null || to.session.GetConnection().closed) to.offline.chats.Add(chat);
        }
        return chat;
    }

    object[] Ranks(RoleState r, int type, int start, int count)
    {
        Func<RoleState, int> score = x => type == 1 ? x.data.level : type == 2 ? x.data.vip : x.bestScores.Values.Sum();
        List<RoleState> all = roles.Values.OrderByDescending(score).ThenBy(x => x.data.uuid).ToList();
        List<RankData> page = all.Skip(Math.Max(start, 0)).Take(Math.Max(count, 0))
            .Select(x => new RankData { uuid = x.data.uuid, name = x.data.name, score = score(x) }).ToList();
        return new object[] { page, all.Count, all.IndexOf(r) + 1, score(r) };
    }

    string Command(RoleState r, string cmd)
    {
        string[] p = cmd.Split(' ');
        switch (p[0])
        {
            case "addmoney": Pay(r, -int.Parse(p[2]), -int.Parse(p[1])); return "diamond=" + r.data.diamond + " ticket=" + r.data.ticket;
            case "setvip": r.data.vip = byte.Parse(p[1]); Push(r, "onVipChanged", r.data.vip); return "vip=" + r.data.vip;
            case "setlevel": r.data.level = byte.Parse(p[1]); Push(r, "onLevelChanged", r.data.level); return "level=" + r.data.level;
            case "setflag": r.common.commonFlag[int.Parse(p[1])] = p[2] == "1"; Push(r, "syncCommonFlag", int.Parse(p[1]), p[2] == "1"); return "ok";
            case "setdata": r.common.commonData[int.Parse(p[1])] = int.Parse(p[2]); Push(r, "syncCommonData", int.Parse(p[1]), int.Parse(p[2])); return "ok";
            case "setdata64": r.common.commonData64[int.Parse(p[1])] = long.Parse(p[2]); Push(r, "syncCommonData64", int.Parse(p[1]), long.Parse(p[2])); return "ok";
            case "notice": Push(r, "notice", int.Parse(p[1]), string.Join(" ", p.Skip(2))); return "ok";
            case "shutdown": Push(r, "notifyShutdown", (int)(DateTimeOffset.UtcNow.ToUnixTimeSeconds() + int.Parse(p[1]))); return "ok";
            case "setvar": Push(r, "syncVariableData", new List<VariableData> { new VariableData { key = (VariableKey)int.Parse(p[1]), value = p[2] } }); return "ok";
            case "resver": Push(r, "onResVerChanged"); return "ok";
            case "addimpact": r.impacts.Add(p[1]); return "impacts=" + string.Join(",", r.impacts);
            case "black": r.blackList.Add(Find(long.Parse(p[1])).data.uuid); r.friends.Remove(long.Parse(p[1])); return "ok";
            case "makecode":
                if (Table_Item.getById(int.Parse(p[1])) == null) throw Fail("no such item " + p[1]);
                string code = Guid.NewGuid().ToString("N").Substring(0, 8);
                exchangeCodes[code] = int.Parse(p[1]);
                Console.WriteLine("[game-server] exchange code for item " + p[1] + ": " + code);
                return code;
        }
        throw Fail("unknown command " + p[0]);
    }

    int Limit(RoleState r, Table_Game tg)
    {
        int add = r.data.vip > 0 ? Table_Vip.getById(r.data.vip).DailyChallengeCountAddition : 0;
        return tg.DailyChallengeCount + Math.Max(add, Table_Level.getById(r.data.level).DailyChallengeCountAddition);
    }

    int Get(Dictionary<int, int> d, int key) { int v; d.TryGetValue(key, out v); return v; }

    int Furthest(RoleState r, int game, int mode)
    {
        Dictionary<int, int> levels;
        return r.games.gameLevels.TryGetValue(game, out levels) ? Get(levels, mode) : 0;
    }

    void Unlock(RoleState r)
    {
        if (!r.games.gameLevels.ContainsKey(r.curGame)) r.games.gameLevels[r.curGame] = new Dictionary<int, int>();
        if (r.curLevel == Furthest(r, r.curGame, r.curMode)) r.games.gameLevels[r.curGame][r.curMode] = r.curLevel + 1;
    }

    /// <summary>The rules of a paid attempt: free, tickets past the limit, then diamonds, up to the day's cap.</summary>
    void ChargeAttempt(RoleState r, Table_Game tg, bool challenge)
    {
        int count = Get(r.games.gameChallengeCounts, tg.Id), games = Get(r.games.gameCounts, tg.Id);
        if (challenge && count >= Limit(r, tg))
        {
            if (tg.UseCoinChallengeCount > 0 && tg.ChallengeUseCoin > 0 && count < Limit(r, tg) + tg.UseCoinChallengeCount && r.data.ticket >= tg.ChallengeUseCoin)
                Pay(r, tg.ChallengeUseCoin, 0);
            else
                Pay(r, 0, tg.ChallengeUseDiamond);
        }
        else if (challenge && games >= tg.DailyMaxGameCount) throw Fail("daily game limit reached");
        else if (games >= tg.DailyGameCount) Pay(r, 0, tg.ChallengeUseDiamond);
        if (challenge) r.games.gameChallengeCounts[tg.Id] = count + 1;
        r.games.gameCounts[tg.Id] = games + 1;
    }

    object[] Game(RoleState r, string method, object[] a)
    {
        if (method == "enterGame")
        {
            Table_Game game = Table_Game.getById((int)a[0]);
            if (game == null || !game.IsOpen) throw Fail("no such game");
            ChargeAttempt(r, game, true);
            r.curGame = game.Id;
            r.curLevel = Furthest(r, r.curGame, r.curMode);
            return new object[] { r.curLevel, r.curMode };
        }
        if (r.curGame == -1) throw Fail("not in a game");
        Table_Game tg = Table_Game.getById(r.curGame);
        switch (method)
        {
            case "endGame": r.curGame = -1; r.curLevel = -1; return null;
            case "endLevel":
                int score = (int)a[0], evaluate = Math.Clamp((int)a[1], 0, 3);
                string key = r.curGame + ":" + r.curMode + ":" + r.curLevel;
                int best = Math.Max(score, r.bestScores.ContainsKey(key) ? r.bestScores[key] : 0);
                r.bestScores[key] = best;
                int rank = 1 + roles.Values.Count(x => x != r && x.bestScores.ContainsKey(key) && x.bestScores[key] > best);
                Unlock(r);
                if (evaluate > 0) Pay(r, -evaluate, 0);
                return new object[] { evaluate, score, best, rank, evaluate };
            case "nextLevel": ChargeAttempt(r, tg, false); Unlock(r); r.curLevel++; return null;
            case "setCurLevel":
                if ((int)a[0] < 0 || (int)a[0] > Furthest(r, r.curGame, r.curMode)) throw Fail("level locked");
                ChargeAttempt(r, tg, true);
                r.curLevel = (int)a[0];
                return null;
            case "restartLevel": ChargeAttempt(r, tg, true); return null;
            case "rechallengeLevel": ChargeAttempt(r, tg, false); return null;
            case "setMode":
                if ((int)a[0] < 0 || (int)a[0] >= Math.Max(tg.ModeCount, 1)) throw Fail("no such mode");
                r.curMode = (int)a[0];
                r.curLevel = Furthest(r, r.curGame, r.curMode);
                return new object[] { r.curLevel };
            case "assist":
                int index = (int)a[0];
                if (index < 0 || index >= tg.AssistUseItemId_.Length || tg.AssistUseItemId_[index] <= 0) throw Fail("no such assist");
                ItemData item = r.items.Find(i => i.itemId == tg.AssistUseItemId_[index] && i.count >= tg.AssistUseItemCount_[index]);
                if (item == null) throw Fail("not enough assist items");
                item.count -= tg.AssistUseItemCount_[index];
                if (item.count == 0) r.items.Remove(item);
                return null;
        }
        throw Fail("unknown call RoleGame." + method);
    }
}
