// Upgrade prices, one entry per level 0..3.
public static class GameData
{
    public static int[] maxspeed = { 600, 1200, 2400, 4800 };
    public static int[] brake = { 400, 800, 1600, 3200 };
    public static int[] fuel = { 300, 600, 1200, 2400 };
    public static int[] acc = { 500, 1000, 2000, 4000 };
}
