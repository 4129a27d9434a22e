// The engine's part, done in code: builds the objects that the game's scenes hold (the scenes are not
// written), wired as the inspector would, and runs Start, Update, taps and editor menu items.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Keeps a handle on each main component that Build creates, so that Report can read their state
/// after taps and frames.
/// </summary>
public class GameScene
{
    public Main main;
    public LevelTimeManager levelTimeManager;
    public BoatUnlockPrices prices;
    public Dialog dialog;
    public GameObject storePanel;
    public GameCoins gameCoins;
    public ZallalinSDKManager sdk;
    public GarageControl garage;
    public FreeModeControl freeMode;
    public FreeModePauseMenu pauseMenu;
    public IsLandsMaker isLandsMaker;
    public IsLandsLoader isLandsLoader;
    public ObjectLayout layout;

    /// <summary>
    /// Makes a new object and adds one component. AddComponent runs that component's Awake at once,
    /// so singletons such as Dialog._dialog are set by the time this returns.
    /// </summary>
    static T Add<T>(string name, Component parent = null) where T : Component, new()
    {
        return Make(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// A null parent leaves the object at the scene root. An object made inactive gets no Start or
    /// Update from Broadcast and cannot be tapped through Click.
    /// </summary>
    static GameObject Make(string name, Component parent = null, bool active = true)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.parent = parent?.transform;
        gameObject.SetActive(active);
        return gameObject;
    }

    /// <summary>
    /// The listener hands the tapped Button to onTap, which lets a shared handler such as
    /// Dialog.CloseDialog tell the yes button from the no button. The Image lets the later
    /// GetComponent&lt;Image&gt; calls for play, previous and next find one.
    /// </summary>
    static Button Tap(string name, Component parent, Action<Button> onTap)
    {
        Button button = Add<Button>(name, parent);
        button.onClick.AddListener(() => onTap(button));
        button.gameObject.AddComponent<Image>();
        return button;
    }

    /// <summary>
    /// Builds the scene from the saved game; AddComponent runs Awake, then Start runs.
    /// </summary>
    public static GameScene Build()
    {
        // Loading empties the list of root objects, so it must come before anything is built;
        // objects made earlier would drop out of Find and Broadcast.
        SceneManager.LoadScene("garage");
        // Time.timeScale is static and a shown pause menu sets it to 0, so it is put back to 1 for
        // a fresh build.
        Time.timeScale = 1;
        GameScene scene = new GameScene();
        scene.main = Add<Main>("Main");
        LevelTimeManager levelTimeManager = scene.levelTimeManager = Add<LevelTimeManager>("LevelTimeManager");
        levelTimeManager.speedMaxValue = 200;
        levelTimeManager.handlingMaxValue = 10;
        BoatUnlockPrices prices = scene.prices = Add<BoatUnlockPrices>("BoatUnlockPrices");
        // These arrays are indexed by craft. Craft 0 starts unlocked at no cost. Crafts 1 and 2
        // cost 5000 or 25000 coins, or 0.99 or 1.99 through the store goods craft1 and craft2.
        prices.boatUnlockFlag = new[] { true, false, false };
        prices.boatUnlockCoins = new[] { 0, 5000, 25000 };
        prices.priceUnlock = new[] { 0f, 0.99f, 1.99f };
        prices.priceGoodId = new[] { "", "craft1", "craft2" };

        Dialog dialog = scene.dialog = Add<Dialog>("Dialog");
        // The panel starts inactive, so Report shows the dialog as closed. Its buttons are
        // children of the panel, so they refuse taps until ShowDialog opens it.
        dialog.panel = Make("DialogPanel", dialog, false);
        dialog.messageText = Add<Text>("Message", dialog.panel.transform);
        // Both buttons close the dialog; CloseDialog runs the stored callback only when it is
        // passed the yes button.
        dialog.yesButton = Tap("yes", dialog.panel.transform, dialog.CloseDialog);
        dialog.noButton = Tap("no", dialog.panel.transform, dialog.CloseDialog);
        // The warning line sits outside the panel, so it can show while the dialog is closed.
        dialog.warningText = Add<Text>("Warning", dialog);
        dialog.warningText.gameObject.SetActive(false);
        scene.storePanel = Make("StorePanel", null, false);
        Add<StoreControl>("StoreControl").storePanel = scene.storePanel;
        scene.gameCoins = Add<GameCoins>("GameCoins");
        scene.gameCoins.addCoinButton = Make("addcoin", scene.gameCoins);
        scene.sdk = Add<ZallalinSDKManager>("ZallalinSDKManager");

        GarageControl garage = scene.garage = Add<GarageControl>("Garage");
        garage.disableColor = new Color(0.5f, 0.5f, 0.5f);
        garage.enableColor = garage.removeAdsButtonEnableColor = new Color(1, 1, 1);
        garage.removeAdsButtonDisableColor = garage.disableColor;
        // The scroll panel's own transform serves as the info panel. The cast succeeds because
        // every object in this stub gets a RectTransform.
        garage.scrollInfo = Add<ScrollInfo>("InfoPanel", garage);
        garage.infoPanel = garage.scrollInfo.transform as RectTransform;
        garage.lockedRectTransform = Make("LockedLayout", garage).transform as RectTransform;
        garage.unlockRectTransform = Make("UnlockedLayout", garage).transform as RectTransform;
        garage.boatList = new CarSelectItem[3];
        for (int i = 0; i < 3; i++)
        {
            CarSelectItem craft = garage.boatList[i] = Add<CarSelectItem>("Craft" + i, garage);
            // Speeds are 120, 160 and 200, and handling is 8, 6 and 4. Divided by the maxima 200
            // and 10, as FreshData does, craft 0 fills 0.6 and 0.8 and craft 2 fills 1 and 0.4.
            craft.speed = 120 + 40 * i;
            craft.handling = 8 - 2 * i;
            BoatPainter painter = craft.boatPainter = craft.gameObject.AddComponent<BoatPainter>();
            painter.boatIndex = i;
            painter.bodyRenderer = craft.gameObject.AddComponent<Renderer>();
            // Each craft has three colours: the first is unlocked for free, and the others cost
            // 1000 and 2000 coins.
            painter.boatColors = new[] { new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1) };
            painter.boatColorsUnlockCost = new[] { 0, 1000, 2000 };
            painter.boatColorsUnlockFlag = new[] { true, false, false };
        }
        garage.preBoatButton = Tap("previous", garage, button => garage.PreBoat());
        garage.preBoatButtonImage = garage.preBoatButton.GetComponent<Image>();
        garage.nextBoatButton = Tap("next", garage, button => garage.NextBoat());
        garage.nextBoatButtonImage = garage.nextBoatButton.GetComponent<Image>();
        garage.maxSpeedSlot = Add<Image>("SpeedBar", garage);
        garage.handlingSlot = Add<Image>("HandlingBar", garage);
        garage.bodyColorSound = Add<AudioSource>("BodyColorSound", garage);
        garage.menuClickSound = Add<AudioSource>("MenuClickSound", garage);
        garage.colorSelectButtonParent = Make("ColorButtons", garage).transform;
        garage.colorUnlockButtonParent = Make("ColorLocks", garage).transform;
        // Each of three slots gets a colour button and an unlock button. All of them are named
        // button, so Click with that name reaches only one of them.
        for (int i = 0; i < 3; i++)
        {
            Tap("button", Make("Slot" + i, garage.colorSelectButtonParent).transform, garage.OnColorIndex);
            // The Cost text sits under the unlock button, and Report reads each lock's price from
            // there through GetComponentInChildren<Text>.
            Add<Text>("Cost", Tap("button", Make("Slot" + i, garage.colorUnlockButtonParent).transform, garage.OnColorlockClick));
        }
        garage.GetColorButtons();
        garage.playButton = Tap("play", garage, button => garage.OnPlay());
        garage.playButtonImage = garage.playButton.GetComponent<Image>();
        Tap("back", garage, button => garage.GoBack());
        Tap("store", garage, button => garage.OnStore());
        garage.lockButtonsPanel = Make("LockButtons", garage);
        garage.boatCoinUnlock = Tap("unlock", garage.lockButtonsPanel.transform, garage.OnBoatUnlockClick);
        ImageNumberFont coinCount = garage.unlockCoinCountText = Add<ImageNumberFont>("CoinCount", garage.boatCoinUnlock);
        // The digit sprites are named 0 to 9, so Report can read the shown number back from the
        // active images' sprite names. For example, 25000 set through SetText shows five images
        // named 2, 5, 0, 0 and 0 and hides the sixth.
        coinCount.digitSprites = Enumerable.Range(0, 10).Select(digit => new Sprite { name = digit.ToString() }).ToArray();
        coinCount.digitImages = Enumerable.Range(0, 6).Select(i => Add<Image>("Digit", coinCount)).ToArray();
        // The listener reads garage.boatUnlockStoreItem when tapped, not when wired, because the
        // field gets its StoreItem only after this same statement's AddComponent returns.
        StoreItem storeItem = garage.boatUnlockStoreItem = Tap("storeitem", garage.lockButtonsPanel.transform, button => garage.boatUnlockStoreItem.OnBuy(button)).gameObject.AddComponent<StoreItem>();
        garage.boatUnlockStoreItemPrice = Add<Text>("Price", storeItem);

        // As with the store item, the lambda looks up scene.freeMode at tap time. The button and
        // the FreeModeControl share one root object, so GetComponent on it finds the button.
        FreeModeControl freeMode = scene.freeMode = Tap("freemode", null, button => scene.freeMode.OnFreeMode(button)).gameObject.AddComponent<FreeModeControl>();
        freeMode.freeModeButton = freeMode.GetComponent<Button>();
        freeMode.lockImages = Make("LockImages", freeMode);
        freeMode.freeModeText = Add<Image>("FreeModeText", freeMode);
        freeMode.coinText = Add<Text>("FreeModeCoins", freeMode);
        freeMode.normalXPosition = -30;
        freeMode.tweenIntervalRandom = new Vector2(2, 5);

        FreeModePauseMenu pauseMenu = scene.pauseMenu = Add<FreeModePauseMenu>("pause");
        // The menu starts inactive, so Report shows it as hidden; the high-score table lives
        // inside it.
        pauseMenu.menu = Make("PauseMenu", pauseMenu, false);
        HighScore highScore = pauseMenu.winHighScore = Add<HighScore>("HighScore", pauseMenu.menu.transform);
        // Creates rows Rank1 to Rank3. HighScore.Show fills row i from the score saved for rank i
        // + 1.
        highScore.scoreRows = Enumerable.Range(1, 3).Select(rank => Add<Text>("Rank" + rank, highScore)).ToArray();
        // normalColor keeps its default value, which differs from this colour, so Report can mark
        // the new-record row by comparing colours.
        highScore.newRecordColor = new Color(1, 0.8f, 0);

        IsLandsLoader loader = scene.isLandsLoader = Add<IsLandsLoader>("IsLandsLoader");
        // In this stub, Resources.Load gives blank objects named Island1 and Island2 that are not
        // in the scene.
        loader.isLandPrefabs = new[] { (GameObject)Resources.Load("Island1"), (GameObject)Resources.Load("Island2") };
        IsLandsMaker maker = scene.isLandsMaker = Add<IsLandsMaker>("Islands");
        maker.isLandsLoader = loader;
        maker.isLandList.Add(new IslandConfigure { islandPrefab = loader.GetIsLandPrefab("Island1"), targetPosition = new Vector3(10, 0, 5), targetRotation = new Vector3(0, 90, 0), targetScale = new Vector3(2, 2, 2) });
        maker.isLandList.Add(new IslandConfigure { islandPrefab = loader.GetIsLandPrefab("Island2"), targetPosition = new Vector3(-8, 1, 20) });
        Add<LevelPrefabMaker>("LevelPrefabMaker");

        ObjectLayout layout = scene.layout = Add<ObjectLayout>("Layout");
        // The interval uses a different size on each axis, so each coordinate in Report's layout
        // line can be told apart.
        layout.horizontalEachCount = layout.verticalEachCount = 2;
        layout.interval = new Vector3(1, 10, 100);
        // The children are made out of name order, as E B D A C; Report lists sortedObjectList
        // with each item's position.
        foreach (string name in new[] { "E", "B", "D", "A", "C" })
        {
            Make(name, layout);
        }

        // Start goes out only after every field is wired, since Awake already ran inside each Add.
        // Objects that are still inactive, such as the dialog panel, the store panel and the pause
        // menu, get no Start here.
        Broadcast("Start");
        return scene;
    }

