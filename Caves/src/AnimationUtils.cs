using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Floating big labels and the processing spinner, both made from NewUIProvider's prefabs. The
/// instance is created on first use; the setter lets a reload drop it.
/// </summary>
public class AnimationUtils
{
    public enum LabelType
    {
        Usual,
        UsualShifted,
        Shop
    }

    /// <summary>
    /// Time a label takes to pop in, and again to fade out.
    /// </summary>
    private const double FADE_TIME = 0.2;

    private static AnimationUtils _instance;

    public static AnimationUtils I
    {
        get { return _instance ?? (_instance = new AnimationUtils()); }
        set { _instance = value; }
    }

    private WinNGUIElement _processing;

    /// <summary>
    /// A new label pops in to the given scale, stays for time seconds, fades out and is destroyed.
    /// The color is RGB (0xF7F0A2); alpha is the label's opacity while it stays.
    /// </summary>
    public void showText(string text, LabelType type = LabelType.Usual, double time = 1, double scale = 1,
                         uint color = 0xFFFFFF, double alpha = 1)
    {
        WinBigLabel bigLabel = Gui.createWindowNGUIWithoutRegister<WinBigLabel>(GetLabelPrefab(type));
        bigLabel.label.text = text;
        bigLabel.label.color = FH.convertColorInt((int)color);

        bigLabel.alpha = 0;
        bigLabel.scaleX = 0;
        bigLabel.scaleY = 0;
        bigLabel.visible = true;

        Dictionary<string, double> popIn = new Dictionary<string, double>();
        popIn["alpha"] = alpha;
        popIn["scaleX"] = scale;
        popIn["scaleY"] = scale;
        Tweener.addTween(bigLabel, popIn, FADE_TIME, 0, Ease.OutBack);

        Dictionary<string, double> fadeOut = new Dictionary<string, double>();
        fadeOut["alpha"] = 0;
        Tweener.addTween(bigLabel, fadeOut, FADE_TIME, FADE_TIME + time, Ease.Linear, bigLabel.destroy);
    }

    public void showProcessing()
    {
        if (_processing == null)
        {
            _processing = Gui.createWindowNGUIWithoutRegister<WinNGUIElement>(NewUIProvider.Instance().WinProcessing);
        }
        Gui.show(_processing);
    }

    /// <summary>
    /// Safe to call when nothing is processing: the spinner is only made on the first show.
    /// </summary>
    public void hideProcessing()
    {
        if (_processing != null)
        {
            Gui.hide(_processing);
        }
    }

    private static UnityEngine.GameObject GetLabelPrefab(LabelType type)
    {
        switch (type)
        {
            case LabelType.UsualShifted:
                return NewUIProvider.Instance().WinBigLabelShifted;
            case LabelType.Shop:
                return NewUIProvider.Instance().WinBigLabelShop;
            default:
                return NewUIProvider.Instance().WinBigLabel;
        }
    }
}
