/*
 * Pause menu that, on Show, first fills winHighScore with the stored new-record index and then
 * runs the base show.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeModePauseMenu : pausemenu
{
    public HighScore winHighScore;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    [ContextMenu("Show")]
    public void Show()
    {
        winHighScore.Show(HighScore.LoadNewRecordIndex());
        base.Show();
    }
    [ContextMenu("Hide")]
    public void Hide()
    {
        base.Hide();
    }
}
