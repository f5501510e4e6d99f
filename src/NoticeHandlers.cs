/*
 * The plainest handlers of the events whose boxes and bars are not among these scripts: notices,
 * chats and waiting boxes are written to the log, a pop-up's callback runs as if its button were
 * pressed, and an input box reads its answer from the console.
 */
using System;
using hcore;

public static class NoticeHandlers
{
    [InitOnLoad]
    private static void init()
    {
        EventManager.RegisterEventHandler<E_PopUpNotice>((evt) =>
        {
            LogSystem<LogicLog>.Info("[pop-up] " + StrDictionary.Parse(evt.content));
            if (evt.callback != null)
            {
                evt.callback();
            }
        });
        EventManager.RegisterEventHandler<E_ShowInputBox>((evt) =>
        {
            LogSystem<LogicLog>.Info("[input] " + StrDictionary.Parse(evt.title) + " (" + evt.maxLength + ")");
            evt.callback(Console.ReadLine());
        });
        EventManager.RegisterEventHandler<E_ShowRotateWaitingBox>((evt) =>
        {
            if (!string.IsNullOrEmpty(evt.content))
            {
                LogSystem<LogicLog>.Info("[waiting] " + evt.content);
            }
        });
        EventManager.RegisterEventHandler<E_RollNotice>((evt) => LogSystem<LogicLog>.Info("[roll] " + StrDictionary.Parse(evt.content)));
        EventManager.RegisterEventHandler<E_StopContinueHandleError>((evt) => LogSystem<LogicLog>.Info("[error] stopped"));
        EventManager.RegisterEventHandler<E_Logout>((evt) => LogSystem<LogicLog>.Info("[logout]"));
        EventManager.RegisterEventHandler<E_Chat>((evt) => LogSystem<LogicLog>.Info("[chat " + evt.chat.chat_type + "] " + evt.chat.name + ": " + evt.chat.message));
        MainLogic.GameMessageDispatcher.Register<MsgNotice>((msg) => LogSystem<LogicLog>.Info("[notice " + msg.noticeType + "] " + msg.content));
    }
}
