using UnityEngine;

public static class GameManager
{
    // The phone's activity, which offers rating, sharing, downloads and the game services.
    static AndroidJavaObject Activity
    {
        // A fresh handle is looked up on every call.
        get { return new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity"); }
    }

    // The daily sign-in shows once a run.
    public static void GameStart()
    {
        if (!GameMgr.Instance.isShowSign)
            CarsViewPresenter.Instance.ShowSign();
    }

    public static void LoadGame()
    {
        // Here loading the game only shows an interstitial ad.
        Ads.ads.showAdMobInterstitialOnly();
    }

    public static void ExitGame()
    {
        Application.Quit();
    }

    public static void RateGame()
    {
        Activity.Call("RateGame");
    }

    public static void ShareOther()
    {
        Activity.Call("ShareOther");
    }

    public static void OpenDownload(string package)
    {
        Activity.Call("OpenDownload", package);
    }

    public static void ShowLeaderboardsRequested(int score, int board)
    {
        // The phone side receives the score first, then the board.
        Activity.Call("ShowLeaderboardsRequested", score, board);
    }

    public static void ShowAchievementsRequested(int score)
    {
        Activity.Call("ShowAchievementsRequested", score);
    }

    // Once the video is watched: 500 coins, and the coin labels of the garage and the map panel refreshed.
    public static void GetFreeCoint()
    {
        Ads.ads.showAdMobRewardedVideo(() =>
        {
            PlayerManager.Instance.AddCoins(500);
            // Either panel may be absent in the current scene; only those present are refreshed.
            if (CarsViewPresenter.Instance != null)
                CarsViewPresenter.Instance.UpdateCoin();
            if (MapViewPresenter.Instance != null)
                MapViewPresenter.Instance.UpdateCoins();
        });
    }
}
