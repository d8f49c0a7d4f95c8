//荣耀创作家菜单
using System;
using System.IO;
using Battlehub.RTCommon;
using Battlehub.UIControls.MenuControl;
using Battlehub.RTSL.Interface;
using Battlehub.RTEditor;
using UnityEngine;
using Battlehub.RTHandles;
using Battlehub.UIControls;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

/// <summary>
/// Each MenuCommand attribute below binds a static method to a menu path. The third argument
/// differs per entry within each menu group.
/// </summary>
[MenuDefinition()]
public  static class CreatorMenu
{
    public static IRuntimeEditor Editor
    {
        // Resolved through IOC on every access instead of being cached.
        get { return IOC.Resolve<IRuntimeEditor>(); }
    }
    
    #region 操作菜单
    
    /// <summary>
    /// 打开工程
    /// </summary>
    [MenuCommand("MenuFile/Open", "RTE_Dialog_OpenProject", 2, false)]
    public static async void Open_Empty()
    {
        string durl = FolderBrowserHelper.GetPathFromWindowsExplorer("工程路径");
        // A cancelled dialog or a folder that does not exist fails Directory.Exists, and the
        // command silently does nothing.
        if (!Directory.Exists(durl)) return;

        await MonoSingleton<CreatorProjectManager>.Instance.OpenProject(durl, false);
    }
    
    /// <summary>
    /// 打开指定的工程
    /// </summary>
    [MenuCommand("MenuFile/Open/OpenProject", "RTE_Dialog_OpenProject", 3, false)]
    public static async void OpenProjectDirectory()
    {
        string dir = FolderBrowserHelper.GetPathFromWindowsExplorer("工程路径");
        // Unlike Open_Empty, an invalid path here shows a tip before returning.
        if (!Directory.Exists(dir))
        {
            CreatorHelper.ShowTip("路径无效");
            return;
        }

        await MonoSingleton<CreatorProjectManager>.Instance.OpenProject(dir, false);
    }
    
    /// <summary>
    /// 创建菜单
    /// </summary>
    [MenuCommand("MenuFile/Create", "RTE_NewScene", 10, false)]
    public static void Create_Empty()
    {
    }
    
    [MenuCommand("MenuFile/Create/NewProject", "RTE_NewScene", 11, false)]
    public static void NewProjectDirectory()
    {
        string dir = FolderBrowserHelper.GetPathFromWindowsExplorer("工程路径");
        // As in Open_Empty, an invalid folder is ignored without a tip.
        if (!Directory.Exists(dir)) return;
        MonoSingleton<CreatorProjectManager>.Instance.CreateNewProject(dir);
    }

    [MenuCommand("MenuFile/Create/CreateModule", "RTE_NewScene", 12, false)]
    public static void Create_CreateModule()
    {
        // Resets the editor's module key before showing the config view for a new ModuleConfig.
        CreatorHelper.SetEditorModuleKey("");
        
        CreatorHelper.CreatorConfigView<ModuleConfig>(new ModuleConfig(),"");
    }

    [MenuCommand("MenuFile/Create/TextRoom", "RTE_NewScene", 13, false)]
    public static void Create_TextModule()
    {
        IProject project = IOC.Resolve<IProject>();
        // Creates the new scene first, then allocates the room prefab from the given resource
        // path.
        project.CreateNewScene();
        
        MOD_Data_Room room = GameHelper.Alloc<MOD_Data_Room>("RTE/Scenes/Prefabs/Room_Text");
        // Alloc may return null, in which case no module key is assigned. Text and explore rooms
        // have no guard on the selected module, so an empty key can be copied.
        if (room != null)
        {
            room.Config.ModuleKey = CreatorHelper.ModuleEditorInfo.ModuleKey;
        }
    }

    [MenuCommand("MenuFile/Create/ExploreRoom", "RTE_NewScene", 14, false)]
    public static void Create_ExploreModule()
    {
        IProject project = IOC.Resolve<IProject>();
        project.CreateNewScene();
        
        MOD_Data_Room room = GameHelper.Alloc<MOD_Data_Room>("RTE/Scenes/Prefabs/Room_Explore");
        if (room != null)
        {
            room.Config.ModuleKey = CreatorHelper.ModuleEditorInfo.ModuleKey;
        }
    }
    
