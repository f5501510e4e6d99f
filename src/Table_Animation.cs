/*
 * Turns one text row per animation into a Table_Animation record and keeps every record that
 * parses completely in a static map keyed by Id. Load parses a row and adds the record. getById
 * and getIdMap run the registered load callbacks once, before their first lookup, and SetLoaded
 * marks the table as filled so that step is skipped. The six start effects and their auto-end
 * flags come from interleaved columns and are read through index accessors that return -1 or false
 * outside 0..5. Clear empties the map but leaves the loaded flag as it is.
 */
using System;
using System.Collections.Generic;
using client_tools;
using XLS;

//*************************************************************
//Animation表数据导出类。
//*************************************************************



public class Table_Animation : Table
{
    [TableMember(0, true, false)]
    public int Id;
    [TableMember(2, false, false)]
    public string AinmName;
    [TableMember(3, false, false)]
    public int Layer;
    [TableMember(4, false, false)]
    public int WrapMode;
    [TableMember(5, false, false)]
    public float Speed;
    [TableMember(6, false, false)]
    public float TransitTime;
    [TableMember(7, false, false)]
    public int LoopTimes;
    [TableMember(8, false, false)]
    public int LoopOverAnimId;
    [TableMember(9, false, false)]
    public bool IsCanBreak;
    /// <summary>
    /// No TableMember attribute here. Load fills both arrays from columns 10 to 21: slot i takes
    /// StartEffect from column 10+2i and this flag from column 11+2i.
    /// </summary>
    public bool[] IsStartEffectAutoEnd = new bool[6];
    public int[] StartEffect = new int[6];
    [TableMember(22, false, false)]
    public int EndEffect;
    [TableMember(23, false, false)]
    public int NextAnimId;
    [TableMember(24, false, false)]
    public int SoundID;
    [TableMember(25, false, false)]
    public bool IsSkillAnim;
    [TableMember(26, false, false)]
    public int CameraRockRate;
    [TableMember(27, false, false)]
    public int CameraRockID;


    /// <summary>
    /// Parses one row by column index, and column 1 is never read. An empty numeric cell leaves the
    /// field at its current value, while a non-numeric one throws. The record is added to the map
    /// only at the end. A parse failure, a row too short for index 27, or an Id already in the map
    /// therefore drops the row and logs it.
    /// </summary>
    public void Load(List<string> columns)
    {

        try
        {
            if (columns[0] != "")
            {
                this.Id = System.Int32.Parse(columns[0]);
            }
            // Strings are copied without an empty check, so a blank cell yields an empty string,
            // not null.
            this.AinmName = columns[2];
            if (columns[3] != "")
            {
                this.Layer = System.Int32.Parse(columns[3]);
            }
            if (columns[4] != "")
            {
                this.WrapMode = System.Int32.Parse(columns[4]);
            }
            if (columns[5] != "")
            {
                this.Speed = (float)System.Double.Parse(columns[5]);
            }
            if (columns[6] != "")
            {
                this.TransitTime = (float)System.Double.Parse(columns[6]);
            }
            if (columns[7] != "")
            {
                this.LoopTimes = System.Int32.Parse(columns[7]);
            }
            if (columns[8] != "")
            {
                this.LoopOverAnimId = System.Int32.Parse(columns[8]);
            }
            if (columns[9] != "")
            {
                // A flag is true only for the exact value 1; 0, 2 or -1 all give false.
                this.IsCanBreak = (1 == System.Int32.Parse(columns[9]));
            }
            if (columns[10] != "")
            {
                this.StartEffect[0] = (System.Int32.Parse(columns[10]));
            }
            if (columns[11] != "")
            {
                this.IsStartEffectAutoEnd[0] = (1 == System.Int32.Parse(columns[11]));
            }

            // Pair 1 reads columns 12 and 13, and the pattern continues up to pair 5 at columns 20
            // and 21.
            if (columns[12] != "")
            {
                this.StartEffect[1] = (System.Int32.Parse(columns[12]));
            }
            if (columns[13] != "")
            {
                this.IsStartEffectAutoEnd[1] = (1 == System.Int32.Parse(columns[13]));
            }

            if (columns[14] != "")
            {
                this.StartEffect[2] = (System.Int32.Parse(columns[14]));
            }
            if (columns[15] != "")
            {
                this.IsStartEffectAutoEnd[2] = (1 == System.Int32.Parse(columns[15]));
            }

            if (columns[16] != "")
            {
                this.StartEffect[3] = (System.Int32.Parse(columns[16]));
            }
            if (columns[17] != "")
            {
                this.IsStartEffectAutoEnd[3] = (1 == System.Int32.Parse(columns[17]));
            }

            if (columns[18] != "")
            {
                this.StartEffect[4] = (System.Int32.Parse(columns[18]));
            }
            if (columns[19] != "")
            {
                this.IsStartEffectAutoEnd[4] = (1 == System.Int32.Parse(columns[19]));
            }

            if (columns[20] != "")
            {
                this.StartEffect[5] = (System.Int32.Parse(columns[20]));
            }
            if (columns[21] != "")
            {
                this.IsStartEffectAutoEnd[5] = (1 == System.Int32.Parse(columns[21]));
            }

            if (columns[22] != "")
            {
                this.EndEffect = System.Int32.Parse(columns[22]);
            }
            if (columns[23] != "")
            {
                this.NextAnimId = System.Int32.Parse(columns[23]);
            }
            if (columns[24] != "")
            {
                this.SoundID = System.Int32.Parse(columns[24]);
            }
            if (columns[25] != "")
            {
                this.IsSkillAnim = (1 == System.Int32.Parse(columns[25]));
            }
            if (columns[26] != "")
            {
                this.CameraRockRate = int.Parse(columns[26]);
            }
            if (columns[27] != "")
            {
                this.CameraRockID = int.Parse(columns[27]);
            }
            // Dictionary.Add throws on a duplicate Id, which lands in the catch below. An empty Id
            // cell leaves Id at its prior value, which is 0 for a new record.
            dicTable.Add(this.Id, this);
        }
        catch (System.Exception e)
        {
            // The Id in the message is whatever Id held when the exception was thrown.
            hcore.LogSystem<LogicLog>.Error("load ./ClientTables/Animation.txt :" + Id + "failed!");
        }
    }


