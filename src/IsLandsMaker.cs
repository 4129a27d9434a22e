/*
 * Keeps island placements as serializable configs. On Start it instantiates each configured prefab
 * under this object with its saved local transform. It then clears the list and static-batches the
 * whole hierarchy.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class IslandConfigure
{
    public Object islandPrefab;
    public Vector3 targetPosition = Vector3.zero;
    public Vector3 targetRotation = Vector3.zero;
    public Vector3 targetScale = Vector3.one;
    /// <summary>
    /// Copies local position, rotation as Euler angles, and scale, so LoadInfo can rebuild the same
    /// local transform.
    /// </summary>
    public void SaveInfo(Transform targetTransform)
    {
        targetPosition = targetTransform.localPosition;
        targetRotation = targetTransform.localRotation.eulerAngles;
        targetScale = targetTransform.localScale;
    }
    public void LoadInfo(ref Transform targetTransform)
    {
        targetTransform.localPosition = targetPosition;
        targetTransform.localRotation = Quaternion.Euler(targetRotation);
        targetTransform.localScale = targetScale;
    }
}
public class IsLandsMaker : MonoBehaviour
{
    public IsLandsLoader isLandsLoader;
    public List<IslandConfigure> isLandList = new List<IslandConfigure>();
    // Use this for initialization
    void Start()
    {
        if (isLandList.Count > 0)
        {
            SwitchToIsLandSceneObject();
        }
        // Runs after instantiation so the new islands are included in the combined static batches.
        StaticBatchingUtility.Combine(gameObject);
    }
    void Update()
    {

    }
    [ContextMenu("SwitchToIsLandSceneObject")]
    public void SwitchToIsLandSceneObject()
    {
        SwitchToIsLandSceneObject(true);
    }
    public void SwitchToIsLandSceneObject(bool showProgress)
    {
        for (int i = 0; i < isLandList.Count; i++)
        {
            if (isLandList[i].islandPrefab != null)
            {
                // The prefab must be a GameObject asset, since the cast result is used directly;
                // entries with a null prefab are skipped.
                Transform obj = (Instantiate(isLandList[i].islandPrefab) as GameObject).transform;
                obj.parent = transform;
                isLandList[i].LoadInfo(ref obj);
            }
        }
        // Clearing the list means a second call instantiates nothing more.
        isLandList.Clear();
    }
}
