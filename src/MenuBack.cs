/*
 * When JoyInput.RightButton(0) reports a press, this panel hides, the home panel shows again and
 * UI selection moves to a set object, so controller navigation carries on.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MenuBack : MonoBehaviour
{
    [SerializeField]
    private GameObject m_SelectOnBack;
    [SerializeField]
    private EventSystem m_Event;
    [SerializeField]
    private GameObject m_Home;

    void Update()
    {
        if (JoyInput.RightButton(0))
        {
            m_Home.SetActive(true);
            gameObject.SetActive(false);
            m_Event.SetSelectedGameObject(m_SelectOnBack);
        }
    }
}
