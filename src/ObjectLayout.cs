/*
 * Lays out a list of GameObjects on a 3D grid of local positions. The list can be filled from
 * children, pruned of nulls and sorted by name or sibling index before SortObjects places it.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectLayout : MonoBehaviour
{
    public int horizontalEachCount = 5;
    public int verticalEachCount = 5;
    public Vector3 startOffset;
    public Vector3 interval;
    public List<GameObject> sortedObjectList = new List<GameObject>();
    /// <summary>
    /// Index i maps to x column i%h, z row (i/h)%v and y layer i/(h*v). With both counts 5 and i =
    /// 27, that is column 2, row 0, layer 1. Both counts must be non-zero or the division throws.
    /// </summary>
    [ContextMenu("SortObjects")]
    void SortObjects()
    {
        for (int i = 0; i < sortedObjectList.Count; i++)
        {
            sortedObjectList[i].transform.localPosition = startOffset +
            Vector3.right * interval.x * (i % horizontalEachCount) +
            Vector3.up * interval.y * (i / (horizontalEachCount * verticalEachCount)) +
            Vector3.forward * interval.z * ((i / horizontalEachCount) % verticalEachCount);
        }
    }
    [ContextMenu("GetSortedObjectList")]
    public void GetSortedObjectList()
    {
        // Replaces the list with the direct children in sibling order; grandchildren are not
        // included.
        sortedObjectList.Clear();
        for (int i = 0; i < transform.childCount; i++)
        {
            sortedObjectList.Add(transform.GetChild(i).gameObject);
        }
    }
    [ContextMenu("CheckListNull")]
    public void CheckListNull()
    {
        for (int i = 0; i < sortedObjectList.Count; i++)
        {
            if (sortedObjectList[i] == null)
            {
                sortedObjectList.RemoveAt(i);
                // Stepping i back rechecks the element that shifted into the removed slot.
                i--;
            }
        }
    }
    [ContextMenu("SortListByName")]
    public void SortListByName()
    {
        // Nulls are removed first because both comparers read the name or transform of each entry.
        CheckListNull();
        sortedObjectList.Sort(
            (a, b) => { return string.CompareOrdinal(a.name, b.name); }
            );
    }
    [ContextMenu("SortListByTransformIndex")]
    public void SortListByTransformIndex()
    {
        CheckListNull();
        sortedObjectList.Sort(
            (a, b) => { return a.transform.GetSiblingIndex() - b.transform.GetSiblingIndex(); }
            );
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
