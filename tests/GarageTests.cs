/*
 * Plays the garage through the host's click and wait commands and checks the screen text, the
 * saved player values and the phone calls printed to the console. A fresh run starts with 1000
 * coins, no tickets and the sign-in open, which most tests close first.
 */
using System;
using UnityEngine;
using Xunit;

public class GarageTests : GameRun {
    [Fact]
    public void StartShowsTheFirstCarAndTheSignIn() {
        string screen = Host.Screen();
        Assert.Contains("txtPlayerCoin=1000 txtPlayerTickets=0 txtCarCoin=0 txtMaxSpeed=140 txtBrake=10 txtMaxFuel=4 txtAcc=4 txtLevelSpeed=1", screen);
        Assert.Contains("btnSign0 btnSignClose", screen);
        Assert.Contains("imgSpeed fill 0.7", screen);
    }

    [Fact]
    public void WhatARunSavesIsThereInTheNext() {
        // Worked total: 20000 − 5000 for car 1 − 600 (GameData.maxspeed[0]) for its first speed
        // upgrade − 500 for the paint = 13900, and all of it must still be there after NewRun.
        Player.Coins = 20000;
        Do("click btnSignClose", "click btnNextCar", "click btnBuyCar", "click btnUp", "click btnUpSpeed", "click btnBack",
            "click btnColor", "click btnColor1", "click btnApplyColor");
        // Restarts the program, so everything checked below is read back from the save file in
        // dataPath.
        NewRun();
        Assert.Equal(20000 - 5000 - 600 - 500, Player.Coins);
        Car car = CarManager.Instance.cars[1];
        Assert.False(car.Locked);
        Assert.Equal(1, car.SpeedLevel);
        Assert.Contains("car: Car1(Clone) RGBA(1, 0, 0, 1)", Do("click btnSignClose", "click btnNextCar"));
        Assert.Contains("txtMaxSpeed=165", Host.Screen());
    }

    [Fact]
    public void BrowsingWrapsRoundAndShowsTheLock() {
        // Pre from the first car wraps to the last, Car2, which is locked: its price shows, and
        // Next is off until it is bought.
        string screen = Do("click btnSignClose", "click btnPreCar");
        Assert.Contains("car: Car2(Clone)", screen);
        Assert.Contains("txtCarCoin=15000 txtMaxSpeed=180", screen);
        Assert.Contains("btnNext-off", screen);
        Assert.Contains("btnBuyCar", screen);
        screen = Do("click btnNextCar");
        Assert.Contains("car: Car0(Clone)", screen);
        Assert.DoesNotContain("btnBuyCar", screen);
    }

    [Fact]
    public void BuyingTakesThePriceOrSaysNotEnough() {
        string screen = Do("click btnSignClose", "click btnNextCar", "click btnBuyCar");
        Assert.Contains("txtTip=NOT Enough Coins", screen);
        Assert.True(CarManager.Instance.currentCar.Locked);
        Player.Coins = 6000;
        // 6000 − 5000 = 1000 left, and the car unlocks at once.
        screen = Do("click btnBuyCar");
        Assert.Contains("txtPlayerCoin=1000", screen);
        Assert.Contains("txtTip=Unlock Success", screen);
        Assert.DoesNotContain("btnNext-off", screen);
        Assert.False(CarManager.Instance.currentCar.Locked);
    }

    [Fact]
    public void UpgradesTakeGameDataPricesUpToTheTopLevel() {
        Assert.Contains("txtTip=Locked", Do("click btnSignClose", "click btnNextCar", "click btnUp", "click btnUpBrake"));
        // On Car0 the first brake upgrade costs GameData.brake[0] = 400, so 1000 − 400 = 600; the
        // level reads 2 and the next price is brake[1] = 800.
        string screen = Do("click btnBack", "click btnPreCar", "click btnUp", "click btnUpBrake");
        Assert.Contains("txtPlayerCoin=600", screen);
        Assert.Contains("txtLevelBrake=2", screen);
        Assert.Contains("txtCurrentBrake=11 txtNextBrake=12 txtBrakeUpCoins=800", screen);
        Assert.Contains("txtTip=NOT Enough Coins", Do("click btnUpBrake"));
        Player.Coins = 10000;
        // Three paid clicks take the level from 2 to 5 (800, 1600, 3200); the fourth finds the
        // table used up and charges nothing, leaving 10000 − 5600 = 4400.
        screen = Do("click btnUpBrake", "click btnUpBrake", "click btnUpBrake", "click btnUpBrake");
        Assert.Contains("txtTip=Highest Level", screen);
        Assert.Contains("txtCurrentBrake=Max", screen);
        Assert.Equal(10000 - 800 - 1600 - 3200, Player.Coins);
        Assert.DoesNotContain("btnUpBrake", Do("click btnBack"));
    }

