using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lets the thrower pull this bird back with the left bumper, at most once every 0.75 seconds.
/// </summary>
public class projectile : MonoBehaviour
{
    public FireBall player;
    private Rigidbody rb;

    // Recall timer (so you cannot spam)
    public bool _canRecall = true;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponentInChildren<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        if (player != null)
        {
            if (JoyInput.LeftBumper((ushort)player.playerNum))
                recall();
        }
    }

    private void recall()
    {
        // Only a bird tagged with the thrower's own ball tag can be recalled.
        if (gameObject.tag == "p" + player.playerNum + "Ball" && _canRecall == true)
        {
            // The impulse grows with distance, so a bird twice as far away gets twice the pull.
            rb.AddForce(player.transform.position - this.transform.position, ForceMode.Impulse);
            StartCoroutine(recallDelay());
        }
    }

    IEnumerator recallDelay()
    {
        _canRecall = false;
        yield return new WaitForSeconds(0.75f);
        _canRecall = true;
    }

    private void OnEnable()
    {
        // A pooled bird may be disabled while its delay is running, so the flag is reset on reuse.
        _canRecall = true;
    }
}
