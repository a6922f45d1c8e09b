/*
 * Holds the shared list of three maps, created on first access, and the map chosen for the next
 * race, which starts as map 0.
 */
using System.Collections.Generic;

public class MapManager
{
    static MapManager instance;
    public static MapManager Instance
    {
        get
        {
            if (instance == null)
                instance = new MapManager();
            return instance;
        }
    }

    // Map n races in scene "Play" + n.
    public List<Map> mapList = new List<Map> { new Map(0, 0), new Map(1, 3000), new Map(2, 8000) };
    public Map currentMap;

    MapManager()
    {
        currentMap = mapList[0];
    }
}
