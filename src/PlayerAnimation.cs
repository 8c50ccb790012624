/*
 * Drives the Animator's Throw bool: Held sets it true while a throw charges, and Fire clears it
 * once the throw happens.
 */
using UnityEngine;

public class PlayerAnimation : MonoBehaviour
{
    private const string THROW_FLAG = "Throw";
    private Animator m_Anim;

    void Start()
    {
        m_Anim = GetComponent<Animator>();
    }

    public void Fire()
    {
        m_Anim.SetBool(THROW_FLAG, false);
    }

    public void Held()
    {
        m_Anim.SetBool(THROW_FLAG, true);
    }
}
