/*
 * Holds the tower copy rules keyed by Id: a level range, five reward item and count pairs, a pet
 * limit, entry limits and on/off switches for what players may do. Load reads one row of at least
 * 24 columns into a record and adds it to a static map. Save writes the record back in the same
 * column order, with each switch written as "1" or "0". The static lookups run the registered
 * loader callbacks once before their first read, unless SetLoaded has already marked the table
 * loaded.
 */
using System;
using System.Collections.Generic;

public class Table_MagicTowerCopy : Table
{
	[TableMember(0, true)]
	public int Id;		//主键
	[TableMember(1, false)]
	public int MinLevel;		//最低级别
	[TableMember(2, false)]
	public int MaxLevel;		//最高级别

	//奖励道具
	public int[] RewardItemId = new int[5];
	/// <summary>
	/// Pairs with RewardItemId by index, and the row interleaves the two arrays: columns 3, 5, 7, 9
	/// and 11 hold ids, and columns 4, 6, 8, 10 and 12 hold counts.
	/// </summary>
	public int[] RewardItemCount = new int[5];
	/// <summary>
	/// Attribute column numbers resume at 13 because columns 3 to 12 hold the reward arrays, which
	/// carry no TableMember attribute.
	/// </summary>
	[TableMember(13, false)]
	public int MaxUsePetCount;		//允许上场的宠物数目
	[TableMember(14, false)]
	public bool CanCarryPet;		//是否可以携带宠物，不可携带宠物是使前段不显示出宠物替身
	[TableMember(15, false)]
	public bool RefreshDaily;		//每天刷新副本进入次数
	[TableMember(16, false)]
	public bool FreezePlayer;		//是否将怪物副本中所有玩家定住而不能行动
	[TableMember(17, false)]
	public int EnterTimesDaily;		//每天进入次数
	[TableMember(18, false)]
	public int EnterTimesTotal;		//总计可以进入次数
	[TableMember(19, false)]
	public bool DisableWeapon;		//是否禁用武器
	[TableMember(20, false)]
	public bool DisableSkill;		//是否禁用技能
	[TableMember(21, false)]
	public bool CanRecoveryHp;		//是否可以恢复Hp
	[TableMember(22, false)]
	public bool CanRecoveryMp;		//是否可以恢复Mp
	[TableMember(23, false)]
	public bool CanRecoverySp;		//是否可以恢复Sp

	public Table_MagicTowerCopy() { }

	/// <summary>
	/// A switch column becomes true only when it parses to exactly 1. An empty column leaves 0 or
	/// false. Text that is not a number, a short list or a duplicate Id throws; the error is logged
	/// and the record is not registered.
	/// </summary>
	public void Load(List<string> columns)
	{
		try
		{
			if (columns[0] != "") Id = int.Parse(columns[0]);//主键
			if (columns[1] != "") MinLevel = int.Parse(columns[1]);//最低级别
			if (columns[2] != "") MaxLevel = int.Parse(columns[2]);//最高级别
			// Each reward id is followed directly by its count, so index i sits in columns 3+2i
			// and 4+2i; for example index 4 uses columns 11 and 12.
			if (columns[3] != "") RewardItemId[0] = int.Parse(columns[3]);//奖励道具
			if (columns[4] != "") RewardItemCount[0] = int.Parse(columns[4]);
			if (columns[5] != "") RewardItemId[1] = int.Parse(columns[5]);
			if (columns[6] != "") RewardItemCount[1] = int.Parse(columns[6]);
			if (columns[7] != "") RewardItemId[2] = int.Parse(columns[7]);
			if (columns[8] != "") RewardItemCount[2] = int.Parse(columns[8]);
			if (columns[9] != "") RewardItemId[3] = int.Parse(columns[9]);
			if (columns[10] != "") RewardItemCount[3] = int.Parse(columns[10]);
			if (columns[11] != "") RewardItemId[4] = int.Parse(columns[11]);
			if (columns[12] != "") RewardItemCount[4] = int.Parse(columns[12]);
			if (columns[13] != "") MaxUsePetCount = int.Parse(columns[13]);//允许上场的宠物数目
			// For example "1" sets CanCarryPet to true, "0" or "5" set it to false, and an empty
			// column leaves it false.
			if (columns[14] != "") CanCarryPet = int.Parse(columns[14]) == 1 ? true : false;//是否可以携带宠物，不可携带宠物是使前段不显示出宠物替身
			if (columns[15] != "") RefreshDaily = int.Parse(columns[15]) == 1 ? true : false;//每天刷新副本进入次数
			if (columns[16] != "") FreezePlayer = int.Parse(columns[16]) == 1 ? true : false;//是否将怪物副本中所有玩家定住而不能行动
			if (columns[17] != "") EnterTimesDaily = int.Parse(columns[17]);//每天进入次数
			if (columns[18] != "") EnterTimesTotal = int.Parse(columns[18]);//总计可以进入次数
			if (columns[19] != "") DisableWeapon = int.Parse(columns[19]) == 1 ? true : false;//是否禁用武器
			if (columns[20] != "") DisableSkill = int.Parse(columns[20]) == 1 ? true : false;//是否禁用技能
			if (columns[21] != "") CanRecoveryHp = int.Parse(columns[21]) == 1 ? true : false;//是否可以恢复Hp
			if (columns[22] != "") CanRecoveryMp = int.Parse(columns[22]) == 1 ? true : false;//是否可以恢复Mp
			if (columns[23] != "") CanRecoverySp = int.Parse(columns[23]) == 1 ? true : false;//是否可以恢复Sp
			// Reached only when all 24 columns parsed; an Id already in the map throws here, and
			// the earlier record stays.
			table_MagicTowerCopysIdMap.Add(Id, this);
		}
		catch (Exception e)
		{
			hcore.LogSystem<LogicLog>.Error("load ./PublicTables/MagicTowerCopy.txt :" + Id + "failed!");
		}
	}

