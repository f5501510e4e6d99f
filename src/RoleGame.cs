/*
 * Keeps the client's copy of the player's mini-game progress and daily counters, and runs every
 * game action through the matching call on RoleGameProxy. A static handler builds one instance per
 * role when E_CreateRoleComponents fires, and the constructor makes it the static Instance.
 * Actions that start an attempt first check the daily counters against Table_Game and the VIP and
 * level bonuses. Depending on those counters, an attempt runs free, costs tickets, costs diamonds
 * or is refused. Local counters and the current game, mode and level change only inside the
 * server's success callbacks, so a failed call leaves them as they were.
 */
using FrameWork.Event;
using hcore;
using System;
using System.Collections.Generic;

[SingltonClass]
public class RoleGame : IRoleComponent
{
    /// <summary>
    /// Set by each constructor call, so Instance is the most recently created RoleGame, which the
    /// E_CheckCanEnterRoom handler reads.
    /// </summary>
    private static RoleGame s_instance;

    private RoleGameProxy m_roleGameProxy;
    private Role m_role;

    /// <summary>
    /// -1 means no game is running; enterGame sets it and endGame resets it, and while it is not -1
    /// rooms cannot be entered.
    /// </summary>
    private int m_curGameType = -1;
    private int m_curLevel = -1;
    private int m_curMode = -1;

    /// <summary>
    /// Shared with the login data passed to init, so local edits here change the same maps the
    /// login packet delivered.
    /// </summary>
    private ClientRoleGamesData m_gamesData;

    [InitOnLoad]
    private static void init()
    {
        // Every role creation builds a new component, binds it to a fixed proxy whose id comes
        // from the role id, and registers it on the role so Role.Release can later unbind and
        // release it.
        EventManager.RegisterEventHandler<E_CreateRoleComponents>((evt) =>
        {
            RoleGame roleGame = new RoleGame();

            RoleGameProxy proxy = (RoleGameProxy)hcore.System.Instance.CreateFixedProxy(
                IdentityGenerator.generateIdInServer<RoleGameInterface>(evt.role.RoleId),
                RoleGameProxy.interface_name(),
                evt.session);
            roleGame.init(evt.role, proxy, evt.loginData.roleGamesData);

            evt.role.AddComponent(roleGame);
        });

        // Vetoes entering a room while a mini-game is active by clearing evt.can; handlers that
        // find no active game leave the flag unchanged.
        EventManager.RegisterEventHandler<E_CheckCanEnterRoom>((evt) =>
        {
            if (s_instance.curGameType != -1)
            {
                Utils.CenterNotice("当前状态玩法进入房间哦亲~！");
                evt.can = false;
            }
        });
    }

    public RoleGame()
    {
        s_instance = this;
    }

    #region Properties

    public static RoleGame Instance
    {
        get { return s_instance; }
    }

    public ClientRoleGamesData gamesData
    {
        get { return m_gamesData; }
    }

    public int curLevel
    {
        get { return m_curLevel; }
    }

    public int curMode
    {
        get { return m_curMode; }
    }

    public int curGameType
    {
        get { return m_curGameType; }
    }

    public int ChallengedLevel
    {
        get { return GetChallengedLevel(m_curGameType, m_curMode); }
    }

    public int ChallengeCountToday
    {
        get { return GetChallengeCountToday(m_curGameType); }
    }

    public int ChallengeCountLimit
    {
        get { return GetChallengeCountLimit(m_curGameType); }
    }

    #endregion

    /// <summary>
    /// Returns the furthest level unlocked for a game type and mode, and 0 when either key is
    /// missing, so a fresh player can only pick level 0.
    /// </summary>
    public int GetChallengedLevel(int gameType, int gameMode)
    {
        int ret = 0;
        Dictionary<int, int> gameLevels;
        if (gamesData.gameLevels.TryGetValue(gameType, out gameLevels))
        {
            gameLevels.TryGetValue(gameMode, out ret);
        }
        return ret;
    }

