/*
 * Drives the settings panel: opening it syncs the switches with SoundManager, and a Music or Sound
 * event flips that channel's mute, redraws both switches and plays a click.
 */
using UnityEngine;

public class SetViewPresenter : ViewPresenterMono<SetViewPresenter, SetView>
{
    public void ShowSeting()
    {
        ShowPanel();
        UpdateSwitches();
    }

    protected override void Execute(ViewEvent ve, object o)
    {
        switch (ve)
        {
            case ViewEvent.Music:
                SoundManager.Instance.Music = !SoundManager.Instance.Music;
                break;
            case ViewEvent.Sound:
                SoundManager.Instance.Sound = !SoundManager.Instance.Sound;
                break;
            default:
                break;
        }
        UpdateSwitches();
        // Plays after the toggle, so switching Sound off makes this click silent.
        SoundManager.Instance.PlayAudio("click");
    }

    void UpdateSwitches()
    {
        ViewComponent.UpdateSwitches(SoundManager.Instance.Music, SoundManager.Instance.Sound);
    }
}
