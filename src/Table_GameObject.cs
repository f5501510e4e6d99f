/*
 * Holds world object rows: activity and movability flags, a level, and a set of integer ids for
 * model, AI, combat attributes, camp, owners, traps, script logic and interaction. Load parses 19
 * columns in order and indexes the record by Id. Save turns a record back into a row of 19 strings
 * in the same column order. Lookups run the registered load callbacks once before the first read,
 * unless SetLoaded was called, and return null for unknown ids.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using hcore;

public class Table_GameObject:Table
{
    // 获取ID
    [TableMemberAttribute(0,true,false)]
    public int Id;
    // 获取名称
    [TableMemberAttribute(1,false,false)]
    public string Name;
    // 获取初始激活状态
    [TableMemberAttribute(2,false,false)]
    public bool Active;
    // 获取等级
    [TableMemberAttribute(3,false,false)]
    public int Level;
    // 获取模型ID
    [TableMemberAttribute(4,false,false)]
    public int ModelId;
    // 获取是否可移动
    [TableMemberAttribute(5,false,false)]
    public bool Movable;
    // 获取AIObject
    [TableMemberAttribute(6,false,false)]
    public int AIObjectId;
    // 获取战斗属性ID
    [TableMemberAttribute(7,false,false)]
    public int CombatAttrId;
    // 获取战斗属性ID2
    [TableMemberAttribute(8,false,false)]
    public int CombatAttr2Id;
    // 获取阵营ID
    [TableMemberAttribute(9,false,false)]
    public int CampId;
    // 获取CreatureOwner
    [TableMemberAttribute(10,false,false)]
    public int CreatureId;
    // 获取SkillOwner
    [TableMemberAttribute(11,false,false)]
    public int SkillOwnerId;
    // 获取NpcOwner
    [TableMemberAttribute(12,false,false)]
    public int NpcId;
    // 获取陷阱信息
    [TableMemberAttribute(13,false,false)]
    public int SnareId;
    // 获取对象逻辑id
    [TableMemberAttribute(14,false,false)]
    public int ScriptLogicId;
    // 获取状态拥有者ID
    [TableMemberAttribute(15,false,false)]
    public int ImpactOwnerId;
    // 获取特殊游戏对象(特殊区域,禁地,不可移动区域等等), 填写SpecialGameObject.txt种的Id
    [TableMemberAttribute(16,false,false)]
    public int SpecialObjId;
    // 获取掉落拥有者信息
    [TableMemberAttribute(17,false,false)]
    public int DropOwnerId;
    // 获取交互物件参数
    [TableMemberAttribute(18,false,false)]
    public int InteractObjId;

    /// <summary>
    /// Every cell except Name goes through int.Parse, and an empty cell leaves its field at 0 or
    /// false. A bad cell or a short row throws, the catch logs it, and the record stays out of the
    /// table.
    /// </summary>
    public void Load(List<string> columns)
    {
        try
        {
            if (columns[0] != "")
            {
                Id = int.Parse(columns[0]);
            }
            Name =  columns[1] ;
            if (columns[2] != "")
            {
                // Only "1" yields true; "2" loads as false.
                Active = int.Parse(columns[2]) == 1;
            }
            if (columns[3] != "")
            {
                Level = int.Parse(columns[3]);
            }
            if (columns[4] != "")
            {
                ModelId = int.Parse(columns[4]);
            }
            if (columns[5] != "")
            {
                Movable = int.Parse(columns[5]) == 1;
            }
            if (columns[6] != "")
            {
                AIObjectId = int.Parse(columns[6]);
            }
            if (columns[7] != "")
            {
                CombatAttrId = int.Parse(columns[7]);
            }
            if (columns[8] != "")
            {
                CombatAttr2Id = int.Parse(columns[8]);
            }
            if (columns[9] != "")
            {
                CampId = int.Parse(columns[9]);
            }
            if (columns[10] != "")
            {
                CreatureId = int.Parse(columns[10]);
            }
            if (columns[11] != "")
            {
                SkillOwnerId = int.Parse(columns[11]);
            }
            if (columns[12] != "")
            {
                NpcId = int.Parse(columns[12]);
            }
            if (columns[13] != "")
            {
                SnareId = int.Parse(columns[13]);
            }
            if (columns[14] != "")
            {
                ScriptLogicId = int.Parse(columns[14]);
            }
            if (columns[15] != "")
            {
                ImpactOwnerId = int.Parse(columns[15]);
            }
            if (columns[16] != "")
            {
                SpecialObjId = int.Parse(columns[16]);
            }
            if (columns[17] != "")
            {
                DropOwnerId = int.Parse(columns[17]);
            }
            if (columns[18] != "")
            {
                InteractObjId = int.Parse(columns[18]);
            }

            // A second row with the same Id makes Add throw; the catch logs it and the first
            // record stays.
            table.Add(Id, this);
            
        }
        catch (Exception _)
        {
            LogSystem<LogicLog>.Error("load ./PublicTables/component/GameObject.txt :" +Id + "failed!", new object[0]);
        }
    }
    /// <summary>
 	/// 获取这一行的数据，以方便其他逻辑使用
 	/// </summary>
 	/// <returns>
 	/// 返回的是这一行的数据列表
 	/// </returns>
    public List<string> Save()
    {
        // Save does not reproduce the source text exactly. An empty numeric cell loaded as 0 comes
        // back as "0", and a flag cell of "2" loads as false and comes back as "0".
        List<string> row = new List<string>();
        row.Add(Id.ToString());
        // Name is added as loaded; on a record that was never loaded it is null.
        row.Add(Name);
        // Flags go out as "1" or "0", the form Load reads back as true or false.
        row.Add(Active ? "1" :"0");
        row.Add(Level.ToString());
        row.Add(ModelId.ToString());
        row.Add(Movable ? "1" :"0");
        row.Add(AIObjectId.ToString());
        row.Add(CombatAttrId.ToString());
        row.Add(CombatAttr2Id.ToString());
        row.Add(CampId.ToString());
        row.Add(CreatureId.ToString());
        row.Add(SkillOwnerId.ToString());
        row.Add(NpcId.ToString());
        row.Add(SnareId.ToString());
        row.Add(ScriptLogicId.ToString());
        row.Add(ImpactOwnerId.ToString());
        row.Add(SpecialObjId.ToString());
        row.Add(DropOwnerId.ToString());
        row.Add(InteractObjId.ToString());
        return row;
    }
    private static Dictionary <int,Table_GameObject> table = new Dictionary<int, Table_GameObject>();
    private static bool _LoadCompleted = false;
    public static void SetLoaded()
    {
        _LoadCompleted = true;
    }
    public static void Clear()
    {
    	// Rows are dropped but the loaded flag stays set, so lookups after Clear do not reload.
    	table.Clear();
    }
    public static Table_GameObject getById(int  key)
    {
       
        // The flag is set before the callbacks are invoked, so a lookup from inside a callback
        // does not start a second load.
        if (!_LoadCompleted && null != loadFileCallBack)
        {
            _LoadCompleted = true;
            loadFileCallBack();
        }
       
        Table_GameObject value;
        if (table.TryGetValue(key, out value))
        { 
            return value;
        }
        return null;
    }
    public static Dictionary <int,Table_GameObject> getIdMap()
    {
        if (!_LoadCompleted && null != loadFileCallBack)
        {
            _LoadCompleted = true;
            loadFileCallBack();
        }
        // Returns the live dictionary, not a copy.
        return table;
    }
    
    // 初始化加载触发的回调函数，用来保证加载时机
	private static LoadFileCallback loadFileCallBack;
    public static void SetLoadFileCallback(LoadFileCallback callback)
    {
        // Each call adds to the multicast delegate, and every registered callback runs on the
        // first lookup.
        loadFileCallBack += callback;
    }
}
