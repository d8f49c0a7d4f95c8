/*
 * Lists role model records for the editor table by mode and opens the runtime editor on a new or
 * existing role model. CreateNew and the wrapper's Editor run the same setup: clear preview room
 * info, close the dialog window, create a new scene, add a global 2D light limited to two sorting
 * layers, and instantiate the model template prefab for the editor. The template is then loaded
 * with an empty RoleModelData for CreateNew, or with the wrapped record for Editor.
 */
using Battlehub.RTCommon;
using Battlehub.RTEditor;
using Battlehub.RTSL.Interface;
using MOD;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Light2D = UnityEngine.Rendering.Universal.Light2D;

public class VE_RoleModelTable : VE_BaseTable
{
    public override async void Fresh(ECreatorMode mode)
    {
        base.Fresh(mode);
        TableWrappers.Clear();
        switch (mode)
        {
            case ECreatorMode.BuiltIn:
                Singleton<ResManager>.Instance.Data.RoleModelFactory.BuildIn.ForEach(o
                    =>
                {
                    TableWrappers.Add(new VE_RoleModelWrapper(o));
                });
                Singleton<ResManager>.Instance.Data.RoleModelFactory.UGC.ForEach(o
                    =>
                {
                    TableWrappers.Add(new VE_RoleModelWrapper(o));
                });
                break;
            case ECreatorMode.External:
                Singleton<ResManager>.Instance.Data.RoleModelFactory.RTE.ForEach(o
                    =>
                {
                    TableWrappers.Add(new VE_RoleModelWrapper(o));
                });
                break;
        }
    }

    public override void CreateNew()
    {
        Debug.Log("点击人物新建");
        CreatorHelper.UnInstallPreviewRoomInfo();
        IOC.Resolve<IWindowManager>().DestroyDialogWindow();
        IOC.Resolve<IProject>().CreateNewScene();
        GameObject lightGameObject = new GameObject("Light");
        Light2D light2D = lightGameObject.AddComponent<Light2D>();
        light2D.lightType = Light2D.LightType.Global;
        // m_ApplyToSortingLayers is set through reflection, so the lookup includes non-public
        // instance fields.
        const System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.NonPublic |
                                                     System.Reflection.BindingFlags.Public |
                                                     System.Reflection.BindingFlags.Instance;
        var field = light2D.GetType().GetField("m_ApplyToSortingLayers", flags);
        // The light then affects only sorting layer id 0, which is Unity's Default layer, and the
        // layer named "Chara".
        field.SetValue(light2D, new int[2] { 0, SortingLayer.NameToID("Chara") });

        RoleModel roleModel = GameHelper.Alloc<RoleModel>("Prefabs/Model_Template");
        // Adding ExposeToEditor makes the new model visible to the Battlehub runtime editor.
        roleModel.gameObject.AddComponent<ExposeToEditor>();
        RTERoleModelConfig roleModelConfig = roleModel.gameObject.GetComponent<RTERoleModelConfig>();
        RoleModelData dbData = new RoleModelData();
        // A new, empty RoleModelData is loaded into the template, so the user starts from a blank
        // model.
        roleModelConfig.LoadRoleModel(dbData, roleModel.gameObject, true);
        
    }
}


public class VE_RoleModelWrapper : VE_BaseWrapper
{
    public VE_RoleModelWrapper(BaseSheetData data)
    {
        Intall(data);
    }

    public RoleModelData ModelData
    {
        get { return Data as RoleModelData; }
    }

    public override async void Intall(BaseSheetData data)
    {
        // Only the record is stored. No id, name, description or icon is set for role models.
        Data = data;
    }

    public override void Editor()
    {
        Debug.Log("点击人物编辑");
        CreatorHelper.UnInstallPreviewRoomInfo();
        IOC.Resolve<IWindowManager>().DestroyDialogWindow();
        IOC.Resolve<IProject>().CreateNewScene();
        GameObject lightGameObject = new GameObject("Light");
        Light2D light2D = lightGameObject.AddComponent<Light2D>();
        light2D.lightType = Light2D.LightType.Global;
        const System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.NonPublic |
                                                     System.Reflection.BindingFlags.Public |
                                                     System.Reflection.BindingFlags.Instance;
        var field = light2D.GetType().GetField("m_ApplyToSortingLayers", flags);
        field.SetValue(light2D, new int[2] { 0, SortingLayer.NameToID("Chara") });

        RoleModel roleModel = GameHelper.Alloc<RoleModel>("Prefabs/Model_Template");
        // If the template prefab cannot be allocated, the scene keeps only the light and no model
        // is loaded.
        if (roleModel != null)
        {
            roleModel.gameObject.AddComponent<ExposeToEditor>();
            RTERoleModelConfig roleModelConfig = roleModel.gameObject.GetComponent<RTERoleModelConfig>();
            roleModelConfig.LoadRoleModel(ModelData, roleModel.gameObject, true);
        }
    }
}
