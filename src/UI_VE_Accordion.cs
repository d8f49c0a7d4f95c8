/*
 * Pooled accordion element. On Fresh it asks the shared UIVisualElementPool for a name input and a
 * content area, both parented under Trans_Accordion. On Clear it hands both back and then recycles
 * itself into Pool_Accordion. It always reports a null parent container and ignores any parent it
 * is given.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UIWidgets;

public class UI_VE_Accordion : MonoBehaviour,I_VEComponent,I_VEContainer
{
    public Transform Trans_Accordion;
    public List<object> Datas;
    public Accordion Accordion;
    
    
    
    public string ContainerName;
    public UI_VE_InputField NameInput;
    public UI_VE_Accordion_Content ChildContent;
    public void Fresh(string nameStr,UnityAction<string> onChange)
    {
        NameInput=PrefabSingleton<UIVisualElementPool>.Instance.CreateInputField(Trans_Accordion,nameStr,onChange);
        ChildContent = PrefabSingleton<UIVisualElementPool>.Instance.CreatContent(Trans_Accordion);
    }
    /// <summary>
    /// Needs a prior Fresh, because NameInput and ChildContent are dereferenced here. Each one goes
    /// through the pool's ClearTarEle and then its own Clear, and only after that are the data
    /// source emptied and this object recycled.
    /// </summary>
    public void Clear()
    {
        PrefabSingleton<UIVisualElementPool>.Instance.ClearTarEle(NameInput);
        PrefabSingleton<UIVisualElementPool>.Instance.ClearTarEle(ChildContent);
        NameInput.Clear();
        ChildContent.Clear();
        Accordion.DataSource.Clear();
        
        PrefabSingleton<UIVisualElementPool>.Instance.Pool_Accordion.Recycle(transform);
    }
    public Transform GetEleTrs() {return transform;}
    public string GetEleName()
    {
        if (string.IsNullOrEmpty(ContainerName))
        {
            return string.Empty;
        }
        return ContainerName;
    }
    public I_VEContainer GetParentContainer() { return null;}
    public void SetParentContainer(I_VEContainer parent) { return;}

    public void Awake()
    {
        Trans_Accordion = transform.Find("Viewport/Content/Trans_Accordion").GetComponent<Transform>();
    }
}
