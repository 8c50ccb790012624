/*
 * Charged throwing for one player: holding the right bumper charges the throw, which fires on
 * release or once the hold passes half a second. Each throw takes a ball from a ten-ball pool made
 * in Start, scales the force by hold time and marks the ball's projectile with this thrower. It
 * then starts a 0.3 second cooldown and clears the throw animation.
 */
using UnityEngine;

public class FireBall : MonoBehaviour
{
    AudioClip shootSound;
    public int playerNum = 1;
    [SerializeField]
    private string m_Path = "RedBird";
    [SerializeField]
    private Transform m_BallParent;
    private int m_Index = -1;
    private PlayerAnimation m_Anim;

    private float m_HeldTime;

    private const float MAX_FIRE_TIME = 0.5f;
    private const int AMMO_COUNT = 10;
    private const float DEFAULT_FORCE = 40f;
    private const float ADDED_PER_HELD = 60f;
    private const float FIRE_COOLDOWN = 0.3f;
    private float m_FireCooldown;

    void Start()
    {
        m_Index = ObjectPool.instance.CreatePool(m_Path, AMMO_COUNT);
        m_Anim = GetComponentInParent<PlayerAnimation>();
    }

    void Awake()
    {
        shootSound = Resources.Load("SFX/ThrowPigeon") as AudioClip;
    }

    void Update()
    {
        if (m_FireCooldown < Time.time)
        {
            if (JoyInput.RightBumper((ushort)playerNum))
            {
                m_Anim.Held();
                m_HeldTime += Time.deltaTime;

                // A full hold fires on its own, so the force stays near 40 + 60 × 0.5 = 70, a
                // little above that because the held time can overshoot by up to one frame.
                if (m_HeldTime > MAX_FIRE_TIME)
                {
                    Fire();
                }
            }
            else if (m_HeldTime > 0f)
            {
                Fire();
            }
        }
    }

    public void Fire()
    {
        BallMove ball = (BallMove)ObjectPool.instance.GetObject(m_Index);
        if (ball)
        {
            ball.transform.SetParent(m_BallParent);
            ball.Fire(transform.forward * (DEFAULT_FORCE + ADDED_PER_HELD * m_HeldTime), transform.position);

            SFXSingleton.instance.Play(shootSound,0.7f);
            // Set this ball's player
            projectile ballProjectile = ball.gameObject.GetComponentInChildren<projectile>();
            if(ballProjectile != null)
            {
                ballProjectile.player = this;
            }
        }

        // These resets run even when the pool gave no ball, so a throw from an empty pool still
        // costs the cooldown.
        m_HeldTime = 0f;
        m_FireCooldown = Time.time + FIRE_COOLDOWN;
        m_Anim.Fire();
    }
}
