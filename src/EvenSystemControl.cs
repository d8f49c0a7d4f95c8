/*
 * Clears the EventSystem's current selection. The _setting flag makes the three clear methods
 * non-reentrant: after a clear they wait for the end of the frame, and any call arriving meanwhile
 * returns without doing anything.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.EventSystems;

public class EvenSystemControl : MonoBehaviour
{
    public GameObject lastGameObject;          //最近选中对象
    bool              _setting;

    /// <summary>
    /// Clears only when a link's Linktable object is the selected one, stopping at the first match.
    /// With no match, no EventSystem or a null list, nothing changes.
    /// </summary>
    public async Task ClearCurObj(List<UISelectableLink> list)
    {
        if (EventSystem.current != null && list != null)
        {
            for (int index = 0; index < list.Count; index++)
            {
                if (list[index].Linktable.gameObject == EventSystem.current.currentSelectedGameObject)
                {
                    await ClearCurObj(list[index].Linktable.gameObject);
                    break;
                }
            }
        }
    }

    public async Task ClearCurObj(GameObject obj)
    {
        if (_setting)
        {
            return;
        }

        _setting = true;
        // Deselects only if obj is still the selected object, and then also forgets
        // lastGameObject, which the parameterless overload leaves as it is.
        if (obj == EventSystem.current.currentSelectedGameObject)
        {
            lastGameObject = null;
            EventSystem.current.SetSelectedGameObject(null);
        }

        await new WaitForEndOfFrame();

        _setting = false;
    }

    public async Task ClearCurObj()
    {
        if (_setting)
        {
            return;
        }

        _setting = true;
        EventSystem.current.SetSelectedGameObject(null);
        await new WaitForEndOfFrame();
        _setting = false;
    }
}
