/*
 * Drives the splash screen and the main menu by clicks and key presses, checking which page is
 * shown through its images and texts, the values kept in PlayerPrefs, scene changes and quitting.
 * closeLevel2 shows the level page, and Text returns null for a label on a page that is hidden.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void SplashFadesInThenOpensTheMenu()
    {
        Host.Start("Splash");
        Image logo = Host.Find("Logo").GetComponent<Image>();
        float start = logo.color.a;

        Run("wait 20");
        Assert.Equal("Splash", SceneName());
        // Within 20 frames the logo's alpha rises and the splash scene is still active; by frame
        // 50 the menu scene has loaded.
        Assert.True(logo.color.a > start);

        Run("wait 30");
        Assert.Equal("Game", SceneName());

        Image fadingOut = new GameObject("FadingOut").AddComponent<Image>();
        BriraTixFading fading = fadingOut.gameObject.AddComponent<BriraTixFading>();
        fading.alphaStart = 1;
        fading.alphaEnd = 0.5f;
        fading.nameOfSceneToGo = "";
        Run("wait 1");
        // Fading from 1 to 0.5 goes down 0.02 per frame, so one frame gives 0.98 and the end value
        // is reached after 25 frames and held at 0.5.
        Assert.Equal(0.98f, fadingOut.color.a, 3);
        Run("wait 29");
        Assert.Equal(0.5f, fadingOut.color.a);
    }

    [Fact]
    public void MenuPagesSwitchByMouse()
    {
        Host.Start("Game");
        Assert.Contains("closeLevel2", Images());

        Run("click buttonOptions");
        // Options start with music and sounds on and multiplayer off.
        Assert.Equal("ON", Text("Music"));
        Assert.Equal("ON", Text("Sounds"));
        Assert.Equal("OFF", Text("Multiplayer"));
        Assert.DoesNotContain("closeLevel2", Images());

        Run("click buttonHighscores");
        Assert.Null(Text("Music"));
        // A level without a saved time shows the all-zero time string.
        Assert.Equal("00h:00m:00s:000ms", Text("Highscore1"));

        Run("click buttonCredits");
        Assert.Null(Text("Highscore1"));
        Assert.DoesNotContain("yesButton", Images());

        Run("click buttonQuit");
        // Only the quit page shows the yes and no buttons.
        Assert.Contains("yesButton", Images());
        Assert.Contains("noButton", Images());

        Run("click buttonGameStart");
        Assert.Contains("closeLevel2", Images());
    }

    [Fact]
    public void KeysMoveTheMarkersAndPressTheButtons()
    {
        Host.Start("Game");

        Run("key right");
        Assert.Contains("anvisierung1", Images());
        Run("key up");
        Assert.Contains("anvisierung5", Images());
        Run("key left", "key down");
        Assert.Equal("ON", Text("Music"));

        Run("key return", "key down", "key down", "key down", "key enter");
        // Return and enter both act as confirm; this path opens the bindings list, where Player1Up
        // shows as an arrow.
        Assert.Equal("↑", Text("Player1Up Key"));

        Run("key right", "key down");
        Assert.True(Host.Find("Player1Down Marker").activeSelf);
        Run("key return");
        // Confirming on a binding sets keyControlIsActive to 1, the waiting-for-key state.
        Assert.Equal(1, Host.Find("Menu").GetComponent<KeyMenu>().keyControlIsActive);

        Run("wait 5", "key left", "key left", "key down", "key down", "key down", "key right");
        Assert.Contains("anvisierung6", Images());
        Run("key right", "key return");
        Assert.Equal(0, Host.Find("Menu").GetComponent<OnClick>().menustatus);
        Run("key down", "key down", "key down", "key down", "key right", "key return");
        // The last sequence reaches the quit page and confirms yes, so the engine reports it has
        // quit.
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void MenuListsWrapAroundAtBothEnds()
    {
        Host.Start("Game");
        KeyMenu keyMenu = Host.Find("Menu").GetComponent<KeyMenu>();

        Run("key up");
        // Up from the first entry wraps to entry 4, and down wraps back to 0.
        Assert.Equal(4, keyMenu.menuStatus);
        Run("key down");
        Assert.Equal(0, keyMenu.menuStatus);

        Run("key right", "key down", "key down", "key down", "key down", "key down");
        // Five downs in the level list come back to 1, one full turn of five levels.
        Assert.Equal(1, keyMenu.levelStatus);

        Run("key left", "key down", "key right", "key up");
        // Options run from 1 to 4: up from 1 wraps to 4 and down from 4 to 1.
        Assert.Equal(4, keyMenu.optionsStatus);
        Run("key down");
        Assert.Equal(1, keyMenu.optionsStatus);
    }

    [Fact]
    public void BindingsListMovesByColumnsAndWraps()
    {
        Host.Start("Game");
        KeyMenu keyMenu = Host.Find("Menu").GetComponent<KeyMenu>();
        Run("key down", "key right", "key up", "key return");
        // Entering the bindings list leaves controlStatus at -4 until a direction picks an entry.
        Assert.Equal(-4, keyMenu.controlStatus);

        Run("key right");
        Assert.Equal(1, keyMenu.controlStatus);
        Run("key up");
        Assert.Equal(10, keyMenu.controlStatus);
        Assert.True(Host.Find("Player2Jump Marker").activeSelf);
        Run("key down");
        Assert.Equal(1, keyMenu.controlStatus);
        Run("key down", "key right");
        // Right adds five to reach the second column: down takes 1 to 2, then right gives 7; left
        // takes 7 back to 2, and left from the first column goes to 0.
        Assert.Equal(7, keyMenu.controlStatus);
        Run("key left");
        Assert.Equal(2, keyMenu.controlStatus);
        Run("key left");
        Assert.Equal(0, keyMenu.controlStatus);
        Assert.Contains("anvisierung4", Images());
    }

    [Fact]
    public void OptionsToggleAreShownAndSaved()
    {
        Host.Start("Game");

        // button1 toggles music, button2 sounds and button3 multiplayer, each saved as ON or OFF,
        // with sounds stored under "Geräusche".
        Run("click buttonOptions", "click button1", "click button2", "click button3");

        Assert.Equal("OFF", Text("Music"));
        Assert.Equal("OFF", Text("Sounds"));
        Assert.Equal("ON", Text("Multiplayer"));
        Assert.Equal("OFF", PlayerPrefs.GetString("Music"));
        Assert.Equal("OFF", PlayerPrefs.GetString("Geräusche"));
        Assert.Equal("ON", PlayerPrefs.GetString("Multiplayer"));

        Run("click button3");
        Assert.Equal("OFF", PlayerPrefs.GetString("Multiplayer"));
    }

    [Fact]
    public void MusicFollowsItsSettingAndButtonSoundsTheirs()
    {
        // With sounds off before start, button clicks play nothing until button2 turns sounds back
        // on.
        PlayerPrefs.SetString("Geräusche", "OFF");
        Host.Start("Game");
        AudioSource music = Host.Find("BackgroundMusic").GetComponent<AudioSource>();
        AudioSource buttons = Host.Find("Menu").GetComponent<AudioSource>();
        Assert.True(music.isPlaying);

        Run("click buttonOptions", "click button1");
        Assert.False(music.isPlaying);
        Assert.False(buttons.isPlaying);

        Run("click button2");
        Assert.True(buttons.isPlaying);
        Run("click button1");
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void HighscoresPageShowsEachLevelsBestTime()
    {
        Host.Start("Game");
        // Saved times are shown as they are, and levels without one show zeros.
        PlayerPrefs.SetString("Highscore1", "00h:01m:02s:340ms");
        PlayerPrefs.SetString("Highscore3", "00h:00m:12s:500ms");

        Run("click buttonHighscores");

        Assert.Equal("00h:01m:02s:340ms", Text("Highscore1"));
        Assert.Equal("00h:00m:00s:000ms", Text("Highscore2"));
        Assert.Equal("00h:00m:12s:500ms", Text("Highscore3"));
        Assert.Equal("00h:00m:00s:000ms", Text("Highscore5"));
    }

    [Fact]
    public void AChosenBindingWaitsForTheNextKeyAndIsUsedInTheGame()
    {
        Host.Start("Game");
        Run("click buttonOptions", "click button4");
        Assert.Equal("Space", Text("Player1Jump Key"));
        Assert.Equal("C", Text("Player2Jump Key"));

        Run("click Player1Jump", "wait 10");
        // After clicking a binding the label asks for a key and is scaled up while waiting.
        Assert.Equal("Press Any Key", Text("Player1Jump Key"));
        Assert.True(Host.Find("Player1Jump Key").transform.localScale.x > 1);

        // The next key pressed becomes the binding, is shown by name and is written to the mapping
        // file at once.
        Run("key j");
        Assert.Equal("J", Text("Player1Jump Key"));
        Assert.Contains("<Value>J</Value>", File.ReadAllText(KeyMappingFile));

        Run("click buttonGameStart", "click button1", "click Menu");
        // The level's instructions read the current Player1Jump binding, here J.
        Assert.Equal("With ↑, ↓, ←, → you control the Player. With J you jump!", Text("OkText"));
    }

    [Fact]
    public void LockedLevelsShowTheirCoverUntilTheLevelBeforeLastsAMinute()
    {
        Host.Start("Game");
        // Level 2 stays locked with no saved time for level 1: the scene does not change and
        // closeInfo is shown.
        Run("click button2");
        Assert.Equal("Game", SceneName());
        Assert.Contains("closeInfo", Images());

        // A level 1 time of one minute lifts level 2's cover after a frame, while level 3 stays
        // covered.
        PlayerPrefs.SetString("Highscore1", "00h:01m:00s:000ms");
        Run("wait 1");
        Assert.DoesNotContain("closeLevel2", Images());
        Assert.Contains("closeLevel3", Images());

        Run("click button2");
        Assert.Equal("Level2", SceneName());
        // Opening a level stores its number under "Level".
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void LevelOneIsOpenAndRecordsTheLevel()
    {
        Host.Start("Game");

        Run("click button1");

        Assert.Equal("Level1", SceneName());
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void OnlyHoursOrMinutesUnlockAndOtherPagesHideEveryCover()
    {
        Host.Start("Game");
        // 59.999 seconds does not unlock level 2, while an hour on level 2 unlocks level 3.
        PlayerPrefs.SetString("Highscore1", "00h:00m:59s:999ms");
        PlayerPrefs.SetString("Highscore2", "01h:00m:00s:000ms");
        Run("wait 1");
        Assert.Contains("closeLevel2", Images());
        Assert.DoesNotContain("closeLevel3", Images());

        Run("click buttonCredits");
        // On other pages no level cover is shown at all.
        Assert.DoesNotContain("closeLevel2", Images());
        Assert.DoesNotContain("closeLevel5", Images());
    }

    [Fact]
    public void QuitAsksThenYesQuitsAndNoReturns()
    {
        Host.Start("Game");
        Run("click buttonQuit", "click noButton");
        Assert.False(Engine.HasQuit);
        Assert.Contains("closeLevel2", Images());

        // Once back on the level page the yes button no longer quits; the quit page has to be
        // opened again.
        Run("click yesButton");
        Assert.False(Engine.HasQuit);

        Run("click buttonQuit", "click yesButton");
        Assert.True(Engine.HasQuit);
    }
}
