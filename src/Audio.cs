using UnityEngine;

/// <summary>
/// A cached clip of AudioManager; priority 1 plays on sfxSource, 2 on sfxSource2.
/// </summary>
public struct Audio
{
    public AudioClip clip;
    public float volume;
    public int priority;
}
