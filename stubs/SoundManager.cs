// Stand-in for the sound manager asset. There is no sound device: it keeps the mute flags, volumes,
// pause and what plays (music, and looping effects per object), and prints a line for each sound
// that would be heard.
using System.Collections.Generic;
using UnityEngine;

public static class SoundManager
{
    static bool musicMuted, sfxMuted, paused;
    static float musicVolume = 1f, sfxVolume = 1f;
    static string music;
    static readonly Dictionary<GameObject, List<string>> loops = new Dictionary<GameObject, List<string>>();

    public static void MuteMusic(bool mute) { musicMuted = mute; }
    public static void MuteSFX(bool mute) { sfxMuted = mute; }
    public static void SetVolumeMusic(float volume) { musicVolume = volume; }
    public static void SetVolumeSFX(float volume) { sfxVolume = volume; }
    public static bool IsPaused() { return paused; }
    public static void Pause() { paused = true; }
    public static void UnPause() { paused = false; }

    // Stops the music and every effect; nothing is left to be paused.
    public static void Stop() { music = null; loops.Clear(); paused = false; }

    public static void PlayConnection(string name, bool loop, int index)
    {
        music = name;
        if (!musicMuted && !paused) Debug.Log("music " + name + " at " + musicVolume);
    }

    public static void PlaySFX(string name) { PlaySFX(null, name); }

    public static void PlaySFX(GameObject on, string name, bool loop = false)
    {
        if (loop)
        {
            if (!loops.ContainsKey(on)) loops[on] = new List<string>();
            loops[on].Add(name);
        }
        if (!sfxMuted && !paused) Debug.Log("sfx " + name + (on ? " on " + on.name : "") + (loop ? " (loop)" : "") + " at " + sfxVolume);
    }

    public static void StopSFXObject(GameObject on) { loops.Remove(on); }
}
