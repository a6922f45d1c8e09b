/*
 * Runs the map and mode selection screen. Maps are chosen or bought from MapManager.mapList by
 * index, a mode index sets currentMap.type, and the LoadScene event opens the play scene for the
 * chosen map. GameMgr.police is cleared when the panel is shown and on each mode pick. It is set
 * again for mode index 0 and, at load time, for Map.Type.One. ShowScene fills in lock states and
 * prices, which CarsViewPresenter calls right after ShowPanel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MapViewPresenter : ViewPresenterMono<MapViewPresenter, MapView>
{
    protected override void Execute(ViewEvent ve, object o)
    {
        switch (ve)
        {
            case ViewEvent.Next:
                ShowType();
                break;
            case ViewEvent.LoadScene:
                // Shows the loading image, then delays the scene load by one second. Invoke finds
                // Load by its name, so renaming Load breaks this call.
                ViewComponent.load.gameObject.SetActive(true);
                GameManager.LoadGame();
                if (MapManager.Instance.currentMap.type == Map.Type.One)
                    GameMgr.Instance.police = true;
                Invoke("Load", 1);
                break;
            case ViewEvent.Back:
                HidePanel();
                CarsViewPresenter.Instance.ShowPanel();
                break;
            case ViewEvent.SelectedMap:
                SelectedMap((int)o);
                break;
            case ViewEvent.SelectedType:
                SelectedType((int)o);
                break;
            case ViewEvent.Locked:
                UnLockedMap((int)o);
                break;
            case ViewEvent.FreeCoins:
                GameManager.GetFreeCoint();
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
        SoundManager.Instance.PlayAudio("click");
    }

    /// <summary>
    /// Buys map i for its Price through GetCoins. On success the map becomes current and is
    /// unlocked, and its lock image and the coin text are refreshed. i must be a valid mapList
    /// index.
    /// </summary>
    void UnLockedMap(int i)
    {
        if (PlayerManager.Instance.GetCoins(MapManager.Instance.mapList[i].Price))
        {
            MapManager.Instance.currentMap = MapManager.Instance.mapList[i];
            MapManager.Instance.currentMap.Locked = false;
            ViewComponent.UpdateImgLocked(i, MapManager.Instance.mapList[i].Locked);
            ViewComponent.UpdatePlayCoins(PlayerManager.Instance.player.Coins);
        }
        else
        {
            TipViewPresenter.Instance.UpdateTipMessage("NOT Enough Coins");
        }
    }

    /// <summary>
    /// A locked map is refused with a tip and currentMap stays unchanged. Otherwise the map becomes
    /// current and the background moves to index i.
    /// </summary>
    void SelectedMap(int i)
    {
        if (MapManager.Instance.mapList[i].Locked == true)
        {
            TipViewPresenter.Instance.UpdateTipMessage("UnLocked");
            return;
        }
        MapManager.Instance.currentMap = MapManager.Instance.mapList[i];
        ViewComponent.SetMapBgPos(i);
    }

    /// <summary>
    /// police is cleared first, so only index 0 (type One) turns it back on. Indices 1 to 3 pick
    /// Two, Timer and No. Any other index still moves the highlight but keeps the old type.
    /// </summary>
    void SelectedType(int i)
    {
        ViewComponent.SetMapBg2Pos(i);
        GameMgr.Instance.police = false;
        switch (i)
        {
            case 0:
                MapManager.Instance.currentMap.type = Map.Type.One;
                GameMgr.Instance.police = true;
                break;
            case 1:
                MapManager.Instance.currentMap.type = Map.Type.Two;
                break;
            case 2:
                MapManager.Instance.currentMap.type = Map.Type.Timer;
                break;
            case 3:
                MapManager.Instance.currentMap.type = Map.Type.No;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Refreshes coin and ticket text, clears the police flag and also shows the
    /// PopularizeViewPresenter panel.
    /// </summary>
    public override void ShowPanel()
    {
        base.ShowPanel();

        UpdateCoins();
        UpdateTickets();
        GameMgr.Instance.police = false;

        PopularizeViewPresenter.Instance.ShowPanel();
    }

    /// <summary>
    /// Refreshes the lock image and price text for every map index. It then shows the scene picker
    /// with the highlight at currentMap.Id, the same position range SelectedMap uses for its index.
    /// </summary>
    public void ShowScene()
    {
        ViewComponent.UpdatePlayCoins(PlayerManager.Instance.player.Coins);
        for (int i = 0; i < MapManager.Instance.mapList.Count; i++)
        {
            ViewComponent.UpdateImgLocked(i, MapManager.Instance.mapList[i].Locked);
            ViewComponent.UpdateTextPrice(i, MapManager.Instance.mapList[i].Price);
        }
        ViewComponent.ShowImgScene();
        ViewComponent.SetMapBgPos(MapManager.Instance.currentMap.Id);
    }

    /// <summary>
    /// Fills the three mode score labels from Score0, Score1 and Score2, then highlights the
    /// current map's type by its int value.
    /// </summary>
    public void ShowType()
    {
        ViewComponent.UpdateTextScore(0, PlayerManager.Instance.player.Score0);
        ViewComponent.UpdateTextScore(1, PlayerManager.Instance.player.Score1);
        ViewComponent.UpdateTextScore(2, PlayerManager.Instance.player.Score2);
        ViewComponent.ShowImgType();
        ViewComponent.SetMapBg2Pos((int)MapManager.Instance.currentMap.type);
    }

    public void UpdateCoins()
    {
        ViewComponent.UpdatePlayCoins(PlayerManager.Instance.player.Coins);
    }
    public void UpdateTickets()
    {
        ViewComponent.UpdatePlayerTickets(PlayerManager.Instance.player.Tickets);
    }

    /// <summary>
    /// Loads the scene named Play plus the current map's Id; for example, Id 2 loads Play2. That
    /// scene must be in the build's scene list for SceneManager to find it.
    /// </summary>
    void Load()
    {
        SceneManager.LoadScene("Play" + MapManager.Instance.currentMap.Id);
    }
}
