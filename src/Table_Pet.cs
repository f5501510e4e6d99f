/*
 * Turns one row of pet table columns into a Table_Pet and registers it in a static map keyed by
 * Id, which getById and getIdMap serve. Lookups load lazily: the first lookup runs every
 * registered file callback once, and those callbacks are expected to feed rows to Load on fresh
 * instances. An empty cell leaves its field at the default. A row that fails to parse or repeats
 * an Id is logged and left out of the map.
 */
using System;
using System.Collections.Generic;
using hcore;

public class Table_Pet : Table
{
    [TableMemberAttribute(0, true, false)]
    public int Id;

    [TableMemberAttribute(1, false, false)]
    public string Desc;

    [TableMemberAttribute(2, false, false)]
    public int GameObjectId;

    [TableMemberAttribute(3, false, false)]
    public int MaxLevelDelta;

    /// <summary>
    /// Filled from columns 4 and 6; a slot whose cell is empty stays 0.
    /// </summary>
    public int[] CombineRequireItemId = new int[2];

    /// <summary>
    /// Filled from columns 5 and 7 as raw text, so an empty cell gives an empty string, not a
    /// number.
    /// </summary>
    public string[] CombineRequireItemCount = new string[2];

    [TableMemberAttribute(8, false, false)]
    public string CombineLevelWeight;

    [TableMemberAttribute(9, false, false)]
    public int CombineRate;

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
            string column2 = columns[2];
            if (column2 != "")
            {
                this.GameObjectId = int.Parse(column2);
            }
            string column3 = columns[3];
            if (column3 != "")
            {
                this.MaxLevelDelta = int.Parse(column3);
            }
            string column4 = columns[4];
            string column5 = columns[5];
            string column6 = columns[6];
            string column7 = columns[7];
            // The four cells hold two id/count pairs in the order id, count, id, count, so pair 1
            // comes from columns 6 and 7.
            if (column4 != "")
            {
                this.CombineRequireItemId[0] = int.Parse(column4);
            }
            this.CombineRequireItemCount[0] = column5;
            if (column6 != "")
            {
                this.CombineRequireItemId[1] = int.Parse(column6);
            }
            this.CombineRequireItemCount[1] = column7;
            this.CombineLevelWeight = columns[8];
            string column9 = columns[9];
            if (column9 != "")
            {
                this.CombineRate = int.Parse(column9);
            }
            // Runs last, so only a fully parsed row is registered. A second row with the same Id
            // makes Add throw; the catch logs it and the earlier row stays. The map stores this
            // instance, so each row needs its own object.
            byId.Add(this.Id, this);
        }
        catch (Exception)
        {
            LogSystem<LogicLog>.Error("load ./PublicTables/component/Pet.txt :" + this.Id + "failed!", new object[0]);
        }
    }


    private static Dictionary<int, Table_Pet> byId = new Dictionary<int, Table_Pet>();
    private static bool loaded = false;
    private static LoadFileCallback loadFileCallback;

    public static void SetLoaded()
    {
        loaded = true;
    }

    /// <summary>
    /// Leaves loaded set, so later lookups don't rerun the callback and return null until rows are
    /// loaded again.
    /// </summary>
    public static void Clear()
    {
        byId.Clear();
    }

    /// <summary>
    /// loaded is set before the callback runs, so a lookup made from inside the callback doesn't
    /// start the load again. Returns null for an unknown key.
    /// </summary>
    public static Table_Pet getById(int key)
    {
        if (!loaded && loadFileCallback != null)
        {
            loaded = true;
            loadFileCallback();
        }
        Table_Pet value;
        if (byId.TryGetValue(key, out value))
        {
            return value;
        }
        return null;
    }

    public static Dictionary<int, Table_Pet> getIdMap()
    {
        if (!loaded && loadFileCallback != null)
        {
            loaded = true;
            loadFileCallback();
        }
        return byId;
    }

    public int GetCombineRequireItemCountCount()
    {
        return 2;
    }

    public string getCombineRequireItemCountByIndex(int idx)
    {
        if (idx >= 0 && idx < 2)
        {
            return this.CombineRequireItemCount[idx];
        }
        return "";
    }

    public int GetCombineRequireItemIdCount()
    {
        return 2;
    }

    public int getCombineRequireItemIdByIndex(int idx)
    {
        if (idx >= 0 && idx < 2)
        {
            return this.CombineRequireItemId[idx];
        }
        return -1;
    }

    public static void SetLoadFileCallback(LoadFileCallback callback)
    {
        // Delegate.Combine chains callbacks, so each registration adds another handler that runs
        // on the first load instead of replacing the earlier one.
        loadFileCallback = (LoadFileCallback) Delegate.Combine(loadFileCallback, callback);
    }
}