    /// <summary>
    /// Counts attempts charged against the daily limit today; a game type never played reads as 0.
    /// </summary>
    public int GetChallengeCountToday(int gameType)
    {
        int ret = 0;
        gamesData.gameChallengeCounts.TryGetValue(gameType, out ret);
        return ret;
    }

    /// <summary>
    /// The bonus is the larger of the VIP and level additions, not their sum. For example, a VIP
    /// bonus of 2, a level bonus of 3 and a table DailyChallengeCount of 5 give max(2,3)+5 = 8.
    /// With VIP 0 the VIP row is never read.
    /// </summary>
    public int GetChallengeCountLimit(int gameType)
    {
        int ret = 0;
        // vip 加成
        if (m_role.Vip > 0)
        {
            ret = Table_Vip.getById(m_role.Vip).DailyChallengeCountAddition;
        }
        // 等级加成
        Table_Level tl = Table_Level.getById(m_role.Level);
        ret = Math.Max(ret, tl.DailyChallengeCountAddition);
        return Table_Game.getById(gameType).DailyChallengeCount + ret;
    }

    /// <summary>
    /// Both conditions are needed: endGame resets the level to -1 along with the type, so a
    /// matching type alone does not prove a running level.
    /// </summary>
    public bool IsInGame(int gameType)
    {
        return m_curGameType == gameType && m_curLevel != -1;
    }

    public void init(Role role, RoleGameProxy proxy, ClientRoleGamesData roleGamesData)
    {
        m_role = role;
        m_roleGameProxy = proxy;
        m_gamesData = roleGamesData;
    }

    /// <summary>
    /// Nothing to free here; Role.Release calls this after unbinding the endport id returned by
    /// GetIdentity.
    /// </summary>
    public void Release()
    {
    }

    public long GetIdentity()
    {
        return 0;
    }

    public void enterGame(int gameType, Callback<int> callback = null, Callback<runtime_exception> exception_callback = null)
    {
        // Deferred so it can run either at once or after a payment check; counters and current
        // state change only once the server confirms the entry.
        Action checkCallback = () =>
            {
                m_roleGameProxy.enterGame(gameType, (level, mode) =>
                    {
                        // Both the limited challenge count and the total game count go up by one,
                        // starting from 0 when the game type has no entry yet.
                        int tempInt = 0;
                        this.gamesData.gameChallengeCounts.TryGetValue(gameType, out tempInt);
                        this.gamesData.gameChallengeCounts[gameType] = tempInt + 1;
                        this.gamesData.gameCounts.TryGetValue(gameType, out tempInt);
                        this.gamesData.gameCounts[gameType] = tempInt + 1;
                        m_curGameType = gameType;
                        m_curLevel = level;
                        m_curMode = mode;
                        if (callback != null)
                        {
                            callback.Invoke(level);
                        }
                    }, exception_callback);
            };

        Table_Game tg = Table_Game.getById(gameType);

        // count is today's challenge count, the figure compared with the limit; gameCounts is
        // checked separately below against the table's per-day game caps.
        int count = 0;
        this.gamesData.gameChallengeCounts.TryGetValue(gameType, out count);
        // When LoginByUserName is set, 10 challenges a day is a hard cap checked before any paid
        // option, and nothing is charged.
        if (LogicConst.LoginByUserName && count >= 10)
        {
            Utils.PopUpNotice("您今日在该种游戏玩法中挑战次数达到上限，请明天再来吧！");
            return;
        }
        // Over the limit, tickets are used only while extra ticket attempts remain and the role
        // holds enough tickets. For example, with a limit of 8 and UseCoinChallengeCount 2, counts
        // 8 and 9 may pay tickets, and from 10 the cost is diamonds. Diamonds are also used when
        // the role lacks tickets.
        if (count >= GetChallengeCountLimit(gameType))
        {
            if (tg.UseCoinChallengeCount > 0 && tg.ChallengeUseCoin > 0
                && count < (GetChallengeCountLimit(gameType) + tg.UseCoinChallengeCount)
                && m_role.RoleData.ticket >= tg.ChallengeUseCoin)
            {
                int cost = tg.ChallengeUseCoin;
                LogicUtil.CheckUseTicket("#999#" + cost, cost, checkCallback);
            }
            else
            {
                int cost = tg.ChallengeUseDiamond;
                LogicUtil.CheckUseDiamond("#833#" + cost, cost, checkCallback);
            }
        }
        else
        {
            // Within the challenge limit, the total game count decides: at DailyMaxGameCount entry
            // is refused, from DailyGameCount up to that cap each entry costs diamonds, and below
            // DailyGameCount it is free.
            int gameCount = 0;
            this.gamesData.gameCounts.TryGetValue(gameType, out gameCount);
            if (gameCount >= tg.DailyMaxGameCount)
            {
                Utils.PopUpNotice("您今日在该种游戏玩法中挑战次数达到上限，请明天再来吧！");
            }
            else if (gameCount >= tg.DailyGameCount)
            {
                int cost = tg.ChallengeUseDiamond;
                LogicUtil.CheckUseDiamond("#866#" + cost, cost, checkCallback);
            }
            else
            {
                checkCallback();
            }
        }
    }

