/*
 * Plays one of three recall sounds, picked at random, on each frame in which JoyInput.LeftBumper
 * is true for this player.
 */
using UnityEngine;

public class playerSounds : MonoBehaviour
{
    AudioClip reloadSound1;
    AudioClip reloadSound2;
    AudioClip reloadSound3;

    public ushort playerNum;
    // Start is called before the first frame update
    void Start()
    {
        // Clips load once here; a missing clip stays null, which makes reloadSFXSingleton.Play
        // stop its source.
        reloadSound1 = Resources.Load("sfx/RecallPigeon_1") as AudioClip;
        reloadSound2 = Resources.Load("sfx/RecallPigeon_2") as AudioClip;
        reloadSound3 = Resources.Load("sfx/RecallPigeon_3") as AudioClip;
    }

    // Update is called once per frame
    void Update()
    {
        if (JoyInput.LeftBumper(playerNum))
        {
            // Rolls 1 to 3 with equal odds. reloadSFXSingleton drops new clips while one is still
            // playing, so repeated frames of input do not stack sounds.
            int randomNum = Random.Range(1, 4);

            switch (randomNum)
            {
                case 1:
                    reloadSFXSingleton.instance.Play(reloadSound1);
                    break;
                case 2:
                    reloadSFXSingleton.instance.Play(reloadSound2);
                    break;
                case 3:
                    reloadSFXSingleton.instance.Play(reloadSound3);
                    break;
                default:
                    reloadSFXSingleton.instance.Play(reloadSound3);
                    break;
            }
        }
    }
}
