/*
 * Editor table entry for a scene template: it either loads the template into a fresh editor scene
 * and prepares it for editing, or copies its saved file into the external module folder and
 * imports it. Editor clears the preview and dialogs, creates a new scene, then loads the template,
 * adds a camera rig, and attaches editor components to every transform, sprite renderer and 2D
 * light. Import sets CreatorHelper.IsBusy for its whole run and clears it on each exit path.
 */
using System;
using UnityEngine;
using MOD;
using Cinemachine;
using Battlehub.RTCommon;
using Battlehub.RTEditor;
using Battlehub.RTSL.Interface;
public class VE_SceneTempleWrapper : VE_BaseWrapper
{
    public VE_SceneTempleWrapper(BaseSheetData data)
    {
        Intall(data);
    }

    public SceneTemplateData TemplateData
    {
        get
        {
            return Data as SceneTemplateData;
        }
    }

    public async override void Intall(BaseSheetData data)
    {
        Data = data;
        // TemplateData casts Data, so the Id is read from the template fields of a
        // SceneTemplateData.
        Id = TemplateData.TemplateId;
    }

    public async override void Editor()
    {
        CreatorHelper.UnInstallPreviewRoomInfo();
        IOC.Resolve<IWindowManager>().DestroyDialogWindow();
        IOC.Resolve<IProject>().CreateNewScene();
        await new WaitForEndOfFrame();
        var temp = await MODHelper.LoadSceneTemplate(MODHelper.GetSceneTemplateavePath(TemplateData.TemplateName));
        if (temp != null)
        {
            var tempConfig = temp.GetComponent<RTESceneTemplateConfig>();
            if (tempConfig!=null)
            {
                tempConfig.transform.name = tempConfig.Data.TemplateName;
                var cameraObj = GameHelper.Alloc<Transform>("GameModule/Common/Prefabs/Camera"); 
                // The rename matters because the Find below looks up the camera by the path
                // Camera/Main Camera under the template root.
                cameraObj.name = "Camera"; 
                GameHelper.RestTransform(cameraObj, temp.transform);
                var cameraBach = temp.transform.Find("Camera/Main Camera");
                cameraBach.GetComponent<UnityEngine.Rendering.Universal.UniversalAdditionalCameraData>().renderPostProcessing = true;
                // The main camera renders post-processing and its Cinemachine brain updates in
                // LateUpdate.
                cameraBach.GetComponent<CinemachineBrain>().m_UpdateMethod = CinemachineBrain.UpdateMethod.LateUpdate;
            }

            // Passing true includes inactive objects, and running this after the camera is
            // attached gives the camera's transforms ExposeToEditor as well.
            var cs = temp.GetComponentsInChildren<Transform>(true);
            for (int i = 0; i < cs.Length; i++)
            {
                if (cs[i] == null) continue;
                if (cs[i].GetComponent<ExposeToEditor>() == null)
                {
                    cs[i].gameObject.AddComponent<ExposeToEditor>();
                }
            }

            if (tempConfig != null && tempConfig.ArtRoot != null)
            {
                var cz = tempConfig.ArtRoot.GetComponentsInChildren<SpriteRenderer>(true);
                foreach (var item in cz)
                {
                    if (item == null) continue;
                    // Renderers already carrying the component are skipped, so only newly added
                    // components get LoadSceneInit.
                    if (item.GetComponent<CustomSpriteRenderEditor>() != null) continue;
                    var tg = item.gameObject.AddComponent<CustomSpriteRenderEditor>();
                    tg.LoadSceneInit();
                }
            }
            if (tempConfig != null && tempConfig.LightRoot != null)
            {
                var cz = tempConfig.LightRoot.GetComponentsInChildren<UnityEngine.Rendering.Universal.Light2D>(true);
                foreach (var item in cz)
                {
                    if (item == null) continue;
                    if (item.GetComponent<CustomLight2D>() != null) continue;
                    var tg = item.gameObject.AddComponent<CustomLight2D>();
                    tg.LoadSceneInit();
                }
            }
        }
    }

    public async override void Import()
    {
        CreatorHelper.IsBusy = true;
        await new WaitForSeconds(0.1f);
        //场景模板所在目录必须是序列化文件
        string scenePath = MODHelper.GetSceneTemplateavePath(TemplateData.TemplateName);
        if (!System.IO.File.Exists(scenePath))
        {
            GameHelper.MyDebug("找不到目标场景模板文件\n" + scenePath);
            CreatorHelper.IsBusy = false;
            return;
        }
        //将场景文件放置到Game目录下的SceneTemplate目录下
        var currentPath = MODHelper.GetCreateAssetPath(ECreatorMode.External) + "/Game/SceneTemplate";
        // The copy goes to the external asset path plus /Game/SceneTemplate/TemplateName.txt; an
        // existing file there is kept, not overwritten.
        if (!System.IO.Directory.Exists(currentPath)) System.IO.Directory.CreateDirectory(currentPath);
        var targetPath = currentPath + "/" + TemplateData.TemplateName + ".txt";
        if (!ES3.FileExists(targetPath))
        {
            ES3.CopyFile(scenePath, targetPath);
        }
        //导入资源，需要等待刷新编辑器Sheet后才能正常显示
        await CreatorHelper.ImportAsset(targetPath);
        CreatorHelper.ModuleEditorInfo.CacheSheetConfig.Refresh();
        // IsBusy is cleared only after both the import and the sheet refresh finish.
        CreatorHelper.IsBusy = false;
        CreatorHelper.ShowTip("导入完成");
    }


}
