/*
 * Holds NPC dialog rows keyed by Id: dialog text plus up to three options, each pairing an option
 * text with a sub-dialog id. Load fills the static map, and the getters run the registered load
 * callback once on first use.
 */
using System;
using System.Collections.Generic;
using hcore;

public class Table_NpcDialog : Table {
    [TableMemberAttribute(0, true, false)]
    public int Id;

    [TableMemberAttribute(1, false, false)]
    public string Desc;

    [TableMemberAttribute(2, false, false)]
    public string Dialog;

    [TableMemberAttribute(3, false, false)]
    public string OptContent;

    [TableMemberAttribute(4, false, false)]
    public string Option1Text;

    [TableMemberAttribute(5, false, false)]
    public int Option1SubDialogId;

    [TableMemberAttribute(6, false, false)]
    public string Option2Text;

    [TableMemberAttribute(7, false, false)]
    public int Option2SubDialogId;

    [TableMemberAttribute(8, false, false)]
    public string Option3Text;

    [TableMemberAttribute(9, false, false)]
    public int Option3SubDialogId;


    /// <summary>
    /// Needs at least 10 columns. Option texts are copied as they are, and an empty sub-dialog id
    /// cell leaves 0. A non-numeric cell or a repeated Id is logged and keeps the row out of IdMap.
    /// </summary>
    public void Load(System.Collections.Generic.List<string> columns) {
        try {
            if (columns[0] != "") {
                Id = Int32.Parse(columns[0]);
            }
            Desc = columns[1];
            Dialog = columns[2];
            OptContent = columns[3];
            Option1Text = columns[4];
            if (columns[5] != "") {
                Option1SubDialogId = Int32.Parse(columns[5]);
            }
            Option2Text = columns[6];
            if (columns[7] != "") {
                Option2SubDialogId = Int32.Parse(columns[7]);
            }
            Option3Text = columns[8];
            if (columns[9] != "") {
                Option3SubDialogId = Int32.Parse(columns[9]);
            }
            IdMap.Add(Id, this);

        } catch (Exception) {
            LogSystem<LogicLog>.Error("load ./ClientTables/NpcDialog.txt :" + Id + "failed!");
        }
    }

    private static Dictionary<int, Table_NpcDialog> IdMap = new Dictionary<int, Table_NpcDialog>();

    private static bool mLoaded = false;

    public static void SetLoaded()
    {
        mLoaded = true;
    }

    /// <summary>
    /// Leaves mLoaded set, so after a load, getters called after Clear see an empty map instead of
    /// reloading.
    /// </summary>
    public static void Clear()
    {
        IdMap.Clear();
    }

    private static LoadFileCallback LoadFileHandle;

    /// <summary>
    /// mLoaded is set before the callback runs, so nested calls made during loading do not rerun
    /// it. An unknown id returns null.
    /// </summary>
    public static Table_NpcDialog getById(int key) {
        if (!mLoaded && LoadFileHandle != null)
        {
            mLoaded = true;
            LoadFileHandle();
        }

        Table_NpcDialog ret;
        if (IdMap.TryGetValue(key, out ret)) {
            return ret;
        } else {
            return null;
        }
    }

    public static Dictionary<int, Table_NpcDialog> getIdMap() {
        if (!mLoaded && LoadFileHandle != null)
        {
            mLoaded = true;
            LoadFileHandle();
        }
        return IdMap;
    }


    public static void SetLoadFileCallback(LoadFileCallback callback)
    {
        // Handlers accumulate, and each registered one runs on the first lookup.
        LoadFileHandle += callback;
    }

}
