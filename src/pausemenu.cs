using UnityEngine;

/// <summary>
/// Base pause menu: showing it pauses the game, hiding it resumes.
/// </summary>
public class pausemenu : MonoBehaviour
{
    public GameObject menu;

    public void Show()
    {
        menu.SetActive(true);
        Time.timeScale = 0;
    }

    public void Hide()
    {
        menu.SetActive(false);
        Time.timeScale = 1;
    }
}
