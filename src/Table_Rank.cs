/*
 * Parses ranking rows and indexes each one two ways: by Id in __tableMap, and by its Class value
 * in classIdMap, where rows that share a class collect into one list in load order. The Id and
 * class lookups run the registered load callback on first use and set __isLoaded. The ClassMap
 * property instead decides for itself by checking whether the class map is empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using hcore;

public class Table_Rank : Table {
    [TableMemberAttribute(0, true, false)]
    public int Id;

    [TableMemberAttribute(1, false, false)]
    public string ClassName;

    [TableMemberAttribute(2, false, false)]
    public string Name;

    [TableMemberAttribute(3, false, false)]
    public bool Active;

    [TableMemberAttribute(4, false, false)]
    public bool IsGlobal;

    /// <summary>
    /// The only field whose attribute has its third argument true, and the field Load uses to build
    /// the class grouping.
    /// </summary>
    [TableMemberAttribute(5, false, true)]
    public int Class;

    [TableMemberAttribute(6, false, false)]
    public string ScoreName;

    [TableMemberAttribute(7, false, false)]
    public int ClearStrategy;

    [TableMemberAttribute(11, false, false)]
    public bool CanSub;

    [TableMemberAttribute(12, false, false)]
    public bool HasValue;

    public int[] Reward_ = new int[3];

    public void Load(List<string> columns) {
        try {
            Id = columns[0]==""?0:int.Parse(columns[0]);
            ClassName = columns[1];
            Name = columns[2];
            Active = columns[3]==""?false:(int.Parse(columns[3])==1);
            IsGlobal = columns[4]==""?false:(int.Parse(columns[4])==1);
            Class = columns[5]==""?0:int.Parse(columns[5]);
            ScoreName = columns[6];
            ClearStrategy = columns[7]==""?0:int.Parse(columns[7]);
            Reward_[0] = columns[8]==""?0:int.Parse(columns[8]);
            Reward_[1] = columns[9]==""?0:int.Parse(columns[9]);
            Reward_[2] = columns[10]==""?0:int.Parse(columns[10]);
            CanSub = columns[11]==""?false:(int.Parse(columns[11])==1);
            HasValue = columns[12]==""?false:(int.Parse(columns[12])==1);
            // The class list is updated only after the Id insert succeeds, so a row rejected for a
            // repeated Id or a bad cell never appears in either map.
            __tableMap.Add(Id, this);
            // For example, rows with Class 3, 3 and 7 give classIdMap entries 3 -> [first, second]
            // and 7 -> [third].
            if(!classIdMap.ContainsKey(Class)) {
                classIdMap.Add(Class, new List<Table_Rank>());
            }
            classIdMap[Class].Add(this);
        }
        catch (Exception) {
            LogSystem<LogicLog>.Error("load ./PublicTables/Rank.txt :" + Id + "failed!");
        }
    }
    private static Dictionary<int, Table_Rank> __tableMap = new Dictionary<int, Table_Rank>();

    private static Dictionary<int, List<Table_Rank>> classIdMap = new Dictionary<int, List<Table_Rank>>();

    private static bool __isLoaded = false;

    public static void SetLoaded() {
        __isLoaded = true;
    }

    /// <summary>
    /// Both maps are emptied together, so the Id view and the class view stay consistent.
    /// </summary>
    public static void Clear() {
        __tableMap.Clear();
        classIdMap.Clear();
    }

    public static Table_Rank getById(int key) {
        if(!__isLoaded && LoadFileCallbackHandler != null){
            __isLoaded=true;
            LoadFileCallbackHandler();
        }
        Table_Rank tableItem;
        if(__tableMap.TryGetValue(key,out tableItem)) {
            return tableItem;
        }
        return null;
    }
    public static Dictionary<int, Table_Rank> getIdMap() {
        if(!__isLoaded && LoadFileCallbackHandler != null){
            __isLoaded=true;
            LoadFileCallbackHandler();
        }
        return __tableMap;
    }
    public static List<Table_Rank> getListByClass(int key) {
        if(!__isLoaded && LoadFileCallbackHandler != null){
            __isLoaded=true;
            LoadFileCallbackHandler();
        }
        List<Table_Rank> list;
        if(classIdMap.TryGetValue(key,out list)) {
            return list;
        }
        // A missing class yields a fresh empty list that is not stored, so adding to it does not
        // change the table; a found list is the live shared one.
        return new List<Table_Rank>();
    }

    public static Dictionary<int, List<Table_Rank>> ClassMap {
        get {
            // This tests emptiness instead of __isLoaded and never sets the flag, so the callback
            // runs on every access while the class map stays empty.
            if(classIdMap.Count==0 && LoadFileCallbackHandler != null){
                LoadFileCallbackHandler();
            }
            return classIdMap;
        }
    }

    public int GetReward_Count() {
        return 3;
    }
    public int getReward_ByIndex(int idx) {
        if(idx >=0 && idx < 3) {
            return Reward_[idx];
        }
        return -1;
    }

	public static void SetLoadFileCallback (LoadFileCallback callback) {
		LoadFileCallbackHandler+=callback;
	}
	private static LoadFileCallback LoadFileCallbackHandler;
}
