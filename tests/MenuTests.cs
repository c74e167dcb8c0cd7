/*
 * Drives the menu scenes through Session. Each test starts the game in one scene with chosen
 * PlayerPrefs, feeds it timed commands such as waits, key presses, slider moves and method calls,
 * and then checks prefs, shown objects and component state. Timed checks straddle a delay,
 * asserting just before and just after it, which pins each delay to within a tenth of a second.
 * Disposing the Session restores the console and fails the test if any output mentions an
 * exception.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Session;

public class MenuTests
{
    [Fact]
    public void SplashLoadsTheMenuAfterThreeAndAHalfSecondsAndTheLoadingScreenStays()
    {
        // The prefs are written before Splash loads, so these asserts show that Splash overwrites
        // them: UINumber 3 goes back to 0 and music 0.2 goes back to 1.
        using var run = new Session("Splash", "UINumber 3", "music 0.2");
        Assert.Equal(0, PlayerPrefs.GetInt("UINumber"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("sound"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("music"));
        // The load happens between 3.4 and 3.5 seconds, so a change to that delay fails one of the
        // two scene asserts.
        run.Do("wait 3.4");
        Assert.Equal("Splash", Application.loadedLevelName);
        run.Do("wait 0.1");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.True(Shown("LoadingScreen"));
    }

    [Fact]
    public void MainMenuSeedsItsDefaultsOnceAndItsButtonsWork()
    {
        // car1 and the 0.5 music volume are not passed in, so they come from MainMenu's own
        // defaults.
        using var run = new Session("MainMenu", "Coin 700");
        Assert.Equal(1, PlayerPrefs.GetInt("car1"));
        Assert.Equal(0.5f, Get<AudioSource>("MenuMusic").volume);
        // Calling Start again after changing the pref shows that Start reads the saved car rather
        // than keeping a cached value.
        run.Do("pref car 3").Do("call MainMenuBttn_Click.Start");
        Assert.Equal(3, PlayerPrefs.GetInt("car"));

        run.Do("call MainMenuBttn_Click.play");
        Assert.Equal(1, Get<Animator>("MainPanel").GetInteger("In"));
        run.Do("call MainMenuBttn_Click.soundOnOff");
        Assert.True(AudioListener.pause);
        Assert.Equal("sound_off", Get<Image>("SoundButton").overrideSprite.name);
        Assert.Equal(1, PlayerPrefs.GetInt("soundOnOff"));

        // Reset zeroes the coins, falls back to car 1 and turns sound back on, undoing the earlier
        // soundOnOff.
        run.Do("call MainMenuBttn_Click.resetGame");
        Assert.Equal(0, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(1, PlayerPrefs.GetInt("car"));
        Assert.Equal(0, PlayerPrefs.GetInt("soundOnOff"));
        run.Do("call MainMenuBttn_Click.Moregames");
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer", run.Output);
    }

    [Fact]
    public void CameraOpensTheSavedPanelAndMovesAfterItsDelays()
    {
        using var run = new Session("MainMenu", "UINumber 2");
        var camera = Get<Flying_Camera>("Main Camera");
        Assert.True(Shown("LevelSelectionPanel"));
        Assert.False(Shown("MainPanel"));
        // Saved panel 2 starts the camera at Mount2. The mount switch lands between 2.0 and 2.2
        // seconds, the activation before 2.9, and the deactivation between 2.9 and 3.0.
        run.Do("call GameManager.setMenuNumber 1", "call Flying_Camera.setMount Mount1",
            "call Flying_Camera.activate HorseShopPanel", "call Flying_Camera.deactivate LevelSelectionPanel", "wait 2");
        Assert.Equal(1, PlayerPrefs.GetInt("UINumber"));
        Assert.Equal("Mount2", camera.currentMount.name);
        run.Do("wait 0.2");
        Assert.Equal("Mount1", camera.currentMount.name);
        run.Do("wait 0.7");
        Assert.True(Shown("HorseShopPanel") && Shown("LevelSelectionPanel"));
        run.Do("wait 0.1");
        Assert.False(Shown("LevelSelectionPanel"));
        run.Do("wait 2");
        // After two more seconds the camera must be within 0.1 units of its new mount.
        Assert.True((camera.transform.position - camera.currentMount.position).magnitude < 0.1f);
    }

    [Fact]
    public void EscapeOpensTheQuitWarningAndGoesBackToTheSavedPanel()
    {
        using var run = new Session("MainMenu", "UINumber 4");
        // The quit panel appears between 1.4 and 1.6 seconds after escape and replaces
        // SettingsPanel, which saved panel 4 opens.
        run.Do("key escape", "wait 1.4");
        Assert.False(Shown("QuitPanel"));
        run.Do("wait 0.2");
        Assert.True(Shown("QuitPanel"));
        Assert.False(Shown("SettingsPanel"));
        run.Do("key escape", "wait 3.1");
        Assert.True(Shown("SettingsPanel"));
        Assert.False(Shown("QuitPanel"));
        run.Do("key escape", "wait 1.6", "call GameManager.warning_cancel", "wait 1.6");
        Assert.True(Shown("SettingsPanel"));
        Assert.False(Shown("QuitPanel"));
        run.Do("call GameManager.Quit_app");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void HorseShopBrowsesBuysAndDrives()
    {
        // Horse 1 is owned and selected, and 600 coins covers horse 2's price of 500.
        using var run = new Session("MainMenu", "UINumber 1", "Coin 600", "car1 1", "car 1");
        Assert.False(Shown("Prev"));
        Assert.Equal(" 1", Text("HorseName"));
        run.Do("call CarSelection.right_bttn", "wait 0.1");
        Assert.True(Shown("Prev") && Shown("HorseModel2") && !Shown("HorseModel1"));
        Assert.Equal(" 2", Text("HorseName"));
        Assert.Equal(Game.Named("StandSpot2").transform.position, Game.Named("Stand").transform.position);
        Assert.Equal("500", Text("Price"));
        Assert.False(Get<Button>("Drive").interactable);
        float bar = Get<Image>("SpeedStat").rectTransform.sizeDelta.x;
        Assert.True(bar > 0 && bar < 10);

        run.Do("call CarSelection.Buy_bttn", "wait 0.1");
        // 600 - 500 leaves 100 coins, and car2 is marked owned.
        Assert.Equal(100, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(1, PlayerPrefs.GetInt("car2"));
        Assert.False(Get<Image>("Lock").enabled || Shown("PriceTag"));
        Assert.True(Get<Button>("Drive").interactable);
        run.Do("call CarSelection.Drive_bttn");
        Assert.Equal(2, PlayerPrefs.GetInt("car"));
        // Three more steps from horse 2 reach horse 5, the last one, so Next hides.
        run.Do("call CarSelection.right_bttn", "call CarSelection.right_bttn", "call CarSelection.right_bttn");
        Assert.False(Shown("Next"));
        Assert.Equal(" 5", Text("HorseName"));
        Assert.Equal("2000", Text("Price"));
        run.Do("call CarSelection.Back_bttn");
        Assert.Equal(1, Get<Animator>("HorseShopPanel").GetInteger("In"));
    }

    [Fact]
    public void TooFewCoinsBuyNothingAndALockedHorseIsNotDriven()
    {
        // 999 coins is short of horse 3's price, so the buy fails, and Drive leaves car at 1
        // because car3 stays locked.
        using var run = new Session("MainMenu", "UINumber 1", "Coin 999", "car1 1", "car 1");
        run.Do("call CarSelection.busselection 3", "call CarSelection.Buy_bttn", "call CarSelection.Drive_bttn");
        Assert.True(Shown("InsufficientMessage"));
        Assert.Equal(999, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(0, PlayerPrefs.GetInt("car3"));
        Assert.Equal(1, PlayerPrefs.GetInt("car"));
    }

    [Fact]
    public void LevelSelectionUnlocksPagesAndLoadsTheChosenMission()
    {
        // Car1Level 5 unlocks missions up to 6, one past the saved level. Star_N gives the stars
        // shown for mission N+1.
        using var run = new Session("MainMenu", "UINumber 2", "car 1", "Car1Level 5", "Star_0 3", "Star_5 1", "Star_6 2");
        run.Do("wait 0.1");
        Assert.True(Get<Button>("6_Mission").interactable);
        Assert.False(Get<Button>("7_Mission").interactable);
        Transform stars = Game.Named("1_Mission").transform.GetChild(1);
        // Star_0 3 shows mission 1's third star; Star_5 1 shows only mission 6's first.
        Assert.True(stars.GetChild(2).gameObject.activeSelf);
        Assert.True(Game.Named("6_Mission").transform.GetChild(1).GetChild(0).gameObject.activeSelf);
        Assert.False(Game.Named("6_Mission").transform.GetChild(1).GetChild(1).gameObject.activeSelf);
        Assert.False(Game.Named("7_Mission").transform.GetChild(1).GetChild(0).gameObject.activeSelf);
        Assert.Equal("MISSION 1", Get<Button>("1_Mission").GetComponentInChildren<Text>().text);
        // The first page holds missions 1 to 4, so mission 5 appears only after paging right.
        Assert.True(Shown("4_Mission") && !Shown("5_Mission") && !Shown("PrevPage") && Shown("NextPage"));

        run.Do("call LevelSelection.right_bttn", "wait 0.1");
        Assert.True(Shown("5_Mission") && !Shown("4_Mission") && Shown("PrevPage"));
        // The mission number is taken from the button name, and the level loads between 2.9 and
        // 3.1 seconds.
        run.Do("call LevelSelection.levelLoad 6_Mission", "wait 2.9");
        Assert.Equal(6, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Equal("MainMenu", Application.loadedLevelName);
        run.Do("wait 0.2");
        Assert.Equal("Level1", Application.loadedLevelName);
    }

    [Fact]
    public void SettingsChooseControlsSetVolumesAndReset()
    {
        using var run = new Session("MainMenu", "UINumber 4", "control 1", "sound 1", "music 1");
        run.Do("wait 0.1");
        // A saved control of 1 leaves ButtonControl clickable and disables TiltControl, so the
        // button for the chosen control is the one turned off.
        Assert.True(Get<Button>("ButtonControl").interactable);
        Assert.False(Get<Button>("TiltControl").interactable);
        run.Do("call Setting.controlls 0");
        Assert.Equal(0, PlayerPrefs.GetInt("control"));
        Assert.False(Get<Button>("ButtonControl").interactable);

        run.Do("slider SoundSlider 0.3", "call Setting.change_sound", "slider MusicSlider 0.6", "call Setting.change_music");
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("sound"));
        // The sound slider drives both HorseSound and MenuManager, while the music slider drives
        // only MenuMusic.
        Assert.Equal(0.3f, Get<AudioSource>("HorseSound").volume);
        Assert.Equal(0.3f, Get<AudioSource>("MenuManager").volume);
        Assert.Equal(0.6f, Get<AudioSource>("MenuMusic").volume);
        run.Do("call Setting.reset");
        // After reset the control key is gone, so the -1 default comes back, and music reads 0.
        Assert.Equal(-1, PlayerPrefs.GetInt("control", -1));
        Assert.Equal(0f, PlayerPrefs.GetFloat("music"));
    }
}
