/*
 * Serves as the creator editor's callback layer, turning UI events into actions on editor services
 * and on the scene's design-root objects. Project-pane selection is forwarded to the project
 * manager's preview callback. Each hierarchy tree row gets an icon and, for design roots and their
 * branches, add or remove buttons, chosen from what its GameObject holds. The branch handlers edit
 * the MapRoomDesignRoot's branch lists and refresh the inspector. Menu handlers open windows
 * through services resolved from IOC, or exit the editor and prepare the mod manager panel for
 * upload.
 */
using System.Collections.Generic;
using Battlehub.RTSL.Interface;
using Battlehub.UIControls;
using Battlehub.UIControls.DockPanels;
using Battlehub.UIControls.MenuControl;
using Battlehub.RTEditor;
using Battlehub.RTCommon;
using System.Linq;
using UnityEngine;
using Battlehub.RTEditor.ViewModels;
using System;
using Sirenix.OdinInspector;
using UnityEngine.Events;
public class CreatorAuxImpl 
{
    public void OnProjectItemSelectionChanged(IEnumerable<ProjectItem> unslectedItems, IEnumerable<ProjectItem> selectedItems)
    {
        // The callback is read once per event and may be null, in which case nothing is previewed
        // or cleared.
        UnityAction<bool,ProjectItem> callBack = MonoSingleton<CreatorProjectManager>.Instance.PreviewCallBack;
        if (selectedItems != null && selectedItems.Count() != 0)
        {
            // With several items selected, only the last one is considered.
            ProjectItem target = selectedItems.Last();
            // A selected item whose extension is not in this list invokes nothing, so a preview
            // already shown stays as it is.
            if(target != null && (target.Ext == ".rttex" || target.Ext == ".rtaud" || target.Ext == ".rtprefab" || target.Ext == ".jpg"
                || target.Ext == ".png" || target.Ext == ".wav" || target.Ext == ".mp3" || target.Ext == ".ogg" || target.Ext == ".txt") && callBack != null)
            {
                callBack.Invoke(true,target);
            }
        }
		else
        {
            // A null or empty selection clears the preview by invoking the callback with false and
            // a null item.
            if (callBack != null)
                callBack.Invoke(false, null);
        }
    }
    public void OnObjectAdded(RectTransform trans, GameObject target)
    {
        RTELayoutConfig.SpriteListData spriteList = RTELayoutConfig.Instance.SpriteList;
        if (trans == null) { return; }
        VirtualizingTreeViewItem item = trans.GetComponent<VirtualizingTreeViewItem>();
        if (item == null || target == null) { return; }
        // Both buttons are hidden and their listeners removed before anything is chosen, so that a
        // row bound to a new object keeps no button or handler from an earlier binding.
        item.Button_Add.gameObject.SetActive(false);
        item.Button_Reduce.gameObject.SetActive(false);

        item.Button_Add.onClick.RemoveAllListeners();
        item.Button_Reduce.onClick.RemoveAllListeners();
        Sprite sprite = spriteList.DefultIcon;
        // An empty key matches no case below, so the row keeps the default icon.
        string key = _GetObjectSpriteKey(target);
        switch (key)
        {
            case "MOD_Data_Room": sprite = spriteList.Room; break;
            case "MapRoomDesignRoot":
                sprite = spriteList.DesignRoot;
                item.Button_Add.gameObject.SetActive(true);
                // The lambda captures this row and object, so the handler acts on the pair bound
                // when the listener was added.
                item.Button_Add.onClick.AddListener(() => { _OnBranchAdd(trans, target); });
                break;
            case "Branch":
                sprite = spriteList.Branch;
                item.Button_Reduce.gameObject.SetActive(true);
                item.Button_Reduce.onClick.AddListener(() => { _OnBranchReduce(trans, target); });
                break;
            // The Common child reuses the branch sprite but gets no remove button, so it cannot be
            // deleted from the tree.
            case "Common": sprite = spriteList.Branch; break;
            case "MOD_Data_Npc": sprite = spriteList.Npc; break;
            case "MOD_Data_Door": sprite = spriteList.Door; break;
            case "MOD_Data_Node": sprite = spriteList.Node; break;
            case "AstarPath": sprite = spriteList.Road; break;
            case "MapRoomLightRoot": sprite = spriteList.LightRoot; break;            
            case "ArtRoot": sprite = spriteList.ArtRoot; break;
            case "Camera": sprite = spriteList.CameraRoot; break;
        }
        item.SetIcon(sprite);
    }
    /// <summary>
    /// Returns a key naming what the object is. Membership in a parent design root is tested before
    /// the object's own components, so a branch child is reported as "Branch" whatever components
    /// it carries.
    /// </summary>
    string _GetObjectSpriteKey(GameObject taget)
    {
        //分支和Common
        if (taget.transform.parent != null)
        {
            MapRoomDesignRoot designRoot = taget.transform.parent.GetComponent<MapRoomDesignRoot>();
            if (designRoot != null)
            {
                if (designRoot.Common == taget.transform)
                {
                    return "Common";
                }

                // Only one list is consulted: Branchs when BranchDatas is empty, otherwise
                // BranchDatas, matched through each entry's Node.
                if (designRoot.BranchDatas.Count == 0)
                {
                    for (int i = designRoot.Branchs.Count - 1; i >= 0; i--)
                    {
                        if (designRoot.Branchs[i] == taget.transform)
                        {
                            return "Branch";
                        }
                    }
                }
                else
                {
                    for (int i = designRoot.BranchDatas.Count - 1; i >= 0; i--)
                    {
                        if (designRoot.BranchDatas[i].Node == taget.transform)
                        {
                            return "Branch";
                        }
                    }
                }
               
            }
        }
       
      
        // The first matching component decides the key, so an object holding both MOD_Data_Room
        // and MOD_Data_Npc is reported as a room.
        if (taget.GetComponent<MOD_Data_Room>() != null)
        {
            return "MOD_Data_Room";
        }
        if (taget.GetComponent<MapRoomDesignRoot>() != null)
        {
            return "MapRoomDesignRoot";
        }
        if (taget.GetComponent<MOD_Data_Npc>() != null)
        {
            return "MOD_Data_Npc";
        }
        if (taget.GetComponent<MOD_Data_Door>() != null)
        {
            return "MOD_Data_Door";
        }
        if (taget.GetComponent<MOD_Data_Node>() != null)
        {
            return "MOD_Data_Node";
        }
        if (taget.GetComponent<AstarPath>() != null)
        {
            return "AstarPath";
        }
        if (taget.GetComponent<MapRoomLightRoot>() != null)
        {
            return "MapRoomLightRoot";
        }
        // Matching by name comes last, after every component check.
        if (taget.name == "ArtRoot")
        {
            return "ArtRoot";
        }
        if (taget.name == "Camera")
        {
            return "Camera";
        }
        // No match yields an empty key, which maps to the default icon.
        return "";
    }
    /// <summary>
    /// Creates a new branch under a design root, choosing the list to update from
    /// CheckIsShowBranchs.
    /// </summary>
    void _OnBranchAdd(RectTransform trans, GameObject target)
    {
        MapRoomDesignRoot designRoot = target.GetComponent<MapRoomDesignRoot>();
        if (designRoot != null)
        {
            GameObject branch = new GameObject();
            // ExposeToEditor is the runtime editor's marker that lets the hierarchy show the new
            // object.
            branch.AddComponent<ExposeToEditor>();
            if (designRoot.CheckIsShowBranchs())
            {
                // Names count from one: with two branches already listed, the new one is named
                // Branch3.
                branch.name = "Branch" + (designRoot.Branchs.Count + 1);
                designRoot.Branchs.Add(branch.transform);
            }
            else
            {
                branch.name = "Branch" + (designRoot.BranchDatas.Count + 1);
                DesignRooBranchData branchData = new DesignRooBranchData();
                branchData.Node = branch.transform;
                // Index is the count before the add, so it is zero-based. With two entries, the
                // third gets Index 2 while its name is Branch3.
                branchData.Index = designRoot.BranchDatas.Count;
                designRoot.BranchDatas.Add(branchData);
            }
           
            // Placement relative to the design root is left to GameHelper.RestTransform.
            GameHelper.RestTransform(branch.transform, target.transform);
            InspectorViewModel inspectorViewModel = IOC.Resolve<InspectorViewModel>();
            if (inspectorViewModel != null)
            {
                // The inspector is refreshed so that the branch lists it displays include the new
                // entry.
                inspectorViewModel.Fresh();
            }
            ExposeToEditor item = (ExposeToEditor)trans.GetComponent<VirtualizingTreeViewItem>().Item;
            if (item != null)
            {
                // The tree row's bound item is asked to add its children, if it has a handler set,
                // so the new branch shows up without being re-expanded.
                item.AddChildren?.Invoke();
            }
        }
    }

