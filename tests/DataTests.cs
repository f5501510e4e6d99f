/*
 * Tests that data tables, the Serializer, items, avatars and a few utilities behave as the client
 * expects. Most tests first call World.Start or World.Login, which load the tables and set up the
 * static registries the checks read. The lookups after that read shared static state: table maps,
 * RolePackage.Instance and Console.Error. Tests that change that state either put it back in a
 * finally block or use item uuids that no other test uses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using hcore;
using Xunit;

public class DataTests
{
    [Fact]
    public void TablesLoadFromTheirFilesThroughTheLoader()
    {
        World.Start();
        // Single rows come back by id, whole lists by item type, and per-type subtables
        // (tableCloth, tableVehicle) hang off the matching Item row.
        Assert.Equal("白衬衫", Table_Item.getById(201100001).Name);
        Assert.Equal(3, Table_Item.getListByType((int)ItemType.ITEM_USEABLE).Count);
        Assert.Contains((int)ItemType.ITEM_PET, Table_Item.TypeMap.Keys);
        Assert.Equal(new[] { "张", "王", "李" }, Table_RandomName.getListByType(1).Select(r => r.Name));
        Assert.Equal("1;2", Table_Item.getById(205100001).tableCloth.PartTypes);
        Assert.Equal(8.5f, Table_Item.getById(207100001).tableVehicle.Speed);
        Assert.Equal(10, Table_ItemLogic.getByItemId(100000002).Param);
        // An item with no ItemLogic row gives null here, not an empty row.
        Assert.Null(Table_ItemLogic.getByItemId(101000001));
        Assert.Equal(2, Table_Vip.getById(2).DailyChallengeCountAddition);
    }

    [Fact]
    public void MissingFilesAndBadRowsTakeTheErrorLog()
    {
        World.Start();
        TextWriter old = Console.Error;
        var err = new StringWriter();
        // Errors are written to Console.Error, so it is captured here and restored in finally;
        // without the restore, later tests would keep writing into this StringWriter.
        Console.SetError(err);
        try
        {
            Assert.Empty(TableManager.ReadRows("NoSuchTable"));
            new Table_Vehicle().Load(new List<string> { "x", "", "", "" });
            Assert.Empty(Table_AnimationCurve.AnimCurveIdMap);
            // The map is read twice, but the assertion further down expects a single
            // AnimationCurve failure line, so a failed load is reported only once and not retried
            // on every read.
            Assert.Empty(Table_AnimationCurve.AnimCurveIdMap);
        }
        finally
        {
            Console.SetError(old);
        }
        Assert.Contains("load ./PublicTables/NoSuchTable.txt failed!", err.ToString());
        Assert.Contains("load ./PublicTables/Vehicle.txt :0failed!", err.ToString());
        Assert.Single(err.ToString().Split('\n'), l => l.Contains("AnimationCurve.txt failed!"));
        var reward = new Table_MagicTowerRankReward();
        reward.Load(new List<string> { "r1", "", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10" });
        // Clear empties the static lookup, so the getByRankRewardId call below can only succeed
        // through the row that Save gave back, which proves Save writes out everything Load needs.
        Table_MagicTowerRankReward.Clear();
        new Table_MagicTowerRankReward().Load(reward.Save());
        Assert.Equal("10", Table_MagicTowerRankReward.getByRankRewardId("r1").getRewardItemCount_ByIndex(4));
        Assert.Equal("item/Item.txt", TableManager.PathOf("Item").Substring("PublicTables/".Length));
        // Item lives in a subfolder under PublicTables, while Guide comes from ClientTables, so
        // PathOf picks the folder per table name.
        Assert.StartsWith("ClientTables/", TableManager.PathOf("Guide"));
    }

    [Fact]
    public void SerializerGivesBackTheSameObject()
    {
        var data = new LoginData();
        data.roleData.name = "名字";
        data.roleData.diamond = 7;
        data.roleGamesData.gameLevels[1] = new Dictionary<int, int> { { 0, 3 } };
        data.items.Add(new ItemData { itemUuid = 5, itemId = 9, customDatas = { { 1, new NetBuffer(new byte[] { 1, 2 }) } } });
        data.commonData.commonFlag[4] = true;
        NetBuffer buf = new NetBuffer(8);
        Serializer.Save(new NetOutStream(buf), 0, data);
        object back = null;
        Serializer.Load(new NetInStream(buf), Serializer.DataType.DT_OBJECT, typeof(LoginData), ref back);
        // The two objects are compared through their JSON forms rather than by reference, so
        // nested dictionaries, lists and NetBuffer custom data must all survive the round trip.
        Assert.Equal(Serializer.ToJson(typeof(LoginData), data), Serializer.ToJson(typeof(LoginData), back));
        Assert.Contains("\"name\":\"名字\"", Serializer.ToJson(typeof(LoginData), back));
        // A null object is saved and loaded back as null, not as an empty ItemData.
        Assert.Null(Serializer.Load<ItemData>(new NetInStream(Save<ItemData>(null))));
    }

    static NetBuffer Save<T>(T v)
    {
        NetBuffer buf = new NetBuffer(4);
        Serializer.Save(new NetOutStream(buf), 0, v);
        return buf;
    }

    [Fact]
    public void ItemsOfEachKindComeFromTheRegistriesWithTheirCustomData()
    {
        World.Login("test31");
        var pet = new PetData { name = "旺财" };
        var attrs = new Packet();
        attrs.Set((int)AttributeType.Level, 3);
        attrs.Set((int)AttributeType.Die, (byte)1);
        pet.attrData = attrs.ToBuffer();
        // Builds an item the way the server sends one: the custom object is serialized into its
        // own buffer under the given key, then RolePackage picks the Item subclass from the item
        // id.
        Item Make(long uuid, int itemId, int key, object custom)
        {
            var data = new ItemData { itemUuid = uuid, itemId = itemId, count = 1 };
            if (custom != null)
            {
                var buf = new NetBuffer(8);
                Serializer.Save(new NetOutStream(buf), custom.GetType(), custom);
                data.customDatas[key] = buf;
            }
            RolePackage.Instance.updateItem(data);
            return RolePackage.Instance.getItem(uuid);
        }
        var itemPet = Assert.IsType<ItemPet>(Make(9001, 401000001, 11, pet));
        // The pet's level and die flag come from the attribute Packet stored in attrData, where a
        // byte 1 for Die reads back as true.
        Assert.Equal(("旺财", 3, true), (itemPet.Name, itemPet.level, itemPet.die));
        Assert.Equal(2, Assert.IsType<ItemSkill>(Make(9002, 501000001, 2, new SkillData { level = 2 })).level);
        // With no custom data the skill still gets its id, so the id does not depend on the
        // SkillData.
        Assert.Equal(1, Assert.IsType<ItemSkill>(Make(9003, 501000001, 2, null)).skillId);
        var weapon = Assert.IsType<ItemWeapon>(Make(9004, 206100001, 3, new WeaponData { level = 4 }));
        Assert.Equal((4, (PlayerPartType)5), (weapon.level, weapon.PartType));
        Assert.Equal(9, Assert.IsType<ItemVehicle>(Make(9005, 207100001, (int)ItemCustomType.COMM_VEHICLE, new CarItemData { color = 9 })).carData.color);
        // Same uuid as the line above: a second updateItem replaces the stored custom data, so the
        // color goes from 9 to 3.
        Assert.Equal(3, ((ItemVehicle)Make(9005, 207100001, (int)ItemCustomType.COMM_VEHICLE, new CarItemData { color = 3 })).carData.color);
        Assert.Equal(90, Assert.IsType<ItemFitment>(Make(9006, 301000001, 1, new FitmentItemData { rotation = 90 })).fitmentData.rotation);
        Assert.Null(((ItemFitment)Make(9007, 301000001, 0, null)).pictureFitmentData);
        Assert.True(Assert.IsType<ItemCloth>(Make(9008, 205100001, 0, null)).IsSuit);
        Assert.Equal("ItemUnknown", Make(9009, 100000002, 0, null).GetType().Name);
        // An item id with no table row gives no item at all.
        Assert.Null(Make(9010, 555, 0, null));
        Assert.Contains("\"itemId\":401000001", itemPet.toString());
        // A count of 0 takes the item out of the package.
        RolePackage.Instance.updateItem(new ItemData { itemUuid = 9001, itemId = 401000001, count = 0 });
        Assert.Null(RolePackage.Instance.getItem(9001));
    }

    [Fact]
    public void EquipItemsAndAvatarsDecodeTheirData()
    {
        World.Start();
        var buf = new NetBuffer(8);
        Serializer.Save(new NetOutStream(buf), 0, new CustomTitleItemData { title = "勇者" });
        var custom = new Dictionary<int, NetBuffer> { { (int)DataResID.ENUM_CUSTOM_TITLE_DATA, buf } };
        var equip = new EquipItem(new AvatarItem(205100001, 0, custom), Table_Item.getById(205100001));
        Assert.Equal("勇者", equip.customTitleData.title);
        Assert.Null(equip.colorClothData);
        // The table row's PartTypes text "1;2" is split into the two part types 1 and 2.
        Assert.Equal(new[] { (PlayerPartType)1, (PlayerPartType)2 }, equip.PartTypes);
        Assert.Equal(equip, new EquipItem(new AvatarItem(205100001, 0, custom), Table_Item.getById(205100001)));
        // Equality looks at the custom data too: the same item id with an empty custom dictionary
        // is a different EquipItem.
        Assert.NotEqual(equip, new EquipItem(new AvatarItem(205100001, 0, new Dictionary<int, NetBuffer>()), Table_Item.getById(205100001)));

        var avatar = new Avatar();
        AvatarUtils.AddAvatarItems(avatar, new List<int> { 1, 2 });
        var info = new AvatarInfo(avatar) { DressingFlag = AvatarInfo.AvatarFlag.ADF_BearKid };
        Assert.Equal(2, info.items.Count);
        info.DressingFlag = AvatarInfo.AvatarFlag.ADF_SpringMonster;
        Assert.Equal(AvatarInfo.AvatarFlag.ADF_SpringMonster, info.DressingFlag);
        // getAvatarFlagFromItemFlags maps item flag 2 to BearKid and item flag 1 to SpringMonster.
        Assert.Equal((int)AvatarInfo.AvatarFlag.ADF_BearKid, AvatarUtils.getAvatarFlagFromItemFlags(2));
        Assert.Equal((int)AvatarInfo.AvatarFlag.ADF_SpringMonster, AvatarUtils.getAvatarFlagFromItemFlags(1));
    }

    [Fact]
    public void TipsMenusDependOnTheItem()
    {
        World.Login("test32");
        List<string> Menus(Item item)
        {
            var menus = new List<KeyValuePair<string, Action<Item>>>();
            // The menu entries are collected by dispatching an event that handlers add to, so the
            // result depends on which handlers respond to the item.
            EventManager.DispatchEvent(new E_CollectItemTipsMenu(item, menus));
            return menus.Select(m => m.Key).ToList();
        }
        RolePackage.Instance.updateItem(new ItemData { itemUuid = 9101, itemId = 100000002, count = 1 });
        RolePackage.Instance.updateItem(new ItemData { itemUuid = 9102, itemId = 101000001, count = 1 });
        RolePackage.Instance.updateItem(new ItemData { itemUuid = 9103, itemId = 207100001, count = 1, dressed = 1 });
        Assert.Equal(new[] { "使用", "丢弃" }, Menus(RolePackage.Instance.getItem(9101)));
        Assert.Equal(new[] { "丢弃" }, Menus(RolePackage.Instance.getItem(9102)));
        // Item 9103 is dressed, so its menu holds a single entry and neither of the entries that
        // undressed items show.
        Assert.Equal(new[] { "卸下" }, Menus(RolePackage.Instance.getItem(9103)));
    }

    [Fact]
    public void InitRunsEveryInitOnLoadMethodOnce()
    {
        World.Start();
        Assert.True(InitLogicOnLoad.loaded);
        Assert.True(AssetLoader.loadFromAssetBundle);
        Assert.NotNull(UILabel.ParseForceColorMethod);
        // After start, the hcore front-end address follows LogicConst.front_end_addr.
        Assert.Equal(LogicConst.front_end_addr, NetworkSystem.FrontEnd());
    }

    [Fact]
    public void AWrongAddressFailsWithTheErrorPath()
    {
        World.Start();
        string addr = LogicConst.front_end_addr;
        // No server listens at this address, so the request cannot be delivered; the address is
        // restored in finally because it is shared static state that later tests rely on.
        LogicConst.front_end_addr = "127.0.0.1:1";
        runtime_exception error = null;
        try
        {
            var proxy = (LoginProxy)hcore.System.Instance.CreateProxy("Login", 0);
            // The assertions below read error right after this call, so the call runs its
            // callbacks before it returns; the success callback must never run.
            proxy.loadRoleList("a", "b", 0, 0, 0, roles => Assert.Fail("answered"), e => error = e);
        }
        finally
        {
            LogicConst.front_end_addr = addr;
        }
        Assert.IsType<InternerErrorException>(error);
        Assert.Contains("127.0.0.1:1", error.what_);
    }

    [Fact]
    public void DesTurnsTextBackAndKeysArePaddedOrCut()
    {
        string key = DranetixLoginUtils.ToDES("Ab");
        // The key is lowercased and padded with 'a' up to eight characters; longer text is cut to
        // its first eight.
        Assert.Equal("abaaaaaa", key);
        Assert.Equal("12345678", DranetixLoginUtils.ToDES("123456789"));
        string secret = DranetixLoginUtils.EncryptDES("密码123", key);
        Assert.NotEqual("密码123", secret);
        Assert.Equal("密码123", DranetixLoginUtils.DecryptDES(secret, key));
        // Text that is not valid base64 is handed back unchanged instead of raising an error.
        Assert.Equal("not base64!", DranetixLoginUtils.DecryptDES("not base64!", key));
    }
}
