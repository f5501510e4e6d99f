/*
 * Maps public city rows to Table_City records keyed by Id, which load lazily through the
 * registered callback on the first lookup. Unlike the client tables, it can also write a record
 * back out: Save returns the five columns in the same order Load reads them.
 */
using System;
using System.Collections.Generic;
using client_tools;
using XLS;
 



//*************************************************************
//City表数据导出类。
//*************************************************************



public class Table_City : Table
{
    [TableMember(0, true, false)]
    public int Id;
    [TableMember(1, false, false)]
    public int ParentId;
    [TableMember(2, false, false)]
    public string Name;
    [TableMember(3, false, false)]
    public int Sort;
    [TableMember(4, false, false)]
    public string CarBoardPrfix;


    /// <summary>
    /// Reads columns 0 to 4 in order. A parse failure, a short row or a repeated Id logs the row
    /// and leaves it out of the map. Name and CarBoardPrfix keep blank cells as empty strings.
    /// </summary>
    public void Load(List<string> columns)
    {

        try
        {
            if (columns[0] != "")
            {
                this.Id = System.Int32.Parse(columns[0]);
            }
            if (columns[1] != "")
            {
                this.ParentId = (System.Int32.Parse(columns[1]));
            }
            this.Name = (columns[2]);
            if (columns[3] != "")
            {
                this.Sort = (System.Int32.Parse(columns[3]));
            }
            this.CarBoardPrfix = (columns[4]);
            dicTable.Add(this.Id, this);
        }
        catch (System.Exception e)
        {
            hcore.LogSystem<LogicLog>.Error("load ./PublicTables/City.txt :" + Id + "failed!");
        }
    }




    /// <summary>
    /// Round-trips with Load: entry i of the result is what Load reads from column i. Numbers are
    /// written with ToString, so an empty ParentId cell that loaded as 0 comes back as "0", not
    /// blank.
    /// </summary>
    public List<string> Save()
    {
        List<string> row = new List<string>();

        row.Add(this.Id.ToString());
        row.Add(this.ParentId.ToString());
        row.Add(this.Name);
        row.Add(this.Sort.ToString());
        row.Add(this.CarBoardPrfix);

        return row;
    }


    public static void SetLoaded()
    {
        s_bLoaded = true;
    }


    /// <summary>
    /// Does not reset s_bLoaded, so getById does not reload a cleared table.
    /// </summary>
    public static void Clear()
    {
        dicTable.Clear();
    }


    private static bool s_bLoaded = false;
    private static LoadFileCallback LoadFileCB;
    private static Dictionary<int, Table_City> dicTable = new Dictionary<int, Table_City>();


    /// <summary>
    ///  Id/表数据
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static Table_City getById(int key)
    {
        // Setting the flag before the call keeps a lookup made inside the callback from invoking
        // it again.
        if (!s_bLoaded && null != LoadFileCB)
        {
            s_bLoaded = true;
            LoadFileCB();
        }
 
        Table_City result;
        if (dicTable.TryGetValue(key, out result))
            return result;

        return null;
    }

    public static Dictionary<int, Table_City> getIdMap()
    {
        if (!s_bLoaded && null != LoadFileCB)
        {
            s_bLoaded = true;
            LoadFileCB();
        }
 

        return dicTable;
    }


    public static void SetLoadFileCallback(LoadFileCallback callback)
    {
        LoadFileCB += callback;
    }
}
