/*
 * Share panel presenter: both show methods open the panel and set the other-games image, and each
 * view event starts sharing or a store download and then plays a click.
 */
using UnityEngine;

public class ShareViewPresenter : ViewPresenterMono<ShareViewPresenter, ShareView>
{
    public override void ShowPanel()
    {
        base.ShowPanel();
        ViewComponent.ShowMore(false);
    }

    // Also shows the other games.
    public void ShowPanelAndMore()
    {
        // The base call skips the override, which would hide the image again.
        base.ShowPanel();
        ViewComponent.ShowMore(true);
    }

    protected override void Execute(ViewEvent ve, object o)
    {
        switch (ve)
        {
            case ViewEvent.Share:
                GameManager.ShareOther();
                break;
            case ViewEvent.Game1:
                GameManager.OpenDownload("com.racing.car.traffic.simulator");
                break;
            case ViewEvent.Game2:
                GameManager.OpenDownload("com.racing.traffic.gamesim3d");
                break;
            default:
                break;
        }
        SoundManager.Instance.PlayAudio("click");
    }
}
