/*
 * Drives the car-selection screen by turning each ViewEvent from CarsView into a CarManager or
 * PlayerManager change and then refreshing the view. Showing a car caches its PlayShare component
 * in playShare. The color handlers recolor the car through that component's body material
 * "_DiffuseColor", so a car must be shown before any color event. Buying, upgrading and recoloring
 * charge coins, and each result is reported through TipViewPresenter. A daily sign-in reward is
 * tracked in the player's stored Year to Second fields, which UpdateSignTime writes and CheckTime
 * compares with the clock.
 */
using UnityEngine;
using System;

public class CarsViewPresenter : ViewPresenterMono<CarsViewPresenter, CarsView>
{
    /// <summary>
    /// Component of the car object currently on display. ShowCar replaces it each time a car is
    /// shown, and ChangeColor and ShowCarColor paint through its bodyMaterial.
    /// </summary>
    private PlayShare playShare;
    public int carid;
    protected override void InitPanel()
    {
        base.InitPanel();
    }

    /// <summary>
    /// Enters the CARSSELECT state and redraws the current car, coins and tickets. The menu music
    /// starts only when nothing is already playing, so returning to this screen does not restart
    /// it. Setting menuBack makes later MenuViewPresenter.ShowPanel calls show the menu instead of
    /// redirecting back here.
    /// </summary>
    public override void ShowPanel()
    {
        base.ShowPanel();
        GameMgr.Instance.GameState = GameState.CARSSELECT;

        ShowCurrCar();
        UpdateCoin();
        UpdateTickets();
        if (SoundManager.Instance != null)
        {
            if (!SoundManager.Instance.musicAudioCSource.isPlaying)
                SoundManager.Instance.PlayBGM("BGM0");
        }
        GameMgr.Instance.menuBack = true;
    }


    /// <summary>
    /// The payload o is cast separately for each event. ChangeColor needs a boxed Color, and
    /// Upgrade and Sign need a boxed int; any other payload makes the cast throw
    /// InvalidCastException. The click sound after the switch plays for every event.
    /// </summary>
    protected override void Execute(ViewEvent ve, object o)
    {
        switch (ve)
        {
            case ViewEvent.Back:
                HidePanel();
                MenuViewPresenter.Instance.ShowPanel();
                break;
            case ViewEvent.Next:
                // Opens the map screen and fills in its lock states and prices through ShowScene.
                // This panel is not hidden here.
                MapViewPresenter.Instance.ShowPanel();
                MapViewPresenter.Instance.ShowScene();
                break;
            case ViewEvent.PreCar:
                ShowPreCar();
                break;
            case ViewEvent.NextCar:
                ShowNextCar();
                break;
            case ViewEvent.BuyCar:
                BuyCar();
                break;
            case ViewEvent.FreeCoins:
                GameManager.GetFreeCoint();
                break;
            case ViewEvent.ColorRest:
                ShowCarColor();
                break;
            case ViewEvent.ShowColor:
                ShowColorPanel();
                break;
            case ViewEvent.ChangeColor:
                // Previews the chosen color on the car body and remembers it as currentColor
                // without charging or saving it. ApplyColor makes it permanent, and ColorRest goes
                // back to the car's saved color.
                Color color = (Color)o;
                playShare.bodyMaterial.SetColor("_DiffuseColor", color);
                CarManager.Instance.currentColor = color;
                break;
            case ViewEvent.ApplyColor:
                ApplyColor();
                break;
            case ViewEvent.Upgrade:
                Upgrade((int)o);
                break;
            case ViewEvent.Bonus:
                BonusStart();
                break;
            case ViewEvent.Rate:
                GameManager.RateGame();
                break;
            case ViewEvent.Share:
                GameManager.ShareOther();
                break;
            case ViewEvent.Rank:
                // Submits the best of the three mode scores. For example, Score0 120, Score1 300
                // and Score2 250 give 300.
                int score = PlayerManager.Instance.player.Score0;
                if (PlayerManager.Instance.player.Score1 > score)
                    score = PlayerManager.Instance.player.Score1;
                if (PlayerManager.Instance.player.Score2 > score)
                    score = PlayerManager.Instance.player.Score2;

                GameManager.ShowLeaderboardsRequested(score, 1);
                break;
            case ViewEvent.Level:
                // Same highest-of-three score as Rank, passed to the achievements request instead.
                int score1 = PlayerManager.Instance.player.Score0;
                if (PlayerManager.Instance.player.Score1 > score1)
                    score1 = PlayerManager.Instance.player.Score1;
                if (PlayerManager.Instance.player.Score2 > score1)
                    score1 = PlayerManager.Instance.player.Score2;

                GameManager.ShowAchievementsRequested(score1);
                break;
            case ViewEvent.Set:
                SetViewPresenter.Instance.ShowSeting();
                break;
            case ViewEvent.Sign:
                GetSignAward((int)o);
                break;
            case ViewEvent.Game1:
                GameManager.OpenDownload("com.racing.traffic.gamesim3d");
                SoundManager.Instance.PlayAudio("click");
                break;
            case ViewEvent.Game2:
                GameManager.OpenDownload("com.racing.car.traffic.simulator");
                SoundManager.Instance.PlayAudio("click");
                break;
            default:
                break;
        }
        SoundManager.Instance.PlayAudio("click");
    }

