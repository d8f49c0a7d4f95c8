/*
 * Holds one save slot's data and writes it through SaveManager. FreshData fills in the time,
 * folder and location, then grabs a thumbnail. In AVG mode the thumbnail is a crop of the scene
 * background; otherwise it is a render from the UI or room camera. The thumbnail is shrunk to
 * 192x112 and written as screenshot.png in the slot folder. GetScreenshot returns the cached
 * texture, or reads that file back later. Load waits for any confirm dialog to close, stops
 * sounds, and hands the slot to SaveManager.
 */
using Sirenix.OdinInspector;
using System;
using System.Threading.Tasks;
using UnityEngine;
using UnityWeld;

public class SaveData : MOD_ES3Data
{
    public bool IsEmpty = true;
    public string Key;
    public bool IsAuto;
    public string Name;
    /// <summary>
    /// 该名称用于显示存档名，使用多语言Key值存储，在对应词条不存在时使用该key的内容显示
    /// </summary>
    public LocalizationKeyData LocationNameKeyData;
    /// <summary>
    /// 该名称用于显示存档名，使用多语言Key值存储，在对应词条不存在时使用该key的内容显示
    /// 如果为空则使用当前所处区域名
    /// </summary>
    public string LocationName
    {
        get
        {
            return "";
        }
        set
        {
            // Only the first assignment takes effect; once LocationNameKeyData exists, later
            // values are ignored.
            if(LocationNameKeyData == null)
            {
                LocationNameKeyData = new LocalizationKeyData()
                {
                    TargetKey = value,
                    InputText = value
                };
            }
        }
    }
    public string Note;
    public DateTime SaveTime;
    public string FolderPath;
    [ES3NonSerializable]
    private Texture2D _screenshot;

