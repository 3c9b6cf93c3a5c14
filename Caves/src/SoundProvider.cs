/*
 * Holds audio clips assigned in the inspector and exposes the most recently awakened instance
 * through a static accessor, which returns null until some SoundProvider has run Awake.
 */
using System.Diagnostics.CodeAnalysis;
using UnityEngine;

[ExcludeFromCodeCoverage]
public class SoundProvider : MonoBehaviour
{
    public AudioClip SndAmbient;
    public AudioClip SndMouseClick;
    public AudioClip SndStart;
    public AudioClip SndStartCount;
    public AudioClip SndStartStones;
    public AudioClip SndSuccess;
    public AudioClip SndCongrats;
    public AudioClip SndGameover;
    public AudioClip SndPowerup;
    public AudioClip SndCoins;
    public AudioClip SndJump;
    public AudioClip SndLanding;
    public AudioClip SndRun;

    private static SoundProvider _instance;

    public void Awake()
    {
        _instance = this;
    }

    public static SoundProvider Instance()
    {
        return _instance;
    }
}
