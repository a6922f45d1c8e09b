/*
 * Settings panel that attaches SetViewPresenter on Awake and sends Music or Sound when those
 * buttons are clicked. UpdateSwitches shows the states the presenter passes back as ON or OFF
 * texts.
 */
using UnityEngine;

public class SetView : ViewMono {
    protected override void Awake() {
        base.Awake();
        gameObject.AddComponent<SetViewPresenter>();
    }

    protected override bool HandButton(GameObject btn) {
        if (base.HandButton(btn)) {
            return true;
        }
        switch (btn.name) {
            case "btnMusic":
                OnSendMessage(ViewEvent.Music, null);
                break;
            case "btnSound":
                OnSendMessage(ViewEvent.Sound, null);
                break;
        }
        return true;
    }

    /// <summary>
    /// Both texts are rewritten on each call, so the presenter passes both states even when only
    /// one has changed.
    /// </summary>
    public void UpdateSwitches(bool music, bool sound) {
        TextDict["txtMusic"].text = music ? "ON" : "OFF";
        TextDict["txtSound"].text = sound ? "ON" : "OFF";
    }
}
