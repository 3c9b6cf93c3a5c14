/*
 * A name-entry popup for sign-up. It pre-fills a generated nickname, checks each typed character
 * through Validate, and on submit raises the global OnSignUpClicked event with the name if it has
 * at least 3 characters. A shorter name instead flashes the character-limit label. _nameType
 * records whether the name came from the first generation, the randomize button or typing, and is
 * sent with the submit analytics.
 */
using System;
using System.Text.RegularExpressions;
using Caves.System;
using Caves.UI.Keyboard;
using DG.Tweening;
using Rensatix.Generators.Nickname;
using NodeCanvas.Framework;
using UnityEngine;
using Caves;

public class WinPopupSignUp : WinNGUIElement
{
    [SerializeField]
    private UIButton _randomizeButton;

    [SerializeField]
    private GameKeyboardInput _input;

    [SerializeField]
    private UILabel _charLimit;

    [SerializeField]
    private AnimationCurve _charLimitCurve;

    private Color _charLimitInitialColor;

    /// <summary>
    /// Created in Awake before GenerateNewName, which uses it.
    /// </summary>
    private NicknameGenerator _nickGenerator;

    /// <summary>
    /// Starts as default, becomes random after the randomize button, and becomes custom after any
    /// accepted keystroke.
    /// </summary>
    private string _nameType = "default";

    public override void Awake()
    {
        base.Awake();
        _charLimitInitialColor = _charLimit.color;
        _nickGenerator = new NicknameGenerator();
        _randomizeButton.onClick.Add(new EventDelegate(OnButtonClicked));
        // Both input events are subscribed here and removed in OnDestroy.
        _input.OnSumbit += new Action(Submit);

        _input.OnValidate += new GameKeyboardInput.ValidateDelegate(Validate);

        GenerateNewName();
    }

    public override void OnShow()
    {
        Analitika.track2("Tutorial", "Popup Choose name");
    }

    public void OnDestroy()
    {
        _input.OnSumbit -= new Action(Submit);
        _input.OnValidate -= Validate;
    }

    private void Submit()
    {
        var name = _input.Value;

        // A name of fewer than 3 characters is not submitted, and the limit label flashes instead.
        if (name.Length >= 3)
        {
            Analitika.track2("Tutorial", "Finish Choose name", _nameType);
            Graph.SendGlobalEvent("OnSignUpClicked", name);
        }
        else
        {
            LaunchCharLimitTween();
        }
    }

    private bool Validate(string newChar)
    {
        // The check runs on the value before the new character is added.
        var prevValue = _input.Value;

        /// minus symbols should separate words
        if (newChar == "-")
        {
            /// forbid words ending by minus
            if (prevValue.EndsWith(newChar))
            {
                return false;
            }

            /// 2 or more minus symbols are not allowed in one word
            if (Regex.Matches(prevValue, newChar).Count >= 2)
            {
                return false;
            }
        }

        /// type limit is 12 chars
        if (prevValue.Length >= 12)
        {
            LaunchCharLimitTween();
            return false;
        }

        // Any accepted keystroke marks the name as custom, even when typed onto a generated name.
        _nameType = "custom";

        return true;
    }

    private void OnButtonClicked()
    {
        Analitika.track2("Button tap", "Random name");
        GenerateNewName();
        _nameType = "random";
    }

    private void GenerateNewName()
    {
        // Unity's integer Random.Range excludes its upper bound, so the requested length is 6, 7
        // or 8.
        _input.Value = _nickGenerator.Generate(UnityEngine.Random.Range(6, 9));
    }

    private void LaunchCharLimitTween()
    {
        // The getter always returns the stored initial color, so each flash starts from the
        // original color rather than a half-tweened one. The change toward red takes 0.45 seconds
        // and is shaped by _charLimitCurve.
        DOTween.To(() => _charLimitInitialColor, x => _charLimit.color = x, Color.red, 0.45f).SetEase(_charLimitCurve).SetLoops(1, LoopType.Yoyo);
    }
}
