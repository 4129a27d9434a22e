/*
 * Tests that drive a built game scene as a player would, through clicks, context-menu calls and
 * frame steps, then check saved PlayerPrefs values, UI state and the active scene. Each test
 * starts from Scene(), which clears PlayerPrefs, seeds a coin balance and builds the scene.
 * Calling GameScene.Build again in the same test checks that choices survive a reload. Tests run
 * one at a time because the scene's singletons and PlayerPrefs are shared statics.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The game keeps singletons and PlayerPrefs in statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    /// <summary>
    /// PlayerPrefs are wiped and seeded before Build so the new scene starts from that saved state
    /// rather than one left by an earlier test.
    /// </summary>
    static GameScene Scene(int coins = 0)
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt(PlayPrefKeys.gameCoins, coins);
        return GameScene.Build();
    }

    /// <summary>
    /// Reads the balance as saved rather than as shown; PlayerPrefs.GetInt gives 0 when the key is
    /// missing.
    /// </summary>
    static int Coins()
    {
        return PlayerPrefs.GetInt(PlayPrefKeys.gameCoins);
    }

    /// <summary>
    /// Reads the live material colour of the craft at this index in the garage list, which is what
    /// the colour buttons change.
    /// </summary>
    static Color BodyColour(GameScene scene, int craft)
    {
        return scene.garage.boatList[craft].boatPainter.bodyRenderer.material.color;
    }

    [Fact]
    public void FreeModeUnlocksWithCoinsThenLoadsItsScene()
    {
        GameScene scene = Scene(25000);
        Assert.Equal("20000", scene.freeMode.coinText.text);
        // One frame is stepped before the tween check.
        scene.Frames(1);
        Assert.NotEmpty(DOTween.TweensByTarget(scene.freeMode.transform));
        Assert.InRange(scene.freeMode.nextTweenLeftTime, 2, 5);
        scene.Click("freemode");
        // 25000 start minus the 20000 price shown above leaves 5000.
        Assert.Equal(5000, Coins());
        Assert.Equal(1, PlayerPrefs.GetInt("FreeMode"));
        Assert.False(scene.freeMode.lockImages.activeSelf);
        // These menu calls toggle only the lock display; the second click with round index 3
        // resets it to 0 before loading the scene.
        scene.Menu("freemode", "SetNormalState");
        Assert.True(scene.freeMode.lockImages.activeSelf);
        scene.Menu("freemode", "SetUnlockstate");
        scene.levelTimeManager.currentFreeModeRoundIndex = 3;
        scene.Click("freemode");
        Assert.Equal(0, scene.levelTimeManager.currentFreeModeRoundIndex);
        Assert.Equal("freemode", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TooFewCoinsAskAndOnlyTheDialogsYesOpensTheStore()
    {
        // 19999 is one coin short of the 20000 price, so the dialog appears instead of a purchase.
        GameScene scene = Scene(19999);
        scene.Click("freemode");
        Assert.StartsWith("Not enough cash!", scene.dialog.messageText.text);
        scene.Click("no");
        Assert.False(scene.dialog.panel.activeSelf);
        Assert.False(scene.storePanel.activeSelf);
        scene.Click("freemode");
        scene.Click("yes");
        Assert.True(scene.storePanel.activeSelf);
        // Going through the store leaves the balance untouched.
        Assert.Equal(19999, Coins());
    }

    [Fact]
    public void PauseMenuShowsSavedScoresMarksTheNewRecordAndPauses()
    {
        GameScene scene = Scene();
        HighScore highScore = scene.pauseMenu.winHighScore;
        // HighScore(1) fills the first row, while newRecordIndex 1 marks the second row, as the
        // two asserts below show.
        PlayerPrefs.SetInt(PlayPrefKeys.HighScore(1), 900);
        PlayerPrefs.SetInt(PlayPrefKeys.newRecordIndex, 1);
        scene.Menu("pause", "Show");
        Assert.Equal(new[] { "1. 900", "2. 0", "3. 0" }, highScore.scoreRows.Select(row => row.text));
        Assert.Equal(new[] { false, true, false }, highScore.scoreRows.Select(row => row.color == highScore.newRecordColor));
        // Showing the menu sets timeScale to 0 and hiding it sets it back to 1.
        Assert.Equal(0, Time.timeScale);
        scene.Menu("pause", "Hide");
        Assert.False(scene.pauseMenu.menu.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void GarageShowsTheSavedCraftWithItsPricesAndWrapsAround()
    {
        // Scene() only wipes PlayerPrefs here; the saved craft index is set afterwards and a
        // second Build reads it.
        Scene();
        PlayerPrefs.SetInt(PlayPrefKeys.currentRacerIndex, 2);
        GameScene scene = GameScene.Build();
        GarageControl garage = scene.garage;
        Assert.False(garage.playButton.enabled);
        // Joins the sprite names of the active digit images to read the price shown as digits.
        Assert.Equal("25000", string.Concat(garage.unlockCoinCountText.digitImages.Where(image => image.gameObject.activeSelf).Select(image => image.sprite.name)));
        Assert.Equal("$ 1.99", garage.boatUnlockStoreItemPrice.text);
        Assert.Equal(2, garage.boatUnlockStoreItem.targetNumber);
        Assert.Equal(0.4f, garage.handlingSlot.fillAmount);
        // With looping on, next from craft 2 wraps to 0 and previous wraps back to 2.
        garage.loopBoat = true;
        scene.Click("next");
        Assert.Equal(0, PlayerPrefs.GetInt(PlayPrefKeys.currentRacerIndex));
        Assert.True(garage.playButton.enabled);
        scene.Click("previous");
        Assert.Equal(2, scene.main.nowBoatIndex);
    }

    [Fact]
    public void WithoutLoopingTheArrowAtEitherEndIsDisabled()
    {
        GameScene scene = Scene();
        scene.Frames(1);
        Assert.Equal(scene.garage.disableColor, scene.garage.preBoatButtonImage.color);
        // Without looping, the arrow at the first craft is drawn in disableColor; a click on it
        // still returns a non-null result.
        Assert.NotNull(scene.Click("previous"));
        scene.Click("next");
        scene.Click("next");
        scene.Frames(1);
        Assert.True(scene.garage.preBoatButton.enabled);
        Assert.NotNull(scene.Click("next"));
    }

    [Fact]
    public void UnlockingACraftPaysOnlyWithEnoughCoins()
    {
        GameScene scene = Scene(4999);
        // 4999 is below 5000, so PayCoins refuses.
        Assert.False(scene.main.PayCoins(5000));
        scene.Click("next");
        scene.Click("unlock");
        Assert.Equal(4999, Coins());
        scene.Click("yes");
        Assert.False(scene.gameCoins.addCoinButton.activeSelf);
        Assert.True(scene.storePanel.activeSelf);
        // The balance is raised straight in PlayerPrefs; the unlock then takes 5000 of 6000,
        // leaving 1000.
        PlayerPrefs.SetInt(PlayPrefKeys.gameCoins, 6000);
        scene.Click("unlock");
        Assert.Equal(1000, Coins());
        Assert.Equal(1, PlayerPrefs.GetInt(PlayPrefKeys.racerUnlock + 1));
        Assert.True(scene.garage.playButton.enabled);
    }

    [Fact]
    public void OnlyAPaidPurchaseUnlocksTheCraftWithAllItsColours()
    {
        GameScene scene = Scene();
        scene.Click("next");
        // While the SDK answers unpaid, the store item leaves the craft locked.
        scene.Click("storeitem");
        Assert.False(scene.prices.boatUnlockFlag[1]);
        scene.Click("unlock");
        // From here BuyProduct answers paid, so the next store-item click succeeds and closes the
        // dialog and store.
        scene.sdk.AnswerPaidInTest();
        scene.Click("storeitem");
        Assert.True(scene.sdk.hasBuyRemoveAds);
        Assert.False(scene.dialog.panel.activeSelf);
        Assert.False(scene.storePanel.activeSelf);
        // A fresh build shows the purchase was saved, with every colour of that craft unlocked
        // too.
        scene = GameScene.Build();
        Assert.True(scene.prices.boatUnlockFlag[1]);
        Assert.All(scene.garage.boatList[1].boatPainter.boatColorsUnlockFlag, Assert.True);
    }

    [Fact]
    public void ColoursPaintAnUnlockedCraftAndEachCraftKeepsItsOwn()
    {
        GameScene scene = Scene(1500);
        // Unlocking colour 2 costs 1000: 1500 becomes 500, and the craft is painted that colour.
        scene.Click("ColorLock2");
        Assert.Equal(500, Coins());
        Assert.False(GameScene.Find("ColorLock2").activeSelf);
        Assert.Equal(new Color(0, 1, 0), BodyColour(scene, 0));
        scene.Click("Color1");
        Assert.Equal(new Color(1, 0, 0), BodyColour(scene, 0));
        Assert.True(scene.garage.bodyColorSound.isPlaying);
        scene.Click("Color2");
        // Craft 1 shows red, not the green picked for craft 0, and craft 0 is green again on
        // return.
        scene.Click("next");
        Assert.Equal(new Color(1, 0, 0), BodyColour(scene, 1));
        scene.Click("previous");
        Assert.Equal(new Color(0, 1, 0), BodyColour(scene, 0));
        // With 500 coins left, the next colour lock only opens the dialog and spends nothing.
        scene.Click("ColorLock3");
        Assert.True(scene.dialog.panel.activeSelf);
        Assert.Equal(500, Coins());
    }

    [Fact]
    public void ColourAndLockTapsOnALockedCraftOnlyWarn()
    {
        GameScene scene = Scene(5000);
        GarageControl garage = scene.garage;
        scene.Click("next");
        // On a locked craft the tap plays the menu click rather than the paint sound and shows the
        // warning.
        scene.Click("Color2");
        Assert.True(garage.menuClickSound.isPlaying);
        Assert.False(garage.bodyColorSound.isPlaying);
        Assert.Equal("Please unlock the hovercraft!", scene.dialog.warningText.text);
        Assert.NotEmpty(DOTween.TweensByTarget(garage.boatCoinUnlock.transform));
        // The colour lock on a locked craft neither spends coins nor unlocks the colour.
        scene.Click("ColorLock2");
        Assert.Equal(5000, Coins());
        Assert.False(garage.boatList[1].boatPainter.boatColorsUnlockFlag[1]);
        Assert.False(garage.scrollInfo.scrolling);
        // Scrolling stays off for 119 frames and is back on after 2 more, by which time the
        // warning is hidden.
        scene.Frames(119);
        Assert.False(garage.scrollInfo.scrolling);
        scene.Frames(2);
        Assert.True(garage.scrollInfo.scrolling);
        Assert.False(scene.dialog.warningText.gameObject.activeSelf);
    }

    [Fact]
    public void TheSavedCraftAndEachCraftsColourComeBack()
    {
        // 1000 coins pays exactly for colour 2 of craft 0.
        GameScene scene = Scene(1000);
        scene.Click("ColorLock2");
        scene.Click("next");
        // After rebuilding, the selected craft, craft 0's colour index and its unlock flags all
        // come back.
        scene = GameScene.Build();
        Assert.Equal(1, scene.garage.currentBoatIndex);
        Assert.Equal(1, scene.garage.boatList[0].boatPainter.currentColorIndex);
        Assert.Equal(new[] { true, true, false }, scene.garage.boatList[0].boatPainter.boatColorsUnlockFlag);
    }

    [Fact]
    public void GarageNavigationOpensTheStoreAndLoadsScenes()
    {
        GameScene scene = Scene();
        scene.Click("store");
        Assert.True(scene.storePanel.activeSelf);
        scene.Click("play");
        Assert.Equal("levelselect", SceneManager.GetActiveScene().name);
        // The play click loaded another scene, so a new scene is built before testing back.
        Scene().Click("back");
        Assert.Equal("gamecover", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void IslandsSpawnUnderTheMakerAtTheirSavedPlaces()
    {
        GameScene scene = Scene();
        Transform island = scene.isLandsMaker.transform.GetChild(0);
        Assert.Equal(2, scene.isLandsMaker.transform.childCount);
        Assert.Equal("Island1(Clone)", island.name);
        // Position, rotation and scale are compared as one tuple against the saved place of the
        // first island.
        Assert.Equal((new Vector3(10, 0, 5), new Vector3(0, 90, 0), new Vector3(2, 2, 2)), (island.localPosition, island.localRotation.eulerAngles, island.localScale));
        Assert.Empty(scene.isLandsMaker.isLandList);
        // SaveInfo and LoadInfo copy the first island's transform onto a new object; LoadInfo
        // takes the target by ref.
        IslandConfigure configure = new IslandConfigure();
        configure.SaveInfo(island);
        Transform copy = new GameObject("copy").transform;
        configure.LoadInfo(ref copy);
        Assert.Equal((island.localPosition, island.localRotation, island.localScale), (copy.localPosition, copy.localRotation, copy.localScale));
        Assert.Same(scene.isLandsLoader.isLandPrefabs[1], scene.isLandsLoader.GetIsLandPrefab("Island2"));
        // GetIsLandPrefab matches whole names, so "Island" finds nothing.
        Assert.Null(scene.isLandsLoader.GetIsLandPrefab("Island"));
    }

    [Fact]
    public void LevelPrefabMakerLoadsTheUI()
    {
        Scene();
        Assert.NotNull(GameScene.Find("UI(Clone)"));
    }

    [Fact]
    public void ObjectLayoutGathersSortsAndLaysOutTheChildren()
    {
        GameScene scene = Scene();
        scene.Menu("Layout", "GetSortedObjectList");
        scene.Menu("Layout", "SortListByName");
        Assert.Equal("ABCDE", string.Concat(scene.layout.sortedObjectList.Select(item => item.name)));
        scene.Menu("Layout", "SortObjects");
        // SortObjects places the name-sorted children A to E at these local positions, in that
        // order.
        Assert.Equal(new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 0, 100), new Vector3(1, 0, 100), new Vector3(0, 10, 0) },
            scene.layout.sortedObjectList.Select(item => item.transform.localPosition));
        // Two nulls make seven entries; CheckListNull removes them, leaving five.
        scene.layout.sortedObjectList.InsertRange(1, new GameObject[] { null, null });
        scene.Menu("Layout", "CheckListNull");
        Assert.Equal(5, scene.layout.sortedObjectList.Count);
        // Sorting by transform index gives a different order from sorting by name.
        scene.Menu("Layout", "SortListByTransformIndex");
        Assert.Equal("EBDAC", string.Concat(scene.layout.sortedObjectList.Select(item => item.name)));
    }
}
