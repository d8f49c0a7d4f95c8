/*
 * Lists the module configs for an editor mode, wraps each for the table view and gives each module
 * wrapper edit, import and delete actions. Fresh rebuilds the wrapper list from MODHelper and
 * leaves out tutorial modules. Import copies a module's built-in folder to its external path,
 * loads an empty scene and imports the module, with the editor's busy flag set throughout. Delete
 * removes the external folder and reopens the project.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Battlehub.RTCommon;
using Battlehub.RTEditor;
using Battlehub.RTSL.Interface;
using MOD;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using HorizontalOrVerticalLayoutGroup = UnityEngine.UI.HorizontalOrVerticalLayoutGroup;

[PropertyOrder(1)]
public class VE_ModuleTable : VE_BaseTable
{
    public override LocalizationKeyData GetTableName()
    {
        return new LocalizationGlobalKeyData() { InputText = "模组表" };
    }

    public override async void Fresh(ECreatorMode mode)
    {
        base.Fresh(mode);
        List<ModuleConfig> roleModelDatas = MODHelper.GetModuleByMode(mode);  
        // The list is cleared before it is refilled, so repeated calls do not stack old wrappers.
        TableWrappers.Clear();
        roleModelDatas.ForEach((o) =>
        {
            // Tutorial modules never appear in this table.
            if (!o.IsTutorial)
            {
                TableWrappers.Add(new VE_ModuleWrapper(o));
            }
        });
    }

    public override void CreateNew()
    {
        CreatorHelper.SetEditorModuleKey("");
        CreatorHelper.CreatorConfigView(new ModuleConfig(), "");
    }
}

public class VE_ModuleWrapper : VE_BaseWrapper
{
    public VE_ModuleWrapper(BaseSheetData data)
    {
        Intall(data);
    }

    public ModuleConfig Module
    {
        get { return Data as ModuleConfig; }
    }

    public override async Task LoadIcon()
    {
        if (Icon == null)
        {
            if (Module.IntroduceConfig != null)
            {
                await Module.IntroduceConfig.ModuleCoverReference.GetRes(delegate(object o) { Icon = o as Sprite; });
            }
        }
    }

    public override async void Intall(BaseSheetData data)
    {
        Data = data;
        // The name shown is the raw module key, not a localized name.
        Name = Module.ModuleKey;
        if (Module.IntroduceConfig != null)
        {
            // Cover and description come only from IntroduceConfig, so without it Icon and Des
            // stay as they were. Des takes InputText directly rather than a resolved localized
            // value.
            await Module.IntroduceConfig.ModuleCoverReference.GetRes(delegate(object o) { Icon = o as Sprite; });
            if (Module.IntroduceConfig.Localization_Des != null)
            {
                Des = Module.IntroduceConfig.Localization_Des.InputText;
            }
        }
    }

    public override void Editor()
    {
        // The module key is set first so that it is in place when base.Editor runs.
        CreatorHelper.SetEditorModuleKey(Module.ModuleKey);
        base.Editor();
    }

    public override async void Import()
    {
        IProject projectAsync = IOC.Resolve<IProject>();
        IProjectAsync projectAsyncAsync = IOC.Resolve<IProjectAsync>();

        // The editor is marked busy for the whole copy and scene load. If a step throws, the flag
        // is cleared and the error is logged.
        MonoSingleton<CreatorProjectManager>.Instance.EditorRTE.IsBusy = true;

        try
        {
            //文件夹复制
            string selfPath = MODHelper.GetModulePathByMode(Module.ModuleKey, ECreatorMode.BuiltIn);
            string toPath = MODHelper.GetModulePathByMode(Module.ModuleKey, ECreatorMode.External);

            // The copy, the scene load and the import run strictly in turn, each awaited before
            // the next starts.
            await GameHelper.CopyDirectory(selfPath, toPath, true);

            await SceneManager.LoadSceneAsync("RTE_Empty");
            await Module.ImportModuleToEditor();
        }
        catch (System.Exception e)
        {
            Debug.LogException(e);
            // Returning from catch skips the success tip, but finally still clears the busy flag.
            return;
        }
        finally
        {
            MonoSingleton<CreatorProjectManager>.Instance.EditorRTE.IsBusy = false;
        }
        CreatorHelper.ShowTip("导入完成");
    }

    public override async void Delete()
    {
        base.Delete();
        string rtePath = MODHelper.GetModulePathByMode(Module.ModuleKey, ECreatorMode.External);
        if (System.IO.Directory.Exists(rtePath))
        {
            // Only the external copy is removed, recursively, and only when it exists.
            System.IO.Directory.Delete(rtePath, true);
        }

        // Waits for one frame end before reopening, and the project is reopened only when the
        // resolved service also implements IProjectAsyncSafe.
        await new WaitForEndOfFrame();

        if (IOC.Resolve<IProjectAsync>() is IProjectAsyncSafe projectAsync)
        {
            ProjectInfo info =
                await projectAsync.OpenProjectAsync(CreatorHelper.ProjectName, OpenProjectFlags.AutoLoadLast |
                                                                                        OpenProjectFlags
                                                                                            .CreateIfDoesNotExists);
        }
    }
}
