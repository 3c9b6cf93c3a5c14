// Stand-in for NGUI's UITable: Reposition lays the active children out in rows of `columns` cells sized by their widgets and calls onReposition.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
    public delegate void OnReposition();

    /// <summary>Cells a row; 0 puts every child in one row.</summary>
    public int columns;

    public OnReposition onReposition;

    /// <summary>
    /// Places the active children in child order, left to right and top down. A column is as wide as its widest
    /// child widget and a row as tall as its tallest (a child without a UIWidget counts 0); each child goes at its
    /// cell's top-left corner, z kept.
    /// </summary>
    public void Reposition()
    {
        List<Transform> children = UIGrid.ActiveChildren(transform);
        int perRow = columns > 0 ? columns : Mathf.Max(children.Count, 1);
        int rowCount = (children.Count + perRow - 1) / perRow;
        var widths = new float[perRow];
        var heights = new float[rowCount];
        for (int i = 0; i < children.Count; i++)
        {
            UIWidget widget = children[i].GetComponent<UIWidget>();
            if (widget != null)
            {
                widths[i % perRow] = Mathf.Max(widths[i % perRow], widget.width);
                heights[i / perRow] = Mathf.Max(heights[i / perRow], widget.height);
            }
        }
        float y = 0f;
        for (int row = 0; row < rowCount; row++)
        {
            float x = 0f;
            for (int col = 0; col < perRow && row * perRow + col < children.Count; col++)
            {
                Transform child = children[row * perRow + col];
                child.localPosition = new Vector3(x, y, child.localPosition.z);
                x += widths[col];
            }
            y -= heights[row];
        }
        if (onReposition != null)
        {
            onReposition();
        }
    }
}
