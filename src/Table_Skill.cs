/*
 * Parses each skill row's flags, timings, targeting values and the ids of related tables into an
 * instance keyed by Id. Rows live in one static dictionary; getById and getIdMap trigger the
 * registered load callbacks once before reading it. SkillExt and SkillCost follow SkillExtId and
 * SkillCostId into their own tables on first access and cache the row they find, treating -1 as no
 * link. ScanParam holds two values read from adjacent columns and exposed through index accessors.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
public class Table_Skill:Table
{
	[TableMemberAttribute(0, true, false)]
	public int Id;
	[TableMemberAttribute(1, false, false)]
	public string Desc;
	[TableMemberAttribute(2, false, false)]
	public string Name;
	[TableMemberAttribute(3, false, false)]
	public bool IsPassive;
	[TableMemberAttribute(4, false, false)]
	public int SkillType;
	[TableMemberAttribute(5, false, false)]
	public int SkillLevel; // 技能等级
	[TableMemberAttribute(6, false, false)]
	public int Race; // 种族
	[TableMemberAttribute(7, false, false)]
	public bool IsInstinct;
	[TableMemberAttribute(8, false, false)]
	public int MutexId;
	[TableMemberAttribute(9, false, false)]
	public int CombatValue; // 技能战斗力
	[TableMemberAttribute(10, false, false)]
	public int DelayTime; // 传送前延时
	[TableMemberAttribute(11, false, false)]
	public int ContinueTime; // 传送持续时间
	[TableMemberAttribute(12, false, false)]
	public int CooldownTime; // 技能冷却时间
	[TableMemberAttribute(13, false, false)]
	public bool IsLockTarget; // 是否鎖定目标
	[TableMemberAttribute(14, false, false)]
	public int TargetType; // 目标类型
	[TableMemberAttribute(15, false, false)]
	public int ScanType; // 扫描类型
	/// <summary>
	/// Filled from columns 16 and 17; a blank cell leaves that slot at 0.
	/// </summary>
	public int[] ScanParam=new int[2];
	[TableMemberAttribute(18, false, false)]
	public int MaxTargetNumber; // 最大目标数目
	[TableMemberAttribute(19, false, false)]
	public int SkillEffectId; // 技能效果表ID
	[TableMemberAttribute(20, false, false)]
	public int SkillLogicId; // 技能逻辑表ID
	[TableMemberAttribute(21, false, false)]
	public int SkillImpactId; // 技能影响部分表ID
	[TableMemberAttribute(22, false, false)]
	public int SkillCostId; // 技能消耗表ID
	[TableMemberAttribute(23, false, false)]
	public int SkillExtId; // 技能扩展表ID

    static Dictionary<int, Table_Skill> m_IdMap = new Dictionary<int, Table_Skill>();
	private static LoadFileCallback m_LoadFileCallback;

    public void Load(List<string> columns)
    {
		try
		{
			if(columns[0] != "")
			{
				Id = int.Parse(columns[0]);
			}
			// Desc and Name take the cell text unchanged, including empty text.
			Desc = (columns[1]);
			Name = (columns[2]);
			if(columns[3] != "")
			{
				// Boolean columns hold numbers; 1 means true and every other number false.
				IsPassive = int.Parse(columns[3])==1;
			}
			if(columns[4] != "")
			{
				SkillType = int.Parse(columns[4]);
			}
			if(columns[5] != "")
			{
				SkillLevel = int.Parse(columns[5]);
			}
			if(columns[6] != "")
			{
				Race = int.Parse(columns[6]);
			}
			if(columns[7] != "")
			{
				IsInstinct = int.Parse(columns[7])==1;
			}
			if(columns[8] != "")
			{
				MutexId = int.Parse(columns[8]);
			}
			if(columns[9] != "")
			{
				CombatValue = int.Parse(columns[9]);
			}
			if(columns[10] != "")
			{
				DelayTime = int.Parse(columns[10]);
			}
			if(columns[11] != "")
			{
				ContinueTime = int.Parse(columns[11]);
			}
			if(columns[12] != "")
			{
				CooldownTime = int.Parse(columns[12]);
			}
			if(columns[13] != "")
			{
				IsLockTarget = int.Parse(columns[13])==1;
			}
			if(columns[14] != "")
			{
				TargetType = int.Parse(columns[14]);
			}
			if(columns[15] != "")
			{
				ScanType = int.Parse(columns[15]);
			}
			if(columns[16] != "")
			{
				ScanParam[0] = int.Parse(columns[16]);
			}
			if(columns[17] != "")
			{
				ScanParam[1] = int.Parse(columns[17]);
			}
			if(columns[18] != "")
			{
				MaxTargetNumber = int.Parse(columns[18]);
			}
			if(columns[19] != "")
			{
				SkillEffectId = int.Parse(columns[19]);
			}
			if(columns[20] != "")
			{
				SkillLogicId = int.Parse(columns[20]);
			}
			if(columns[21] != "")
			{
				SkillImpactId = int.Parse(columns[21]);
			}
			if(columns[22] != "")
			{
				SkillCostId = int.Parse(columns[22]);
			}
			if(columns[23] != "")
			{
				SkillExtId = int.Parse(columns[23]);
			}
			// Reached only when all reads above succeed; a row with fewer than 24 columns throws
			// an index error and is logged instead of stored.
			m_IdMap.Add(Id, this);
		}
		catch(Exception e)
		{
			// The exception is swallowed after logging, so Load returns normally and the row is
			// simply absent from the map.
			hcore.LogSystem<LogicLog>.Error("load ./PublicTables/skill/Skill.txt :" + Id +"failed!");
		}
        
    }
	private static bool m_Loaded = false;
    public static void SetLoaded()
    {
        m_Loaded = true;
    }

	public static void Clear()
	{
		m_IdMap.Clear();
	}
    public static Table_Skill getById(int key)
    {
        // The loaded flag flips before the callbacks run, so nested lookups from inside them read
        // the map as it stands rather than loading again.
        if (!m_Loaded && m_LoadFileCallback != null)
        {
            m_Loaded = true;
            m_LoadFileCallback();
        }
         Table_Skill data;
        if (m_IdMap.TryGetValue(key, out data))
            return data;
        return null;
    }
    public static Dictionary<int, Table_Skill> getIdMap()
    {
        if (!m_Loaded && m_LoadFileCallback != null)
        {
            m_Loaded = true;
            m_LoadFileCallback();
        }
        return m_IdMap;
    }
    // 技能扩展配置表
    private Table_SkillExt m_SkillExt = null;
    public Table_SkillExt SkillExt
    {
        get
        {
            // -1 short-circuits to null without a lookup; a blank column leaves SkillExtId at 0,
            // which is still looked up.
            if (SkillExtId == -1)
                return null;
			// A null result is not cached, so a missing ext row is searched for again on every
			// access, for example after the ext table is filled later.
			if(m_SkillExt == null)
			{
				m_SkillExt = Table_SkillExt.getById(SkillExtId);
			}
            return m_SkillExt;
        }
    }
    // 技能消耗配置表
    private Table_SkillCost m_SkillCost = null;
    public Table_SkillCost SkillCost
    {
        get
        {
            // Same rule as SkillExt: -1 means no cost row, and only a found row is cached.
            if (SkillCostId == -1)
                return null;
			if(m_SkillCost == null)
			{
				m_SkillCost = Table_SkillCost.getById(SkillCostId);
			}
            return m_SkillCost;
        }
    }
	public int GetScanParamCount()
	{
		return 2;
	}
	public int getScanParamByIndex(int idx)
	{
		// Out-of-range indices return -1, the same value a cell holding -1 gives.
		if(idx<0 || idx>=2)
			return -1;
		return ScanParam[idx];
	}

	public static void SetLoadFileCallback(LoadFileCallback callback)
	{
		// Delegate.Combine appends, so registering the same callback twice runs it twice on the
		// first lookup.
		m_LoadFileCallback = (LoadFileCallback)System.Delegate.Combine(m_LoadFileCallback, callback);
	}
}
