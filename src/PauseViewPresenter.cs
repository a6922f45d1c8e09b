/*
 * Pause panel: showing it records PAUSE and stops game time; Resume hands back to the game panel,
 * and Home loads the Menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseViewPresenter : ViewPresenterMono<PauseViewPresenter, PauseView>
{
    public override void ShowPanel()
    {
        base.ShowPanel();
        GameMgr.Instance.GameState = GameState.PAUSE;
        Time.timeScale = 0;
    }

    protected override void Execute(ViewEvent ve, object o)
    {
        switch (ve)
        {
            case ViewEvent.Resume:
                HidePanel();
                GameViewPresenter.Instance.ShowPanel();
                break;
            case ViewEvent.Home:
                // Time.timeScale survives scene loads, so without this the menu would start
                // frozen.
                Time.timeScale = 1;
                SceneManager.LoadScene("Menu");
                break;
            default:
                break;
        }
    }
}
