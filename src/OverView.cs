/*
 * Race-over panel that attaches OverViewPresenter on Awake and turns its button clicks into view
 * events with no argument. UpdateOverInfo fills the result texts for the presenter, and Show2
 * shows the panel through the base ShowPanel.
 */
using System;
using UnityEngine;

public class OverView : ViewMono {
    // The loading screen.
    public GameObject load;

    protected override void Awake() {
        base.Awake();
        gameObject.AddComponent<OverViewPresenter>();
    }

    protected override bool HandButton(GameObject btn) {
        if (base.HandButton(btn)) {
            return true;
        }
        switch (btn.name) {
            case "btnRestart":
                OnSendMessage(ViewEvent.Restart, null);
                break;
            case "btnGetFree":
                OnSendMessage(ViewEvent.FreeCoins, null);
                break;
            case "btnRank":
                OnSendMessage(ViewEvent.Rank, null);
                break;
            case "btnAchievement":
                OnSendMessage(ViewEvent.Achievement, null);
                break;
            case "btnRate":
                OnSendMessage(ViewEvent.Rate, null);
                break;
            case "btnShare":
                OnSendMessage(ViewEvent.Share, null);
                break;
            case "btnGame1":
                OnSendMessage(ViewEvent.Game1, null);
                break;
            case "btnGame2":
                OnSendMessage(ViewEvent.Game2, null);
                break;
            case "btnGame3":
                OnSendMessage(ViewEvent.Game3, null);
                break;
        }
        return true;
    }

    public void UpdateOverInfo(int score, int coins, int highScore, float dis, float miss, float highspeed) {
        TextDict["txtScore"].text = score.ToString();
        TextDict["txtCoins"].text = coins.ToString();
        TextDict["txtHighScore"].text = highScore.ToString();
        // Distance and miss round to two places and top speed to one, so 123.456 shows as 123.46
        // and 98.76 as 98.8. The text uses the current culture's format.
        TextDict["txtDis"].text = Math.Round(dis, 2).ToString();
        TextDict["txtMiss"].text = Math.Round(miss, 2).ToString();
        TextDict["txtHighSpeed"].text = Math.Round(highspeed, 1).ToString();
    }

    public void Show2() {
        ShowPanel();
    }
}
