/*
 * Holds interaction setups per row: a point count, a bind point name, a trigger radius and five
 * animation ids. Load reads ten columns, parses the non-empty cells and indexes the record by Id.
 * Lookups run the registered load callbacks once before the first read and return null for unknown
 * ids.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using hcore;

public class Table_InteractObj:Table
{
    // 获取ID
    [TableMemberAttribute(0,true,false)]
    public int Id;
    // 获取描述
    [TableMemberAttribute(1,false,false)]
    public string Desc;
    // 获取交互点数量
    [TableMemberAttribute(2,false,false)]
    public int InteractPointCount;
    // 获取交互点预制绑定点名称
    [TableMemberAttribute(3,false,false)]
    public string InteractBindPointName;
    // 获取交互点触发半径
    [TableMemberAttribute(4,false,false)]
    public float InteractRadius;
    // 交互动作ID
    public int[] InteractAnimId = new int[5];

    /// <summary>
    /// Needs at least 10 columns; the catch logs a short row or an unparsable cell, and the record
    /// is not stored. A repeated Id is handled the same way, and the first record stays.
    /// </summary>
    public void Load(List<string> columns)
    {
        try
        {
            if (columns[0] != "")
            {
                Id = int.Parse(columns[0]);
            }
            Desc =  columns[1] ;
            if (columns[2] != "")
            {
                InteractPointCount = int.Parse(columns[2]);
            }
            InteractBindPointName =  columns[3] ;
            if (columns[4] != "")
            {
                InteractRadius = float.Parse(columns[4]);
            }
            // Animation slot i comes from column 5 + i. All five slots are read whatever
            // InteractPointCount holds, and empty cells stay 0.
            if (columns[5] != "")
            {
                InteractAnimId[0]= int.Parse(columns[5]);
            }
            if (columns[6] != "")
            {
                InteractAnimId[1]= int.Parse(columns[6]);
            }
            if (columns[7] != "")
            {
                InteractAnimId[2]= int.Parse(columns[7]);
            }
            if (columns[8] != "")
            {
                InteractAnimId[3]= int.Parse(columns[8]);
            }
            if (columns[9] != "")
            {
                InteractAnimId[4]= int.Parse(columns[9]);
            }

            table.Add(Id, this);
            
        }
        catch (Exception _)
        {
            LogSystem<LogicLog>.Error("load ./PublicTables/component/InteractObj.txt :" +Id + "failed!", new object[0]);
        }
    }
    private static Dictionary <int,Table_InteractObj> table = new Dictionary<int, Table_InteractObj>();
    private static bool _LoadCompleted = false;
    public static void SetLoaded()
    {
        _LoadCompleted = true;
    }
    public static void Clear()
    {
    	// Clear leaves the loaded flag set, so later lookups find an empty table without
    	// reloading.
    	table.Clear();
    }
    public static Table_InteractObj getById(int  key)
    {
       
        // The flag is set first, so a lookup from within a callback does not reload.
        if (!_LoadCompleted && null != loadFileCallBack)
        {
            _LoadCompleted = true;
            loadFileCallBack();
        }
       
        Table_InteractObj value;
        if (table.TryGetValue(key, out value))
        { 
            return value;
        }
        return null;
    }
    public static Dictionary <int,Table_InteractObj> getIdMap()
    {
        if (!_LoadCompleted && null != loadFileCallBack)
        {
            _LoadCompleted = true;
            loadFileCallBack();
        }
        return table;
    }
    
    // 交互动作ID
    public int GetInteractAnimIdCount()
    {
        return 5;
    }
    // 交互动作ID
    public int getInteractAnimIdByIndex(int idx)
    {
        // Indexes outside 0..4 return -1, while an empty cell gives 0, not -1.
        if (idx >= 0 && idx< 5)
        {
            return InteractAnimId[idx];
        }
        return -1;
    }
    // 初始化加载触发的回调函数，用来保证加载时机
	private static LoadFileCallback loadFileCallBack;
    public static void SetLoadFileCallback(LoadFileCallback callback)
    {
        loadFileCallBack += callback;
    }
}
