/*
 * The logic's main-thread services: MainLogic runs posted actions and the timers each frame,
 * MessageDispatcher hands game messages to the handlers of their class, and the Msg* classes are
 * the messages the role and the scenes send.
 */
using System;
using System.Collections.Generic;
using hcore;
using UnityEngine;

public class MessageDispatcher
{
    /// <summary>
    /// There is one handler list per exact type argument. A list is created on the first Register
    /// for that type and stays, even after it is emptied.
    /// </summary>
    private Dictionary<Type, List<Delegate>> m_handlers = new Dictionary<Type, List<Delegate>>();

    public void Register<T>(Action<T> handler)
    {
        List<Delegate> list;
        if (!m_handlers.TryGetValue(typeof(T), out list))
        {
            list = new List<Delegate>();
            m_handlers[typeof(T)] = list;
        }
        // Duplicates are kept, so a handler added twice runs twice.
        list.Add(handler);
    }

    public void Remove<T>(Action<T> handler)
    {
        List<Delegate> list;
        if (m_handlers.TryGetValue(typeof(T), out list))
        {
            list.Remove(handler);
        }
    }

    public void Dispatch<T>(T msg)
    {
        List<Delegate> list;
        if (m_handlers.TryGetValue(typeof(T), out list))
        {
            // The loop walks a copy, so a handler that registers or removes handlers during
            // dispatch does not break it. Such changes take effect from the next dispatch.
            foreach (Delegate handler in list.ToArray())
            {
                ((Action<T>)handler)(msg);
            }
        }
    }
}

public class MainLogic : MonoBehaviour
{
    /// <summary>
    /// Created on first access of Instance, as a new GameObject.
    /// </summary>
    private static MainLogic s_instance;
    private static MessageDispatcher s_gameMessageDispatcher = new MessageDispatcher();
    /// <summary>
    /// Filled from any thread through Post and emptied by Update; each access holds the list's
    /// lock.
    /// </summary>
    private List<Action> m_posted = new List<Action>();

    public static MainLogic Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new GameObject("MainLogic").AddComponent<MainLogic>();
            }
            return s_instance;
        }
    }

    public static MessageDispatcher GameMessageDispatcher
    {
        get { return s_gameMessageDispatcher; }
    }

    /// <summary>Runs the action at the next frame; other threads may post too.</summary>
    public void Post(Action action)
    {
        lock (m_posted)
        {
            m_posted.Add(action);
        }
    }

    void Update()
    {
        Action[] posted;
        // The queue is taken out under the lock and run outside it. Actions can therefore Post
        // again, and those run at the next frame. Posting threads are also not held up while
        // actions run.
        lock (m_posted)
        {
            posted = m_posted.ToArray();
            m_posted.Clear();
        }
        foreach (Action action in posted)
        {
            action();
        }
        // Timers advance once per frame, after that frame's posted actions.
        Singleton<TimerManager>.instance.Update();
    }
}

public class MsgNotice
{
    public int noticeType;
    public string content;
    public MsgNotice(int noticeType, string content) { this.noticeType = noticeType; this.content = content; }
}

public class MsgOpenCopyScene
{
    public int sceneId;
    public List<long> members;
    public MsgOpenCopyScene(int sceneId, List<long> members) { this.sceneId = sceneId; this.members = members; }
}

public class MsgLeaveCopyScene { }

public class MsgOpenMagicTowerScene { }

namespace FrameWork
{
    /// <summary>The application object that runs coroutines for plain classes.</summary>
    public class MainApplication : MonoBehaviour
    {
        private static MainApplication s_instance;

        public static MainApplication Instance
        {
            get
            {
                if (s_instance == null)
                {
                    // Created lazily on first access, in the same way as MainLogic.Instance.
                    s_instance = new GameObject("MainApplication").AddComponent<MainApplication>();
                }
                return s_instance;
            }
        }
    }
}
