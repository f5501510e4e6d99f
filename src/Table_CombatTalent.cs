/*
 * Holds combat talent ranges keyed by Id. Each record has a description, a star level and a
 * minimum and maximum for health, stamina, three attack and defense kinds, attack and move speed,
 * three resistances in attack and defense form, and health and mana recovery. Load reads one row
 * of at least 41 columns in field order and adds the record to a static map; this class has no
 * Save. The lookups run the registered loader callbacks once before their first read, unless
 * SetLoaded was called first, and Clear empties the map but leaves that flag set.
 */
using System;
using System.Collections.Generic;

public class Table_CombatTalent : Table
{
	/// <summary>
	/// Key of the map; an empty column 0 leaves Id at 0, so every such row shares key 0, and only
	/// the first of them is kept.
	/// </summary>
	[TableMember(0, true)]
	public int Id;		//编号
	/// <summary>
	/// Raw text; an empty column gives "".
	/// </summary>
	[TableMember(1, false)]
	public string Desc;		//描述
	[TableMember(2, false)]
	public int StarLevel;		//星级
	/// <summary>
	/// The pairs start one column earlier than in Table_CombatAttr2, with MinHp at 3 here and at 4
	/// there.
	/// </summary>
	[TableMember(3, false)]
	public int MinHp;		//Hp
	[TableMember(4, false)]
	public int MaxHp;		//Hp
	/// <summary>
	/// This table has no Mp range, so stamina follows Hp directly: MinSp is at column 5 here and at
	/// 8 in Table_CombatAttr2. Rows must not be copied between the two tables by position.
	/// </summary>
	[TableMember(5, false)]
	public int MinSp;		//体力
	[TableMember(6, false)]
	public int MaxSp;		//体力
	[TableMember(7, false)]
	public int MinHAttack;		//外攻击
	[TableMember(8, false)]
	public int MaxHAttack;		//外攻击
	[TableMember(9, false)]
	public int MinHDefense;		//外防御
	[TableMember(10, false)]
	public int MaxHDefense;		//外防御
	[TableMember(11, false)]
	public int MinMAttack;		//内攻击
	[TableMember(12, false)]
	public int MaxMAttack;		//内攻击
	[TableMember(13, false)]
	public int MinMDefense;		//内防御
	[TableMember(14, false)]
	public int MaxMDefense;		//内防御
	[TableMember(15, false)]
	public int MinSAttack;		//法攻击
	[TableMember(16, false)]
	public int MaxSAttack;		//法攻击
	[TableMember(17, false)]
	public int MinSDefense;		//法防御
	[TableMember(18, false)]
	public int MaxSDefense;		//法防御
	[TableMember(19, false)]
	public int MinAgility;		//敏捷度
	[TableMember(20, false)]
	public int MaxAgility;		//敏捷度
	[TableMember(21, false)]
	public int MinAttackSpeed;		//攻击速度
	[TableMember(22, false)]
	public int MaxAttackSpeed;		//攻击速度
	[TableMember(23, false)]
	public int MinMoveSpeed;		//移动速度
	[TableMember(24, false)]
	public int MaxMoveSpeed;		//移动速度
	[TableMember(25, false)]
	public int MinHaltAttack;		//定住抗性(Attack)
	[TableMember(26, false)]
	public int MaxHaltAttack;		//定住抗性(Attack)
	[TableMember(27, false)]
	public int MinHaltDefense;		//定住抗性(Defense)
	[TableMember(28, false)]
	public int MaxHaltDefense;		//定住抗性(Defense)
	[TableMember(29, false)]
	public int MinCharmAttack;		//魅惑抗性(Attack)
	[TableMember(30, false)]
	public int MaxCharmAttack;		//魅惑抗性(Attack)
	[TableMember(31, false)]
	public int MinCharmDefense;		//魅惑抗性(Defense)
	[TableMember(32, false)]
	public int MaxCharmDefense;		//魅惑抗性(Defense)
	[TableMember(33, false)]
	public int MinDizzyAttack;		//眩晕抗性(Attack)
	[TableMember(34, false)]
	public int MaxDizzyAttack;		//眩晕抗性(Attack)
	[TableMember(35, false)]
	public int MinDizzyDefense;		//眩晕抗性(Defense)
	[TableMember(36, false)]
	public int MaxDizzyDefense;		//眩晕抗性(Defense)
	[TableMember(37, false)]
	public int MinHpRecover;		//Hp的回复速度
	[TableMember(38, false)]
	public int MaxHpRecover;		//Hp的回复速度
	/// <summary>
	/// Mana recovery is still present, and its pair in columns 39 and 40 is the last one Load
	/// reads.
	/// </summary>
	[TableMember(39, false)]
	public int MinMpRecover;		//Mp的回复速度
	[TableMember(40, false)]
	public int MaxMpRecover;		//Mp的回复速度

	public Table_CombatTalent() { }

