/*
 * Controls the main menu and uses GameMgr.menuBack to decide whether the menu is shown at all.
 * While menuBack is false, showing the menu redirects straight to car selection.
 * CarsViewPresenter.ShowPanel sets menuBack to true, so later calls, such as the Back event from
 * the car screen, show the menu itself. The remaining events hand off to GameManager,
 * ShareViewPresenter or SetViewPresenter and play a sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuViewPresenter : ViewPresenterMono<MenuViewPresenter, MenuView> {

    protected override void InitPanel()
    {
        base.InitPanel();
        // Sets HOME before ShowPanel, which replaces it at once with CARSSELECT when it redirects
        // to car selection.
        GameMgr.Instance.GameState = GameState.HOME;
        ShowPanel();

    }

    public override void ShowPanel()
    {
        if (!GameMgr.Instance.menuBack)
        {
            CarsViewPresenter.Instance.ShowPanel();
        }
        else
        {
            base.ShowPanel();
        }
        // GameStart runs on every call, whether the menu or the car screen ended up shown.
        GameManager.GameStart();
    }

    protected override void Execute(ViewEvent ve, object o)
    {
        switch (ve)
        {
            case ViewEvent.Exit:
                GameManager.ExitGame();
                ShareViewPresenter.Instance.ShowPanel();
                SoundManager.Instance.PlayAudio("click");
                break;
            case ViewEvent.MoreGame:
                ShareViewPresenter.Instance.ShowPanelAndMore();
                SoundManager.Instance.PlayAudio("click");
                break;
            case ViewEvent.Next:
                // Next plays menu_play instead of click, and the Set event plays no sound here.
                CarsViewPresenter.Instance.ShowPanel();
                SoundManager.Instance.PlayAudio("menu_play");
                break;
            case ViewEvent.Rate:
                GameManager.RateGame();
                SoundManager.Instance.PlayAudio("click");
                break;
            case ViewEvent.Share:
                GameManager.ShareOther();
                SoundManager.Instance.PlayAudio("click");
                break;
            case ViewEvent.Rank:
                // The leaderboard and achievement requests both receive the highest of Score0,
                // Score1 and Score2.
                int score = PlayerManager.Instance.player.Score0;
                if (PlayerManager.Instance.player.Score1 > score)
                    score = PlayerManager.Instance.player.Score1;
                if (PlayerManager.Instance.player.Score2 > score)
                    score = PlayerManager.Instance.player.Score2;
                GameManager.ShowLeaderboardsRequested(score, 1);
                SoundManager.Instance.PlayAudio("click");
                break;
            case ViewEvent.Level:
                int score1 = PlayerManager.Instance.player.Score0;
                if (PlayerManager.Instance.player.Score1 > score1)
                    score1 = PlayerManager.Instance.player.Score1;
                if (PlayerManager.Instance.player.Score2 > score1)
                    score1 = PlayerManager.Instance.player.Score2;
                GameManager.ShowAchievementsRequested(score1);
                SoundManager.Instance.PlayAudio("click");
                break;
            case ViewEvent.Set:
                SetViewPresenter.Instance.ShowSeting();
                break;
            case ViewEvent.FreeCoins:
                GameManager.GetFreeCoint();
                SoundManager.Instance.PlayAudio("click");
                break;
            case ViewEvent.Game1:
                GameManager.OpenDownload("com.racing.car.traffic.simulator");
                SoundManager.Instance.PlayAudio("click");
                break;
            case ViewEvent.Game2:
                GameManager.OpenDownload("com.racing.traffic.gamesim3d");
                SoundManager.Instance.PlayAudio("click");
                break;
            default:
                break;
        }
    }
}