    /// <summary>
    /// Redraws the selected car and resets currentColor to that car's saved color, which discards
    /// any unsaved preview color.
    /// </summary>
    public void ShowCurrCar()
    {
        ShowCar(CarManager.Instance.currentCar.id, CarManager.Instance.currentCar);
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color;
    }

    /// <summary>
    /// C# evaluates arguments left to right, so GetNextCar runs before currentCar is read for the
    /// info panel.
    /// </summary>
    void ShowNextCar()
    {
        ShowCar(CarManager.Instance.GetNextCar().id, CarManager.Instance.currentCar);
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color;
    }
    /// <summary>
    /// Same as ShowNextCar, but moves through CarManager.GetPreCar.
    /// </summary>
    void ShowPreCar()
    {
        ShowCar(CarManager.Instance.GetPreCar().id, CarManager.Instance.currentCar);
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color;
    }

    /// <summary>
    /// The order of these steps matters. The view first switches to the car with this id, then
    /// playShare is taken from the new CurrCarObj, and only then can ShowCarColor paint the car,
    /// because it writes to playShare's material.
    /// </summary>
    void ShowCar(int id, Car carInfo)
    {
        ViewComponent.ShowCar(id);
        playShare = ViewComponent.CurrCarObj.GetComponent<PlayShare>();
        ShowCarColor();
        ViewComponent.UpdateInfo(carInfo);
    }

    /// <summary>
    /// Paints the displayed car with the current car's saved color and syncs currentColor to it.
    /// playShare must already have been set by ShowCar.
    /// </summary>
    public void ShowCarColor()
    {
        playShare.bodyMaterial.SetColor("_DiffuseColor", CarManager.Instance.currentCar.color);
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color;
    }

    public void UpdateCoin()
    {
        ViewComponent.UpdatePlayerCoin(PlayerManager.Instance.player.Coins);
    }
    public void UpdateTickets()
    {
        ViewComponent.UpdatePlayerTickets(PlayerManager.Instance.player.Tickets);
    }

    void UpdateCurrLock()
    {
        ViewComponent.Lock = CarManager.Instance.currentCar.Locked;
    }

