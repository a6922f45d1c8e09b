/*
 * Checks the menu panel's buttons, the map and mode panels, the race start and the tip timer,
 * through host commands, the screen text and the console output where phone calls, ads, sounds and
 * scene loads are printed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : GameRun {
    // The garage was seen at start: the Menu scene now starts on the menu panel.
    string BackToMenu() {
        // LoadScene only records the scene; the wait 0 runs a frame, and at its end the stub
        // builds the scene.
        SceneManager.LoadScene("Menu");
        return Do("wait 0");
    }

    [Fact]
    public void MenuButtonsReachTheirPanelsAndThePhone() {
        string screen = BackToMenu();
        Assert.Contains("[MenuView]", screen);
        Assert.DoesNotContain("[CarsView]", screen);
        Player.Score2 = 40;
        Do("click btnRate", "click btnShare", "click btnRank", "click btnLevel", "click btnGame1", "click btnGame2", "click btnGetFree");
        string calls = output.ToString();
        Assert.Contains("RateGame()", calls);
        Assert.Contains("ShareOther()", calls);
        Assert.Contains("ShowLeaderboardsRequested(40, 1)", calls);
        Assert.Contains("ShowAchievementsRequested(40)", calls);
        Assert.Contains("OpenDownload(com.racing.car.traffic.simulator)", calls);
        Assert.Contains("ad: rewarded video", calls);
        // 1000 + 500 from the rewarded video, which the stub reports watched.
        Assert.Equal(1500, Player.Coins);

        Assert.Contains("txtSound=OFF", Do("click btnSet", "click btnSound"));
        // Only output written after the calls snapshot is searched, so earlier sounds don't count.
        Assert.DoesNotContain("sound:", output.ToString().Substring(calls.Length));
        Assert.Contains("btnGame2", Do("click btnClose", "click btnMoreGame"));
        // Do returns just the screen, so the console output is appended.
        Assert.Contains("currentActivity.OpenDownload(com.racing.traffic.gamesim3d)", Do("click btnGame2") + output);
        Assert.Contains("[CarsView]", Do("click btnClose", "click btnNext"));
        // Exit quits, and the share panel with its two buttons is still drawn.
        screen = Do("click btnBack", "click btnExit");
        Assert.Contains("quit", output.ToString());
        Assert.Contains("[ShareView]\n  buttons: btnShare btnClose\n", screen);
    }

    [Fact]
    public void MapsAreBoughtAndSelected() {
        string screen = Do("click btnSignClose", "click btnNext");
        // The map panel opens with the promotion panel and shows the prices of maps 1 and 2.
        Assert.Contains("txtPlayerCoin=1000 txtPlayerTickets=0 txtPrice1=3000 txtPrice2=8000", screen);
        Assert.Contains("[PopularizeView]", screen);
        Assert.Contains("OpenDownload(com.stunt.cargame3d)", Do("click btnDownload") + output);
        Assert.DoesNotContain("[PopularizeView]", Do("click btnClose"));

        // Clicking a locked map only shows a tip.
        Assert.Contains("txtTip=UnLocked", Do("click btnMap2"));
        Assert.Contains("txtTip=NOT Enough Coins", Do("click btnLock2"));
        Player.Coins = 9000;
        // 9000 − 8000 = 1000, and the bought map's price label goes.
        screen = Do("click btnLock2");
        Assert.Contains("txtPlayerCoin=1000", screen);
        Assert.DoesNotContain("txtPrice2", screen);
        Assert.False(MapManager.Instance.mapList[2].Locked);
        Assert.Contains("imgMapBg on btnMap0", Do("click btnMap0"));
        Assert.Contains("imgMapBg on btnMap2", Do("click btnMap2"));
    }

    [Fact]
    public void ModesAreChosenAndStartLoadsTheRace() {
        Player.Score1 = 55;
        string screen = Do("click btnSignClose", "click btnNext", "click btnNext");
        Assert.Contains("txtScore1=55", screen);
        Assert.Contains("imgMapBg2 on btnType0", screen);
        // Mode 3 is Map.Type.No and leaves police off; mode 0 followed by Start, below, turns it
        // on.
        Assert.Contains("imgMapBg2 on btnType3", Do("click btnType0", "click btnType3"));
        Assert.Equal(Map.Type.No, MapManager.Instance.currentMap.type);
        Assert.False(GameMgr.Instance.police);
        Assert.Contains("imgMapBg on btnMap0", Do("click btnBack"));
        Assert.Contains("[CarsView]", Do("click btnBack"));

        // Start shows the loading text and an interstitial ad.
        screen = Do("click btnNext", "click btnNext", "click btnType0", "click btnStart");
        Assert.Contains("txtLoading=Loading...", screen);
        Assert.Contains("ad: interstitial", output.ToString());
        Assert.True(GameMgr.Instance.police);
        // The race scene loads one second after Start: not at 0.9 s, but by 1.0 s.
        Assert.Contains("[MapView]", Do("wait 0.9"));
        Assert.Contains("[GameView]", Do("wait 0.1"));
        Assert.Contains("scene: Play0", output.ToString());
    }

    [Fact]
    public void TipHidesAfterTwoSeconds() {
        Do("click btnSignClose", "click btnNextCar", "click btnBuyCar");
        // The tip is still up at 1.9 s and gone at 2 s.
        Assert.Contains("[TipView]", Do("wait 1.9"));
        Assert.DoesNotContain("[TipView]", Do("wait 0.1"));
    }
}
