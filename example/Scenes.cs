// The host's part: builds each scene's objects as the scene files would hold them.
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes {
    /// <summary>
    /// This counter is shared by every scene built and is never reset, so each Child ever made gets
    /// a distinct x: 10, 20, 30 and so on.
    /// </summary>
    static int position;

    public static void Register() {
        SceneManager.builders["Menu"] = Menu;
        // All three race scenes use the same builder; MapManager's map n loads "Play" + n.
        for (int i = 0; i < 3; i++) {
            SceneManager.builders["Play" + i] = Play;
        }
    }

    static void Menu() {
        // Each scene builds its own SoundManager and UIAnimation.
        new GameObject("SoundManager").AddComponent<SoundManager>();
        new GameObject("UIAnimation").AddComponent<UIAnimation>();
        GameObject context = new GameObject("GameContext");
        GameObject[] models = new GameObject[3];
        // There is one model per car id, and each gets a PlayShare with its own new Material.
        for (int i = 0; i < models.Length; i++) {
            models[i] = Child(context, "Car" + i);
            models[i].AddComponent<AudioListener>();
            models[i].AddComponent<Rigidbody>();
            models[i].AddComponent<PlayShare>().bodyMaterial = new Material();
        }
        context.AddComponent<GameContext>().prefabs = models;
        // CarPos stays empty here; CarsView receives its transform below.
        GameObject carPos = new GameObject("CarPos");

        // Panels in drawing order, the last on top.
        GameObject menu = Panel("MenuView", "btnNext btnExit btnMoreGame btnRate btnShare btnRank btnLevel btnSet btnGetFree btnGame1 btnGame2");
        GameObject cars = Panel("CarsView", "txtPlayerCoin txtPlayerTickets btnBack btnNext btnNextCar btnPreCar btnGetFree btnRate btnShare btnRank btnLevel btnSet btnBonus btnGame1 btnGame2 imgCarInfoPos"
            + " imgCarInfo[txtCarCoin txtMaxSpeed txtBrake txtMaxFuel txtAcc txtLevelSpeed txtLevelBrake txtLevelFuel txtLevelAcc imgSpeed imgBrake imgFuel imgAcc]"
            + " btnUp btnColor objLock~[btnBuyCar] objUnLocked[imgUnLocked]"
            + " imgUp~[btnUpSpeed txtCurrentSpeed txtNextSpeed txtSpeedUpCoins btnUpBrake txtCurrentBrake txtNextBrake txtBrakeUpCoins"
            + " btnUpFuel txtCurrentFuel txtNextFuel txtFuelUpCoins btnUpAcc txtCurrentAcc txtNextAcc txtAccUpCoins]"
            + " imgColor~[btnColor1 btnColor2 btnColor3 btnColor4 btnColor5 btnColor6 btnColor7 btnColor8 btnColor9 btnColor10 btnApplyColor btnColorClose]"
            + " imgBonus~[txtTickets btnBonusStart btnBonusBack]"
            + " imgSign~[btnSign0 txtSign0 imgGetSign0~ btnSign1 txtSign1 imgGetSign1~ btnSign2 txtSign2 imgGetSign2~ btnSign3 txtSign3 imgGetSign3~ btnSignClose]");
        GameObject map = Panel("MapView", "txtPlayerCoin txtPlayerTickets btnBack btnGetFree btnGame1 btnGame2"
            + " imgScene[btnMap0 btnMap1 btnMap2 imgLock0[btnLock0 txtPrice0] imgLock1[btnLock1 txtPrice1] imgLock2[btnLock2 txtPrice2] imgMapBg btnNext]"
            + " imgType~[btnType0 btnType1 btnType2 btnType3 txtScore0 txtScore1 txtScore2 imgMapBg2 btnStart] load~[txtLoading=Loading...]");
        GameObject popularize = Panel("PopularizeView", "btnDownload btnClose");
        GameObject share = Panel("ShareView", "btnShare btnClose imgMore~[btnGame1 btnGame2]");
        GameObject set = Panel("SetView", "btnMusic txtMusic btnSound txtSound btnClose");
        GameObject tip = Panel("TipView", "txtTip");

        // Ten colours fill btnColor1 to btnColor10; palette index i goes to button i + 1.
        Color[] palette = { new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1), new Color(1, 1, 0), new Color(0, 1, 1),
            new Color(1, 0, 1), new Color(0, 0, 0), new Color(0.5f, 0.5f, 0.5f), new Color(1, 0.5f, 0), new Color(0.5f, 0, 1) };
        for (int i = 0; i < palette.Length; i++) {
            // Find also searches inactive children, which is needed because imgColor starts
            // hidden.
            Find(cars, "btnColor" + (i + 1)).GetComponent<Image>().color = palette[i];
        }

        // The menu view is added last, so that its presenter starts last.
        CarsView carsView = cars.AddComponent<CarsView>();
        // CarPos, objLock and objUnLocked are private fields on CarsView, so they are set by
        // reflection rather than by assignment.
        Serialize(carsView, "CarPos", carPos.transform);
        Serialize(carsView, "objLock", Find(cars, "objLock"));
        Serialize(carsView, "objUnLocked", Find(cars, "objUnLocked"));
        carsView.bonus = Find(cars, "imgBonus").AddComponent<Bonus>();
        // The load object was built hidden with "~", so the loading screen starts off.
        map.AddComponent<MapView>().load = Find(map, "load");
        share.AddComponent<ShareView>();
        set.AddComponent<SetView>();
        popularize.AddComponent<PopularizeView>();
        tip.AddComponent<TipView>();
        menu.AddComponent<MenuView>();
    }

    static void Play() {
        new GameObject("SoundManager").AddComponent<SoundManager>();
        new GameObject("UIAnimation").AddComponent<UIAnimation>();
        GameObject player = new GameObject("Player");
        Child(player, "Full").SetActive(false);
        Child(player, "Camera0");
        Child(player, "Camera1");
        new GameObject("Main Camera");

        Panel("GameView", "btnSteerLeft btnSteerRight btnThrottleW btnBrakeW btnThrottleG btnBrakeG btnThrottleA btnBrakeA btnFull imgFull btnHorn btnCamera btnPause")
            .AddComponent<GameView>();
        Panel("GameInfoView", "txtScore txtPassScore txtCurrentSpeed txtCurrentGear txtDis imgTime[imgTimeBg txtTime] imgHighSpeed~[txtHighSpeed]")
            .AddComponent<GameInfoView>();
        GameObject over = Panel("OverView", "txtScore txtCoins txtHighScore txtDis txtMiss txtHighSpeed btnRestart btnGetFree btnRank btnAchievement"
            + " btnRate btnShare btnGame1 btnGame2 btnGame3 load~[txtLoading=Loading...]");
        over.AddComponent<OverView>().load = Find(over, "load");
        Panel("PauseView", "btnResume btnHome").AddComponent<PauseView>();
        Panel("TipView", "txtTip").AddComponent<TipView>();
    }

    // A panel's children from a list of names: "name[children]", "name~" starts hidden, "txtName=text".
    // The prefix gives the kind: btn a Button with its Image, img an Image, txt a Text, anything else a plain object.
    static GameObject Panel(string name, string children) {
        GameObject panel = new GameObject(name);
        // The regex splits into "[", "]" and runs of other non-space characters. Example:
        // "imgLock0[btnLock0 txtPrice0]" becomes imgLock0, [, btnLock0, txtPrice0, ]. A
        // "txtName=text" value therefore cannot hold spaces.
        string[] tokens = Regex.Matches(children, @"\[|\]|[^\s\[\]]+").Select(m => m.Value).ToArray();
        Build(panel, tokens, 0);
        return panel;
    }

    /// <summary>
    /// Build returns the index of the "]" that ends its level, or tokens.Length. The caller's i++
    /// then steps past that bracket. A "[" attaches the names that follow it to the object made
    /// just before it, so a "[" must come after a name.
    /// </summary>
    static int Build(GameObject parent, string[] tokens, int i) {
        GameObject last = null;
        while (i < tokens.Length && tokens[i] != "]") {
            if (tokens[i] == "[") {
                i = Build(last, tokens, i + 1);
            } else {
                // Example: "imgGetSign0~" becomes name imgGetSign0 and starts hidden.
                // "txtLoading=Loading..." becomes name txtLoading with text "Loading...".
                string[] nameText = tokens[i].TrimEnd('~').Split('=');
                last = Child(parent, nameText[0]);
                if (nameText[0].StartsWith("btn")) {
                    last.AddComponent<Image>();
                    last.AddComponent<Button>();
                } else if (nameText[0].StartsWith("img")) {
                    last.AddComponent<Image>();
                } else if (nameText[0].StartsWith("txt")) {
                    // A txt name without "=" gets an empty text.
                    last.AddComponent<Text>().text = nameText.Length > 1 ? nameText[1] : "";
                }
                // Hiding a parent, as in "load~[...]", leaves its children active in themselves
                // but not in the hierarchy.
                last.SetActive(!tokens[i].EndsWith("~"));
            }
            i++;
        }
        return i;
    }

    // Each object gets a place of its own on the screen.
    static GameObject Child(GameObject parent, string name) {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        // Pre-increment makes the first position 10. Because positions are unique, Host.Screen can
        // use an equal position to tell that a frame was moved onto a button.
        child.transform.localPosition = new Vector3(++position * 10, 0, 0);
        return child;
    }

    static GameObject Find(GameObject panel, string name) {
        // Inactive children are included. First throws when no object has that name.
        return panel.GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject;
    }

    // As Unity's serializer sets a scene's [SerializeField] fields.
    static void Serialize(object target, string field, object value) {
        // Only non-public instance fields declared on the target's own type are found; a missing
        // field makes GetField return null and SetValue throw.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
