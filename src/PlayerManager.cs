/// <summary>
/// Shared holder of the one Player, created on first access, that spends and grants coins and
/// tickets. GetCoins and GetTickets subtract only when the balance covers n: with 1000 coins,
/// GetCoins(1200) returns false and leaves 1000. AddCoins and AddTickets add without any check.
/// </summary>
public class PlayerManager
{
    static PlayerManager instance;
    public static PlayerManager Instance
    {
        get
        {
            if (instance == null)
                instance = new PlayerManager();
            return instance;
        }
    }

    public Player player = new Player();

    // Takes n coins when there are enough; otherwise takes nothing.
    public bool GetCoins(int n)
    {
        if (player.Coins < n)
            return false;
        player.Coins -= n;
        return true;
    }

    public bool GetTickets(int n)
    {
        if (player.Tickets < n)
            return false;
        player.Tickets -= n;
        return true;
    }

    public void AddCoins(int n)
    {
        player.Coins += n;
    }

    public void AddTickets(int n)
    {
        player.Tickets += n;
    }
}
