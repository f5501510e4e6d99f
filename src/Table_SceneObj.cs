/*
 * Indexes scene object rows two ways, by SceneId and by GroupId, with each key mapping to a list
 * of Table_SceneObj in file order; column 1 is not read. A row that parses goes into both indexes,
 * and a row that fails is logged and goes into neither. The list getters load through the
 * registered callbacks once and return a new empty list for unknown keys. SceneIdMap and
 * GroupIdMap instead run the callback whenever their own map is empty.
 */
using System;
using System.Collections.Generic;
using hcore;

public class Table_SceneObj : Table
{
    [TableMemberAttribute(0, false, true)]
    public int SceneId;

    [TableMemberAttribute(2, false, false)]
    public bool Active;

    [TableMemberAttribute(3, false, true)]
    public int GroupId;

    [TableMemberAttribute(4, false, false)]
    public int GameObjectId;

    [TableMemberAttribute(5, false, false)]
    public float PosX;

    [TableMemberAttribute(6, false, false)]
    public float PosZ;

    [TableMemberAttribute(7, false, false)]
    public float FaceDirection;

    public void Load(List<string> columns)
    {
        try
        {
            string column0 = columns[0];
            if (column0 != "")
            {
                this.SceneId = int.Parse(column0);
            }
            string column2 = columns[2];
            if (column2 != "")
            {
                // A cell value of 1 means true; any other integer means false.
                this.Active = int.Parse(column2) == 1;
            }
            string column3 = columns[3];
            if (column3 != "")
            {
                this.GroupId = int.Parse(column3);
            }
            string column4 = columns[4];
            if (column4 != "")
            {
                this.GameObjectId = int.Parse(column4);
            }
            string column5 = columns[5];
            if (column5 != "")
            {
                // Only X and Z positions are stored, and float.Parse reads them using the current
                // culture's number format.
                this.PosX = float.Parse(column5);
            }
            string column6 = columns[6];
            if (column6 != "")
            {
                this.PosZ = float.Parse(column6);
            }
            string column7 = columns[7];
            if (column7 != "")
            {
                this.FaceDirection = float.Parse(column7);
            }
            // All parsing finishes before either index is touched, so a bad row can't end up in
            // one index but not the other.
            if (!bySceneId.ContainsKey(this.SceneId))
            {
                bySceneId.Add(this.SceneId, new List<Table_SceneObj>());
            }
            bySceneId[this.SceneId].Add(this);
            if (!byGroupId.ContainsKey(this.GroupId))
            {
                byGroupId.Add(this.GroupId, new List<Table_SceneObj>());
            }
            byGroupId[this.GroupId].Add(this);
        }
        catch (Exception)
        {
            LogSystem<LogicLog>.Error("load ./PublicTables/SceneObj.txt :" + SceneId + "failed!");
        }
    }


    private static Dictionary<int, List<Table_SceneObj>> bySceneId = new Dictionary<int, List<Table_SceneObj>>();
    private static Dictionary<int, List<Table_SceneObj>> byGroupId = new Dictionary<int, List<Table_SceneObj>>();
    private static bool loaded = false;
    private static LoadFileCallback loadFileCallback;

    public static void SetLoaded()
    {
        loaded = true;
    }

    public static void Clear()
    {
        // Both indexes are cleared together. loaded stays set, so the list getters won't reload
        // afterwards.
        bySceneId.Clear();
        byGroupId.Clear();
    }

    public static List<Table_SceneObj> getListBySceneId(int key)
    {
        if (!loaded && loadFileCallback != null)
        {
            // Setting loaded before the callback stops a lookup made during loading from starting
            // the load again.
            loaded = true;
            loadFileCallback();
        }
        List<Table_SceneObj> value;
        if (bySceneId.TryGetValue(key, out value))
        {
            return value;
        }
        return new List<Table_SceneObj>();
    }

    public static Dictionary<int, List<Table_SceneObj>> SceneIdMap
    {
        get
        {
            // Checks for an empty map rather than the loaded flag and leaves the flag unchanged.
            // The callback therefore runs on each access while bySceneId is empty, including after
            // Clear.
            if (bySceneId.Count == 0 && loadFileCallback != null)
            {
                loadFileCallback();
            }
            return bySceneId;
        }
    }

    public static List<Table_SceneObj> getListByGroupId(int key)
    {
        if (!loaded && loadFileCallback != null)
        {
            loaded = true;
            loadFileCallback();
        }
        List<Table_SceneObj> value;
        if (byGroupId.TryGetValue(key, out value))
        {
            return value;
        }
        // A new empty list that isn't stored, so adding to it has no effect on the index.
        return new List<Table_SceneObj>();
    }

    public static Dictionary<int, List<Table_SceneObj>> GroupIdMap
    {
        get
        {
            if (byGroupId.Count == 0 && loadFileCallback != null)
            {
                loadFileCallback();
            }
            return byGroupId;
        }
    }

    public static void SetLoadFileCallback(LoadFileCallback callback)
    {
        loadFileCallback = (LoadFileCallback) Delegate.Combine(loadFileCallback, callback);
    }
}
