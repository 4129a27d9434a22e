/*
 * Drives a boat garage screen: paging between boats, showing their stats, and buying boats and
 * per-boat colours with coins. Start loads unlock data, initializes every boat item and shows the
 * saved boat. ToggleBoat is the central refresh. It animates the boat, stores the index in Main
 * and saves it, and fills the stat bars. It also switches the info panel and play button between
 * locked and unlocked, and redraws the colour buttons. The purchase paths check coins, pay, record
 * the unlock, then call ToggleBoat with onlyRefreshInfo to redraw without moving. Awake publishes
 * this instance through a static field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GarageControl : MonoBehaviour
{
    /// <summary>
    /// Overwritten in Start with the shared BoatUnlockPrices instance, so any inspector value is
    /// replaced.
    /// </summary>
    public BoatUnlockPrices boatUnlockPrices;
    public ScrollInfo scrollInfo;
    public CarSelectItem[] boatList;

    public Transform pages;
    public Vector3 currentPosition;
    public int maxPageOffset = 10;
    public bool tweeningFlag;
    public float tweenDuration = 0.5f;
    public Color enableColor;
    public Color disableColor;

    public Button preBoatButton;
    public Image preBoatButtonImage;
    public Button nextBoatButton;
    public Image nextBoatButtonImage;

    public bool loopBoat;
    /// <summary>
    /// Index into boatList and into the BoatUnlockPrices arrays; ToggleBoat keeps it equal to
    /// MainInstance.nowBoatIndex.
    /// </summary>
    public int currentBoatIndex;
    public int currentBodyColorIndex;
    public float boatOffset = 0.2f;

    public Image maxSpeedSlot;
    public float speedMaxValue;
    public Image handlingSlot;
    public float handlingMaxValue;

    public AudioSource bodyColorSound;
    public AudioSource menuClickSound;

    public Transform colorSelectButtonParent;
    public Transform colorUnlockButtonParent;
    /// <summary>
    /// These four lists are filled by GetColorButtons and indexed in parallel by colour index.
    /// FreshColorUnlockButton reads them for every colour of the shown boat, so each must be at
    /// least that long.
    /// </summary>
    public List<Image> boatColors = new List<Image>();
    public List<Button> colorSelectIndexButton = new List<Button>();
    public List<Button> boatColorUnlock = new List<Button>();
    public List<Text> boatColorUnlockCoinCount = new List<Text>();
    public RectTransform infoPanel;
    public Button playButton;
    public Image playButtonImage;
    public Button boatCoinUnlock;
    public ImageNumberFont unlockCoinCountText;
    public float shakeUnlockScaleDuration = 0.5f;
    public float shakeUnlockScaleStrenght = 0.25f;

    public StoreItem boatUnlockStoreItem;
    public Text boatUnlockStoreItemPrice;
    public GameObject lockButtonsPanel;
    public RectTransform lockedRectTransform;
    public RectTransform unlockRectTransform;
    public Main MainInstance;

    public Color removeAdsButtonDisableColor;
    public Color removeAdsButtonEnableColor;
    public GameObject addCoinButtonItem;

    /// <summary>
    /// Holds whichever instance ran Awake last; it is null before any Awake.
    /// </summary>
    static GarageControl _instance;
    public static GarageControl GetInstance()
    {
        return _instance;
    }

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        boatUnlockPrices = BoatUnlockPrices.GetInstance();
        // Must run before ToggleBoat reads boatUnlockFlag and the price arrays.
        boatUnlockPrices.LoadBoatData();
        speedMaxValue = LevelTimeManager.GetInstance().speedMaxValue;
        handlingMaxValue = LevelTimeManager.GetInstance().handlingMaxValue;

        MainInstance = Main.GetSingle();
        for (int i = 0; i < boatList.Length; i++)
        {
            boatList[i].Init();
        }

        currentBoatIndex = MainInstance.nowBoatIndex;
        // The saved boat is put at the local origin, then shown with direction 0 and duration 0 so
        // it appears in place.
        boatList[currentBoatIndex].XLocalPosition = 0;
        boatList[currentBoatIndex].YLocalPosition = 0;
        ToggleBoat(MainInstance.nowBoatIndex, true, 0, 0);
    }

    void Update()
    {
        // With loopBoat false, the previous button is disabled on the first boat and next on the
        // last, rechecked every frame from nowBoatIndex. With it true, NextBoat and PreBoat wrap
        // around instead.
        if (!loopBoat)
        {
            if (MainInstance.nowBoatIndex == 0)
            {
                preBoatButton.enabled = false;
                preBoatButtonImage.color = disableColor;
            }
            else
            {
                preBoatButton.enabled = true;
                preBoatButtonImage.color = enableColor;
            }

            if (MainInstance.nowBoatIndex == boatList.Length - 1)
            {
                nextBoatButton.enabled = false;
                nextBoatButtonImage.color = disableColor;
            }
            else
            {
                nextBoatButton.enabled = true;
                nextBoatButtonImage.color = enableColor;
            }
        }
    }

    public void NextBoat()
    {
        // The hide must come first because the show call reassigns currentBoatIndex. With 5 boats
        // at index 4, the next index is (4+5+1)%5 = 0.
        ToggleBoat(currentBoatIndex, false, 1, tweenDuration);
        ToggleBoat((currentBoatIndex + boatList.Length + 1) % boatList.Length, true, 1, tweenDuration);
    }

    public void PreBoat()
    {
        ToggleBoat(currentBoatIndex, false, -1, tweenDuration);
        // Adding Length keeps the left operand non-negative, since C# % keeps the dividend's sign.
        // From 0 with 5 boats this gives (0+5-1)%5 = 4.
        ToggleBoat((currentBoatIndex + boatList.Length - 1) % boatList.Length, true, -1, tweenDuration);
    }

    public void ShakeBoatUnlockButtons(Button evt)
    {
        // Each button's shake is killed and its scale reset to one first, so repeated taps do not
        // compound scale offsets.
        DOTween.Kill(boatCoinUnlock.transform, false);
        boatCoinUnlock.transform.localScale = Vector3.one;
        boatCoinUnlock.transform.DOShakeScale(shakeUnlockScaleDuration, shakeUnlockScaleStrenght);
        DOTween.Kill(boatUnlockStoreItem.transform, false);
        boatUnlockStoreItem.transform.localScale = Vector3.one;
        boatUnlockStoreItem.transform.DOShakeScale(shakeUnlockScaleDuration, shakeUnlockScaleStrenght);
    }

    public void OnBoatUnlockClick(Button evt)
    {
        // UnlockCurrentBoat pays the same price from boatUnlockCoins for the current boat; the
        // coin button is passed only as the event argument.
        if (Main.GetSingle().EnoughtCoin(boatUnlockPrices.boatUnlockCoins[currentBoatIndex]))
        {
            UnlockCurrentBoat(boatCoinUnlock);
        }
        else
        {
            Dialog.ShowDialog("Not enough cash!\nDo you want to buy Some?", OnAddCoin);
        }
    }

    public void UnlockCurrentBoat(Button evt)
    {
        if (Main.GetSingle().PayCoins(boatUnlockPrices.boatUnlockCoins[currentBoatIndex]))
        {
            UnlockCurrentBoatSuccessed(currentBoatIndex);
        }
    }
    /// <summary>
    /// Closes any open dialog through its no button before unlocking. With purchaseFlag true it
    /// also marks every colour of that boat unlocked, saves the painter data and calls
    /// SetHasBuyRemoveAds.
    /// </summary>
    public void UnlockCurrentBoatSuccessed(int boatIndex, bool purchaseFlag = false)
    {
        if (Dialog.GetDialog() != null)
            Dialog.GetDialog().CloseDialog(Dialog.GetDialog().noButton);
        boatUnlockPrices.UnlockBoat(boatIndex);
        if (purchaseFlag)
        {
            for (int j = 0; j < boatList[boatIndex].boatPainter.boatColorsUnlockFlag.Length; j++)
            {
                boatList[boatIndex].boatPainter.boatColorsUnlockFlag[j] = true;
            }
            boatList[boatIndex].boatPainter.SaveBoatData();
            ZallalinSDKManager.GetInstance().SetHasBuyRemoveAds();
        }
        // onlyRefreshInfo skips the Show animation but still makes boatIndex the current, saved
        // boat.
        ToggleBoat(boatIndex, true, 1, 0f, true);
    }

    public void OnAddCoin(Button evt)
    {
        GameCoins.HideAllAddCoinButton();
        StoreControl.ShowStore();
    }

    /// <summary>
    /// With showFlag false it only plays the Hide slide. Otherwise it shows the boat, records and
    /// saves the selection, refreshes the stats, and switches lock state and colour buttons.
    /// </summary>
    public void ToggleBoat(int index, bool showFlag = true, int moveDirection = 1, float duration = 0.5f, bool onlyRefreshInfo = false)
    {
        if (showFlag)
        {
            if (!onlyRefreshInfo)
            {
                // Show receives the old currentBoatIndex alongside the new index, before the field
                // is reassigned below.
                boatList[index].Show(currentBoatIndex, index, moveDirection, duration, boatOffset);
            }
            currentBoatIndex = index;
            MainInstance.nowBoatIndex = currentBoatIndex;
            // The selection is saved on every show, including locked boats.
            MainInstance.SaveBoatData();

            boatList[index].FreshData(ref maxSpeedSlot, speedMaxValue, ref handlingSlot, handlingMaxValue);

            if (boatUnlockPrices.boatUnlockFlag[index])
            {
                SetUnlockInfoPanel();
                TogglePlayButton(true);
            }
            else
            {
                // For a locked boat, the coin price and store price texts are filled. The store
                // item's goodId and targetNumber are set so a store purchase targets this boat.
                TogglePlayButton(false);
                SetLockInfoPanel();
                unlockCoinCountText.SetText(boatUnlockPrices.boatUnlockCoins[index].ToString());
                boatUnlockStoreItemPrice.text = "$ " + boatUnlockPrices.priceUnlock[index].ToString();
                boatUnlockStoreItem.goodId = boatUnlockPrices.priceGoodId[index];
                boatUnlockStoreItem.targetNumber = index;
            }
            FreshColorUnlockButton(index);
            // Repaints the boat with its stored colour index.
            ToggleColor(index, boatList[index].boatPainter.currentColorIndex, true);
        }
        else
        {
            boatList[index].Hide(moveDirection, duration, boatOffset);
        }
    }

    void TogglePlayButton(bool flag)
    {
        playButton.enabled = flag;
        playButtonImage.color = flag ? removeAdsButtonEnableColor : removeAdsButtonDisableColor;
    }

    /// <summary>
    /// Rebuilds the colour lists from the two parent objects, ordered by each button's parent
    /// sibling index. Select buttons are renamed Color1…n and lock buttons ColorLock1…n.
    /// </summary>
    [ContextMenu("GetColorButtons")]
    public void GetColorButtons()
    {
        colorSelectIndexButton.Clear();
        colorSelectIndexButton.AddRange(colorSelectButtonParent.gameObject.GetComponentsInChildren<Button>());
        colorSelectIndexButton.Sort((a, b) => a.transform.parent.GetSiblingIndex() - b.transform.parent.GetSiblingIndex());

        boatColors.Clear();
        for (int i = 0; i < colorSelectIndexButton.Count; i++)
        {
            colorSelectIndexButton[i].name = "Color" + (i + 1);
            boatColors.Add(colorSelectIndexButton[i].GetComponent<Image>());
        }

        boatColorUnlock.Clear();
        boatColorUnlock.AddRange(colorUnlockButtonParent.GetComponentsInChildren<Button>());
        boatColorUnlock.Sort((a, b) => a.transform.parent.GetSiblingIndex() - b.transform.parent.GetSiblingIndex());
        boatColorUnlockCoinCount.Clear();
        for (int j = 0; j < boatColorUnlock.Count; j++)
        {
            boatColorUnlock[j].name = "ColorLock" + (j + 1);
            boatColorUnlockCoinCount.Add(boatColorUnlock[j].GetComponentInChildren<Text>());
        }
    }

    public void OnColorlockClick(Button evt)
    {
        if (boatUnlockPrices.boatUnlockFlag[currentBoatIndex])
        {
            // The clicked button's position in boatColorUnlock is the colour index into
            // boatColorsUnlockCost; -1 means it is not in the list and the click is ignored.
            int buttonIndex = boatColorUnlock.IndexOf(evt);
            if (buttonIndex != -1)
            {
                if (Main.GetSingle().EnoughtCoin(boatList[currentBoatIndex].boatPainter.boatColorsUnlockCost[buttonIndex]))
                {
                    UnlockCurrentBoatColor(evt);
                }
                else
                {
                    Dialog.ShowDialog("Not enough cash!\nDo you want to buy Some?", OnAddCoin);
                }
            }
        }
        else
        {
            // For a locked boat, this shows a warning and restarts the scroll after the warning
            // duration. It then shakes the boat unlock buttons.
            Dialog.ShowWarningMessage("Please unlock the hovercraft!");
            scrollInfo.EndScroll();
            scrollInfo.BeginScorllWithDelay(Dialog.GetDialog().warningMessageDuration);
            ShakeBoatUnlockButtons(null);
        }
    }

    public void UnlockCurrentBoatColor(Button evt)
    {
        // The index is looked up again because this can also be called directly with a button.
        int buttonIndex = boatColorUnlock.IndexOf(evt);
        if (buttonIndex != -1)
        {
            if (Main.GetSingle().PayCoins(boatList[currentBoatIndex].boatPainter.boatColorsUnlockCost[buttonIndex]))
            {
                boatList[currentBoatIndex].boatPainter.SetBoatColorUnlock(buttonIndex);
                ToggleColor(currentBoatIndex, buttonIndex, true);
                // Refreshing hides the lock button of the newly bought colour.
                ToggleBoat(currentBoatIndex, true, 1, 0, true);
            }
        }
        Debug.Log("UnlockCurrentBoatColor" + buttonIndex);
    }

    public void OnColorIndex(Button evt)
    {
        if (boatUnlockPrices.boatUnlockFlag[currentBoatIndex])
        {
            int buttonIndex = colorSelectIndexButton.IndexOf(evt);
            if (buttonIndex != -1)
            {
                ToggleColor(currentBoatIndex, buttonIndex, true);
                // Stopping first restarts the sound from its beginning on rapid taps.
                if (bodyColorSound.isPlaying)
                {
                    bodyColorSound.Stop();
                }
                bodyColorSound.Play();
            }
        }
        else
        {
            if (menuClickSound.isPlaying)
            {
                menuClickSound.Stop();
            }
            menuClickSound.Play();
            Dialog.ShowWarningMessage("Please unlock the hovercraft!");
            ShakeBoatUnlockButtons(null);
        }
    }

    public void FreshColorUnlockButton(int boatIndex)
    {
        // Colours the boat has unlocked hide their lock button; locked ones show it with the cost.
        // The swatch colour is updated either way.
        for (int i = 0; i < boatList[boatIndex].boatPainter.boatColors.Length; i++)
        {
            if (!boatList[boatIndex].boatPainter.GetBoatColorUnlock(i))
            {
                boatColorUnlock[i].gameObject.SetActive(true);
                boatColorUnlockCoinCount[i].text = boatList[boatIndex].boatPainter.boatColorsUnlockCost[i].ToString();
            }
            else
            {
                boatColorUnlock[i].gameObject.SetActive(false);
            }
            boatColors[i].color = boatList[boatIndex].boatPainter.boatColors[i];
        }
    }

    public void ToggleColor(int boatIndex, int colorIndex, bool showFlag)
    {
        if (showFlag)
        {
            // A false showFlag does nothing.
            boatList[boatIndex].boatPainter.Paint(colorIndex);
        }
        else
        {

        }
    }

    public void GoBack()
    {
        Loading.LoadScene("gamecover");
    }

    public void OnPlay()
    {
        Loading.LoadScene("levelselect");
    }

    public void OnStore()
    {
        StoreControl.ShowStore();
    }

    [ContextMenu("SetUnlockInfoPanel")]
    public void SetUnlockInfoPanel()
    {
        // Scaling to zero hides the lock buttons while leaving them active. The info panel takes
        // the position and height of the unlocked placeholder rect.
        lockButtonsPanel.transform.localScale = Vector3.zero;
        infoPanel.localPosition = unlockRectTransform.localPosition;
        infoPanel.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, unlockRectTransform.rect.height);
    }

    [ContextMenu("SetLockInfoPanel")]
    public void SetLockInfoPanel()
    {
        // Reverses SetUnlockInfoPanel: lock buttons at full scale, info panel matched to the
        // locked placeholder rect.
        lockButtonsPanel.transform.localScale = Vector3.one;
        infoPanel.localPosition = lockedRectTransform.localPosition;
        infoPanel.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, lockedRectTransform.rect.height);
    }
}
