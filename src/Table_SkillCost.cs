/*
 * Parses skill cost rows made of three pairs of a consumed type and an amount, keyed by Id in a
 * static map. The registered callbacks fill that map on the first lookup, unless SetLoaded was
 * called first.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
public class Table_SkillCost:Table
{
	[TableMemberAttribute(0, true, false)]
	public int Id;
	/// <summary>
	/// Amounts stay as strings from columns 3, 5 and 7, and the matching types come from columns 2,
	/// 4 and 6, so pair i sits at columns 2+2i and 3+2i; for example, pair 1 is at columns 4 and 5.
	/// </summary>
	public string[] DelNum=new string[3];
	public int[] DelType=new int[3];

    static Dictionary<int, Table_SkillCost> m_IdMap = new Dictionary<int, Table_SkillCost>();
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
				DelType[0] = int.Parse(columns[2]);
			}
			// Kept raw; an empty cell stores an empty string.
			DelNum[0] = columns[3];
			if(columns[4] != "")
			{
				DelType[1] = int.Parse(columns[4]);
			}
			DelNum[1] = columns[5];
			if(columns[6] != "")
			{
				DelType[2] = int.Parse(columns[6]);
			}
			DelNum[2] = columns[7];
			// A duplicate Id throws here and is caught below, so only the first row with that Id
			// is kept.
			m_IdMap.Add(Id, this);
		}
		catch(Exception e)
		{
			hcore.LogSystem<LogicLog>.Error("load ./PublicTables/skill/SkillCost.txt :" + Id +"failed!");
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
    public static Table_SkillCost getById(int key)
    {
        if (!m_Loaded && m_LoadFileCallback != null)
        {
            m_Loaded = true;
            m_LoadFileCallback();
        }
         Table_SkillCost data;
        if (m_IdMap.TryGetValue(key, out data))
            return data;
        return null;
    }
    public static Dictionary<int, Table_SkillCost> getIdMap()
    {
        if (!m_Loaded && m_LoadFileCallback != null)
        {
            m_Loaded = true;
            m_LoadFileCallback();
        }
        return m_IdMap;
    }
	public int GetDelNumCount()
	{
		return 3;
	}
	public string getDelNumByIndex(int idx)
	{
		if(idx<0 || idx>=3)
			return "";
		return DelNum[idx];
	}
	public int GetDelTypeCount()
	{
		return 3;
	}
	public int getDelTypeByIndex(int idx)
	{
		// Returns -1 for a bad index, while getDelNumByIndex returns an empty string.
		if(idx<0 || idx>=3)
			return -1;
		return DelType[idx];
	}

	public static void SetLoadFileCallback(LoadFileCallback callback)
	{
		m_LoadFileCallback = (LoadFileCallback)System.Delegate.Combine(m_LoadFileCallback, callback);
	}
}
