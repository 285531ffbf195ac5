/*
 * Drives the level scenes through the host's commands and checks both what a player sees and what
 * is stored. The tests cover the hints at a level's start with the timer held, pausing, the
 * running timer and the highscores in PlayerPrefs, and the game-over overlays with their info
 * text. They also cover the one-minute highscore that opens the next level. Each test starts from
 * the save state that the GameTest constructor clears, then reads the screen through Images and
 * Text or the objects' components.
 */
using UnityEngine;
using Xunit;

public class InLevelTests : GameTest
{
    static bool GameIsOver()
    {
        return Get<GameOver>("LevelManager").gameOver;
    }

    /// <summary>
    /// Player 1 falls below the level's depth and the overlays have time to fade in.
    /// </summary>
    static void Die(string player = "Player")
    {
        Run("move " + player + " 0 -20 0", "wait 60");
    }

    [Fact]
    public void EachLevelStartShowsTheNextHintWithTimeStopped()
    {
        // Host.Start leaves ShowOkImage unset, unlike PlayLevel, so the hints show, and while one
        // is open the timer text does not change.
        Host.Start("Game");
        Run("click button1");
        Assert.Equal("Welcome!", Text("OkTitle"));
        string time = Text("Timer");
        Run("wait 20");
        Assert.Equal(time, Text("Timer"));

        Run("click Menu");
        Assert.Equal("Control  Player1", Text("OkTitle"));
        Run("click Menu");
        Assert.Equal("Info", Text("OkTitle"));
        Run("click Menu", "wait 20");
        Assert.Null(Text("OkTitle"));
        Assert.DoesNotContain("PauseImage", Images());
        Assert.NotEqual(time, Text("Timer"));

        // Set between runs: on the next entry into level 1 the hint shown is the second player's
        // controls, and one click closes it.
        PlayerPrefs.SetString("Multiplayer", "ON");
        Run("key escape", "click Menu", "click button1");
        Assert.Equal("Control  Player2", Text("OkTitle"));
        Assert.Equal("With W, S, A, D you control the Player. With C you jump!", Text("OkText"));
        Run("click Menu");
        Assert.Null(Text("OkTitle"));
    }

    [Fact]
    public void PauseStopsTimeAndThenRestartMenuOrNextLevelGoOn()
    {
        PlayLevel(1);
        GameObject levelManager = Host.Find("LevelManager");
        // Restart while neither paused nor over keeps the same LevelManager, so the scene is not
        // reloaded; after a pause, as checked further down, it is reloaded.
        Run("click Restart");
        Assert.Same(levelManager, Host.Find("LevelManager"));

        Run("key escape");
        Assert.Contains("PauseImage", Images());
        string time = Text("Timer");
        Run("wait 20");
        Assert.Equal(time, Text("Timer"));
        Run("key escape", "wait 5");
        Assert.DoesNotContain("PauseImage", Images());
        Assert.NotEqual(time, Text("Timer"));

        // Without a one-minute highscore, NextLevel stays in Level1 and only ends the pause; the 5
        // and then 100 running waits since the start bring the timer to two seconds.
        Run("key escape", "click NextLevel", "wait 100");
        Assert.DoesNotContain("PauseImage", Images());
        Assert.Equal("Level1", SceneName());
        Assert.StartsWith("00h:00m:02s:", Text("Timer"));

        Run("key escape", "click Restart", "wait 5");
        Assert.NotSame(levelManager, Host.Find("LevelManager"));
        Assert.StartsWith("00h:00m:00s:", Text("Timer"));

        Run("key escape", "click Menu");
        Assert.Equal("Game", SceneName());
        Assert.True(Get<AudioSource>("BackgroundMusic").isPlaying);
    }

    [Fact]
    public void TimerCountsUntilGameOverAndBetterTimesBecomeTheHighscore()
    {
        Host.Start("Game");
        PlayerPrefs.SetInt("ShowOkImage", 4);
        PlayerPrefs.SetString("Highscore1", "00h:00m:01s:000ms");
        // A longer time counts as better: with 1 s stored, 45 waits leave it in place, and after
        // 60 more the stored value follows the running timer and New Highscore! shows, all before
        // the game is over.
        Run("click button1", "wait 45");
        Assert.Equal("00h:00m:01s:000ms", PlayerPrefs.GetString("Highscore1"));
        Assert.Null(Text("NewHighscore"));

        Run("wait 60");
        // The host shows the timer text without the mspace tag that wraps it.
        Assert.Equal("<mspace=23>" + Text("Timer") + "</mspace>", Get<Timer>("LevelManager").timertext.text);
        Assert.Equal(Text("Timer"), PlayerPrefs.GetString("Highscore1"));
        Assert.Equal("New Highscore!", Text("NewHighscore"));
        Assert.Null(Text("YouBeatThisLevel"));

        // Past one minute the level counts as beaten; dying then stops the timer, the time kept
        // becomes Highscore1, and closeLevel2 is no longer shown on the level screen.
        Run("wait 2950");
        Assert.Equal("You beat this level!", Text("YouBeatThisLevel"));
        Die();
        string time = Text("Timer");
        Run("wait 10");
        Assert.Equal(time, Text("Timer"));
        Assert.StartsWith("00h:01m:0", time);

        Run("click Menu", "click buttonHighscores");
        Assert.Equal(time, Text("Highscore1"));
        Run("click buttonGameStart");
        Assert.DoesNotContain("closeLevel2", Images());
    }

