/*
 * An options window with buttons that toggle sound, ghost visibility, language and a GP sign-in
 * flag. Each handler changes its setting and then calls UpdateLabels, which rewrites the buttons'
 * localization keys and broadcasts OnLocalize so the shown text follows. The GP button is optional
 * and is wired only when assigned.
 */
using System;
using Caves;
using Caves.System;
using NodeCanvas.Framework;
using UnityEngine;

public class WinOptions : WinNGUIElement
{
    [SerializeField]
    private UIButton _soundToggle;

    [SerializeField]
    private UIButton _ghostsToggle;

    [SerializeField]
    private UIButton _languageToggle;

    [SerializeField]
    private UIButton _gpSignIn;

    [SerializeField]
    private UIButton _leaderboardsButton;
    
    [SerializeField]
    private UIButton _achievementsButton;

    /// <summary>
    /// Flipped only by ToggleGP, and used here just to pick the GP button's label key.
    /// </summary>
    private bool gpSigned;

    public override void Awake()
    {
        base.Awake();
        _soundToggle.onClick.Add(new EventDelegate(ToggleSound));
        _ghostsToggle.onClick.Add(new EventDelegate(ToggleGhosts));
        _languageToggle.onClick.Add(new EventDelegate(ToggleLanguage));
        
        if (_gpSignIn != null)
        {
            _gpSignIn.onClick.Add(new EventDelegate(ToggleGP));
        }  
    }

    public override void OnShow()
    {
        base.OnShow();

        UpdateLabels();
    }

    private void UpdateLabels()
    {
        // The keys are chosen from the current state, so each label names the state the setting is
        // in now.
        _soundToggle.GetComponentInChildren<UILocalize>().key = Sounds.I.stateSound ? "OPTIONS_SOUND_ON" : "OPTIONS_SOUND_OFF";
        _ghostsToggle.GetComponentInChildren<UILocalize>().key = Save.I.IsGhostsVisible ? "OPTIONS_GHOSTS_ON" : "OPTIONS_GHOSTS_OFF";

        // The GP label is updated only when the button exists and is active and enabled.
        if (_gpSignIn != null && _gpSignIn.isActiveAndEnabled)
        {
            _gpSignIn.GetComponentInChildren<UILocalize>().key = gpSigned ? "OPTIONS_GP_SIGN_OUT" : "OPTIONS_GP_SIGN_IN";
        }
        // Broadcasting OnLocalize makes the localize components reload their text for the keys
        // just set.
        BroadcastMessage("OnLocalize");
    }

    private void ToggleSound()
    {
        // The Sounds singleton and the application sound manager are paused or resumed together so
        // both follow the same state.
        if (Sounds.I.stateSound)
        {
            Sounds.I.pauseSound();
            Caves.ApplicationManager.AM.I.SoundManager.PauseSound();
        }
        else
        {
            Sounds.I.unpauseSound();
            Caves.ApplicationManager.AM.I.SoundManager.UnpauseSound();
        }
        UpdateLabels();
    }

    private void ToggleGhosts()
    {
        Save.I.IsGhostsVisible = !Save.I.IsGhostsVisible;
        UpdateLabels();
    }

    private void ToggleLanguage()
    {
        var languages = LocalizationInitializer.PossibleLanguages;
        // IndexOf returns -1 when the stored language is not in the list, so the increment then
        // lands on the first entry.
        var currentIndex = Array.IndexOf(languages, PlayerPrefs.GetString("Language"));
        currentIndex++;
        // Wraps around. With three languages, index 2 becomes 3 and is reset to 0.
        if (currentIndex >= languages.Length)
        {
            currentIndex = 0;
        }
        // The next toggle reads the current language back from the PlayerPrefs key Language, so
        // cycling depends on that key matching this assignment.
        Localization.language = languages[currentIndex];
        UpdateLabels();
    }

    private void ToggleGP()
    {
        gpSigned = !gpSigned;
        UpdateLabels();
    }
}
