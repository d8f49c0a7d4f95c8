using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Base of the developer debug panels: one shared instance, and rows (DebugDataSetElement) of a
/// name, a value and an action that a subclass adds in Init, which runs at Start. Each row is a
/// copy of DataSetElementTemplate placed beside it.
/// </summary>
public class DebugPanel : MonoBehaviour
{
    protected static DebugPanel _instance;

    public static bool HasInstance => _instance != null;

    public DebugDataSetElement DataSetElementTemplate;

    protected virtual void Start()
    {
        Init();
    }

    public virtual void Init()
    {
    }

    public DebugDataSetElement CreatDataSetElement(string name, string value, DebugDataSetElement.InputType inputType, UnityAction<string> callback)
    {
        if (DataSetElementTemplate == null)
        {
            return null;
        }
        var obj = Instantiate(DataSetElementTemplate.gameObject, DataSetElementTemplate.transform.parent);
        obj.SetActive(true);
        var element = obj.GetComponent<DebugDataSetElement>();
        element.Install(name, value, inputType, callback);
        return element;
    }
}
