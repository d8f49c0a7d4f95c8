/*
 * Lists extra animation configs in the creator. Unlike the neighbouring tables, it does not
 * override GetTableName. Creating or editing an entry does not open the config view; instead it
 * resets the runtime editor to a new scene and allocates the custom animation prefab in editor
 * mode. Editing also hands the prefab the selected entry's data and starts its default animation.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class VE_ExtraAnimTable : VE_BaseTable
{
    /// <summary>
    /// BuiltIn mode lists built-in then UGC rows, External mode lists RTE rows only, and other
    /// modes leave TableWrappers empty.
    /// </summary>
    public override async void Fresh(ECreatorMode mode)
    {
        base.Fresh(mode);
        TableWrappers.Clear();
        switch (mode)
        {
            case ECreatorMode.BuiltIn :
                {
                    Singleton<ResManager>.Instance.Data.ExtraAnimFactory.BuildIn.ForEach(o =>
                    {
                        TableWrappers.Add(new VE_ExtraAnimWrapper(o));
                    });

                    Singleton<ResManager>.Instance.Data.ExtraAnimFactory.UGC.ForEach(o =>
                    {
                        TableWrappers.Add(new VE_ExtraAnimWrapper(o));
                    });
                    break;
                }
            case ECreatorMode.External:
                {
                    Singleton<ResManager>.Instance.Data.ExtraAnimFactory.RTE.ForEach(o =>
                    {
                        TableWrappers.Add(new VE_ExtraAnimWrapper(o));
                    });
                    break;
                }
        }
    }

    /// <summary>
    /// The steps run in a fixed order: the preview room is unloaded, the dialog window is closed
    /// and a new scene is created. Only then is the animation prefab allocated.
    /// </summary>
    public override void CreateNew()
    {
        Debug.Log($"点击动画新建");
        CreatorHelper.UnInstallPreviewRoomInfo();
        Battlehub.RTCommon.IOC.Resolve<Battlehub.RTEditor.IWindowManager>().DestroyDialogWindow();
        Battlehub.RTCommon.IOC.Resolve<Battlehub.RTSL.Interface.IProject>().CreateNewScene();

        // No ConfigData is assigned here, so the prefab starts without entry data, only flagged
        // for editor mode.
        var config=GameHelper.Alloc<RTECustomAnimConfig>($"RTE/Scenes/Prefabs/Custom_ExtraAnim");
        config.IsEditorMode = true;
    }
}

public class VE_ExtraAnimWrapper : VE_BaseWrapper
{
    public VE_ExtraAnimWrapper(BaseSheetData data)
    {
        Intall(data);
    }

    public CustomSpriteConfigData ConfigData => Data as CustomSpriteConfigData;

    /// <summary>
    /// Only the row is stored, so Id, Name and Icon keep their defaults for these entries.
    /// </summary>
    public override async void Intall(BaseSheetData data)
    {
        Data = data;
    }

    /// <summary>
    /// Performs the same reset sequence as CreateNew. ConfigData is set on the new prefab before
    /// PlayDefaultAnim runs, so playback starts from this entry's data.
    /// </summary>
    public override void Editor()
    {
        Debug.Log($"点击额外动画编辑");
        CreatorHelper.UnInstallPreviewRoomInfo();
        Battlehub.RTCommon.IOC.Resolve<Battlehub.RTEditor.IWindowManager>().DestroyDialogWindow();
        Battlehub.RTCommon.IOC.Resolve<Battlehub.RTSL.Interface.IProject>().CreateNewScene();
        
        var config=GameHelper.Alloc<RTECustomAnimConfig>($"RTE/Scenes/Prefabs/Custom_ExtraAnim");
        config.ConfigData = ConfigData;
        config.IsEditorMode = true;
        config.PlayDefaultAnim();
    }
}
