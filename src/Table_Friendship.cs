/*
 * Parses friendship rows that hold three name cells, the experience needed and a reward id. The
 * rows are kept in a static map keyed by Id, which the lookups fill once through the registered
 * load callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using hcore;

public class Table_Friendship : Table {
    [TableMemberAttribute(0, true, false)]
    public int Id;

    /// <summary>
    /// Attribute indexes start at 4 because columns 1 to 3 go into the Name_ array, which has no
    /// attribute.
    /// </summary>
    [TableMemberAttribute(4, false, false)]
    public int NeedExp;

    [TableMemberAttribute(5, false, false)]
    public int RewardId;

    public string[] Name_ = new string[3];

    /// <summary>
    /// Needs at least six columns, and columns 1 to 3 become Name_[0] to Name_[2] as raw text. A
    /// parse failure or a repeated Id is logged and the row is dropped.
    /// </summary>
    public void Load(List<string> columns) {
        try {
            Id = columns[0]==""?0:int.Parse(columns[0]);
            Name_[0] = columns[1];
            Name_[1] = columns[2];
            Name_[2] = columns[3];
            NeedExp = columns[4]==""?0:int.Parse(columns[4]);
            RewardId = columns[5]==""?0:int.Parse(columns[5]);
            __tableMap.Add(Id, this);
        }
        catch (Exception) {
            LogSystem<LogicLog>.Error("load ./PublicTables/Friendship.txt :" + Id + "failed!");
        }
    }
    private static Dictionary<int, Table_Friendship> __tableMap = new Dictionary<int, Table_Friendship>();

    private static bool __isLoaded = false;

    public static void SetLoaded() {
        __isLoaded = true;
    }

    public static void Clear() {
        __tableMap.Clear();
    }

    public static Table_Friendship getById(int key) {
        if(!__isLoaded && LoadFileCallbackHandler != null){
            __isLoaded=true;
            LoadFileCallbackHandler();
        }
        Table_Friendship tableItem;
        if(__tableMap.TryGetValue(key,out tableItem)) {
            return tableItem;
        }
        return null;
    }
    public static Dictionary<int, Table_Friendship> getIdMap() {
        if(!__isLoaded && LoadFileCallbackHandler != null){
            __isLoaded=true;
            LoadFileCallbackHandler();
        }
        return __tableMap;
    }
    public int GetName_Count() {
        return 3;
    }
    public string getName_ByIndex(int idx) {
        // Indexes outside 0 to 2 give an empty string instead of throwing.
        if(idx >=0 && idx < 3) {
            return Name_[idx];
        }
        return "";
    }

	public static void SetLoadFileCallback (LoadFileCallback callback) {
		LoadFileCallbackHandler+=callback;
	}
	private static LoadFileCallback LoadFileCallbackHandler;
}
