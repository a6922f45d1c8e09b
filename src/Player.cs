/*
 * Keeps the player's saved coins, tickets, scores and last sign-in in the player-prefs store. Each
 * property's key is its own name via CallerMemberName, with no prefix. No field caches a value, so
 * every read and write goes straight to the store.
 */
using System.Runtime.CompilerServices;

// The player's saved values: each property reads and writes PlayerPrefs under its own name.
public class Player
{
    /// <summary>
    /// A player with nothing saved starts with 1000 coins.
    /// </summary>
    public int Coins { get { return Get(1000); } set { Set(value); } }
    public int Tickets { get { return Get(0); } set { Set(value); } }
    public int Score0 { get { return Get(0); } set { Set(value); } }
    public int Score1 { get { return Get(0); } set { Set(value); } }
    public int Score2 { get { return Get(0); } set { Set(value); } }

    // The last sign-in.
    public int Year { get { return Get(1); } set { Set(value); } }
    public int Month { get { return Get(1); } set { Set(value); } }
    public int Day { get { return Get(1); } set { Set(value); } }
    public int Hour { get { return Get(0); } set { Set(value); } }
    public int Minute { get { return Get(0); } set { Set(value); } }
    public int Second { get { return Get(0); } set { Set(value); } }
    public int SignDay { get { return Get(0); } set { Set(value); } }

    static int Get(int defaultValue, [CallerMemberName] string key = null)
    {
        return PreviewLabs.PlayerPrefs.GetInt(key, defaultValue);
    }

    static void Set(int value, [CallerMemberName] string key = null)
    {
        PreviewLabs.PlayerPrefs.SetInt(key, value);
    }
}
