// Stand-in for NGUI's UIGeometry: the vertices and colours of a widget's quads (filled, for instance, by UILabel.PrintOverlay).
using System.Collections.Generic;
using UnityEngine;

public class UIGeometry
{
    public List<Vector3> verts = new List<Vector3>();
    public List<Color> cols = new List<Color>();

    public void Clear()
    {
        verts.Clear();
        cols.Clear();
    }

    /// <summary>Adds one quad, corners from bottom left clockwise, in one colour.</summary>
    internal void AddQuad(float left, float bottom, float right, float top, Color color)
    {
        verts.Add(new Vector3(left, bottom, 0f));
        verts.Add(new Vector3(left, top, 0f));
        verts.Add(new Vector3(right, top, 0f));
        verts.Add(new Vector3(right, bottom, 0f));
        for (int i = 0; i < 4; i++)
        {
            cols.Add(color);
        }
    }
}
