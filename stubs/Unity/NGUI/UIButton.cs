// Stand-in for NGUI's UIButton and UIButtonColor: holds the state colours and the onClick list, which a click (UICamera.Click) runs.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public Color hover = Color.white;
    public Color pressed = Color.white;
    public Color disabledColor = Color.grey;

    protected Color mDefaultColor = Color.white;

    public Color defaultColor
    {
        get { return mDefaultColor; }
        set { mDefaultColor = value; }
    }
}

public class UIButton : UIButtonColor
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    /// <summary>Sent by UICamera.Click: runs onClick while the button is enabled.</summary>
    protected virtual void OnClick()
    {
        if (enabled)
        {
            EventDelegate.Execute(onClick);
        }
    }
}
