/*
 * Holds model type rows keyed by Id, each with a name plus nine path and weapon strings copied as
 * they are from the columns. Load fills the static map, and getById and getIdMap run the
 * registered load callback once, guarded by mLoaded.
 */
using System;
using System.Collections.Generic;
using hcore;

public class Table_ModelType : Table {
    [TableMemberAttribute(0, true, false)]
    public int Id;

    [TableMemberAttribute(1, false, false)]
    public string Name;

    [TableMemberAttribute(2, false, false)]
    public string CenterPointPath;

    [TableMemberAttribute(3, false, false)]
    public string BackPointPath;

    [TableMemberAttribute(4, false, false)]
    public string HeadPointPath;

    [TableMemberAttribute(5, false, false)]
    public string LHandPointPath;

    [TableMemberAttribute(6, false, false)]
    public string RHandPointPath;

    [TableMemberAttribute(7, false, false)]
    public string LFootPointPath;

    [TableMemberAttribute(8, false, false)]
    public string RFootPointPath;

    [TableMemberAttribute(9, false, false)]
    public string WeaponL;

    [TableMemberAttribute(10, false, false)]
    public string WeaponR;


    /// <summary>
    /// Needs at least 11 columns. Only the Id is parsed, so a well-sized row fails only on a
    /// non-numeric or repeated Id; either case is logged and leaves the row out of IdMap. Empty
    /// path cells are stored as empty strings, not null.
    /// </summary>
    public void Load(System.Collections.Generic.List<string> columns) {
        try {
            if (columns[0] != "") {
                Id = Int32.Parse(columns[0]);
            }
            Name = columns[1];
            CenterPointPath = columns[2];
            BackPointPath = columns[3];
            HeadPointPath = columns[4];
            LHandPointPath = columns[5];
            RHandPointPath = columns[6];
            LFootPointPath = columns[7];
            RFootPointPath = columns[8];
            WeaponL = columns[9];
            WeaponR = columns[10];
            IdMap.Add(Id, this);

        } catch (Exception) {
            LogSystem<LogicLog>.Error("load ./ClientTables/ModelType.txt :" + Id + "failed!");
        }
    }

    private static Dictionary<int, Table_ModelType> IdMap = new Dictionary<int, Table_ModelType>();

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
    /// mLoaded is set before the callback runs, so a lookup made during loading does not run it
    /// again. A missing id returns null.
    /// </summary>
    public static Table_ModelType getById(int key) {
        if (!mLoaded && LoadFileHandle != null)
        {
            mLoaded = true;
            LoadFileHandle();
        }

        Table_ModelType ret;
        if (IdMap.TryGetValue(key, out ret)) {
            return ret;
        } else {
            return null;
        }
    }

    /// <summary>
    /// Returns the live map, so changes made to it change the table.
    /// </summary>
    public static Dictionary<int, Table_ModelType> getIdMap() {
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
