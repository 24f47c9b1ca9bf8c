/*
 * Plays music (looping) and effects by name, each on its own AudioSource with its clip loaded from
 * Resources/Sounds. Nothing starts while the sound setting is off.
 */
using System.Collections.Generic;
using UnityEngine;
using zenveLix.Unity;

public class SoundManager : SingletonScript<SoundManager>
{
    /// <summary>
    /// Music and effects are cached separately, so one name can have its own source in each
    /// dictionary.
    /// </summary>
    private Dictionary<string, AudioSource> musics = new Dictionary<string, AudioSource>();
    private Dictionary<string, AudioSource> effects = new Dictionary<string, AudioSource>();

    /// <summary>
    /// Creates one AudioSource per name on this object, loads its clip and caches it; later calls
    /// reuse it, so replaying a name restarts that source instead of layering a second one.
    /// </summary>
    AudioSource GetSource(Dictionary<string, AudioSource> sources, string name)
    {
        AudioSource source;
        if (!sources.TryGetValue(name, out source))
        {
            source = gameObject.AddComponent<AudioSource>();
            source.clip = Resources.Load<AudioClip>("Sounds/" + name);
            sources[name] = source;
        }
        return source;
    }

    public void PlayMusic(string name)
    {
        // When sound is off, or the name is null or empty, no source is created at all.
        if (!GameContext.Instance.soundon || string.IsNullOrEmpty(name))
            return;
        AudioSource source = GetSource(musics, name);
        source.loop = true;
        source.Play();
    }

    public void PauseMusic(string name)
    {
        // The null check comes first because Dictionary.ContainsKey throws on a null key.
        if (name != null && musics.ContainsKey(name))
            musics[name].Pause();
    }

    public void StopMusic(string name)
    {
        if (name != null && musics.ContainsKey(name))
            musics[name].Stop();
    }

    public void StopAllMusic()
    {
        foreach (var source in musics.Values)
            source.Stop();
    }

    public void PlayEffect(string name, bool loop = false)
    {
        if (!GameContext.Instance.soundon)
            return;
        AudioSource source = GetSource(effects, name);
        // loop is set on every call, so an effect that once looped plays only once when called
        // without loop.
        source.loop = loop;
        source.Play();
    }

    public void PauseEffect(string name)
    {
        if (effects.ContainsKey(name))
            effects[name].Pause();
    }
}
