/*
 * Holds status effect rules per row: type and subtype, a logic id, timing values, a trigger rate,
 * mutex grouping, dispel and notice flags, stack and count limits, and twenty integer logic
 * parameters. Load reads 38 columns, skipping column 1, and indexes the record by Id when every
 * cell parses. Lookups run the registered load callbacks once before the first read. The parameter
 * getters give bounds-checked access to the twenty slots.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using hcore;

public class Table_Impact:Table
{
    // 获取id
    [TableMemberAttribute(0,true,false)]
    public int Id;
    // 获取Name
    [TableMemberAttribute(2,false,false)]
    public string Name;
    // 获取影响类型
    [TableMemberAttribute(3,false,false)]
    public int ImpactType;
    // 获取影响子类型
    [TableMemberAttribute(4,false,false)]
    public int ImpactSubType;
    // 获取对应的Logic的Id
    [TableMemberAttribute(5,false,false)]
    public int LogicID;
    // 获取目标类型
    [TableMemberAttribute(6,false,false)]
    public int TargetType;
    // 获取延迟时间
    [TableMemberAttribute(7,false,false)]
    public int DelayTime;
    // 获取持续时间
    [TableMemberAttribute(8,false,false)]
    public int ContinueTime;
    // 获取间隔时间
    [TableMemberAttribute(9,false,false)]
    public int Interval;
    // 获取触发概率
    [TableMemberAttribute(10,false,false)]
    public int Rate;
    // 获取淡出规则
    [TableMemberAttribute(11,false,false)]
    public int FadeOutRule;
    // 获取互斥集合ID
    [TableMemberAttribute(12,false,false)]
    public int MutexCollectionId;
    // 获取互斥优先权值
    [TableMemberAttribute(13,false,false)]
    public int MutexPriority;
    // 获取是否可被驱散
    [TableMemberAttribute(14,false,false)]
    public bool IsCanBeDispel;
    // 获取是否需要通知玩家
    [TableMemberAttribute(15,false,false)]
    public bool IsNeedNoticeClient;
    // 获取最大叠加层数
    [TableMemberAttribute(16,false,false)]
    public int MaxOverlayCount;
    // 获取最大作用次数
    [TableMemberAttribute(17,false,false)]
    public int MaxImpactCount;
    // 逻辑参数值1
    public int[] ParamValue_ = new int[20];

    /// <summary>
    /// Needs at least 38 columns (0 through 37); a shorter row throws at the first missing index,
    /// the catch logs it, and nothing is stored. Empty cells leave ints at 0 and flags at false.
    /// </summary>
    public void Load(List<string> columns)
    {
        try
        {
            if (columns[0] != "")
            {
                Id = int.Parse(columns[0]);
            }
            // Column 1 is not read; Name comes from column 2.
            Name =  columns[2] ;
            if (columns[3] != "")
            {
                ImpactType = int.Parse(columns[3]);
            }
            if (columns[4] != "")
            {
                ImpactSubType = int.Parse(columns[4]);
            }
            if (columns[5] != "")
            {
                LogicID = int.Parse(columns[5]);
            }
            if (columns[6] != "")
            {
                TargetType = int.Parse(columns[6]);
            }
            if (columns[7] != "")
            {
                // Timing cells are parsed as whole integers, so a value such as "1.5" throws and
                // drops the row.
                DelayTime = int.Parse(columns[7]);
            }
            if (columns[8] != "")
            {
                ContinueTime = int.Parse(columns[8]);
            }
            if (columns[9] != "")
            {
                Interval = int.Parse(columns[9]);
            }
            if (columns[10] != "")
            {
                Rate = int.Parse(columns[10]);
            }
            if (columns[11] != "")
            {
                FadeOutRule = int.Parse(columns[11]);
            }
            if (columns[12] != "")
            {
                MutexCollectionId = int.Parse(columns[12]);
            }
            if (columns[13] != "")
            {
                MutexPriority = int.Parse(columns[13]);
            }
            if (columns[14] != "")
            {
                // Only "1" counts as true for the two flags.
                IsCanBeDispel = int.Parse(columns[14]) == 1;
            }
            if (columns[15] != "")
            {
                IsNeedNoticeClient = int.Parse(columns[15]) == 1;
            }
            if (columns[16] != "")
            {
                MaxOverlayCount = int.Parse(columns[16]);
            }
            if (columns[17] != "")
            {
                MaxImpactCount = int.Parse(columns[17]);
            }
            // Parameter slot i comes from column 18 + i; for example, slot 5 comes from column 23
            // and slot 19 from column 37. An empty cell leaves the slot at 0.
            if (columns[18] != "")
            {
                ParamValue_[0]= int.Parse(columns[18]);
            }
            if (columns[19] != "")
            {
                ParamValue_[1]= int.Parse(columns[19]);
            }
            if (columns[20] != "")
            {
                ParamValue_[2]= int.Parse(columns[20]);
            }
            if (columns[21] != "")
            {
                ParamValue_[3]= int.Parse(columns[21]);
            }
            if (columns[22] != "")
            {
                ParamValue_[4]= int.Parse(columns[22]);
            }
            if (columns[23] != "")
            {
                ParamValue_[5]= int.Parse(columns[23]);
            }
            if (columns[24] != "")
            {
                ParamValue_[6]= int.Parse(columns[24]);
            }
            if (columns[25] != "")
            {
                ParamValue_[7]= int.Parse(columns[25]);
            }
            if (columns[26] != "")
            {
                ParamValue_[8]= int.Parse(columns[26]);
            }
            if (columns[27] != "")
            {
                ParamValue_[9]= int.Parse(columns[27]);
            }
            if (columns[28] != "")
            {
                ParamValue_[10]= int.Parse(columns[28]);
            }
            if (columns[29] != "")
            {
                ParamValue_[11]= int.Parse(columns[29]);
            }
            if (columns[30] != "")
            {
                ParamValue_[12]= int.Parse(columns[30]);
            }
            if (columns[31] != "")
            {
                ParamValue_[13]= int.Parse(columns[31]);
            }
            if (columns[32] != "")
            {
                ParamValue_[14]= int.Parse(columns[32]);
            }
            if (columns[33] != "")
            {
                ParamValue_[15]= int.Parse(columns[33]);
            }
            if (columns[34] != "")
            {
                ParamValue_[16]= int.Parse(columns[34]);
            }
            if (columns[35] != "")
            {
                ParamValue_[17]= int.Parse(columns[35]);
            }
            if (columns[36] != "")
            {
                ParamValue_[18]= int.Parse(columns[36]);
            }
            if (columns[37] != "")
            {
                ParamValue_[19]= int.Parse(columns[37]);
            }

            // The record is added last, so a row that failed on any cell is not indexed. A row
            // that repeats an Id already present is also not indexed, and the first record keeps
            // that Id.
            table.Add(Id, this);
            
        }
        catch (Exception _)
        {
            // The logged Id is the value parsed before the failure, or 0 if column 0 failed.
            LogSystem<LogicLog>.Error("load ./PublicTables/impact/Impact.txt :" +Id + "failed!", new object[0]);
        }
    }
    private static Dictionary <int,Table_Impact> table = new Dictionary<int, Table_Impact>();
    private static bool _LoadCompleted = false;
    public static void SetLoaded()
    {
        _LoadCompleted = true;
    }
    public static void Clear()
    {
    	// Only rows are dropped; the loaded flag stays set, so lookups do not reload.
    	table.Clear();
    }
    public static Table_Impact getById(int  key)
    {
       
        // Setting the flag before the call keeps a lookup made inside a callback from reloading,
        // and a callback that throws is not run again.
        if (!_LoadCompleted && null != loadFileCallBack)
        {
            _LoadCompleted = true;
            loadFileCallBack();
        }
       
        Table_Impact value;
        if (table.TryGetValue(key, out value))
        { 
            return value;
        }
        return null;
    }
    public static Dictionary <int,Table_Impact> getIdMap()
    {
        if (!_LoadCompleted && null != loadFileCallBack)
        {
            _LoadCompleted = true;
            loadFileCallBack();
        }
        // Returns the live dictionary; changes a caller makes show up in getById.
        return table;
    }
    
    // 逻辑参数值1
    public int GetParamValue_Count()
    {
        // Fixed at the array size of 20, however many cells were filled.
        return 20;
    }
    // 逻辑参数值1
    public int getParamValue_ByIndex(int idx)
    {
        // Indexes outside 0..19 return -1, which a row can also hold, so -1 alone does not mean
        // out of range.
        if (idx >= 0 && idx< 20)
        {
            return ParamValue_[idx];
        }
        return -1;
    }
    // 初始化加载触发的回调函数，用来保证加载时机
	private static LoadFileCallback loadFileCallBack;
    public static void SetLoadFileCallback(LoadFileCallback callback)
    {
        // Callbacks accumulate in one delegate and all run, in registration order, on the first
        // lookup.
        loadFileCallBack += callback;
    }
}
