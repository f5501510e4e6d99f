/*
 * Parses rows into Table_SceneClass objects keyed by Id. Each entry links to a SceneId, a ScriptId
 * and a SceneRuleId, and also holds a type, a player limit and a lifetime; Routines is kept as raw
 * text. The first call to getById or getIdMap runs the registered callbacks once to load the
 * table.
 */
using System;
using System.Collections.Generic;
using hcore;

public class Table_SceneClass : Table
{
    [TableMemberAttribute(0, true, false)]
    public int Id;

    [TableMemberAttribute(1, false, false)]
    public string Name;

    [TableMemberAttribute(2, false, false)]
    public int Type;

    [TableMemberAttribute(3, false, false)]
    public int SceneId;

    [TableMemberAttribute(4, false, false)]
    public string Routines;

    [TableMemberAttribute(5, false, false)]
    public bool ShareScriptState;

    [TableMemberAttribute(6, false, false)]
    public int ScriptId;

    [TableMemberAttribute(7, false, false)]
    public int MaxPlayerCount;

    [TableMemberAttribute(8, false, false)]
    public int SceneRuleId;

    [TableMemberAttribute(9, false, false)]
    public int LifeTime;

    public void Load(List<string> columns)
    {
        try
        {
            string column0 = columns[0];
            if (column0 != "")
            {
                this.Id = int.Parse(column0);
            }
            // Name and Routines are taken unparsed, so they can't make the row fail.
            this.Name = columns[1];
            string column2 = columns[2];
            if (column2 != "")
            {
                this.Type = int.Parse(column2);
            }
            string column3 = columns[3];
            if (column3 != "")
            {
                this.SceneId = int.Parse(column3);
            }
            this.Routines = columns[4];
            string column5 = columns[5];
            if (column5 != "")
            {
                // "1" yields true; any other integer yields false, and non-numeric text throws
                // into the catch.
                this.ShareScriptState = int.Parse(column5) == 1;
            }
            string column6 = columns[6];
            if (column6 != "")
            {
                this.ScriptId = int.Parse(column6);
            }
            string column7 = columns[7];
            if (column7 != "")
            {
                this.MaxPlayerCount = int.Parse(column7);
            }
            string column8 = columns[8];
            if (column8 != "")
            {
                this.SceneRuleId = int.Parse(column8);
            }
            string column9 = columns[9];
            if (column9 != "")
            {
                this.LifeTime = int.Parse(column9);
            }
            // Reached only when every column has parsed. A duplicate Id throws here, is logged,
            // and the first row is kept. The map stores this instance, so each row needs its own
            // object.
            byId.Add(this.Id, this);
        }
        catch (Exception)
        {
            // Logs the Id as parsed so far, which is still the default if column 0 was the failing
            // cell.
            LogSystem<LogicLog>.Error("load ./PublicTables/scene/SceneClass.txt :" + this.Id + "failed!", new object[0]);
        }
    }


    private static Dictionary<int, Table_SceneClass> byId = new Dictionary<int, Table_SceneClass>();
    private static bool loaded = false;
    private static LoadFileCallback loadFileCallback;

    public static void SetLoaded()
    {
        loaded = true;
    }

    public static void Clear()
    {
        byId.Clear();
    }

    public static Table_SceneClass getById(int key)
    {
        // loaded is set before the callback, so lookups made during loading don't recurse. An
        // unknown key returns null.
        if (!loaded && loadFileCallback != null)
        {
            loaded = true;
            loadFileCallback();
        }
        Table_SceneClass value;
        if (byId.TryGetValue(key, out value))
        {
            return value;
        }
        return null;
    }

    public static Dictionary<int, Table_SceneClass> getIdMap()
    {
        if (!loaded && loadFileCallback != null)
        {
            loaded = true;
            loadFileCallback();
        }
        // Returns the live map itself, not a copy.
        return byId;
    }

    public static void SetLoadFileCallback(LoadFileCallback callback)
    {
        // Callbacks accumulate through Delegate.Combine, and all of them run together on the first
        // load.
        loadFileCallback = (LoadFileCallback) Delegate.Combine(loadFileCallback, callback);
    }
}
