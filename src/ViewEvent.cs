/// <summary>
/// Action codes that views send their presenters through OnSendMessage and that each presenter's
/// Execute switches on.
/// </summary>
public enum ViewEvent
{
    Back, Next, PreCar, NextCar, BuyCar, FreeCoins, ColorRest, ShowColor, ChangeColor, ApplyColor, Upgrade, Bonus,
    Rate, Share, Rank, Level, Set, Sign, Game1, Game2, Game3,
    LoadScene, SelectedMap, SelectedType, Locked,
    Exit, MoreGame,
    Restart, Achievement,
    Left, Right, Brake, Throttle, Pause, Full, Horn, CameraChange,
    Resume, Home, Music, Sound, Download
}
