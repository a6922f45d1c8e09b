/*
 * Handles only the Download event from PopularizeView: it opens the download page for the promoted
 * game, then plays the click sound. Every other event is ignored.
 */
using UnityEngine;

public class PopularizeViewPresenter : ViewPresenterMono<PopularizeViewPresenter, PopularizeView>
{
    protected override void Execute(ViewEvent ve, object o)
    {
        switch (ve)
        {
            case ViewEvent.Download:
                GameManager.OpenDownload("com.stunt.cargame3d");
                SoundManager.Instance.PlayAudio("click");
                break;
            default:
                break;
        }
    }
}
