/*
 * Loads reward rows into Table_Reward objects keyed by Id. Each row holds five item slots, and
 * each slot has a male item id, a female item id and a count; column 1 is skipped. Lookups call
 * the registered load callbacks once, on first use. Rows that fail to parse or repeat an Id are
 * logged and left out.
 */
using System;
using System.Collections.Generic;
using hcore;

public class Table_Reward : Table
{
    [TableMemberAttribute(0, true, false)]
    public int Id;

    /// <summary>
    /// Slot k is read from column 2 + 3k, so slot 3 is column 11.
    /// </summary>
    public int[] ItemMaleId_ = new int[5];

    /// <summary>
    /// Slot k is read from column 3 + 3k, so slot 3 is column 12.
    /// </summary>
    public int[] ItemFemaleId_ = new int[5];

    /// <summary>
    /// Slot k is read from column 4 + 3k, so slot 4 is column 16; an empty cell leaves 0.
    /// </summary>
    public int[] ItemCount_ = new int[5];

    public void Load(List<string> columns)
    {
        try
        {
            string column0 = columns[0];
            if (column0 != "")
            {
                this.Id = int.Parse(column0);
            }
            // All fifteen cells are read first, so a row shorter than 17 columns throws before any
            // slot is filled.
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
            string column14 = columns[14];
            string column15 = columns[15];
            string column16 = columns[16];
            // Cells come in triples of male id, female id and count per slot. The parse order puts
            // columns 2, 3 and 4 into slot 0, then columns 5, 6 and 7 into slot 1, and so on up to
            // slot 4.
            if (column2 != "")
            {
                this.ItemMaleId_[0] = int.Parse(column2);
            }
            if (column3 != "")
            {
                this.ItemFemaleId_[0] = int.Parse(column3);
            }
            if (column4 != "")
            {
                this.ItemCount_[0] = int.Parse(column4);
            }
            if (column5 != "")
            {
                this.ItemMaleId_[1] = int.Parse(column5);
            }
            if (column6 != "")
            {
                this.ItemFemaleId_[1] = int.Parse(column6);
            }
            if (column7 != "")
            {
                this.ItemCount_[1] = int.Parse(column7);
            }
            if (column8 != "")
            {
                this.ItemMaleId_[2] = int.Parse(column8);
            }
            if (column9 != "")
            {
                this.ItemFemaleId_[2] = int.Parse(column9);
            }
            if (column10 != "")
            {
                this.ItemCount_[2] = int.Parse(column10);
            }
            if (column11 != "")
            {
                this.ItemMaleId_[3] = int.Parse(column11);
            }
            if (column12 != "")
            {
                this.ItemFemaleId_[3] = int.Parse(column12);
            }
            if (column13 != "")
            {
                this.ItemCount_[3] = int.Parse(column13);
            }
            if (column14 != "")
            {
                this.ItemMaleId_[4] = int.Parse(column14);
            }
            if (column15 != "")
            {
                this.ItemFemaleId_[4] = int.Parse(column15);
            }
            if (column16 != "")
            {
                this.ItemCount_[4] = int.Parse(column16);
            }
            // A parse failure in any cell skips registration. A repeated Id makes Add throw, and
            // the first row is kept. The map holds this instance, so each row needs a new object.
            byId.Add(this.Id, this);
        }
        catch (Exception)
        {
            LogSystem<LogicLog>.Error("load ./PublicTables/Reward.txt :" + this.Id + "failed!", new object[0]);
        }
    }



    private static Dictionary<int, Table_Reward> byId = new Dictionary<int, Table_Reward>();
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
    /// loaded is set before the callback, so a lookup made while loading doesn't restart it.
    /// Missing keys return null.
    /// </summary>
    public static Table_Reward getById(int key)
    {
        if (!loaded && loadFileCallback != null)
        {
            loaded = true;
            loadFileCallback();
        }
        Table_Reward value;
        if (byId.TryGetValue(key, out value))
        {
            return value;
        }
        return null;
    }

    public static Dictionary<int, Table_Reward> getIdMap()
    {
        if (!loaded && loadFileCallback != null)
        {
            loaded = true;
            loadFileCallback();
        }
        return byId;
    }

    public int GetItemCount_Count()
    {
        return 5;
    }

    /// <summary>
    /// An out-of-range index returns -1, while an empty cell stored 0, so the two cases can be told
    /// apart.
    /// </summary>
    public int getItemCount_ByIndex(int idx)
    {
        if (idx >= 0 && idx < 5)
        {
            return this.ItemCount_[idx];
        }
        return -1;
    }

    public int GetItemFemaleId_Count()
    {
        return 5;
    }

    public int getItemFemaleId_ByIndex(int idx)
    {
        if (idx >= 0 && idx < 5)
        {
            return this.ItemFemaleId_[idx];
        }
        return -1;
    }

    public int GetItemMaleId_Count()
    {
        return 5;
    }

    public int getItemMaleId_ByIndex(int idx)
    {
        if (idx >= 0 && idx < 5)
        {
            return this.ItemMaleId_[idx];
        }
        return -1;
    }

    public static void SetLoadFileCallback(LoadFileCallback callback)
    {
        // Delegate.Combine chains each registered callback, and all of them run once on the first
        // load.
        loadFileCallback = (LoadFileCallback) Delegate.Combine(loadFileCallback, callback);
    }
}
