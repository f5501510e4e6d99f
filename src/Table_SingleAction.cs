/*
 * Parses single-action rows (name, sort order, free flag, animation ids and duration) into
 * instances keyed by Id, kept in a static map. The first getById or getIdMap call runs the
 * registered load callbacks once, unless SetLoaded was called first. Clear empties the map without
 * resetting that flag.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
public class Table_SingleAction:Table
{
	[TableMemberAttribute(0, true, false)]
	public int Id;
	[TableMemberAttribute(2, false, false)]
	public string Name;
	[TableMemberAttribute(3, false, false)]
	public int Sort;
	[TableMemberAttribute(4, false, false)]
	public bool IsFree;
	[TableMemberAttribute(5, false, false)]
	public int StartAnimId;
	[TableMemberAttribute(6, false, false)]
	public int AnimId;
	[TableMemberAttribute(7, false, false)]
	public int AnimDuration;

    static Dictionary<int, Table_SingleAction> m_IdMap = new Dictionary<int, Table_SingleAction>();
	private static LoadFileCallback m_LoadFileCallback;

    public void Load(List<string> columns)
    {
		try
		{
			if(columns[0] != "")
			{
				Id = int.Parse(columns[0]);
			}
			// Copied as-is; an empty cell yields an empty string.
			Name = (columns[2]);
			if(columns[3] != "")
			{
				Sort = int.Parse(columns[3]);
			}
			if(columns[4] != "")
			{
				IsFree = int.Parse(columns[4])==1;
			}
			if(columns[5] != "")
			{
				StartAnimId = int.Parse(columns[5]);
			}
			if(columns[6] != "")
			{
				AnimId = int.Parse(columns[6]);
			}
			if(columns[7] != "")
			{
				AnimDuration = int.Parse(columns[7]);
			}
			// A row reaches the map only when every parse above succeeded and its Id is not
			// already present.
			m_IdMap.Add(Id, this);
		}
		catch(Exception e)
		{
			hcore.LogSystem<LogicLog>.Error("load ./PublicTables/SingleAction.txt :" + Id +"failed!");
		}
        
    }
	private static bool m_Loaded = false;
    /// <summary>
    /// Marks the rows as already present, so later lookups skip the load callbacks.
    /// </summary>
    public static void SetLoaded()
    {
        m_Loaded = true;
    }

	public static void Clear()
	{
		m_IdMap.Clear();
	}
    public static Table_SingleAction getById(int key)
    {
        if (!m_Loaded && m_LoadFileCallback != null)
        {
            m_Loaded = true;
            m_LoadFileCallback();
        }
         Table_SingleAction data;
        if (m_IdMap.TryGetValue(key, out data))
            return data;
        return null;
    }
    public static Dictionary<int, Table_SingleAction> getIdMap()
    {
        // Returns the live dictionary, so changes made by callers alter the table itself.
        if (!m_Loaded && m_LoadFileCallback != null)
        {
            m_Loaded = true;
            m_LoadFileCallback();
        }
        return m_IdMap;
    }
	public static void SetLoadFileCallback(LoadFileCallback callback)
	{
		m_LoadFileCallback = (LoadFileCallback)System.Delegate.Combine(m_LoadFileCallback, callback);
	}
}
