using UnityEngine;

/// <summary>
/// Per-craft unlock state and prices, indexed like GarageControl.boatList. The scene's flags are the
/// defaults; a saved flag under PlayPrefKeys.racerUnlock + index wins.
/// </summary>
public class BoatUnlockPrices : MonoBehaviour
{
    public bool[] boatUnlockFlag;
    public int[] boatUnlockCoins;
    public float[] priceUnlock;
    public string[] priceGoodId;

    static BoatUnlockPrices _instance;
    public static BoatUnlockPrices GetInstance()
    {
        return _instance;
    }

    void Awake()
    {
        _instance = this;
    }

    public void LoadBoatData()
    {
        for (int i = 0; i < boatUnlockFlag.Length; i++)
        {
            boatUnlockFlag[i] = PlayerPrefs.GetInt(PlayPrefKeys.racerUnlock + i, boatUnlockFlag[i] ? 1 : 0) == 1;
        }
    }

    public void UnlockBoat(int boatIndex)
    {
        boatUnlockFlag[boatIndex] = true;
        PlayerPrefs.SetInt(PlayPrefKeys.racerUnlock + boatIndex, 1);
    }
}
