/*
 * Turns one tab-text row of tower stats into an instance and registers it in a static map keyed by
 * Id. The static lookups call the registered load callback the first time they run, unless
 * SetLoaded already marked the table loaded, and then read that map. The two level pairs are kept
 * in fixed two-slot arrays that are read through bounds-checked getters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using hcore;

public class Table_AttackTower : Table {
    [TableMemberAttribute(0, true, false)]
    public int Id;

    [TableMemberAttribute(1, false, false)]
    public string Name;

    [TableMemberAttribute(2, false, false)]
    public int Hp;

    [TableMemberAttribute(3, false, false)]
    public float MoveSpeed;

    [TableMemberAttribute(4, false, false)]
    public int Attack;

    [TableMemberAttribute(5, false, false)]
    public int Defense;

    [TableMemberAttribute(6, false, false)]
    public bool InVisiable;

    public int[] AddAttackLevel_ = new int[2];

    public int[] AddDefenseLevel_ = new int[2];

    /// <summary>
    /// Empty cells become 0 or false, and a flag is true only when its cell parses to exactly 1, so
    /// "2" reads as false. A non-numeric cell, a row shorter than eleven columns, or an Id already
    /// in the map throws. The exception is caught and logged, and the row is not stored.
    /// </summary>
    public void Load(List<string> columns) {
        try {
            Id = columns[0]==""?0:int.Parse(columns[0]);
            Name = columns[1];
            Hp = columns[2]==""?0:int.Parse(columns[2]);
            MoveSpeed = columns[3]==""?0:float.Parse(columns[3]);
            Attack = columns[4]==""?0:int.Parse(columns[4]);
            Defense = columns[5]==""?0:int.Parse(columns[5]);
            InVisiable = columns[6]==""?false:(int.Parse(columns[6])==1);
            AddAttackLevel_[0] = columns[7]==""?0:int.Parse(columns[7]);
            AddAttackLevel_[1] = columns[8]==""?0:int.Parse(columns[8]);
            AddDefenseLevel_[0] = columns[9]==""?0:int.Parse(columns[9]);
            AddDefenseLevel_[1] = columns[10]==""?0:int.Parse(columns[10]);
            __tableMap.Add(Id, this);
        }
        catch (Exception) {
            LogSystem<LogicLog>.Error("load ./ClientTables/AttackTower.txt :" + Id + "failed!");
        }
    }
    private static Dictionary<int, Table_AttackTower> __tableMap = new Dictionary<int, Table_AttackTower>();

    private static bool __isLoaded = false;

    public static void SetLoaded() {
        __isLoaded = true;
    }

    public static void Clear() {
        __tableMap.Clear();
    }

    public static Table_AttackTower getById(int key) {
        // The flag is set before the callback runs, so a lookup made from inside the callback
        // reads the map as it stands instead of starting another load.
        if(!__isLoaded && LoadFileCallbackHandler != null){
            __isLoaded=true;
            LoadFileCallbackHandler();
        }
        Table_AttackTower tableItem;
        if(__tableMap.TryGetValue(key,out tableItem)) {
            return tableItem;
        }
        return null;
    }
    public static Dictionary<int, Table_AttackTower> getIdMap() {
        if(!__isLoaded && LoadFileCallbackHandler != null){
            __isLoaded=true;
            LoadFileCallbackHandler();
        }
        return __tableMap;
    }
    public int GetAddAttackLevel_Count() {
        return 2;
    }
    public int getAddAttackLevel_ByIndex(int idx) {
        // Indexes outside 0 to 1 give -1 rather than throwing.
        if(idx >=0 && idx < 2) {
            return AddAttackLevel_[idx];
        }
        return -1;
    }
    public int GetAddDefenseLevel_Count() {
        return 2;
    }
    public int getAddDefenseLevel_ByIndex(int idx) {
        if(idx >=0 && idx < 2) {
            return AddDefenseLevel_[idx];
        }
        return -1;
    }

	public static void SetLoadFileCallback (LoadFileCallback callback) {
		LoadFileCallbackHandler+=callback;
	}
	private static LoadFileCallback LoadFileCallbackHandler;
}
