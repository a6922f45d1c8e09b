/*
 * Relays touch input on the driving screen to the presenter as held states. Each button gets an
 * EventTriggerListener whose press and release call BTN with true and false, so steering,
 * throttle, brake, horn, camera and the full control keep sending the same ViewEvent while held.
 * Several button variants (W, G, A) map to the same Throttle or Brake event. The pause button goes
 * through the normal click path in HandButton instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameView : ViewMono {
    public const string btnSteerLeft = "btnSteerLeft";
    public const string btnSteerRight = "btnSteerRight";
    public const string btnFull = "btnFull";
    public const string btnBrakeW = "btnBrakeW";
    public const string btnThrottleW = "btnThrottleW";
    public const string btnBrakeG = "btnBrakeG";
    public const string btnThrottleG = "btnThrottleG";
    public const string btnThrottleA = "btnThrottleA";
    public const string btnBrakeA = "btnBrakeA";
    public const string btnHorn = "btnHorn";
    public const string btnCamera = "btnCamera";

    Image imgFull;
    protected override void Awake() {
        base.Awake();
        gameObject.AddComponent<GameViewPresenter>();
    }


    /// <summary>
    /// Listeners are added to every entry in ButtonDict, including the pause button, whose name
    /// falls through to the default case in BTN.
    /// </summary>
    protected override void InitPanel() {
        base.InitPanel();

        foreach (var item in ButtonDict.Values) {
            EventTriggerListener listener = item.gameObject.AddComponent<EventTriggerListener>();

            listener.onDown = OnDown;
            listener.onUp = OnUp;
        }


        imgFull = ImgDict["imgFull"];
    }

    /// <summary>
    /// Maps a button name to its ViewEvent, passing b as the pressed state. Each case checks that
    /// OnSendMessage has a subscriber before calling it.
    /// </summary>
    private void BTN(GameObject go, bool b) {
        switch (go.name) {
            case btnSteerLeft:
                if (null != OnSendMessage) {
                    OnSendMessage(ViewEvent.Left, b);
                }
                break;
            case btnSteerRight:
                if (null != OnSendMessage) {
                    OnSendMessage(ViewEvent.Right, b);
                }
                break;
            case btnFull:
                if (null != OnSendMessage) {
                    OnSendMessage(ViewEvent.Full, b);
                }
                break;
            case btnBrakeW:
                if (null != OnSendMessage) {
                    OnSendMessage(ViewEvent.Brake, b);
                }
                break;
            case btnThrottleW:
                if (null != OnSendMessage) {
                    OnSendMessage(ViewEvent.Throttle, b);
                }
                break;
            case btnBrakeG:
                if (null != OnSendMessage) {
                    OnSendMessage(ViewEvent.Brake, b);
                }
                break;
            case btnThrottleG:
                if (null != OnSendMessage) {
                    OnSendMessage(ViewEvent.Throttle, b);
                }
                break;
            case btnThrottleA:
                if (null != OnSendMessage) {
                    OnSendMessage(ViewEvent.Throttle, b);
                }
                break;
            case btnBrakeA:
                if (null != OnSendMessage) {
                    OnSendMessage(ViewEvent.Brake, b);
                }
                break;
            case btnHorn:
                if (null != OnSendMessage) {
                    OnSendMessage(ViewEvent.Horn, b);
                }
                break;
            case btnCamera:
                if (null != OnSendMessage) {
                    OnSendMessage(ViewEvent.CameraChange, b);
                }
                break;

            default:
                break;
        }
    }

    private void OnUp(GameObject go) {
        BTN(go, false);
    }

    private void OnDown(GameObject go) {
        BTN(go, true);
    }

    /// <summary>
    /// Scales the value by 0.1 into the fill fraction, so 5 gives a half-filled bar.
    /// </summary>
    public void UpdateImgFull(float f) {
        imgFull.fillAmount = f * 0.1f;
    }

    /// <summary>
    /// After the base class declines a click, only btnPause is acted on here; the method returns
    /// true in every case.
    /// </summary>
    protected override bool HandButton(GameObject btn) {
        if (base.HandButton(btn)) {
            return true;
        }
        
        switch (btn.name) {
            case "btnPause":
                OnSendMessage(ViewEvent.Pause, null);
                break;
        }
        return true;
    }
}
