/*
 * Map-selection panel that attaches its presenter on Awake and turns button clicks into view
 * events for it, passing a map, lock or mode index where the button name carries one. The
 * presenter updates the panel through the public methods: coin, ticket, price and score texts,
 * lock covers, switching between the map list (imgScene) and the mode list (imgType), and moving
 * the two selection frames.
 */
using UnityEngine;

public class MapView : ViewMono {
    // The loading screen.
    public GameObject load;

    protected override void Awake() {
        base.Awake();
        gameObject.AddComponent<MapViewPresenter>();
    }

    protected override bool HandButton(GameObject btn) {
        if (base.HandButton(btn)) {
            return true;
        }
        switch (btn.name) {
            case "btnNext":
                OnSendMessage(ViewEvent.Next, null);
                break;
            case "btnStart":
                OnSendMessage(ViewEvent.LoadScene, null);
                break;
            case "btnBack":
                // With the mode list open, Back returns to the map list here and sends no event;
                // only from the map list does Back reach the presenter.
                if (ImgDict["imgType"].gameObject.activeSelf) {
                    ShowImgScene();
                } else {
                    OnSendMessage(ViewEvent.Back, null);
                }
                break;
            case "btnGetFree":
                OnSendMessage(ViewEvent.FreeCoins, null);
                break;
            case "btnGame1":
                OnSendMessage(ViewEvent.Game1, null);
                break;
            case "btnGame2":
                OnSendMessage(ViewEvent.Game2, null);
                break;
            default:
                // btnMap0..2, btnLock0..2, btnType0..3
                int index = btn.name[btn.name.Length - 1] - '0';
                if (btn.name.StartsWith("btnMap")) {
                    OnSendMessage(ViewEvent.SelectedMap, index);
                } else if (btn.name.StartsWith("btnLock")) {
                    OnSendMessage(ViewEvent.Locked, index);
                } else if (btn.name.StartsWith("btnType")) {
                    OnSendMessage(ViewEvent.SelectedType, index);
                }
                break;
        }
        // Every button counts as handled, including names the switch does not know.
        return true;
    }

    public void UpdatePlayCoins(int coin) {
        TextDict["txtPlayerCoin"].text = coin.ToString();
    }

    public void UpdatePlayerTickets(int tickets) {
        TextDict["txtPlayerTickets"].text = tickets.ToString();
    }

    public void UpdateImgLocked(int i, bool locked) {
        ImgDict["imgLock" + i].gameObject.SetActive(locked);
    }

    public void UpdateTextPrice(int i, int price) {
        TextDict["txtPrice" + i].text = price.ToString();
    }

    public void UpdateTextScore(int i, int score) {
        TextDict["txtScore" + i].text = score.ToString();
    }

    public void ShowImgScene() {
        ImgDict["imgScene"].gameObject.SetActive(true);
        ImgDict["imgType"].gameObject.SetActive(false);
    }

    public void ShowImgType() {
        ImgDict["imgScene"].gameObject.SetActive(false);
        ImgDict["imgType"].gameObject.SetActive(true);
    }

    // The selection frame goes onto the chosen map's button.
    public void SetMapBgPos(int i) {
        // The frame takes the button's exact local position, which Host.Screen reports as, for
        // example, "imgMapBg on btnMap1".
        ImgDict["imgMapBg"].transform.localPosition = ButtonDict["btnMap" + i].transform.localPosition;
    }

    // The mode frame goes onto the chosen mode's button.
    public void SetMapBg2Pos(int i) {
        ImgDict["imgMapBg2"].transform.localPosition = ButtonDict["btnType" + i].transform.localPosition;
    }
}
