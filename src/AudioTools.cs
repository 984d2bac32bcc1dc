using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays clips from Resources by name through AudioSources on one object: one source for the
/// music, and one for each sound, known by the handle that PlaySound returns.
/// </summary>
class AudioTools
{
    static GameObject root;
    static AudioSource music;
    static Dictionary<int, AudioSource> sounds = new Dictionary<int, AudioSource>();
    static int lastHandle;

    /// <summary>
    /// The music source, made with its object on first use.
    /// </summary>
    static AudioSource Music
    {
        get
        {
            if (!root)
            {
                root = new GameObject("AudioTools");
                music = root.AddComponent<AudioSource>();
                sounds.Clear();
            }
            return music;
        }
    }

    public static int PlaySound(string name, float volume, float pitch)
    {
        GameObject go = Music.gameObject;
        // Sources whose sound has ended are let go.
        foreach (int ended in sounds.Where(kv => !kv.Value.isPlaying).Select(kv => kv.Key).ToList())
        {
            StopSound(ended);
        }
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = Resources.Load<AudioClip>(name);
        source.volume = volume;
        source.pitch = pitch;
        source.Play();
        sounds.Add(++lastHandle, source);
        return lastHandle;
    }

    public static int PlaySound(string name)
    {
        return PlaySound(name, 1f, 1f);
    }

    public static void PlayMusic(string name, float volume, bool loop)
    {
        AudioSource source = Music;
        source.clip = Resources.Load<AudioClip>(name);
        source.volume = volume;
        source.loop = loop;
        source.Play();
    }

    public static void StopMusic()
    {
        if (root)
        {
            music.Stop();
        }
    }

    public static void StopSound(int handle)
    {
        if (sounds.ContainsKey(handle))
        {
            sounds[handle].Stop();
            GameObject.Destroy(sounds[handle]);
            sounds.Remove(handle);
        }
    }
}
