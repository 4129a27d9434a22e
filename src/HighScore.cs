using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// High-score table. Row i shows the score saved for rank i + 1; the new record's row takes newRecordColor.
/// </summary>
public class HighScore : MonoBehaviour
{
    public Text[] scoreRows;
    public Color normalColor;
    public Color newRecordColor;

    /// <summary>
    /// -1 when no new record is saved.
    /// </summary>
    public static int LoadNewRecordIndex()
    {
        return PlayerPrefs.GetInt(PlayPrefKeys.newRecordIndex, -1);
    }

    public void Show(int newRecordIndex)
    {
        for (int i = 0; i < scoreRows.Length; i++)
        {
            scoreRows[i].text = (i + 1) + ". " + PlayerPrefs.GetInt(PlayPrefKeys.HighScore(i + 1), 0);
            scoreRows[i].color = i == newRecordIndex ? newRecordColor : normalColor;
        }
    }
}
