/*
 * Sound wraps one clip in its own AudioSource added to the main camera object. SoundManager keeps
 * one Sound per game effect plus a global on/off flag, saved through SaveManager as "StateSound".
 * Every Sound is built in a field initializer when SoundManager is created. So
 * AM.I.ResourceManager and Camera.main must be ready at that point, and a missing clip throws
 * NotFoundResourceException during construction. Play calls are skipped while sound is off, and
 * the running loop is tracked separately so it starts once and stops once.
 */
using UnityEngine;

namespace Caves.ApplicationManager.SoundManagement
{
	public class Sound
	{
	    private AudioSource _audioSource;

	    public Sound(AudioClip audioClip, bool looped, float volume)
	    {
            // Each Sound adds another AudioSource to the camera object and configures it without
            // playing.
            _audioSource = Camera.main.gameObject.AddComponent<AudioSource>();
	        _audioSource.playOnAwake = false;
            _audioSource.volume = volume;
            _audioSource.loop = looped;
            _audioSource.clip = audioClip;
	    }

        public void Play(bool forceRestart = false)
        {
            // For non-looped sounds this goes to PlayOneShot, so quick repeats overlap instead of
            // cutting each other off.
            if (_audioSource.loop && (!_audioSource.isPlaying || forceRestart))
				_audioSource.Play();
			else
                _audioSource.PlayOneShot(_audioSource.clip);
	    }

        public void Stop()
        {
            _audioSource.Stop();
	    }
	}

	public class SoundManager : IManager
	{
	    /// <summary>
	    /// Initializers run in declaration order during construction, before Init, and each one
	    /// loads its clip through ResourceManager.
	    /// </summary>
	    public Sound SndAmbient = new Sound(AM.I.ResourceManager.GetAudioClip("SndAmbient"), true, 0.8f);
	    public Sound SndMouseClick = new Sound(AM.I.ResourceManager.GetAudioClip("SndMouseClick"), false, 0.9f);

	    public Sound SndStart = new Sound(AM.I.ResourceManager.GetAudioClip("SndStart"), false, 0.6f);
	    public Sound SndStartCount = new Sound(AM.I.ResourceManager.GetAudioClip("SndStartCount"), false, 0.6f);
	    public Sound SndStartStones = new Sound(AM.I.ResourceManager.GetAudioClip("SndStartStones"), false, 0.6f);

		public Sound SndSuccess = new Sound(AM.I.ResourceManager.GetAudioClip("SndSuccess"), false, 1.0f);
	    public Sound SndCongrats = new Sound(AM.I.ResourceManager.GetAudioClip("SndCongrats"), false, 0.6f);

        public Sound SndGameover = new Sound(AM.I.ResourceManager.GetAudioClip("SndGameover"), false, 0.6f);

        public Sound SndPowerup = new Sound(AM.I.ResourceManager.GetAudioClip("SndPowerup"), false, 1.0f);

	    public Sound SndCoins = new Sound(AM.I.ResourceManager.GetAudioClip("SndCoins"), false, 0.6f);

	    public Sound SndJump = new Sound(AM.I.ResourceManager.GetAudioClip("SndJump"), false, 1f);
	    public Sound SndLanding = new Sound(AM.I.ResourceManager.GetAudioClip("SndLanding"), false, 0.7f);
	    public Sound SndRun = new Sound(AM.I.ResourceManager.GetAudioClip("SndRun"), true, 0.8f);

		public Sound Whoop = new Sound(AM.I.ResourceManager.GetAudioClip("snd_whoop2"), false, 1f);

        /// <summary>
        /// Read from SaveManager in Init; before Init it is false, so Play does nothing.
        /// </summary>
        public bool StateSound { get; private set; }

        /// <summary>
        /// Guards against restarting the run loop when PlayRun is called repeatedly.
        /// </summary>
        private bool _isRunPlaying;

		public void Init()
        {
            // Defaults to sound on when nothing has been saved.
            StateSound = AM.I.SaveManager.ReadBool("StateSound", true);
        }

		public void Uninit()
		{
		}

	    public void Play(Sound soundClass)
	    {
            if (StateSound)
                soundClass.Play();
	    }
		public void PlayButtonClick()
		{
			Play(SndMouseClick);
		}

		public void PlayAmbient() {
			if (StateSound)
	            SndAmbient.Play();
	    }

	    /// <summary>
	    /// Stops only the ambient loop.
	    /// </summary>
	    public void PauseSound()
		{
			StateSound = false;
			SndAmbient.Stop();
			AM.I.SaveManager.WriteBool("StateSound", StateSound);
		}

		/// <summary>
		/// The ambient loop restarts only if it is not already playing, because Sound.Play is
		/// called without forceRestart.
		/// </summary>
		public void UnpauseSound()
		{
			StateSound = true;
		    SndAmbient.Play();
			AM.I.SaveManager.WriteBool("StateSound", StateSound);
		}

	    public void PlayRun()
	    {
	        // While sound is off the loop is not started and the flag stays false, so a later call
	        // after unpausing can still start it.
	        if (StateSound && !_isRunPlaying)
	        {
	            SndRun.Play();
	            _isRunPlaying = true;
	        }
	    }

	    public void StopRun()
	    {
	        // Ignores StateSound, so a running loop can still be stopped after sound is turned
	        // off.
	        if (_isRunPlaying)
	        {
	            SndRun.Stop();
	            _isRunPlaying = false;
	        }
	    }
	}
}
