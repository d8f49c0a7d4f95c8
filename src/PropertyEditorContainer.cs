/*
 * Forwards pointer clicks on a container to the PropertyEditor above it in the hierarchy. The
 * other pointer and drag interfaces are implemented with empty bodies, so those events stop at
 * this object instead of reaching handlers on its parents.
 */
using Battlehub.RTEditor;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PropertyEditorContainer : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler,
    IPointerExitHandler, IBeginDragHandler, IDragHandler, IDropHandler, IEndDragHandler, IPointerClickHandler
{
    private PropertyEditor m_propertyEditor;




    protected PropertyEditor ParentEditor
    {
        get
        {
            // The lookup is cached and retried only while the field is still null.
            if (m_propertyEditor == null)
            {
                m_propertyEditor = GetComponentInParent<PropertyEditor>();
                if (m_propertyEditor == null)
                {
                    // Fallback walk over the ancestors: GetComponentInParent skips inactive
                    // objects, while GetComponent finds the editor even on an inactive parent.
                    for (Transform parentTransform = transform.parent; parentTransform != null; parentTransform = parentTransform.parent)
                    {
                        m_propertyEditor = parentTransform.GetComponent<PropertyEditor>();
                        if (m_propertyEditor != null)
                        {
                            break;
                        }
                    }
                }
            }

            return m_propertyEditor;
        }
    }

    void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
    {
    }

    void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
    {
    }

    void IBeginDragHandler.OnBeginDrag(PointerEventData eventData)
    {
    }

    void IDropHandler.OnDrop(PointerEventData eventData)
    {
    }

    void IDragHandler.OnDrag(PointerEventData eventData)
    {
    }

    void IEndDragHandler.OnEndDrag(PointerEventData eventData)
    {
    }

    void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
    {
    }

    void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
    {
    }

    void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
    {
        // Throws if no ancestor has a PropertyEditor.
        ParentEditor.OnPointClick(this, eventData);
    }
}
