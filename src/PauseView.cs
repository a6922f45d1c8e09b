/*
 * Pause panel that attaches PauseViewPresenter on Awake and sends Resume or Home for its two
 * buttons once the base class has declined the click.
 */
using UnityEngine;

public class PauseView : ViewMono {
    protected override void Awake() {
        base.Awake();
        gameObject.AddComponent<PauseViewPresenter>();
    }

    protected override bool HandButton(GameObject btn) {
        if (base.HandButton(btn)) {
            return true;
        }
        switch (btn.name) {
            case "btnResume":
                OnSendMessage(ViewEvent.Resume, null);
                break;
            case "btnHome":
                OnSendMessage(ViewEvent.Home, null);
                break;
        }
        return true;
    }
}
