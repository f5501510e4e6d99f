/*
 * The local role components: RoleScene hands scene messages built on the client to the game
 * message dispatcher as if the server had sent them, RoleMagicTower follows whether the tower
 * scene is open, and RoleOffline raises the chats that arrived while the role was away.
 */
using hcore;

public class RoleScene : RoleComponent<RoleScene, ObjectProxy>
{
    private int m_copySceneId;

    [InitOnLoad]
    private static void init()
    {
        RegisterComponent<object>(null);
        MainLogic.GameMessageDispatcher.Register<MsgOpenCopyScene>((msg) =>
        {
            Instance.m_copySceneId = msg.sceneId;
            LogSystem<LogicLog>.Info("enter copy scene " + msg.sceneId);
        });
        MainLogic.GameMessageDispatcher.Register<MsgLeaveCopyScene>((msg) =>
        {
            LogSystem<LogicLog>.Info("leave copy scene " + Instance.m_copySceneId);
            Instance.m_copySceneId = 0;
        });
    }

    /// <summary>0 outside a copy scene.</summary>
    public int CopySceneId
    {
        get { return m_copySceneId; }
    }

    public void sendSimulationMessage<T>(T msg)
    {
        MainLogic.GameMessageDispatcher.Dispatch(msg);
    }
}

public class RoleMagicTower : RoleComponent<RoleMagicTower, ObjectProxy>
{
    private bool m_inMagicTowerScene;

    [InitOnLoad]
    private static void init()
    {
        RegisterComponent<object>(null);
        MainLogic.GameMessageDispatcher.Register<MsgOpenMagicTowerScene>((msg) =>
        {
            Instance.m_inMagicTowerScene = true;
            LogSystem<LogicLog>.Info("enter magic tower scene");
        });
    }

    public bool IsInMagicTowerScene
    {
        get { return m_inMagicTowerScene; }
    }
}

public class RoleOffline : RoleComponent<RoleOffline, ObjectProxy>
{
    [InitOnLoad]
    private static void init()
    {
        RegisterComponent<object>(null);
    }

    public void handleOfflineData(RoleOfflineData data)
    {
        data.chats.ForEach(chat => EventManager.DispatchEvent(new E_Chat(chat)));
    }
}
