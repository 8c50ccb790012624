/*
 * A trigger that catches this player's own balls. Start picks the matching tag, and a ball that
 * enters is stopped and its collider's parent object is deactivated.
 */
using System;
using UnityEngine;

public class reload : MonoBehaviour
{
    [SerializeField]
    private int playerNumber = 1;

    string[] ballTags = { "p1Ball", "p2Ball", "p3Ball", "p4Ball" };
    string friendlyBall = String.Empty;

    void Start()
    {
        for (int i = 0; i < ballTags.Length; i++)
        {
            // Player 2, for example, matches index 1, which is "p2Ball".
            if (playerNumber - 1 == i)
            {
                friendlyBall = ballTags[i];
            }
        }
    }

    void OnTriggerEnter(Collider c)
    {
        if (friendlyBall == c.gameObject.tag)
        {
            Rigidbody rb = c.GetComponentInParent<Rigidbody>();
            // Zeroing the velocity means a reused ball starts from rest when it is fired again.
            rb.velocity = Vector3.zero;
            c.transform.parent.gameObject.SetActive(false);
        }
    }
}
