/*
 * Builds the right-click menus of the runtime editor's hierarchy and project panels and carries
 * out their commands. The hierarchy handler reads the selection once, then adds items whose
 * actions create preset game objects under it, add room branches, or copy and paste an object
 * through a single clone kept on the CreatorProjectManager singleton. The project handlers add an
 * item that opens the selected folder in the OS file browser and an item that exports the selected
 * audio and texture resources as MP3 and PNG files into a folder the user picks. Each menu item
 * pairs an Action with an optional Validate callback that sets IsValid.
 */
using System;
using Battlehub.RTCommon;
using Battlehub.RTEditor.ViewModels;
using UnityEngine;
using Battlehub.RTSL.Interface;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Battlehub.Utils;
using System.Runtime.InteropServices;
using NAudio.Lame;
using System.Diagnostics;
using LitJson;


/// <summary>
/// Stateless apart from the copy buffer on CreatorProjectManager, so each handler can be attached
/// to a menu event without any setup.
/// </summary>
public class CreatorContextMenu
{
    /// <summary>
    /// Fills the hierarchy context menu, adding the copy and paste items last. The lambdas capture
    /// select, selects and isExplore as they stood when the menu opened, so an action acts on that
    /// selection even if the user selects something else before clicking.
    /// </summary>
    public void OnShowHierarchyContextMenu(object sender, Battlehub.RTEditor.ViewModels.ContextMenuEventArgs e)
    {
        // Copied to an array so later changes to the hierarchy selection do not alter what the
        // lambdas see; with nothing selected, select stays null and the new objects get a null
        // parent.
        var selects = MonoSingleton<CreatorProjectManager>.Instance.Hierarchy.SelectedItems.ToArray();
        Transform select = null;
        if (selects.Length > 0)
        {
            select = selects[0].transform;
        }
        // True only when the edited room's config type is ExploreRoomConfig; it decides whether
        // doors and interaction nodes get a BoxCollider and whether the performance-node item
        // appears at all.
        var isExplore = CreatorHelper.ModuleEditorInfo.RoomType == typeof(ExploreRoomConfig);
        MenuItemViewModel addvm = new MenuItemViewModel()
        {
            Path = Singleton<LocalizationHandler>.Instance.GetValue("空物体", ""),

            Action = (arg) =>
            {
                // The ExposeToEditor component is what _SetSelect looks up, so it is added before
                // the object is selected.
                GameObject goo = new GameObject("Empty");
                goo.AddComponent<ExposeToEditor>();
                GameHelper.RestTransform(goo.transform, select);
                _SetSelect(goo);
            }

        };
        e.MenuItems.Add(addvm);
        MenuItemViewModel adddoor = new MenuItemViewModel()
        {
            Path = Singleton<LocalizationHandler>.Instance.GetValue("房间节点/创建门", ""),

            Action = (arg) =>
            {
                GameObject goo = new GameObject("Door_New");
                GameHelper.RestTransform(goo.transform, select);
                // The MOD_Data component is added and CreateRTEComponent is called on it before
                // _SetSelect runs, and ExposeToEditor is not added here. _SetSelect still needs to
                // find that component when it looks it up.
                goo.AddComponent<MOD_Data_Door>().CreateRTEComponent();
                if (isExplore)
                {
                    // The 3D collider is added only in explore rooms; in other room types the door
                    // has no collider.
                    goo.AddComponent<BoxCollider>();
                }
                _SetSelect(goo);
            }

        };
        e.MenuItems.Add(adddoor);

        // The branch item appears only when the first selected object carries a MapRoomDesignRoot,
        // which also guarantees that selects[0] exists inside its action.
        MapRoomDesignRoot design = select != null ? select.GetComponent<MapRoomDesignRoot>() : null;
        if (design != null)
        {
            MenuItemViewModel addBranch = new MenuItemViewModel()
            {
                Path = Singleton<LocalizationHandler>.Instance.GetValue("创建分支", ""),

                Action = (arg) =>
                {
                    GameObject goo = new GameObject();
                    goo.AddComponent<ExposeToEditor>();
                    // A design keeps branches in one of two lists, and CheckIsShowBranchs chooses
                    // which one; both paths name the new branch from the chosen list's count plus
                    // one.
                    if (design.CheckIsShowBranchs())
                    {
                        goo.name = "Branch" + (design.Branchs.Count + 1).ToString();
                        design.Branchs.Add(goo.transform);
                    }
                    else
                    {
                        DesignRooBranchData data = new DesignRooBranchData();
                        data.Node = goo.transform;
                        // The index is the count before the add, so with two existing entries the
                        // new data gets Index 2 and the name Branch3.
                        data.Index = design.BranchDatas.Count;
                        goo.name = "Branch" + (design.BranchDatas.Count + 1).ToString();
                        design.BranchDatas.Add(data);
                    }

                    GameHelper.RestTransform(goo.transform, select);

                    

                    // The inspector is resolved through IOC and may be absent, so the refresh is
                    // skipped when it is null.
                    var inspector = Battlehub.RTCommon.IOC.Resolve<InspectorViewModel>();
                    if (inspector != null)
                    {
                        inspector.Fresh();
                    }
                    // Safe to index because this code runs only when design was found, which needs
                    // at least one selected item; the callback is optional and runs only if set.
                    selects[0].AddChildren?.Invoke();
                    _SetSelect(goo);
                }

            };
            e.MenuItems.Add(addBranch);
        }

        MenuItemViewModel addNode = new MenuItemViewModel()
        {
            Path = Singleton<LocalizationHandler>.Instance.GetValue("房间节点/创建交互节点", ""),

            Action = (arg) =>
            {
                GameObject goo = new GameObject("Node_NewNode");
                GameHelper.RestTransform(goo.transform, select);
                goo.AddComponent<MOD_Data_Node>().CreateRTEComponent();
                if (isExplore)
                {
                    goo.AddComponent<BoxCollider>();
                }
                _SetSelect(goo);
            }

        };
        e.MenuItems.Add(addNode);

        MenuItemViewModel addNpc = new MenuItemViewModel()
        {
            Path = Singleton<LocalizationHandler>.Instance.GetValue("房间节点/创建角色", ""),

            Action = (arg) =>
            {
                GameObject goo = new GameObject("Npc_New");
                GameHelper.RestTransform(goo.transform, select);
                goo.AddComponent<MOD_Data_Npc>().CreateRTEComponent();
                _SetSelect(goo);
            }

        };
        e.MenuItems.Add(addNpc);
        // Uses named methods instead of lambdas, so these actions read the hierarchy selection at
        // click time rather than the captured select.
        MenuItemViewModel addMapNode = new MenuItemViewModel()
        {
            Path = Singleton<LocalizationHandler>.Instance.GetValue("房间节点/创建地图节点", ""),
            Action = CreatMapNodeMenuCmd,
            Validate = CreatMapNodeValidateMenuCmd,
        };
        e.MenuItems.Add(addMapNode);
        MenuItemViewModel addExploreNode = new MenuItemViewModel()
        {
            Path = Singleton<LocalizationHandler>.Instance.GetValue("房间节点/创建贴图节点", ""),
            Action = CreatExploreNodeMenuCmd,
            Validate = CreatExploreNodeValidateMenuCmd,
        };
        e.MenuItems.Add(addExploreNode);

        MenuItemViewModel addOcclusionNode = new MenuItemViewModel()
        {
            Path = Singleton<LocalizationHandler>.Instance.GetValue("房间节点/创建碰撞障碍物", ""),
            Action = CreatOcclusionNodeMenuCmd,
            Validate = CreatOcclusionNodeValidateMenuCmd,
        };
        e.MenuItems.Add(addOcclusionNode);

        MenuItemViewModel SpriteMask = new MenuItemViewModel()
        {
            Path = Singleton<LocalizationHandler>.Instance.GetValue("房间节点/创建遮罩", ""),
            Action = CreatSpriteMaskNodeMenuCmd,
            Validate = CreatSpriteMaskNodeValidateMenuCmd,
        };
        e.MenuItems.Add(SpriteMask);

        MenuItemViewModel ExtraAnim = new MenuItemViewModel()
        {
            Path = Singleton<LocalizationHandler>.Instance.GetValue("房间节点/创建动画物体", ""),
            Action = CreatExtraAnimMenuCmd,
            Validate = CreatExtraAnimValidateMenuCmd,
        };
        e.MenuItems.Add(ExtraAnim);
        // The performance node is offered only in explore rooms.
        if (isExplore)
        {
            MenuItemViewModel addPeiFou = new MenuItemViewModel()
            {
                Path = Singleton<LocalizationHandler>.Instance.GetValue("房间节点/创建演出节点", ""),

                Action = (arg) =>
                {
                    GameObject goo = new GameObject("PS_New");
                    GameHelper.RestTransform(goo.transform, select);
                    goo.AddComponent<MOD_Extend_Performance>().CreateRTEComponent();
                    _SetSelect(goo);
                }

            };
            e.MenuItems.Add(addPeiFou);
        }
        // Copy and paste are appended after the creation items, so they sit at the bottom of the
        // menu.
        RegisterCopyPasteFunc(e);
    }
    /// <summary>
    /// Replaces the hierarchy selection with the single new object. If the object has no
    /// ExposeToEditor, the list holds one null entry.
    /// </summary>
    private void _SetSelect(GameObject item)
    {
        MonoSingleton<CreatorProjectManager>.Instance.Hierarchy.Select(new List<ExposeToEditor>()
            { item.GetComponent<ExposeToEditor>() }
        );
    }
    /// <summary>
    /// Each item pairs its action with a validator, so the entry is disabled when its command has
    /// nothing to act on.
    /// </summary>
    private void RegisterCopyPasteFunc(ContextMenuEventArgs e)
    {
        MenuItemViewModel copyVm = new MenuItemViewModel()
        {
            Path = Singleton<LocalizationHandler>.Instance.GetValue("拷贝", ""),
            Action = CopyContextMenuCmd,
            Validate = CopyValidateContextMenuCmd
        };
        e.MenuItems.Add(copyVm);

        MenuItemViewModel pasteVm = new MenuItemViewModel()
        {
            Path = Singleton<LocalizationHandler>.Instance.GetValue("粘贴", ""),
            Action = PasteContextMenuCmd,
            Validate = PasteValidateContextMenuCmd
        };
        e.MenuItems.Add(pasteVm);
    }

