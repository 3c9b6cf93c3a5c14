// Stand-in for NGUI's UIRect: the base of widgets and panels, holding alpha and an anchor target; nothing is drawn.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    protected Transform mAnchorTarget;

    public abstract float alpha { get; set; }

    public GameObject cachedGameObject
    {
        get { return gameObject; }
    }

    public Transform cachedTransform
    {
        get { return transform; }
    }

    /// <summary>Anchors all four sides to the target with no offset: a widget takes the target widget's size.</summary>
    public void SetAnchor(Transform t)
    {
        mAnchorTarget = t;
        UIWidget self = this as UIWidget;
        UIWidget target = t != null ? t.GetComponent<UIWidget>() : null;
        if (self != null && target != null)
        {
            self.width = target.width;
            self.height = target.height;
        }
    }
}
