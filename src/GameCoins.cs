/*
 * Holds a coin display's add-coin object, and one static call hides it on every GameCoins in the
 * scene.
 */
using UnityEngine;

public class GameCoins : MonoBehaviour
{
    public GameObject addCoinButton;

    public static void HideAllAddCoinButton()
    {
        foreach (GameCoins gameCoins in FindObjectsOfType<GameCoins>())
        {
            gameCoins.addCoinButton.SetActive(false);
        }
    }
}
