// Stand-in for the ad service: nothing is shown; each call prints a line, and a rewarded video reports itself watched.
using System;

public class Ads {
    public static Ads ads = new Ads();

    public void showAdMobInterstitialOnly() {
        Console.WriteLine("ad: interstitial");
    }

    public void showAdMobRewardedVideo(Action onWatched) {
        Console.WriteLine("ad: rewarded video");
        onWatched();
    }
}
