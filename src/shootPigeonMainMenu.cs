/*
 * Spawns prefab copies on the menu when JoyInput.RightBumper(0) or the E key fires, pushing each
 * one forward and shifting it by a random offset.
 */
using UnityEngine;

public class shootPigeonMainMenu : MonoBehaviour
{
    public float shootForce;
    public GameObject projectile;

    private float m_Timer = 0.5f;
    private const float COOLDOWN = 0.1f;

    public AudioClip throwSound;

    void Start()
    {
        throwSound = Resources.Load("SFX/ThrowPigeon") as AudioClip;
    }

    void Update()
    {
        if (JoyInput.RightBumper(0) || Input.GetKeyDown(KeyCode.E))
        {
            // Unscaled time keeps throws working even when the time scale is zero. The timer's
            // starting value of 0.5 blocks the first half second, and after that throws are spaced
            // 0.1 seconds apart.
            if (m_Timer < Time.unscaledTime)
            {
                SFXSingleton.instance.Play(throwSound,1f);
                GameObject newPrefab = Instantiate(projectile, this.transform.position,
                this.transform.rotation);
                newPrefab.GetComponentInChildren<Rigidbody>().AddForce(transform.forward * shootForce);

                // Offset the spawn place a little bit
                Vector2 offset = UnityEngine.Random.insideUnitCircle * 40f;

                newPrefab.transform.position += new Vector3(offset.x,offset.y,0f);

                m_Timer = Time.unscaledTime + COOLDOWN;
            }
        }
    }
}
