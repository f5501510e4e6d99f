/*
 * Holds combat attribute ranges keyed by Id. Each record has a description, a talent id, a seed
 * and a minimum and maximum for health, mana, stamina, three attack and defense kinds, attack and
 * move speed, three resistances in attack and defense form, and health and mana recovery. Load
 * reads one row of at least 44 columns in field order and adds the record to a static map; this
 * class has no Save. The lookups run the registered loader callbacks once before their first read,
 * and Clear empties the map without resetting the loaded flag.
 */
using System;
using System.Collections.Generic;

public class Table_CombatAttr2 : Table
{
	/// <summary>
	/// Key of the map; a row whose column 0 is empty keeps Id 0.
	/// </summary>
	[TableMember(0, true)]
	public int Id;		//编号
	/// <summary>
	/// Read as raw text with no empty check, so an empty column gives "" rather than null.
	/// </summary>
	[TableMember(1, false)]
	public string Desc;		//描述
	[TableMember(2, false)]
	public int TalentId;		//天赋编号
	/// <summary>
	/// Only stored here; nothing in this class reads it.
	/// </summary>
	[TableMember(3, false)]
	public int Seed;		//随机种子
	/// <summary>
	/// Every stat from here on is a Min/Max pair in adjacent columns, with the min in the even
	/// column and the max in the odd one, for example MinHp at 4 and MaxHp at 5. Values are kept as
	/// read, with no check on their order.
	/// </summary>
	[TableMember(4, false)]
	public int MinHp;		//Hp
	[TableMember(5, false)]
	public int MaxHp;		//Hp
	[TableMember(6, false)]
	public int MinMp;		//Mp
	[TableMember(7, false)]
	public int MaxMp;		//Mp
	[TableMember(8, false)]
	public int MinSp;		//体力
	[TableMember(9, false)]
	public int MaxSp;		//体力
	[TableMember(10, false)]
	public int MinHAttack;		//外攻击
	[TableMember(11, false)]
	public int MaxHAttack;		//外攻击
	[TableMember(12, false)]
	public int MinHDefense;		//外防御
	[TableMember(13, false)]
	public int MaxHDefense;		//外防御
	[TableMember(14, false)]
	public int MinMAttack;		//内攻击
	[TableMember(15, false)]
	public int MaxMAttack;		//内攻击
	[TableMember(16, false)]
	public int MinMDefense;		//内防御
	[TableMember(17, false)]
	public int MaxMDefense;		//内防御
	[TableMember(18, false)]
	public int MinSAttack;		//法攻击
	[TableMember(19, false)]
	public int MaxSAttack;		//法攻击
	[TableMember(20, false)]
	public int MinSDefense;		//法防御
	[TableMember(21, false)]
	public int MaxSDefense;		//法防御
	[TableMember(22, false)]
	public int MinAgility;		//敏捷度
	[TableMember(23, false)]
	public int MaxAgility;		//敏捷度
	[TableMember(24, false)]
	public int MinAttackSpeed;		//攻击速度
	[TableMember(25, false)]
	public int MaxAttackSpeed;		//攻击速度
	[TableMember(26, false)]
	public int MinMoveSpeed;		//移动速度
	[TableMember(27, false)]
	public int MaxMoveSpeed;		//移动速度
	[TableMember(28, false)]
	public int MinHaltAttack;		//定住抗性(Attack)
	[TableMember(29, false)]
	public int MaxHaltAttack;		//定住抗性(Attack)
	[TableMember(30, false)]
	public int MinHaltDefense;		//定住抗性(Defense)
	[TableMember(31, false)]
	public int MaxHaltDefense;		//定住抗性(Defense)
	[TableMember(32, false)]
	public int MinCharmAttack;		//魅惑抗性(Attack)
	[TableMember(33, false)]
	public int MaxCharmAttack;		//魅惑抗性(Attack)
	[TableMember(34, false)]
	public int MinCharmDefense;		//魅惑抗性(Defense)
	[TableMember(35, false)]
	public int MaxCharmDefense;		//魅惑抗性(Defense)
	[TableMember(36, false)]
	public int MinDizzyAttack;		//眩晕抗性(Attack)
	[TableMember(37, false)]
	public int MaxDizzyAttack;		//眩晕抗性(Attack)
	[TableMember(38, false)]
	public int MinDizzyDefense;		//眩晕抗性(Defense)
	[TableMember(39, false)]
	public int MaxDizzyDefense;		//眩晕抗性(Defense)
	/// <summary>
	/// The last two pairs are recovery rates, ending with MaxMpRecover at column 43, the highest
	/// index Load reads.
	/// </summary>
	[TableMember(40, false)]
	public int MinHpRecover;		//Hp的回复速度
	[TableMember(41, false)]
	public int MaxHpRecover;		//Hp的回复速度
	[TableMember(42, false)]
	public int MinMpRecover;		//Mp的回复速度
	[TableMember(43, false)]
	public int MaxMpRecover;		//Mp的回复速度

