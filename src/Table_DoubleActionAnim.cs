/*
 * Loads rows of six animation ids (a start, idle and walk id for each of two roles) into
 * Table_DoubleActionAnim records keyed by Id. getById and getIdMap invoke the registered callback
 * once, before their first lookup, to fill the static map. SetLoaded suppresses that step, and
 * Clear empties the map.
 */
using System;
using System.Collections.Generic;
using client_tools;
using XLS;
 



//*************************************************************
//DoubleActionAnim表数据导出类。
//*************************************************************



public class Table_DoubleActionAnim : Table
{
    [TableMember(0, true, false)]
    public int Id;
    [TableMember(2, false, false)]
    public int LeaderStartAnimId;
    [TableMember(3, false, false)]
    public int MemberStartAnimId;
    [TableMember(4, false, false)]
    public int LeaderIdleAnimId;
    [TableMember(5, false, false)]
    public int MemberIdleAnimId;
    [TableMember(6, false, false)]
    public int LeaderWalkAnimId;
    [TableMember(7, false, false)]
    public int MemberWalkAnimId;


    /// <summary>
    /// Reads column 0 and columns 2 to 7, ignoring column 1. An empty cell leaves the id at its
    /// current value, which is 0 for a new record. A short row, a non-numeric cell or a repeated Id
    /// is logged and not stored.
    /// </summary>
    public void Load(List<string> columns)
    {

        try
        {
            if (columns[0] != "")
            {
                this.Id = System.Int32.Parse(columns[0]);
            }
            if (columns[2] != "")
            {
                this.LeaderStartAnimId = (System.Int32.Parse(columns[2]));
            }
            if (columns[3] != "")
            {
                this.MemberStartAnimId = (System.Int32.Parse(columns[3]));
            }
            if (columns[4] != "")
            {
                this.LeaderIdleAnimId = (System.Int32.Parse(columns[4]));
            }
            if (columns[5] != "")
            {
                this.MemberIdleAnimId = (System.Int32.Parse(columns[5]));
            }
            if (columns[6] != "")
            {
                this.LeaderWalkAnimId = (System.Int32.Parse(columns[6]));
            }
            if (columns[7] != "")
            {
                this.MemberWalkAnimId = (System.Int32.Parse(columns[7]));

            }
			// Dictionary.Add throws on a repeated Id, and the catch below logs it.
			dicTable.Add(this.Id, this);
        }
        catch (System.Exception e)
        {
            hcore.LogSystem<LogicLog>.Error("load ./ClientTables/DoubleActionAnim.txt :" + Id + "failed!");
        }
    }


    public static void SetLoaded()
    {
        s_bLoaded = true;
    }


    /// <summary>
    /// Only empties the map. Because s_bLoaded is not reset, lookups afterwards do not reload.
    /// </summary>
    public static void Clear()
    {
        dicTable.Clear();
    }


    private static bool s_bLoaded = false;
    private static LoadFileCallback LoadFileCB;
    private static Dictionary<int, Table_DoubleActionAnim> dicTable = new Dictionary<int, Table_DoubleActionAnim>();


    /// <summary>
    ///  Id/表数据
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static Table_DoubleActionAnim getById(int key)
    {
        // The flag is set before the callback, so a nested lookup inside the callback sees the
        // table as loaded.
        if (!s_bLoaded && null != LoadFileCB)
        {
            s_bLoaded = true;
            LoadFileCB();
        }
 
        Table_DoubleActionAnim result;
        if (dicTable.TryGetValue(key, out result))
            return result;

        return null;
    }

    /// <summary>
    /// Returns the shared map itself, not a copy.
    /// </summary>
    public static Dictionary<int, Table_DoubleActionAnim> getIdMap()
    {
        if (!s_bLoaded && null != LoadFileCB)
        {
            s_bLoaded = true;
            LoadFileCB();
        }
 

        return dicTable;
    }


    public static void SetLoadFileCallback(LoadFileCallback callback)
    {
        // += chains callbacks, and all registered ones run in order on the lazy load.
        LoadFileCB += callback;
    }
}
