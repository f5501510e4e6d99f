/*
 * Parses one text-table row per Load call into a shop entry and indexes it by Id in a static
 * dictionary shared by all instances. getById and getIdMap first run the registered file-loading
 * callbacks once, unless SetLoaded already marked the table as loaded. Item looks up ItemId
 * through Table_Item.getById when first read. The Price accessors read a fixed three-slot string
 * array.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
public class Table_Shop:Table
{
	[TableMemberAttribute(0, true, false)]
	public int Id;
	[TableMemberAttribute(1, false, false)]
	public int ItemId;
	[TableMemberAttribute(3, false, false)]
	public bool Active;
	[TableMemberAttribute(4, false, false)]
	public int ShopItemType;
	[TableMemberAttribute(5, false, false)]
	public int ShopItemSubType;
	[TableMemberAttribute(6, false, false)]
	public int PriceType;
	/// <summary>
	/// Filled from columns 7, 8 and 9 as raw strings, with no parsing and no empty check.
	/// </summary>
	public string[] Price=new string[3];
	[TableMemberAttribute(10, false, false)]
	public int DailyLimitCount;

    static Dictionary<int, Table_Shop> m_IdMap = new Dictionary<int, Table_Shop>();
	private static LoadFileCallback m_LoadFileCallback;

    public void Load(List<string> columns)
    {
		try
		{
			if(columns[0] != "")
			{
				Id = int.Parse(columns[0]);
			}
			if(columns[1] != "")
			{
				ItemId = int.Parse(columns[1]);
			}
			if(columns[3] != "")
			{
				// Only a cell of exactly 1 gives true; any other number gives false, and a
				// non-number throws.
				Active = int.Parse(columns[3])==1;
			}
			if(columns[4] != "")
			{
				ShopItemType = int.Parse(columns[4]);
			}
			if(columns[5] != "")
			{
				ShopItemSubType = int.Parse(columns[5]);
			}
			if(columns[6] != "")
			{
				PriceType = int.Parse(columns[6]);
			}
			Price[0] = columns[7];
			Price[1] = columns[8];
			Price[2] = columns[9];
			if(columns[10] != "")
			{
				DailyLimitCount = int.Parse(columns[10]);
			}
			// Added last, so a row whose parse throws never enters the map; a repeated Id makes
			// Add throw, which drops the later row and keeps the first.
			m_IdMap.Add(Id, this);
		}
		catch(Exception e)
		{
			// Id shows 0 here when column 0 itself was blank or failed to parse.
			hcore.LogSystem<LogicLog>.Error("load ./PublicTables/Shop.txt :" + Id +"failed!");
		}
        
    }
	private static bool m_Loaded = false;
    public static void SetLoaded()
    {
        m_Loaded = true;
    }

	public static void Clear()
	{
		m_IdMap.Clear();
	}
    public static Table_Shop getById(int key)
    {
        if (!m_Loaded && m_LoadFileCallback != null)
        {
            // The flag is set before the callback runs, so a lookup made while the callback is
            // loading rows does not start a second load.
            m_Loaded = true;
            m_LoadFileCallback();
        }
         Table_Shop data;
        if (m_IdMap.TryGetValue(key, out data))
            return data;
        return null;
    }
    public static Dictionary<int, Table_Shop> getIdMap()
    {
        if (!m_Loaded && m_LoadFileCallback != null)
        {
            m_Loaded = true;
            m_LoadFileCallback();
        }
        return m_IdMap;
    }
    private Table_Item m_Item = null;
    public Table_Item Item
    {
        get
        {            
			// Only a non-null result is cached, so a missing item is looked up again on each
			// access.
			if(m_Item == null)
			{
				m_Item = Table_Item.getById(ItemId);
			}
            return m_Item;
        }
    }
	public int GetPriceCount()
	{
		return 3;
	}
	public string getPriceByIndex(int idx)
	{
		if(idx<0 || idx>=3)
			return "";
		return Price[idx];
	}

	public static void SetLoadFileCallback(LoadFileCallback callback)
	{
		// Callbacks accumulate; every registered one runs, in registration order, on the first
		// lookup.
		m_LoadFileCallback = (LoadFileCallback)System.Delegate.Combine(m_LoadFileCallback, callback);
	}
}
