using System.Collections.Generic;
using UnityEngine;
using com.norriria.gameworks;

/// <summary>
/// Background music and sound effects. Every sound plays from its own AudioSource on a lasting
/// "Sound" object: "Sound/BGM/&lt;name&gt;" (looping) and "Sound/SE/&lt;name&gt;", made the first time
/// that name is played. Clips are loaded from Resources "Sound/BGM/&lt;name&gt;" and "Sound/SE/&lt;name&gt;".
/// One BGM plays at a time. The on/off setting is kept in PlayerPrefs ("SoundEnable", on by
/// default), so it survives a restart; off mutes every source without stopping it.
/// </summary>
public static class Sound
{
    /// <summary>
    /// Names of sounds that callers pass as Key.x.ToString().
    /// </summary>
    public enum Key
    {
        pyoko,
        match,
        mono_in,
        punch,
    }

    const string EnableKey = "SoundEnable";

    static GameObject soundGO;
    static Transform bgmTF;
    static Transform seTF;
    static List<AudioSource> sources = new List<AudioSource>();

    public static bool isEnable
    {
        get { return PlayerPrefs.GetInt(EnableKey, 1) == 1; }
    }

    /// <summary>
    /// Makes the lasting sound object (again, if a scene reset dropped it). Every other call does
    /// this first, so sound also works when Initializer has not run.
    /// </summary>
    public static void Initialize()
    {
        if (soundGO != null)
        {
            return;
        }
        soundGO = new GameObject("Sound");
        Object.DontDestroyOnLoad(soundGO);
        bgmTF = new GameObject("BGM").transform;
        bgmTF.SetParent(soundGO.transform, false);
        seTF = new GameObject("SE").transform;
        seTF.SetParent(soundGO.transform, false);
        sources.Clear();
        // SoundPauseComponents pauses every source on the pause event (an ad on screen) and
        // resumes it on the live event; each new source is added to it as it is made.
        soundGO.AddComponent<SoundPauseComponents>().CAudiosources = sources.ToArray();
    }

    public static void PlayBGM(string name, float volume = 1f)
    {
        AudioSource source = GetSource(name, true);
        foreach (AudioSource other in sources)
        {
            if (other != source && other.loop)
            {
                other.Stop();
            }
        }
        source.volume = volume;
        // The same BGM asked for again keeps playing from where it is.
        if (!source.isPlaying)
        {
            source.Play();
        }
    }

    public static void PlaySE(string name, float volume = 1f)
    {
        AudioSource source = GetSource(name, false);
        source.volume = volume;
        source.Play();
    }

    public static void StopAllSound()
    {
        Initialize();
        foreach (AudioSource source in sources)
        {
            source.Stop();
        }
    }

    public static void SetSoundEnable()
    {
        SetEnable(true);
    }

    public static void SetSoundDisable()
    {
        SetEnable(false);
    }

    static void SetEnable(bool enable)
    {
        PlayerPrefs.SetInt(EnableKey, enable ? 1 : 0);
        PlayerPrefs.Save();
        Initialize();
        foreach (AudioSource source in sources)
        {
            source.mute = !enable;
        }
    }

    static AudioSource GetSource(string name, bool loop)
    {
        Initialize();
        Transform group = loop ? bgmTF : seTF;
        Transform t = group.Find(name);
        if (t != null)
        {
            return t.GetComponent<AudioSource>();
        }
        GameObject go = new GameObject(name);
        go.transform.SetParent(group, false);
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = Resources.Load<AudioClip>((loop ? "Sound/BGM/" : "Sound/SE/") + name);
        source.loop = loop;
        source.mute = !isEnable;
        sources.Add(source);
        soundGO.GetComponent<SoundPauseComponents>().CAudiosources = sources.ToArray();
        return source;
    }
}
