/*
 * Holds one parsed item row per instance and indexes every successfully loaded row in two static
 * maps: one by Id and one listing the rows for each Type. Rows enter the maps only through Load.
 * The static getters and the TypeMap property run the registered load callback once, guarded by
 * mLoaded. SetLoaded marks the table as loaded without running
 * the callback, and Clear empties the maps but leaves mLoaded as it is, so once loaded the getters
 * do not reload after a Clear. Each row also looks up its cloth, fitment and vehicle rows lazily
 * by its own Id.
 */
using System;
using System.Collections.Generic;
using hcore;

public class Table_Item : Table {
    [TableMemberAttribute(0, true, false)]
    public int Id;

    [TableMemberAttribute(1, false, false)]
    public string Name;

    [TableMemberAttribute(2, false, false)]
    public string Desc;

    [TableMemberAttribute(3, false, false)]
    public int Class;

    [TableMemberAttribute(4, false, true)]
    public int Type;

    [TableMemberAttribute(5, false, false)]
    public int SubType;

    [TableMemberAttribute(6, false, false)]
    public int Category;

    [TableMemberAttribute(7, false, false)]
    public int PackageMenuType;

    [TableMemberAttribute(8, false, false)]
    public int PackageSubMenuType;

    [TableMemberAttribute(9, false, false)]
    public string Atlas;

    [TableMemberAttribute(10, false, false)]
    public string Icon;

    [TableMemberAttribute(11, false, false)]
    public string Tips;

    /// <summary>
    /// Columns 12 to 14 fill Param in order, and an empty cell leaves 0.
    /// </summary>
    public int[] Param = new int[3];
    /// <summary>
    /// Columns 15 to 17 are copied as they are, including empty text.
    /// </summary>
    public string[] ParamExt = new string[3];


    /// <summary>
    /// Parses one row, which needs at least 18 columns; fewer makes the indexer throw. An empty
    /// numeric cell keeps the field's current value, which is 0 for a fresh instance. Any
    /// exception, such as a non-numeric cell or a duplicate Id, is logged and stops the row where
    /// it failed.
    /// </summary>
    public void Load(System.Collections.Generic.List<string> columns) {
        try {
            if (columns[0] != "") {
                Id = Int32.Parse(columns[0]);
            }
            Name = columns[1];
            Desc = columns[2];
            if (columns[3] != "") {
                Class = Int32.Parse(columns[3]);
            }
            if (columns[4] != "") {
                Type = Int32.Parse(columns[4]);
            }
            if (columns[5] != "") {
                SubType = Int32.Parse(columns[5]);
            }
            if (columns[6] != "") {
                Category = Int32.Parse(columns[6]);
            }
            if (columns[7] != "") {
                PackageMenuType = Int32.Parse(columns[7]);
            }
            if (columns[8] != "") {
                PackageSubMenuType = Int32.Parse(columns[8]);
            }
            Atlas = columns[9];
            Icon = columns[10];
            Tips = columns[11];
            if (columns[12] != "") {
                Param[0] = Int32.Parse(columns[12]);
            }
            if (columns[13] != "") {
                Param[1] = Int32.Parse(columns[13]);
            }
            if (columns[14] != "") {
                Param[2] = Int32.Parse(columns[14]);
            }
            ParamExt[0] = columns[15];
            ParamExt[1] = columns[16];
            ParamExt[2] = columns[17];
            // Id is added before the type list, so a duplicate Id makes Add throw and keeps the
            // row out of mTypeMap as well.
            IdMap.Add(Id, this);
            // Rows with the same Type share one list in load order; for example, two rows with
            // Type 4 give mTypeMap[4] two entries. An empty Type cell files the row under 0.
            if (!mTypeMap.ContainsKey(Type)) {
                mTypeMap.Add(Type, new List<Table_Item>());
            }
            mTypeMap[Type].Add(this);

        } catch (Exception) {
            LogSystem<LogicLog>.Error("load ./PublicTables/item/Item.txt :" + Id + "failed!");
        }
    }

    private static Dictionary<int, Table_Item> IdMap = new Dictionary<int, Table_Item>();

    private static Dictionary<int, List<Table_Item>> mTypeMap = new Dictionary<int, List<Table_Item>>();

    private static bool mLoaded = false;

    public static void SetLoaded()
    {
        mLoaded = true;
    }

    public static void Clear()
    {
        IdMap.Clear();
        mTypeMap.Clear();
    }

    private static LoadFileCallback LoadFileHandle;

    /// <summary>
    /// mLoaded is set before the callback runs, so a lookup made during loading does not start it
    /// again. An unknown key returns null.
    /// </summary>
    public static Table_Item getById(int key) {
        if (!mLoaded && LoadFileHandle != null)
        {
            mLoaded = true;
            LoadFileHandle();
        }

        Table_Item ret;
        if (IdMap.TryGetValue(key, out ret)) {
            return ret;
        } else {
            return null;
        }
    }

    public static Dictionary<int, Table_Item> getIdMap() {
        if (!mLoaded && LoadFileHandle != null)
        {
            mLoaded = true;
            LoadFileHandle();
        }
        return IdMap;
    }

    /// <summary>
    /// A known type returns the shared list itself, so changing it changes the table. An unknown
    /// type gets a new empty list that is not stored.
    /// </summary>
    public static List<Table_Item> getListByType(int key) {
        if (!mLoaded && LoadFileHandle != null)
        {
            mLoaded = true;
            LoadFileHandle();
        }

        List<Table_Item> ret;
        if (mTypeMap.TryGetValue(key, out ret)) {
            return ret;
        } else {
            return new List<Table_Item>();
        }
    }

    public static Dictionary<int, List<Table_Item>> TypeMap {
        get {
            if (!mLoaded && LoadFileHandle != null) {
                mLoaded = true;
                LoadFileHandle();
            }
            return mTypeMap;
        }
    }


    public int GetParamCount() {
        return 3;
    }

    /// <summary>
    /// Only indices 0 to 2 reach Param; for example, idx 3 or -1 returns -1.
    /// </summary>
    public int getParamByIndex(int idx) {
        if (idx >= 0 && idx < 3) {
            return Param[idx];
        }
        return -1;
    }

    public int GetParamExtCount() {
        return 3;
    }

    /// <summary>
    /// An index outside 0 to 2 returns an empty string instead of throwing.
    /// </summary>
    public string getParamExtByIndex(int idx) {
        if (idx >= 0 && idx < 3) {
            return ParamExt[idx];
        }
        return "";
    }

    public static void SetLoadFileCallback(LoadFileCallback callback)
    {
        // Callbacks accumulate, and every registered one runs on the first lookup.
        LoadFileHandle += callback;
    }

    Table_Cloth mTableCloth;

    /// <summary>
    /// Looks up the cloth row with this item's Id on first access and caches it. A null result is
    /// not cached, so each later access looks it up again, and the same holds for the fitment and
    /// vehicle properties below.
    /// </summary>
    public Table_Cloth tableCloth {
        get {
            if (mTableCloth == null) {
                mTableCloth = Table_Cloth.getById(Id);
            }
            return mTableCloth;
        }
    }
    Table_Fitment mTableFitment;

    public Table_Fitment tableFitment {
        get {
            if (mTableFitment == null) {
                mTableFitment = Table_Fitment.getById(Id);
            }
            return mTableFitment;
        }
    }
    Table_Vehicle mTableVehicle;

    public Table_Vehicle tableVehicle {
        get {
            if (mTableVehicle == null) {
                mTableVehicle = Table_Vehicle.getById(Id);
            }
            return mTableVehicle;
        }
    }
}
