/*
 * Build-wide switches, text length limits and server addresses as static fields. Most debug
 * switches derive from finalRelease: with it true, debugLog, SkipMoveToBuilding, DebugGuild,
 * DebugDating and Debug are all false. AssetLoaderInit sets asset loading from bundles, and
 * DisableAllMedias reads a runtime variable.
 */
using FrameWork.Logic.AttributeAndComponent;
using hcore;
using ItemLogic;
using UnityEngine;

public static class LogicConst
{
    public static readonly bool finalRelease = true;
    /// <summary>
    /// Derived from finalRelease at type initialization, so it is false while finalRelease is true.
    /// </summary>
    public static readonly bool debugLog = !finalRelease;

    /// <summary>
    /// 是否显示调试面板
    /// 配置相关参数时注意,finalRelease设为true是渠道服参数
    /// </summary>
    public static bool showDebugInfo =
        finalRelease
            ? false
            : false;

    public static int ApkVersion = 10001;

    public static int RoleNickMaxLength = 6;
    public static int RoleDescMaxLength = 30;
    public static int ChatGroupNameMaxLength = 10;
    public static int ChatGroupDescMaxLength = 200;
    public static int ChatGroupNickMaxLength = 6;
    public static int GuildPositionNameMaxLength = 6;
    public static int MediaNameMaxLength = 30;
    public static int Diamond2Ticket = 10;

    public static readonly bool skipPrivateAuthCheck =
        finalRelease
            ? false
            : false;

    public static bool LoginByUserName = false;

    public static bool UsePrivateLogin = true;

    public static bool UseMultRole = true;

    /// <summary>
    /// The debug shortcuts below are enabled only in non-final builds.
    /// </summary>
    public static bool SkipMoveToBuilding = !finalRelease;


    public static bool DebugGuild = !finalRelease;

    public static bool DebugDating = !finalRelease;

    public static bool Debug = !finalRelease;

    /// <summary>
    /// 开启新人指引
    /// </summary>
    public static bool ShowFreshGuide = true;

    /// <summary>
    /// 玩家移动方式 true刚体，false角色控制器
    /// </summary>
    public static bool PlayerUseRigidbody = true;

    public static bool UseCar = true;

    public static bool UseLocalMusicPlayer = true;

    /// <summary>
    /// Marked with InitOnLoadAttribute; sets AssetLoader.loadFromAssetBundle to true.
    /// </summary>
    [InitOnLoadAttribute]
    static void AssetLoaderInit()
    {
        AssetLoader.loadFromAssetBundle = true;
    }

    public static string front_end_addr = "203.0.113.10:1342";

    public static bool useAliyunOss = true;

    public static string oauth_addr = "https://203.0.113.10:8081/oauth";

    public const string StatisticUrl = "https://203.0.113.10:7090/upload_service/statistic";


    //oss addr
    public const string ResUrl = "https://res-storage.example/res";

    /// <summary>
    /// Evaluated on each read. The default is -1, so an unset variable means false, and only the
    /// value 1 disables media.
    /// </summary>
    public static bool DisableAllMedias
    {
        get { return VariableSystem.Get<int>(VariableKey.VK_disable_all_medias, -1) == 1; }
    }
}