	/// <summary>
	/// Numbers are written with ToString and switches as "1" or "0", so numeric fields round-trip
	/// through Load unchanged; a switch that was read from "5" is saved as "0".
	/// </summary>
	public List<string> Save()
	{
		List<string> columns = new List<string>();
		columns.Add(Id.ToString());
		columns.Add(MinLevel.ToString());
		columns.Add(MaxLevel.ToString());
		columns.Add(RewardItemId[0].ToString());
		columns.Add(RewardItemCount[0].ToString());
		columns.Add(RewardItemId[1].ToString());
		columns.Add(RewardItemCount[1].ToString());
		columns.Add(RewardItemId[2].ToString());
		columns.Add(RewardItemCount[2].ToString());
		columns.Add(RewardItemId[3].ToString());
		columns.Add(RewardItemCount[3].ToString());
		columns.Add(RewardItemId[4].ToString());
		columns.Add(RewardItemCount[4].ToString());
		columns.Add(MaxUsePetCount.ToString());
		columns.Add(CanCarryPet ? "1" : "0");
		columns.Add(RefreshDaily ? "1" : "0");
		columns.Add(FreezePlayer ? "1" : "0");
		columns.Add(EnterTimesDaily.ToString());
		columns.Add(EnterTimesTotal.ToString());
		columns.Add(DisableWeapon ? "1" : "0");
		columns.Add(DisableSkill ? "1" : "0");
		columns.Add(CanRecoveryHp ? "1" : "0");
		columns.Add(CanRecoveryMp ? "1" : "0");
		columns.Add(CanRecoverySp ? "1" : "0");
		return columns;
	}

	public static void SetLoaded()
	{
		table_MagicTowerCopysIsLoaded = true;
	}

	/// <summary>
	/// Empties only the rows; the loaded flag is left set, so the callbacks will not run again to
	/// refill the map.
	/// </summary>
	public static void Clear()
	{
		table_MagicTowerCopysIdMap.Clear();
	}

	public static Table_MagicTowerCopy getById(int key)
	{
		// Sets the flag before invoking the callbacks, so a lookup made during loading does not
		// reload. Returns null for an Id that is missing or whose row failed to parse.
		if (!table_MagicTowerCopysIsLoaded && null != table_MagicTowerCopysOnLoadFile) { table_MagicTowerCopysIsLoaded = true; table_MagicTowerCopysOnLoadFile(); };
		Table_MagicTowerCopy temp;
		if (table_MagicTowerCopysIdMap.TryGetValue(key, out temp))
			return temp;
		return null;
	}

	public static Dictionary<int, Table_MagicTowerCopy> getIdMap()
	{
		// Returns the live map rather than a copy, so any change made by the caller is seen by
		// every later lookup.
		if (!table_MagicTowerCopysIsLoaded && null != table_MagicTowerCopysOnLoadFile) { table_MagicTowerCopysIsLoaded = true; table_MagicTowerCopysOnLoadFile(); };
		return table_MagicTowerCopysIdMap;
	}

	/// <summary>
	/// Always 5, the length of both reward arrays; use it as the bound for
	/// getRewardItemCountByIndex.
	/// </summary>
	public int GetRewardItemCountCount()
	{
		return 5;
	}

	/// <summary>
	/// 奖励道具
	/// </summary>
	public int getRewardItemCountByIndex(int idx)
	{
		// Any index outside 0 to 4 gives -1; for example idx 5 returns -1 and idx 0 returns the
		// count read from column 4.
		if (idx >=0 && idx < 5) return RewardItemCount[idx];
		return -1;
	}

	public int GetRewardItemIdCount()
	{
		return 5;
	}

	/// <summary>
	/// 奖励道具
	/// </summary>
	public int getRewardItemIdByIndex(int idx)
	{
		// Uses the same bounds as the count getter, so index i here and index i there describe the
		// same reward pair.
		if (idx >=0 && idx < 5) return RewardItemId[idx];
		return -1;
	}

	/// <summary>
	/// Callbacks are combined with +=, so registering two adds both, and both run on the first
	/// lookup.
	/// </summary>
	public static void SetLoadFileCallback(LoadFileCallback callback)
	{
		table_MagicTowerCopysOnLoadFile += callback;
	}

	private static LoadFileCallback table_MagicTowerCopysOnLoadFile;
	private static Dictionary<int, Table_MagicTowerCopy> table_MagicTowerCopysIdMap = new Dictionary<int, Table_MagicTowerCopy>();
	private static bool table_MagicTowerCopysIsLoaded = false;

}
