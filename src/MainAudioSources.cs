using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's sound player: background music on _backSouce, button effects and guide voices on
/// their own sources. Clips are read from Resources/Sounds by the enum name and kept once loaded.
/// </summary>
public class MainAudioSources : MonoBehaviour
{
    public static MainAudioSources Instance;

    /// <summary>
    /// Background music; its clip is set on the scene object.
    /// </summary>
    public AudioSource _backSouce;
    private AudioSource mEffectSource;
    private AudioSource mEffectSource2;
    private AudioSource mGuildSource;
    private Dictionary<string, AudioClip> mClips = new Dictionary<string, AudioClip>();

    void Awake()
    {
        Instance = this;
        _backSouce.loop = true;
        _backSouce.playOnAwake = false;
        mEffectSource = CreateSource("mEffectSource");
        mEffectSource2 = CreateSource("mEffectSource2");
        mGuildSource = CreateSource("mGuildSource");
    }

    private AudioSource CreateSource(string name)
    {
        GameObject obj = new GameObject(name);
        obj.transform.SetParent(transform, false);
        AudioSource source = obj.AddComponent<AudioSource>();
        source.loop = false;
        source.playOnAwake = false;
        return source;
    }

    private AudioClip GetClip(string name)
    {
        AudioClip clip;
        if (!mClips.TryGetValue(name, out clip))
        {
            clip = Resources.Load<AudioClip>("Sounds/" + name);
            mClips.Add(name, clip);
        }
        return clip;
    }

    /// <summary>
    /// Starts or stops the background music by the music switch (0 is on).
    /// </summary>
    public void OpenBackMusic()
    {
        if (Commons.MusicSwitch == 0)
        {
            if (!_backSouce.isPlaying)
                _backSouce.Play();
        }
        else
        {
            _backSouce.Stop();
        }
    }

    /// <summary>
    /// Applies the effect switch (0 is on): turning it off silences the effects now playing.
    /// </summary>
    public void OpenEffectMusic()
    {
        if (Commons.MusEffSwitch != 0)
        {
            mEffectSource.Stop();
            mEffectSource2.Stop();
            mGuildSource.Stop();
        }
    }

    /// <summary>
    /// Plays a button sound, replacing the one still playing.
    /// </summary>
    public void PlayEffectSound(eButtons button)
    {
        if (Commons.MusEffSwitch != 0)
            return;
        mEffectSource.clip = GetClip(button.ToString());
        mEffectSource.Play();
    }

    /// <summary>
    /// Plays a sound over whatever is playing (scores, rewards).
    /// </summary>
    public void PlayEffectSound2(eButtons button)
    {
        if (Commons.MusEffSwitch != 0)
            return;
        mEffectSource2.PlayOneShot(GetClip(button.ToString()));
    }

    /// <summary>
    /// Plays a guide voice; a new step's voice cuts the previous one.
    /// </summary>
    public void PlayGuildSound(eGuildSounds sound)
    {
        if (Commons.MusEffSwitch != 0)
            return;
        mGuildSource.clip = GetClip(sound.ToString());
        mGuildSource.Play();
    }
}
