/*
 * Pulls this body sideways toward another body's position, predicted 0.1 seconds ahead, like a
 * spring of strength 50.
 */
using UnityEngine;

public class RagdollFollow : MonoBehaviour
{
    [SerializeField]
    private Rigidbody m_Other;
    private Rigidbody m_Body;

    private const float FOLLOW_FORCE = 50f;
    private const float VELOCITY_LEAD = 0.1f;

    private void OnEnable()
    {
        if (m_Body == null)
        {
            m_Body = GetComponent<Rigidbody>();
            m_Body.AddForce(m_Body.velocity * m_Body.mass);
        }
    }

    void FixedUpdate()
    {
        // Follow player
        Vector3 force = FOLLOW_FORCE * (m_Other.transform.position + m_Other.velocity * VELOCITY_LEAD - transform.position);
        // Example: the other body sits at x 2 moving 10 per second and this one sits at x 0, so
        // the target is 3 and the force is 150.
        m_Body.AddForce(new Vector3(force.x, 0f, force.z));
    }
}