    /// <summary>
    /// Clears the game type and level only after the server confirms; the mode is left as it was.
    /// </summary>
    public void endGame(Callback callback = null, Callback<runtime_exception> exception_callback = null)
    {
        m_roleGameProxy.endGame(() =>
            {
                m_curGameType = -1;
                m_curLevel = -1;
                if (callback != null)
                {
                    callback.Invoke();
                }
            }, exception_callback);
    }

    // callback(evaluate, score, maxscore, maxrank, reward)
    public void endLevel(int data1, int data2, int data3, Callback<int, int, int, int, int> callback, Callback<runtime_exception> exception_callback = null)
    {
        // Updates unlocked progress when a level result comes back. If the level just finished
        // equals the stored furthest level, the next one unlocks (finishing 3 with 3 stored stores
        // 4). Replaying an older level (3 with 5 stored) changes nothing.
        m_roleGameProxy.endLevel(data1, data2, data3, (evaluate, score, maxscore, maxrank, reward) =>
            {
                Dictionary<int, int> gameLevels;
                if (this.gamesData.gameLevels.TryGetValue(this.curGameType, out gameLevels))
                {
                    int CurMaxLevel;
                    if (gameLevels.TryGetValue(curMode, out CurMaxLevel))
                    {
                        if (this.curLevel == CurMaxLevel)
                        {
                            gameLevels[curMode] = this.curLevel + 1;
                        }
                    }
                    else if (CurMaxLevel == 0 && curLevel == 0)
                    {
                        gameLevels[curMode] = 1;
                    }
                }
                else
                {
                    // A game type with no progress map yet gets one whose current mode starts at
                    // 1, whatever the current level is.
                    gameLevels = new Dictionary<int, int>();
                    gameLevels[curMode] = 1;
                    this.gamesData.gameLevels.Add(this.curGameType, gameLevels);
                }

                if (callback != null)
                {
                    callback.Invoke(evaluate, score, maxscore, maxrank, reward);
                }
            }, exception_callback);
    }

    /// <summary>
    /// Moving on counts as a game but not as a challenge, so only gameCounts is checked and
    /// incremented here.
    /// </summary>
    public void nextLevel(Callback callback, Callback<runtime_exception> exception_callback = null)
    {
        Action checkCallback = () =>
            {
                m_roleGameProxy.nextLevel(() =>
                    {
                        // Progress is raised only when the player stands on the furthest unlocked
                        // level, so advancing from an earlier replayed level does not skip
                        // unlocks.
                        if (this.curLevel == GetChallengedLevel(this.curGameType, this.curMode))
                        {
                            if (!this.gamesData.gameLevels.ContainsKey(this.curGameType))
                            {
                                this.gamesData.gameLevels.Add(this.curGameType, new Dictionary<int, int>());
                            }
                            this.gamesData.gameLevels[this.curGameType][this.curMode] = this.curLevel + 1;
                        }

                        int tempInt = 0;
                        this.gamesData.gameCounts.TryGetValue(this.curGameType, out tempInt);
                        this.gamesData.gameCounts[this.curGameType] = tempInt + 1;
                        m_curLevel++;
                        if (callback != null)
                        {
                            callback.Invoke();
                        }
                    }, exception_callback);
            };

        Table_Game tg = Table_Game.getById(curGameType);
        int count = 0;
        this.gamesData.gameCounts.TryGetValue(this.curGameType, out count);
        // From DailyGameCount upward each further level costs diamonds. The extra delegate given
        // to CheckUseDiamond calls endGame.
        if (count >= tg.DailyGameCount)
        {
            int cost = tg.ChallengeUseDiamond;
            LogicUtil.CheckUseDiamond("#866#" + cost, cost, checkCallback, () => endGame());
        }
        else
        {
            checkCallback();
        }
    }

