/*
 * Holds rank reward rows keyed by a string RankRewardId, each with five reward item id and count
 * pairs kept as raw text. Load fills the pairs and the static map, and Save turns a row back into
 * a column list. The getters run the registered load callback once on first use.
 */
using System;
using System.Collections.Generic;
using hcore;

public class Table_MagicTowerRankReward : Table {
    [TableMemberAttribute(0, true, false)]
    public string RankRewardId;

    /// <summary>
    /// Five slots, and each stays null until Load fills it.
    /// </summary>
    public string[] RewardItemCount_ = new string[5];

    public string[] RewardItemId_ = new string[5];


    /// <summary>
    /// Column 1 is not read. Columns 2 to 11 alternate item id and count, so pair 0 comes from
    /// columns 2 and 3 and pair 4 from columns 10 and 11. At least 12 columns are needed. A
    /// repeated id makes IdMap.Add throw; this is logged, and the row is left out.
    /// </summary>
    public void Load(System.Collections.Generic.List<string> columns) {
        try {
            RankRewardId = columns[0];
            RewardItemId_[0] = (columns[2]);
            RewardItemCount_[0] = (columns[3]);
            RewardItemId_[1] = (columns[4]);
            RewardItemCount_[1] = (columns[5]);
            RewardItemId_[2] = (columns[6]);
            RewardItemCount_[2] = (columns[7]);
            RewardItemId_[3] = (columns[8]);
            RewardItemCount_[3] = (columns[9]);
            RewardItemId_[4] = (columns[10]);
            RewardItemCount_[4] = (columns[11]);
            IdMap.Add(RankRewardId, this);

        } catch (Exception) {
            LogSystem<LogicLog>.Error("load ./PublicTables/MagicTowerRankReward.txt :" + RankRewardId + "failed!");
        }
    }
    
    /// <summary>
    /// Writes 12 columns: the id, an empty column 1 where Load skips one, then the five id and
    /// count pairs in slot order.
    /// </summary>
    public List<string> Save() {
        List<string> columns = new List<string>();
        columns.Add(RankRewardId);
        columns.Add("");
        columns.Add(RewardItemId_[0]);
        columns.Add(RewardItemCount_[0]);
        columns.Add(RewardItemId_[1]);
        columns.Add(RewardItemCount_[1]);
        columns.Add(RewardItemId_[2]);
        columns.Add(RewardItemCount_[2]);
        columns.Add(RewardItemId_[3]);
        columns.Add(RewardItemCount_[3]);
        columns.Add(RewardItemId_[4]);
        columns.Add(RewardItemCount_[4]);
        return columns;
    }

    private static Dictionary<string, Table_MagicTowerRankReward> IdMap = new Dictionary<string, Table_MagicTowerRankReward>();

    private static bool mLoaded = false;

    public static void SetLoaded()
    {
        mLoaded = true;
    }

    public static void Clear()
    {
        IdMap.Clear();
    }

    private static LoadFileCallback LoadFileHandle;

    /// <summary>
    /// Keys are compared as exact strings, so "01" and "1" are different ids. mLoaded is set before
    /// loading so that nested lookups do not rerun the callback.
    /// </summary>
    public static Table_MagicTowerRankReward getByRankRewardId(string key) {
        if (!mLoaded && LoadFileHandle != null)
        {
            mLoaded = true;
            LoadFileHandle();
        }

        Table_MagicTowerRankReward ret;
        if (IdMap.TryGetValue(key, out ret)) {
            return ret;
        } else {
            return null;
        }
    }

    public static Dictionary<string, Table_MagicTowerRankReward> getRankRewardIdMap() {
        if (!mLoaded && LoadFileHandle != null)
        {
            mLoaded = true;
            LoadFileHandle();
        }
        return IdMap;
    }

    public int GetRewardItemCount_Count() {
        return 5;
    }

    /// <summary>
    /// Valid indices are 0 to 4; any other index returns an empty string rather than throwing.
    /// </summary>
    public string getRewardItemCount_ByIndex(int idx) {
        if (idx >= 0 && idx < 5) {
            return RewardItemCount_[idx];
        }
        return "";
    }

    public int GetRewardItemId_Count() {
        return 5;
    }

    /// <summary>
    /// Uses the same 0 to 4 range as the counts, so index i here pairs with index i in the counts.
    /// </summary>
    public string getRewardItemId_ByIndex(int idx) {
        if (idx >= 0 && idx < 5) {
            return RewardItemId_[idx];
        }
        return "";
    }

    public static void SetLoadFileCallback(LoadFileCallback callback)
    {
        LoadFileHandle += callback;
    }
}
