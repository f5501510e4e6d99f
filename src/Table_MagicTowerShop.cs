/*
 * Holds the shop table: each record is an Id plus twenty shop item ids, kept in one static map
 * keyed by Id. Load parses one row of text columns into a new record and adds it to that map. Save
 * turns a record back into columns in the same order. getById and getIdMap first run the callbacks
 * registered through SetLoadFileCallback, once, unless the table is already marked loaded; after
 * that they only read the map.
 */
using System;
using System.Collections.Generic;

public class Table_MagicTowerShop : Table
{
	[TableMember(0, true)]
	public int Id;

	/// <summary>
	/// Always twenty slots, filled from columns 1 to 20; a slot whose column is empty keeps 0.
	/// </summary>
	public int[] ShopItemId = new int[20];

	public Table_MagicTowerShop() { }

	/// <summary>
	/// Column 0 becomes Id and columns 1 to 20 fill ShopItemId[0] to [19]; an empty column leaves
	/// the field at its default. A list shorter than 21 entries, a non-numeric column or an Id
	/// already in the map throws inside the try. The error is logged with whatever Id was parsed so
	/// far, and the record is not added, so the first row with a given Id wins.
	/// </summary>
	public void Load(List<string> columns)
	{
		try
		{
			if (columns[0] != "") Id = int.Parse(columns[0]);
			if (columns[1] != "") ShopItemId[0] = int.Parse(columns[1]);
			if (columns[2] != "") ShopItemId[1] = int.Parse(columns[2]);
			if (columns[3] != "") ShopItemId[2] = int.Parse(columns[3]);
			if (columns[4] != "") ShopItemId[3] = int.Parse(columns[4]);
			if (columns[5] != "") ShopItemId[4] = int.Parse(columns[5]);
			if (columns[6] != "") ShopItemId[5] = int.Parse(columns[6]);
			if (columns[7] != "") ShopItemId[6] = int.Parse(columns[7]);
			if (columns[8] != "") ShopItemId[7] = int.Parse(columns[8]);
			if (columns[9] != "") ShopItemId[8] = int.Parse(columns[9]);
			if (columns[10] != "") ShopItemId[9] = int.Parse(columns[10]);
			if (columns[11] != "") ShopItemId[10] = int.Parse(columns[11]);
			if (columns[12] != "") ShopItemId[11] = int.Parse(columns[12]);
			if (columns[13] != "") ShopItemId[12] = int.Parse(columns[13]);
			if (columns[14] != "") ShopItemId[13] = int.Parse(columns[14]);
			if (columns[15] != "") ShopItemId[14] = int.Parse(columns[15]);
			if (columns[16] != "") ShopItemId[15] = int.Parse(columns[16]);
			if (columns[17] != "") ShopItemId[16] = int.Parse(columns[17]);
			if (columns[18] != "") ShopItemId[17] = int.Parse(columns[18]);
			if (columns[19] != "") ShopItemId[18] = int.Parse(columns[19]);
			if (columns[20] != "") ShopItemId[19] = int.Parse(columns[20]);
			// Reached only after every column has parsed, so a row that failed part-way never
			// appears in lookups.
			table_MagicTowerShopsIdMap.Add(Id, this);
		}
		catch (Exception e)
		{
			hcore.LogSystem<LogicLog>.Error("load ./ClientTables/MagicTowerShop.txt :" + Id + "failed!");
		}
	}

	/// <summary>
	/// Writes 21 columns in Load's order, and empty slots come out as "0"; reading a saved row back
	/// through Load gives the same values.
	/// </summary>
	public List<string> Save()
	{
		List<string> columns = new List<string>();
		columns.Add(Id.ToString());
		columns.Add(ShopItemId[0].ToString());
		columns.Add(ShopItemId[1].ToString());
		columns.Add(ShopItemId[2].ToString());
		columns.Add(ShopItemId[3].ToString());
		columns.Add(ShopItemId[4].ToString());
		columns.Add(ShopItemId[5].ToString());
		columns.Add(ShopItemId[6].ToString());
		columns.Add(ShopItemId[7].ToString());
		columns.Add(ShopItemId[8].ToString());
		columns.Add(ShopItemId[9].ToString());
		columns.Add(ShopItemId[10].ToString());
		columns.Add(ShopItemId[11].ToString());
		columns.Add(ShopItemId[12].ToString());
		columns.Add(ShopItemId[13].ToString());
		columns.Add(ShopItemId[14].ToString());
		columns.Add(ShopItemId[15].ToString());
		columns.Add(ShopItemId[16].ToString());
		columns.Add(ShopItemId[17].ToString());
		columns.Add(ShopItemId[18].ToString());
		columns.Add(ShopItemId[19].ToString());
		return columns;
	}

	/// <summary>
	/// Marks the table loaded without running any callback, so later lookups use only what is
	/// already in the map.
	/// </summary>
	public static void SetLoaded()
	{
		table_MagicTowerShopsIsLoaded = true;
	}

	/// <summary>
	/// Leaves the loaded flag as it is; once the flag is set, lookups after this return null
	/// instead of loading again.
	/// </summary>
	public static void Clear()
	{
		table_MagicTowerShopsIdMap.Clear();
	}

	public static Table_MagicTowerShop getById(int key)
	{
		// The flag is set before the callback runs, so a lookup made from inside the callback does
		// not start it a second time. With no callback registered the flag stays false, and the
		// check repeats on every call.
		if (!table_MagicTowerShopsIsLoaded && null != table_MagicTowerShopsOnLoadFile) { table_MagicTowerShopsIsLoaded = true; table_MagicTowerShopsOnLoadFile(); };
		Table_MagicTowerShop temp;
		if (table_MagicTowerShopsIdMap.TryGetValue(key, out temp))
			return temp;
		return null;
	}

	public static Dictionary<int, Table_MagicTowerShop> getIdMap()
	{
		if (!table_MagicTowerShopsIsLoaded && null != table_MagicTowerShopsOnLoadFile) { table_MagicTowerShopsIsLoaded = true; table_MagicTowerShopsOnLoadFile(); };
		return table_MagicTowerShopsIdMap;
	}

	public int GetShopItemIdCount()
	{
		return 20;
	}

	/// <summary>
	/// An index outside 0 to 19 gives -1; for example idx 0 gives the value from column 1, and idx
	/// 20 gives -1.
	/// </summary>
	public int getShopItemIdByIndex(int idx)
	{
		if (idx >=0 && idx < 20) return ShopItemId[idx];
		return -1;
	}

	/// <summary>
	/// Uses +=, so every registered callback runs, in registration order, on the first lookup.
	/// </summary>
	public static void SetLoadFileCallback(LoadFileCallback callback)
	{
		table_MagicTowerShopsOnLoadFile += callback;
	}

	private static LoadFileCallback table_MagicTowerShopsOnLoadFile;
	/// <summary>
	/// Shared by all records: Load adds to it, Clear empties it, and both lookups read it.
	/// </summary>
	private static Dictionary<int, Table_MagicTowerShop> table_MagicTowerShopsIdMap = new Dictionary<int, Table_MagicTowerShop>();
	private static bool table_MagicTowerShopsIsLoaded = false;

}
