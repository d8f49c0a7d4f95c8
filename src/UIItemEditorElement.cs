/*
 * Shows one item in a list row once its icon has loaded asynchronously. A version counter keeps a
 * slow, older load from overwriting the row after it has been refreshed with another item.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public partial class UIItemEditorElement : MonoBehaviour
{
    public VE_BaseWrapper Wrapper;

    /// <summary>
    /// Incremented on each Fresh; only the call holding the latest value may update the row.
    /// </summary>
    private int _freshVersion;

    public async void Fresh(VE_BaseWrapper wrapper, UnityAction action, ECreatorMode mode)
    {
        // Hides the previous icon right away so the old item's picture does not show while the new
        // one loads.
        Image_Item.gameObject.SetActive(false);
        
        Wrapper = wrapper;
        int version = ++_freshVersion;
        // The wrapper must be a VE_ItemWrapper, otherwise the cast yields null.
        await (Wrapper as VE_ItemWrapper).LoadIcon();
        // Example: Fresh(A) takes version 1, then Fresh(B) takes version 2 before A's icon
        // arrives; when A resumes, 1 != 2, so it returns and leaves the row to B.
        if (version != _freshVersion)
        {
            return;
        }
        
        if (wrapper.Icon != null)
        {
            Image_Item.sprite = wrapper.Icon;
        }

        Image_Item.gameObject.SetActive(wrapper.Icon != null);

        Text_ItemName.text = wrapper.Name;
        Text_ItemIDInfo.text = wrapper.Id.ToString();

        Button_Editor.onClick.RemoveAllListeners();
        Button_Editor.onClick.AddListener(()=> { _OnClickEditor(); });
        
        Button_Del.onClick.RemoveAllListeners();
        Button_Del.onClick.AddListener(()=>  { _OnClickRemove(); action?.Invoke(); });
        
        Button_Import.onClick.RemoveAllListeners();
        Button_Import.onClick.AddListener(()=> { _OnClickImport(); });

        // BuiltIn entries can only be imported; other modes allow edit and delete but not import.
        Button_Del.interactable = mode != ECreatorMode.BuiltIn;
        Button_Editor.interactable = mode != ECreatorMode.BuiltIn;
        Button_Import.interactable = mode == ECreatorMode.BuiltIn;
    }

    async void _OnClickEditor()
    {
        Wrapper.Editor();
    }

    async void _OnClickRemove()
    {
        Wrapper.Delete();
    }
    
    void _OnClickImport()
    {
        Wrapper.Import();
    }
}
