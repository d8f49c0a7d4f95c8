/*
 * Shows one entry's id and name in a list row and wires its three buttons to the entry's wrapper.
 * Fresh can be called again on a reused row, and each call rebinds everything to the new wrapper.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
  
public partial class UIInterludeStudyEditorElement : MonoBehaviour
{
    public VE_InterludeStudyWrapper Wrapper;

    /// <summary>
    /// Expects a VE_InterludeStudyWrapper; the `as` cast gives null for any other wrapper type.
    /// </summary>
    public void Fresh(VE_BaseWrapper wrapper, UnityAction action, ECreatorMode mode)
    {
        Wrapper = wrapper as VE_InterludeStudyWrapper;

        // Clearing first keeps a reused row from stacking listeners, which would make one click
        // run several times.
        Button_Editor.onClick.RemoveAllListeners();
        Button_Editor.onClick.AddListener(() => { OnClickEditor(); });

        Button_Del.onClick.RemoveAllListeners();
        Button_Del.onClick.AddListener(() =>
        {
            // Delete runs before the caller's callback, so the callback sees the entry already
            // removed.
            OnClickRemove();
            action?.Invoke();
        });

        Button_Import.onClick.RemoveAllListeners();
        Button_Import.onClick.AddListener(() => { _OnClickImport(); });

        // BuiltIn entries can only be imported; in every other mode they can be edited or deleted
        // but not imported.
        Button_Del.interactable = mode != ECreatorMode.BuiltIn;
        Button_Editor.interactable = mode != ECreatorMode.BuiltIn;
        Button_Import.interactable = mode == ECreatorMode.BuiltIn;
        
        Text_Id.text = Wrapper.Id.ToString();
        Text_Name.text = Wrapper.Name;
    }

    void OnClickEditor()
    {
        Wrapper.Editor();
    }

    void OnClickRemove()
    {
        Wrapper.Delete();
    }
    
    void _OnClickImport()
    {
        Wrapper.Import();
    }
}
