/*
 * Hooks a SelectObjectViewModel on the same object to the project manager's selection handler for
 * this component's lifetime.
 */
using Battlehub.RTEditor;
using Battlehub.RTEditor.ViewModels;
using Battlehub.RTSL.Interface;
using UnityEngine;


public class RegisterSelection : MonoBehaviour
{
    private SelectObjectViewModel _selectObjectViewModel;

    private void Awake()
    {
        _selectObjectViewModel = GetComponent<SelectObjectViewModel>();
        if (_selectObjectViewModel != null)
        {
            _selectObjectViewModel.SelectionChanged +=
                CreatorProjectManager.Instance.AuxImpl.OnProjectItemSelectionChanged;
        }
    }

    private void OnDestroy()
    {
        if (_selectObjectViewModel != null)
        {
            // Raised once with null arguments before unsubscribing, so subscribers get a final
            // call with null sender and args.
            _selectObjectViewModel.SelectionChanged?.Invoke(null, null);
            _selectObjectViewModel.SelectionChanged -=
                CreatorProjectManager.Instance.AuxImpl.OnProjectItemSelectionChanged;
        }
    }
}
