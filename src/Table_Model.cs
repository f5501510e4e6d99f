/*
 * Holds model rows keyed by Id in a static map. Load parses the text columns into ints, floats and
 * strings, and the rows are loaded lazily through the registered callback on the first getter
 * call. Each row can look up its fake-object row through FakeObjectId and caches it after the
 * first lookup that finds one.
 */
using System;
using System.Collections.Generic;
using hcore;

public class Table_Model : Table {
    [TableMemberAttribute(0, true, false)]
    public int Id;

    [TableMemberAttribute(2, false, false)]
    public string Name;

    [TableMemberAttribute(3, false, false)]
    public string Model;

    [TableMemberAttribute(4, false, false)]
    public string ActionPath;

    [TableMemberAttribute(5, false, false)]
    public int FakeObjectId;

    [TableMemberAttribute(6, false, false)]
    public int HalfFakeOjbID;

    [TableMemberAttribute(7, false, false)]
    public float ColliderRadius;

    [TableMemberAttribute(8, false, false)]
    public float ColliderHeight;

    [TableMemberAttribute(9, false, false)]
    public float CameraHeight;

    [TableMemberAttribute(10, false, false)]
    public float HeadBoardHeight;

    [TableMemberAttribute(11, false, false)]
    public float DamageBoardHeight;

    [TableMemberAttribute(12, false, false)]
    public float ScaleX;

    [TableMemberAttribute(13, false, false)]
    public float ScaleY;

    [TableMemberAttribute(14, false, false)]
    public float ScaleZ;

    [TableMemberAttribute(15, false, false)]
    public float EffectScale;

    [TableMemberAttribute(16, false, false)]
    public int ModelType;

    [TableMemberAttribute(17, false, false)]
    public int HitSoundRate;

    [TableMemberAttribute(18, false, false)]
    public int HitSoundId;


    /// <summary>
    /// Column 1 is not read, so at least 19 columns are needed to cover indices 0 and 2 to 18.
    /// Single.Parse follows the current culture, so "1.5" parses only where the decimal separator
    /// is a dot. An empty numeric cell leaves 0, including in ScaleX, ScaleY and ScaleZ. A parse
    /// error or a repeated Id is logged, and the row stays out of IdMap.
    /// </summary>
    public void Load(System.Collections.Generic.List<string> columns) {
        try {
            if (columns[0] != "") {
                Id = Int32.Parse(columns[0]);
            }
            Name = columns[2];
            Model = columns[3];
            ActionPath = columns[4];
            if (columns[5] != "") {
                FakeObjectId = Int32.Parse(columns[5]);
            }
            if (columns[6] != "") {
                HalfFakeOjbID = Int32.Parse(columns[6]);
            }
            if (columns[7] != "") {
                ColliderRadius = Single.Parse(columns[7]);
            }
            if (columns[8] != "") {
                ColliderHeight = Single.Parse(columns[8]);
            }
            if (columns[9] != "") {
                CameraHeight = Single.Parse(columns[9]);
            }
            if (columns[10] != "") {
                HeadBoardHeight = Single.Parse(columns[10]);
            }
            if (columns[11] != "") {
                DamageBoardHeight = Single.Parse(columns[11]);
            }
            if (columns[12] != "") {
                ScaleX = Single.Parse(columns[12]);
            }
            if (columns[13] != "") {
                ScaleY = Single.Parse(columns[13]);
            }
            if (columns[14] != "") {
                ScaleZ = Single.Parse(columns[14]);
            }
            if (columns[15] != "") {
                EffectScale = Single.Parse(columns[15]);
            }
            if (columns[16] != "") {
                ModelType = Int32.Parse(columns[16]);
            }
            if (columns[17] != "") {
                HitSoundRate = Int32.Parse(columns[17]);
            }
            if (columns[18] != "") {
                HitSoundId = Int32.Parse(columns[18]);
            }
            // Runs last, so a row that failed while parsing is never added.
            IdMap.Add(Id, this);

        } catch (Exception) {
            LogSystem<LogicLog>.Error("load ./ClientTables/Model.txt :" + Id + "failed!");
        }
    }

    private static Dictionary<int, Table_Model> IdMap = new Dictionary<int, Table_Model>();

    private static bool mLoaded = false;

    public static void SetLoaded()
    {
        mLoaded = true;
    }

    public static void Clear()
    {
        IdMap.Clear();
    }

    private static LoadFileCallback LoadFileHandle;

    /// <summary>
    /// mLoaded is set first so that lookups made during loading do not rerun the callback. An
    /// unknown id returns null.
    /// </summary>
    public static Table_Model getById(int key) {
        if (!mLoaded && LoadFileHandle != null)
        {
            mLoaded = true;
            LoadFileHandle();
        }

        Table_Model ret;
        if (IdMap.TryGetValue(key, out ret)) {
            return ret;
        } else {
            return null;
        }
    }

    public static Dictionary<int, Table_Model> getIdMap() {
        if (!mLoaded && LoadFileHandle != null)
        {
            mLoaded = true;
            LoadFileHandle();
        }
        return IdMap;
    }


    public static void SetLoadFileCallback(LoadFileCallback callback)
    {
        // Each call adds another handler, and all of them run together on the first load.
        LoadFileHandle += callback;

    }

    /// <summary>
    /// Per-row cache for the FakeObject property.
    /// </summary>
    Table_FakeObject mFakeObject = null;

    /// <summary>
    /// A FakeObjectId of -1 returns null without a lookup. An empty cell leaves 0, which is looked
    /// up like any other id. A null result is not cached, so later accesses look it up again.
    /// </summary>
    public Table_FakeObject FakeObject {
        get {
            if (FakeObjectId == -1) return null;
            if (mFakeObject == null) {
                mFakeObject = Table_FakeObject.getById(FakeObjectId);
            }
            return mFakeObject;
        }
    }

}
