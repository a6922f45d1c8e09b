/*
 * Shows one selected car model in a 3D slot, together with its stats, upgrade costs and a lock/buy
 * state, plus overlay panels for upgrades, paint colours, a bonus screen and a daily sign-in list.
 * Clicks reach HandButton, which mostly forwards them as ViewEvent messages through OnSendMessage;
 * the CarsViewPresenter added in Awake sits on the same GameObject. The public methods such as
 * ShowCar, UpdateInfo and ShowSign fill the screen. UI elements are looked up by name in
 * ButtonDict, TextDict and ImgDict, so every string key here must match a scene object's name. The
 * sign-in countdown is shared state: CalculateTime sets h, m, s and dayNum, and UpdateSignTime
 * decrements them once per second.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CarsView : ViewMono {
    /// <summary>
    /// HandButton compares these against the clicked GameObject's name, and they also serve as
    /// ButtonDict keys, so each must equal the scene object's name exactly.
    /// </summary>
    public const string btnBack = "btnBack";
    public const string btnNext = "btnNext";
    public const string btnNextCar = "btnNextCar";
    public const string btnPreCar = "btnPreCar";
    public const string btnBuyCar = "btnBuyCar";
    public const string btnGetFree = "btnGetFree";
    public const string btnColorClose = "btnColorClose";
    public const string btnUpSpeed = "btnUpSpeed";
    public const string btnUpBrake = "btnUpBrake";
    public const string btnUpFuel = "btnUpFuel";
    public const string btnUpAcc = "btnUpAcc";
    public const string btnColor = "btnColor";
    public const string btnUp = "btnUp";
    public const string btnShare = "btnShare";
    public const string btnRank = "btnRank";
    public const string btnLevel = "btnLevel";
    public const string btnSet = "btnSet";
    public const string btnBonus = "btnBonus";
    public const string btnBonusStart = "btnBonusStart";
    public const string btnBonusBack = "btnBonusBack";
    public const string btnColor1 = "btnColor1";
    public const string btnColor2 = "btnColor2";
    public const string btnColor3 = "btnColor3";
    public const string btnColor4 = "btnColor4";
    public const string btnColor5 = "btnColor5";
    public const string btnColor6 = "btnColor6";
    public const string btnColor7 = "btnColor7";
    public const string btnColor8 = "btnColor8";
    public const string btnColor9 = "btnColor9";
    public const string btnColor10 = "btnColor10";
    public const string btnApplyColor = "btnApplyColor";
    public const string btnRate = "btnRate";
    public const string btnGame2 = "btnGame2";
    public const string btnGame1 = "btnGame1";



    /// <summary>
    /// Keys into TextDict for the labels written by UpdatePlayerCoin, UpdatePlayerTickets and
    /// UpdateTextCarInfo.
    /// </summary>
    string txtPlayerCoin = "txtPlayerCoin", txtPlayerTickets = "txtPlayerTickets";
    string txtAccUpCoins = "txtAccUpCoins";
    string txtLevelAcc = "txtLevelAcc";
    string txtCurrentAcc = "txtCurrentAcc";
    string txtNextAcc = "txtNextAcc";
    string txtLevelFuel = "txtLevelFuel";
    string txtNextFuel = "txtNextFuel";
    string txtCurrentFuel = "txtCurrentFuel";
    string txtFuelUpCoins = "txtFuelUpCoins";
    string txtLevelBrake = "txtLevelBrake";
    string txtCurrentBrake = "txtCurrentBrake";
    string txtNextBrake = "txtNextBrake";
    string txtBrakeUpCoins = "txtBrakeUpCoins";
    string txtCurrentSpeed = "txtCurrentSpeed";
    string txtNextSpeed = "txtNextSpeed";
    string txtLevelSpeed = "txtLevelSpeed";
    string txtSpeedUpCoins = "txtSpeedUpCoins";
    string txtMaxFuel = "txtMaxFuel";
    string txtCarCoin = "txtCarCoin";
    string txtMaxSpeed = "txtMaxSpeed";
    string txtBrake = "txtBrake";
    string txtAcc = "txtAcc";

    /// <summary>
    /// Keys into ImgDict. imgSpeed through imgAcc are stat bars driven by fillAmount, while imgUp,
    /// imgColor, imgBonus and imgCarInfo are panels that are shown and hidden as overlays.
    /// </summary>
    string imgCarInfo = "imgCarInfo";
    string imgBonus = "imgBonus";
    string imgSpeed = "imgSpeed";
    string imgBrake = "imgBrake";
    string imgFuel = "imgFuel";
    string imgAcc = "imgAcc";
    string imgUp = "imgUp";
    string imgColor = "imgColor";


    /// <summary>
    /// Parent slot for the instantiated car model. Deactivating it also hides the car while the
    /// sign-in or bonus screen is open.
    /// </summary>
    [SerializeField]
    Transform CarPos;

    public Bonus bonus;

    /// <summary>
    /// The car instance currently on display, or null. ShowCar always destroys the previous one
    /// first, so at most one is alive.
    /// </summary>
    [HideInInspector]
    public GameObject CurrCarObj;

    /// <summary>
    /// objLock and objUnLocked are swapped as a pair by the Lock setter; objUnLocked is also hidden
    /// while the colour panel is open.
    /// </summary>
    [SerializeField]
    GameObject objLock;

    [SerializeField]
    GameObject objUnLocked;

    /// <summary>
    /// Rest positions cached in Start. The slide-in animations start 200 units below these and move
    /// back to them.
    /// </summary>
    Vector3 btnBuyCarPos;
    RectTransform btnBuyCarRct;

    Vector3 imgUpPos;
    RectTransform imgUpRct;
    Vector3 imgCarInfoPos;
    /// <summary>
    /// Second position for the info panel, used while the upgrade panel is open; it is read from a
    /// separate marker image named imgCarInfoPos.
    /// </summary>
    Vector3 imgCarInfoPos2;
    RectTransform imgCarInfoRct;

    /// <summary>
    /// Shown in place of the current value, next value and cost once a stat is fully upgraded.
    /// </summary>
    string Max = "Max";

    /// <summary>
    /// Countdown state for the sign-in list. dayNum is the slot whose timer is running, and h, m
    /// and s are the hours, minutes and seconds left until it opens.
    /// </summary>
    DateTime now;
    int h, m, s;
    int dayNum;




    /// <summary>
    /// base.Awake runs before the presenter is attached, so ViewMono's own setup comes first.
    /// </summary>
    protected override void Awake() {
        base.Awake();
        gameObject.AddComponent<CarsViewPresenter>();
    }

    /// <summary>
    /// Caches the RectTransforms and their starting positions. The Lock setter, OnBtnShowUp and the
    /// back handling all read these fields, so they depend on Start having run.
    /// </summary>
    void Start() {
        //imgUp
        imgUpRct = ImgDict[imgUp].GetComponent<RectTransform>();
        imgUpPos = imgUpRct.localPosition;

        //imgCarInfo
        imgCarInfoRct = ImgDict[imgCarInfo].GetComponent<RectTransform>();
        imgCarInfoPos = imgCarInfoRct.localPosition;
        imgCarInfoPos2 = ImgDict["imgCarInfoPos"].GetComponent<RectTransform>().localPosition;

        btnBuyCarRct = ButtonDict[btnBuyCar].GetComponent<RectTransform>();
        btnBuyCarPos = btnBuyCarRct.localPosition;

    }

    /// <summary>
    /// Besides swapping the lock groups, this disables btnNext while the car is locked: a value of
    /// true makes it non-interactable.
    /// </summary>
    public bool Lock {
        set {
            ButtonDict[btnNext].interactable = !value;

            // When the groups already show the requested state, the method returns early so the
            // buy-button slide-in is not replayed on every refresh.
            if (value == objLock.activeSelf && value != objUnLocked.activeSelf) {
                return;
            }

            if (value) {
                // Places the buy button 200 units below its rest position, then animates it back
                // up with 0.3f and 0f as the timing arguments.
                btnBuyCarRct.localPosition = new Vector3(btnBuyCarPos.x, btnBuyCarPos.y - 200, btnBuyCarPos.z);
                UIAnimation.Instance.TransfromPosition(btnBuyCarRct, btnBuyCarRct.localPosition, btnBuyCarPos, 0.3f, 0f);
                objLock.SetActive(true);
                objUnLocked.SetActive(false);

            } else {
                objUnLocked.SetActive(true);
                objLock.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The base class gets the first chance to handle the click. This override returns true for
    /// every button name, including names it does not match.
    /// </summary>
    protected override bool HandButton(GameObject btn) {
        if (base.HandButton(btn)) {
            return true;
        }
        switch (btn.name) {
            // Back closes the topmost overlay in a fixed order: bonus first, then colour, then
            // upgrade. Only when none of them is open does it send ViewEvent.Back.
            case btnBack:
                if (ImgDict[imgBonus].gameObject.activeSelf) {
                    ImgDict[imgBonus].gameObject.SetActive(false);
                    CarPos.gameObject.SetActive(true);
                } else if (ImgDict[imgColor].gameObject.activeSelf) {
                    // Because imgColor is active here, OnBtnShowColor toggles it off. The info
                    // panel and unlocked group hidden by btnColor are then restored.
                    OnSendMessage(ViewEvent.ColorRest, null);
                    OnBtnShowColor();

                    ImgDict[imgCarInfo].gameObject.SetActive(true);
                    objUnLocked.gameObject.SetActive(true);

                } else if (ImgDict[imgUp].gameObject.activeSelf) {
                    ButtonDict[btnPreCar].gameObject.SetActive(true);
                    ButtonDict[btnNextCar].gameObject.SetActive(true);
                    ImgDict[imgUp].gameObject.SetActive(false);

                    // Slides the info panel from its current position back to the rest position
                    // that OnBtnShowUp moved it away from.
                    UIAnimation.Instance.TransfromPosition(imgCarInfoRct, imgCarInfoRct.localPosition, imgCarInfoPos, 0.3f, 0f);
                } else {
                    OnSendMessage(ViewEvent.Back, null);
                }
                break;
            case btnNext:
                OnSendMessage(ViewEvent.Next, null);
                break;
            case btnNextCar:
                OnSendMessage(ViewEvent.NextCar, null);
                break;
            case btnPreCar:
                OnSendMessage(ViewEvent.PreCar, null);
                break;
            case btnBuyCar:
                OnSendMessage(ViewEvent.BuyCar, null);
                break;
            case btnGetFree:
                OnSendMessage(ViewEvent.FreeCoins, null);
                break;
            case btnColorClose:
                OnSendMessage(ViewEvent.ColorRest, null);
                OnBtnShowColor();
                break;
            // The upgrade index sent with the message is fixed per button: 0 speed, 1 brake, 2
            // fuel, 3 acceleration.
            case btnUpSpeed:
                OnSendMessage(ViewEvent.Upgrade, 0);
                break;
            case btnUpBrake:
                OnSendMessage(ViewEvent.Upgrade, 1);
                break;
            case btnUpFuel:
                OnSendMessage(ViewEvent.Upgrade, 2);
                break;
            case btnUpAcc:
                OnSendMessage(ViewEvent.Upgrade, 3);
                break;
            // Hides the car info and keeps Apply disabled until a swatch is picked in SelectColor.
            case btnColor:
                ImgDict[imgCarInfo].gameObject.SetActive(false);
                objUnLocked.gameObject.SetActive(false);
                ButtonDict[btnApplyColor].interactable = false;
                OnSendMessage(ViewEvent.ShowColor, null);
                break;
            case btnUp:
                OnBtnShowUp();
                break;
            case btnColor1:
                // Each swatch sends the colour of its own Image component, so the colours offered
                // are whatever the scene assigns to these buttons.
                SelectColor(ButtonDict[btnColor1].GetComponent<Image>().color);
                break;
            case btnColor2:
                SelectColor(ButtonDict[btnColor2].GetComponent<Image>().color);
                break;
            case btnColor3:
                SelectColor(ButtonDict[btnColor3].GetComponent<Image>().color);
                break;
            case btnColor4:
                SelectColor(ButtonDict[btnColor4].GetComponent<Image>().color);
                break;
            case btnColor5:
                SelectColor(ButtonDict[btnColor5].GetComponent<Image>().color);
                break;
            case btnColor6:
                SelectColor(ButtonDict[btnColor6].GetComponent<Image>().color);
                break;
            case btnColor7:
                SelectColor(ButtonDict[btnColor7].GetComponent<Image>().color);
                break;
            case btnColor8:
                SelectColor(ButtonDict[btnColor8].GetComponent<Image>().color);
                break;
            case btnColor9:
                SelectColor(ButtonDict[btnColor9].GetComponent<Image>().color);
                break;
            case btnColor10:
                SelectColor(ButtonDict[btnColor10].GetComponent<Image>().color);
                break;
            case btnApplyColor:
                OnSendMessage(ViewEvent.ApplyColor, null);
                break;
            case btnRate:
                OnSendMessage(ViewEvent.Rate, null);
                break;
            case btnShare:
                OnSendMessage(ViewEvent.Share, null);
                break;
            case btnRank:
                OnSendMessage(ViewEvent.Rank, null);
                break;
            case btnLevel:
                OnSendMessage(ViewEvent.Level, null);
                break;
            case btnSet:
                OnSendMessage(ViewEvent.Set, null);
                break;
            // Sign buttons carry the slot index. btnSign0 sends the message before closing the
            // sign panel; the others close it first.
            case "btnSign0":
                OnSendMessage(ViewEvent.Sign, 0);
                OnBtnSign();
                break;
            case "btnSign1":
                OnBtnSign();
                OnSendMessage(ViewEvent.Sign, 1);
                break;
            case "btnSign2":
                OnBtnSign();
                OnSendMessage(ViewEvent.Sign, 2);
                break;
            case "btnSign3":
                OnBtnSign();
                OnSendMessage(ViewEvent.Sign, 3);
                break;
            case "btnSign4":
                OnBtnSign();
                OnSendMessage(ViewEvent.Sign, 4);
                break;
            case "btnSignClose":
                OnBtnSign();
                break;
            // The bonus screen swaps with the car slot through ShowBonus, while btnBonusStart only
            // forwards an event.
            case btnBonus:
                ShowBonus(true);
                break;
            case btnBonusBack:
                ShowBonus(false);
                break;
            case btnBonusStart:
                OnSendMessage(ViewEvent.Bonus, null);
                break;
            case btnGame1:
                OnSendMessage(ViewEvent.Game1, null);
                break;
            case btnGame2:
                OnSendMessage(ViewEvent.Game2, null);
                break;
        }
        return true;
    }

    public void UpdatePlayerCoin(int coin) {
        TextDict[txtPlayerCoin].text = coin.ToString();
    }

    /// <summary>
    /// The ticket count is written to two labels, the header one and txtTickets.
    /// </summary>
    public void UpdatePlayerTickets(int tickets) {
        TextDict[txtPlayerTickets].text = tickets.ToString();
        TextDict["txtTickets"].text = tickets.ToString();

    }

    /// <summary>
    /// Replaces the displayed car with a new instance of the prefab at index id in
    /// GameContext.gameContext.prefabs.
    /// </summary>
    public void ShowCar(int id) {
        DestroyCar();

        CurrCarObj = Instantiate(GameContext.gameContext.prefabs[id]);

        // The display copy has its AudioListener disabled and its Rigidbody made kinematic, so it
        // does not capture audio and physics does not move it.
        CurrCarObj.GetComponent<AudioListener>().enabled = false;
        CurrCarObj.GetComponent<Rigidbody>().isKinematic = true;

        // Passing false keeps the prefab's local values rather than its world pose; scale and
        // position are then reset so the car sits exactly at CarPos.
        CurrCarObj.transform.SetParent(CarPos, false);
        CurrCarObj.transform.localScale = Vector3.one;
        CurrCarObj.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// ActiveDown and DisActiveDown only call SetActive when the state actually changes.
    /// </summary>
    public void ActiveDown() {
        if (!CarPos.gameObject.activeSelf) {
            CarPos.gameObject.SetActive(true);
        }
    }

    public void DisActiveDown() {
        if (CarPos.gameObject.activeSelf) {
            CarPos.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fills text and bars from the car's current stats, closes the upgrade and colour overlays,
    /// shows the info panel and applies the car's locked state.
    /// </summary>
    public void UpdateInfo(Car car) {
        UpdateTextCarInfo(car);

        // Each stat is divided by a fixed divisor to give the fraction that Image.fillAmount uses.
        // For example, a CurrentMaxSpeed of 100 gives 100 / 201, about 0.50.
        ImgDict[imgSpeed].fillAmount = car.CurrentMaxSpeed / 201f;
        ImgDict[imgBrake].fillAmount = car.CurrentBrake / 21f;
        ImgDict[imgFuel].fillAmount = car.CurrentFuel / 11f;
        ImgDict[imgAcc].fillAmount = car.CurrentAcc / 10f;

        ImgDict[imgUp].gameObject.SetActive(false);
        ImgDict[imgColor].gameObject.SetActive(false);
        ImgDict[imgCarInfo].gameObject.SetActive(true);

        Lock = car.Locked;

    }

    /// <summary>
    /// Writes every stat label. Stats that have reached their maximum show the Max text instead of
    /// their current value, next value and cost.
    /// </summary>
    public void UpdateTextCarInfo(Car car) {
        TextDict[txtCarCoin].text = car.price.ToString();

        TextDict[txtMaxSpeed].text = car.CurrentMaxSpeed.ToString();
        TextDict[txtMaxFuel].text = car.CurrentFuel.ToString();
        TextDict[txtBrake].text = car.CurrentBrake.ToString();
        TextDict[txtAcc].text = car.CurrentAcc.ToString();


        // Levels are stored from zero and shown from one, so a SpeedLevel of 0 displays as "1".
        TextDict[txtLevelSpeed].text = (car.SpeedLevel + 1).ToString();
        TextDict[txtLevelBrake].text = (car.BrakeLevel + 1).ToString();
        TextDict[txtLevelFuel].text = (car.FuelLevel + 1).ToString();
        TextDict[txtLevelAcc].text = (car.AccLevel + 1).ToString();

        if (!car.SpeedMax) {
            TextDict[txtCurrentSpeed].text = car.CurrentMaxSpeed.ToString();
            TextDict[txtNextSpeed].text = car.NextMaxSpeed.ToString();
            TextDict[txtSpeedUpCoins].text = car.NextSpeedCoins.ToString();
        } else {
            TextDict[txtCurrentSpeed].text = Max;
            TextDict[txtNextSpeed].text = Max;
            TextDict[txtSpeedUpCoins].text = Max;
        }

        if (!car.BrakeMax) {
            TextDict[txtCurrentBrake].text = car.CurrentBrake.ToString();
            TextDict[txtNextBrake].text = car.NextBrake.ToString();
            TextDict[txtBrakeUpCoins].text = car.NextBrakeCoins.ToString();
        } else {
            TextDict[txtCurrentBrake].text = Max;
            TextDict[txtNextBrake].text = Max;
            TextDict[txtBrakeUpCoins].text = Max;
        }

        if (!car.FuelMax) {
            TextDict[txtCurrentFuel].text = car.CurrentFuel.ToString();
            TextDict[txtNextFuel].text = car.NextFuel.ToString();
            TextDict[txtFuelUpCoins].text = car.NextFuelCoins.ToString();
        } else {
            TextDict[txtCurrentFuel].text = Max;
            TextDict[txtNextFuel].text = Max;
            TextDict[txtFuelUpCoins].text = Max;
        }

        if (!car.AccMax) {
            TextDict[txtCurrentAcc].text = car.CurrentAcc.ToString();
            TextDict[txtNextAcc].text = car.NextAcc.ToString();
            TextDict[txtAccUpCoins].text = car.NextAccCoins.ToString();
        } else {
            TextDict[txtCurrentAcc].text = Max;
            TextDict[txtNextAcc].text = Max;
            TextDict[txtAccUpCoins].text = Max;
        }

    }

    /// <summary>
    /// Clears the reference after Destroy, so a later ShowCar or HidePanel skips the destroy.
    /// </summary>
    public void DestroyCar() {
        if (null != CurrCarObj) {
            Destroy(CurrCarObj);
            CurrCarObj = null;
        }
    }

    /// <summary>
    /// Showing the panel only re-enables the car slot; a car appears only after ShowCar is called.
    /// </summary>
    public override void ShowPanel() {
        base.ShowPanel();
        ActiveDown();
    }

    /// <summary>
    /// The car is destroyed and its slot hidden before the base class hides the panel.
    /// </summary>
    public override void HidePanel() {
        DestroyCar();
        DisActiveDown();
        base.HidePanel();
    }

    /// <summary>
    /// Toggles the upgrade panel. Opening it slides the panel up from 200 units below, hides the
    /// car-cycling buttons and moves the info panel to imgCarInfoPos2. Closing it through here only
    /// hides the panel; the back button's path is the one that restores the buttons and the info
    /// position.
    /// </summary>
    void OnBtnShowUp() {
        if (ImgDict[imgUp].gameObject.activeSelf) {
            ImgDict[imgUp].gameObject.SetActive(false);
        } else {
            ImgDict[imgUp].gameObject.SetActive(true);

            imgUpRct.localPosition = new Vector3(imgUpPos.x, imgUpPos.y - 200, imgUpPos.z);
            UIAnimation.Instance.TransfromPosition(imgUpRct, imgUpRct.localPosition, imgUpPos, 0.3f, 0f);


            ButtonDict[btnPreCar].gameObject.SetActive(false);
            ButtonDict[btnNextCar].gameObject.SetActive(false);


            UIAnimation.Instance.TransfromPosition(imgCarInfoRct, imgCarInfoRct.localPosition, imgCarInfoPos2, 0.3f, 0f);
        }
    }

    /// <summary>
    /// Toggles the colour panel, and disables Apply each time the panel opens.
    /// </summary>
    public void OnBtnShowColor() {
        if (ImgDict[imgColor].gameObject.activeSelf) {
            ImgDict[imgColor].gameObject.SetActive(false);
        } else {
            ImgDict[imgColor].gameObject.SetActive(true);
            ButtonDict[btnApplyColor].interactable = false;

        }
    }
    /// <summary>
    /// Closes the sign-in overlay, shows the car slot again and stops any coroutine started under
    /// the name UpdateSignTime.
    /// </summary>
    public void OnBtnSign() {
        CarPos.gameObject.SetActive(true);
        ImgDict["imgSign"].gameObject.SetActive(false);

        StopCoroutine("UpdateSignTime");
    }


    /// <summary>
    /// num is the count of slots already claimed. Slots below num show their claimed image; the
    /// rest show their countdown text. Every button starts hidden, and only slot 0 is enabled
    /// immediately when num is 0.
    /// </summary>
    public void ShowSign(int num, bool b, DateTime last) {
        CarPos.gameObject.SetActive(false);
        ImgDict["imgSign"].gameObject.SetActive(true);

        for (int i = 0; i < 4; i++) {
            ButtonDict["btnSign" + i].gameObject.SetActive(false);
            TextDict["txtSign" + i].gameObject.SetActive(false);

            if (i < num) {
                ImgDict["imgGetSign" + i].gameObject.SetActive(true);

            } else {
                TextDict["txtSign" + i].gameObject.SetActive(true);
            }
        }

        if (num == 0) {
            ButtonDict["btnSign" + 0].gameObject.SetActive(true);
        }

        CalculateTime(last, num);

    }
    /// <summary>
    /// 计算剩余时间
    /// </summary>
    public void CalculateTime(DateTime last, int num) {
        // With more than 3 claimed slots, the method returns without touching dayNum or the timer.
        if (num > 3) {
            return;
        }
        dayNum = num;
        now = DateTime.Now;
        // A full day or more since last enables the button for slot num. Otherwise h, m and s
        // become the time left until last's clock time on the following day.
        if ((now - last).Days >= 1) {
            ButtonDict["btnSign" + num].gameObject.SetActive(true);
        } else {

            // For example, last 10:30:00 and now 14:45:10 give h = 24 - 14 + 10 = 20. The minute
            // borrow then gives m = 45 and h = 19, and the second borrow gives s = 50 and m = 44,
            // so the result is 19:44:50.
            if (now.Hour > last.Hour) {
                h = 24 - now.Hour + last.Hour;
            } else if (now.Hour < last.Hour) {
                h = last.Hour - now.Hour;
            } else {
                // When the hour is the same, a full 24 hours remains if now's minute:second is not
                // earlier than last's; otherwise only minutes are left.
                h = now.Minute * 60 + now.Second >= last.Minute * 60 + last.Second ? 24 : 0;
            }

            // When now's minutes are past last's, one hour is borrowed. The seconds step below
            // borrows a minute the same way, wrapping m from -1 to 59.
            if (now.Minute > last.Minute) {
                m = 60 - now.Minute + last.Minute;
                h--;
            } else {
                m = last.Minute - now.Minute;
            }

            if (now.Second > last.Second) {
                s = 60 - now.Second + last.Second;
                m--;
                if (m < 0) {
                    m = 59;
                    h--;
                }

            } else {
                s = last.Second - now.Second;
            }
        }
    }

    /// <summary>
    /// Runs until stopped, redrawing every waiting slot once per second and then decrementing s,
    /// borrowing from m and h.
    /// </summary>
    public IEnumerator UpdateSignTime() {
        while (true) {
            for (int i = dayNum; i < 4; i++) {
                // Later slots are offset by whole days. With dayNum 1 and 05:03:07 left, slot 1
                // shows "05:03:07", slot 2 "29:03:07" and slot 3 "53:03:07".
                TextDict["txtSign" + i].text = (24 * (i - dayNum) + h).ToString("00") + ":" + m.ToString("00") + ":" + s.ToString("00");
            }
            s--;

            if (s < 0) {
                s = 59;
                m--;
                if (m < 0) {
                    m = 59;
                    h--;
                    // Once h goes below zero, the slot dayNum button is shown and the countdown
                    // texts up to and including that slot are hidden.
                    if (h < 0) {
                        if (dayNum < 4) {
                            ButtonDict["btnSign" + dayNum].gameObject.SetActive(true);
                            for (int i = 0; i <= dayNum; i++) {
                                TextDict["txtSign" + i].gameObject.SetActive(false);
                            }
                        }
                    }
                }
            }
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// Picking any swatch enables Apply and forwards the colour, so the presenter can preview it
    /// before ApplyColor is sent.
    /// </summary>
    void SelectColor(Color selectedColor) {
        ButtonDict[btnApplyColor].interactable = true;
        OnSendMessage(ViewEvent.ChangeColor, selectedColor);
    }

    /// <summary>
    /// The car slot and the bonus panel are always set to opposite states.
    /// </summary>
    void ShowBonus(bool isShow) {
        if (isShow) {
            CarPos.gameObject.SetActive(false);
            ImgDict["imgBonus"].gameObject.SetActive(true);
        } else {
            CarPos.gameObject.SetActive(true);
            ImgDict["imgBonus"].gameObject.SetActive(false);
        }
    }
}