	/// <summary>
	/// Needs at least 41 columns. An empty numeric column leaves 0. A short row, a non-numeric
	/// column or a repeated Id throws; the error is logged and the record is not added.
	/// </summary>
	public void Load(List<string> columns)
	{
		try
		{
			if (columns[0] != "") Id = int.Parse(columns[0]);//编号
			// The only column taken without an empty check or a parse.
			Desc = columns[1];//描述
			if (columns[2] != "") StarLevel = int.Parse(columns[2]);//星级
			if (columns[3] != "") MinHp = int.Parse(columns[3]);//Hp
			if (columns[4] != "") MaxHp = int.Parse(columns[4]);//Hp
			if (columns[5] != "") MinSp = int.Parse(columns[5]);//体力
			if (columns[6] != "") MaxSp = int.Parse(columns[6]);//体力
			if (columns[7] != "") MinHAttack = int.Parse(columns[7]);//外攻击
			if (columns[8] != "") MaxHAttack = int.Parse(columns[8]);//外攻击
			if (columns[9] != "") MinHDefense = int.Parse(columns[9]);//外防御
			if (columns[10] != "") MaxHDefense = int.Parse(columns[10]);//外防御
			if (columns[11] != "") MinMAttack = int.Parse(columns[11]);//内攻击
			if (columns[12] != "") MaxMAttack = int.Parse(columns[12]);//内攻击
			if (columns[13] != "") MinMDefense = int.Parse(columns[13]);//内防御
			if (columns[14] != "") MaxMDefense = int.Parse(columns[14]);//内防御
			if (columns[15] != "") MinSAttack = int.Parse(columns[15]);//法攻击
			if (columns[16] != "") MaxSAttack = int.Parse(columns[16]);//法攻击
			if (columns[17] != "") MinSDefense = int.Parse(columns[17]);//法防御
			if (columns[18] != "") MaxSDefense = int.Parse(columns[18]);//法防御
			if (columns[19] != "") MinAgility = int.Parse(columns[19]);//敏捷度
			if (columns[20] != "") MaxAgility = int.Parse(columns[20]);//敏捷度
			if (columns[21] != "") MinAttackSpeed = int.Parse(columns[21]);//攻击速度
			if (columns[22] != "") MaxAttackSpeed = int.Parse(columns[22]);//攻击速度
			if (columns[23] != "") MinMoveSpeed = int.Parse(columns[23]);//移动速度
			if (columns[24] != "") MaxMoveSpeed = int.Parse(columns[24]);//移动速度
			if (columns[25] != "") MinHaltAttack = int.Parse(columns[25]);//定住抗性(Attack)
			if (columns[26] != "") MaxHaltAttack = int.Parse(columns[26]);//定住抗性(Attack)
			if (columns[27] != "") MinHaltDefense = int.Parse(columns[27]);//定住抗性(Defense)
			if (columns[28] != "") MaxHaltDefense = int.Parse(columns[28]);//定住抗性(Defense)
			if (columns[29] != "") MinCharmAttack = int.Parse(columns[29]);//魅惑抗性(Attack)
			if (columns[30] != "") MaxCharmAttack = int.Parse(columns[30]);//魅惑抗性(Attack)
			if (columns[31] != "") MinCharmDefense = int.Parse(columns[31]);//魅惑抗性(Defense)
			if (columns[32] != "") MaxCharmDefense = int.Parse(columns[32]);//魅惑抗性(Defense)
			if (columns[33] != "") MinDizzyAttack = int.Parse(columns[33]);//眩晕抗性(Attack)
			if (columns[34] != "") MaxDizzyAttack = int.Parse(columns[34]);//眩晕抗性(Attack)
			if (columns[35] != "") MinDizzyDefense = int.Parse(columns[35]);//眩晕抗性(Defense)
			if (columns[36] != "") MaxDizzyDefense = int.Parse(columns[36]);//眩晕抗性(Defense)
			if (columns[37] != "") MinHpRecover = int.Parse(columns[37]);//Hp的回复速度
			if (columns[38] != "") MaxHpRecover = int.Parse(columns[38]);//Hp的回复速度
			if (columns[39] != "") MinMpRecover = int.Parse(columns[39]);//Mp的回复速度
			if (columns[40] != "") MaxMpRecover = int.Parse(columns[40]);//Mp的回复速度
			// Runs only after all 41 columns parsed, so a half-read row is never reachable by
			// lookup.
			table_CombatTalentsIdMap.Add(Id, this);
		}
		catch (Exception e)
		{
			// Logs the Id as far as it was parsed, which is 0 if column 0 was empty or failed.
			hcore.LogSystem<LogicLog>.Error("load ./PublicTables/component/CombatTalent.txt :" + Id + "failed!");
		}
	}

	public static void SetLoaded()
	{
		table_CombatTalentsIsLoaded = true;
	}

	/// <summary>
	/// Does not reset the loaded flag, so after this the lookups return null instead of running the
	/// callbacks again.
	/// </summary>
	public static void Clear()
	{
		table_CombatTalentsIdMap.Clear();
	}

	public static Table_CombatTalent getById(int key)
	{
		// The flag is set before the callbacks run, so a lookup from inside a callback reads the
		// partly filled map instead of recursing.
		if (!table_CombatTalentsIsLoaded && null != table_CombatTalentsOnLoadFile) { table_CombatTalentsIsLoaded = true; table_CombatTalentsOnLoadFile(); };
		Table_CombatTalent temp;
		if (table_CombatTalentsIdMap.TryGetValue(key, out temp))
			return temp;
		return null;
	}

	public static Dictionary<int, Table_CombatTalent> getIdMap()
	{
		// Hands out the shared map itself, so callers see rows added later and can change it for
		// everyone.
		if (!table_CombatTalentsIsLoaded && null != table_CombatTalentsOnLoadFile) { table_CombatTalentsIsLoaded = true; table_CombatTalentsOnLoadFile(); };
		return table_CombatTalentsIdMap;
	}

	public static void SetLoadFileCallback(LoadFileCallback callback)
	{
		// Combined with +=, so each registration adds another callback and none replaces an
		// earlier one.
		table_CombatTalentsOnLoadFile += callback;
	}

	/// <summary>
	/// Null until a callback is registered; without one, lookups never set the loaded flag and only
	/// read the map.
	/// </summary>
	private static LoadFileCallback table_CombatTalentsOnLoadFile;
	private static Dictionary<int, Table_CombatTalent> table_CombatTalentsIdMap = new Dictionary<int, Table_CombatTalent>();
	private static bool table_CombatTalentsIsLoaded = false;

}
