/*
 * Parses one row of game-mode settings per instance and files it in a static map keyed by Id,
 * which the first lookup fills through the registered callback. Assist items, evaluation rewards
 * and rank rewards come from columns 11 to 25 and are gathered into fixed arrays. The reward cells
 * are kept as raw strings. Clear empties the map but leaves the loaded flag set, so later lookups
 * do not reload.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using hcore;

public class Table_Game : Table {
    [TableMemberAttribute(0, true, false)]
    public int Id;

    [TableMemberAttribute(1, false, false)]
    public string Desc;

    [TableMemberAttribute(2, false, false)]
    public bool IsOpen;

    [TableMemberAttribute(3, false, false)]
    public int ModeCount;

    [TableMemberAttribute(4, false, false)]
    public string MinGameTime;

    [TableMemberAttribute(5, false, false)]
    public int DailyChallengeCount;

    [TableMemberAttribute(6, false, false)]
    public int DailyGameCount;

    [TableMemberAttribute(7, false, false)]
    public int DailyMaxGameCount;

    [TableMemberAttribute(8, false, false)]
    public int ChallengeUseDiamond;

    [TableMemberAttribute(9, false, false)]
    public int ChallengeUseCoin;

    [TableMemberAttribute(10, false, false)]
    public int UseCoinChallengeCount;

    /// <summary>
    /// Its attribute index is 26 because columns 11 to 25 feed the array fields, which carry no
    /// attribute.
    /// </summary>
    [TableMemberAttribute(26, false, false)]
    public int ProfessionType;

    public int[] AssistUseItemCount_ = new int[3];

    public int[] AssistUseItemId_ = new int[3];

    public string[] EvaluateReward_ = new string[6];

    public string[] RankReward_ = new string[3];

    /// <summary>
    /// A row needs at least 27 columns. A shorter row, a non-numeric cell or a repeated Id throws,
    /// and the error is logged with whatever Id was parsed; the row is left out of the map.
    /// </summary>
    public void Load(List<string> columns) {
        try {
            Id = columns[0]==""?0:int.Parse(columns[0]);
            Desc = columns[1];
            IsOpen = columns[2]==""?false:(int.Parse(columns[2])==1);
            ModeCount = columns[3]==""?0:int.Parse(columns[3]);
            MinGameTime = columns[4];
            DailyChallengeCount = columns[5]==""?0:int.Parse(columns[5]);
            DailyGameCount = columns[6]==""?0:int.Parse(columns[6]);
            DailyMaxGameCount = columns[7]==""?0:int.Parse(columns[7]);
            ChallengeUseDiamond = columns[8]==""?0:int.Parse(columns[8]);
            ChallengeUseCoin = columns[9]==""?0:int.Parse(columns[9]);
            UseCoinChallengeCount = columns[10]==""?0:int.Parse(columns[10]);
            // Item ids and counts alternate. For example, cells 11 to 16 holding
            // "5","2","","","7","1" give ids {5,0,7} and counts {2,0,1}.
            AssistUseItemId_[0] = columns[11]==""?0:int.Parse(columns[11]);
            AssistUseItemCount_[0] = columns[12]==""?0:int.Parse(columns[12]);
            AssistUseItemId_[1] = columns[13]==""?0:int.Parse(columns[13]);
            AssistUseItemCount_[1] = columns[14]==""?0:int.Parse(columns[14]);
            AssistUseItemId_[2] = columns[15]==""?0:int.Parse(columns[15]);
            AssistUseItemCount_[2] = columns[16]==""?0:int.Parse(columns[16]);
            // Text cells are stored as read, with no parsing, so an empty cell stays an empty
            // string.
            EvaluateReward_[0] = columns[17];
            EvaluateReward_[1] = columns[18];
            EvaluateReward_[2] = columns[19];
            EvaluateReward_[3] = columns[20];
            EvaluateReward_[4] = columns[21];
            EvaluateReward_[5] = columns[22];
            RankReward_[0] = columns[23];
            RankReward_[1] = columns[24];
            RankReward_[2] = columns[25];
            ProfessionType = columns[26]==""?0:int.Parse(columns[26]);
            __tableMap.Add(Id, this);
        }
        catch (Exception) {
            LogSystem<LogicLog>.Error("load ./PublicTables/Game.txt :" + Id + "failed!");
        }
    }
    private static Dictionary<int, Table_Game> __tableMap = new Dictionary<int, Table_Game>();

    private static bool __isLoaded = false;

    public static void SetLoaded() {
        __isLoaded = true;
    }

    /// <summary>
    /// Only the map is emptied and __isLoaded keeps its value, so after Clear the lookups find
    /// nothing until rows are loaded again.
    /// </summary>
    public static void Clear() {
        __tableMap.Clear();
    }

    public static Table_Game getById(int key) {
        if(!__isLoaded && LoadFileCallbackHandler != null){
            __isLoaded=true;
            LoadFileCallbackHandler();
        }
        Table_Game tableItem;
        if(__tableMap.TryGetValue(key,out tableItem)) {
            return tableItem;
        }
        return null;
    }
    /// <summary>
    /// Returns the live map, not a copy, so changes made by a caller are seen by every later
    /// lookup.
    /// </summary>
    public static Dictionary<int, Table_Game> getIdMap() {
        if(!__isLoaded && LoadFileCallbackHandler != null){
            __isLoaded=true;
            LoadFileCallbackHandler();
        }
        return __tableMap;
    }
    public int GetAssistUseItemCount_Count() {
        return 3;
    }
    public int getAssistUseItemCount_ByIndex(int idx) {
        if(idx >=0 && idx < 3) {
            return AssistUseItemCount_[idx];
        }
        return -1;
    }
    public int GetAssistUseItemId_Count() {
        return 3;
    }
    public int getAssistUseItemId_ByIndex(int idx) {
        if(idx >=0 && idx < 3) {
            return AssistUseItemId_[idx];
        }
        return -1;
    }
    public int GetEvaluateReward_Count() {
        return 6;
    }
    /// <summary>
    /// An out-of-range index returns an empty string, the same value an empty reward cell holds.
    /// </summary>
    public string getEvaluateReward_ByIndex(int idx) {
        if(idx >=0 && idx < 6) {
            return EvaluateReward_[idx];
        }
        return "";
    }
    public int GetRankReward_Count() {
        return 3;
    }
    public string getRankReward_ByIndex(int idx) {
        if(idx >=0 && idx < 3) {
            return RankReward_[idx];
        }
        return "";
    }

	/// <summary>
	/// The callback is added with +=, so registered callbacks are chained and all of them run, in
	/// registration order, on the first lookup.
	/// </summary>
	public static void SetLoadFileCallback (LoadFileCallback callback) {
		LoadFileCallbackHandler+=callback;
	}
	private static LoadFileCallback LoadFileCallbackHandler;
}
