/*
 * Holds mission rows and indexes them three ways in static maps: by Id, in lists per Type and in
 * lists per ConditionId. Load parses a row and adds it to the maps in that order. The getters run
 * the registered load callback once, guarded by mLoaded, as do the TypeMap and ConditionIdMap
 * properties. Clear empties all three maps without resetting mLoaded.
 */
using System;
using System.Collections.Generic;
using hcore;

public class Table_Mission : Table {
    [TableMemberAttribute(0, true, false)]
    public int Id;

    [TableMemberAttribute(1, false, true)]
    public int Type;

    [TableMemberAttribute(2, false, false)]
    public bool Active;

    [TableMemberAttribute(3, false, false)]
    public string Name;

    [TableMemberAttribute(4, false, false)]
    public string ConditionDesc;

    [TableMemberAttribute(5, false, true)]
    public int ConditionId;

    /// <summary>
    /// Filled from columns 6 to 10, and an empty cell leaves 0.
    /// </summary>
    public int[] Param = new int[5];

    [TableMemberAttribute(11, false, false)]
    public int Count;

    [TableMemberAttribute(12, false, false)]
    public bool IsClientMission;

    [TableMemberAttribute(13, false, false)]
    public int RewardId;

    [TableMemberAttribute(14, false, false)]
    public bool CehckAtLogin;

    [TableMemberAttribute(15, false, false)]
    public int GroupId;

    [TableMemberAttribute(16, false, false)]
    public string TimeBegin;

    [TableMemberAttribute(17, false, false)]
    public string TimeEnd;


    /// <summary>
    /// Needs at least 18 columns. The boolean fields are true only when the cell holds the number
    /// 1, and an empty cell keeps false. If a step throws, the row stops there and the error is
    /// logged: a non-numeric cell keeps the row out of every map, and a duplicate Id stops it at
    /// IdMap.Add before either list.
    /// </summary>
    public void Load(System.Collections.Generic.List<string> columns) {
        try {
            if (columns[0] != "") {
                Id = Int32.Parse(columns[0]);
            }
            if (columns[1] != "") {
                Type = Int32.Parse(columns[1]);
            }
            if (columns[2] != "") {
                Active = Int32.Parse(columns[2]) == 1;
            }
            Name = columns[3];
            ConditionDesc = columns[4];
            if (columns[5] != "") {
                ConditionId = Int32.Parse(columns[5]);
            }
            if (columns[6] != "") {
                Param[0] = Int32.Parse(columns[6]);
            }
            if (columns[7] != "") {
                Param[1] = Int32.Parse(columns[7]);
            }
            if (columns[8] != "") {
                Param[2] = Int32.Parse(columns[8]);
            }
            if (columns[9] != "") {
                Param[3] = Int32.Parse(columns[9]);
            }
            if (columns[10] != "") {
                Param[4] = Int32.Parse(columns[10]);
            }
            if (columns[11] != "") {
                Count = Int32.Parse(columns[11]);
            }
            if (columns[12] != "") {
                IsClientMission = Int32.Parse(columns[12]) == 1;
            }
            if (columns[13] != "") {
                RewardId = Int32.Parse(columns[13]);
            }
            if (columns[14] != "") {
                CehckAtLogin = Int32.Parse(columns[14]) == 1;
            }
            if (columns[15] != "") {
                GroupId = Int32.Parse(columns[15]);
            }
            TimeBegin = columns[16];
            TimeEnd = columns[17];
            // This must succeed before the two list maps are touched, so a row is in the lists
            // only if it is also in IdMap.
            IdMap.Add(Id, this);

            // A row with Type 2 and ConditionId 7 ends up in mTypeMap[2] and mConditionIdMap[7],
            // after earlier rows with the same keys. An empty Type or ConditionId cell files the
            // row under 0.
            if (!mTypeMap.ContainsKey(Type)) {
                mTypeMap.Add(Type, new List<Table_Mission>());
            }
            mTypeMap[Type].Add(this);

            if (!mConditionIdMap.ContainsKey(ConditionId)) {
                mConditionIdMap.Add(ConditionId, new List<Table_Mission>());
            }
            mConditionIdMap[ConditionId].Add(this);

        } catch (Exception) {
            LogSystem<LogicLog>.Error("load ./PublicTables/Mission.txt :" + Id + "failed!");
        }
    }

    private static Dictionary<int, Table_Mission> IdMap = new Dictionary<int, Table_Mission>();

    private static Dictionary<int, List<Table_Mission>> mTypeMap = new Dictionary<int, List<Table_Mission>>();

    private static Dictionary<int, List<Table_Mission>> mConditionIdMap = new Dictionary<int, List<Table_Mission>>();

    private static bool mLoaded = false;

    public static void SetLoaded()
    {
        mLoaded = true;
    }

    public static void Clear()
    {
        IdMap.Clear();
        mTypeMap.Clear();
        mConditionIdMap.Clear();
    }

    private static LoadFileCallback LoadFileHandle;

    /// <summary>
    /// mLoaded is set before the callback runs, so lookups made while loading do not start it
    /// twice. An unknown id returns null.
    /// </summary>
    public static Table_Mission getById(int key) {
        if (!mLoaded && LoadFileHandle != null)
        {
            mLoaded = true;
            LoadFileHandle();
        }

        Table_Mission ret;
        if (IdMap.TryGetValue(key, out ret)) {
            return ret;
        } else {
            return null;
        }
    }

    public static Dictionary<int, Table_Mission> getIdMap() {
        if (!mLoaded && LoadFileHandle != null)
        {
            mLoaded = true;
            LoadFileHandle();
        }
        return IdMap;
    }

    /// <summary>
    /// A known type returns the shared list itself. An unknown type gets a new empty list that is
    /// not stored, so adding to it changes nothing in the table.
    /// </summary>
    public static List<Table_Mission> getListByType(int key) {
        if (!mLoaded && LoadFileHandle != null)
        {
            mLoaded = true;
            LoadFileHandle();
        }

        List<Table_Mission> ret;
        if (mTypeMap.TryGetValue(key, out ret)) {
            return ret;
        } else {
            return new List<Table_Mission>();
        }
    }

    public static Dictionary<int, List<Table_Mission>> TypeMap {
        get {
            if (!mLoaded && LoadFileHandle != null) {
                mLoaded = true;
                LoadFileHandle();
            }
            return mTypeMap;
        }
    }

    /// <summary>
    /// Works like getListByType, but over the condition lists.
    /// </summary>
    public static List<Table_Mission> getListByConditionId(int key) {
        if (!mLoaded && LoadFileHandle != null)
        {
            mLoaded = true;
            LoadFileHandle();
        }

        List<Table_Mission> ret;
        if (mConditionIdMap.TryGetValue(key, out ret)) {
            return ret;
        } else {
            return new List<Table_Mission>();
        }
    }

    public static Dictionary<int, List<Table_Mission>> ConditionIdMap {
        get {
            if (!mLoaded && LoadFileHandle != null) {
                mLoaded = true;
                LoadFileHandle();
            }
            return mConditionIdMap;
        }
    }

    public int GetParamCount() {
        return 5;
    }

    /// <summary>
    /// idx 0 to 4 returns the matching Param; for example, idx 5 or -1 returns -1.
    /// </summary>
    public int getParamByIndex(int idx) {
        if (idx >= 0 && idx < 5) {
            return Param[idx];
        }
        return -1;
    }

    public static void SetLoadFileCallback(LoadFileCallback callback)
    {
        // Registrations add up, and each one runs on the first load.
        LoadFileHandle += callback;
    }
}
