/*
 * Keeps one craft's colour palette with per-colour costs and unlock flags, paints the body
 * renderer and stores its choices in PlayerPrefs. LoadBoatData replaces the scene's flags and the
 * current index with saved values. SetBoatColorUnlock and Paint each write every flag and the
 * current index back at once.
 */
using UnityEngine;

/// <summary>
/// Body colours of one craft. Unlock flags and the current colour are saved per craft under
/// PlayPrefKeys.bodyColorUnlockFlagArray and bodyColorCurrentIndex; the scene's flags are the defaults.
/// </summary>
public class BoatPainter : MonoBehaviour
{
    public int boatIndex;
    public Renderer bodyRenderer;
    public Color[] boatColors;
    public int[] boatColorsUnlockCost;
    public bool[] boatColorsUnlockFlag;
    public int currentColorIndex;

    string UnlockFlagKey(int colorIndex)
    {
        // Craft 1, colour 2 gives the prefix followed by 1:2. The colon keeps craft 1, colour 12
        // (1:12) apart from craft 11, colour 2 (11:2).
        return PlayPrefKeys.bodyColorUnlockFlagArray + boatIndex + ":" + colorIndex;
    }

    public void LoadBoatData()
    {
        for (int i = 0; i < boatColorsUnlockFlag.Length; i++)
        {
            // A flag with no saved value keeps the value set in the scene.
            boatColorsUnlockFlag[i] = PlayerPrefs.GetInt(UnlockFlagKey(i), boatColorsUnlockFlag[i] ? 1 : 0) == 1;
        }
        currentColorIndex = PlayerPrefs.GetInt(PlayPrefKeys.bodyColorCurrentIndex + boatIndex, currentColorIndex);
    }

    public void SaveBoatData()
    {
        for (int i = 0; i < boatColorsUnlockFlag.Length; i++)
        {
            PlayerPrefs.SetInt(UnlockFlagKey(i), boatColorsUnlockFlag[i] ? 1 : 0);
        }
        PlayerPrefs.SetInt(PlayPrefKeys.bodyColorCurrentIndex + boatIndex, currentColorIndex);
    }

    public bool GetBoatColorUnlock(int colorIndex)
    {
        return boatColorsUnlockFlag[colorIndex];
    }

    public void SetBoatColorUnlock(int colorIndex)
    {
        boatColorsUnlockFlag[colorIndex] = true;
        SaveBoatData();
    }

    public void Paint(int colorIndex)
    {
        bodyRenderer.material.color = boatColors[colorIndex];
        currentColorIndex = colorIndex;
        SaveBoatData();
    }
}
