/*
 * Holds floating damage-number display settings, one Table_DamageBoard per Id. Each record carries
 * per-axis velocity and acceleration, show and fade times, two colour strings, and text-size
 * values with their delay and scale times. Load parses the rows into a static map, which is filled
 * lazily through the registered callback on the first getById or getIdMap. Columns 0 to 18 map
 * one-to-one to fields, and there are no array columns or index accessors.
 */
using System;
using System.Collections.Generic;
using client_tools;
using XLS;
 



//*************************************************************
//伤血面板表数据导出类。
//*************************************************************



public class Table_DamageBoard : Table
{
    [TableMember(0, true, false)]
    public int Id;
    [TableMember(1, false, false)]
    public string Name;
    [TableMember(2, false, false)]
    public int TextId;
    [TableMember(3, false, false)]
    public float VelocityX;
    [TableMember(4, false, false)]
    public float VelocityY;
    [TableMember(5, false, false)]
    public float AccelerationX;
    [TableMember(6, false, false)]
    public float AccelerationY;
    [TableMember(7, false, false)]
    public float ShowTime;
    [TableMember(8, false, false)]
    public float FadeTime;
    /// <summary>
    /// Colours are kept as the raw cell text; nothing here parses them.
    /// </summary>
    [TableMember(9, false, false)]
    public string TextColor;
    [TableMember(10, false, false)]
    public string OutlineColor;
    [TableMember(11, false, false)]
    public float TextSize;
    [TableMember(12, false, false)]
    public float ScaleDelayTime;
    [TableMember(13, false, false)]
    public float TextSizeMax;
    [TableMember(14, false, false)]
    public float ScalePlusTime;
    [TableMember(15, false, false)]
    public float TextSizeOver;
    [TableMember(16, false, false)]
    public float ScaleMinusTime;
    [TableMember(17, false, false)]
    public int MaxNum;
    /// <summary>
    /// Stored as an int rather than a flag, so any integer in the cell is kept unchanged.
    /// </summary>
    [TableMember(18, false, false)]
    public int Valid;


    /// <summary>
    /// Each numeric cell is parsed only when non-empty, so a blank cell keeps the field's current
    /// value. A blank TextColor or OutlineColor becomes an empty string. A row with fewer than 19
    /// cells, an unparsable number, or an Id already in the map throws before the Add and is logged
    /// instead of stored.
    /// </summary>
    public void Load(List<string> columns)
    {

        try
        {
            if (columns[0] != "")
            {
                this.Id = System.Int32.Parse(columns[0]);
            }
            this.Name = (columns[1]);
            if (columns[2] != "")
            {
                this.TextId = (System.Int32.Parse(columns[2]));
            }
            if (columns[3] != "")
            {
                this.VelocityX = (float)System.Double.Parse(columns[3]);
            }
            if (columns[4] != "")
            {
                this.VelocityY = (float)System.Double.Parse(columns[4]);
            }
            if (columns[5] != "")
            {
                this.AccelerationX = (float)System.Double.Parse(columns[5]);
            }
            if (columns[6] != "")
            {
                this.AccelerationY = (float)System.Double.Parse(columns[6]);
            }
            if (columns[7] != "")
            {
                this.ShowTime = (float)System.Double.Parse(columns[7]);
            }
            if (columns[8] != "")
            {
                this.FadeTime = (float)System.Double.Parse(columns[8]);
            }
            this.TextColor = (columns[9]);
            this.OutlineColor = (columns[10]);
            if (columns[11] != "")
            {
                this.TextSize = (float)System.Double.Parse(columns[11]);
            }
            if (columns[12] != "")
            {
                this.ScaleDelayTime = (float)System.Double.Parse(columns[12]);
            }
            if (columns[13] != "")
            {
                this.TextSizeMax = (float)System.Double.Parse(columns[13]);
            }
            if (columns[14] != "")
            {
                this.ScalePlusTime = (float)System.Double.Parse(columns[14]);
            }
            if (columns[15] != "")
            {
                this.TextSizeOver = (float)System.Double.Parse(columns[15]);
            }
            if (columns[16] != "")
            {
                this.ScaleMinusTime = (float)System.Double.Parse(columns[16]);
            }
            if (columns[17] != "")
            {
                this.MaxNum = System.Int32.Parse(columns[17]);
            }
            if (columns[18] != "")
            {
                this.Valid = (System.Int32.Parse(columns[18]));
            }
			// Because Add runs last, the map only holds rows that parsed completely.
			dicTable.Add(this.Id, this);
        }
        catch (System.Exception e)
        {
            // The logged Id is the value Id held when the exception was raised.
            hcore.LogSystem<LogicLog>.Error("load ./ClientTables/DamageBoard.txt :" + Id + "failed!");
        }
    }


    /// <summary>
    /// Calling this before any lookup means getById and getIdMap never invoke the callback.
    /// </summary>
    public static void SetLoaded()
    {
        s_bLoaded = true;
    }


    /// <summary>
    /// s_bLoaded is not reset, so later lookups see an empty map instead of reloading.
    /// </summary>
    public static void Clear()
    {
        dicTable.Clear();
    }


    private static bool s_bLoaded = false;
    private static LoadFileCallback LoadFileCB;
    private static Dictionary<int, Table_DamageBoard> dicTable = new Dictionary<int, Table_DamageBoard>();


    /// <summary>
    ///  Id/表数据
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static Table_DamageBoard getById(int key)
    {
        // The flag goes up before the callback, so nested lookups made within it do not recurse.
        if (!s_bLoaded && null != LoadFileCB)
        {
            s_bLoaded = true;
            LoadFileCB();
        }
 
        Table_DamageBoard result;
        if (dicTable.TryGetValue(key, out result))
            return result;

        return null;
    }

    /// <summary>
    /// Callers receive the live map, so edits to it are visible to every later lookup.
    /// </summary>
    public static Dictionary<int, Table_DamageBoard> getIdMap()
    {
        if (!s_bLoaded && null != LoadFileCB)
        {
            s_bLoaded = true;
            LoadFileCB();
        }
 

        return dicTable;
    }


    /// <summary>
    /// Callbacks accumulate, and all of them run on the first lazy lookup.
    /// </summary>
    public static void SetLoadFileCallback(LoadFileCallback callback)
    {
        LoadFileCB += callback;
    }
}
