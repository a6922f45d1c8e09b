using UnityEngine;
using UnityEngine.SceneManagement;

// Lasts across scenes.
public class GameMgr
{
    static GameMgr instance;
    public static GameMgr Instance
    {
        get
        {
            if (instance == null)
                instance = new GameMgr();
            return instance;
        }
    }

    public GameState GameState;
    public bool menuBack;
    public bool police;
    public bool useFull;
    public bool isShowSign;
    int cameraIndex;

    // The nitro effect of the race scene's player car.
    public void CarFull(bool flag)
    {
        GameObject.Find("Player").transform.Find("Full").gameObject.SetActive(flag);
    }

    // Puts the camera under the player car's next camera point: Camera0, Camera1, ... in turn.
    public void SetCameraParent()
    {
        Transform player = GameObject.Find("Player").transform;
        if (player.Find("Camera" + cameraIndex) == null)
            cameraIndex = 0;
        GameObject.Find("Main Camera").transform.SetParent(player.Find("Camera" + cameraIndex), false);
        cameraIndex++;
    }

    public void ReStartGame()
    {
        SceneManager.LoadScene("Play" + MapManager.Instance.currentMap.Id);
    }
}
