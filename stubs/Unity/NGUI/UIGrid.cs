// Stand-in for NGUI's UIGrid: Reposition lays the active children out in one column of cellHeight steps and calls onReposition.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public delegate void OnReposition();

    public float cellHeight = 200f;

    public OnReposition onReposition;

    /// <summary>
    /// Places the active children top down in child order: the i-th at (0, -i * cellHeight), z kept. The game's grids
    /// are vertical lists (StretchGrid sizes one by childCount * cellHeight).
    /// </summary>
    public void Reposition()
    {
        int row = 0;
        foreach (Transform child in ActiveChildren(transform))
        {
            child.localPosition = new Vector3(0f, -row * cellHeight, child.localPosition.z);
            row++;
        }
        if (onReposition != null)
        {
            onReposition();
        }
    }

    internal static List<Transform> ActiveChildren(Transform parent)
    {
        var list = new List<Transform>();
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.gameObject.activeSelf)
            {
                list.Add(child);
            }
        }
        return list;
    }
}
