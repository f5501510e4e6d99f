/*
 * Loads per-id hit timing rows, each a description plus fifteen float times taken from columns 2
 * to 16 into HitTime. Records are stored by Id in a static map. getById and getIdMap fill that map
 * by invoking the registered callback once, and getHitTimeByIndex gives bounded access to the
 * times.
 */
using System;
using System.Collections.Generic;
using client_tools;
using XLS;
 



//*************************************************************
//角色受击表动画播放设置表数据导出类。
//*************************************************************



public class Table_ClientHitInfo : Table
{
    [TableMember(0, true, false)]
    public int Id;
    [TableMember(1, false, false)]
    public string Dec;
    /// <summary>
    /// HitTime[i] comes from column i+2, so HitTime[12] is read from column 14. Slots whose cell is
    /// empty stay 0.
    /// </summary>
    public float[] HitTime = new float[15];


    /// <summary>
    /// Needs at least 17 cells. A shorter row throws on the first missing index and is logged and
    /// left out of the map, as is a row with an unparsable number or a repeated Id. Times parsed
    /// before the failure stay on the discarded record.
    /// </summary>
    public void Load(List<string> columns)
    {

        try
        {
            if (columns[0] != "")
            {
                this.Id = System.Int32.Parse(columns[0]);
            }
            this.Dec = (columns[1]);
            if (columns[2] != "")
            {
                this.HitTime[0] = (float)System.Double.Parse(columns[2]);
            }
            if (columns[3] != "")
            {
                this.HitTime[1] = (float)System.Double.Parse(columns[3]);
            }
            if (columns[4] != "")
            {
                this.HitTime[2] = (float)System.Double.Parse(columns[4]);
            }
            if (columns[5] != "")
            {
                this.HitTime[3] = (float)System.Double.Parse(columns[5]);
            }
            if (columns[6] != "")
            {
                this.HitTime[4] = (float)System.Double.Parse(columns[6]);
            }
            if (columns[7] != "")
            {
                this.HitTime[5] = (float)System.Double.Parse(columns[7]);
            }
            if (columns[8] != "")
            {
                this.HitTime[6] = (float)System.Double.Parse(columns[8]);
            }
            if (columns[9] != "")
            {
                this.HitTime[7] = (float)System.Double.Parse(columns[9]);
            }
            if (columns[10] != "")
            {
                this.HitTime[8] = (float)System.Double.Parse(columns[10]);
            }
            if (columns[11] != "")
            {
                this.HitTime[9] = (float)System.Double.Parse(columns[11]);
            }
            if (columns[12] != "")
            {
                this.HitTime[10] = (float)System.Double.Parse(columns[12]);
            }
            if (columns[13] != "")
            {
                this.HitTime[11] = (float)System.Double.Parse(columns[13]);
            }
            if (columns[14] != "")
            {
                this.HitTime[12] = (float)System.Double.Parse(columns[14]);

            }
            if (columns[15] != "")
            {
                this.HitTime[13] = (float)System.Double.Parse(columns[15]);
            }
            if (columns[16] != "")
            {
                this.HitTime[14] = (float)System.Double.Parse(columns[16]);
            }
            // An empty Id cell keeps Id's prior value, which is 0 for a new record. Two such rows
            // collide here, and the second is logged.
            dicTable.Add(this.Id, this);
        }
        catch (System.Exception e)
        {
            hcore.LogSystem<LogicLog>.Error("load ./ClientTables/ClientHitInfo.txt :" + Id + "failed!");
        }
    }


    public static void SetLoaded()
    {
        s_bLoaded = true;
    }


    /// <summary>
    /// Empties the map only, and s_bLoaded keeps its value.
    /// </summary>
    public static void Clear()
    {
        dicTable.Clear();
    }


    private static bool s_bLoaded = false;
    private static LoadFileCallback LoadFileCB;
    private static Dictionary<int, Table_ClientHitInfo> dicTable = new Dictionary<int, Table_ClientHitInfo>();


    /// <summary>
    ///  Id/表数据
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static Table_ClientHitInfo getById(int key)
    {
        // Raising the flag first keeps a lookup inside the callback from triggering it again.
        // Without a callback nothing changes, and a later call retries.
        if (!s_bLoaded && null != LoadFileCB)
        {
            s_bLoaded = true;
            LoadFileCB();
        }
 
        Table_ClientHitInfo result;
        if (dicTable.TryGetValue(key, out result))
            return result;

        return null;
    }

    public static Dictionary<int, Table_ClientHitInfo> getIdMap()
    {
        if (!s_bLoaded && null != LoadFileCB)
        {
            s_bLoaded = true;
            LoadFileCB();
        }
 

        return dicTable;
    }


 
    public int GetHitTimeCount()
    {
        return 15;
    }
    /// <summary>
    /// Out-of-range indexes such as 15 return 0f, which is also the value of an unset slot.
    /// </summary>
    public float getHitTimeByIndex(int idx)
    {
        if (idx >= 0 && idx < this.GetHitTimeCount())
        {
            return HitTime[idx];
        }
        return 0f;
    }
 
    /// <summary>
    /// Callbacks are chained with +=, and all of them run on the first lazy load.
    /// </summary>
    public static void SetLoadFileCallback(LoadFileCallback callback)
    {
        LoadFileCB += callback;
    }
}
