/*
 * Keeps one sound-effect player that persists across scenes. Any later copy destroys itself, and
 * callers use instance.Play to layer one-shot clips.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]

public class SFXSingleton : MonoBehaviour
{
    // We can use this to call things like "SFXSingleton.instance.Play(wallReferenceSFX);
    [HideInInspector]
    public static SFXSingleton instance;

    private AudioSource sfxSource;

    void Awake()
    {
        sfxSource = GetComponent<AudioSource>();
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
        {
            GameObject.Destroy(gameObject);
        }
    }

    public void Play(AudioClip clip, float volume)
    {
        if (clip == null)
        {
            sfxSource.Stop();
            return;
        }

        // PlayOneShot leaves the source's own clip unset, so this check skips only a clip that is
        // assigned to the source itself.
        if (clip == sfxSource.clip)
        {
            return;
        }

        sfxSource.PlayOneShot(clip, volume);
    }
}
