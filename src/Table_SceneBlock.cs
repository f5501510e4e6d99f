/*
 * Loads scene block rows into Table_SceneBlock objects stored in a static map by Id; each row has
 * two float sizes and two integer counts, and column 1 is not read. The first getById or getIdMap
 * call runs the registered load callbacks once.
 */
using System;
using System.Collections.Generic;
using hcore;

public class Table_SceneBlock : Table
{
    [TableMemberAttribute(0, true, false)]
    public int Id;

    [TableMemberAttribute(2, false, false)]
    public float BlockWidth;

    [TableMemberAttribute(3, false, false)]
    public float BlockHeight;

    [TableMemberAttribute(4, false, false)]
    public int WidthCount;

    [TableMemberAttribute(5, false, false)]
    public int HeightCount;

    public void Load(List<string> columns)
    {
        try
        {
            string column0 = columns[0];
            if (column0 != "")
            {
                this.Id = int.Parse(column0);
            }
            // float.Parse uses the current culture's number format, and an empty cell leaves the
            // size at 0.
            string column2 = columns[2];
            if (column2 != "")
            {
                this.BlockWidth = float.Parse(column2);
            }
            string column3 = columns[3];
            if (column3 != "")
            {
                this.BlockHeight = float.Parse(column3);
            }
            string column4 = columns[4];
            if (column4 != "")
            {
                this.WidthCount = int.Parse(column4);
            }
            string column5 = columns[5];
            if (column5 != "")
            {
                this.HeightCount = int.Parse(column5);
            }
            // Only rows that parsed completely are added. A repeated Id throws, is logged, and the
            // earlier row stays in place.
            byId.Add(this.Id, this);
        }
        catch (Exception)
        {
            LogSystem<LogicLog>.Error("load ./PublicTables/scene/SceneBlock.txt :" + this.Id + "failed!", new object[0]);
        }
    }


    private static Dictionary<int, Table_SceneBlock> byId = new Dictionary<int, Table_SceneBlock>();
    private static bool loaded = false;
    private static LoadFileCallback loadFileCallback;

    public static void SetLoaded()
    {
        loaded = true;
    }

    /// <summary>
    /// loaded stays set, so after Clear, lookups return null until Load runs again on new rows.
    /// </summary>
    public static void Clear()
    {
        byId.Clear();
    }

    public static Table_SceneBlock getById(int key)
    {
        // The flag is raised before the callback is called, so a lookup made inside it doesn't
        // recurse. Calling SetLoaded skips this load entirely.
        if (!loaded && loadFileCallback != null)
        {
            loaded = true;
            loadFileCallback();
        }
        Table_SceneBlock value;
        if (byId.TryGetValue(key, out value))
        {
            return value;
        }
        return null;
    }

    public static Dictionary<int, Table_SceneBlock> getIdMap()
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
        // Delegate.Combine chains the new callback after any earlier ones instead of replacing
        // them.
        loadFileCallback = (LoadFileCallback) Delegate.Combine(loadFileCallback, callback);
    }
}