    /// <summary>
    /// 刷新数据
    /// </summary>
    /// <param name="folderPath"></param>
    public async Task FreshData(string folderPath)
    {
        IsEmpty = false;
        FolderPath = folderPath;
        SaveTime = DateTime.Now;
        //记录当前位置
        if (string.IsNullOrEmpty(Name))
        {
            // The room's localized name is used only when Name is empty, so a named save keeps its
            // earlier location data.
            LocationNameKeyData = BattleHelper.WorldContent.CurrentActiveRoom.RoomEntity.Config.Localization_RoomName;
        }
        Camera cam = null;
        if (BattleHelper.CurModule != null && BattleHelper.CurModule.Config != null && BattleHelper.CurModule.Config.Type != EModuleType.Exploration)
        {
            //当前未处于该地图，不勾选遮罩，使用Main相机截图
            cam = PrefabSingleton<UIRoot>.Instance.CurrentCamera;
        }
        else
        {
            //处于地图时，勾选遮罩，使用地图相机截图
            cam = BattleHelper.WorldContent.CurrentActiveRoom.RoomEntity.Cam;
        }
        //生成缩略图
        if (AvgPresenterHelper.IsAvgMode)
        {
            if(PrefabSingleton<UIAvgPanel>.Instance.Image_SceneCoverBg.sprite != null)
            {
                var BGTexture = PrefabSingleton<UIAvgPanel>.Instance.Image_SceneCoverBg.sprite.texture;
                var renderTexture = RenderTexture.GetTemporary(BGTexture.width, BGTexture.height);
                Graphics.Blit(BGTexture, renderTexture);
                // This picks the top edge of a 202x118 crop. Half the spare height uses integer
                // division, then the panel's y offset is added after dividing it by its scale. The
                // result is capped at height - 118. For a 1080-high background with a y offset of
                // 0, y = 962/2 = 481.
                float y = MathF.Min((BGTexture.height - 118) / 2 + PrefabSingleton<UIAvgPanel>.Instance.Image_SceneCoverBg.transform.localPosition.y / PrefabSingleton<UIAvgPanel>.Instance.Image_SceneCoverBg.transform.localScale.y, BGTexture.height - 118);
                _screenshot = GenTexture(renderTexture, new Rect(0, y, 202, 118));
                RenderTexture.ReleaseTemporary(renderTexture);
            }
        }
        else
        {
            var screenshotRect = new Rect(0, 0, (float)Screen.width, (float)Screen.height);
            // The render texture is sized to the current screen. The camera renders into it, and
            // it is destroyed after being read back.
            RenderTexture screenshotTexture = new RenderTexture((int)screenshotRect.width, (int)screenshotRect.height, 3);
            cam.targetTexture = screenshotTexture;
            cam.Render();
            _screenshot = GenTexture(screenshotTexture, screenshotRect);
            cam.targetTexture = null;
            UnityEngine.Object.Destroy(screenshotTexture);
        }

        // The raw capture is shrunk to 192x112 before it is cached and saved, so the cached
        // texture and screenshot.png match.
        Texture2D newScreenshot = _ScaleTexture(_screenshot, 192, 112);
        _screenshot = newScreenshot;
        ES3.SaveImage(newScreenshot, GameHelper.ToUTF_8(FolderPath + "/screenshot.png"));
    }
    public Texture2D GenTexture(RenderTexture rt, Rect rect)
    {
        // ReadPixels copies from the active RenderTexture, so rt must be active during the read;
        // it is cleared again afterwards.
        RenderTexture.active = rt;
        Texture2D screenshot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
        screenshot.ReadPixels(rect, 0, 0);
        screenshot.Apply();
        RenderTexture.active = null;

        // Each call also writes a PNG to persistentDataPath/Screenshot.png, replacing the last
        // one. A write failure is only logged, and the texture is still returned.
        var bytes = screenshot.EncodeToPNG();
        string PDPath = GameHelper.ToUTF_8(Application.persistentDataPath);
        string filename = PDPath + "/Screenshot.png";
        if (!System.IO.Directory.Exists(PDPath))
        {
            System.IO.Directory.CreateDirectory(PDPath);
        }

        try
        {
            System.IO.File.WriteAllBytes(filename, bytes);
        }
        catch (System.IO.IOException e)
        {
            Debug.LogError("Failed to write screenshot to file: " + e.Message);
        }

        return screenshot;
    }
    private Texture2D _ScaleTexture(Texture2D source, int targetWidth, int targetHeight)
    {
        Texture2D result = null;
        if (source != null)
        {
            result = new Texture2D(targetWidth, targetHeight, source.format, true);
        }
        else
        {
            result = new Texture2D(targetWidth, targetHeight, TextureFormat.RGBA32, true);
        }
        // Pixels are filled in row-major order. Column px % targetWidth and row floor(px /
        // targetWidth) become normalized coordinates. For width 192 and height 112, px = 200 gives
        // column 8 and row 1, so u = 8/192 ≈ 0.042 and v = 1/112 ≈ 0.009.
        Color[] rpixels = result.GetPixels(0);
        float incX = (1.0f / (float)targetWidth);
        float incY = (1.0f / (float)targetHeight);
        for (int px = 0; px < rpixels.Length; px++)
        {
            if (source == null)
            {
                // With no source, the result is filled with solid yellow.
                rpixels[px] = Color.yellow;
            }
            else
            {
                rpixels[px] = source.GetPixelBilinear(incX * ((float)px % targetWidth), incY * (Mathf.Floor(px / (float)targetWidth)));
            }
        }

        result.SetPixels(rpixels, 0);
        result.Apply();
        return result;
    }


    /// <summary>
    /// 保存当前数据
    /// </summary>
    public void Save()
    {
        Singleton<SaveManager>.Instance.Save(this);
    }

    /// <summary>
    /// 获取并应用该存档数据
    /// </summary>
    public async void Load()
    {
        // Map auto-activation is turned off first. The data is loaded only after the confirm panel
        // has closed, checked once per frame.
        PrefabSingleton<UIMapPanel>.Instance.SetAutoActive(false);

        while (PrefabSingleton<UIMsgConfirmPanel>.Instance.IsOpen)
            await new WaitForEndOfFrame();

        //切换场景并重置状态时停止声音
        if (PrefabSingleton<AudioManager>.HasInstance)
            PrefabSingleton<AudioManager>.Instance.StopAllSound(false);
        Singleton<SaveManager>.Instance.LoadData(this, false);



    }


    /// <summary>
    /// 获取缩略图
    /// </summary>
    /// <returns></returns>
    public Texture2D GetScreenshot()
    {
        var path = GameHelper.ToUTF_8(FolderPath + "/screenshot.png");
        // A cached texture is returned as is. If the file is missing, the cache is returned even
        // when null, so the file is read only the first time it exists.
        if (!ES3.FileExists(path) || _screenshot != null)
            return _screenshot;

        _screenshot = ES3.LoadImage(path);
        return _screenshot;
    }

    /// <summary>
    /// 清空页面
    /// </summary>
    public void Clear()
    {
        // Only the empty flag is reset; the other fields keep their values.
        IsEmpty = true;
    }
}
