// Stand-in for NGUI's EnvelopContent: Execute resizes the widget beside it to wrap the widgets under targetRoot plus padding.
using UnityEngine;

public class EnvelopContent : MonoBehaviour
{
    public Transform targetRoot;
    public int padLeft;
    public int padRight;
    public int padBottom;
    public int padTop;
    public bool ignoreDisabled = true;

    /// <summary>
    /// Takes the bounds of every widget under targetRoot (positions summed up to targetRoot, scale ignored) and gives
    /// this object's widget that size plus the padding, placed over them in targetRoot's parent space (this object is
    /// expected beside targetRoot). Nothing changes when there are no widgets.
    /// </summary>
    public void Execute()
    {
        UIWidget own = GetComponent<UIWidget>();
        Transform root = targetRoot != null ? targetRoot : transform;
        if (own == null)
        {
            return;
        }
        float minX, minY, maxX, maxY;
        if (!NGUIMath.CalculateRelativeWidgetBounds(root, !ignoreDisabled, own, out minX, out minY, out maxX, out maxY))
        {
            return;
        }
        minX -= padLeft; maxX += padRight; minY -= padBottom; maxY += padTop;
        own.width = Mathf.RoundToInt(maxX - minX);
        own.height = Mathf.RoundToInt(maxY - minY);
        float ox, oy;
        own.GetPivotOffset(out ox, out oy);
        Vector3 origin = root == transform ? Vector3.zero : root.localPosition;
        transform.localPosition = new Vector3(origin.x + minX + ox * own.width, origin.y + minY + oy * own.height, transform.localPosition.z);
    }
}
