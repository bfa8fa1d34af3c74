// Plain stand-in for ClockStone's AudioController (a sound device, not its code): no sound is made.
// It keeps what plays, each sound for its length (one second unless Lengths gives one), and prints one
// line for each effect.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AudioController : MonoBehaviour
{
    public string[] musicPlaylist = new string[0];
    /// <summary>Lengths in seconds of the sounds that last other than one second.</summary>
    public Dictionary<string, float> Lengths = new Dictionary<string, float>();
    public float Volume = 100;
    public bool DisableAudio;
    /// <summary>What plays, with the time it ends.</summary>
    public readonly Dictionary<string, float> Playing = new Dictionary<string, float>();
    int playlistIndex = -1;

    // The controller outlives scene loads.
    void Awake() => DontDestroyOnLoad(gameObject);

    static AudioController Instance
    {
        get
        {
            var go = GameObject.Find("AudioController");
            return go == null ? null : go.GetComponent<AudioController>();
        }
    }

    public static void Play(string audioID) => Play(audioID, null);
    public static void Play(string audioID, Transform parent)
    {
        var a = Instance;
        if (a == null || a.DisableAudio) return;
        a.Playing[audioID] = Time.time + (a.Lengths.TryGetValue(audioID, out float length) ? length : 1);
        print("[AudioController] play " + audioID);
    }

    public static bool IsPlaying(string audioID)
    {
        var a = Instance;
        return a != null && a.Playing.TryGetValue(audioID, out float end) && end > Time.time;
    }

    // A stopped sound ends after its fade-out.
    public static void Stop(string audioID, float fadeOut)
    {
        var a = Instance;
        if (a == null || !IsPlaying(audioID)) return;
        a.Playing[audioID] = System.Math.Min(a.Playing[audioID], Time.time + fadeOut);
        print("[AudioController] stop " + audioID + " fading " + fadeOut + " s");
    }
    public static void StopAll() => StopAll(0);
    public static void StopAll(float fadeOut)
    {
        var a = Instance;
        if (a == null) return;
        a.playlistIndex = -1;
        foreach (string id in a.Playing.Keys.ToList()) Stop(id, fadeOut);
    }
    public static void StopMusic(float fadeOut)
    {
        var a = Instance;
        if (a == null) return;
        a.playlistIndex = -1;
        foreach (string id in a.musicPlaylist) Stop(id, fadeOut);
    }

    // Plays the playlist in turn.
    public static void PlayMusicPlaylist()
    {
        var a = Instance;
        if (a == null || a.musicPlaylist.Length == 0) return;
        a.playlistIndex = 0;
        Play(a.musicPlaylist[0]);
    }

    void Update()
    {
        if (playlistIndex >= 0 && !IsPlaying(musicPlaylist[playlistIndex]))
        {
            playlistIndex = (playlistIndex + 1) % musicPlaylist.Length;
            Play(musicPlaylist[playlistIndex]);
        }
    }
}
