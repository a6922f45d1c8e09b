/*
 * Promotion panel that attaches its presenter on Awake and sends Download for btnDownload. Other
 * buttons the base class does not take are ignored but still reported as handled.
 */
using UnityEngine;

// Promotes another game.
public class PopularizeView : ViewMono {
    protected override void Awake() {
        base.Awake();
        gameObject.AddComponent<PopularizeViewPresenter>();
    }

    protected override bool HandButton(GameObject btn) {
        if (base.HandButton(btn)) {
            return true;
        }
        switch (btn.name) {
            case "btnDownload":
                OnSendMessage(ViewEvent.Download, null);
                break;
        }
        return true;
    }
}
