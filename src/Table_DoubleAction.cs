/*
 * Reads paired-action rows into Table_DoubleAction records keyed by Id. Each record has a sort
 * value, two flags, a duration and four animation ids. The registered callback fills the map
 * lazily on the first lookup. The animation ids are read through getAnimIdByIndex, which returns
 * -1 outside 0..3.
 */
using System;
using System.Collections.Generic;
using client_tools;
using XLS;
 



//*************************************************************
//DoubleAction表数据导出类。
//*************************************************************



public class Table_DoubleAction : Table
{
    [TableMember(0, true, false)]
    public int Id;
    [TableMember(2, false, false)]
    public string Name;
    [TableMember(3, false, false)]
    public int Sort;
    [TableMember(4, false, false)]
    public bool IsFree;
    /// <summary>
    /// Not attributed: AnimId[i] comes from column 7+i, so columns 7 to 10 fill slots 0 to 3.
    /// </summary>
    public int[] AnimId = new int[4];
    [TableMember(5, false, false)]
    public int AnimDuration;
    [TableMember(6, false, false)]
    public bool CanLeaderWalk;


    /// <summary>
    /// Column 1 is skipped, and the flags are true only for the value 1. A row shorter than 11
    /// cells, a bad number or a repeated Id is logged and left out of the map. An empty numeric
    /// cell keeps the field's current value.
    /// </summary>
    public void Load(List<string> columns)
    {

        try
        {
            if (columns[0] != "")
            {
                this.Id = System.Int32.Parse(columns[0]);
            }
            this.Name = (columns[2]);
            if (columns[3] != "")
            {
                this.Sort = (System.Int32.Parse(columns[3]));
            }
            if (columns[4] != "")
            {
                this.IsFree = (1 == System.Int32.Parse(columns[4]));
            }
            if (columns[5] != "")
            {
                this.AnimDuration = (System.Int32.Parse(columns[5]));
            }
            if (columns[6] != "")
            {
                this.CanLeaderWalk = (1 == System.Int32.Parse(columns[6]));
            }
            if (columns[7] != "")
            {
                this.AnimId[0] = (System.Int32.Parse(columns[7]));
            }
            if (columns[8] != "")
            {
                this.AnimId[1] = (System.Int32.Parse(columns[8]));
            }
            if (columns[9] != "")
            {
                this.AnimId[2] = (System.Int32.Parse(columns[9]));
            }
            if (columns[10] != "")
            {
                this.AnimId[3] = (System.Int32.Parse(columns[10]));

            }
			// Add runs only after every column has parsed.
			dicTable.Add(this.Id, this);
        }
        catch (System.Exception e)
        {
            hcore.LogSystem<LogicLog>.Error("load ./PublicTables/DoubleAction.txt :" + Id + "failed!");
        }
    }


    public static void SetLoaded()
    {
        s_bLoaded = true;
    }


    /// <summary>
    /// Empties the map only; the loaded flag stays set, so no reload follows.
    /// </summary>
    public static void Clear()
    {
        dicTable.Clear();
    }


    private static bool s_bLoaded = false;
    private static LoadFileCallback LoadFileCB;
    private static Dictionary<int, Table_DoubleAction> dicTable = new Dictionary<int, Table_DoubleAction>();


    /// <summary>
    ///  Id/表数据
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static Table_DoubleAction getById(int key)
    {
        // Setting the flag first stops a lookup made inside the callback from calling it again.
        if (!s_bLoaded && null != LoadFileCB)
        {
            s_bLoaded = true;
            LoadFileCB();
        }
 
        Table_DoubleAction result;
        if (dicTable.TryGetValue(key, out result))
            return result;

        return null;
    }

    public static Dictionary<int, Table_DoubleAction> getIdMap()
    {
        if (!s_bLoaded && null != LoadFileCB)
        {
            s_bLoaded = true;
            LoadFileCB();
        }
 

        return dicTable;
    }


 
    public int GetAnimIdCount()
    {
        return 4;
    }
    /// <summary>
    /// Returns -1 out of range. An in-range slot with an empty cell returns 0.
    /// </summary>
    public int getAnimIdByIndex(int idx)
    {
        if (idx >= 0 && idx < this.GetAnimIdCount())
        {
            return AnimId[idx];
        }
        return -1;
    }
 
    /// <summary>
    /// Chains the callback with +=, so every registered callback runs on the lazy load.
    /// </summary>
    public static void SetLoadFileCallback(LoadFileCallback callback)
    {
        LoadFileCB += callback;
    }
}
