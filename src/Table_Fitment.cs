/*
 * Holds furniture rows with a model, size fixes, up to three customisable picture and colour
 * slots, and a link to a fake object row. Load fills the fields, then indexes the record twice: by
 * Id in table and by Catogery in catogeryMap, whose lists keep load order. getById, getIdMap and
 * getListByCatogery run the registered load callbacks once before the first read; the CatogeryMap
 * property checks the map's count instead. The FakeObject property resolves FakeObjectId through
 * Table_FakeObject and caches the result.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using hcore;

public class Table_Fitment:Table
{
    // 获取Id
    [TableMemberAttribute(0,true,false)]
    public int Id;
    // 获取类型
    [TableMemberAttribute(2,false,true)]
    public int Catogery;
    // 获取子类型
    [TableMemberAttribute(3,false,false)]
    public int TypeId;
    // 获取模型文件
    [TableMemberAttribute(4,false,false)]
    public string ResName;
    // 高度修正
    [TableMemberAttribute(5,false,false)]
    public float HeightFix;
    // 幻影物件Id
    [TableMemberAttribute(6,false,false)]
    public int FakeObjectId;
    // 模型和SKITLE的缩放比
    [TableMemberAttribute(7,false,false)]
    public float ModelScale;
    // 可定制贴图数量
    [TableMemberAttribute(8,false,false)]
    public int CustomPictureCount;
    // 可定制贴图位置1
    public string[] PicturePosName = new string[3];
    // 可定制贴图种类1
    public int[] PicturType = new int[3];
    // 可定制贴图数量
    [TableMemberAttribute(15,false,false)]
    public int CustomColorCount;
    // 可定制颜色位置1
    public string[] ColorPosName = new string[3];

    /// <summary>
    /// Column 1 is never read. Expects at least 19 columns. Text cells such as picture and colour
    /// positions are copied as they are, so an empty cell stays an empty string.
    /// </summary>
    public void Load(List<string> columns)
    {
        try
        {
            if (columns[0] != "")
            {
                Id = int.Parse(columns[0]);
            }
            if (columns[2] != "")
            {
                Catogery = int.Parse(columns[2]);
            }
            if (columns[3] != "")
            {
                TypeId = int.Parse(columns[3]);
            }
            ResName =  columns[4] ;
            if (columns[5] != "")
            {
                HeightFix = float.Parse(columns[5]);
            }
            if (columns[6] != "")
            {
                FakeObjectId = int.Parse(columns[6]);
            }
            if (columns[7] != "")
            {
                ModelScale = float.Parse(columns[7]);
            }
            if (columns[8] != "")
            {
                CustomPictureCount = int.Parse(columns[8]);
            }
            // Picture slots interleave position and type, so slot i uses columns 9+2i and 10+2i;
            // for example, slot 2 takes columns 13 and 14.
            PicturePosName[0] = columns[9];
            if (columns[10] != "")
            {
                PicturType[0] = int.Parse(columns[10]);
            }
            PicturePosName[1] = columns[11];
            if (columns[12] != "")
            {
                PicturType[1] = int.Parse(columns[12]);
            }
            PicturePosName[2] = columns[13];
            if (columns[14] != "")
            {
                PicturType[2] = int.Parse(columns[14]);
            }
            if (columns[15] != "")
            {
                CustomColorCount = int.Parse(columns[15]);
            }
            ColorPosName[0] = columns[16];
            ColorPosName[1] = columns[17];
            ColorPosName[2] = columns[18];

            // A duplicate Id throws here, before the category step, so the second row joins
            // neither index.
            table.Add(Id, this);
            // The first record of a category creates its list, and later records append in load
            // order.
            if(!catogeryMap.ContainsKey(Catogery))
            {
            	catogeryMap.Add(Catogery, new List<Table_Fitment>());
            }
            catogeryMap[Catogery].Add(this);
            
        }
        catch (Exception _)
        {
            LogSystem<LogicLog>.Error("load ./PublicTables/Fitment.txt :" +Id + "failed!", new object[0]);
        }
    }
    private static Dictionary <int,Table_Fitment> table = new Dictionary<int, Table_Fitment>();
    private static Dictionary <int,List<Table_Fitment> > catogeryMap = new Dictionary<int,  List<Table_Fitment>>();
    private static bool _LoadCompleted = false;
    public static void SetLoaded()
    {
        _LoadCompleted = true;
    }
    public static void Clear()
    {
    	table.Clear();
    	// Both indexes are emptied together, but the loaded flag stays set.
    	catogeryMap.Clear();
    }
    public static Table_Fitment getById(int  key)
    {
       
        if (!_LoadCompleted && null != loadFileCallBack)
        {
            _LoadCompleted = true;
            loadFileCallBack();
        }
       
        Table_Fitment value;
        if (table.TryGetValue(key, out value))
        { 
            return value;
        }
        return null;
    }
    public static Dictionary <int,Table_Fitment> getIdMap()
    {
        if (!_LoadCompleted && null != loadFileCallBack)
        {
            _LoadCompleted = true;
            loadFileCallBack();
        }
        return table;
    }
    public static List<Table_Fitment> getListByCatogery(int key)
    {
        if (!_LoadCompleted && null != loadFileCallBack)
        {
            _LoadCompleted = true;
            loadFileCallBack();
        }
       
        List<Table_Fitment> value;
        if (catogeryMap.TryGetValue(key, out value))
        { 
            return value;
        }
        // A missing category yields a fresh empty list, so changes to it do not reach catogeryMap.
        return new List<Table_Fitment>();
    }
    public static Dictionary<int, List<Table_Fitment>> CatogeryMap
    {
		get
		{
			// This getter checks the map's count rather than _LoadCompleted and never sets the
			// flag, so while the map stays empty every read runs the callbacks again.
			if(0 == catogeryMap.Count && null != loadFileCallBack)
			{
				loadFileCallBack();
			}
			return catogeryMap;
		}
	}
    
    // 可定制颜色位置1
    public int GetColorPosNameCount()
    {
        return 3;
    }
    // 可定制颜色位置1
    public string getColorPosNameByIndex(int idx)
    {
        if (idx >= 0 && idx< 3)
        {
            return ColorPosName[idx];
        }
        // Out of range gives an empty string, the same as an empty cell.
        return "";
    }
    // 可定制贴图种类1
    public int GetPicturTypeCount()
    {
        return 3;
    }
    // 可定制贴图种类1
    public int getPicturTypeByIndex(int idx)
    {
        if (idx >= 0 && idx< 3)
        {
            return PicturType[idx];
        }
        return -1;
    }
    // 可定制贴图位置1
    public int GetPicturePosNameCount()
    {
        return 3;
    }
    // 可定制贴图位置1
    public string getPicturePosNameByIndex(int idx)
    {
        if (idx >= 0 && idx< 3)
        {
            return PicturePosName[idx];
        }
        return "";
    }
    // 初始化加载触发的回调函数，用来保证加载时机
	private static LoadFileCallback loadFileCallBack;
    public static void SetLoadFileCallback(LoadFileCallback callback)
    {
        loadFileCallBack += callback;
    }
    // 获取 幻影物件Id外键对应Table_FakeObject
	private Table_FakeObject mFakeObject =  null;
	public Table_FakeObject FakeObject
    {
		get
		{
			// Only -1 means no link. An empty cell leaves FakeObjectId at 0, so such a row looks
			// up fake object 0.
			if(FakeObjectId == -1)
			{
				return null;
	 		}
	 		
            // A miss leaves the cache null, so the lookup repeats on every read until
            // Table_FakeObject holds that id. A hit is cached, so later changes in that table are
            // not seen.
            if (mFakeObject == null)
            { 
                mFakeObject = Table_FakeObject.getById( FakeObjectId);
            }            
            
			return mFakeObject;
		}
	}
}
