/*
 * Lists scene templates for the editor table and starts a new template scene on request. In
 * BuiltIn mode the built-in and UGC lists pass through CreatWrapperElement, which keeps only
 * templates whose SceneTemName has a non-empty TargetKey. External mode adds every RTE template
 * without that filter. CreateNew clears preview data, closes the dialog, creates a new scene,
 * instantiates the scene template room prefab and activates a runtime editor window.
 */
using System.Collections.Generic;
using Battlehub.RTCommon;
using Battlehub.RTEditor;
using Battlehub.RTSL.Interface;
using MOD;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;

public class VE_SceneTempleTable : VE_BaseTable
{
    public override void Fresh(ECreatorMode mode)
    {
        base.Fresh(mode);
        TableWrappers.Clear();
        switch (mode)
        {
            case ECreatorMode.BuiltIn:
                List<SceneTemplateData> buildTables = Singleton<ResManager>.Instance.Data.SceneTemplateDatas.BuildIn;
                CreatWrapperElement(buildTables); 
                List<SceneTemplateData> ugcTables = Singleton<ResManager>.Instance.Data.SceneTemplateDatas.UGC;
                CreatWrapperElement(ugcTables);

                break;
            case ECreatorMode.External:
                Singleton<ResManager>.Instance.Data.SceneTemplateDatas.RTE.ForEach(o
                    =>
                {
                    TableWrappers.Add(new VE_SceneTempleWrapper(o));
                });
                break;
        }
    }

    public void CreatWrapperElement(List<SceneTemplateData> tables)
    {
        for (int i = 0; i < tables.Count; i++)
        {
            SceneTemplateData o = tables[i];
            // A null SceneTemName, or a null or empty TargetKey, drops the template from the
            // table.
            if (o.SceneTemName != null && !string.IsNullOrEmpty(o.SceneTemName.TargetKey))
            {
                TableWrappers.Add(new VE_SceneTempleWrapper(o));
            }
        }
    }

    public override void CreateNew()
    {
        base.CreateNew();
        Debug.Log("点击新建场景模板");
        CreatorHelper.UnInstallAllPreInfo();
        IOC.Resolve<IWindowManager>().DestroyDialogWindow();
        IOC.Resolve<IProject>().CreateNewScene();
        var obj = GameHelper.Alloc<RTESceneTemplateConfig>("RTE/Scenes/Prefabs/Room_SceneTemplate");
        // The window type is given as a cast number, not as a named enum member.
        MonoSingleton<CreatorProjectManager>.Instance.Editor.ActivateWindow((RuntimeWindowType)260);
    }
    
}
