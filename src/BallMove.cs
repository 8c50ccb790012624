/*
 * Pooled thrown ball that counts as free while inactive; Fire reactivates it, places it, clears
 * its rotation and gives it one flat impulse.
 */
using UnityEngine;

public class BallMove : MonoBehaviour, Poolable
{
    private Rigidbody m_Body;

    private void OnEnable()
    {
        if (m_Body == null)
        {
            m_Body = GetComponentInChildren<Rigidbody>();
        }
    }

    public void Fire(Vector3 force, Vector3 pos)
    {
        //to be safe set to true
        gameObject.SetActive(true);
        transform.position = pos;
        transform.rotation = Quaternion.identity;

        // Activating the object above means OnEnable has already cached m_Body before this impulse
        // is applied; the vertical part of the force is dropped.
        m_Body.AddForce(new Vector3(force.x, 0f, force.z), ForceMode.Impulse);
    }

    public bool IsAvailable()
    {
        return !gameObject.activeInHierarchy;
    }
}
