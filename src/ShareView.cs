/*
 * Share panel view: after ViewMono fills its lookups it adds its listening presenter, and other
 * presses go out as Share, Game1 or Game2 events.
 */
using UnityEngine;

public class ShareView : ViewMono {
    protected override void Awake() {
        base.Awake();
        gameObject.AddComponent<ShareViewPresenter>();
    }

    protected override bool HandButton(GameObject btn) {
        if (base.HandButton(btn)) {
            return true;
        }
        switch (btn.name) {
            case "btnShare":
                OnSendMessage(ViewEvent.Share, null);
                break;
            case "btnGame1":
                OnSendMessage(ViewEvent.Game1, null);
                break;
            case "btnGame2":
                OnSendMessage(ViewEvent.Game2, null);
                break;
        }
        // Any other button name sends nothing yet still counts as handled.
        return true;
    }

    public void ShowMore(bool isShow) {
        ImgDict["imgMore"].gameObject.SetActive(isShow);
    }
}
