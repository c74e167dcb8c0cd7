/*
 * Plays the racing level through its scene and checks what the player sees and what gets saved.
 * Each test opens a Session with a scene name and starting values such as "CurrentLevel 1" or "car
 * 2". It then drives the scene with Do commands (wait, call, trigger, key, pref) and reads it back
 * through the statically imported Game, Shown, Text, Get, timer and Play members, PlayerPrefs and
 * the captured Output. Most tests use Race instead of the constructor, passing a level number and
 * further starting values. The using declaration disposes each Session when its test ends.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;
using static Session;

public class LevelTests
{
    [Fact]
    public void RaceStartPlacesTheHorsesCountsDownAndOpensTheGates()
    {
        using var run = new Session("Level1", "CurrentLevel 1", "car 2", "control 1");
        // Car 2 puts the player's Horse2 on StartPoint0, while Rival4 takes StartPoint3. Timeline:
        // the count reads 2 at 1.5 s, 1 at 2.5 s and GO! at 3.5 s. Gate1 is still at 0 at GO!, and
        // Gate2 has swung to 270 degrees one second later, when the horses are enabled.
        Assert.Equal(Game.Named("StartPoint0").transform.position, Game.Named("Horse2(Clone)").transform.position);
        Assert.Equal(Game.Named("StartPoint3").transform.position, Game.Named("Rival4(Clone)").transform.position);
        Assert.True(Shown("Rival2(Clone)") && Shown("Props1(Clone)"));
        run.Do("wait 1.5");
        Assert.Equal("2", Text("CountText"));
        run.Do("wait 1");
        Assert.Equal("1", Text("CountText"));
        run.Do("wait 1");
        Assert.Equal("GO!", Text("CountText"));
        Assert.Equal(0, Game.Named("Gate1").transform.eulerAngles.y);
        run.Do("wait 1");
        Assert.Equal(270, Game.Named("Gate2").transform.eulerAngles.y, 2);
        Assert.True(Get<HorseController>("Horse2(Clone)").enabled && Get<HorseController>("Horse2(Clone)").start);
        Assert.True(Get<HorseController>("Rival4(Clone)").enabled && Get<HorseController>("Rival4(Clone)").AI);
        Assert.True(Game.Named("Rival4(Clone)").GetComponentInChildren<ThirdPersonCharacter>().enabled);
        Assert.True(GameObject.FindGameObjectWithTag("Player").GetComponent<ThirdPersonUserControl>().enabled);
        Assert.Contains("AD: interstitial requested", run.Output);
        // With control 1 the tilt tutorial shows rather than the buttons one, and time stays at
        // scale 0 until hideTutorial runs.
        Assert.True(Shown("TutorialTilt") && !Shown("TutorialButtons"));
        Assert.Equal(0, Time.timeScale);
        run.Do("call GamePlay.hideTutorial");
        Assert.False(Shown("Tutorial"));
        Assert.Equal(1, Time.timeScale);
    }

    [Theory]
    [InlineData(1, 5, true)]
    [InlineData(1, 6, false)]
    [InlineData(2, 0, false)]
    public void TutorialShowsOnLevelOneUntilDismissedSixTimes(int level, int dismissed, bool shown)
    {
        using var run = new Session("Level1", "CurrentLevel " + level, "car 1", "UIcheck " + dismissed);
        // Cases: on level 1 the buttons tutorial still shows after 5 dismissals but not after 6,
        // and on level 2 it does not show even with none. The 4.6 s wait is past GO! and the gate
        // opening.
        run.Do("wait 4.6");
        Assert.Equal(shown, Shown("TutorialButtons"));
    }

    [Fact]
    public void RidingSpeedsUpEasesBackAndResets()
    {
        using var run = Race(1);
        var body = Get<Rigidbody>("Horse1(Clone)");
        // Trace: 0.25 s after runhorse the player moves at speed 3. By 1.45 s the speed bar reads
        // 12 with a red fill. A speed boost lifts it to about 10 within a second, and three
        // seconds later it has eased back to 6 with a green fill, while Rival2 runs at 8.
        run.Do("call GamePlay.runhorse", "wait 0.25");
        Assert.Equal(3, body.velocity.magnitude, 3);
        run.Do("wait 1.2");
        Assert.Equal(12, Get<Slider>("SpeedBar").value, 3);
        Assert.Equal(Color.red, Get<Image>("Fill").color);
        run.Do("call GamePlay.speed", "wait 1");
        Assert.InRange(body.velocity.magnitude, 9.5f, 10.5f);
        run.Do("wait 3");
        Assert.Equal(6, body.velocity.magnitude, 3);
        Assert.Equal(Color.green, Get<Image>("Fill").color);
        Assert.Equal(8, Get<Rigidbody>("Rival2(Clone)").velocity.magnitude, 3);

        // Moving the horse away first makes the reset visible: resetPostion must put it back on
        // StartPoint0 and stop it.
        body.transform.position = new Vector3(5, 0, 40);
        run.Do("call GamePlay.resetPostion", "wait 0.1");
        Assert.Equal(Game.Named("StartPoint0").transform.position, body.transform.position);
        Assert.Equal(0, body.velocity.magnitude);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void RaceTimerShowsElapsedOverLimitAndGivesTheTimeStarWithinIt(bool late)
    {
        using var run = Race(3);
        run.Do("wait 2.5");
        // On level 3 the timer shows the elapsed seconds over the 25 s limit. Setting timeLeft to
        // 26 makes the finish come after the limit, so the time star is withheld.
        Assert.Equal("3/25", Text("Timer"));
        if (late)
        {
            timer.timeLeft = 26;
        }
        run.Do("trigger FinishLine Horse1(Clone)", "wait 0.1");
        Assert.Equal(!late, Shown("TimeStar"));
    }

    [Fact]
    public void TaskBoardCountsGatesJudgesTheRankAndSavesStars()
    {
        using var run = Race(1);
        Assert.Equal("Mission 1: jump the gates", Text("GateTaskText"));
        // Level 1's task needs both barriers. Horse1's jump counts and Rival2's does not, so the
        // status reads 1/2, and the gate star appears only once Horse1 clears Barrier2.
        run.Do("trigger Horse1(Clone) Barrier1", "trigger Rival2(Clone) Barrier2");
        Assert.Equal("1/2", Text("GateStatus"));
        Assert.False(Shown("GateStar"));
        run.Do("trigger Horse1(Clone) Barrier2");
        Assert.True(Shown("GateStar"));
        // Rival2 finishes first, so the player ranks 2, which still earns the rank star, and
        // FinishLine's rank list holds the finishers in order. Within 0.6 s the three stars are
        // saved under Star_0 for level 1, and the WIN title follows about two seconds later.
        run.Do("trigger FinishLine Rival2(Clone)", "trigger FinishLine Horse1(Clone)");
        Assert.Equal("2", Text("RankStatus"));
        Assert.True(Shown("RankStar"));
        Assert.Equal(new[] { "Rival2(Clone)", "Horse1(Clone)" }, Get<Rank>("FinishLine").rank.Take(2));
        run.Do("wait 0.6");
        Assert.Equal(3, PlayerPrefs.GetInt("Star_0"));
        run.Do("wait 2");
        Assert.Equal("WIN", Text("Title"));
    }

    [Theory]
    [InlineData(2, 4, true)]
    [InlineData(2, 5, false)]
    [InlineData(3, 5, true)]
    [InlineData(3, 6, false)]
    [InlineData(3, 0, false)]
    public void ExactlyAndAtMostGateRulesAreJudgedAtTheFinish(int level, int gates, bool star)
    {
        using var run = Race(level);
        // Cases: level 2 gives the gate star for 4 barriers but not for 5, and level 3 gives it
        // for 5 but not for 6 or none. The star stays hidden until the finish line, where the
        // count is judged.
        for (int i = 1; i <= gates; i++)
        {
            run.Do("trigger Horse1(Clone) Barrier" + i);
        }
        Assert.False(Shown("GateStar"));
        run.Do("trigger FinishLine Horse1(Clone)", "wait 0.2");
        Assert.Equal(star, Shown("GateStar"));
    }

    [Fact]
    public void NoStarLosesTheLevelAndTheBestStarsStaySaved()
    {
        using var run = Race(4, "Star_3 2");
        // Star_3 holds level 4's best of 2. With timeLeft at 121 and Rival6 ahead, the level ends
        // in DEFEAT, and the saved 2 is not lowered.
        timer.timeLeft = 121;
        run.Do("trigger FinishLine Rival6(Clone)", "trigger FinishLine Horse1(Clone)", "wait 2.6");
        Assert.Equal("DEFEAT", Text("Title"));
        Assert.Equal(2, PlayerPrefs.GetInt("Star_3"));
    }

    [Fact]
    public void EscapeAfterGoPausesAndResumes()
    {
        using var run = new Session("Level1", "CurrentLevel 1", "car 1", "UIcheck 6");
        // At 2 s the countdown is still running and Escape does nothing. At 5.6 s, after GO!, it
        // opens the pause panel, freezes time, shows an interstitial and sets the TaskBoard's Rev
        // to 1, and a second Escape undoes each of these.
        run.Do("wait 2", "key escape", "wait 0.1");
        Assert.False(Shown("ResultPanel"));
        run.Do("wait 3.5", "key escape", "wait 0.1");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("PAUSE", Text("Title"));
        Assert.True(Shown("Resume") && Shown("NextLevel") && Shown("Replay") && !Shown("ToMenu"));
        Assert.Contains("AD: interstitial shown", run.Output);
        Assert.Equal(1, Get<Animator>("TaskBoard").GetInteger("Rev"));
        Assert.Equal(1, Get<Animator>("ResultPanel").playedState);
        run.Do("key escape", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Shown("HUD") && !Shown("ResultPanel"));
        Assert.Equal(0, Get<Animator>("TaskBoard").GetInteger("Rev"));
    }

    [Theory]
    [InlineData(1, 1, 0, "WIN", 1)]
    [InlineData(1, 1, 3, "WIN", 3)]
    [InlineData(2, 4, 3, "WIN", 4)]
    [InlineData(1, 20, 19, "GAME WIN", 19)]
    public void WinningTheNewestMissionUnlocksTheNext(int car, int level, int unlocked, string title, int unlockedAfter)
    {
        // Cases: winning the newest mission raises the car's unlocked count by one (0 to 1, 3 to
        // 4), and replaying an older one leaves it alone (3 stays 3). The last level, 20, shows
        // GAME WIN and keeps 19. The mission button after the count is then interactable in the
        // menu.
        using var run = Race(level, "car " + car, "Car" + car + "Level " + unlocked);
        run.Do("trigger FinishLine Horse" + car + "(Clone)", "wait 2.6");
        Assert.Equal(title, Text("Title"));
        Assert.Equal(unlockedAfter, PlayerPrefs.GetInt("Car" + car + "Level"));
        run.Do("call GamePlay.Level", "wait 0.1");
        Assert.True(Get<Button>(unlockedAfter + 1 + "_Mission").interactable);
    }

    [Fact]
    public void TimeOverAndTheMoreTimeAndMoreLifeOffers()
    {
        using var run = Race(5, "Coin 300");
        // Opening the offer freezes time, and accepting it adds 30 s and charges 100 coins (300 to
        // 200). Declining more time gives TIME OVER with Resume and ToMenu shown, and declining
        // more life then turns the title to DEFEAT.
        run.Do("call GamePlay.getMoreTimePanel");
        Assert.True(Shown("MoreTimePanel"));
        Assert.Equal(0, Time.timeScale);
        float elapsed = timer.timeLeft;
        run.Do("call GamePlay.getMoreTime");
        Assert.Equal(elapsed + 30, timer.timeLeft);
        Assert.Equal(200, PlayerPrefs.GetInt("Coin"));
        Assert.True(Shown("HUD") && !Shown("MoreTimePanel"));
        run.Do("call GamePlay.getMoreLife");
        Assert.Equal(50, Play.life);
        run.Do("call GamePlay.getMoreTimePanel", "call GamePlay.cancelMoreTime");
        Assert.Equal("TIME OVER", Text("Title"));
        Assert.True(Shown("Resume") && Shown("ToMenu"));
        run.Do("call GamePlay.cancelMoreLife");
        Assert.Equal("DEFEAT", Text("Title"));
    }

    [Fact]
    public void LevelEndButtonsNavigate()
    {
        using var run = new Session("Level1", "CurrentLevel 3", "car 1");
        // Next goes from level 3 to 4 and loads its props, and Retry builds a new GamePlay with
        // time scale back at 1. Level and Menu lead to the main menu's level selection and main
        // panels. Quit_app, reached after coming through the menu buttons, ends in the
        // LevelSelection scene.
        run.Do("call GamePlay.Next", "wait 0.1");
        Assert.Equal(4, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.True(Shown("Props4(Clone)"));
        GamePlay first = Play;
        run.Do("call GamePlay.Retry", "wait 0.1");
        Assert.NotSame(first, Play);
        Assert.Equal(1, Time.timeScale);
        run.Do("call GamePlay.Level", "wait 0.1");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.True(Shown("LevelSelectionPanel"));
        run.Do("call LevelSelection.levelLoad 1_Mission", "wait 3.1", "call GamePlay.Menu", "wait 0.1");
        Assert.True(Shown("MainPanel") && !Shown("LevelSelectionPanel"));
        run.Do("call MainMenuBttn_Click.play", "call GameManager.setMenuNumber 2", "call Flying_Camera.activate LevelSelectionPanel", "wait 3");
        run.Do("call LevelSelection.levelLoad 1_Mission", "wait 3.1", "call GamePlay.Quit_app", "wait 0.1");
        Assert.Equal("LevelSelection", Application.loadedLevelName);
        Assert.True(Shown("LevelSelectionPanel"));
    }

    [Fact]
    public void CoinsForRivalsDownAndTheScoreCycles()
    {
        using var run = Race(1, "Coin 50", "TotalScore 1000");
        // Starting from 50 coins, these three calls leave 350.
        run.Do("call GamePlay.getMoreLife", "call GamePlay.enemyDown 0", "call GamePlay.enemyDown 0");
        Assert.Equal(350, PlayerPrefs.GetInt("Coin"));
        Assert.Equal("350", Text("coin_txt"));
        run.Do("wait 2.1");
        // Score trace: with 4 whole seconds on the timer, 2*1000 + 50*10 + 4*10 = 2540. saveScore
        // shows that score and adds it to TotalScore, and then the label cycles to the time and to
        // the coins, a second apart.
        int seconds = (int)timer.timeLeft, score = 2 * 1000 + 50 * 10 + seconds * 10;
        run.Do("call GamePlay.saveScore 1");
        Assert.Equal("Score : " + score, Text("score_txt"));
        Assert.Equal(1000 + score, PlayerPrefs.GetInt("TotalScore"));
        run.Do("wait 1");
        Assert.Equal("Time : " + seconds, Text("score_txt"));
        run.Do("wait 1");
        Assert.Equal("Coin : 300", Text("score_txt"));
    }

    [Fact]
    public void HouseAdBannerOpensItsStorePage()
    {
        using var run = Race(1);
        // The banner's sprite follows the randomly chosen ad number, and AD1 opens a Google Play
        // store page.
        Assert.Equal("house_ad_" + RandomAd.AdNumber, Get<Image>("AdBanner").overrideSprite.name);
        run.Do("call GamePlay.AD1");
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", run.Output);
    }

    [Fact]
    public void LevelSoundFollowsTheSavedValuesAndMute()
    {
        using var run = new Session("Level1", "CurrentLevel 1", "car 1", "music 0.4", "sound 0.7");
        // Volumes come from the saved music and sound values. sound_ unpauses audio and muteSound
        // pauses it, except that with soundOnOff at 1 muteSound leaves audio playing.
        Assert.Equal(0.4f, Get<AudioSource>("GamePlay").volume);
        Assert.Equal(0.7f, Get<AudioSource>("StartGates").volume);
        run.Do("call soundControll.sound_");
        Assert.False(AudioListener.pause);
        run.Do("call soundControll.muteSound");
        Assert.True(AudioListener.pause);
        run.Do("call soundControll.sound_");
        Assert.False(AudioListener.pause);
        run.Do("pref soundOnOff 1", "call soundControll.muteSound");
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void BladesSpinEffectsGoAndGatesAreCounted()
    {
        using var run = new Session("Level1", "CurrentLevel 1", "car 1");
        // Level 1 counts 13 barriers on load, and the blades turn 30 degrees every 0.1 s. The dust
        // shows at 2.9 s and is gone by 3.1 s, and after a retry deleteMe hides it within 0.04 s.
        Assert.Equal(13, PlayerPrefs.GetInt("Totalbarrier"));
        float angle = Game.Named("Blades").transform.eulerAngles.x;
        run.Do("wait 0.1");
        Assert.Equal(angle + 30, Game.Named("Blades").transform.eulerAngles.x, 2);
        run.Do("wait 2.8");
        Assert.True(Shown("Dust"));
        run.Do("wait 0.2");
        Assert.False(Shown("Dust"));
        run.Do("call GamePlay.Retry", "wait 0.1", "call delete.deleteMe", "wait 0.04");
        Assert.False(Shown("Dust"));
    }
}
