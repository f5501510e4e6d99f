/*
 * Holds one owned item: its ItemData (uuid, count, dressed state, dresser and owner) and the
 * matching Table_Item config row, with read-only properties over both. An instance starts empty,
 * init binds data and table, and update later swaps in fresh data while the table row stays.
 */
using System;
using hcore;

/// <summary>
/// 道具基类
/// </summary>
public class Item  {
    public Item() {
        // Empty defaults let the properties be read before init without hitting null.
        item_table_ = new Table_Item();
        item_data_ = new ItemData();
    }

    public void init(ItemData data, Table_Item itemTable) {
        item_data_ = data;
        if (itemTable != null) {
            item_table_ = itemTable;
        }
        else {
            // With no table given, the row is looked up by the data's item id.
            item_table_ = Table_Item.getById(data.itemId);
        }
    }

    /// <summary>
    /// 全局唯一Id
    /// <summary>
    public long ItemUuid {
        get {
            if (item_data_ != null) {
                return item_data_.itemUuid;
            }
            // Gives 0 when no data is set.
            return 0;
        }
    }

    public int ItemId {
        get {
            return item_table_.Id;
        }
    }

    /// <summary>
    /// 数量
    /// <summary>
    public int Count {
        get {
            return item_data_.count;
        }
    }

    /// <summary>
    /// 是否已穿戴
    /// <summary>
    public bool Dressed {
        get {
            return item_data_.dressed == 1;
        }
    }

    /// <summary>
    /// ID
    /// <summary>
    public long DresserId {
        get {
            return item_data_.dresserId;
        }
    }

    /// <summary>
    /// 拥有者ID
    /// <summary>
    public long OwnerUuid {
        get {
            return item_data_.ownerUuid;
        }
    }

    /// <summary>
    /// 道具配置表
    /// <summary>
    public Table_Item Table {
        get {
            return item_table_;
        }
    }

    public ItemData Data { 
        get {
            return item_data_;
        }
    }

    /// <summary>
    /// 道具装备界面类型
    /// <summary>
    public int Class {
        get {
            return Table.Class;
        }
    }

    /// <summary>
    /// 道具大类型
    /// <summary>
    public int ItemType {
        get {
            return Table.Type;
        }
    }

    /// <summary>
    /// 道具二级类型
    /// <summary>
    public int ItemSubType {
        get {
            return Table.SubType;
        }
    }

    public string toString() {
        return Serializer.ToJson(typeof(ItemData), item_data_);
    }

    public virtual void update(ItemData data) {
        // Only the data is replaced; the table row, and with it ItemId and the type properties,
        // stays as init set it.
        item_data_ = data;
    }

    protected ItemData item_data_;   //道具数据
    protected Table_Item item_table_;   //道具表格数据
}
