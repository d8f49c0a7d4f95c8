/*
 * Represents a scene template in the editor and writes it to disk. The root properties find the
 * ArtRoot, Camera, PathFindRoot and LightRoot children, and the post-process volume, on first use
 * and cache them. Save checks the template name, captures a preview through SaveScenePreImg,
 * removes the camera root and objects marked as destroyed, and writes Data and the whole object
 * with ES3. It then stores the serialized pathfinding graphs, and the editor busy flag stays set
 * throughout. SaveScenePreImg renders a camera into a temporary RenderTexture, crops the result,
 * and then imports it or writes it out as a PNG.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Cinemachine;
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using Battlehub.RTCommon;
using UnityEngine.Rendering.PostProcessing;
using System.Linq;
using System.Threading.Tasks;

public class RTESceneTemplateConfig : MOD_MonoBehaviour
{
    public SceneTemplateData Data;
    /// <summary>
    /// Built from the current mode's creator path and TemplateName, so it follows the name. Data,
    /// the object and the path bytes are all written under separate keys in this one file.
    /// </summary>
    public string SavePath
    {
        get
        {
            return MODHelper.GetSceneTemplatePath(MODHelper.GetCurrentModeCreatorPath(), Data.TemplateName);
        }
    }
    /// <summary>
    /// BuiltIn and All share a folder under Application.dataPath, External uses
    /// CreatorHelper.AssetsPath, and any other mode yields an empty string.
    /// </summary>
    public string PreImgSavePath
    {
        get
        {
            string path = "";
            switch (CreatorHelper.CreatorMode)
            {
                case ECreatorMode.BuiltIn:
                case ECreatorMode.All:
                    path = Application.dataPath + "\\Resources\\RTE\\Scenes\\ScenePreviewImage";
                    break;
                case ECreatorMode.External:
                    path = CreatorHelper.AssetsPath + "\\Resources\\Texture\\ScenePreviewImage";
                    break;
                default:
                    break;
            }

            return path;
        }
    }

    private Transform sceneRoot;
    private Transform artRoot;
    private Transform cameraRoot;
    private Transform pathRoot;
    private Transform lightRoot;

    private PostProcessVolume volume;
    public Transform SceneRootTrs
    {
        get
        {
            if (sceneRoot == null)
            {
                sceneRoot = transform;
            }

            return sceneRoot;
        }
    }

    /// <summary>
    /// Each lookup is cached once it finds the child; while the child is missing, every access
    /// searches again and returns null.
    /// </summary>
    public Transform ArtRoot
    {
        get
        {
            if (artRoot == null)
            {
                artRoot = transform.Find("ArtRoot");
            }

            return artRoot;
        }
    }

    public Transform CameraRoot
    {
        get
        {
            if (cameraRoot == null)
            {
                cameraRoot = transform.Find("Camera");
            }

            return cameraRoot;
        }
    }

    public Transform PathRoot
    {
        get
        {
            if (pathRoot == null)
            {
                pathRoot = transform.Find("PathFindRoot");
            }

            return pathRoot;
        }
    }

    public Transform LightRoot
    {
        get
        {
            if (lightRoot == null)
            {
                lightRoot = transform.Find("LightRoot");
            }

            return lightRoot;
        }
    }

    public PostProcessVolume Volume
    {
        get
        {
            // GetComponentInChildren without arguments skips inactive objects, so a disabled
            // volume is not found; the first volume found is cached.
            if (volume == null && LightRoot != null)
            {
                volume = LightRoot.GetComponentInChildren<PostProcessVolume>();
            }

            return volume;
        }
    }

    /// <summary>
    /// A null camera makes SaveScenePreImg use the camera under CameraRoot. In play mode a preview
    /// is always attempted, while in edit mode it is attempted only when CameraRoot exists.
    /// </summary>
    public async Task Save(Camera shotCamera = null,RectTransform cameraTarRect = null)
    {
        if (Data == null || string.IsNullOrEmpty(Data.TemplateName))
        {
            CreatorHelper.ShowTip("配置未设置或者模板名称未设置,无法保存");
            return;
        }

        if (MonoSingleton<CreatorProjectManager>.HasInstance)
        {
            // Marks the editor busy for the duration of the save; it is cleared when the save
            // ends, whether or not it succeeds.
            MonoSingleton<CreatorProjectManager>.Instance.Editor.IsBusy = true;
        }

        try
        {
        if (Application.isPlaying)
        {
            await SaveScenePreImg(shotCamera,cameraTarRect);
            // The reference key is TemplateName, the same name SaveScenePreImg gives the image
            // file.
            Data.ScenePreviewImg = new TextureResourceReference();
            Data.ScenePreviewImg.ReferenceType = ETextureReferenceType.ScenePreviewImg;
            Data.ScenePreviewImg.Key = Data.TemplateName;
        }
        else
        {
            if(CameraRoot != null)
            {
                await SaveScenePreImg(shotCamera, cameraTarRect);
                Data.ScenePreviewImg = new TextureResourceReference();
                Data.ScenePreviewImg.ReferenceType = ETextureReferenceType.ScenePreviewImg;
                Data.ScenePreviewImg.Key = Data.TemplateName;
            }
        }
        // The camera root is destroyed before serialization, so the saved object has no Camera
        // child; it is also gone from the live scene afterwards.
        if (CameraRoot != null)
        {
            DestroyImmediate(CameraRoot.gameObject);
        }
        if (LightRoot != null)
        {
            // Passing true includes inactive children, so disabled adjusters are saved as well.
            PostProcessAutoAdjust[] autoAdjusts = LightRoot.GetComponentsInChildren<PostProcessAutoAdjust>(true);
            if(autoAdjusts != null && autoAdjusts.Length > 0)
            {
                autoAdjusts.ToList().ForEach(o =>
                {
                    o.Save();
                });
            }
        }
        //清除编辑器专用数据
        List<Battlehub.RTCommon.ExposeToEditor> markExit = gameObject.GetComponentsInChildren<Battlehub.RTCommon.ExposeToEditor>(true).ToList();
        // The null check skips entries that were already destroyed along with a marked parent
        // earlier in the loop.
        for (int i = markExit.Count - 1; i >= 0; i--)
        {
            if (markExit[i] != null && markExit[i].MarkAsDestroyed)
            {
                DestroyImmediate(markExit[i].gameObject);
            }
        }

        ES3.Save("Data", Data, SavePath);
        ES3.Save("SceneTemplate", gameObject, SavePath);
        //存储寻路数据路径
        if (PathRoot != null)
        {
            AstarPath saveData = PathRoot.GetComponent<AstarPath>();
            if (saveData != null)
            {
                // When no graph bytes are stored, SavePathByteInfo first serializes the graphs
                // with editor settings and stores them. Both branches then load those bytes back
                // and serialize them again, so the saved value always comes from SerializeGraphs.
                byte[] saveValue = saveData.data.GetData();
                if(saveValue == null)
                {
                    //查询搜寻过节点信息
                    saveValue = SavePathByteInfo(saveData);
                    saveData.data.DeserializeGraphs(saveValue);
                    saveValue = saveData.data.SerializeGraphs();
                }
                else
                {
                    //查询搜寻过节点信息
                    saveData.data.DeserializeGraphs(saveValue);
                    saveValue = saveData.data.SerializeGraphs();
                }
                ES3.Save("PathFindScript", saveValue, SavePath);
            }
        }

        if (MonoSingleton<CreatorProjectManager>.HasInstance)
        {
            // The sheet cache and reference configuration are refreshed only when a project
            // manager exists, after all files are written.
            CreatorHelper.ModuleEditorInfo.CacheSheetConfig.Refresh();
            CreatorMenu.GenerateReferenceConfigure();
        }
        }
        finally
        {
            if (MonoSingleton<CreatorProjectManager>.HasInstance)
                MonoSingleton<CreatorProjectManager>.Instance.Editor.IsBusy = false;
        }
    }

    /// <summary>
    /// When no active camera is given, it falls back to the camera under CameraRoot and returns
    /// without an image if there is none; that fallback is the small screenshot path.
    /// </summary>
    public async Task SaveScenePreImg(Camera curCamera = null,RectTransform cameraTarRect = null)
    {
        bool isSmallScreenShot = false;
        if (curCamera == null || !curCamera.gameObject.activeSelf)
        {
            if (CameraRoot == null)
                return;

            Camera tarCamera = CameraRoot.GetComponentInChildren<Camera>();
            if (tarCamera == null)
                return;

            curCamera = tarCamera;
            isSmallScreenShot = true;
        }

        //截取的图片必须与摄像机节点的3D比例一样
        int width = 0, height = 0;
        int srcWidth = 0, srcHeight = 0;
        Vector3 screenPos = Vector3.zero;
        if (!isSmallScreenShot)
        {
            // Editor path: the crop size is the target rect's size, and its screen center is
            // rescaled from the real screen to a 1280x720 render. For example, on a 1920x1080
            // screen a center at (960, 540) becomes (640, 360). cameraTarRect must be non-null on
            // this path.
            width = (int)cameraTarRect.rect.width;
            height = (int)cameraTarRect.rect.height;
            Vector3 worldPos = cameraTarRect.transform.position;
            screenPos = RectTransformUtility.WorldToScreenPoint(MonoSingleton<CreatorProjectManager>.Instance.Editor.UICamera, worldPos);
            screenPos.x = screenPos.x * (1280f / Screen.width);
            screenPos.y = screenPos.y * (720f / Screen.height);
            srcWidth = 1280;
            srcHeight = 720;
        }
        else
        {
            var rect = curCamera.rect;
            // Small path: renders at 1920x1080 and crops the camera's viewport fraction from the
            // bottom-left corner; a rect of width 0.5 and height 1 gives 960x1080.
            width = Mathf.RoundToInt(1920 * rect.width);
            height = Mathf.RoundToInt(1080 * rect.height);
            srcWidth = 1920;
            srcHeight = 1080;
        }

        RenderTexture tempTexture = new RenderTexture(srcWidth, srcHeight, 24);
        curCamera.targetTexture = tempTexture;
        curCamera.Render();
        RenderTexture.active = tempTexture;

        Texture2D tempTex = new Texture2D(width, height, TextureFormat.RGBA32, false);
        if (!isSmallScreenShot)
        {
            // For a 400x300 rect centered at (640, 360), pixels are read starting at (440, 210).
            float readPixelX = screenPos.x - width * 0.5f;
            // ReadPixels measures from the bottom edge, as screen points do, so both x and y are
            // shifted by half the rect size, because the rect position is its center.
            float readPixelY = screenPos.y - height * 0.5f;

            tempTex.ReadPixels(new Rect(readPixelX, readPixelY, width, height), 0, 0);
        }
        else
        {
            tempTex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        }
        tempTex.Apply();
        // The camera target and the active RenderTexture are reset before the temporary texture is
        // destroyed, so the camera renders normally again.
        curCamera.targetTexture = null;
        RenderTexture.active = null;
        DestroyImmediate(tempTexture);

        if (!System.IO.Directory.Exists(PreImgSavePath))
        {
            System.IO.Directory.CreateDirectory(PreImgSavePath);
        }
        string imgPath = PreImgSavePath + "/" + Data.TemplateName + ".png";

        // With a project manager, the PNG bytes go through CreatorHelper.ImportAsset; without one,
        // ES3.SaveImage writes the file directly.
        if (MonoSingleton<CreatorProjectManager>.HasInstance)
        {
            var sf = IOC.Resolve<IResourcePreviewUtility>();
            byte[] bytes = tempTex.EncodeToPNG();
            await CreatorHelper.ImportAsset(imgPath, imgPath, bytes, 1022, Data.TemplateName, true);
        }
        else
        {
            ES3.SaveImage(tempTex, imgPath);
        }

        Debug.Log("保存图片完成");
    }

    /** 获取点位的info数据 */
    private byte[] SavePathByteInfo(AstarPath tarPath)
    {
        UInt32 _checksum;
        // Takes the library's serialization settings with editorSettings turned on, serializes the
        // graphs with them, and stores the bytes back as the graph data before returning them.
        Pathfinding.Serialization.SerializeSettings localSettings = Pathfinding.Serialization.SerializeSettings.Settings;
        localSettings.editorSettings = true;
        var data = tarPath.data.SerializeGraphs(localSettings, out _checksum);
        tarPath.data.SetData(data);
        return data;
    }
}
