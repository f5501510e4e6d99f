/*
 * Drives RoleGame through entering, paying for and leaving game 1, its levels and modes, and the
 * blocking of rooms during a game. Each test logs in under its own account name and sets up counts
 * or money through commands or the games data before it checks anything.
 */
using System.Collections.Generic;
using hcore;
using Xunit;

/// <summary>Game 1: 3 free challenges a day at level 1, 5 games, at most 8; then 2 paid with 10 tickets, then 5 diamonds.</summary>
public class GameRuleTests
{
    /// <summary>
    /// The entry callback only sets the flag if the game really starts; a started game is ended
    /// again so that the next entry starts from outside any game.
    /// </summary>
    static void Enter(bool expectEntered)
    {
        bool entered = false;
        RoleGame.Instance.enterGame(1, level => entered = true);
        Assert.Equal(expectEntered, entered);
        if (entered) RoleGame.Instance.endGame();
    }

    [Fact]
    public void EnteringIsFreeThenCostsTicketsThenDiamonds()
    {
        Role role = World.Login("test51");
        for (int i = 0; i < 3; i++) Enter(true);
        // The three free entries leave the starting 50 diamonds and 100 tickets untouched.
        Assert.Equal((50, 100), (role.RoleData.diamond, role.RoleData.ticket));
        Enter(true);
        Enter(true);
        // Entries four and five cost 10 tickets each: 100 - 20 = 80.
        Assert.Equal((50, 80), (role.RoleData.diamond, role.RoleData.ticket));
        Enter(true);
        // The sixth entry is past the paid-with-tickets ones, so it costs 5 diamonds: 50 - 5 = 45.
        Assert.Equal((45, 80), (role.RoleData.diamond, role.RoleData.ticket));
        Assert.Equal(6, RoleGame.Instance.GetChallengeCountToday(1));
        Assert.Equal(-1, RoleGame.Instance.curGameType);
    }

    [Fact]
    public void WithoutMoneyOrPastTheCapNoGameStarts()
    {
        Role role = World.Login("test52");
        // Takes the starting 50 diamonds and 100 tickets down to zero, so any entry that needs
        // payment must fail.
        role.handleCmd("addmoney -50 -100");
        for (int i = 0; i < 3; i++) Enter(true);
        Enter(false);
        // The refused fourth entry is not counted.
        Assert.Equal(3, RoleGame.Instance.GetChallengeCountToday(1));

        runtime_exception error = null;
        RoleGame.Instance.enterGame(2, null, e => error = e);
        Assert.Equal("no such game", error.what_);

        // the table's 10-a-day cap of user-name logins comes before any payment
        LogicConst.LoginByUserName = true;
        RoleGame.Instance.gamesData.gameChallengeCounts[1] = 10;
        Enter(false);
        LogicConst.LoginByUserName = false;
    }

    [Fact]
    public void LevelsUnlockAsTheyAreFinished()
    {
        World.Login("test53");
        RoleGame game = RoleGame.Instance;
        int entered = -1;
        game.enterGame(1, level => entered = level);
        Assert.Equal(0, entered);
        Assert.True(game.IsInGame(1));
        var result = new List<int>();
        // Finishing level 0 with score 120 gives evaluate 2, a best score equal to this score,
        // rank 1 and reward 2, and unlocks level 1.
        game.endLevel(120, 2, 0, (evaluate, score, maxscore, maxrank, reward) => result.AddRange(new[] { evaluate, score, maxscore, maxrank, reward }));
        Assert.Equal(new[] { 2, 120, 120, 1, 2 }, result);
        Assert.Equal(1, game.ChallengedLevel);

        bool moved = false;
        game.setCurLevel(3, () => moved = true);
        // Level 3 is beyond the unlocked level 1, so the move is refused and the callback does not
        // run; -1 below is refused the same way.
        Assert.False(moved);
        game.setCurLevel(-1, () => moved = true);
        Assert.False(moved);
        game.setCurLevel(1, () => moved = true);
        Assert.True(moved);
        Assert.Equal(1, game.curLevel);

        game.nextLevel(() => { });
        // Moving on from level 1 unlocks and enters level 2.
        Assert.Equal((2, 2), (game.curLevel, game.ChallengedLevel));
        game.restartLevel(() => { });
        game.rechallengeLevel(() => { });
        Assert.Equal(3, game.ChallengeCountToday);
        Assert.Equal(5, game.gamesData.gameCounts[1]);

        int modeLevel = -1;
        game.setMode(1, level => modeLevel = level);
        // Changing mode starts again from level 0.
        Assert.Equal((0, 1, 0), (modeLevel, game.curMode, game.curLevel));
        runtime_exception error = null;
        game.setMode(5, null, e => error = e);
        Assert.Equal("no such mode", error.what_);
        game.assist(0, null, e => error = e);
        Assert.Equal("not enough assist items", error.what_);
        game.endGame();
        Assert.False(game.IsInGame(1));
    }

    [Fact]
    public void RoomsCannotBeEnteredDuringAGame()
    {
        World.Login("test54");
        var check = new E_CheckCanEnterRoom();
        EventManager.DispatchEvent(check);
        // The same event object is dispatched twice, so the false below is written by the dispatch
        // made during the game.
        Assert.True(check.can);
        RoleGame.Instance.enterGame(1);
        EventManager.DispatchEvent(check);
        Assert.False(check.can);
        RoleGame.Instance.endGame();
    }
}
