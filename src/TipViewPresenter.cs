using UnityEngine;

public class TipViewPresenter : ViewPresenterMono<TipViewPresenter, TipView>
{
    // Shows the message; the panel hides after 2 s.
    public void UpdateTipMessage(string message)
    {
        ShowPanel();
        ViewComponent.UpdateTipMessage(message);
        Invoke("HidePanel", 2);
    }
}
