/*
 * Handles one player's death. Start narrows the ball tags to those of the other three players and
 * removes any player without a connected joystick. A hit from an enemy ball plays a sound, credits
 * the ball's owner and removes this player, and removing tells ScoreManager that one fewer player
 * remains.
 */
using UnityEngine;

public class PlayerDie : MonoBehaviour
{
	AudioClip deathSound;
	
    [SerializeField]
    private int playerNumber = 1;

    string[] BallTags = { "p1Ball", "p2Ball", "p3Ball", "p4Ball" };
    string[] EnemyBallTags = { "p1Ball", "p2Ball", "p3Ball", "p4Ball" };

    // Start is called before the first frame update
    void Start()
    {
        // Player 2, for example, keeps p1Ball, p3Ball and p4Ball, so its own balls never kill it.
        string[] temp = new string[3];
        int j = 0;
        for (int i = 0; i < EnemyBallTags.Length; i++)
        {
            if (playerNumber - 1 != i)
            {
                temp[j++] = EnemyBallTags[i];
            }
        }

        EnemyBallTags = temp;
        
        // With two joysticks, players 3 and 4 are removed here, and each of them counts down
        // ScoreManager's remaining players.
        if (Input.GetJoystickNames().Length < playerNumber)
        {
            Remove();
            ScoreManager.instance.HideScore(playerNumber);
        }
    }

    void Awake()
    {
        deathSound = Resources.Load("SFX/hitWithPigeon") as AudioClip;
    }

    public void Remove()
    {
        enabled = false;
        gameObject.SetActive(false);

        ScoreManager.instance.Died();
    }

    private void OnCollisionEnter(Collision coll)
    {
        for (int i = 0; i < EnemyBallTags.Length; ++i)
        {
            if (EnemyBallTags[i] == coll.gameObject.tag)
            {
            	SFXSingleton.instance.Play(deathSound,0.7f);

                for (int j = 0; j < BallTags.Length; j++)
                {
                    if (BallTags[j] == coll.gameObject.tag)
                    {
                        // The tag's index in BallTags is the thrower's zero-based score slot, so a
                        // hit from p3Ball credits slot 2.
                        ScoreManager.instance.AddScore(j);
                    }
                }
                // After the point, so the round's end sees a winner at 10.
                Remove();
            }
        }
    }
}
