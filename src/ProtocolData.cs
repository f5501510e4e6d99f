/*
 * Data classes exchanged with the game server. The Serializer writes and reads them by their
 * public fields, so every field here is part of the wire format.
 */
using System.Collections.Generic;

namespace hcore
{
    /// <summary>
    /// itemId is the Table_Item row id that ItemManagerRegistry.CreateItem looks up. customDatas is
    /// keyed by ItemCustomType values and by the other numbers listed with that enum.
    /// </summary>
    public class ItemData
    {
        public long itemUuid;
        public int itemId;
        public int count;
        public int dressed;
        public long dresserId;
        public long ownerUuid;
        public int flags;
        /// <summary>
        /// Starts empty, not null, on a new instance.
        /// </summary>
        public Dictionary<int, NetBuffer> customDatas = new Dictionary<int, NetBuffer>();
    }

    /// <summary>
    /// Carries only the id and count, without the uuid, owner, flags or custom data of ItemData.
    /// </summary>
    public class SnapshotItemData
    {
        public int itemId;
        public int count;
    }

    /// <summary>
    /// Unlike the other classes here, customDatas is not created by default; it holds whatever the
    /// constructor was given, null included. Its keys are DataResID values.
    /// </summary>
    public class AvatarItem
    {
        public int itemId;
        public int flag;
        public Dictionary<int, NetBuffer> customDatas;

        public AvatarItem(int itemId, int flag, Dictionary<int, NetBuffer> customDatas)
        {
            this.itemId = itemId;
            this.flag = flag;
            this.customDatas = customDatas;
        }
    }

    public class Avatar
    {
        public int modelId;
        /// <summary>
        /// Both lists start empty, so a fresh Avatar has no null lists.
        /// </summary>
        public List<byte> appearenceData = new List<byte>();
        public List<AvatarItem> items = new List<AvatarItem>();
        public int dressingFlags;
    }

    public enum GMType
    {
        ORDINARY_PLAYER = 0,
        GM = 1,
    }

    public class RoleData
    {
        public long uuid;
        public int zoneId;
        /// <summary>
        /// Strings start as "", so a fresh RoleData has no null name or icon path.
        /// </summary>
        public string name = "";
        public string iconpath = "";
        public byte gender;
        /// <summary>
        /// Byte fields such as level and vip hold 0 to 255.
        /// </summary>
        public byte level;
        public byte vip;
        public byte race;
        public int roleType;
        public int diamond;
        public int ticket;
    }

    public class CommonData
    {
        /// <summary>
        /// The four dictionaries match, by value type, the four E_Common*Changed events that carry
        /// old and new values.
        /// </summary>
        public Dictionary<int, bool> commonFlag = new Dictionary<int, bool>();
        public Dictionary<int, int> commonData = new Dictionary<int, int>();
        public Dictionary<int, long> commonData64 = new Dictionary<int, long>();
        public Dictionary<int, NetBuffer> commonDataBlob = new Dictionary<int, NetBuffer>();
    }

    public class ClientRoleGamesData
    {
        // game type -> mode -> furthest unlocked level
        public Dictionary<int, Dictionary<int, int>> gameLevels = new Dictionary<int, Dictionary<int, int>>();
        public Dictionary<int, int> gameChallengeCounts = new Dictionary<int, int>();
        public Dictionary<int, int> gameCounts = new Dictionary<int, int>();
    }

    public class FriendData
    {
        public long uuid;
        /// <summary>
        /// Starts as an empty RoleData, so friendData is not null on a new FriendData.
        /// </summary>
        public RoleData friendData = new RoleData();
    }

    /// <summary>
    /// LoginLogic.InitRole reads roleData.uuid to make the Role and passes the whole object to
    /// Role.init. Every member starts non-null, so a fresh instance has empty lists and
    /// dictionaries.
    /// </summary>
    public class LoginData
    {
        public RoleData roleData = new RoleData();
        public CommonData commonData = new CommonData();
        public CommonData sceneCommonData = new CommonData();
        public ClientRoleGamesData roleGamesData = new ClientRoleGamesData();
        public List<ItemData> items = new List<ItemData>();
        public Avatar avatar = new Avatar();
        public List<FriendData> friends = new List<FriendData>();
        public List<FriendData> blackList = new List<FriendData>();
    }

    public class ClientLoginData
    {
        /// <summary>
        /// Built in LoginLogic.Login from the role uuid, the access token the login server returned
        /// and PlayerData.ClientId.
        /// </summary>
        public long uuid;
        public string accessToken;
        public string clientId;

        public ClientLoginData(long uuid, string accessToken, string clientId)
        {
            this.uuid = uuid;
            this.accessToken = accessToken;
            this.clientId = clientId;
        }
    }

    public class VariableData
    {
        public VariableKey key;
        public string value = "";
        public string param = "";
    }

    /// <summary>
    /// For each E_Chat, NoticeHandlers logs chat_type, name and message; message and name start as
    /// "".
    /// </summary>
    public class ChatData
    {
        public byte chat_type;
        public byte message_type;
        public string message = "";
        public long sender_uuid;
        public string name = "";
        public byte gender;
        public long receiver_uuid;
    }

    public class RoleOfflineData
    {
        public List<ChatData> chats = new List<ChatData>();
    }

    public class RankData
    {
        public long uuid;
        public string name = "";
        public int score;
    }

    public class PetData
    {
        public string name = "";
        // a Packet of AttributeType values
        public NetBuffer attrData = new NetBuffer(8);
    }

    public class SkillData
    {
        public int level;
    }

    public class WeaponData
    {
        public int level;
    }

    public class CarItemData
    {
        public int color;
        public int speedLevel;
    }

    public class FitmentItemData
    {
        public int rotation;
    }

    /// <summary>
    /// The picture and color lists of the fitment and cloth data start empty rather than null.
    /// </summary>
    public class PictureFitmentItemData
    {
        public List<string> pictures = new List<string>();
    }

    public class ColorFitmentItemData
    {
        public List<int> colors = new List<int>();
    }

    public class PictureClothItemData
    {
        public List<string> pictures = new List<string>();
    }

    public class ColorClothItemData
    {
        public List<int> colors = new List<int>();
    }

    public class CustomTitleItemData
    {
        public string title = "";
    }

    public class ClothPaintItemData
    {
        public NetBuffer paint = new NetBuffer(8);
    }
}
