/*
 * Runs a free-mode button that stays locked until a coin price is paid once, with the unlock kept
 * as a PlayerPrefs int. Start reads that flag and applies either the unlocked or the locked
 * layout. While the button is locked, Update counts down a random interval and replays a scale
 * tween on this transform. OnFreeMode starts free mode when unlocked. Otherwise it charges
 * unlockCoin, saves the flag and switches layout, or offers the store when coins run short.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class FreeModeControl : MonoBehaviour
{
    public Button freeModeButton;
    public GameObject lockImages;
    public Image freeModeText;
    public float normalXPosition;
    public float unlockXPosition;
    public float normalFontSize;
    public float unlockFontSize;
    public Text coinText;
    /// <summary>
    /// Charged once in OnFreeMode, and written into coinText by both layout methods.
    /// </summary>
    public int unlockCoin = 20000;
    public bool hasUnlock;

    /// <summary>
    /// x and y are the minimum and maximum seconds between attention tweens, passed to
    /// Random.Range.
    /// </summary>
    public Vector2 tweenIntervalRandom;
    public float tweenStrength = 0.2f;
    public float tweenDuration;
    public Vector3 tweenTargetScale = new Vector3(0.9f, 1.1f, 1);
    public Ease easeType = Ease.OutBack;
    public int loopTime = 2;
    /// <summary>
    /// Starting at zero makes the first tween fire on the first locked frame.
    /// </summary>
    public float nextTweenLeftTime = 0;
    public int vibrato = 10;
    public bool useShake;
    public float randomness = 90f;

    public Vector3 oldScale = Vector3.one;
    void Start()
    {
        if (GetIsFreeModeUnlock() == 1)
        {
            SetUnlockstate();
        }
        else
        {
            SetNormalState();
        }
    }

    void Update()
    {
        // hasUnlock gates the animation; SetUnlockstate sets it, so the countdown stops once the
        // mode is bought.
        if (!hasUnlock)
        {
            nextTweenLeftTime -= Time.deltaTime;
            if (nextTweenLeftTime <= 0)
            {
                TweenFreemode();
                nextTweenLeftTime = Random.Range(tweenIntervalRandom.x, tweenIntervalRandom.y);
            }
        }
    }
    void TweenFreemode ()
    {
        // Kills any running tween on this transform first so a new tween never overlaps the
        // previous one. With loopTime 2 and Yoyo, the scale goes out and back once, returning near
        // its start.
        DOTween.Kill(transform, false);
        if (useShake)
        {
    		transform.DOShakeScale(tweenDuration, tweenStrength, vibrato, randomness)
    				.SetLoops(loopTime, LoopType.Yoyo).SetEase(easeType);
        }
        else
        {
            // SetUpdate(true) lets this branch's tween run on unscaled time, so it still plays
            // when Time.timeScale is zero.
            transform.DOScale(tweenTargetScale, tweenDuration)
                .SetEase(easeType)
                .SetUpdate(true)
                .SetLoops(loopTime, LoopType.Yoyo);
        }
    }

    public static void SaveUnlockFreeMode()
    {
            PlayerPrefs.SetInt("FreeMode", 1);
       
    }
    public static int GetIsFreeModeUnlock()
    {
        // A missing key reads as 0, which both checks in this class treat as locked.
        return PlayerPrefs.GetInt("FreeMode", 0);
    }
    public static bool HasUnlockFreeMode()
    {
        return GetIsFreeModeUnlock() > 0;
    }

    public void OnFreeMode(Button evt)
    {
        if (GetIsFreeModeUnlock() == 1)
        {
            LevelTimeManager.GetInstance().currentFreeModeRoundIndex = 0;
            Loading.LoadFreeMode();
        }
        else
        {
            // The balance is checked before paying, and the flag is saved only if PayCoins also
            // reports success.
            if (Main.GetSingle().EnoughtCoin(unlockCoin))
            {
                if (Main.GetSingle().PayCoins(unlockCoin))
                {
                    SaveUnlockFreeMode();
                    SetUnlockstate();
                }
            }
            else
            {
                Dialog.ShowDialog("Not enough cash!\nDo you want to buy Some?", OnAddButton);
            }
        }
    }

    [ContextMenu("SetNormalState")]
    public void SetNormalState()
    {
        hasUnlock = false;
        lockImages.SetActive(true);
        coinText.text = unlockCoin.ToString();
        freeModeText.rectTransform.localPosition = new Vector3(normalXPosition, freeModeText.rectTransform.localPosition.y, freeModeText.rectTransform.localPosition.z);
        // Stops the attention tween and restores oldScale so the button is not left part way
        // through a scale.
        DOTween.Kill(transform, false);
        transform.localScale = oldScale;
    }
    [ContextMenu("SetUnlockstate")]
    public void SetUnlockstate()
    {
        hasUnlock = true;
        lockImages.SetActive(false);
        coinText.text = unlockCoin.ToString();
        freeModeText.rectTransform.localPosition = new Vector3(unlockXPosition, freeModeText.rectTransform.localPosition.y, freeModeText.rectTransform.localPosition.z);
    }

    public void OnAddButton(Button evt)
    {
        StoreControl.ShowStore();
    }
}
