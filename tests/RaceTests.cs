/*
 * Each test reaches the race through ToRace, then presses controls with down, up and click, or
 * calls presenter methods directly with call. It checks the state line, the panels, InputSystem's
 * flags and the console.
 */
using UnityEngine;
using Xunit;

public class RaceTests : GameRun {
    [Fact]
    public void RaceStartsWithTheHud() {
        ToRace();
        string screen = Host.Screen();
        // A race runs in PLAY at normal speed.
        Assert.Contains("--- state PLAY, timeScale 1", screen);
        Assert.Contains("[GameView]", screen);
        Assert.Contains("[GameInfoView]", screen);
        Assert.DoesNotContain("[OverView]", screen);
    }

    [Fact]
    public void ControlsSetAndClearTheInput() {
        ToRace();
        InputSystem input = InputSystem.inputSystem;
        // Each control sets its InputSystem flag while held and clears it on release, so all four
        // can be on together.
        Do("down btnSteerLeft", "down btnSteerRight", "down btnThrottleG", "down btnBrakeA");
        Assert.True(input.left && input.right && input.throttle && input.brake);
        Do("up btnSteerLeft", "up btnSteerRight", "up btnThrottleG", "up btnBrakeA");
        Assert.False(input.left || input.right || input.throttle || input.brake);

        // Holding btnFull sets useFull and shows the nitro effect; releasing it clears both.
        Assert.Contains("nitro on", Do("down btnFull"));
        Assert.True(GameMgr.Instance.useFull);
        Assert.Contains("nitro off", Do("up btnFull"));
        Assert.False(GameMgr.Instance.useFull);
        Do("click btnHorn");
        Assert.Contains("sound: Sounds/Car_Horn2", output.ToString());
        // The player car has Camera0 and Camera1: the third click finds no Camera2, so
        // SetCameraParent resets cameraIndex to 0 and starts again.
        Assert.Contains("camera: Camera0", Do("click btnCamera"));
        Assert.Contains("camera: Camera1", Do("click btnCamera"));
        Assert.Contains("camera: Camera0", Do("click btnCamera"));
    }

    [Fact]
    public void PauseStopsTimeUntilResumeOrHome() {
        ToRace();
        // Pause freezes time with timeScale 0.
        string screen = Do("click btnPause");
        Assert.Contains("--- state PAUSE, timeScale 0", screen);
        Assert.Contains("btnResume btnHome", screen);
        screen = Do("click btnResume");
        Assert.Contains("--- state PLAY, timeScale 1", screen);
        Assert.DoesNotContain("[PauseView]", screen);
        // Home resets timeScale, which would otherwise stay 0 into the menu.
        screen = Do("click btnPause", "click btnHome");
        Assert.Contains("[MenuView]", screen);
        Assert.DoesNotContain("[CarsView]", screen);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void HudShowsWhatTheRaceReports() {
        ToRace();
        // The HUD keeps the integer part of the speed, shows gear 2 as 3, and gives two decimals
        // of distance and one of top speed.
        string screen = Do("call GameInfoViewPresenter UpdateScore 120", "call GameInfoViewPresenter UpdateCurrentSpeed 88.7",
            "call GameInfoViewPresenter UpdateGear 2", "call GameInfoViewPresenter UpdateDistance 1.2345",
            "call GameInfoViewPresenter UpdateTime 30", "call GameInfoViewPresenter SetImgColorBgColor 1,0,0",
            "call GameInfoViewPresenter UpdateHighSpeed 201.26", "call GameInfoViewPresenter ShowOrHideHighSpeed true",
            "call GameViewPresenter UpdateFull 5");
        Assert.Contains("txtScore=120 txtPassScore= txtCurrentSpeed=88 txtCurrentGear=3 txtDis=1.23 txtTime=30 txtHighSpeed=201.3", screen);
        Assert.Contains("imgTimeBg RGBA(1, 0, 0, 1)", screen);
        Assert.Contains("imgFull fill 0.5", screen);
        screen = Do("call GameInfoViewPresenter ShowOrHideHighSpeed false", "call GameInfoViewPresenter ShowTimeOrDisantce false");
        Assert.DoesNotContain("txtHighSpeed", screen);
        Assert.DoesNotContain("txtTime", screen);
    }

    [Fact]
    public void GameOverShowsTheResultAndRestarts() {
        // The over panel's leaderboard and achievement calls take Score0 in the default mode, and
        // Score1 once the map type is Two.
        Player.Score0 = 300;
        Player.Score1 = 500;
        ToRace();
        // Arguments in order: score, coins, high score, distance, misses and top speed.
        string screen = Do("call OverViewPresenter UpdateOverInfo 12 34 56 7.891 2 150.55", "call OverViewPresenter Show");
        Assert.Contains("[OverView]\n  texts: txtScore=12 txtCoins=34 txtHighScore=56 txtDis=7.89 txtMiss=2 txtHighSpeed=150.6", screen);
        Do("click btnRank", "click btnAchievement", "click btnGame3", "click btnGetFree");
        string calls = output.ToString();
        Assert.Contains("ShowLeaderboardsRequested(300, 1)", calls);
        Assert.Contains("ShowAchievementsRequested(300)", calls);
        Assert.Contains("OpenDownload(com.stunt.cargame3d)", calls);
        Assert.Equal(1500, Player.Coins);

        MapManager.Instance.currentMap.type = Map.Type.Two;
        Do("click btnRank");
        Assert.Contains("ShowLeaderboardsRequested(500, 1)", output.ToString());
        // Restart queues the Play0 scene and then shows the interstitial, one line after the
        // other.
        screen = Do("click btnRestart");
        Assert.Contains("scene: Play0\nad: interstitial", output.ToString());
        Assert.DoesNotContain("[OverView]", screen);
        Assert.Contains("[GameView]", screen);
    }
}
