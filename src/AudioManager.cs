/*
 * Awake makes the AudioSources before any Start, so the Sound methods and both mute toggles work
 * on them. Start then applies the saved setting, and a key never saved also reads as 0, so sound
 * begins muted until a nonzero value is saved.
 */
using UnityEngine;

/// <summary>
/// Plays the game's named sounds, each through an AudioSource of its own; a saved "Sound" of 0 keeps them muted.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;
    public Sound[] sounds;

    void Awake()
    {
        instance = this;
        foreach (Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;
        }
    }

    void Start()
    {
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            MuteSounds();
        }
    }

    void Play(string name)
    {
        // Plays the first Sound whose name matches exactly.
        System.Array.Find(sounds, s => s.name == name).source.Play();
    }

    public void SoundHit() { Play("Hit"); }
    public void SoundPerfectPass() { Play("PerfectPass"); }
    public void SoundLevelEnd() { Play("LevelEnd"); }
    public void SoundCoin() { Play("Coin"); }
    public void SoundColorChange() { Play("ColorChange"); }

    public void MuteSounds()
    {
        foreach (Sound s in sounds) s.source.mute = true;
    }

    public void PlaySounds()
    {
        foreach (Sound s in sounds) s.source.mute = false;
    }
}