    /// <summary>
    /// Keeps one detached clone of the selected object as the copy buffer, replacing any earlier
    /// one, so a later paste can instantiate it any number of times.
    /// </summary>
    public void CopyContextMenuCmd(string arg)
    {
        var selectItem = MonoSingleton<CreatorProjectManager>.Instance.Hierarchy.SelectedItem;
        if (selectItem != null)
        {
            if (MonoSingleton<CreatorProjectManager>.Instance.HierarchyCopyData != null)
            {
                var oldData = MonoSingleton<CreatorProjectManager>.Instance.HierarchyCopyData;
                if (oldData != null)
                {
                    // The previous clone is destroyed before being replaced, so only one buffered
                    // object exists at a time.
                    GameObject.DestroyImmediate(oldData);
                }

            }
            var tempItem = selectItem.gameObject;
            // Instantiate appends a clone suffix to the name, so the original name is restored on
            // the next line.
            var copyItem = GameObject.Instantiate(tempItem);
            copyItem.name = tempItem.name;
            // Parks the clone at 100000 on every axis, far from the room content, while it stays
            // in the scene as the buffer.
            copyItem.transform.position = Vector3.one * 100000;
            var exposeData = copyItem.GetComponent<Battlehub.RTCommon.ExposeToEditor>();
            if (exposeData != null)
            {
                // The clone loses its editor exposure, and paste adds a fresh ExposeToEditor to
                // each pasted instance instead.
                GameObject.DestroyImmediate(exposeData);
            }
            // Keeps the buffered clone alive when a new scene loads, so a copy can be pasted into
            // another room.
            GameObject.DontDestroyOnLoad(copyItem);

            MonoSingleton<CreatorProjectManager>.Instance.HierarchyCopyData = copyItem;
        }
    }

