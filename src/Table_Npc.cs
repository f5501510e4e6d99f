/*
 * Holds NPC rows keyed by Id, each with a dialog id and a dialog radius. Load fills the static
 * map, and the getters load it lazily through the registered callback.
 */
using System;
using System.Collections.Generic;
using hcore;

public class Table_Npc : Table {
    [TableMemberAttribute(0, true, false)]
    public int Id;

    [TableMemberAttribute(2, false, false)]
    public int DialogId;

    [TableMemberAttribute(3, false, false)]
    public float DialogRadius;


    /// <summary>
    /// Column 1 is skipped, so at least 4 columns are needed. An empty cell leaves DialogId or
    /// DialogRadius at 0. A parse error or a repeated Id is logged, and the row stays out of IdMap.
    /// </summary>
    public void Load(System.Collections.Generic.List<string> columns) {
        try {
            if (columns[0] != "") {
                Id = Int32.Parse(columns[0]);
            }
            if (columns[2] != "") {
                DialogId = Int32.Parse(columns[2]);
            }
            if (columns[3] != "") {
                DialogRadius = Single.Parse(columns[3]);
            }
            IdMap.Add(Id, this);

        } catch (Exception) {
            LogSystem<LogicLog>.Error("load ./PublicTables/component/Npc.txt :" + Id + "failed!");
        }
    }

    private static Dictionary<int, Table_Npc> IdMap = new Dictionary<int, Table_Npc>();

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
    /// mLoaded is set before loading, so calls made during loading do not repeat it. An unknown id
    /// returns null.
    /// </summary>
    public static Table_Npc getById(int key) {
        if (!mLoaded && LoadFileHandle != null)
        {
            mLoaded = true;
            LoadFileHandle();
        }

        Table_Npc ret;
        if (IdMap.TryGetValue(key, out ret)) {
            return ret;
        } else {
            return null;
        }
    }

    /// <summary>
    /// Also triggers the one-time load, then returns the live map.
    /// </summary>
    public static Dictionary<int, Table_Npc> getIdMap() {
        if (!mLoaded && LoadFileHandle != null)
        {
            mLoaded = true;
            LoadFileHandle();
        }
        return IdMap;
    }


    public static void SetLoadFileCallback(LoadFileCallback callback)
    {
        // Each registered handler runs on the first lookup.
        LoadFileHandle += callback;
    }

}