    /// <summary>
    /// Unlocks the current car when the player's coins are at least its price. The test is strictly
    /// less-than, so 5000 coins against a price of 5000 succeeds and leaves 0. The price is
    /// subtracted straight from player.Coins rather than through GetCoins.
    /// </summary>
    void BuyCar()
    {
        if (PlayerManager.Instance.player.Coins < CarManager.Instance.currentCar.price)
        {
            TipViewPresenter.Instance.UpdateTipMessage("NOT Enough Coins");
            return;
        }
        CarManager.Instance.currentCar.Locked = false;
        UpdateCurrLock();

        PlayerManager.Instance.player.Coins -= CarManager.Instance.currentCar.price;
        UpdateCoin();

        TipViewPresenter.Instance.UpdateTipMessage("Unlock Success");
    }

    /// <summary>
    /// The color panel opens only for unlocked cars.
    /// </summary>
    void ShowColorPanel()
    {
        if (CarManager.Instance.currentCar.Locked == true)
        {
            TipViewPresenter.Instance.UpdateTipMessage("Locked");
            return;
        }
        ViewComponent.OnBtnShowColor();
    }

    /// <summary>
    /// Index 0 is speed, 1 brake, 2 fuel and 3 acceleration; any other value does nothing.
    /// </summary>
    void Upgrade(int i)
    {
        switch (i)
        {
            case 0:
                UpSpeed();
                break;
            case 1:
                UpBrake();
                break;
            case 2:
                UpFuel();
                break;
            case 3:
                UpAcc();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Each upgrade method follows the same steps. It refuses a locked car and a level equal to
    /// Car.TopLevel. It then charges the entry of its GameData table at the current level index and
    /// raises the level only when PlayerManager.GetCoins returns true. For example, at SpeedLevel 2
    /// the cost is GameData.maxspeed[2], and success moves the level to 3.
    /// </summary>
    void UpSpeed()
    {
        if (CarManager.Instance.currentCar.Locked == true)
        {
            TipViewPresenter.Instance.UpdateTipMessage("Locked");
            return;
        }
        if (CarManager.Instance.currentCar.SpeedLevel == Car.TopLevel)
        {
            TipViewPresenter.Instance.UpdateTipMessage("Highest Level");
            return;
        }

        if (PlayerManager.Instance.GetCoins(GameData.maxspeed[CarManager.Instance.currentCar.SpeedLevel]))
        {
            CarManager.Instance.currentCar.SpeedLevel++;
            ViewComponent.UpdateTextCarInfo(CarManager.Instance.currentCar);
            ViewComponent.UpdatePlayerCoin(PlayerManager.Instance.player.Coins);
            TipViewPresenter.Instance.UpdateTipMessage("Upgrade Success");
        }
        else
        {
            TipViewPresenter.Instance.UpdateTipMessage("NOT Enough Coins");
        }
    }

    /// <summary>
    /// Same steps as UpSpeed, priced from GameData.brake.
    /// </summary>
    void UpBrake()
    {
        if (CarManager.Instance.currentCar.Locked == true)
        {
            TipViewPresenter.Instance.UpdateTipMessage("Locked");
            return;
        }
        if (CarManager.Instance.currentCar.BrakeLevel == Car.TopLevel)
        {
            TipViewPresenter.Instance.UpdateTipMessage("Highest Level");
            return;
        }

        if (PlayerManager.Instance.GetCoins(GameData.brake[CarManager.Instance.currentCar.BrakeLevel]))
        {
            CarManager.Instance.currentCar.BrakeLevel++;
            ViewComponent.UpdateTextCarInfo(CarManager.Instance.currentCar);
            ViewComponent.UpdatePlayerCoin(PlayerManager.Instance.player.Coins);
            TipViewPresenter.Instance.UpdateTipMessage("Upgrade Success");
        }
        else
        {
            TipViewPresenter.Instance.UpdateTipMessage("NOT Enough Coins");
        }
    }

    /// <summary>
    /// Same steps as UpSpeed, priced from GameData.fuel.
    /// </summary>
    void UpFuel()
    {
        if (CarManager.Instance.currentCar.Locked == true)
        {
            TipViewPresenter.Instance.UpdateTipMessage("Locked");
            return;
        }
        if (CarManager.Instance.currentCar.FuelLevel == Car.TopLevel)
        {
            TipViewPresenter.Instance.UpdateTipMessage("Highest Level");
            return;
        }

        if (PlayerManager.Instance.GetCoins(GameData.fuel[CarManager.Instance.currentCar.FuelLevel]))
        {
            CarManager.Instance.currentCar.FuelLevel++;
            ViewComponent.UpdateTextCarInfo(CarManager.Instance.currentCar);
            ViewComponent.UpdatePlayerCoin(PlayerManager.Instance.player.Coins);
            TipViewPresenter.Instance.UpdateTipMessage("Upgrade Success");
        }
        else
        {
            TipViewPresenter.Instance.UpdateTipMessage("NOT Enough Coins");
        }
    }

    /// <summary>
    /// Same steps as UpSpeed, priced from GameData.acc.
    /// </summary>
    void UpAcc()
    {
        if (CarManager.Instance.currentCar.Locked == true)
        {
            TipViewPresenter.Instance.UpdateTipMessage("Locked");
            return;
        }
        if (CarManager.Instance.currentCar.AccLevel == Car.TopLevel)
        {
            TipViewPresenter.Instance.UpdateTipMessage("Highest Level");
            return;
        }

        if (PlayerManager.Instance.GetCoins(GameData.acc[CarManager.Instance.currentCar.AccLevel]))
        {
            CarManager.Instance.currentCar.AccLevel++;
            ViewComponent.UpdateTextCarInfo(CarManager.Instance.currentCar);
            ViewComponent.UpdatePlayerCoin(PlayerManager.Instance.player.Coins);
            TipViewPresenter.Instance.UpdateTipMessage("Upgrade Success");
        }
        else
        {
            TipViewPresenter.Instance.UpdateTipMessage("NOT Enough Coins");
        }
    }
    /// <summary>
    /// Charges a flat 500 coins to make the previewed currentColor permanent. On success the color
    /// is saved under the car's name through PreviewLabs.PlayerPrefs and copied into the car's
    /// color, and the color panel is toggled through OnBtnShowColor. Without enough coins the car
    /// keeps its saved color, but the preview stays on the body until the next reset or car change.
    /// </summary>
    public void ApplyColor()
    {
        if (PlayerManager.Instance.GetCoins(500))
        {
            PreviewLabs.PlayerPrefs.SetColor(CarManager.Instance.currentCar.name, CarManager.Instance.currentColor);
            UpdateCoin();
            CarManager.Instance.currentCar.color = CarManager.Instance.currentColor;
            TipViewPresenter.Instance.UpdateTipMessage("Success");
            ViewComponent.OnBtnShowColor();
        }
        else
        {
            TipViewPresenter.Instance.UpdateTipMessage("NOT Enough Coins");
        }
    }
    /// <summary>
    /// The &amp;&amp; short-circuits, so a ticket is requested only when the bonus game reports
    /// IsOK. The ticket text is refreshed after the game starts.
    /// </summary>
    public void BonusStart()
    {
        if (ViewComponent.bonus.IsOK == true && PlayerManager.Instance.GetTickets(1))
        {
            ViewComponent.bonus.StartBonusGame();
            UpdateTickets();
        }
    }
    public void BonusBack()
    {
        if (ViewComponent.bonus.IsOK == true && PlayerManager.Instance.GetTickets(1))
        {
        }
    }
    /// <summary>
    /// Stamps the current local time into the player's sign fields. ShowSign rebuilds these fields
    /// into a DateTime, and CheckTime compares them with the clock.
    /// </summary>
    public void UpdateSignTime()
    {
        DateTime now = DateTime.Now;

        PlayerManager.Instance.player.Year = now.Year;
        PlayerManager.Instance.player.Month = now.Month;
        PlayerManager.Instance.player.Day = now.Day;
        PlayerManager.Instance.player.Hour = now.Hour;
        PlayerManager.Instance.player.Minute = now.Minute;
        PlayerManager.Instance.player.Second = now.Second;
    }
    /// <summary>
    /// Claims the reward for sign-in slot day. SignDay advances and the time is restamped before
    /// the view refreshes, so CheckTime there compares against the new timestamp. Rewards are: 0
    /// gives 1 ticket; 1 gives 1 ticket and 2000 coins; 2 gives 1 ticket and 5000; 3 gives 2
    /// tickets and 7000; 4 gives 2000 coins; 5 gives 5000; 6 gives 10000. Any other value grants
    /// nothing, though SignDay and the timestamp still change.
    /// </summary>
    public void GetSignAward(int day)
    {
        PlayerManager.Instance.player.SignDay++;
        UpdateSignTime();
        ViewComponent.ShowSign(PlayerManager.Instance.player.SignDay, CheckTime(), DateTime.Now);

        switch (day)
        {
            case 0:
                PlayerManager.Instance.AddTickets(1);
                break;
            case 1:
                PlayerManager.Instance.AddTickets(1);
                PlayerManager.Instance.AddCoins(2000);
                UpdateCoin();
                break;
            case 2:
                PlayerManager.Instance.AddTickets(1);
                PlayerManager.Instance.AddCoins(5000);
                UpdateCoin();
                break;
            case 3:
                PlayerManager.Instance.AddTickets(2);
                PlayerManager.Instance.AddCoins(7000);
                UpdateCoin();
                break;
            case 4:
                PlayerManager.Instance.AddCoins(2000);
                UpdateCoin();
                break;
            case 5:
                PlayerManager.Instance.AddCoins(5000);
                UpdateCoin();
                break;
            case 6:
                PlayerManager.Instance.AddCoins(10000);
                UpdateCoin();
                break;
        }
    }
    /// <summary>
    /// Rebuilds the last sign-in time from the stored fields. These must form a valid date, because
    /// the DateTime constructor throws ArgumentOutOfRangeException on values such as month 0. The
    /// view's UpdateSignTime runs as a coroutine on this presenter, so it stops if this GameObject
    /// is deactivated or destroyed.
    /// </summary>
    public void ShowSign()
    {
        GameMgr.Instance.isShowSign = true;
        DateTime lasttime = new DateTime(PlayerManager.Instance.player.Year,
            PlayerManager.Instance.player.Month, PlayerManager.Instance.player.Day,
            PlayerManager.Instance.player.Hour, PlayerManager.Instance.player.Minute, PlayerManager.Instance.player.Second);
        ViewComponent.ShowSign(PlayerManager.Instance.player.SignDay, CheckTime(), lasttime);
        StartCoroutine(ViewComponent.UpdateSignTime());
    }
    /// <summary>
    /// Reports whether a new sign-in is due, and any later year or later month counts at once. On a
    /// later day, a+b equals 24 plus the hour difference, so the clock must be past the stored time
    /// of day. With a last sign at 9:30:00, 10:00 the next day gives 15+10=25 (true), 9:30:10 gives
    /// 24 with a later second (true), and 8:00 gives 23 (false). Once the day is later only the
    /// time of day is compared, however many days have passed. The same day returns false.
    /// </summary>
    public bool CheckTime()
    {
        DateTime now = DateTime.Now;

        if (now.Year > PlayerManager.Instance.player.Year)
            return true;

        if (now.Month > PlayerManager.Instance.player.Month)
            return true;

        if (now.Day > PlayerManager.Instance.player.Day)
        {
            int a = 24 - PlayerManager.Instance.player.Hour;
            int b = now.Hour;
            if (a + b > 24)
                return true;
            else if (a + b == 24)
            {
                if (now.Minute > PlayerManager.Instance.player.Minute)
                    return true;
                else if (now.Minute == PlayerManager.Instance.player.Minute && now.Second > PlayerManager.Instance.player.Second)
                    return true;
            }
        }
        return false;
    }
}
