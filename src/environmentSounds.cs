/*
 * Plays impact sounds for this object's collisions. Start loads eighteen clips from Resources.
 * Hitting a box, garbage can or dumpster plays one of twelve impact, crash or glass clips at low
 * volume. Hitting a wall plays one of six ricochet clips, but only when this object carries none
 * of the four player tags.
 */
using UnityEngine;

public class environmentSounds : MonoBehaviour
{
    /// <summary>
    /// Four wood and metal impacts, chosen on rolls 1 to 4 of the twelve-way roll.
    /// </summary>
    AudioClip boxSound1;
    AudioClip boxSound2;
    AudioClip boxSound3;
    AudioClip boxSound4;

    /// <summary>
    /// Three metal crashes, chosen on rolls 5 to 7.
    /// </summary>
    AudioClip garbageSound1;
    AudioClip garbageSound2;
    AudioClip garbageSound3;

    /// <summary>
    /// Five glass breaks, chosen on rolls 8 to 12, so about five hits in twelve sound like glass.
    /// </summary>
    AudioClip glassBreak1;
    AudioClip glassBreak2;
    AudioClip glassBreak3;
    AudioClip glassBreak4;
    AudioClip glassBreak5;

    /// <summary>
    /// Six ricochets for wall hits, one for each roll from 1 to 6.
    /// </summary>
    AudioClip pigeonBounce1;
    AudioClip pigeonBounce2;
    AudioClip pigeonBounce3;
    AudioClip pigeonBounce4;
    AudioClip pigeonBounce5;
    AudioClip pigeonBounce6;

    // Start is called before the first frame update
    void Start()
    {
        // Loading once here keeps Resources out of each collision. A path that fails to load
        // leaves its field null, and SFXSingleton.Play given null stops the current sound instead
        // of playing one.
        boxSound1 = Resources.Load("SFX/Hitting Garbage/Metal & Wood Impact 01") as AudioClip;
        boxSound2 = Resources.Load("SFX/Hitting Garbage/Metal & Wood Impact 02") as AudioClip;
        boxSound3 = Resources.Load("SFX/Hitting Garbage/Metal & Wood Impact 03") as AudioClip;
        boxSound4 = Resources.Load("SFX/Hitting Garbage/Metal & Wood Impact 04") as AudioClip;

        garbageSound1 = Resources.Load("SFX/Hitting Garbage/Metal Crash 01") as AudioClip;
        garbageSound2 = Resources.Load("SFX/Hitting Garbage/Metal Crash 02") as AudioClip;
        garbageSound3 = Resources.Load("SFX/Hitting Garbage/Metal Crash 03") as AudioClip;

        glassBreak1 = Resources.Load("SFX/Hitting Garbage/Glass Break 01") as AudioClip;
        glassBreak2 = Resources.Load("SFX/Hitting Garbage/Glass Break 02") as AudioClip;
        glassBreak3 = Resources.Load("SFX/Hitting Garbage/Glass Break 03") as AudioClip;
        glassBreak4 = Resources.Load("SFX/Hitting Garbage/Glass Break 04") as AudioClip;
        glassBreak5 = Resources.Load("SFX/Hitting Garbage/Glass Break 05") as AudioClip;

        pigeonBounce1 = Resources.Load("SFX/Pigeon Bouncing/Rico & Whiz By Single 01") as AudioClip;
        pigeonBounce2 = Resources.Load("SFX/Pigeon Bouncing/Rico & Whiz By Single 02") as AudioClip;
        pigeonBounce3 = Resources.Load("SFX/Pigeon Bouncing/Rico & Whiz By Single 03") as AudioClip;
        pigeonBounce4 = Resources.Load("SFX/Pigeon Bouncing/Rico & Whiz By Single 04") as AudioClip;
        pigeonBounce5 = Resources.Load("SFX/Pigeon Bouncing/Rico & Whiz By Single 05") as AudioClip;
        pigeonBounce6 = Resources.Load("SFX/Pigeon Bouncing/Rico & Whiz By Single 06") as AudioClip;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Unity calls this once when a contact begins, so an object resting against a box sounds only
    /// on first touch; both branches test the other object's tag.
    /// </summary>
    void OnCollisionEnter(Collision coll)
    {
        // If we hit a box, garbage can, or dumpster...
        if (coll.gameObject.tag == "box" || coll.gameObject.tag == "garbageCan" || coll.gameObject.tag == "dumpster")
        {
            // Pick a random sound between 1 to 12 (number of sounds for these objects)
            int randomSFX = Random.Range(1, 13);

            // Use a switch to play the given sound
            switch(randomSFX)
            {
                // The roll excludes 13, so it runs from 1 to 12 with equal odds, and each case
                // picks exactly one clip.
                case 1:
                    // A scale of 0.33 plays this one-shot at a third of the source's volume, and
                    // all twelve object clips share this level.
                    SFXSingleton.instance.Play(boxSound1, 0.33f);
                    break;
                case 2:
                    SFXSingleton.instance.Play(boxSound2, 0.33f);
                    break;
                case 3:
                    SFXSingleton.instance.Play(boxSound3, 0.33f);
                    break;
                case 4:
                    SFXSingleton.instance.Play(boxSound4, 0.33f);
                    break;
                case 5:
                    SFXSingleton.instance.Play(garbageSound1, 0.33f);
                    break;
                case 6:
                    SFXSingleton.instance.Play(garbageSound2, 0.33f);
                    break;
                case 7:
                    SFXSingleton.instance.Play(garbageSound3, 0.33f);
                    break;
                case 8:
                    SFXSingleton.instance.Play(glassBreak1, 0.33f);
                    break;
                case 9:
                    SFXSingleton.instance.Play(glassBreak2, 0.33f);
                    break;
                case 10:
                    SFXSingleton.instance.Play(glassBreak3, 0.33f);
                    break;
                case 11:
                    SFXSingleton.instance.Play(glassBreak4, 0.33f);
                    break;
                case 12:
                    SFXSingleton.instance.Play(glassBreak5, 0.33f);
                    break;
                default:
                    SFXSingleton.instance.Play(boxSound1, 0.33f);
                    break;
            }
        }
        // Else if we hit a wall, and we are a pigeon
        else if(coll.gameObject.tag == "wall" && this.gameObject.tag != "player1" 
            && this.gameObject.tag != "player2" && this.gameObject.tag != "player3" && this.gameObject.tag != "player4")
        {
            // Pick a random sound between 1 to 6 (number of sounds for this situation)
            int randomSFX = Random.Range(1, 7);

            // Use a switch to play the given sound
            switch (randomSFX)
            {
                // Each roll from 1 to 6 maps to one ricochet. The 1.5 scale plays these louder
                // than the clip's own level and far above the 0.33 of the object sounds.
                case 1:
                    SFXSingleton.instance.Play(pigeonBounce1, 1.5f);
                    break;
                case 2:
                    SFXSingleton.instance.Play(pigeonBounce2, 1.5f);
                    break;
                case 3:
                    SFXSingleton.instance.Play(pigeonBounce3, 1.5f);
                    break;
                case 4:
                    SFXSingleton.instance.Play(pigeonBounce4, 1.5f);
                    break;
                case 5:
                    SFXSingleton.instance.Play(pigeonBounce5, 1.5f);
                    break;
                case 6:
                    SFXSingleton.instance.Play(pigeonBounce6, 1.5f);
                    break;
                default:
                    SFXSingleton.instance.Play(pigeonBounce1, 1.5f);
                    break;
            }
        }
    }
}
