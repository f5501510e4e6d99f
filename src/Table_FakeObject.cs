/*
 * Holds camera framing values for each fake object row, indexed by id, with a lazy load through
 * the registered callbacks on the first lookup. Load parses six columns and leaves a field at its
 * default when its cell is empty. It adds the record last, so a failed or duplicate row is logged
 * and not stored.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using hcore;

public class Table_FakeObject:Table
{
    // 获取Id
    [TableMemberAttribute(0,true,false)]
    public int Id;
    // 获取式样
    [TableMemberAttribute(1,false,false)]
    public string Desc;
    // 获取镜头宽度
    [TableMemberAttribute(2,false,false)]
    public float FakeObjectWidth;
    // 获取镜头高度
    [TableMemberAttribute(3,false,false)]
    public float FakeObjectHeight;
    // 获取镜头倾角
    [TableMemberAttribute(4,false,false)]
    public float FakeObjectAngle;
    // 获取摄像机动画后角度
    [TableMemberAttribute(5,false,false)]
    public float CameraAngle;

    /// <summary>
    /// Column 1 is copied as text with no check. The four floats in columns 2 to 5 go through
    /// float.Parse, which reads the decimal separator of the current culture.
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
                FakeObjectWidth = float.Parse(columns[2]);
            }
            if (columns[3] != "")
            {
                FakeObjectHeight = float.Parse(columns[3]);
            }
            if (columns[4] != "")
            {
                FakeObjectAngle = float.Parse(columns[4]);
            }
            if (columns[5] != "")
            {
                CameraAngle = float.Parse(columns[5]);
            }

            table.Add(Id, this);
            
        }
        catch (Exception _)
        {
            LogSystem<LogicLog>.Error("load ./ClientTables/FakeObject.txt :" +Id + "failed!", new object[0]);
        }
    }
    private static Dictionary <int,Table_FakeObject> table = new Dictionary<int, Table_FakeObject>();
    private static bool _LoadCompleted = false;
    public static void SetLoaded()
    {
        _LoadCompleted = true;
    }
    public static void Clear()
    {
    	table.Clear();
    }
    public static Table_FakeObject getById(int  key)
    {
       
        // The flag is set before the callbacks run, so a nested lookup from inside a callback does
        // not reload.
        if (!_LoadCompleted && null != loadFileCallBack)
        {
            _LoadCompleted = true;
            loadFileCallBack();
        }
       
        Table_FakeObject value;
        if (table.TryGetValue(key, out value))
        { 
            return value;
        }
        return null;
    }
    public static Dictionary <int,Table_FakeObject> getIdMap()
    {
        if (!_LoadCompleted && null != loadFileCallBack)
        {
            _LoadCompleted = true;
            loadFileCallBack();
        }
        // The live dictionary is returned. Clear does not reset the loaded flag, so an emptied
        // table stays empty here.
        return table;
    }
    
    // 初始化加载触发的回调函数，用来保证加载时机
	private static LoadFileCallback loadFileCallBack;
    public static void SetLoadFileCallback(LoadFileCallback callback)
    {
        loadFileCallBack += callback;
    }
}