    /// <summary>
    /// Copy is enabled only when the manager exists, has a hierarchy, and that hierarchy has a
    /// selected item.
    /// </summary>
    public void CopyValidateContextMenuCmd(MenuItemViewModel.ValidationArgs args)
    {
        if (MonoSingleton<CreatorProjectManager>.HasInstance == false || MonoSingleton<CreatorProjectManager>.Instance.Hierarchy == null || MonoSingleton<CreatorProjectManager>.Instance.Hierarchy.SelectedItem == null)
        {
            args.IsValid = false;
        }
        else

            args.IsValid = true;
    }

    /// <summary>
    /// Instantiates the buffered clone as a child of the current selection and returns without
    /// doing anything when either is missing; the buffer is left in place for further pastes.
    /// </summary>
    void PasteContextMenuCmd(string arg)
    {
        var tempItem = MonoSingleton<CreatorProjectManager>.Instance.HierarchyCopyData;
        var selectItem = MonoSingleton<CreatorProjectManager>.Instance.Hierarchy.SelectedItem;
        if (tempItem == null || selectItem == null)
        {
            return;
        }
        var parent = selectItem.transform;
        var copyItem = GameObject.Instantiate(tempItem, parent);
        copyItem.transform.name = tempItem.transform.name;
        // Position and scale are reset relative to the new parent, but rotation keeps the value
        // copied from the buffered clone.
        copyItem.transform.localPosition = Vector3.zero;
        copyItem.transform.localScale = Vector3.one;
        copyItem.AddComponent<Battlehub.RTCommon.ExposeToEditor>();
    }

