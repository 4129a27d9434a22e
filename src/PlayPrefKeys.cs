/*
 * Holds fixed string key names: four read-only static properties returning literals, many const
 * fields, and HighScore, which builds a key per rank.
 */
using UnityEngine;

public class PlayPrefKeys : MonoBehaviour
{
    public static string defaultPlayerName
    {
        get { return "DefaultPlayerName"; }
    }

    public static string defaultTrafficDensity
    {
        get { return "DefaultTrafficDensity"; }
    }

    public static string BestScore
    {
        get { return "BestScore"; }
    }

    /// <summary>
    /// Appends the rank number to the key, so HighScore(3) returns "HighScore3".
    /// </summary>
    public static string HighScore(int rankId) {
        return "HighScore" + rankId;
    }

    public static string RateGame
    {
        get { return "RateGame"; }
    }

    /// <summary>
    /// Renaming any of these values changes the key callers read and write, so values stored under
    /// the old name stop being found.
    /// </summary>
    public const string soundValue = "SoundValue";
    public const string soundOn = "SoundOn";
    public const string musicValue = "MusicValue";
    public const string musicOn = "MusicOn";
    public const string controlType = "ControlType";
    public const string gameCoins = "GameCoins";
    public const string currentRacerIndex = "CurrentRacerIndex";
    public const string currentRoadType = "CurrentRoadType";
    public const string currentGameMode = "CurrentGameMode";
    public const string currentSceneType = "CurrentSceneType";
    public const string currentTimeType = "CurrentTimeType";

    public const string racerUnlock = "RacerUnlock";

    public const string engineCurrentLevel = "EngineCurrentLevel";
    /// <summary>
    /// Every key ending in UnlockFlagArray ends with a colon, unlike the other keys here.
    /// </summary>
    public const string engineUnlockFlagArray = "EngineUnlockFlagArray:";

    public const string handlingCurrentLevel = "HandlingCurrentLevel";
    public const string handlingUnlockFlagArray = "HandlingUnlockFlagArray:";

    public const string brakingCurrentLevel = "BrakingCurrentLevel";
    public const string brakingUnlockFlagArray = "BrakingUnlockFlagArray:";

    public const string frameCurrentLevel = "FrameCurrentLevel";
    public const string frameUnlockFlagArray = "FrameUnlockFlagArray:";

    public const string bodyColorCurrentIndex = "BodyColorCurrentIndex";
    public const string bodyColorUnlockFlagArray = "BodyColorUnlockFlagArray:";

    public const string wheelCurrentIndex = "WheelCurrentIndex";
    public const string wheelUnlockFlagArray = "WheelUnlockFlagArray:";

    /// <summary>
    /// These three keys, along with the two boat loader keys below, follow the same plain-literal
    /// pattern as the settings keys above.
    /// </summary>
    public const string newRecordCount = "NewRecordCount";
    public const string newRecordIndex = "NewRecordIndex";
    public const string roundIndex = "RoundIndex";

    public const string boatLoaderPosition = "BoatLoaderPosition";
    public const string boatLoaderRotation = "BoatLoaderRotation";
}
