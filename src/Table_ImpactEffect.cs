/*
 * Holds display data for status effects per row: name, icon, flags and priorities for two icon
 * bars, and two effect ids. Load reads column 0 and columns 2 to 9, skipping column 1, and indexes
 * the record by Id. Lookups run the registered load callbacks once before the first read and
 * return null for unknown ids.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using hcore;

public class Table_ImpactEffect:Table
{
    // 获取id
    [TableMemberAttribute(0,true,false)]
    public int Id;
    // 获取状态效果名称
    [TableMemberAttribute(2,false,false)]
    public string Name;
    // 获取状态图标
    [TableMemberAttribute(3,false,false)]
    public string ImpactIcon;
    // 获取常驻图标
    [TableMemberAttribute(4,false,false)]
    public bool IsIconAwaysShow;
    // 获取状态栏优先显示权重
    [TableMemberAttribute(5,false,false)]
    public int TarIconProi;
    // 获取个人栏优先显示权重
    [TableMemberAttribute(6,false,false)]
    public int SelfIconProi;
    // 获取激活光效Id
    [TableMemberAttribute(7,false,false)]
    public int ActiveEffectId;
    // 获取影响光效Id
    [TableMemberAttribute(8,false,false)]
    public int EffectionEffectId;
    // 获取影响光效Id是否渐隐移除
    [TableMemberAttribute(9,false,false)]
    public int IsRemoveEffectFadeOut;

    /// <summary>
    /// Name and ImpactIcon are copied as text; other cells are parsed as ints, and empty cells stay
    /// at 0 or false. Only "1" makes IsIconAwaysShow true.
    /// </summary>
    public void Load(List<string> columns)
    {
        try
        {
            if (columns[0] != "")
            {
                Id = int.Parse(columns[0]);
            }
            Name =  columns[2] ;
            ImpactIcon =  columns[3] ;
            if (columns[4] != "")
            {
                IsIconAwaysShow = int.Parse(columns[4]) == 1;
            }
            if (columns[5] != "")
            {
                TarIconProi = int.Parse(columns[5]);
            }
            if (columns[6] != "")
            {
                SelfIconProi = int.Parse(columns[6]);
            }
            if (columns[7] != "")
            {
                ActiveEffectId = int.Parse(columns[7]);
            }
            if (columns[8] != "")
            {
                EffectionEffectId = int.Parse(columns[8]);
            }
            if (columns[9] != "")
            {
                // This value stays an int rather than a flag, so any integer the cell holds, such
                // as 2, is kept as is.
                IsRemoveEffectFadeOut = int.Parse(columns[9]);
            }

            // Duplicate Ids and rows with a bad cell end in the catch and are not indexed; for a
            // duplicate, the first record stays.
            table.Add(Id, this);
            
        }
        catch (Exception _)
        {
            LogSystem<LogicLog>.Error("load ./PublicTables/impact/ImpactEffect.txt :" +Id + "failed!", new object[0]);
        }
    }
    private static Dictionary <int,Table_ImpactEffect> table = new Dictionary<int, Table_ImpactEffect>();
    private static bool _LoadCompleted = false;
    public static void SetLoaded()
    {
        _LoadCompleted = true;
    }
    public static void Clear()
    {
    	// The loaded flag stays set, so after Clear the lookups return null without reloading.
    	table.Clear();
    }
    public static Table_ImpactEffect getById(int  key)
    {
       
        // The flag is set before the callbacks run, so they run once even if they look up this
        // table.
        if (!_LoadCompleted && null != loadFileCallBack)
        {
            _LoadCompleted = true;
            loadFileCallBack();
        }
       
        Table_ImpactEffect value;
        if (table.TryGetValue(key, out value))
        { 
            return value;
        }
        return null;
    }
    public static Dictionary <int,Table_ImpactEffect> getIdMap()
    {
        if (!_LoadCompleted && null != loadFileCallBack)
        {
            _LoadCompleted = true;
            loadFileCallBack();
        }
        return table;
    }
    
    // 初始化加载触发的回调函数，用来保证加载时机
	private static LoadFileCallback loadFileCallBack;
    public static void SetLoadFileCallback(LoadFileCallback callback)
    {
        loadFileCallBack += callback;
    }
}
