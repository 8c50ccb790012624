using UnityEngine;

/// <summary>
/// Plays a bounce sound on any collision in the menu.
/// </summary>
public class wallCollideSoundMenu : MonoBehaviour
{
    public AudioClip collideSound;

    // Start is called before the first frame update
    void Start()
    {
        collideSound = Resources.Load("SFX/Rico & Whiz By Single 06") as AudioClip;
    }

    void OnCollisionEnter()
    {
        SFXSingleton.instance.Play(collideSound, 0.5f);
    }
}
