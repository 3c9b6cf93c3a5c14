// Stand-in for NGUI's UILocalize: puts Localization.Get(key) into the UILabel beside it when started, re-enabled or sent OnLocalize.
using System.Collections.Generic;
using UnityEngine;

public class UILocalize : MonoBehaviour
{
    /// <summary>Live ones, told by Localization.language when it changes.</summary>
    internal static readonly List<UILocalize> live = new List<UILocalize>();

    public string key;

    private bool mStarted;

    private void OnEnable()
    {
        live.Add(this);
        if (mStarted)
        {
            OnLocalize();
        }
    }

    private void OnDisable()
    {
        live.Remove(this);
    }

    private void Start()
    {
        mStarted = true;
        OnLocalize();
    }

    /// <summary>Sets the label's text from the key; a disabled one leaves the text alone.</summary>
    internal void OnLocalize()
    {
        if (!enabled || string.IsNullOrEmpty(key))
        {
            return;
        }
        UILabel label = GetComponent<UILabel>();
        if (label != null)
        {
            label.text = Localization.Get(key);
        }
    }
}
