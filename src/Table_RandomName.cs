/*
 * Groups name rows by their Type into static lists, so one Type maps to many Table_RandomName
 * entries; column 1 is skipped. getListByType loads through the registered callbacks once and
 * returns a new empty list for an unknown type.
 */
using System;
using System.Collections.Generic;
using hcore;

public class Table_RandomName : Table
{
    [TableMemberAttribute(0, false, true)]
    public int Type;

    [TableMemberAttribute(2, false, false)]
    public string Name;

    public void Load(List<string> columns)
    {
        try
        {
            string column0 = columns[0];
            if (column0 != "")
            {
                this.Type = int.Parse(column0);
            }
            this.Name = columns[2];
            // Rows with the same Type share one list in file order, and repeated rows are all
            // kept.
            if (!byType.ContainsKey(this.Type))
            {
                byType.Add(this.Type, new List<Table_RandomName>());
            }
            byType[this.Type].Add(this);
        }
        catch (Exception)
        {
            LogSystem<LogicLog>.Error("load ./PublicTables/RandomName.txt :" + Type + "failed!");
        }
    }


    private static Dictionary<int, List<Table_RandomName>> byType = new Dictionary<int, List<Table_RandomName>>();
    private static bool loaded = false;
    private static LoadFileCallback loadFileCallback;

    public static void SetLoaded()
    {
        loaded = true;
    }

    public static void Clear()
    {
        byType.Clear();
    }

    public static List<Table_RandomName> getListByType(int key)
    {
        if (!loaded && loadFileCallback != null)
        {
            loaded = true;
            loadFileCallback();
        }
        List<Table_RandomName> value;
        if (byType.TryGetValue(key, out value))
        {
            return value;
        }
        // The empty list is new on each call and isn't stored, so adding to it doesn't affect the
        // map.
        return new List<Table_RandomName>();
    }

    public static Dictionary<int, List<Table_RandomName>> TypeMap
    {
        get
        {
            // Tests for an empty map instead of the loaded flag and doesn't set the flag. The
            // callback therefore runs on every access while the map is empty, including after
            // Clear.
            if (byType.Count == 0 && loadFileCallback != null)
            {
                loadFileCallback();
            }
            return byType;
        }
    }

    public static void SetLoadFileCallback(LoadFileCallback callback)
    {
        loadFileCallback = (LoadFileCallback) Delegate.Combine(loadFileCallback, callback);
    }
}
