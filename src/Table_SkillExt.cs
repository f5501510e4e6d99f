/*
 * Parses skill extension rows into instances keyed by Id. Each row holds a race, flags for
 * movement, interruption, upgrading and use under control effects, and combine requirements. All
 * rows share one static dictionary, which the registered load callbacks fill on the first lookup
 * unless SetLoaded was called first. Combine requirements are two item-id and count pairs read
 * from interleaved columns, plus a level weight string and a rate.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
public class Table_SkillExt:Table
{
	[TableMemberAttribute(0, true, false)]
	public int Id;
	/// <summary>
	/// Ids come from columns 12 and 14 and the counts in CombineRequireItemCount from columns 13
	/// and 15, so pair i is at columns 12+2i and 13+2i.
	/// </summary>
	public int[] CombineRequireItemId=new int[2];
	[TableMemberAttribute(2, false, false)]
	public int Race; // 种族
	[TableMemberAttribute(3, false, false)]
	public bool IsDisableMove; // 释放技能是否使角色不能移动
	[TableMemberAttribute(4, false, false)]
	public bool IsBreakByOtherSkill; // 是否被技能打断
	[TableMemberAttribute(5, false, false)]
	public bool IsBreakBeAttacked; // 是否被攻击打断
	[TableMemberAttribute(6, false, false)]
	public bool IsBreakByMove; // 是否被移动打断
	[TableMemberAttribute(7, false, false)]
	public bool IsRemoveImpactWhenBreak;
	[TableMemberAttribute(8, false, false)]
	public bool IsCanLevelUp; // 是否可以升级
	[TableMemberAttribute(9, false, false)]
	public bool IsCanUseWhenHalt; // 僵直时能否释放技能
	[TableMemberAttribute(10, false, false)]
	public bool IsCanUseWhenDizzy; // 眩晕时能否释放技能
	[TableMemberAttribute(11, false, false)]
	public bool IsCanUseWhenCharm; // 魅惑时能否释放技能
	/// <summary>
	/// Counts are kept as unparsed strings; an empty cell stays empty.
	/// </summary>
	public string[] CombineRequireItemCount=new string[2];
	[TableMemberAttribute(16, false, false)]
	public string CombineLevelWeight;
	[TableMemberAttribute(17, false, false)]
	public int CombineRate;

    static Dictionary<int, Table_SkillExt> m_IdMap = new Dictionary<int, Table_SkillExt>();
	private static LoadFileCallback m_LoadFileCallback;

    public void Load(List<string> columns)
    {
		try
		{
			if(columns[0] != "")
			{
				Id = int.Parse(columns[0]);
			}
			if(columns[2] != "")
			{
				Race = int.Parse(columns[2]);
			}
			if(columns[3] != "")
			{
				// Each flag is true only for a cell of exactly 1; a blank cell leaves it false.
				IsDisableMove = int.Parse(columns[3])==1;
			}
			if(columns[4] != "")
			{
				IsBreakByOtherSkill = int.Parse(columns[4])==1;
			}
			if(columns[5] != "")
			{
				IsBreakBeAttacked = int.Parse(columns[5])==1;
			}
			if(columns[6] != "")
			{
				IsBreakByMove = int.Parse(columns[6])==1;
			}
			if(columns[7] != "")
			{
				IsRemoveImpactWhenBreak = int.Parse(columns[7])==1;
			}
			if(columns[8] != "")
			{
				IsCanLevelUp = int.Parse(columns[8])==1;
			}
			if(columns[9] != "")
			{
				IsCanUseWhenHalt = int.Parse(columns[9])==1;
			}
			if(columns[10] != "")
			{
				IsCanUseWhenDizzy = int.Parse(columns[10])==1;
			}
			if(columns[11] != "")
			{
				IsCanUseWhenCharm = int.Parse(columns[11])==1;
			}
			if(columns[12] != "")
			{
				CombineRequireItemId[0] = int.Parse(columns[12]);
			}
			CombineRequireItemCount[0] = columns[13];
			if(columns[14] != "")
			{
				CombineRequireItemId[1] = int.Parse(columns[14]);
			}
			CombineRequireItemCount[1] = columns[15];
			// Stored as text; this class does not split or parse it.
			CombineLevelWeight = (columns[16]);
			if(columns[17] != "")
			{
				CombineRate = int.Parse(columns[17]);
			}
			// Only fully parsed rows with an unused Id are indexed; the others are logged and
			// skipped.
			m_IdMap.Add(Id, this);
		}
		catch(Exception e)
		{
			hcore.LogSystem<LogicLog>.Error("load ./PublicTables/skill/SkillExt.txt :" + Id +"failed!");
		}
        
    }
	private static bool m_Loaded = false;
    public static void SetLoaded()
    {
        m_Loaded = true;
    }

	public static void Clear()
	{
		// The loaded flag stays set, so after Clear, lookups return null until Load adds rows
		// again.
		m_IdMap.Clear();
	}
    public static Table_SkillExt getById(int key)
    {
        if (!m_Loaded && m_LoadFileCallback != null)
        {
            m_Loaded = true;
            m_LoadFileCallback();
        }
         Table_SkillExt data;
        if (m_IdMap.TryGetValue(key, out data))
            return data;
        return null;
    }
    public static Dictionary<int, Table_SkillExt> getIdMap()
    {
        if (!m_Loaded && m_LoadFileCallback != null)
        {
            m_Loaded = true;
            m_LoadFileCallback();
        }
        return m_IdMap;
    }
	public int GetCombineRequireItemCountCount()
	{
		return 2;
	}
	public string getCombineRequireItemCountByIndex(int idx)
	{
		// An index outside 0 to 1 gives an empty string.
		if(idx<0 || idx>=2)
			return "";
		return CombineRequireItemCount[idx];
	}
	public int GetCombineRequireItemIdCount()
	{
		return 2;
	}
	public int getCombineRequireItemIdByIndex(int idx)
	{
		if(idx<0 || idx>=2)
			return -1;
		// A valid index can also yield 0 when the id cell was blank.
		return CombineRequireItemId[idx];
	}

	public static void SetLoadFileCallback(LoadFileCallback callback)
	{
		m_LoadFileCallback = (LoadFileCallback)System.Delegate.Combine(m_LoadFileCallback, callback);
	}
}
