/*
 * Opens the store panel through a static call that uses the instance kept at Awake.
 */
using UnityEngine;

public class StoreControl : MonoBehaviour
{
    public GameObject storePanel;

    static StoreControl _instance;

    void Awake()
    {
        _instance = this;
    }

    public static void ShowStore()
    {
        _instance.storePanel.SetActive(true);
    }
}