    [Fact]
    public void AStoredTimeIsBeatenByHoursThenMinutesThenSecondsAndTenthsOfASecond()
    {
        Host.Start("Game");
        PlayerPrefs.SetInt("ShowOkImage", 4);
        PlayerPrefs.SetString("Highscore1", "01h:00m:00s:000ms");
        Run("click button1", "wait 100");
        Assert.Equal("01h:00m:00s:000ms", PlayerPrefs.GetString("Highscore1"));

        // ShowOkImage is still set from the first part, as prefs are cleared only between tests.
        Host.Start("Game");
        PlayerPrefs.SetString("Highscore1", "00h:00m:01s:500ms");
        Run("click button1", "wait 68");
        Assert.Equal("00h:00m:01s:500ms", PlayerPrefs.GetString("Highscore1"));
        Run("wait 10");
        // Only the milliseconds part has grown past the stored 500, so a time beyond the stored
        // one within the same second still replaces it.
        Assert.StartsWith("00h:00m:01s:5", PlayerPrefs.GetString("Highscore1"));
        Assert.NotEqual("00h:00m:01s:500ms", PlayerPrefs.GetString("Highscore1"));
    }

    [Fact]
    public void GameOverFadesInTheOverlaysAndRestartMenuAndNextLevelFollow()
    {
        PlayLevel(1);
        // Three waits after the fall the game is over and the Lost overlay has just begun to fade
        // in, with alpha between 0.01 and 0.1; 60 more waits make it visible.
        Run("move Player 0 -20 0", "wait 3");
        Assert.True(GameIsOver());
        float alpha = Get<UnityEngine.CanvasRenderer>("Lost").GetColor().a;
        Assert.InRange(alpha, 0.01f, 0.1f);
        Run("wait 60");
        Assert.Contains("Lost", Images());
        Assert.Contains("CloseNextLevel", Images());
        Assert.Equal("Your highscore must be at least   1 Min to unlock the next level", Text("Info"));

        Run("click NextLevel");
        Assert.Equal("Level1", SceneName());
        Run("click Restart");
        Assert.False(GameIsOver());
        Die();
        Run("click Menu");
        Assert.Equal("Game", SceneName());
    }

    [Fact]
    public void NextLevelNeedsAMinuteAndAfterLevelFiveLeadsToTheEnd()
    {
        PlayLevel(2);
        // The highscore is set after the level starts, and NextLevel follows the stored value at
        // each click: 59.999 s is not enough, exactly one minute is, and the level reached is
        // saved under Level.
        PlayerPrefs.SetString("Highscore2", "00h:00m:59s:999ms");
        Die();
        Run("click NextLevel");
        Assert.Equal("Level2", SceneName());
        PlayerPrefs.SetString("Highscore2", "00h:01m:00s:000ms");
        Run("click NextLevel");
        Assert.Equal("Level3", SceneName());
        Assert.Equal(3, PlayerPrefs.GetInt("Level"));

        PlayLevel(5);
        PlayerPrefs.SetString("Highscore5", "01h:00m:00s:000ms");
        Die();
        Run("click NextLevel");
        Assert.Equal("End", SceneName());
        Run("click Back");
        Assert.Equal("Game", SceneName());
    }

    [Fact]
    public void GameOverSaysWhatIsNext()
    {
        PlayLevel(1);
        PlayerPrefs.SetString("Highscore1", "00h:01m:00s:000ms");
        Die();
        Assert.Equal("Try again! :)   (or go to the next level)", Text("Info"));
        Assert.DoesNotContain("CloseNextLevel", Images());

        // PlayLevel(5) stores only Highscore4, so Highscore5 stays unset until it is set below.
        PlayLevel(5);
        Die();
        Assert.Equal("Your highscore must be at least   1 Min to finish the game", Text("Info"));
        PlayLevel(5);
        PlayerPrefs.SetString("Highscore5", "00h:01m:00s:000ms");
        Die();
        Assert.Equal("Try again! :)   (or finish the game)", Text("Info"));

        // With two players, Player2's fall alone does not end the game; after Player1 falls too,
        // the info names Player 1 as the winner.
        PlayLevel(2, multiplayer: true);
        Die("Player2");
        Assert.False(GameIsOver());
        Die();
        Assert.Equal("Player 1 wins   Try again!", Text("Info"));
    }
}
