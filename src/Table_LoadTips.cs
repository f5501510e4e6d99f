/*
 * Holds loading-screen tip rows keyed by Id in a static map, filled by Load and loaded lazily
 * through the registered callback on the first getter call.
 */
using System;
using System.Collections.Generic;
using hcore;

public class Table_LoadTips : Table {
    [TableMemberAttribute(0, true, false)]
    public int Id;

    [TableMemberAttribute(1, false, false)]
    public bool Active;

    [TableMemberAttribute(2, false, false)]
    public string Content;


    /// <summary>
    /// Needs at least 3 columns. Active is true only for the number 1: "1" gives true, "0" or "2"
    /// gives false, and an empty cell keeps false. A bad number or a repeated Id is logged, and the
    /// row stays out of IdMap.
    /// </summary>
    public void Load(System.Collections.Generic.List<string> columns) {
        try {
            if (columns[0] != "") {
                Id = Int32.Parse(columns[0]);
            }
            if (columns[1] != "") {
                Active = Int32.Parse(columns[1]) == 1;
            }
            Content = columns[2];
            IdMap.Add(Id, this);

        } catch (Exception) {
            LogSystem<LogicLog>.Error("load ./ClientTables/LoadTips.txt :" + Id + "failed!");
        }
    }

    private static Dictionary<int, Table_LoadTips> IdMap = new Dictionary<int, Table_LoadTips>();

    private static bool mLoaded = false;

    public static void SetLoaded()
    {
        mLoaded = true;
    }

    public static void Clear()
    {
        IdMap.Clear();
    }

    private static LoadFileCallback LoadFileHandle;

    /// <summary>
    /// mLoaded is set before the callback runs, so a lookup made during loading does not trigger it
    /// again. An unknown id returns null.
    /// </summary>
    public static Table_LoadTips getById(int key) {
        if (!mLoaded && LoadFileHandle != null)
        {
            mLoaded = true;
            LoadFileHandle();
        }

        Table_LoadTips ret;
        if (IdMap.TryGetValue(key, out ret)) {
            return ret;
        } else {
            return null;
        }
    }

    public static Dictionary<int, Table_LoadTips> getIdMap() {
        if (!mLoaded && LoadFileHandle != null)
        {
            mLoaded = true;
            LoadFileHandle();
        }
        return IdMap;
    }


    public static void SetLoadFileCallback(LoadFileCallback callback)
    {
        // Handlers accumulate, so registering twice runs the loader twice.
        LoadFileHandle += callback;
    }
}
