/*
 * Pairs an avatar item entry, which carries per-item custom data, with its Table_Item row to
 * describe one worn piece. The slot list and the four kinds of custom data are decoded on first
 * use and cached. Replacing avatarItem drops the data caches, so they are decoded again from the
 * new entry. Equals and GetHashCode compare instances by item id and custom data.
 */
using System.Collections.Generic;
using UnityEngine;
using hcore;

public class EquipItem {
    public EquipItem(AvatarItem avatarItem, Table_Item itemTable) {
        this._avatarItem = avatarItem;
        this.item = itemTable;
    }

    public int ItemId {
        get {
            return this.item.Id;
        }
    }

    /// <summary>
    /// 装饰品的二级类型
    /// <summary>
    public int SubType {
        get {
            return item.SubType;
        }
    }

    /// <summary>
    /// 装备位置
    /// </summary>
    /// <returns></returns>
    public List<PlayerPartType> PartTypes {
        get {
            // Computed once; item is a public field, so assigning a new row later keeps the slots
            // cached from the old one.
            if (_equipPartType == null) {
                _equipPartType = GetPartTypes(item);
            }
            return _equipPartType;
        }
    }

    public static List<PlayerPartType> GetPartTypes(Table_Item itemTable) {
        // Vehicle clothing always maps to VehiclePart alone and never reads the cloth table.
        if (itemTable.SubType == (int)TableItem_ItemType.CarCloth) {
            List<PlayerPartType> partlist = new List<PlayerPartType>();
            partlist.Add(PlayerPartType.VehiclePart);
            return partlist;
        }

        List<PlayerPartType> list = new List<PlayerPartType>();
        // PartTypes is a ';'-separated list of byte values: "1;4" gives parts 1 and 4. An empty
        // string or a trailing ';' yields an empty token, and byte.Parse throws on it.
        foreach (string strPartType in itemTable.tableCloth.PartTypes.Split(';')) {
            list.Add((PlayerPartType)byte.Parse(strPartType));
        }
        return list;
    }
    
    public override bool Equals(object obj) {
        // Null and objects of other types compare unequal.
        if (!Expand.IsInstance<EquipItem>(obj)) {
            return false; 
        }

        EquipItem rh = obj as EquipItem;
        if (ItemId != rh.ItemId) {
            return false;
        }

        // Dictionary does not override Equals, so this compares references: two instances are
        // equal only when they share the same customDatas object.
        return avatarItem.customDatas.Equals(rh.avatarItem.customDatas);
    }

    // 画作装备数据
    public PictureClothItemData pictureClothData {
        get {
            if (_pctData == null)
            {
                NetBuffer buf;
                // Decoded from the buffer stored under ENUM_PICTURE_CLOTH_DATA and kept. If the
                // key is absent the result is null and the lookup repeats on the next read. The
                // three getters below follow the same pattern with their own keys.
                if (avatarItem.customDatas.TryGetValue((int)DataResID.ENUM_PICTURE_CLOTH_DATA, out buf))
                {
                    object pctObj = null;
                    hcore.Serializer.Load(new hcore.NetInStream(buf), Serializer.DataType.DT_OBJECT, typeof(PictureClothItemData), ref pctObj);
                    _pctData = (PictureClothItemData)pctObj;
                }
            }
            return _pctData; 
        } 
    }
    
    // 染色装备数据
    public ColorClothItemData colorClothData {
        get {
            if (_colorClothData == null)
            {
                NetBuffer buf;
                if (avatarItem.customDatas.TryGetValue((int)DataResID.ENUM_COLOR_CLOTH_DATA, out buf))
                {
                    object ccObj = null;
                    hcore.Serializer.Load(new hcore.NetInStream(buf), Serializer.DataType.DT_OBJECT, typeof(ColorClothItemData), ref ccObj);
                    _colorClothData = (ColorClothItemData)ccObj;
                }
            }
            return _colorClothData; 
        }
    }

    // 称号装备数据
    public CustomTitleItemData customTitleData
    {
        get
        {
            if (_cttData == null)
            {
                NetBuffer buf;
                if (avatarItem.customDatas.TryGetValue((int)DataResID.ENUM_CUSTOM_TITLE_DATA, out buf))
                {
                    object cttObj = null;
                    hcore.Serializer.Load(new hcore.NetInStream(buf), Serializer.DataType.DT_OBJECT, typeof(CustomTitleItemData), ref cttObj);
                    _cttData = (CustomTitleItemData)cttObj;
                }
            }
            return _cttData;
        }
    }

    // AvatarPaint装备数据
    public ClothPaintItemData clothPaintData
    {
        get
        {
            if (_cpdData == null)
            {
                NetBuffer buf;
                if (avatarItem.customDatas.TryGetValue((int)DataResID.ENUM_AVATAR_PAINT_DATA, out buf))
                {
                    object cpdObj = null;
                    hcore.Serializer.Load(new hcore.NetInStream(buf), Serializer.DataType.DT_OBJECT, typeof(ClothPaintItemData), ref cpdObj);
                    _cpdData = (ClothPaintItemData)cpdObj;
                }
            }
            return _cpdData;
        }
    }

    public AvatarItem avatarItem {
        get { return _avatarItem; }
        set {
            _avatarItem = value;

            // Clearing all four caches makes each getter decode again from the new entry.
            // _equipPartType is kept because it depends only on the table row.
            _pctData = null;
            _colorClothData = null;
            _cttData = null;
            _cpdData = null;
        }
    }
    private AvatarItem _avatarItem;
    public Table_Item item;
    public GameObject equipObj;
    private List<PlayerPartType> _equipPartType;
    // 装备的自定义数据
    private PictureClothItemData _pctData;
    private ColorClothItemData _colorClothData;
    private CustomTitleItemData _cttData;
    private ClothPaintItemData _cpdData;

    public override int GetHashCode() {
        // Equal instances always share an item id, so hashing on it alone stays consistent with
        // Equals.
        return ItemId;
    }
}
