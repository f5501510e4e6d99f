/*
 * Parses keyframe rows for animation curves and groups them into lists keyed by AnimCurveId, so
 * rows sharing an id form one list in file order. getListByAnimCurveId and the AnimCurveIdMap
 * property both invoke the registered load callback lazily, once, under the s_bLoaded flag.
 */
using System;
using System.Collections.Generic;
using client_tools;
using XLS;
 



//*************************************************************
//AnimationCurve表数据导出类。
//*************************************************************



public class Table_AnimationCurve : Table
{
    [TableMember(0, false, true)]
    public int AnimCurveId;
    [TableMember(1, false, false)]
    public string Desc;
    [TableMember(2, false, false)]
    public int KeyframesIndex;
    [TableMember(3, false, false)]
    public float Time;
    [TableMember(4, false, false)]
    public float Value;
    [TableMember(5, false, false)]
    public float InTangent;
    [TableMember(6, false, false)]
    public float OutTangent;
    [TableMember(7, false, false)]
    public int TangentMode;
    [TableMember(8, false, false)]
    public int PreWrapMode;
    [TableMember(9, false, false)]
    public int PostWrapMode;


    /// <summary>
    /// A failing row is logged and left out. Ids may repeat and each row is appended to its id's
    /// list. KeyframesIndex is stored but plays no part in the
    /// list order.
    /// </summary>
    public void Load(List<string> columns)
    {

        try
        {
            if (columns[0] != "")
            {
                this.AnimCurveId = System.Int32.Parse(columns[0]);
            }
            this.Desc = (columns[1]);
            if (columns[2] != "")
            {
                this.KeyframesIndex = (System.Int32.Parse(columns[2]));
            }
            if (columns[3] != "")
            {
                this.Time = (float)System.Double.Parse(columns[3]);
            }
            if (columns[4] != "")
            {
                this.Value = (float)System.Double.Parse(columns[4]);
            }
            if (columns[5] != "")
            {
                this.InTangent = (float)System.Double.Parse(columns[5]);
            }
            if (columns[6] != "")
            {
                this.OutTangent = (float)System.Double.Parse(columns[6]);
            }
            if (columns[7] != "")
            {
                this.TangentMode = (System.Int32.Parse(columns[7]));
            }
            if (columns[8] != "")
            {
                this.PreWrapMode = (System.Int32.Parse(columns[8]));
            }
            if (columns[9] != "")
            {
                this.PostWrapMode = (System.Int32.Parse(columns[9]));
            }

            // The first row seen for an id creates its list. An empty id cell leaves AnimCurveId
            // at its prior value, which is 0 for a new record.
            if (!dicAnimCurveId.ContainsKey(AnimCurveId))
            {
                dicAnimCurveId.Add(AnimCurveId, new List<Table_AnimationCurve>());
            }
            dicAnimCurveId[AnimCurveId].Add(this);

        }
        catch (System.Exception e)
        {
            hcore.LogSystem<LogicLog>.Error("load ./PublicTables/AnimationCurve.txt :" + AnimCurveId + "failed!");
        }
    }


    public static void SetLoaded()
    {
        s_bLoaded = true;
    }


    public static void Clear()
    {
        dicAnimCurveId.Clear();
    }


    private static bool s_bLoaded = false;
    private static LoadFileCallback LoadFileCB;
    private static Dictionary<int, List<Table_AnimationCurve>> dicAnimCurveId = new Dictionary<int, List<Table_AnimationCurve>>();


    /// <summary>
    ///  AnimCurveId/表数据
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static List<Table_AnimationCurve> getListByAnimCurveId(int key)
    {
        if (!s_bLoaded && null != LoadFileCB)
        {
            s_bLoaded = true;
            LoadFileCB();
        }

        // A found list is the shared stored one. A missing id gets a fresh empty list that is not
        // stored, so adding to it does not change the table.
        List<Table_AnimationCurve> result;
        if (dicAnimCurveId.TryGetValue(key, out result))
            return result;
        return new List<Table_AnimationCurve>();
    }

    public static Dictionary<int, List<Table_AnimationCurve>> AnimCurveIdMap
    {
        get
        {
            if (!s_bLoaded && null != LoadFileCB)
            {
                s_bLoaded = true;
                LoadFileCB();
            }
            return dicAnimCurveId;
        }
    }

    public static void SetLoadFileCallback(LoadFileCallback callback)
    {
        // Callbacks accumulate with +=, and all of them run on each lazy load.
        LoadFileCB += callback;
    }
}