	public Table_CombatAttr2() { }

	/// <summary>
	/// Needs at least 44 columns; a shorter row throws at the first missing index, is logged and is
	/// not registered. Fields parsed before the throw stay set on the object that is dropped.
	/// </summary>
	public void Load(List<string> columns)
	{
		try
		{
			if (columns[0] != "") Id = int.Parse(columns[0]);//编号
			// Desc is the only text field, so it is the only column that is neither checked for
			// empty nor parsed.
			Desc = columns[1];//描述
			if (columns[2] != "") TalentId = int.Parse(columns[2]);//天赋编号
			if (columns[3] != "") Seed = int.Parse(columns[3]);//随机种子
			if (columns[4] != "") MinHp = int.Parse(columns[4]);//Hp
			if (columns[5] != "") MaxHp = int.Parse(columns[5]);//Hp
			if (columns[6] != "") MinMp = int.Parse(columns[6]);//Mp
			if (columns[7] != "") MaxMp = int.Parse(columns[7]);//Mp
			if (columns[8] != "") MinSp = int.Parse(columns[8]);//体力
			if (columns[9] != "") MaxSp = int.Parse(columns[9]);//体力
			if (columns[10] != "") MinHAttack = int.Parse(columns[10]);//外攻击
			if (columns[11] != "") MaxHAttack = int.Parse(columns[11]);//外攻击
			if (columns[12] != "") MinHDefense = int.Parse(columns[12]);//外防御
			if (columns[13] != "") MaxHDefense = int.Parse(columns[13]);//外防御
			if (columns[14] != "") MinMAttack = int.Parse(columns[14]);//内攻击
			if (columns[15] != "") MaxMAttack = int.Parse(columns[15]);//内攻击
			if (columns[16] != "") MinMDefense = int.Parse(columns[16]);//内防御
			if (columns[17] != "") MaxMDefense = int.Parse(columns[17]);//内防御
			if (columns[18] != "") MinSAttack = int.Parse(columns[18]);//法攻击
			if (columns[19] != "") MaxSAttack = int.Parse(columns[19]);//法攻击
			if (columns[20] != "") MinSDefense = int.Parse(columns[20]);//法防御
			if (columns[21] != "") MaxSDefense = int.Parse(columns[21]);//法防御
			if (columns[22] != "") MinAgility = int.Parse(columns[22]);//敏捷度
			if (columns[23] != "") MaxAgility = int.Parse(columns[23]);//敏捷度
			if (columns[24] != "") MinAttackSpeed = int.Parse(columns[24]);//攻击速度
			if (columns[25] != "") MaxAttackSpeed = int.Parse(columns[25]);//攻击速度
			if (columns[26] != "") MinMoveSpeed = int.Parse(columns[26]);//移动速度
			if (columns[27] != "") MaxMoveSpeed = int.Parse(columns[27]);//移动速度
			if (columns[28] != "") MinHaltAttack = int.Parse(columns[28]);//定住抗性(Attack)
			if (columns[29] != "") MaxHaltAttack = int.Parse(columns[29]);//定住抗性(Attack)
			if (columns[30] != "") MinHaltDefense = int.Parse(columns[30]);//定住抗性(Defense)
			if (columns[31] != "") MaxHaltDefense = int.Parse(columns[31]);//定住抗性(Defense)
			if (columns[32] != "") MinCharmAttack = int.Parse(columns[32]);//魅惑抗性(Attack)
			if (columns[33] != "") MaxCharmAttack = int.Parse(columns[33]);//魅惑抗性(Attack)
			if (columns[34] != "") MinCharmDefense = int.Parse(columns[34]);//魅惑抗性(Defense)
			if (columns[35] != "") MaxCharmDefense = int.Parse(columns[35]);//魅惑抗性(Defense)
			if (columns[36] != "") MinDizzyAttack = int.Parse(columns[36]);//眩晕抗性(Attack)
			if (columns[37] != "") MaxDizzyAttack = int.Parse(columns[37]);//眩晕抗性(Attack)
			if (columns[38] != "") MinDizzyDefense = int.Parse(columns[38]);//眩晕抗性(Defense)
			if (columns[39] != "") MaxDizzyDefense = int.Parse(columns[39]);//眩晕抗性(Defense)
			if (columns[40] != "") MinHpRecover = int.Parse(columns[40]);//Hp的回复速度
			if (columns[41] != "") MaxHpRecover = int.Parse(columns[41]);//Hp的回复速度
			if (columns[42] != "") MinMpRecover = int.Parse(columns[42]);//Mp的回复速度
			if (columns[43] != "") MaxMpRecover = int.Parse(columns[43]);//Mp的回复速度
			// Added last, so only fully parsed rows can be looked up; a repeated Id throws here,
			// and the first row with that Id stays.
			table_CombatAttr2sIdMap.Add(Id, this);
		}
		catch (Exception e)
		{
			// Reports the Id parsed so far, which is 0 if column 0 was empty or was the column
			// that failed.
			hcore.LogSystem<LogicLog>.Error("load ./PublicTables/component/CombatAttr2.txt :" + Id + "failed!");
		}
	}

