/*
 * Loads rows that list six male and six female item ids per Id into Table_RaceItem objects held in
 * a static map. getById and getIdMap trigger the registered load callbacks once, on first use. Bad
 * numbers, short rows and duplicate Ids all end in the catch, which logs the row and skips
 * registering it.
 */
using System;
using System.Collections.Generic;
using hcore;

public class Table_RaceItem : Table
{
    [TableMemberAttribute(0, true, false)]
    public int Id;

    [TableMemberAttribute(1, false, false)]
    public string Desc;

    /// <summary>
    /// Slots 0 to 5 come from columns 2 to 7.
    /// </summary>
    public int[] ItemMale = new int[6];

    /// <summary>
    /// Slots 0 to 5 come from columns 8 to 13, so ItemFemale[2] is column 10.
    /// </summary>
    public int[] ItemFemale = new int[6];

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
            // All twelve cells are read before any is parsed, so a row shorter than 14 columns
            // throws here and leaves both arrays untouched.
            string column2 = columns[2];
            string column3 = columns[3];
            string column4 = columns[4];
            string column5 = columns[5];
            string column6 = columns[6];
            string column7 = columns[7];
            string column8 = columns[8];
            string column9 = columns[9];
            string column10 = columns[10];
            string column11 = columns[11];
            string column12 = columns[12];
            string column13 = columns[13];
            // An empty cell leaves its slot at 0, so 0 and an absent item look the same to
            // callers.
            if (column2 != "")
            {
                this.ItemMale[0] = int.Parse(column2);
            }
            if (column3 != "")
            {
                this.ItemMale[1] = int.Parse(column3);
            }
            if (column4 != "")
            {
                this.ItemMale[2] = int.Parse(column4);
            }
            if (column5 != "")
            {
                this.ItemMale[3] = int.Parse(column5);
            }
            if (column6 != "")
            {
                this.ItemMale[4] = int.Parse(column6);
            }
            if (column7 != "")
            {
                this.ItemMale[5] = int.Parse(column7);
            }
            if (column8 != "")
            {
                this.ItemFemale[0] = int.Parse(column8);
            }
            if (column9 != "")
            {
                this.ItemFemale[1] = int.Parse(column9);
            }
            if (column10 != "")
            {
                this.ItemFemale[2] = int.Parse(column10);
            }
            if (column11 != "")
            {
                this.ItemFemale[3] = int.Parse(column11);
            }
            if (column12 != "")
            {
                this.ItemFemale[4] = int.Parse(column12);
            }
            if (column13 != "")
            {
                this.ItemFemale[5] = int.Parse(column13);
            }
            // Registers this instance itself. A repeated Id throws, is logged, and the first row
            // stays.
            byId.Add(this.Id, this);
        }
        catch (Exception)
        {
            LogSystem<LogicLog>.Error("load ./ClientTables/RaceItem.txt :" + this.Id + "failed!", new object[0]);
        }
    }



    private static Dictionary<int, Table_RaceItem> byId = new Dictionary<int, Table_RaceItem>();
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

    /// <summary>
    /// Sets loaded before invoking the callback, so a lookup made during loading doesn't recurse.
    /// Unknown keys give null.
    /// </summary>
    public static Table_RaceItem getById(int key)
    {
        if (!loaded && loadFileCallback != null)
        {
            loaded = true;
            loadFileCallback();
        }
        Table_RaceItem value;
        if (byId.TryGetValue(key, out value))
        {
            return value;
        }
        return null;
    }

    public static Dictionary<int, Table_RaceItem> getIdMap()
    {
        if (!loaded && loadFileCallback != null)
        {
            loaded = true;
            loadFileCallback();
        }
        // Returns the live map, so changes a caller makes to it alter later lookups.
        return byId;
    }

    public int GetItemFemaleCount()
    {
        return 6;
    }

    /// <summary>
    /// An index outside 0 to 5 gives -1, while a slot left empty in the row gives 0.
    /// </summary>
    public int getItemFemaleByIndex(int idx)
    {
        if (idx >= 0 && idx < 6)
        {
            return this.ItemFemale[idx];
        }
        return -1;
    }

    public int GetItemMaleCount()
    {
        return 6;
    }

    public int getItemMaleByIndex(int idx)
    {
        if (idx >= 0 && idx < 6)
        {
            return this.ItemMale[idx];
        }
        return -1;
    }

    public static void SetLoadFileCallback(LoadFileCallback callback)
    {
        // Delegate.Combine appends, so every registered callback runs, in registration order, on
        // the first load.
        loadFileCallback = (LoadFileCallback) Delegate.Combine(loadFileCallback, callback);
    }
}
