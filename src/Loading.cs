/*
 * Switches scenes by name. LoadFreeMode loads whichever scene the static freeModeSceneName names
 * when it is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{
    public static string freeModeSceneName = "freemode";

    public static void LoadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    public static void LoadFreeMode()
    {
        LoadScene(freeModeSceneName);
    }
}
