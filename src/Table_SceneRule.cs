/*
 * Loads scene rule rows into Table_SceneRule objects keyed by Id; each row holds two recovery
 * rates and three yes/no permissions, and column 1 is not read. getById and getIdMap load lazily
 * by calling the registered callbacks once.
 */
using System;
using System.Collections.Generic;
using hcore;

public class Table_SceneRule : Table
{
    [TableMemberAttribute(0, true, false)]
    public int Id;

    [TableMemberAttribute(2, false, false)]
    public int PlayerRecoveryHpRate;

    [TableMemberAttribute(3, false, false)]
    public int NpcRecoveryHpRate;

    [TableMemberAttribute(4, false, false)]
    public bool CanUseRecovertHpItem;

    [TableMemberAttribute(5, false, false)]
    public bool CanUseRecovertHpSkill;

    [TableMemberAttribute(6, false, false)]
    public bool CanUseIncMaxMpItem;

    public void Load(List<string> columns)
    {
        try
        {
            string column0 = columns[0];
            if (column0 != "")
            {
                this.Id = int.Parse(column0);
            }
            string column2 = columns[2];
            if (column2 != "")
            {
                this.PlayerRecoveryHpRate = int.Parse(column2);
            }
            string column3 = columns[3];
            if (column3 != "")
            {
                this.NpcRecoveryHpRate = int.Parse(column3);
            }
            string column4 = columns[4];
            if (column4 != "")
            {
                // Each flag is true only when its cell parses to the integer 1. "0" or other
                // numbers give false, an empty cell leaves false, and text such as "true" throws.
                this.CanUseRecovertHpItem = int.Parse(column4) == 1;
            }
            string column5 = columns[5];
            if (column5 != "")
            {
                this.CanUseRecovertHpSkill = int.Parse(column5) == 1;
            }
            string column6 = columns[6];
            if (column6 != "")
            {
                this.CanUseIncMaxMpItem = int.Parse(column6) == 1;
            }
            // Registration is the last step, so a row with any bad cell is left out. A repeated Id
            // throws, and the first row is kept.
            byId.Add(this.Id, this);
        }
        catch (Exception)
        {
            // The exception is swallowed after logging, so the failure doesn't reach the caller of
            // Load.
            LogSystem<LogicLog>.Error("load ./PublicTables/scene/SceneRule.txt :" + this.Id + "failed!", new object[0]);
        }
    }


    private static Dictionary<int, Table_SceneRule> byId = new Dictionary<int, Table_SceneRule>();
    private static bool loaded = false;
    private static LoadFileCallback loadFileCallback;

    public static void SetLoaded()
    {
        loaded = true;
    }

    public static void Clear()
    {
        byId.Clear();
    }

    public static Table_SceneRule getById(int key)
    {
        // loaded is raised before the callback, so lookups made while loading don't recurse, and
        // SetLoaded bypasses the load. Unknown keys return null.
        if (!loaded && loadFileCallback != null)
        {
            loaded = true;
            loadFileCallback();
        }
        Table_SceneRule value;
        if (byId.TryGetValue(key, out value))
        {
            return value;
        }
        return null;
    }

    public static Dictionary<int, Table_SceneRule> getIdMap()
    {
        if (!loaded && loadFileCallback != null)
        {
            loaded = true;
            loadFileCallback();
        }
        return byId;
    }

    public static void SetLoadFileCallback(LoadFileCallback callback)
    {
        // Delegate.Combine chains callbacks, so registering twice makes both run on the first
        // load.
        loadFileCallback = (LoadFileCallback) Delegate.Combine(loadFileCallback, callback);
    }
}
