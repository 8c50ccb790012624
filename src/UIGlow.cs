/*
 * Shows the first child's Image as a highlight while the element is hovered or selected. The
 * highlight hides on pointer exit, on deselect and every time the element is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIGlow : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
{
    private Image m_Image;

    void Awake()
    {
        m_Image = transform.GetChild(0).GetComponent<Image>();
    }

    void OnEnable()
    {
        // Awake runs before the first OnEnable, so m_Image has already been found here.
        m_Image.enabled = false;
    }

    public virtual void OnPointerEnter(PointerEventData data)
    {
        m_Image.enabled = true;
    }

    public virtual void OnSelect(BaseEventData data)
    {
        m_Image.enabled = true;
    }

    public virtual void OnPointerExit(PointerEventData data)
    {
        m_Image.enabled = false;
    }

    public virtual void OnDeselect(BaseEventData data)
    {
        m_Image.enabled = false;
    }
}
