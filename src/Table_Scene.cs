/*
 * Parses scene rows into Table_Scene objects keyed by Id in a static map. Each object holds a
 * name, navigation mesh and resource file names, a player limit, an entry position, view settings,
 * a music id and a fly height. getById and getIdMap run the registered load callbacks once, on
 * first access. The catch logs and skips any row whose numbers don't parse, that is too short, or
 * that repeats an Id. Fields parsed before the failure stay set on that instance.
 */
using System;
using System.Collections.Generic;
using hcore;

public class Table_Scene : Table
{
    [TableMemberAttribute(0, true, false)]
    public int Id;

    [TableMemberAttribute(1, false, false)]
    public string Name;

    [TableMemberAttribute(2, false, false)]
    public int BlockId;

    [TableMemberAttribute(3, false, false)]
    public string NavMeshFile;

    /// <summary>
    /// Set by comparing the parsed cell to 1: "1" gives true, any other integer gives false, and
    /// non-numeric text throws.
    /// </summary>
    [TableMemberAttribute(4, false, false)]
    public bool UseDynamicNavMesh;

    [TableMemberAttribute(5, false, false)]
    public int MaxPlayerCount;

    [TableMemberAttribute(6, false, false)]
    public string ResourceName;

    /// <summary>
    /// EntryX, EntryY and EntryZ come from columns 7 to 9, and float.Parse reads them with the
    /// current culture's number format.
    /// </summary>
    [TableMemberAttribute(7, false, false)]
    public float EntryX;

    [TableMemberAttribute(8, false, false)]
    public float EntryY;

    [TableMemberAttribute(9, false, false)]
    public float EntryZ;

    [TableMemberAttribute(10, false, false)]
    public float PlayerViewRadius;

    [TableMemberAttribute(11, false, false)]
    public float PlayerViewEdgeInc;

    [TableMemberAttribute(12, false, false)]
    public int BGMusic;

    [TableMemberAttribute(13, false, false)]
    public int MaxFlyHeight;

    public void Load(List<string> columns)
    {
        try
        {
            string column0 = columns[0];
            if (column0 != "")
            {
                this.Id = int.Parse(column0);
            }
            // Text columns 1, 3 and 6 are copied as they are, so an empty cell becomes an empty
            // string, not null.
            this.Name = columns[1];
            string column2 = columns[2];
            if (column2 != "")
            {
                this.BlockId = int.Parse(column2);
            }
            this.NavMeshFile = columns[3];
            string column4 = columns[4];
            if (column4 != "")
            {
                this.UseDynamicNavMesh = int.Parse(column4) == 1;
            }
            string column5 = columns[5];
            if (column5 != "")
            {
                this.MaxPlayerCount = int.Parse(column5);
            }
            this.ResourceName = columns[6];
            string column7 = columns[7];
            if (column7 != "")
            {
                this.EntryX = float.Parse(column7);
            }
            string column8 = columns[8];
            if (column8 != "")
            {
                this.EntryY = float.Parse(column8);
            }
            string column9 = columns[9];
            if (column9 != "")
            {
                this.EntryZ = float.Parse(column9);
            }
            string column10 = columns[10];
            if (column10 != "")
            {
                this.PlayerViewRadius = float.Parse(column10);
            }
            string column11 = columns[11];
            if (column11 != "")
            {
                this.PlayerViewEdgeInc = float.Parse(column11);
            }
            string column12 = columns[12];
            if (column12 != "")
            {
                this.BGMusic = int.Parse(column12);
            }
            string column13 = columns[13];
            if (column13 != "")
            {
                this.MaxFlyHeight = int.Parse(column13);
            }
            // Runs only after every column has parsed. A duplicate Id throws, and the first row is
            // kept.
            byId.Add(this.Id, this);
        }
        catch (Exception)
        {
            // If column 0 itself failed to parse, Id still holds its default when it is logged.
            LogSystem<LogicLog>.Error("load ./PublicTables/scene/Scene.txt :" + this.Id + "failed!", new object[0]);
        }
    }


    private static Dictionary<int, Table_Scene> byId = new Dictionary<int, Table_Scene>();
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

    public static Table_Scene getById(int key)
    {
        // loaded is set first, so a lookup triggered from inside the callback doesn't start
        // loading again.
        if (!loaded && loadFileCallback != null)
        {
            loaded = true;
            loadFileCallback();
        }
        Table_Scene value;
        if (byId.TryGetValue(key, out value))
        {
            return value;
        }
        return null;
    }

    public static Dictionary<int, Table_Scene> getIdMap()
    {
        if (!loaded && loadFileCallback != null)
        {
            loaded = true;
            loadFileCallback();
        }
        // The live map is returned, so callers that modify it change later getById results.
        return byId;
    }

    public static void SetLoadFileCallback(LoadFileCallback callback)
    {
        loadFileCallback = (LoadFileCallback) Delegate.Combine(loadFileCallback, callback);
    }
}
