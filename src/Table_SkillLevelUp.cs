/*
 * Parses skill upgrade rows into instances keyed by Id; each holds a required level, the next
 * skill id, three item costs and a recommendation flag. Lookups load the table through the
 * registered callbacks once and then read the shared static dictionary.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
public class Table_SkillLevelUp:Table
{
	[TableMemberAttribute(0, true, false)]
	public int Id;
	[TableMemberAttribute(2, false, false)]
	public int NeedLevel;
	[TableMemberAttribute(3, false, false)]
	public int NextSkillId;
	/// <summary>
	/// Cost pairs are interleaved: pair i reads its item id from column 4+2i and its count from
	/// column 5+2i; for example, pair 2 uses columns 8 and 9.
	/// </summary>
	public int[] CostItemId=new int[3];
	public int[] CostItemCount=new int[3];
	[TableMemberAttribute(10, false, false)]
	public bool IsRecommendLevelUp;

    static Dictionary<int, Table_SkillLevelUp> m_IdMap = new Dictionary<int, Table_SkillLevelUp>();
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
				NeedLevel = int.Parse(columns[2]);
			}
			if(columns[3] != "")
			{
				NextSkillId = int.Parse(columns[3]);
			}
			if(columns[4] != "")
			{
				CostItemId[0] = int.Parse(columns[4]);
			}
			if(columns[5] != "")
			{
				// Counts are parsed as integers here, unlike the string amounts in
				// Table_SkillCost.
				CostItemCount[0] = int.Parse(columns[5]);
			}
			if(columns[6] != "")
			{
				CostItemId[1] = int.Parse(columns[6]);
			}
			if(columns[7] != "")
			{
				CostItemCount[1] = int.Parse(columns[7]);
			}
			if(columns[8] != "")
			{
				CostItemId[2] = int.Parse(columns[8]);
			}
			if(columns[9] != "")
			{
				CostItemCount[2] = int.Parse(columns[9]);
			}
			if(columns[10] != "")
			{
				IsRecommendLevelUp = int.Parse(columns[10])==1;
			}
			// Added after every column parse, so a row that throws is left out of the map.
			m_IdMap.Add(Id, this);
		}
		catch(Exception e)
		{
			hcore.LogSystem<LogicLog>.Error("load ./PublicTables/skill/SkillLevelUp.txt :" + Id +"failed!");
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
    public static Table_SkillLevelUp getById(int key)
    {
        if (!m_Loaded && m_LoadFileCallback != null)
        {
            // Set first, so a lookup made while the callbacks run does not call them again.
            m_Loaded = true;
            m_LoadFileCallback();
        }
         Table_SkillLevelUp data;
        if (m_IdMap.TryGetValue(key, out data))
            return data;
        return null;
    }
    public static Dictionary<int, Table_SkillLevelUp> getIdMap()
    {
        if (!m_Loaded && m_LoadFileCallback != null)
        {
            m_Loaded = true;
            m_LoadFileCallback();
        }
        return m_IdMap;
    }
	public int GetCostItemCountCount()
	{
		return 3;
	}
	public int getCostItemCountByIndex(int idx)
	{
		if(idx<0 || idx>=3)
			return -1;
		// A blank count cell reads back as 0, and a bad index as -1.
		return CostItemCount[idx];
	}
	public int GetCostItemIdCount()
	{
		return 3;
	}
	public int getCostItemIdByIndex(int idx)
	{
		if(idx<0 || idx>=3)
			return -1;
		return CostItemId[idx];
	}

	public static void SetLoadFileCallback(LoadFileCallback callback)
	{
		m_LoadFileCallback = (LoadFileCallback)System.Delegate.Combine(m_LoadFileCallback, callback);
	}
}
