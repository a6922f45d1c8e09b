using UnityEngine;

public class GameContext : MonoBehaviour
{
    public static GameContext gameContext;

    // The car models; index = car id.
    public GameObject[] prefabs;

    void Awake()
    {
        gameContext = this;
    }
}
