/*
 * Reads camera shake settings rows into Table_CameraRock records keyed by Id, in a static map that
 * getById and getIdMap fill lazily through the registered callback the first time either is
 * called. Each record holds two timing values and six per-axis curve ids. It also holds three
 * field-depth value/time pairs from interleaved columns, read through index accessors that return
 * 0 out of range. SetLoaded suppresses the lazy load, and Clear empties the map without resetting
 * that state.
 */
using System;
using System.Collections.Generic;
using client_tools;
using XLS;
 



//*************************************************************
//CameraRock表数据导出类。
//*************************************************************



public class Table_CameraRock : Table
{
    [TableMember(0, true, false)]
    public int Id;
    [TableMember(1, false, false)]
    public string Desc;
    [TableMember(2, false, false)]
    public float NeedRockTime;
    [TableMember(3, false, false)]
    public float DelayTime;
    [TableMember(4, false, false)]
    public int PosXAnimCurveId;
    [TableMember(5, false, false)]
    public int PosYAnimCurveId;
    [TableMember(6, false, false)]
    public int PosZAnimCurveId;
    [TableMember(7, false, false)]
    public int RXAnimCurveId;
    [TableMember(8, false, false)]
    public int RYAnimCurveId;
    [TableMember(9, false, false)]
    public int RZAnimCurveId;
    /// <summary>
    /// Filled by Load rather than by attribute. Pair i takes FieldDepth from column 10+2i and
    /// FieldDepthTime from column 11+2i, so pair 2 reads columns 14 and 15.
    /// </summary>
    public float[] FieldDepth = new float[3];
    public float[] FieldDepthTime = new float[3];


    /// <summary>
    /// Parses columns 0 to 15, and an empty numeric cell keeps the field's current value. Any
    /// exception skips the final Add and logs the row, including a row shorter than 16 cells, a
    /// non-numeric value, or an Id already in the map.
    /// </summary>
    public void Load(List<string> columns)
    {

        try
        {
            if (columns[0] != "")
            {
                this.Id = System.Int32.Parse(columns[0]);
            }
            // Desc is copied as it is, so a blank cell becomes an empty string.
            this.Desc = (columns[1]);
            if (columns[2] != "")
            {
                this.NeedRockTime = (float)System.Double.Parse(columns[2]);
            }
            if (columns[3] != "")
            {
                this.DelayTime = (float)System.Double.Parse(columns[3]);
            }
            if (columns[4] != "")
            {
                this.PosXAnimCurveId = (System.Int32.Parse(columns[4]));
            }
            if (columns[5] != "")
            {
                this.PosYAnimCurveId = (System.Int32.Parse(columns[5]));
            }
            if (columns[6] != "")
            {
                this.PosZAnimCurveId = (System.Int32.Parse(columns[6]));
            }
            if (columns[7] != "")
            {
                this.RXAnimCurveId = (System.Int32.Parse(columns[7]));
            }
            if (columns[8] != "")
            {
                this.RYAnimCurveId = (System.Int32.Parse(columns[8]));
            }
            if (columns[9] != "")
            {
                this.RZAnimCurveId = (System.Int32.Parse(columns[9]));

            }
            if (columns[10] != "")
            {
                this.FieldDepth[0] = (float)System.Double.Parse(columns[10]);
            }
            if (columns[11] != "")
            {
                this.FieldDepthTime[0] = (float)System.Double.Parse(columns[11]);
            }
            if (columns[12] != "")
            {
                this.FieldDepth[1] = (float)System.Double.Parse(columns[12]);
            }
            if (columns[13] != "")
            {
                this.FieldDepthTime[1] = (float)System.Double.Parse(columns[13]);
            }
            if (columns[14] != "")
            {
                this.FieldDepth[2] = (float)System.Double.Parse(columns[14]);
            }
            if (columns[15] != "")
            {
                this.FieldDepthTime[2] = (float)System.Double.Parse(columns[15]);
            }
			// Add comes last, so a partly parsed record never enters the map. A duplicate Id
			// throws here and is logged.
			dicTable.Add(this.Id, this);
        }
        catch (System.Exception e)
        {
            hcore.LogSystem<LogicLog>.Error("load ./ClientTables/CameraRock.txt :" + Id + "failed!");
        }
    }


    public static void SetLoaded()
    {
        s_bLoaded = true;
    }


    /// <summary>
    /// Leaves s_bLoaded untouched, so once a lazy load has happened, lookups after Clear find
    /// nothing and do not reload.
    /// </summary>
    public static void Clear()
    {
        dicTable.Clear();
    }


    private static bool s_bLoaded = false;
    private static LoadFileCallback LoadFileCB;
    private static Dictionary<int, Table_CameraRock> dicTable = new Dictionary<int, Table_CameraRock>();


    /// <summary>
    ///  Id/表数据
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static Table_CameraRock getById(int key)
    {
        // s_bLoaded is raised before the callback, so a re-entrant lookup from inside the callback
        // does not recurse.
        if (!s_bLoaded && null != LoadFileCB)
        {
            s_bLoaded = true;
            LoadFileCB();
        }
 
        Table_CameraRock result;
        if (dicTable.TryGetValue(key, out result))
            return result;

        return null;
    }

    /// <summary>
    /// Returns the shared map, not a copy.
    /// </summary>
    public static Dictionary<int, Table_CameraRock> getIdMap()
    {
        if (!s_bLoaded && null != LoadFileCB)
        {
            s_bLoaded = true;
            LoadFileCB();
        }
 

        return dicTable;
    }


 
    public int GetFieldDepthCount()
    {
        return 3;
    }
    /// <summary>
    /// Out of range returns 0f, the same as an in-range slot whose cell was empty, so callers
    /// cannot tell the two apart.
    /// </summary>
    public float getFieldDepthByIndex(int idx)
    {
        if (idx >= 0 && idx < this.GetFieldDepthCount())
        {
            return FieldDepth[idx];
        }
        return 0f;
    }

    public int GetFieldDepthTimeCount()
    {
        return 3;
    }
    /// <summary>
    /// Follows the same rule as getFieldDepthByIndex, over the three time slots.
    /// </summary>
    public float getFieldDepthTimeByIndex(int idx)
    {
        if (idx >= 0 && idx < this.GetFieldDepthTimeCount())
        {
            return FieldDepthTime[idx];
        }
        return 0f;
    }
 
    /// <summary>
    /// Multiple registrations are chained, and all of them run on the lazy load.
    /// </summary>
    public static void SetLoadFileCallback(LoadFileCallback callback)
    {
        LoadFileCB += callback;
    }
}