    // Unity calls Start and Update on active objects only.
    static void Broadcast(string methodName)
    {
        // The array is taken before any call, so objects created during this pass wait for the
        // next one. The array includes inactive objects, hence the check below.
        foreach (Transform transform in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            if (transform.gameObject.activeInHierarchy)
            {
                // SendMessage reaches every component on the object that has a parameterless
                // method of that name.
                transform.gameObject.SendMessage(methodName);
            }
        }
    }

    public void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            // Each frame lasts timeScale / 60 seconds. At scale 1, about 120 frames use up
            // Dialog's 2-second warning; at scale 0, while paused, timers stand still.
            Time.deltaTime = Time.timeScale / 60f;
            Broadcast("Update");
        }
    }

    /// <summary>
    /// Searches depth-first from the roots and returns the first match, or null when none matches.
    /// With duplicate names such as button, Slot0 or Digit, only the first is reached.
    /// </summary>
    public static GameObject Find(string name)
    {
        return UnityEngine.Object.FindObjectsOfType<Transform>().FirstOrDefault(transform => transform.name == name)?.gameObject;
    }

    /// <summary>
    /// A tap, as the event system gives it: only an active object's enabled Button takes it.
    /// </summary>
    public string Click(string name)
    {
        Button button = Find(name)?.GetComponent<Button>();
        // A disabled Button, or one under an inactive parent such as the closed dialog's yes
        // button, gives the message instead of running its listeners.
        if (button == null || !button.enabled || !button.gameObject.activeInHierarchy)
        {
            return "nothing to tap named " + name;
        }
        button.onClick.Invoke();
        // Null means the tap went through; Program prints a result only when it is not null.
        return null;
    }

    /// <summary>
    /// Runs the first method whose ContextMenu item equals item, looking only at components on the
    /// named object itself. The method must take no parameters, since it is invoked with none.
    /// Returns null on success, or a message when the object or the item is not found.
    /// </summary>
    public string Menu(string name, string item)
    {
        GameObject target = Find(name);
        // GetComponentsInChildren also returns children's components, so the Where keeps only the
        // target's own. A missing target gives an empty sequence and falls through to the message.
        foreach (MonoBehaviour component in target?.GetComponentsInChildren<MonoBehaviour>().Where(component => component.gameObject == target) ?? new MonoBehaviour[0])
        {
            // Private instance methods count as well as public ones.
            MethodInfo method = component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(candidate => candidate.GetCustomAttribute<ContextMenuAttribute>()?.menuItem == item);
            if (method != null)
            {
                method.Invoke(component, null);
                return null;
            }
        }
        return "no menu item " + item + " on " + name;
    }

    static string OnOff(bool flag)
    {
        return flag ? "on" : "off";
    }

    /// <summary>
    /// What a player sees, one line a thing.
    /// </summary>
    public Dictionary<string, string> Report()
    {
        // The index goes into the craft arrays unchecked, so it must lie within 0 to 2 here.
        int index = garage.currentBoatIndex;
        // Only active digit images are read, since ImageNumberFont hides those past the number's
        // length.
        string digits = string.Concat(garage.unlockCoinCountText.digitImages.Where(image => image.gameObject.activeSelf).Select(image => image.sprite?.name));
        // Builds a new dictionary from live state on each call. Program compares it with the last
        // values and prints only the entries that changed.
        return new Dictionary<string, string>
        {
            ["scene"] = SceneManager.GetActiveScene().name,
            ["coins"] = PlayerPrefs.GetInt(PlayPrefKeys.gameCoins, 0).ToString(),
            ["craft"] = index + (prices.boatUnlockFlag[index] ? " unlocked" : " locked, " + digits + " coins or " + garage.boatUnlockStoreItemPrice.text)
                + ", colour " + garage.boatList[index].boatPainter.currentColorIndex + ", speed " + garage.maxSpeedSlot.fillAmount + ", handling " + garage.handlingSlot.fillAmount,
            ["buttons"] = "play " + OnOff(garage.playButton.enabled) + ", previous " + OnOff(garage.preBoatButton.enabled) + ", next " + OnOff(garage.nextBoatButton.enabled),
            ["colour locks"] = string.Join(" ", garage.boatColorUnlock.Where(button => button.gameObject.activeSelf).Select(button => button.name + " " + button.GetComponentInChildren<Text>().text)),
            ["free mode"] = freeMode.hasUnlock ? "unlocked" : "locked, " + freeMode.coinText.text + " coins" + (DOTween.TweensByTarget(freeMode.transform).Count > 0 ? ", pulsing" : ""),
            ["dialog"] = dialog.panel.activeSelf ? dialog.messageText.text.Replace("\n", " ") : "closed",
            ["warning"] = dialog.warningText.gameObject.activeSelf ? dialog.warningText.text : "none",
            ["store"] = OnOff(storePanel.activeSelf),
            ["add coin"] = OnOff(gameCoins.addCoinButton.activeSelf),
            ["info scroll"] = OnOff(garage.scrollInfo.scrolling),
            ["time scale"] = Time.timeScale.ToString(),
            ["pause menu"] = !pauseMenu.menu.activeSelf ? "hidden" : string.Join(", ", pauseMenu.winHighScore.scoreRows
                .Select(row => row.text + (row.color == pauseMenu.winHighScore.newRecordColor ? " (new record)" : ""))),
            ["islands"] = string.Join(", ", isLandsMaker.GetComponentsInChildren<Transform>().Skip(1).Select(island => island.name + " at " + island.localPosition)),
            ["UI"] = Find("UI(Clone)") != null ? "loaded" : "none",
            ["layout"] = string.Join(", ", layout.sortedObjectList.Select(item => item == null ? "null" : item.name + " " + item.transform.localPosition)),
        };
    }
}
