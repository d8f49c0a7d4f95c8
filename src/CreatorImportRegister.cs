/*
 * Triggers regeneration of the resource table whenever an import finishes, from either the
 * asset-library import panel or the file import panel on the same GameObject. Awake caches both
 * view models. OnEnable subscribes OnImportCompleted to each panel's completion event, and
 * OnDisable removes those subscriptions, so the handler is only attached while the component is
 * enabled. Every completion calls CreatorMenu.GenerateReferenceConfigure with CompleteAction.
 */
using System;
using UnityEngine;
using Battlehub.RTEditor.ViewModels;
using Battlehub.UIControls.MenuControl;
using Battlehub.RTEditor;
using Battlehub.RTSL.Interface;
using Battlehub.RTCommon;
using Battlehub.RTSL;
using Battlehub.UIControls;
using UnityEngine.Events;
using Object = UnityEngine.Object;

//编辑器导入时，尝试生成表格
public class CreatorImportRegister : MonoBehaviour
{
    //资产库导入面板
    private AssetLibraryImportViewModel _assetLibraryImportView;
    //导入文件面板
    private ImportFileViewModel _importFileViewModel; 
    /// <summary>
    /// Runs last in the generation callback, after the resource library is refreshed and the
    /// success tip is shown; it may be left null.
    /// </summary>
    public Action CompleteAction;
    
    private void Awake()
    {
        _assetLibraryImportView = GetComponent<AssetLibraryImportViewModel>();
        // Either component may be missing. OnEnable and OnDisable skip a null panel, and because
        // Awake runs before the first OnEnable, these references are set before any subscription.
        _importFileViewModel = GetComponent<ImportFileViewModel>();
    }

    private void OnDestroy()
    {
        
    }

    private void OnEnable()
    {
        //资产库导入完成时，生成资产包索引表格
        if (_assetLibraryImportView != null)
            _assetLibraryImportView.ImportCompleted += OnImportCompleted;
        
        //文件导入完成时，生成资产包索引表格
        if(_importFileViewModel != null)
            _importFileViewModel.ImportDoneFunc.AddListener(OnImportCompleted);
    }

    private void OnDisable()
    {
        //资产库导入完成时，生成资产包索引表格
        if (_assetLibraryImportView != null)
            _assetLibraryImportView.ImportCompleted -= OnImportCompleted;
        
        //文件导入完成时，生成资产包索引表格
        if(_importFileViewModel != null)
            _importFileViewModel.ImportDoneFunc.RemoveListener(OnImportCompleted);
    }

    private void OnImportCompleted()
    {
        CreatorMenu.GenerateReferenceConfigure(CompleteAction);
    }
}