    [MenuCommand("MenuFile/Create/MapRoom", "RTE_NewScene", 15, false)]
    public static void Create_BigMapRoom()
    {
        // Map rooms need a selected module; the check runs before anything is unloaded or a scene
        // is created.
        if (string.IsNullOrEmpty(CreatorHelper.ModuleEditorInfo.ModuleKey))
        {
            CreatorHelper.ShowTip("当前选中模组为空，无法创建地图房间");
            return;
        }
        // Map, battle and mesh rooms unload the preview room info before creating the new scene;
        // text and explore rooms do not.
        CreatorHelper.UnInstallPreviewRoomInfo();
        IProject project = IOC.Resolve<IProject>();
        project.CreateNewScene();
        
        MOD_Data_Room room = GameHelper.Alloc<MOD_Data_Room>("RTE/Scenes/Prefabs/Room_MapRoom");
        if (room != null)
        {
            room.Config.ModuleKey = CreatorHelper.ModuleEditorInfo.ModuleKey;
        }

        UIMapEditorViewPanel mapEditorPanel = GameHelper.Alloc<UIMapEditorViewPanel>
            ("RTE/Scenes/Prefabs/UIMapEditorViewPanel");
        
        if (mapEditorPanel != null)
        {
            // Stays null if the editor or its scene window is unavailable, and EditorInit then
            // receives null.
            Camera previewCamera = null;
            //预览窗体
            RuntimeEditor editor = MonoSingleton<CreatorProjectManager>.Instance.Editor;
            if (editor != null)
            {
                RuntimeWindow appWindow = editor.GetWindow(RuntimeWindowType.Scene);
                if (appWindow != null)
                {
                    previewCamera = appWindow.Camera;
                }
            }
            // Registers the panel on the project manager before initialising it with the room and
            // the scene camera.
            MonoSingleton<CreatorProjectManager>.Instance.MapEditorPanel = mapEditorPanel;
            mapEditorPanel.EditorInit(room, previewCamera);
        }
    }
    
    [MenuCommand("MenuFile/Create/BattleRoom", "RTE_NewScene", 16, false)]
    public static void Create_BattleRoomRoom()
    {
        // If IsSetBattleScene returns false, the command returns without creating anything.
        if (!MonoSingleton<CreatorProjectManager>.Instance.IsSetBattleScene())
        {
            return;
        }
        CreatorHelper.UnInstallPreviewRoomInfo();
        IProject project = IOC.Resolve<IProject>();
        project.CreateNewScene();

        MOD_Data_Room room = GameHelper.Alloc<MOD_Data_Room>("RTE/Scenes/Prefabs/Room_BattleRoom");
        if (room != null)
        {
            // Battle rooms get a fixed module key instead of the selected module's key.
            room.Config.ModuleKey = "战斗场景";
        }

        // Looks up the camera by the child path under the room. The camera and the default light
        // are each activated only if they are found.
        Transform mainCameraTransform = room.transform.Find("Camera/Main Camera");
        if (mainCameraTransform != null)
        {
            ExposeToEditor mainCameraExpose = mainCameraTransform.GetComponent<ExposeToEditor>();
            if (mainCameraExpose != null)
            {
                // Flags the camera's ExposeToEditor and activates it, but only when that component
                // is present.
                mainCameraExpose.MarkAsDestroyed = true;
                mainCameraTransform.gameObject.SetActive(true);
            }
        }
        
        Transform lightSource =  room.transform.Find("LightRoot/DefaultLight");
        if (lightSource != null)
        {
            lightSource.gameObject.SetActive(true);
        }
    }


    [MenuCommand("MenuFile/Create/MeshRoom", "RTE_NewScene", 17, false)]
    public static void Create_MeshRoomRoom()
    {
        if (string.IsNullOrEmpty(CreatorHelper.ModuleEditorInfo.ModuleKey))
        {
            CreatorHelper.ShowTip("当前选中模组为空，无法创建地图房间");
            return;
        }

        // Mesh rooms require both a selected module and a module of type Rule, checked in that
        // order.
        if (CreatorHelper.ModuleEditorInfo.ModuleType != EModuleType.Rule)
        {
            CreatorHelper.ShowTip("当前选中模组不是规则模组，无法创建规则模组房间");
            return;
        }
        
        CreatorHelper.UnInstallPreviewRoomInfo();
        IProject project = IOC.Resolve<IProject>();
        project.CreateNewScene();
        
        MOD_Data_Room room = GameHelper.Alloc<MOD_Data_Room>("RTE/Scenes/Prefabs/Room_MeshRoom");
        if (room != null)
        {
            room.Config.ModuleKey = CreatorHelper.ModuleEditorInfo.ModuleKey;
        }
    }


    [MenuCommand("MenuFile/ExitEditor", "RTE_Dialog_ImportFile", 40, false)]
    public static async void ExitEditorWindow()
    {
        await CreatorHelper.ExitEditor();
    }

    [MenuCommand("Tool/Generate/GenerateResourceTable", "", 30, false)]
    public static void GenerateReferenceConfigure(Action completeAction = null)
    {
        ResourceLibraryHelper.RTE_GenerateReferenceConfigure(() =>
        {
            // Runs only after generation reports completion: refresh the library, show the success
            // tip, then invoke the optional callback.
            ResourceLibraryHelper.FreshResourceLibrary(true);
            CreatorHelper.ShowTip("生成成功");
            completeAction?.Invoke();
        });
    }

    #endregion
}
