/// <summary>
/// A race map with an id, a price and a chosen mode. Its locked flag is saved under "Map" + id +
/// "Locked", for example "Map1Locked", and reads as locked when nothing is saved unless the price
/// is 0.
/// </summary>
public class Map
{
    public enum Type { One, Two, Timer, No }

    public int Id;
    public int Price;
    public Type type;

    public Map(int id, int price)
    {
        Id = id;
        Price = price;
    }

    // Saved; a map whose price is 0 starts unlocked.
    public bool Locked
    {
        get { return PreviewLabs.PlayerPrefs.GetInt("Map" + Id + "Locked", Price == 0 ? 0 : 1) == 1; }
        set { PreviewLabs.PlayerPrefs.SetInt("Map" + Id + "Locked", value ? 1 : 0); }
    }
}
