/*
 * A single persistent player for recall sounds, set up the same way as SFXSingleton; any later
 * copy destroys itself.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]

public class reloadSFXSingleton : MonoBehaviour
{
    [HideInInspector]
    public static reloadSFXSingleton instance;

    private AudioSource reloadSFXSource;

    void Awake()
    {
        reloadSFXSource = GetComponent<AudioSource>();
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

    public void Play(AudioClip clip)
    {
        if (clip == null)
        {
            reloadSFXSource.Stop();
            return;
        }

        

        if(clip == reloadSFXSource.clip)
        {
            return;
        }

        // Unlike SFXSingleton, a new clip is dropped while anything still plays on this source, so
        // only one recall sound is heard at a time.
        if (!reloadSFXSource.isPlaying)
        {
            reloadSFXSource.PlayOneShot(clip);
        }
    }
}