    /// <summary>
    /// Jumping to a level is charged like a fresh entry, with the same hard cap, limit, ticket and
    /// diamond rules as enterGame. Here each refusal or payment path also hands over a delegate
    /// that calls endGame, because a game is already running.
    /// </summary>
    public void setCurLevel(int level, Callback callback, Callback<runtime_exception> exception_callback = null)
    {
        // Only levels from 0 up to the furthest unlocked one for the current type and mode may be
        // chosen; both checks run before any payment is asked for.
        if (level < 0)
        {
            Utils.CenterNotice("该关卡不存在！");
            return;
        }
        if (level > GetChallengedLevel(this.curGameType, this.curMode))
        {
            Utils.CenterNotice("目标关卡还没闯到哦亲~！");
            return;
        }

        Action checkCallback = () =>
            {
                m_roleGameProxy.setCurLevel(level, () =>
                    {
                        // Both counters are incremented with ++ on their existing dictionary
                        // entries rather than through TryGetValue.
                        this.gamesData.gameChallengeCounts[this.curGameType]++;
                        this.gamesData.gameCounts[this.curGameType]++;
                        m_curLevel = level;
                        if (callback != null)
                        {
                            callback.Invoke();
                        }
                    }, exception_callback);
            };

        Table_Game tg = Table_Game.getById(curGameType);
        int count = 0;
        this.gamesData.gameChallengeCounts.TryGetValue(curGameType, out count);
        if (LogicConst.LoginByUserName && count >= 10)
        {
            EventManager.DispatchEvent(new E_PopUpNotice("您今日在该种游戏玩法中挑战次数达到上限，请明天再来吧！", () => endGame(), true));
            return;
        }
        if (count >= GetChallengeCountLimit(curGameType))
        {
            if (tg.UseCoinChallengeCount > 0 && tg.ChallengeUseCoin > 0
                && count < (GetChallengeCountLimit(curGameType) + tg.UseCoinChallengeCount)
                && m_role.RoleData.ticket >= tg.ChallengeUseCoin)
            {
                int cost = tg.ChallengeUseCoin;
                LogicUtil.CheckUseTicket("#999#" + cost, cost, checkCallback, () => endGame());
            }
            else
            {
                int cost = tg.ChallengeUseDiamond;
                LogicUtil.CheckUseDiamond("#833#" + cost, cost, checkCallback, () => endGame());
            }
        }
        else
        {
            int gameCount = 0;
            this.gamesData.gameCounts.TryGetValue(curGameType, out gameCount);
            if (gameCount >= tg.DailyMaxGameCount)
            {
                EventManager.DispatchEvent(new E_PopUpNotice("您今日在该种游戏玩法中挑战次数达到上限，请明天再来吧！", () => endGame(), true));
            }
            else if (gameCount >= tg.DailyGameCount)
            {
                int cost = tg.ChallengeUseDiamond;
                LogicUtil.CheckUseDiamond("#866#" + cost, cost, checkCallback, () => endGame());
            }
            else
            {
                checkCallback();
            }
        }
    }

