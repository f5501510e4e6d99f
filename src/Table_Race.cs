/*
 * Parses race table rows into Table_Race objects kept in a static Id map. The first getById or
 * getIdMap call loads the map lazily through the registered callbacks. Each row carries twelve
 * text entries, read by index.
 */
using System;
using System.Collections.Generic;
using hcore;

public class Table_Race : Table
{
    [TableMemberAttribute(0, true, false)]
    public int Id;

    [TableMemberAttribute(1, false, false)]
    public string Desc;

    /// <summary>
    /// Race[i] comes from column i + 2, so Race[0] is column 2 and Race[11] is column 13; the cells
    /// are stored as text without parsing.
    /// </summary>
    public string[] Race = new string[12];

    public void Load(List<string> columns)
    {
        try
        {
            string column0 = columns[0];
            if (column0 != "")
            {
                this.Id = int.Parse(column0);
            }
            this.Desc = columns[1];
            // Only Id can fail to parse in this row. A row with fewer than 14 columns throws on
            // indexing, is logged and is not registered.
            this.Race[0] = columns[2];
            this.Race[1] = columns[3];
            this.Race[2] = columns[4];
            this.Race[3] = columns[5];
            this.Race[4] = columns[6];
            this.Race[5] = columns[7];
            this.Race[6] = columns[8];
            this.Race[7] = columns[9];
            this.Race[8] = columns[10];
            this.Race[9] = columns[11];
            this.Race[10] = columns[12];
            this.Race[11] = columns[13];
            // A duplicate Id throws here and is logged, and the earlier row is kept.
            byId.Add(this.Id, this);
        }
        catch (Exception)
        {
            LogSystem<LogicLog>.Error("load ./PublicTables/Race.txt :" + this.Id + "failed!", new object[0]);
        }
    }



    private static Dictionary<int, Table_Race> byId = new Dictionary<int, Table_Race>();
    private static bool loaded = false;
    private static LoadFileCallback loadFileCallback;

    public static void SetLoaded()
    {
        loaded = true;
    }

    /// <summary>
    /// Leaves loaded set, so later lookups don't rerun the callback and find nothing until rows are
    /// loaded again.
    /// </summary>
    public static void Clear()
    {
        byId.Clear();
    }

    public static Table_Race getById(int key)
    {
        if (!loaded && loadFileCallback != null)
        {
            loaded = true;
            loadFileCallback();
        }
        Table_Race value;
        if (byId.TryGetValue(key, out value))
        {
            return value;
        }
        return null;
    }

    public static Dictionary<int, Table_Race> getIdMap()
    {
        if (!loaded && loadFileCallback != null)
        {
            loaded = true;
            loadFileCallback();
        }
        return byId;
    }

    public int GetRaceCount()
    {
        return 12;
    }

    public string getRaceByIndex(int idx)
    {
        if (idx >= 0 && idx < 12)
        {
            return this.Race[idx];
        }
        // An index outside 0 to 11 yields an empty string instead of throwing.
        return "";
    }

    public static void SetLoadFileCallback(LoadFileCallback callback)
    {
        loadFileCallback = (LoadFileCallback) Delegate.Combine(loadFileCallback, callback);
    }
}