    /// <summary>
    /// Same checks as copy, plus a buffered clone must exist.
    /// </summary>
    void PasteValidateContextMenuCmd(MenuItemViewModel.ValidationArgs args)
    {
        if (MonoSingleton<CreatorProjectManager>.HasInstance == false || MonoSingleton<CreatorProjectManager>.Instance.Hierarchy == null || MonoSingleton<CreatorProjectManager>.Instance.Hierarchy.SelectedItem == null || MonoSingleton<CreatorProjectManager>.Instance.HierarchyCopyData == null)
        {
            args.IsValid = false;
        }
        else

            args.IsValid = true;
    }
    /// <summary>
    /// Creates an empty map node under the selected item, placed at its local origin with unit
    /// scale and no rotation.
    /// </summary>
    public void CreatMapNodeMenuCmd(string arg)
    {
        var selectItem = MonoSingleton<CreatorProjectManager>.Instance.Hierarchy.SelectedItem;
        if (selectItem == null)
        {
            return;
        }
        GameObject goo = new GameObject("Node_MapNode");
        var goot = goo.transform;
        // The parent is set before the local values, so the zero position and identity rotation
        // are relative to the selected item.
        goot.SetParent(selectItem.transform);
        goot.localPosition = Vector3.zero;
        goot.localScale = Vector3.one;
        goot.localRotation = Quaternion.identity;

        goo.AddComponent<MOD_Data_MapNode>();
        goo.AddComponent<ExposeToEditor>();
    }
    /// <summary>
    /// Validation fails unless the manager, its hierarchy and a selected item all exist.
    /// </summary>
    public void CreatMapNodeValidateMenuCmd(MenuItemViewModel.ValidationArgs args)
    {
        if (MonoSingleton<CreatorProjectManager>.HasInstance == false || MonoSingleton<CreatorProjectManager>.Instance.Hierarchy == null || MonoSingleton<CreatorProjectManager>.Instance.Hierarchy.SelectedItem == null)
        {
            args.IsValid = false;
        }
        else
        {
            var check = MonoSingleton<CreatorProjectManager>.Instance.Hierarchy.SelectedItem;
            args.IsValid = true;
        }

    }
    /// <summary>
    /// Same placement as the map node, but adds the sprite render editor component before the
    /// object is parented.
    /// </summary>
    public void CreatExploreNodeMenuCmd(string arg)
    {
        var selectItem = MonoSingleton<CreatorProjectManager>.Instance.Hierarchy.SelectedItem;
        if (selectItem == null)
        {
            return;
        }
        GameObject goo = new GameObject("Art_SpriteNode");
        goo.AddComponent<CustomSpriteRenderEditor>();
        var goot = goo.transform;
        goot.SetParent(selectItem.transform);
        goot.localPosition = Vector3.zero;
        goot.localScale = Vector3.one;
        goot.localRotation = Quaternion.identity;
        goo.AddComponent<ExposeToEditor>();
    }
    /// <summary>
    /// Always valid; the action itself returns without creating anything when nothing is selected.
    /// </summary>
    public void CreatExploreNodeValidateMenuCmd(MenuItemViewModel.ValidationArgs args)
    {
        args.IsValid = true;
    }

