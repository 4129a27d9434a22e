/*
 * Holds the free-mode round index and the maximum speed and handling values, shared through the
 * instance stored at Awake.
 */
using UnityEngine;

public class LevelTimeManager : MonoBehaviour
{
    public int currentFreeModeRoundIndex;
    public float speedMaxValue;
    public float handlingMaxValue;

    static LevelTimeManager _instance;
    public static LevelTimeManager GetInstance()
    {
        return _instance;
    }

    void Awake()
    {
        _instance = this;
    }
}
