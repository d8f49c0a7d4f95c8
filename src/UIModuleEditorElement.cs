/*
 * Shows one module in a list row: it loads the module's cover asynchronously, swaps between the
 * cover and the empty placeholder, fills in the localized title and description, and binds the
 * action buttons. A check after the await drops results that belong to an earlier refresh of the
 * row.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public partial class UIModuleEditorElement : MonoBehaviour
{
    public VE_BaseWrapper Wrapper;

    public async void Fresh(VE_BaseWrapper wrapper, UnityAction action, ECreatorMode mode)
    {
        // Hides the old cover at once so a reused row does not show the previous module's picture
        // while it loads.
        Image_ModuleCover.gameObject.SetActive(false);
        
        Wrapper = wrapper;
        // The wrapper must be a VE_ModuleWrapper, because both LoadIcon and Module are read
        // through this cast.
        VE_ModuleWrapper moduleWrapper = wrapper as VE_ModuleWrapper;
        await moduleWrapper.LoadIcon();
        // Example: Fresh(A) then Fresh(B); when A's load finishes, Wrapper is B, so A's call
        // returns without touching the row.
        if (Wrapper != wrapper)
            return;
        
        if (wrapper.Icon != null)
        {
            Image_ModuleCover.sprite = wrapper.Icon;
        }

        // Exactly one of the placeholder and the cover is active at a time, depending on whether
        // an icon was loaded.
        Trans_EmptyCover.gameObject.SetActive(wrapper.Icon == null);
        Image_ModuleCover.gameObject.SetActive(wrapper.Icon != null);

        // The title and description are read from the module's localized introduction config at
        // refresh time.
        Text_Title.text = moduleWrapper.Module.IntroduceConfig.Localization_Name.GetValue();
        Text_Des.text = moduleWrapper.Module.IntroduceConfig.Localization_Des.GetValue();

        Button_Edit.onClick.RemoveAllListeners();
        Button_Edit.onClick.AddListener(()=> { _OnClickEditor(); });
        
        Button_Del.onClick.RemoveAllListeners();
        Button_Del.onClick.AddListener(()=>  { _OnClickRemove(); action?.Invoke(); });
        
        Button_Import.onClick.RemoveAllListeners();
        Button_Import.onClick.AddListener(()=> { _OnClickImport(); });
        
        // BuiltIn modules can only be imported; other modes allow edit and delete but not import.
        Button_Del.interactable = mode != ECreatorMode.BuiltIn;
        Button_Edit.interactable = mode != ECreatorMode.BuiltIn;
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