	/// <summary>
	/// Lets the loader mark the table as done; from then on getById and getIdMap never run the
	/// callbacks.
	/// </summary>
	public static void SetLoaded()
	{
		table_CombatAttr2sIsLoaded = true;
	}

	/// <summary>
	/// Keeps the loaded flag, so a table cleared after loading stays empty until rows are loaded
	/// again.
	/// </summary>
	public static void Clear()
	{
		table_CombatAttr2sIdMap.Clear();
	}

	/// <summary>
	/// The first call with a callback registered runs all callbacks and sets the flag, even if they
	/// add nothing. Later calls only read the map and return null for an unknown Id.
	/// </summary>
	public static Table_CombatAttr2 getById(int key)
	{
		if (!table_CombatAttr2sIsLoaded && null != table_CombatAttr2sOnLoadFile) { table_CombatAttr2sIsLoaded = true; table_CombatAttr2sOnLoadFile(); };
		Table_CombatAttr2 temp;
		if (table_CombatAttr2sIdMap.TryGetValue(key, out temp))
			return temp;
		return null;
	}

	/// <summary>
	/// Returns the live map, not a copy, so edits by the caller change what every later lookup
	/// sees.
	/// </summary>
	public static Dictionary<int, Table_CombatAttr2> getIdMap()
	{
		if (!table_CombatAttr2sIsLoaded && null != table_CombatAttr2sOnLoadFile) { table_CombatAttr2sIsLoaded = true; table_CombatAttr2sOnLoadFile(); };
		return table_CombatAttr2sIdMap;
	}

	/// <summary>
	/// Adds to the multicast delegate; each callback runs once, in registration order, at the first
	/// lookup.
	/// </summary>
	public static void SetLoadFileCallback(LoadFileCallback callback)
	{
		table_CombatAttr2sOnLoadFile += callback;
	}

	/// <summary>
	/// Stays null until the first registration, which is why both lookups test it before calling
	/// it.
	/// </summary>
	private static LoadFileCallback table_CombatAttr2sOnLoadFile;
	private static Dictionary<int, Table_CombatAttr2> table_CombatAttr2sIdMap = new Dictionary<int, Table_CombatAttr2>();
	private static bool table_CombatAttr2sIsLoaded = false;

}