    [Fact]
    public void PaintingTintsTheModelAndClosingPutsTheSavedColourBack() {
        // Choosing a colour only previews it on the model; nothing is charged until Apply.
        string screen = Do("click btnSignClose", "click btnColor", "click btnColor3");
        Assert.Contains("car: Car0(Clone) RGBA(0, 0, 1, 1)", screen);
        Assert.Contains("btnApplyColor ", screen);
        Assert.Contains("car: Car0(Clone) RGBA(1, 1, 1, 1)", Do("click btnColorClose"));
        // Applying costs 500: 1000 − 500 = 500.
        Do("click btnColor", "click btnColor3", "click btnApplyColor");
        Assert.Equal(500, Player.Coins);
        // An unapplied pick is dropped on Back, and the applied blue is stored under the car's
        // name.
        Assert.Contains("car: Car0(Clone) RGBA(0, 0, 1, 1)", Do("click btnColor", "click btnColor1", "click btnBack"));
        Assert.Equal(new Color(0, 0, 1), PreviewLabs.PlayerPrefs.GetColor("Car0", Color.white));
    }

    [Fact]
    public void SignInGivesTheAwardAndTheNextDayComesAfterTheCountdown() {
        // Day 0's award is one ticket, and it moves the sign-in on to day 1.
        Do("click btnSign0");
        Assert.Equal(1, Player.Tickets);
        Assert.Equal(1, Player.SignDay);
        // In the same run the sign-in does not open again when the garage is re-entered.
        Assert.DoesNotContain("btnSign", Do("click btnBack", "click btnNext"));

        // Backdates the last sign-in to one day minus two seconds ago, so the next run shows day 1
        // with a countdown of about two seconds in place of its button.
        DateTime last = DateTime.Now.AddDays(-1).AddSeconds(2);
        Player.Year = last.Year; Player.Month = last.Month; Player.Day = last.Day;
        Player.Hour = last.Hour; Player.Minute = last.Minute; Player.Second = last.Second;
        NewRun();
        string screen = Host.Screen();
        Assert.DoesNotContain("btnSign1", screen);
        Assert.Contains("txtSign1=00:00:0", screen);
        screen = Do("wait 3");
        Assert.Contains("btnSign1", screen);
        // Day 1 gives 2000 coins (1000 + 2000 = 3000) and another ticket.
        Assert.Contains("txtPlayerCoin=3000", Do("click btnSign1"));
        Assert.Equal(2, Player.Tickets);
        Assert.DoesNotContain("btnSign", Do("click btnSignClose"));

        // Signed in 23 hours ago, a minute further into the hour: a day has not passed yet.
        DateTime now = DateTime.Now;
        Player.Day = now.Day - 1; Player.Hour = now.Hour + 1; Player.Minute = now.Minute - 1;
        Assert.False(CarsViewPresenter.Instance.CheckTime());
    }

    [Fact]
    public void BonusDrawSpendsATicketForAPrize() {
        // With no ticket the draw does not run, so coins stay 1000 after the second has passed.
        Do("click btnSignClose", "click btnBonus", "click btnBonusStart", "wait 1");
        Assert.Equal(1000, Player.Coins);
        Player.Tickets = 2;
        // The second click lands while the first one-second draw is still running and spends no
        // ticket, so two tickets become one.
        string screen = Do("click btnBonusStart", "click btnBonusStart", "wait 1");
        Assert.Equal(1, Player.Tickets);
        Assert.Contains(Player.Coins - 1000, new[] { 100, 200, 500, 1000, 2000 });
        Assert.Contains("txtPlayerCoin=" + Player.Coins, screen);
        Assert.Contains("txtTip=Bonus " + (Player.Coins - 1000) + " Coins", screen);
        Assert.DoesNotContain("btnBonusStart", Do("click btnBonusBack"));
    }

    [Fact]
    public void BackGoesToTheMenuAndNextToTheMaps() {
        string screen = Do("click btnSignClose", "click btnNext");
        Assert.Contains("[MapView]", screen);
        Assert.Contains("imgMapBg on btnMap0", screen);
        // Back from the maps returns to the garage, and Back again goes to the menu, with the
        // garage gone.
        screen = Do("click btnBack", "click btnBack");
        Assert.Contains("[MenuView]", screen);
        Assert.DoesNotContain("[CarsView]", screen);
    }

    [Fact]
    public void ServicesReachThePhone() {
        Player.Score1 = 70;
        Do("click btnSignClose", "click btnRate", "click btnShare", "click btnRank", "click btnLevel", "click btnGame1", "click btnGame2");
        string calls = output.ToString();
        Assert.Contains("currentActivity.RateGame()", calls);
        Assert.Contains("currentActivity.ShareOther()", calls);
        Assert.Contains("currentActivity.ShowLeaderboardsRequested(70, 1)", calls);
        Assert.Contains("currentActivity.ShowAchievementsRequested(70)", calls);
        Assert.Contains("currentActivity.OpenDownload(com.racing.traffic.gamesim3d)", calls);
        Assert.Contains("currentActivity.OpenDownload(com.racing.car.traffic.simulator)", calls);
        Assert.Contains("txtMusic=ON", Do("click btnSet"));
        // The stub ad reports the rewarded video watched at once: 1000 + 500.
        Assert.Contains("txtPlayerCoin=1500", Do("click btnClose", "click btnGetFree"));
    }
}