    /// <summary>
    /// Removes a branch from whichever list currently holds branches, the same choice
    /// _GetObjectSpriteKey makes, and destroys its GameObject.
    /// </summary>
    void _OnBranchReduce(RectTransform trans, GameObject target)
    {
        MapRoomDesignRoot designRoot = target.transform.parent.GetComponent<MapRoomDesignRoot>();
        if (designRoot != null)
        {
            if (designRoot.BranchDatas.Count == 0)
            {
                for (int i = designRoot.Branchs.Count - 1; i >= 0; i--)
                {
                    Transform branch = designRoot.Branchs[i];
                    if (branch == target.transform)
                    {
                        designRoot.Branchs.Remove(branch);
                        GameObject.Destroy(target);
                        // Stops at the first match, so only one entry is removed even if the same
                        // transform were listed twice.
                        break;
                    }
                }
            }
            else
            {
                for (int i = designRoot.BranchDatas.Count - 1; i >= 0; i--)
                {
                    DesignRooBranchData branchData = designRoot.BranchDatas[i];
                    if (branchData.Node == target.transform)
                    {
                        designRoot.BranchDatas.Remove(branchData);
                        // Unity's Destroy takes effect at the end of the frame, so the object
                        // still exists for the rest of this call.
                        GameObject.Destroy(target);
                        break;
                    }
                }
            }
            // The row is hidden at once, whether or not a matching entry was found, instead of
            // waiting for the hierarchy to notice the destroyed object.
            trans.gameObject.SetActive(false);
            InspectorViewModel inspectorViewModel = IOC.Resolve<InspectorViewModel>();
            if (inspectorViewModel != null)
            {
                inspectorViewModel.Fresh();
            }
        }
    }
    /// <summary>
    /// 菜单按钮切换
    /// </summary>
    /// <param name="meunButton"></param>
    public void MenuIconSwitch(MainMenuButton meunButton)
    {

    }
    /// <summary>
    /// 视图点击
    /// </summary>
    public void OnVisualEditorButtonClick()
    {
        IWindowManager windowManager = IOC.Resolve<IWindowManager>();
        // Windows are opened by their registered type name through the window manager.
        windowManager.CreateWindow("VisualEditor", true, RegionSplitType.None, .3f, null);
    }
    /// <summary>
    /// PC端快捷运行
    /// </summary>
    public async void RunTestEditorModule()
    {
        // Being async void, this cannot be awaited by its caller; the config view opens only once
        // GetTestConfig has completed.
        CreatorHelper.CreatorConfigView(await MonoSingleton<CreatorProjectManager>.Instance.GetTestConfig(), "");
    }
    /// <summary>
    /// 场景素材
    /// </summary>
    public void OnSceneImportClick()
    {
        // Scene import opens only when RuntimeEditor.EnableExplore is set; otherwise the user sees
        // a tip instead.
        if (RuntimeEditor.EnableExplore)
        {
            Debug.Log("点击场景素材按钮");
            IWindowManager windowManager = IOC.Resolve<IWindowManager>();
            windowManager.CreateWindow("SceneImportEditor", true, RegionSplitType.None, .3f, null);
        }
        else
        {
            CreatorHelper.ShowTip("暂未开放此功能");
        }
    }
    /// <summary>
    /// 素材导入
    /// </summary>
    public void OnAssetImportClick()
    {
        IRuntimeEditor runtimeEditor = IOC.Resolve<IRuntimeEditor>();
        runtimeEditor.CreateOrActivateWindow(RuntimeWindowType.AssetImportEditor.ToString());
    }
    /// <summary>
    /// 角色模型
    /// </summary>
    public void OnRoleModelClick()
    {
        IWindowManager windowManager = IOC.Resolve<IWindowManager>();
        windowManager.CreateWindow("RoleModelEditor", true, RegionSplitType.None, .3f, null);
    }
    /// <summary>
    /// 模块打包
    /// </summary>
    public async void OnModuleBuildClick()
    {
        RTE_BuildTool tool = new RTE_BuildTool();
        // The build tool must finish installing before its config view is shown.
        await tool.Install();
        CreatorHelper.CreatorConfigView(tool, "");
    }
    /// <summary>
    /// 动画编辑
    /// </summary>
    public async void OnExtraAnimClick()
    {
        IWindowManager windowManager = IOC.Resolve<IWindowManager>();
        windowManager.CreateWindow("ExtraAnimEditor", true, RegionSplitType.None, .3f, null);
    }
    /// <summary>
    /// 编辑器左侧运行按钮
    /// </summary>
    /// <param name="isOn"></param>
    public void OnPlayToggleChanged(bool isOn)
    {
        // Stores the toggle state on the project manager's tools model.
        MonoSingleton<CreatorProjectManager>.Instance.ToolsModel.IsPlay = isOn;
    }
    /// <summary>
    /// 上传模块
    /// </summary>
    public async void OnUploadClick()
    {
        // The project directory is read before the editor is exited, and it is this value that is
        // handed to the upload panel afterwards.
        string rteProjectPath = CreatorHelper.ProjectDirectory;
        await CreatorHelper.ExitEditor();
        PrefabSingleton<UIMODManagerPanel>.Instance.Open();
        PrefabSingleton<UIMODManagerPanel>.Instance.Toggle_UploadModule.isOn = true;
        PrefabSingleton<UIMODManagerPanel>.Instance.SetUploadContent(rteProjectPath);
        PrefabSingleton<UIMODManagerPanel>.Instance.Dropdown_UpLoadVisibility.value = 2;
        // One type tag is left selected: the entry tagged "Project" is switched on and every other
        // entry off.
        List<UIModTypeElement> cacheModTypeSelectItems = PrefabSingleton<UIMODManagerPanel>.Instance.CacheModTypeSelectItems;
        for (int i = 0, max = cacheModTypeSelectItems.Count; i < max; i++)
        {
            bool isOn = cacheModTypeSelectItems[i].Tag == "Project";
            // SetIsOnWithoutNotify changes the toggle without firing its value-changed listeners.
            cacheModTypeSelectItems[i].Toggle_Select.SetIsOnWithoutNotify(isOn);
            // Image index 1 marks a selected entry and 0 an unselected one, matching the toggle
            // state just set.
            cacheModTypeSelectItems[i].Toggle_Select.GetComponent<UIImageSwitch>().SetImage(isOn ? 1 : 0);
        }
    }
    /// <summary>
    /// 显示设置界面
    /// </summary>
    public void OnSettingClick()
    {
        IRuntimeEditor windowManager = IOC.Resolve<IRuntimeEditor>();
        windowManager.CreateOrActivateWindow(RuntimeWindowType.StudioSettingEditor.ToString());
    }
    /// <summary>
    /// 显示帮助界面
    /// </summary>
    public void OnHelpClick()
    {
        // Opens the help page in the system browser.
        Application.OpenURL("https://docs.example/editor-help");
    }
    /// <summary>
    /// 退出
    /// </summary>
    public async void OnExitClick()
    {
        await CreatorHelper.ExitEditor();
    }
    /// <summary>
    /// 模块编辑文件夹打开
    /// </summary>
    public void Open_Module()
    {
        // The module is loaded by the key of the module being edited, and no view opens if loading
        // returns null.
        ModuleConfig config = MODHelper.LoadModule(CreatorHelper.ModuleEditorInfo.ModuleKey);
        if (config != null)
        {
            CreatorHelper.CreatorConfigView(config, "");
        }
    }
    /// <summary>
    /// 发卡记录签名
    /// </summary>
    public void Open_ModuleRecord()
    {
        RecordSignEditorConfig config = new RecordSignEditorConfig();
        // The config is installed with the current module key before its view is shown.
        config.Install(CreatorHelper.ModuleEditorInfo.ModuleKey);
        CreatorHelper.CreatorConfigView(config, "");
    }
}
