/*
 * Handles the game-over screen by forwarding the final results to OverView and routing its
 * buttons. The buttons restart the game, get free coins, open leaderboards or achievements, rate,
 * share, or open package downloads. Leaderboard and achievement requests use the stored best score
 * of the mode just played, which Score() picks from the current map's type.
 */
using UnityEngine;
using UnityEngine.UI;


public class OverViewPresenter : ViewPresenterMono<OverViewPresenter, OverView>
{
    protected override void Execute(ViewEvent ve, object o)
    {
        switch (ve)
        {
            case ViewEvent.Restart:
                // Shows the loading image, restarts through GameMgr, then requests an AdMob
                // interstitial.
                ViewComponent.load.gameObject.SetActive(true);
                GameMgr.Instance.ReStartGame();
                Ads.ads.showAdMobInterstitialOnly();
                break;
            case ViewEvent.FreeCoins:
                WatchVideo();
                break;
            case ViewEvent.Rank:
                // Uses the score of the mode just played, not the highest of all three as the menu
                // screens do.
                GameManager.ShowLeaderboardsRequested(Score(), 1);
                break;
            case ViewEvent.Achievement:
                GameManager.ShowAchievementsRequested(Score());
                break;
            case ViewEvent.Rate:
                GameManager.RateGame();
                break;
            case ViewEvent.Share:
                GameManager.ShareOther();
                break;
            case ViewEvent.Game1:
                GameManager.OpenDownload("com.racing.traffic.gamesim3d");
                SoundManager.Instance.PlayAudio("click");
                break;
            case ViewEvent.Game2:
                GameManager.OpenDownload("com.racing.car.traffic.simulator");
                SoundManager.Instance.PlayAudio("click");
                break;
            case ViewEvent.Game3:
                GameManager.OpenDownload("com.stunt.cargame3d");
                SoundManager.Instance.PlayAudio("click");
                break;
            default:
                break;
        }
    }

    public void WatchVideo()
    {
        GameManager.GetFreeCoint();
    }


    public void UpdateOverInfo(int score, int coins, int highScore, float dis, float miss, float highspeed)
    {
        ViewComponent.UpdateOverInfo(score, coins, highScore, dis, miss, highspeed);
    }

    public void Show()
    {
        ViewComponent.Show2();
    }

    /// <summary>
    /// Maps the current map type to its stored score: One gives Score0, Two gives Score1 and Timer
    /// gives Score2. Any other type, such as No, returns -1, and that value then goes to the
    /// leaderboard and achievement calls.
    /// </summary>
    public int Score()
    {
        int score = -1;
        switch (MapManager.Instance.currentMap.type)
        {
            case Map.Type.One:
                score = PlayerManager.Instance.player.Score0;
                break;
            case Map.Type.Two:
                score = PlayerManager.Instance.player.Score1;
                break;
            case Map.Type.Timer:
                score = PlayerManager.Instance.player.Score2;
                break;
            default:
                break;
        }
        return score;
    }
}
