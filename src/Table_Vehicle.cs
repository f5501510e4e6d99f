/*
 * Holds vehicle rows: a model, its speed and the seat count. Load parses a row and adds it to the
 * map by Id; getById and getIdMap run the registered load callbacks once before the first read.
 */
using System;
using System.Collections.Generic;
using hcore;

/// <summary>
/// TableManager finds this class by its Table_ prefix and registers its load through
/// SetLoadFileCallback; that load calls Load once per file row and then SetLoaded. The first
/// getIdMap call, direct or through getById, runs the callback, and the loaded flag is set
/// beforehand so a read made during loading does not start it again.
/// </summary>
public class Table_Vehicle : Table
{
    [TableMemberAttribute(0, true, false)]
    public int Id;
    [TableMemberAttribute(1, false, false)]
    public string ResName;
    [TableMemberAttribute(2, false, false)]
    public float Speed;
    [TableMemberAttribute(3, false, false)]
    public int SeatCount;

    public void Load(List<string> columns)
    {
        try
        {
            if (columns[0] != "")
            {
                Id = int.Parse(columns[0]);
            }
            // ResName is taken as it is, even when empty; a blank numeric column leaves its field
            // at 0.
            ResName = columns[1];
            if (columns[2] != "")
            {
                // The invariant culture makes "1.5" parse the same in any locale.
                Speed = float.Parse(columns[2], System.Globalization.CultureInfo.InvariantCulture);
            }
            if (columns[3] != "")
            {
                SeatCount = int.Parse(columns[3]);
            }
            // A duplicate Id makes Add throw, and the catch logs the row, so the first row with
            // that Id is kept.
            s_IdMap.Add(Id, this);
        }
        catch (Exception)
        {
            LogSystem<LogicLog>.Error("load ./PublicTables/Vehicle.txt :" + Id + "failed!");
        }
    }

    private static Dictionary<int, Table_Vehicle> s_IdMap = new Dictionary<int, Table_Vehicle>();
    private static bool s_Loaded = false;
    private static LoadFileCallback m_LoadFile;

    public static void SetLoaded()
    {
        s_Loaded = true;
    }

    /// <summary>
    /// s_Loaded stays as it is, so a later read does not reload by itself; reloadAll calls load
    /// itself after Clear.
    /// </summary>
    public static void Clear()
    {
        s_IdMap.Clear();
    }

    public static Table_Vehicle getById(int key)
    {
        Table_Vehicle t;
        return getIdMap().TryGetValue(key, out t) ? t : null;
    }

    public static Dictionary<int, Table_Vehicle> getIdMap()
    {
        if (!s_Loaded && m_LoadFile != null)
        {
            s_Loaded = true;
            m_LoadFile();
        }
        return s_IdMap;
    }

    public static void SetLoadFileCallback(LoadFileCallback callback)
    {
        m_LoadFile += callback;
    }
}