    /// <summary>
    /// Creates a 2D box collider under the selected item and moves it to the Occlusion layer.
    /// </summary>
    public void CreatOcclusionNodeMenuCmd(string arg)
    {
        var selectItem = MonoSingleton<CreatorProjectManager>.Instance.Hierarchy.SelectedItem;
        if (selectItem == null)
        {
            return;
        }
        GameObject goo = new GameObject("Box_Occlusion");
        goo.AddComponent<BoxCollider2D>();
        var goot = goo.transform;
        goot.SetParent(selectItem.transform);
        goot.localPosition = Vector3.zero;
        goot.localScale = Vector3.one;
        goot.localRotation = Quaternion.identity;
        // SetLayer is a helper on Transform that takes the layer by name.
        goot.SetLayer("Occlusion");
        goo.AddComponent<ExposeToEditor>();
    }
    public void CreatOcclusionNodeValidateMenuCmd(MenuItemViewModel.ValidationArgs args)
    {
        args.IsValid = true;
    }

    /// <summary>
    /// Creates a sprite mask object under the selected item, using the same local placement as the
    /// other creation commands.
    /// </summary>
    public void CreatSpriteMaskNodeMenuCmd(string arg)
    {
        var selectItem = MonoSingleton<CreatorProjectManager>.Instance.Hierarchy.SelectedItem;
        if (selectItem == null)
        {
            return;
        }
        GameObject goo = new GameObject("Mask_SpriteMask");
        goo.AddComponent<CustomSpriteMaskEditor>();
        var goot = goo.transform;
        goot.SetParent(selectItem.transform);
        goot.localPosition = Vector3.zero;
        goot.localScale = Vector3.one;
        goot.localRotation = Quaternion.identity;
        goo.AddComponent<ExposeToEditor>();
    }
    public void CreatSpriteMaskNodeValidateMenuCmd(MenuItemViewModel.ValidationArgs args)
    {
        args.IsValid = true;
    }

    /// <summary>
    /// Creates a frame-animation object under the selected item that has both an animation config
    /// and a sprite renderer.
    /// </summary>
    public void CreatExtraAnimMenuCmd(string arg)
    {
        var selectItem = MonoSingleton<CreatorProjectManager>.Instance.Hierarchy.SelectedItem;
        if (selectItem == null)
        {
            return;
        }
        GameObject goo = new GameObject("Custom_FrameAnim");
        // The animation config is told to use sprite sort settings right after it is added.
        goo.AddComponent<RTECustomAnimConfig>().UseSpriteSortConfig = true;
        var goot = goo.transform;
        goot.SetParent(selectItem.transform);
        goot.localPosition = Vector3.zero;
        goot.localScale = Vector3.one;
        goot.localRotation = Quaternion.identity;
        var render = goo.gameObject.AddComponent<CustomSpriteRenderEditor>();
        // The renderer gets a new config object with EffectSetConfig on, instead of keeping the
        // config it was created with.
        render.Config = new SpriteRenderConfig();
        render.Config.EffectSetConfig = true;
        goo.AddComponent<ExposeToEditor>();
    }
    public void CreatExtraAnimValidateMenuCmd(MenuItemViewModel.ValidationArgs args)
    {
        args.IsValid = true;
    }