    /// <summary>
    /// Replays the current level under the same charging rules as setCurLevel; on success both
    /// counters rise and the current level is unchanged.
    /// </summary>
    public void restartLevel(Callback callback, Callback<runtime_exception> exception_callback = null)
    {
        Action checkCallback = () =>
            {
                m_roleGameProxy.restartLevel(() =>
                    {
                        this.gamesData.gameChallengeCounts[this.curGameType]++;
                        this.gamesData.gameCounts[this.curGameType]++;
                        if (callback != null)
                        {
                            callback.Invoke();
                        }
                    }, exception_callback);
            };

        Table_Game tg = Table_Game.getById(curGameType);
        int count = 0;
        this.gamesData.gameChallengeCounts.TryGetValue(curGameType, out count);
        if (LogicConst.LoginByUserName && count >= 10)
        {
            EventManager.DispatchEvent(new E_PopUpNotice("您今日在该种游戏玩法中挑战次数达到上限，请明天再来吧！", () => endGame(), true));
            return;
        }
        if (count >= GetChallengeCountLimit(curGameType))
        {
            if (tg.UseCoinChallengeCount > 0 && tg.ChallengeUseCoin > 0
                && count < (GetChallengeCountLimit(curGameType) + tg.UseCoinChallengeCount)
                && m_role.RoleData.ticket >= tg.ChallengeUseCoin)
            {
                int cost = tg.ChallengeUseCoin;
                LogicUtil.CheckUseTicket("#999#" + cost, cost, checkCallback, () => endGame());
            }
            else
            {
                int cost = tg.ChallengeUseDiamond;
                LogicUtil.CheckUseDiamond("#833#" + cost, cost, checkCallback, () => endGame());
            }
        }
        else
        {
            int gameCount = 0;
            this.gamesData.gameCounts.TryGetValue(curGameType, out gameCount);
            if (gameCount >= tg.DailyMaxGameCount)
            {
                EventManager.DispatchEvent(new E_PopUpNotice("您今日在该种游戏玩法中挑战次数达到上限，请明天再来吧！", () => endGame(), true));
            }
            else if (gameCount >= tg.DailyGameCount)
            {
                int cost = tg.ChallengeUseDiamond;
                LogicUtil.CheckUseDiamond("#866#" + cost, cost, checkCallback, () => endGame());
            }
            else
            {
                checkCallback();
            }
        }
    }

    /// <summary>
    /// Unlike restartLevel, only the total game count is checked and raised, so the daily challenge
    /// limit is not used here.
    /// </summary>
    public void rechallengeLevel(Callback callback, Callback<runtime_exception> exception_callback = null)
    {
        Action checkCallback = () =>
            {
                m_roleGameProxy.rechallengeLevel(() =>
                    {
                        int tempInt = 0;
                        this.gamesData.gameCounts.TryGetValue(this.curGameType, out tempInt);
                        this.gamesData.gameCounts[this.curGameType] = tempInt + 1;
                        if (callback != null)
                        {
                            callback.Invoke();
                        }
                    }, exception_callback);
            };

        Table_Game tg = Table_Game.getById(curGameType);
        int count = 0;
        this.gamesData.gameCounts.TryGetValue(curGameType, out count);
        if (count >= tg.DailyGameCount)
        {
            int cost = tg.ChallengeUseDiamond;
            LogicUtil.CheckUseDiamond("#866#" + cost, cost, checkCallback, () => endGame());
        }
        else
        {
            checkCallback();
        }
    }

    /// <summary>
    /// The server answers with the level to stand on in the new mode, which replaces the current
    /// level together with the mode.
    /// </summary>
    public void setMode(int mode, Callback<int> callback, Callback<runtime_exception> exception_callback = null)
    {
        m_roleGameProxy.setMode(mode, (level) =>
            {
                m_curMode = mode;
                m_curLevel = level;
                if (callback != null)
                {
                    callback.Invoke(level);
                }
            }, exception_callback);
    }

    /// <summary>
    /// Forwards straight to the proxy; no local state changes, whatever the outcome.
    /// </summary>
    public void assist(int index, Callback callback, Callback<runtime_exception> exception_callback = null)
    {
        m_roleGameProxy.assist(index, callback, exception_callback);
    }
}
