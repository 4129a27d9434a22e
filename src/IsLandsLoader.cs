/*
 * Finds an island prefab by exact, case-sensitive name, returning the first match in array order
 * or null when none matches.
 */
using UnityEngine;

public class IsLandsLoader : MonoBehaviour
{
    public GameObject[] isLandPrefabs;
    // Use this for initialization
    void Start()
    {

    }

    public GameObject GetIsLandPrefab(string targetName)
    {
        for (int i = 0; i < isLandPrefabs.Length; i++)
        {
            if (targetName == isLandPrefabs[i].name)
            {
                return isLandPrefabs[i];
            }
        }
        return null;
    }
}
