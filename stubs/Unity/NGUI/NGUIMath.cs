// Stand-in for NGUI's NGUIMath: the bounds of the widgets under a transform, as EnvelopContent and UIScrollView need them.
using UnityEngine;

internal static class NGUIMath
{
    /// <summary>
    /// Bounds of every widget under root (skip excepted), in root's space: positions summed up to root, scale
    /// ignored, each widget's rectangle placed by its pivot. False when there is no widget.
    /// </summary>
    internal static bool CalculateRelativeWidgetBounds(Transform root, bool includeInactive, UIWidget skip,
        out float minX, out float minY, out float maxX, out float maxY)
    {
        bool any = false;
        minX = minY = maxX = maxY = 0f;
        foreach (UIWidget w in root.GetComponentsInChildren<UIWidget>(includeInactive))
        {
            if (w == skip)
            {
                continue;
            }
            Vector3 pos = Vector3.zero;
            for (Transform t = w.transform; t != null && t != root; t = t.parent)
            {
                pos += t.localPosition;
            }
            float px, py;
            w.GetPivotOffset(out px, out py);
            float left = pos.x - px * w.width, bottom = pos.y - py * w.height;
            float right = left + w.width, top = bottom + w.height;
            if (!any)
            {
                minX = left; minY = bottom; maxX = right; maxY = top;
                any = true;
            }
            else
            {
                minX = Mathf.Min(minX, left); minY = Mathf.Min(minY, bottom);
                maxX = Mathf.Max(maxX, right); maxY = Mathf.Max(maxY, top);
            }
        }
        return any;
    }
}
