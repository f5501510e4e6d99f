/*
 * Parses one music row (name, length, path, type) per instance into a static map keyed by Id,
 * which the lookups fill on first use through the registered load callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using hcore;

public class Table_Music : Table {
    [TableMemberAttribute(0, true, false)]
    public int Id;

    [TableMemberAttribute(1, false, false)]
    public string Name;

    [TableMemberAttribute(2, false, false)]
    public float Length;

    [TableMemberAttribute(3, false, false)]
    public string Path;

    [TableMemberAttribute(4, false, false)]
    public int Type;

    /// <summary>
    /// Length is parsed as a float and Type as an int, with empty cells giving 0; Name and Path
    /// keep the cell text. A short row, a bad number or a repeated Id is caught and logged, and the
    /// row is skipped.
    /// </summary>
    public void Load(List<string> columns) {
        try {
            Id = columns[0]==""?0:int.Parse(columns[0]);
            Name = columns[1];
            Length = columns[2]==""?0:float.Parse(columns[2]);
            Path = columns[3];
            Type = columns[4]==""?0:int.Parse(columns[4]);
            __tableMap.Add(Id, this);
        }
        catch (Exception) {
            LogSystem<LogicLog>.Error("load ./ClientTables/Music.txt :" + Id + "failed!");
        }
    }
    private static Dictionary<int, Table_Music> __tableMap = new Dictionary<int, Table_Music>();

    private static bool __isLoaded = false;

    /// <summary>
    /// Marking the table loaded lets rows added directly through Load be read without the callback
    /// also running.
    /// </summary>
    public static void SetLoaded() {
        __isLoaded = true;
    }

    public static void Clear() {
        __tableMap.Clear();
    }

    public static Table_Music getById(int key) {
        if(!__isLoaded && LoadFileCallbackHandler != null){
            __isLoaded=true;
            LoadFileCallbackHandler();
        }
        Table_Music tableItem;
        if(__tableMap.TryGetValue(key,out tableItem)) {
            return tableItem;
        }
        return null;
    }
    public static Dictionary<int, Table_Music> getIdMap() {
        if(!__isLoaded && LoadFileCallbackHandler != null){
            __isLoaded=true;
            LoadFileCallbackHandler();
        }
        return __tableMap;
    }

	public static void SetLoadFileCallback (LoadFileCallback callback) {
		LoadFileCallbackHandler+=callback;
	}
	private static LoadFileCallback LoadFileCallbackHandler;
}
