/*
 * Parses chat bubble rows, each naming a background picture and eight integer values, and stores
 * them in a static map keyed by Id. The lookups run the registered load callback once when the
 * table has not been marked loaded, then read the map. Clear empties the map without resetting
 * that mark.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using hcore;

public class Table_ChatBubble : Table {
    [TableMemberAttribute(0, true, false)]
    public int Id;

    [TableMemberAttribute(1, false, false)]
    public string BgPicture;

    [TableMemberAttribute(2, false, false)]
    public int Left;

    [TableMemberAttribute(3, false, false)]
    public int Right;

    [TableMemberAttribute(4, false, false)]
    public int Bottom;

    [TableMemberAttribute(5, false, false)]
    public int Top;

    [TableMemberAttribute(6, false, false)]
    public int OffsetLeft;

    [TableMemberAttribute(7, false, false)]
    public int OffsetRight;

    [TableMemberAttribute(8, false, false)]
    public int OffsetBottom;

    [TableMemberAttribute(9, false, false)]
    public int OffsetTop;

    /// <summary>
    /// Reads columns 0 to 9 in fixed order; each blank numeric cell becomes 0 and BgPicture keeps
    /// the raw text. Fewer than ten columns, a non-numeric cell or an Id already present throws,
    /// and the catch logs the failure with the Id parsed so far.
    /// </summary>
    public void Load(List<string> columns) {
        try {
            Id = columns[0]==""?0:int.Parse(columns[0]);
            BgPicture = columns[1];
            Left = columns[2]==""?0:int.Parse(columns[2]);
            Right = columns[3]==""?0:int.Parse(columns[3]);
            Bottom = columns[4]==""?0:int.Parse(columns[4]);
            Top = columns[5]==""?0:int.Parse(columns[5]);
            OffsetLeft = columns[6]==""?0:int.Parse(columns[6]);
            OffsetRight = columns[7]==""?0:int.Parse(columns[7]);
            OffsetBottom = columns[8]==""?0:int.Parse(columns[8]);
            OffsetTop = columns[9]==""?0:int.Parse(columns[9]);
            __tableMap.Add(Id, this);
        }
        catch (Exception) {
            LogSystem<LogicLog>.Error("load ./ClientTables/ChatBubble.txt :" + Id + "failed!");
        }
    }
    private static Dictionary<int, Table_ChatBubble> __tableMap = new Dictionary<int, Table_ChatBubble>();

    private static bool __isLoaded = false;

    public static void SetLoaded() {
        __isLoaded = true;
    }

    public static void Clear() {
        __tableMap.Clear();
    }

    /// <summary>
    /// Gives null for an unknown key rather than throwing.
    /// </summary>
    public static Table_ChatBubble getById(int key) {
        if(!__isLoaded && LoadFileCallbackHandler != null){
            __isLoaded=true;
            LoadFileCallbackHandler();
        }
        Table_ChatBubble tableItem;
        if(__tableMap.TryGetValue(key,out tableItem)) {
            return tableItem;
        }
        return null;
    }
    public static Dictionary<int, Table_ChatBubble> getIdMap() {
        if(!__isLoaded && LoadFileCallbackHandler != null){
            __isLoaded=true;
            LoadFileCallbackHandler();
        }
        return __tableMap;
    }

	/// <summary>
	/// Callbacks accumulate through +=, so registering the same one twice makes it run twice on the
	/// first lookup.
	/// </summary>
	public static void SetLoadFileCallback (LoadFileCallback callback) {
		LoadFileCallbackHandler+=callback;
	}
	private static LoadFileCallback LoadFileCallbackHandler;
}