    /// <summary>
    /// The tree menu gets the explore and export items. Both are inserted at index 0, so export,
    /// added last, ends up on top.
    /// </summary>
    public void OnShowProjectTreeMenu(object sender, ContextMenuEventArgs e)
    {
        OpenExplore(e);

        ExportProjectFromTree(e);
    }
    /// <summary>
    /// Same as the tree menu but also runs CreateScene, and the export items read the folder
    /// panel's selection instead of the tree's.
    /// </summary>
    public void OnShowProjectFolderContextMenu(object sender, Battlehub.RTEditor.ViewModels.ContextMenuEventArgs e)
    {
        CreateScene(e);

        OpenExplore(e);

        ExportProjectFromFolder(e);
    }
    /// <summary>
    /// Looks for a scene path under the selected folder that is not taken yet, trying NewRoom, then
    /// NewRoom_1, NewRoom_2 and so on; it stops at once when the selection is not a folder.
    /// </summary>
    public void CreateScene(ContextMenuEventArgs e)
    {
        IProject project = IOC.Resolve<IProject>();
        ProjectItem selectItem = MonoSingleton<CreatorProjectManager>.Instance.ResProject.SelectedItem;
        if (selectItem.IsFolder == false)
        {
            return;
        }
        string path = selectItem.RelativePath() + "/NewRoom";
        int index = 0;
        while (project.Exist<UnityEngine.SceneManagement.Scene>(path))
        {
            index++;
            path = string.Format(selectItem.RelativePath() + "/NewRoom_{0}", index);
        }
    }
    public void OpenExplore(ContextMenuEventArgs e)
    {
        var tree = MonoSingleton<CreatorProjectManager>.Instance.ResProject;
        var selectItem = tree.SelectedItem;
        MenuItemViewModel downExportVM = new MenuItemViewModel()
        {
            Path = Singleton<LocalizationHandler>.Instance.GetValue("在资源管理器中显示", ""),
            Action = async (arg) =>
            {
                // The disk path is built when the item is clicked from the asset root plus the
                // item's relative path; nothing happens if that directory does not exist.
                var folderPath = CreatorHelper.AssetsPath + "/" + selectItem.RelativePath();
                if (Directory.Exists(folderPath))
                {
                    DirectoryInfo dir = new DirectoryInfo(folderPath);
                    // Only Windows and macOS launch a file browser; on any other platform the
                    // click does nothing.
                    if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                    {
                        await Process.Start("explorer.exe", dir.FullName);
                    }
                    else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
                    {
                        await Process.Start("open", dir.FullName);
                    }
                }
            }
        };
        // Inserted at index 0 so it sits at the top of the menu when it is added.
        e.MenuItems.Insert(0, downExportVM);
    }

    /// <summary>
    /// The selection list is captured now, when the menu opens, and exported later when the item is
    /// clicked.
    /// </summary>
    public void ExportProjectFromFolder(ContextMenuEventArgs e)
    {
        var itemlist = MonoSingleton<CreatorProjectManager>.Instance.ResFoler.SelectedItems.ToList();
        _ExportFile(itemlist, e);
    }

