/*
 * Holds what using an item does: the item it belongs to, a logic type (1 gives tickets, 2 gives
 * diamonds) and its parameter per item used. Rows are kept by Id and by ItemId; the getters run
 * the registered load callbacks once before the first read.
 */
using System;
using System.Collections.Generic;
using hcore;

public class Table_ItemLogic : Table
{
    [TableMemberAttribute(0, true, false)]
    public int Id;
    [TableMemberAttribute(1, false, false)]
    public int ItemId;
    [TableMemberAttribute(2, false, false)]
    public int LogicType;
    [TableMemberAttribute(3, false, false)]
    public int Param;

    public void Load(List<string> columns)
    {
        try
        {
            if (columns[0] != "")
            {
                Id = int.Parse(columns[0]);
            }
            if (columns[1] != "")
            {
                ItemId = int.Parse(columns[1]);
            }
            if (columns[2] != "")
            {
                LogicType = int.Parse(columns[2]);
            }
            if (columns[3] != "")
            {
                Param = int.Parse(columns[3]);
            }
            s_IdMap.Add(Id, this);
            s_ItemIdMap[ItemId] = this;
        }
        catch (Exception)
        {
            LogSystem<LogicLog>.Error("load ./PublicTables/item/ItemLogic.txt :" + Id + "failed!");
        }
    }

    private static Dictionary<int, Table_ItemLogic> s_IdMap = new Dictionary<int, Table_ItemLogic>();
    private static Dictionary<int, Table_ItemLogic> s_ItemIdMap = new Dictionary<int, Table_ItemLogic>();
    private static bool s_Loaded = false;
    private static LoadFileCallback m_LoadFile;

    public static void SetLoaded()
    {
        s_Loaded = true;
    }

    public static void Clear()
    {
        s_IdMap.Clear();
        s_ItemIdMap.Clear();
    }

    private static void CheckLoad()
    {
        if (!s_Loaded && m_LoadFile != null)
        {
            s_Loaded = true;
            m_LoadFile();
        }
    }

    public static Table_ItemLogic getById(int key)
    {
        CheckLoad();
        Table_ItemLogic t;
        return s_IdMap.TryGetValue(key, out t) ? t : null;
    }

    /// <summary>Null when the item has no use.</summary>
    public static Table_ItemLogic getByItemId(int itemId)
    {
        CheckLoad();
        Table_ItemLogic t;
        return s_ItemIdMap.TryGetValue(itemId, out t) ? t : null;
    }

    public static void SetLoadFileCallback(LoadFileCallback callback)
    {
        m_LoadFile += callback;
    }
}
