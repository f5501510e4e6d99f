/*
 * Holds one visual effect definition per row and keeps a static id index of them. A loader outside
 * this class creates an instance and calls Load with the row's split columns. Load parses each
 * cell into a field and then registers the instance in the shared dictionary. getById and getIdMap
 * first run the registered load callbacks once, unless SetLoaded was called, so data appears on
 * first use. Clear empties the index but leaves the loaded flag set.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using hcore;

public class Table_Effect:Table
{
    // 获取主键
    [TableMemberAttribute(0,true,false)]
    public int Id;
    // 获取描述
    [TableMemberAttribute(1,false,false)]
    public string Name;
    // 获取特效名称
    [TableMemberAttribute(2,false,false)]
    public string EffectName;
    // 获取延迟播放时间
    [TableMemberAttribute(3,false,false)]
    public float DelayTime;
    // 获取播放结束后是否只是DeActive
    [TableMemberAttribute(4,false,false)]
    public bool IsOnlyDeactive;
    // 获取特效类型
    [TableMemberAttribute(5,false,false)]
    public byte EffectType;
    // 获取父摄节点名称, 如何填写是Path类的Parent字段
    [TableMemberAttribute(6,false,false)]
    public string ParentName;
    // 获取-1,无限制;10,场景对象的特效;11,场景对象的陷阱范围标识;20,所有生物都可以拥有;30,除了主角和宠物,其他所有生物都可以拥有;31,除了骑乘状态,其他所有生物都可以拥有该特效;32,除了骑乘状态和变身status,其他所有生物都可以拥有该特效;33,除了非骑乘状态和变身status,其他所有生物都可以拥有该特效;40,战斗小人特效
    [TableMemberAttribute(7,false,false)]
    public int FellowOwnerType;
    // 获取同时存在的最大拥有者数
    [TableMemberAttribute(8,false,false)]
    public int MaxOwnNum;
    // 获取可以被隐藏
    [TableMemberAttribute(9,false,false)]
    public bool IsCanHide;
    // 获取坐标偏移X
    [TableMemberAttribute(10,false,false)]
    public float X;
    // 获取坐标偏移Y
    [TableMemberAttribute(11,false,false)]
    public float Y;
    // 获取坐标偏移Z
    [TableMemberAttribute(12,false,false)]
    public float Z;
    // 获取旋转X
    [TableMemberAttribute(13,false,false)]
    public float RotationX;
    // 获取旋转Y
    [TableMemberAttribute(14,false,false)]
    public float RotationY;
    // 获取旋转Z
    [TableMemberAttribute(15,false,false)]
    public float RotationZ;
    // 获取播放次数,3006导出
    [TableMemberAttribute(16,false,false)]
    public int PlayTimes;
    // 获取播放时间,3006导出
    [TableMemberAttribute(17,false,false)]
    public float Duration;
    // 缩放比例是否和模型挂接点有关
    [TableMemberAttribute(18,false,false)]
    public bool IsNeedScaleByModel;
    // 获取音效ID
    [TableMemberAttribute(19,false,false)]
    public int SoundID;
    // 获取范围单体类型
    [TableMemberAttribute(20,false,false)]
    public int RangeEffectType;
    // 获取范围参数1
    public int[] RangeEffectPara = new int[2];

    /// <summary>
    /// Expects at least 23 columns in fixed order; a shorter row throws an index exception, which
    /// the catch turns into a log line. An empty cell skips parsing and leaves the field at its
    /// default (0, false, or the initial array value), so "" and "0" load the same for numeric
    /// columns.
    /// </summary>
    public void Load(List<string> columns)
    {
        try
        {
            // If column 0 is empty, Id stays 0 and the row registers under key 0.
            if (columns[0] != "")
            {
                Id = int.Parse(columns[0]);
            }
            Name =  columns[1] ;
            EffectName =  columns[2] ;
            if (columns[3] != "")
            {
                // float.Parse follows the current thread culture for the decimal separator.
                DelayTime = float.Parse(columns[3]);
            }
            if (columns[4] != "")
            {
                // Flags are stored as ints: only "1" gives true, "0" or "2" give false, and text
                // such as "true" throws and aborts the row.
                IsOnlyDeactive = int.Parse(columns[4]) == 1;
            }
            if (columns[5] != "")
            {
                EffectType = byte.Parse(columns[5]);
            }
            ParentName =  columns[6] ;
            if (columns[7] != "")
            {
                FellowOwnerType = int.Parse(columns[7]);
            }
            if (columns[8] != "")
            {
                MaxOwnNum = int.Parse(columns[8]);
            }
            if (columns[9] != "")
            {
                IsCanHide = int.Parse(columns[9]) == 1;
            }
            if (columns[10] != "")
            {
                X = float.Parse(columns[10]);
            }
            if (columns[11] != "")
            {
                Y = float.Parse(columns[11]);
            }
            if (columns[12] != "")
            {
                Z = float.Parse(columns[12]);
            }
            if (columns[13] != "")
            {
                RotationX = float.Parse(columns[13]);
            }
            if (columns[14] != "")
            {
                RotationY = float.Parse(columns[14]);
            }
            if (columns[15] != "")
            {
                RotationZ = float.Parse(columns[15]);
            }
            if (columns[16] != "")
            {
                PlayTimes = int.Parse(columns[16]);
            }
            if (columns[17] != "")
            {
                Duration = float.Parse(columns[17]);
            }
            if (columns[18] != "")
            {
                IsNeedScaleByModel = int.Parse(columns[18]) == 1;
            }
            if (columns[19] != "")
            {
                SoundID = int.Parse(columns[19]);
            }
            if (columns[20] != "")
            {
                RangeEffectType = int.Parse(columns[20]);
            }
            // The two range parameters have no column attribute; they come from columns 21 and 22
            // into slots 0 and 1.
            if (columns[21] != "")
            {
                RangeEffectPara[0]= int.Parse(columns[21]);
            }
            if (columns[22] != "")
            {
                RangeEffectPara[1]= int.Parse(columns[22]);
            }

            // Registration happens last, so a row that fails on any cell is not indexed, even
            // though its earlier fields were already set. A repeated Id makes Add throw, the catch
            // logs it, and the first record under that Id is kept.
            table.Add(Id, this);
            
        }
        catch (Exception _)
        {
            // The Id in the message is whatever was parsed before the failure, or 0 if column 0
            // itself failed.
            LogSystem<LogicLog>.Error("load ./PublicTables/Effect.txt :" +Id + "failed!", new object[0]);
        }
    }
    private static Dictionary <int,Table_Effect> table = new Dictionary<int, Table_Effect>();
    private static bool _LoadCompleted = false;
    /// <summary>
    /// Marks the table as loaded without running the callbacks, so later lookups use whatever rows
    /// the dictionary already holds.
    /// </summary>
    public static void SetLoaded()
    {
        _LoadCompleted = true;
    }
    /// <summary>
    /// Only the rows are dropped and _LoadCompleted keeps its value, so after Clear the lookups do
    /// not run the callbacks again and return null until rows are loaded once more.
    /// </summary>
    public static void Clear()
    {
    	table.Clear();
    }
    public static Table_Effect getById(int  key)
    {
       
        // The flag is set before the callbacks run, so a lookup made from inside a callback does
        // not start the load a second time, and a callback that throws is not retried.
        if (!_LoadCompleted && null != loadFileCallBack)
        {
            _LoadCompleted = true;
            loadFileCallBack();
        }
       
        Table_Effect value;
        if (table.TryGetValue(key, out value))
        { 
            return value;
        }
        // A missing key gives null rather than throwing.
        return null;
    }
    public static Dictionary <int,Table_Effect> getIdMap()
    {
        if (!_LoadCompleted && null != loadFileCallBack)
        {
            _LoadCompleted = true;
            loadFileCallBack();
        }
        // Returns the live dictionary, not a copy; changes a caller makes alter what getById sees.
        return table;
    }
    
    // 范围参数1
    public int GetRangeEffectParaCount()
    {
        return 2;
    }
    // 范围参数1
    public int getRangeEffectParaByIndex(int idx)
    {
        // Indexes outside 0..1 give -1, the same value a "-1" cell stores, so callers cannot tell
        // the two apart.
        if (idx >= 0 && idx< 2)
        {
            return RangeEffectPara[idx];
        }
        return -1;
    }
    // 初始化加载触发的回调函数，用来保证加载时机
	private static LoadFileCallback loadFileCallBack;
    public static void SetLoadFileCallback(LoadFileCallback callback)
    {
        // Callbacks combine into one multicast delegate, and each registered load runs in
        // registration order on the first lookup. Registering the same callback twice runs it
        // twice.
        loadFileCallBack += callback;
    }
}