    public void ExportProjectFromTree(ContextMenuEventArgs e)
    {
        var itemlist = MonoSingleton<CreatorProjectManager>.Instance.ResProject.SelectedItems.ToList();
        _ExportFile(itemlist, e);
    }
    /// <summary>
    /// Adds an export item. For each selected item it finds the resource-library config by folder
    /// name, loads audio or textures through the async project API, and writes MP3 or PNG files
    /// into a subfolder named after the config's target folder.
    /// </summary>
    private void _ExportFile(List<ProjectItem> itemlist, ContextMenuEventArgs e)
    {
        MenuItemViewModel downExportVM = new MenuItemViewModel()
        {
            Path = Singleton<LocalizationHandler>.Instance.GetValue("导出资源", ""),
            Action = async (arg) =>
            {
                // The user picks the destination folder; if the dialog returns nothing, an error
                // is logged and the export ends before the busy flag is set.
                string path = FolderBrowserHelper.GetPathFromWindowsExplorer("选择导出路径");
                if (string.IsNullOrEmpty(path))
                {
                    UnityEngine.Debug.LogError("路径为空");
                    return;
                }
                var project = IOC.Resolve<IProjectAsync>();
                CreatorHelper.IsBusy = true;
                // The busy flag is set and the code waits briefly before the first load starts.
                await new WaitForSeconds(0.2f);
                try
                {
                for (int i = 0; i < itemlist.Count; ++i)
                {
                    var item = itemlist[i];
                    ResLoadConfig config = null;
                    // A file is matched by its parent folder's name and a folder by its own name;
                    // a file with no parent gets no config and is skipped.
                    if (item.IsFolder == false)
                    {
                        if (item.Parent != null)
                            config = ResourceLibraryConfig.Instance.ConfigData.Find(o => o.TarFolderName == item.Parent.Name);
                    }
                    else
                    {
                        config = ResourceLibraryConfig.Instance.ConfigData.Find(o => o.TarFolderName == item.Name);
                    }

                    if (config == null)
                    {
                        continue;
                    }

                    // A content type id below 1001 is exported as audio; ids 1001 to 1017 and 1021
                    // are exported as textures; any other id writes nothing.
                    if (config.ContentTypeId < 1001)
                    {
                        List<AudioClip> clips = new List<AudioClip>();
                        var its = new List<ProjectItem>();
                        // For a folder only its direct children are taken, so files in nested
                        // folders are not exported.
                        if (item.IsFolder == false)
                        {
                            its.Add(item);
                        }
                        else
                        {
                            if (item.Children != null)
                                its.AddRange(item.Children);
                        }

                        for (int k = 0; k < its.Count; ++k)
                        {
                            var o = its[k];
                            // Only .rtaud assets and .txt assets are read. A text asset is decoded
                            // into a clip through MODHelper, and other extensions are ignored.
                            if (o.Ext == ".rtaud")
                            {
                                var objs = await project.LoadAsync(new ProjectItem[] { o });
                                if (objs != null && objs.Length > 0)
                                {
                                    clips.Add(objs[0] as AudioClip);
                                }
                            }
                            else if (o.Ext == ".txt")
                            {
                                var objs = await project.LoadAsync(new ProjectItem[] { o });
                                if (objs != null && objs.Length > 0)
                                {
                                    AudioClip ac = null;
                                    // Adds whatever the callback delivered, which may be null; the
                                    // write loop below skips null clips.
                                    await MODHelper.AudioFromString((objs[0] as Battlehub.RTSL.Interface.RuntimeTextAsset).Text, (clip) => ac = clip);
                                    clips.Add(ac);
                                }
                            }
                        }
                        for (int k = 0; k < clips.Count; ++k)
                        {

                            var oneclip = clips[k];
                            if (oneclip == null)
                            {
                                continue;
                            }
                            // The output folder is the chosen path plus the config's target folder
                            // name, joined with backslashes, and it is created on first use.
                            var tarpath = path + "\\" + config.TarFolderName;
                            if (Directory.Exists(tarpath) == false)
                            {
                                Directory.CreateDirectory(tarpath);
                            }
                            var temppath = tarpath + "\\" + oneclip.name + ".mp3";
                            // GetData fills interleaved samples, so the buffer holds samples times
                            // channels floats; for a stereo clip of 1000 samples that is 2000
                            // values.
                            float[] data = new float[oneclip.samples * oneclip.channels];
                            oneclip.GetData(data, 0);
                            // The MP3 data is encoded into memory and written to disk only after
                            // the writer is disposed, and a file with the same clip name is
                            // overwritten.
                            using (MemoryStream ms = new MemoryStream())
                            {
                                // 创建WaveFormat对象（16位，声道数与音频一致）
                                var waveFormat = new NAudio.Wave.WZT.WaveFormat(oneclip.frequency, 16, oneclip.channels);
                                // 创建MP3编码写入器
                                using (var mp3Writer = new LameMP3FileWriter(ms, waveFormat, LAMEPreset.V2))
                                {
                                    int sampleCount = data.Length;
                                    // Two bytes per sample for 16-bit PCM, matching the WaveFormat
                                    // passed to the LAME writer.
                                    byte[] bytes = new byte[sampleCount * 2];

                                    Buffer.BlockCopy(data, 0, bytes, 0, bytes.Length);

                                    for (int j = 0; j < sampleCount; j++)
                                    {
                                        // Scales a float sample to a signed 16-bit value and
                                        // stores it low byte first. For example, 0.5 becomes 16383
                                        // (0x3FFF), giving bytes 0xFF then 0x3F, and -1.0 becomes
                                        // -32767, giving 0x01 then 0x80.
                                        int temp = (int)(data[j] * 32767);
                                        bytes[j * 2] = (byte)(temp & 0xFF);
                                        bytes[j * 2 + 1] = (byte)((temp >> 8) & 0xFF);
                                    }

                                    mp3Writer.Write(bytes, 0, bytes.Length);
                                }

                                System.IO.File.WriteAllBytes(temppath, ms.ToArray());
                            }
                            // Waits a frame after each file. This loop has no try block, so a
                            // failure here ends the whole export.
                            await new WaitForEndOfFrame();
                        }
                    }
                    else if ((config.ContentTypeId >= 1001 && config.ContentTypeId < 1018) || config.ContentTypeId == 1021)
                    {
                        // Textures follow the same item gathering as audio, with .rttex in place
                        // of .rtaud, but each texture is written inside its own try block.
                        List<Texture2D> tque = new List<Texture2D>();
                        var its = new List<ProjectItem>();
                        if (item.IsFolder == false)
                        {
                            its.Add(item);
                        }
                        else
                        {
                            if (item.Children != null)
                                its.AddRange(item.Children);
                        }

                        for (int k = 0; k < its.Count; ++k)
                        {
                            var o = its[k];
                            if (o.Ext == ".rttex")
                            {
                                var objs = await project.LoadAsync(new ProjectItem[] { o });
                                if (objs != null && objs.Length > 0)
                                {
                                    tque.Add(objs[0] as Texture2D);
                                }
                            }
                            else if (o.Ext == ".txt")
                            {
                                var objs = await project.LoadAsync(new ProjectItem[] { o });
                                if (objs != null && objs.Length > 0)
                                {
                                    Texture2D ac = null;
                                    await MODHelper.TextureFromString((objs[0] as Battlehub.RTSL.Interface.RuntimeTextAsset).Text, (tex) => ac = tex);
                                    tque.Add(ac);
                                }
                            }
                        }

                        for (int k = 0; k < tque.Count; ++k)
                        {
                            try
                            {
                                var onetex = tque[k];
                                byte[] data = null;
                                // Any format other than RGBA32 or ARGB32 is first copied pixel by
                                // pixel into a new uncompressed RGBA32 texture, and that copy is
                                // encoded as PNG.
                                if (onetex.format != TextureFormat.RGBA32 && onetex.format != TextureFormat.ARGB32)
                                {
                                    var newTex = new Texture2D(onetex.width, onetex.height, TextureFormat.RGBA32, false);
                                    // 将原始Texture2D的像素数据读取出来，并写入新的Texture2D中
                                    newTex.SetPixels(onetex.GetPixels());
                                    newTex.Apply();
                                    data = newTex.EncodeToPNG();
                                }
                                else
                                {
                                    data = tque[k].EncodeToPNG();
                                }
                                var tarpath = path + "\\" + config.TarFolderName;
                                if (Directory.Exists(tarpath) == false)
                                {
                                    Directory.CreateDirectory(tarpath);
                                }
                                // The file is named after the texture, so two textures with the
                                // same name in one target folder overwrite each other.
                                System.IO.File.WriteAllBytes(tarpath + "\\" + tque[k].name + ".png", data);
                                await new WaitForEndOfFrame();
                            }
                            catch (Exception exx)
                            {
                                // A failing texture, including a null one from a failed decode, is
                                // logged and the loop moves on to the next texture.
                                UnityEngine.Debug.LogError(exx.Message + "\n" + exx.StackTrace);
                            }
                        }
                    }
                }
                }
                finally
                {
                    // The busy flag is cleared even when an exception ends the export early; the
                    // tip is shown only when the loop runs to the end.
                    CreatorHelper.IsBusy = false;
                }
                // Shown only when every selected item has been processed without an exception
                // leaving the loop.
                CreatorHelper.ShowTip("导出完成");
            }
        };
        e.MenuItems.Insert(0, downExportVM);
    }
}
