using UnityEngine;

/// <summary>
/// One clip on its own AudioSource, added to the main camera's GameObject (where the listener
/// is), so the camera must exist when the sound is made.
/// </summary>
public class FlxSound{
    private readonly AudioSource _audioSource;

    public FlxSound(AudioClip Clip, bool Looped, float Volume){
        _audioSource = Camera.main.gameObject.AddComponent<AudioSource>();
        _audioSource.playOnAwake = false;
        _audioSource.volume = Volume;
        _audioSource.loop = Looped;
        _audioSource.clip = Clip;
    }

    /// <summary>
    /// A looping clip starts only if it is not playing already; a one-shot clip plays over any
    /// copy still sounding. ForceRestart plays the clip again from its start.
    /// </summary>
    public void play(bool ForceRestart = false){
        if(ForceRestart || (_audioSource.loop && !_audioSource.isPlaying))
            _audioSource.Play();
        else if(!_audioSource.loop)
            _audioSource.PlayOneShot(_audioSource.clip);
    }

    public void stop(){
        _audioSource.Stop();
    }
}
