/*
 * Parses lottery rows and indexes each one by Id and also, in load order, by GroupId, so all draws
 * of one group can be fetched as a list. The Id and group lookups run the registered load callback
 * on first use and set __isLoaded, while the GroupIdMap property reloads whenever its map is
 * empty. Each row also carries three reward rate values in a fixed array.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using hcore;

public class Table_Lottery : Table {
    [TableMemberAttribute(0, true, false)]
    public int Id;

    /// <summary>
    /// Load does not read column 1, so attribute indexes jump from 0 to 2.
    /// </summary>
    [TableMemberAttribute(2, false, false)]
    public int RewardId;

    [TableMemberAttribute(3, false, false)]
    public int ComfortRewardId;

    [TableMemberAttribute(4, false, true)]
    public int GroupId;

    [TableMemberAttribute(5, false, false)]
    public int FreeTimesDaily;

    [TableMemberAttribute(6, false, false)]
    public int CostDiamond;

    public int[] GainRewardRate_ = new int[3];

    /// <summary>
    /// Needs at least ten columns, and a blank cell becomes 0. A parse failure, a short row or a
    /// repeated Id is logged, and the row is then missing from both maps.
    /// </summary>
    public void Load(List<string> columns) {
        try {
            Id = columns[0]==""?0:int.Parse(columns[0]);
            RewardId = columns[2]==""?0:int.Parse(columns[2]);
            ComfortRewardId = columns[3]==""?0:int.Parse(columns[3]);
            GroupId = columns[4]==""?0:int.Parse(columns[4]);
            FreeTimesDaily = columns[5]==""?0:int.Parse(columns[5]);
            CostDiamond = columns[6]==""?0:int.Parse(columns[6]);
            GainRewardRate_[0] = columns[7]==""?0:int.Parse(columns[7]);
            GainRewardRate_[1] = columns[8]==""?0:int.Parse(columns[8]);
            GainRewardRate_[2] = columns[9]==""?0:int.Parse(columns[9]);
            __tableMap.Add(Id, this);
            // A group's list is created on the first row with that GroupId; rows with GroupId 2,
            // 5, 2 give 2 -> [first, third] and 5 -> [second].
            if(!groupIdIdMap.ContainsKey(GroupId)) {
                groupIdIdMap.Add(GroupId, new List<Table_Lottery>());
            }
            groupIdIdMap[GroupId].Add(this);
        }
        catch (Exception) {
            LogSystem<LogicLog>.Error("load ./PublicTables/Lottery.txt :" + Id + "failed!");
        }
    }
    private static Dictionary<int, Table_Lottery> __tableMap = new Dictionary<int, Table_Lottery>();

    private static Dictionary<int, List<Table_Lottery>> groupIdIdMap = new Dictionary<int, List<Table_Lottery>>();

    private static bool __isLoaded = false;

    public static void SetLoaded() {
        __isLoaded = true;
    }

    public static void Clear() {
        __tableMap.Clear();
        groupIdIdMap.Clear();
    }

    public static Table_Lottery getById(int key) {
        if(!__isLoaded && LoadFileCallbackHandler != null){
            __isLoaded=true;
            LoadFileCallbackHandler();
        }
        Table_Lottery tableItem;
        if(__tableMap.TryGetValue(key,out tableItem)) {
            return tableItem;
        }
        return null;
    }
    public static Dictionary<int, Table_Lottery> getIdMap() {
        if(!__isLoaded && LoadFileCallbackHandler != null){
            __isLoaded=true;
            LoadFileCallbackHandler();
        }
        return __tableMap;
    }
    /// <summary>
    /// An unknown group gives a new empty list that is not kept, while a known group gives the live
    /// stored list.
    /// </summary>
    public static List<Table_Lottery> getListByGroupId(int key) {
        if(!__isLoaded && LoadFileCallbackHandler != null){
            __isLoaded=true;
            LoadFileCallbackHandler();
        }
        List<Table_Lottery> list;
        if(groupIdIdMap.TryGetValue(key,out list)) {
            return list;
        }
        return new List<Table_Lottery>();
    }

    public static Dictionary<int, List<Table_Lottery>> GroupIdMap {
        get {
            // This does not set __isLoaded, so a later Id lookup can still run the callback.
            if(groupIdIdMap.Count==0 && LoadFileCallbackHandler != null){
                LoadFileCallbackHandler();
            }
            return groupIdIdMap;
        }
    }

    public int GetGainRewardRate_Count() {
        return 3;
    }
    public int getGainRewardRate_ByIndex(int idx) {
        if(idx >=0 && idx < 3) {
            return GainRewardRate_[idx];
        }
        return -1;
    }

	public static void SetLoadFileCallback (LoadFileCallback callback) {
		LoadFileCallbackHandler+=callback;
	}
	private static LoadFileCallback LoadFileCallbackHandler;
}
