// Stand-in for NGUI's UIScrollView: MoveRelative shifts the content, RestrictWithinBounds pulls it back inside, ResetPosition puts it back where it was first seen.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    private bool mHasStart;
    private Vector3 mStartPosition;

    /// <summary>Back to the position the view had before it was first moved or reset (its top).</summary>
    public void ResetPosition()
    {
        RememberStart();
        transform.localPosition = mStartPosition;
    }

    public void MoveRelative(Vector3 relative)
    {
        RememberStart();
        transform.localPosition = transform.localPosition + relative;
    }

    /// <summary>
    /// Pulls an overshoot back at once (instant or not, nothing springs here): from the start position the content may
    /// move up (vertical) or left (horizontal) only by how much its widgets' bounds exceed the view, which is the
    /// screen (panels here do not clip). True when it moved.
    /// </summary>
    public bool RestrictWithinBounds(bool instant, bool horizontal, bool vertical)
    {
        RememberStart();
        float minX, minY, maxX, maxY;
        NGUIMath.CalculateRelativeWidgetBounds(transform, false, null, out minX, out minY, out maxX, out maxY);
        float overX = Mathf.Max(0f, maxX - minX - Screen.width);
        float overY = Mathf.Max(0f, maxY - minY - Screen.height);
        Vector3 offset = transform.localPosition - mStartPosition;
        Vector3 limited = offset;
        if (horizontal)
        {
            limited.x = Mathf.Clamp(offset.x, -overX, 0f);
        }
        if (vertical)
        {
            limited.y = Mathf.Clamp(offset.y, 0f, overY);
        }
        if (limited.x == offset.x && limited.y == offset.y)
        {
            return false;
        }
        transform.localPosition = mStartPosition + limited;
        return true;
    }

    private void RememberStart()
    {
        if (!mHasStart)
        {
            mHasStart = true;
            mStartPosition = transform.localPosition;
        }
    }
}
