/*
 * Parses a profession row into a name, five per-level experience values, five per-level reward
 * values and a rank type. Each instance is kept in a static map keyed by Id. The first lookup runs
 * the registered load callback once, unless SetLoaded was called beforehand.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using hcore;

public class Table_Profession : Table {
    [TableMemberAttribute(0, true, false)]
    public int Id;

    [TableMemberAttribute(1, false, false)]
    public string Name;

    /// <summary>
    /// Its attribute index is 12 because columns 2 to 11 feed the two five-slot arrays, which have
    /// no attribute.
    /// </summary>
    [TableMemberAttribute(12, false, false)]
    public string RankType;

    public int[] LevelExp_ = new int[5];

    public int[] LevelReward_ = new int[5];

    /// <summary>
    /// Expects at least 13 columns, and an empty numeric cell reads as 0. A parse failure, a short
    /// row or a duplicate Id is caught and logged, and the row is left out of the map.
    /// </summary>
    public void Load(List<string> columns) {
        try {
            Id = columns[0]==""?0:int.Parse(columns[0]);
            Name = columns[1];
            // Columns 2 to 6 fill LevelExp_ in order and columns 7 to 11 fill LevelReward_, so
            // cell 4 becomes LevelExp_[2].
            LevelExp_[0] = columns[2]==""?0:int.Parse(columns[2]);
            LevelExp_[1] = columns[3]==""?0:int.Parse(columns[3]);
            LevelExp_[2] = columns[4]==""?0:int.Parse(columns[4]);
            LevelExp_[3] = columns[5]==""?0:int.Parse(columns[5]);
            LevelExp_[4] = columns[6]==""?0:int.Parse(columns[6]);
            LevelReward_[0] = columns[7]==""?0:int.Parse(columns[7]);
            LevelReward_[1] = columns[8]==""?0:int.Parse(columns[8]);
            LevelReward_[2] = columns[9]==""?0:int.Parse(columns[9]);
            LevelReward_[3] = columns[10]==""?0:int.Parse(columns[10]);
            LevelReward_[4] = columns[11]==""?0:int.Parse(columns[11]);
            RankType = columns[12];
            __tableMap.Add(Id, this);
        }
        catch (Exception) {
            LogSystem<LogicLog>.Error("load ./PublicTables/Profession.txt :" + Id + "failed!");
        }
    }
    private static Dictionary<int, Table_Profession> __tableMap = new Dictionary<int, Table_Profession>();

    private static bool __isLoaded = false;

    public static void SetLoaded() {
        __isLoaded = true;
    }

    public static void Clear() {
        __tableMap.Clear();
    }

    /// <summary>
    /// Returns null when the key is absent, including when no callback was registered and nothing
    /// was loaded.
    /// </summary>
    public static Table_Profession getById(int key) {
        if(!__isLoaded && LoadFileCallbackHandler != null){
            __isLoaded=true;
            LoadFileCallbackHandler();
        }
        Table_Profession tableItem;
        if(__tableMap.TryGetValue(key,out tableItem)) {
            return tableItem;
        }
        return null;
    }
    public static Dictionary<int, Table_Profession> getIdMap() {
        if(!__isLoaded && LoadFileCallbackHandler != null){
            __isLoaded=true;
            LoadFileCallbackHandler();
        }
        return __tableMap;
    }
    public int GetLevelExp_Count() {
        return 5;
    }
    public int getLevelExp_ByIndex(int idx) {
        if(idx >=0 && idx < 5) {
            return LevelExp_[idx];
        }
        return -1;
    }
    public int GetLevelReward_Count() {
        return 5;
    }
    public int getLevelReward_ByIndex(int idx) {
        if(idx >=0 && idx < 5) {
            return LevelReward_[idx];
        }
        return -1;
    }

	public static void SetLoadFileCallback (LoadFileCallback callback) {
		LoadFileCallbackHandler+=callback;
	}
	private static LoadFileCallback LoadFileCallbackHandler;
}
