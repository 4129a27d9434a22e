/*
 * Tracks the current craft and spends coins against the PlayerPrefs balance, through the instance
 * set in Awake.
 */
using UnityEngine;

/// <summary>
/// Game-wide state: the craft in use and the coin balance, both kept in PlayerPrefs.
/// </summary>
public class Main : MonoBehaviour
{
    public int nowBoatIndex;

    static Main _single;
    public static Main GetSingle()
    {
        return _single;
    }

    void Awake()
    {
        _single = this;
        // Defaults to craft 0 when nothing is saved.
        nowBoatIndex = PlayerPrefs.GetInt(PlayPrefKeys.currentRacerIndex, 0);
    }

    public void SaveBoatData()
    {
        PlayerPrefs.SetInt(PlayPrefKeys.currentRacerIndex, nowBoatIndex);
    }

    public bool EnoughtCoin(int coins)
    {
        return PlayerPrefs.GetInt(PlayPrefKeys.gameCoins, 0) >= coins;
    }

    /// <summary>
    /// With a balance of 6000, paying 5000 leaves 1000 and returns true. With 4000, it returns
    /// false and leaves the balance unchanged.
    /// </summary>
    public bool PayCoins(int coins)
    {
        if (!EnoughtCoin(coins))
        {
            return false;
        }
        PlayerPrefs.SetInt(PlayPrefKeys.gameCoins, PlayerPrefs.GetInt(PlayPrefKeys.gameCoins, 0) - coins);
        return true;
    }
}
