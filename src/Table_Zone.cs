/*
 * Maps zone ids to scene names in a static map keyed by ZoneId. Load fills it from rows of at
 * least two columns, and getByZoneId and getZoneIdMap read it after running the registered loader
 * callbacks once. A row that fails to parse or repeats a ZoneId is logged and left out.
 */
using System;
using System.Collections.Generic;

public class Table_Zone : Table
{
	[TableMember(0, true)]
	public int ZoneId;		//区域的ID(编号)
	[TableMember(1, false)]
	public string Name;		//场景名称

	public Table_Zone() { }

	public void Load(List<string> columns)
	{
		try
		{
			if (columns[0] != "") ZoneId = int.Parse(columns[0]);//区域的ID(编号)
			// Taken as raw text; an empty column gives an empty name.
			Name = columns[1];//场景名称
			// Added only after both columns are read, and a repeated ZoneId throws here so the
			// first row is kept.
			table_ZonesZoneIdMap.Add(ZoneId, this);
		}
		catch (Exception e)
		{
			hcore.LogSystem<LogicLog>.Error("load ./PublicTables/Zone.txt :" + ZoneId + "failed!");
		}
	}

	public static void SetLoaded()
	{
		table_ZonesIsLoaded = true;
	}

	public static void Clear()
	{
		table_ZonesZoneIdMap.Clear();
	}

	/// <summary>
	/// Returns null for an unknown zone id or one whose row failed to load.
	/// </summary>
	public static Table_Zone getByZoneId(int key)
	{
		if (!table_ZonesIsLoaded && null != table_ZonesOnLoadFile) { table_ZonesIsLoaded = true; table_ZonesOnLoadFile(); };
		Table_Zone temp;
		if (table_ZonesZoneIdMap.TryGetValue(key, out temp))
			return temp;
		return null;
	}

	public static Dictionary<int, Table_Zone> getZoneIdMap()
	{
		if (!table_ZonesIsLoaded && null != table_ZonesOnLoadFile) { table_ZonesIsLoaded = true; table_ZonesOnLoadFile(); };
		return table_ZonesZoneIdMap;
	}

	public static void SetLoadFileCallback(LoadFileCallback callback)
	{
		table_ZonesOnLoadFile += callback;
	}

	private static LoadFileCallback table_ZonesOnLoadFile;
	private static Dictionary<int, Table_Zone> table_ZonesZoneIdMap = new Dictionary<int, Table_Zone>();
	private static bool table_ZonesIsLoaded = false;

}
