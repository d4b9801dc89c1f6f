using System.Collections;
using UnityEngine;

/// <summary>
/// Music: plays the "Sound/BGM/" tracks on AudioManager's bgmSource at masterVolume and cross-fades
/// between them. Kept across scenes. A paused track stays paused until UnPauseBGM, even when the
/// track is changed meanwhile.
/// </summary>
public class BGMManager : MonoBehaviour
{
    private static BGMManager sInstance;
    private float volume = 1f;
    private string current;
    private bool paused;
    private Coroutine fade;

    public static BGMManager Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = new GameObject("@BGMManager").AddComponent<BGMManager>();
                DontDestroyOnLoad(sInstance.gameObject);
            }
            return sInstance;
        }
    }

    private AudioSource Source { get { return AudioManager.Instance.bgmSource; } }

    /// <summary>
    /// Applies at once, or from the next frame of a running cross-fade.
    /// </summary>
    public float masterVolume
    {
        get { return volume; }
        set
        {
            volume = value;
            if (fade == null) Source.volume = value;
        }
    }

    public void PlayBGM(string name)
    {
        StopFade();
        // The track already playing goes on instead of starting over.
        if (name != current || !Source.isPlaying) Play(name);
        Source.volume = volume;
    }

    public void CrossFadeBGM(string name, float seconds)
    {
        // Asked again for the track playing or fading in: it goes on.
        if (name == current) return;
        StopFade();
        fade = StartCoroutine(CrossFade(name, seconds));
    }

    public void PauseBGM()
    {
        if (!Source.isPlaying) return;
        AudioManager.Instance.PauseBGM();
        paused = true;
    }

    /// <summary>
    /// True when a paused track was resumed; false when none was paused, so the caller starts one.
    /// </summary>
    public bool UnPauseBGM()
    {
        if (!paused) return false;
        paused = false;
        AudioManager.Instance.UnPauseBGM();
        return true;
    }

    private void Play(string name)
    {
        current = name;
        AudioManager.Instance.PlayBGM(name, volume);
        if (paused) Source.Pause();
    }

    private void StopFade()
    {
        if (fade != null) StopCoroutine(fade);
        fade = null;
    }

    /// <summary>
    /// The old track fades out over the first half, the new one in over the second, in real time so
    /// a paused game still changes its music.
    /// </summary>
    private IEnumerator CrossFade(string name, float seconds)
    {
        float half = seconds * 0.5f;
        float start = Source.volume;
        for (float t = 0; t < half && Source.isPlaying; t += Time.unscaledDeltaTime)
        {
            Source.volume = start * (1f - t / half);
            yield return null;
        }
        Play(name);
        for (float t = 0; t < half; t += Time.unscaledDeltaTime)
        {
            Source.volume = volume * t / half;
            yield return null;
        }
        Source.volume = volume;
        fade = null;
    }
}
