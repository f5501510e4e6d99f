/*
 * Loads the data tables. init registers a load callback on every Table_* class; the callback
 * reads the class's tab-separated file under Root (the path the class names in its error log),
 * skips the header line, hands each row to a new row object's Load and marks the table loaded.
 * Root is the folder holding PublicTables and ClientTables: the GAME_TABLES_DIR environment
 * variable, else the working folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using hcore;

public static class TableManager
{
    public static string Root = Environment.GetEnvironmentVariable("GAME_TABLES_DIR") ?? ".";

    // Files not at PublicTables/<name>.txt.
    private static readonly Dictionary<string, string> s_paths = new Dictionary<string, string>
    {
        { "Item", "PublicTables/item/Item" }, { "ItemLogic", "PublicTables/item/ItemLogic" },
        { "CombatTalent", "PublicTables/component/CombatTalent" }, { "GameObject", "PublicTables/component/GameObject" },
        { "InteractObj", "PublicTables/component/InteractObj" }, { "Npc", "PublicTables/component/Npc" },
        { "Pet", "PublicTables/component/Pet" }, { "Impact", "PublicTables/impact/Impact" },
        { "ImpactEffect", "PublicTables/impact/ImpactEffect" }, { "Scene", "PublicTables/scene/Scene" },
        { "SceneBlock", "PublicTables/scene/SceneBlock" }, { "SceneClass", "PublicTables/scene/SceneClass" },
        { "SceneRule", "PublicTables/scene/SceneRule" }, { "Skill", "PublicTables/skill/Skill" },
        { "SkillCost", "PublicTables/skill/SkillCost" }, { "SkillExt", "PublicTables/skill/SkillExt" },
        { "SkillLevelUp", "PublicTables/skill/SkillLevelUp" },
    };

    private static readonly string[] s_clientTables =
    {
        "Animation", "AttackTower", "CameraRock", "ChatBubble", "ClientHitInfo", "DamageBoard", "DoubleActionAnim",
        "FakeObject", "Guide", "LoadTips", "MagicTowerShop", "Model", "ModelType", "Music", "NpcDialog", "RaceItem",
        "SkillEffect",
    };

    private static List<Type> s_tables = new List<Type>();

    [InitOnLoad]
    private static void init()
    {
        s_tables = typeof(TableManager).Assembly.GetTypes().Where(t => t.Name.StartsWith("Table_") && t.GetMethod("SetLoadFileCallback") != null).ToList();
        foreach (Type table in s_tables)
        {
            Type t = table;
            t.GetMethod("SetLoadFileCallback").Invoke(null, new object[] { (LoadFileCallback)(() => load(t)) });
        }
    }

    public static string PathOf(string name)
    {
        string path;
        if (!s_paths.TryGetValue(name, out path))
        {
            path = (s_clientTables.Contains(name) ? "ClientTables/" : "PublicTables/") + name;
        }
        return path + ".txt";
    }

    /// <summary>The rows of a table file, split on tabs, without its header line; none when the file is missing.</summary>
    public static List<List<string>> ReadRows(string name)
    {
        string file = Path.Combine(Root, PathOf(name));
        if (!File.Exists(file))
        {
            LogSystem<LogicLog>.Error("load ./" + PathOf(name) + " failed! no file " + file);
            return new List<List<string>>();
        }
        return File.ReadAllLines(file).Skip(1).Where(l => l.Trim().Length > 0).Select(l => l.Split('\t').ToList()).ToList();
    }

    private static void load(Type table)
    {
        MethodInfo rowLoad = table.GetMethod("Load", new Type[] { typeof(List<string>) });
        foreach (List<string> row in ReadRows(table.Name.Substring("Table_".Length)))
        {
            rowLoad.Invoke(Activator.CreateInstance(table), new object[] { row });
        }
        table.GetMethod("SetLoaded").Invoke(null, null);
    }

    /// <summary>Empties every table and loads it again from its file.</summary>
    public static void reloadAll()
    {
        foreach (Type table in s_tables)
        {
            table.GetMethod("Clear").Invoke(null, null);
            load(table);
        }
    }
}