    /// <summary>
    /// Marks the table as filled, so getById and getIdMap no longer invoke the callback.
    /// </summary>
    public static void SetLoaded()
    {
        s_bLoaded = true;
    }


    /// <summary>
    /// Only the map is emptied. After a lazy load s_bLoaded stays true, so later lookups return
    /// null or an empty map instead of triggering the callback again.
    /// </summary>
    public static void Clear()
    {
        dicTable.Clear();
    }


    private static bool s_bLoaded = false;
    private static LoadFileCallback LoadFileCB;
    private static Dictionary<int, Table_Animation> dicTable = new Dictionary<int, Table_Animation>();


    /// <summary>
    ///  Id/表数据
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static Table_Animation getById(int key)
    {
        // The flag is set before the callback runs, so a lookup made from inside the callback does
        // not call it again. With no callback registered the flag stays false, and the next call
        // tries again.
        if (!s_bLoaded && null != LoadFileCB)
        {
            s_bLoaded = true;
            LoadFileCB();
        }
 
        Table_Animation result;
        if (dicTable.TryGetValue(key, out result))
            return result;

        return null;
    }

    /// <summary>
    /// Returns the live map itself, so changes a caller makes to it affect every later lookup.
    /// </summary>
    public static Dictionary<int, Table_Animation> getIdMap()
    {
        if (!s_bLoaded && null != LoadFileCB)
        {
            s_bLoaded = true;
            LoadFileCB();
        }
 

        return dicTable;
    }


    /// <summary>
    /// Hard-coded to the array length, 6.
    /// </summary>
    public int GetIsStartEffectAutoEndCount()
    {
        return 6;
    }
    public bool getIsStartEffectAutoEndByIndex(int idx)
    {
        if (idx >= 0 && idx < this.GetIsStartEffectAutoEndCount())
        {
            return IsStartEffectAutoEnd[idx];
        }
        return false;
    }

    public int GetStartEffectCount()
    {
        return 6;
    }

    /// <summary>
    /// Out-of-range indexes such as 6 or -1 return -1. An in-range slot whose cell was empty
    /// returns 0.
    /// </summary>
    public int getStartEffectByIndex(int idx)
    {
        if (idx >= 0 && idx < this.GetStartEffectCount())
        {
            return StartEffect[idx];
        }
        return -1;
    }

    /// <summary>
    /// Callbacks are combined with +=, so registering the same callback twice makes it run twice on
    /// the lazy load.
    /// </summary>
    public static void SetLoadFileCallback(LoadFileCallback callback)
    {
        LoadFileCB += callback;
    }
}
