/*
 * Shows a preview of a chosen project asset: an image with its pixel size, an audio clip with
 * play, stop, loop and a scrub slider, or a rendered snapshot of a prefab. The project manager's
 * preview callback calls ActiveView, which either clears the panel through Reset or loads the item
 * and branches on its extension in FreshInfo. Audio playback pairs the AudioSource with the
 * VoiceRun coroutine, which moves the slider each frame; the slider's change handler turns that
 * position back into _curTime and the time label. Prefab previews are drawn by an orthographic
 * camera into a RenderTexture and copied into a Texture2D, which becomes a sprite. Awake looks up
 * the UI references by hierarchy path before OnEnable wires their listeners.
 */
using System.Collections;
using System.Threading.Tasks;
using Battlehub.RTSL;
using Battlehub.RTSL.Interface;
using UnityEngine;
using Battlehub.RTEditor.Views;
using Battlehub.RTCommon;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;


[ResourceConfig("RTE/Views/PreviewAssetView")]
public class PreviewAssetView : View
{
    public UISizeCtrl SizeCtrl;
    public Camera PreviewCamera;
    /// <summary>
    /// Pixel size of the render texture and the snapshot texture used for prefab previews.
    /// </summary>
    public int PrefabWidth;
    public int PrefabHeight;
    public AudioSource AudioPlayer;
    /// <summary>
    /// Set by the loop toggle and read only when VoiceRun reaches the end of the clip, so changing
    /// it during playback affects what happens at the end of the current pass.
    /// </summary>
    private bool _isLoop;
    public Animator Anim_Content;
    public Transform Trans_Icon;
    public Image Image_Preview;
    public Text Text_Size;

    public Transform Trans_Audio;
    public Slider Slider_Audio;
    public Text Text_CurTime;
    public Text Text_AllTime;
    public Button Button_Play; // 新增：播放按钮
    public Button Button_Stop; // 新增：停止按钮
    public Toggle Toggle_Loop; // 新增：循环开关
    public Text Text_Name;

    public Transform Trans_Prefab;
    public Image Image_Prefab;


    protected override void OnEnable()
    {
        base.OnEnable();
        // Paired with the removal in OnDisable, so a disabled view stops receiving preview
        // requests.
        CreatorProjectManager.Instance.PreviewCallBack += ActiveView;

        // Clearing each event before adding to it keeps repeated enable cycles from stacking
        // handlers; without this, one click would run once per past enable.
        Button_Play.onClick.RemoveAllListeners();
        Button_Play.onClick.AddListener(() => { PlayClick(); });
        Toggle_Loop.onValueChanged.RemoveAllListeners();
        Toggle_Loop.onValueChanged.AddListener((o) => { SetLoopState(o); });
        Button_Stop.onClick.RemoveAllListeners();
        Button_Stop.onClick.AddListener(() => { _StopVoice(); });
        Slider_Audio.onValueChanged.RemoveAllListeners();
        Slider_Audio.onValueChanged.AddListener((o) => { _FreshCurTime(o); });

        // Clears whatever the previous preview left on screen before any new request arrives.
        Reset();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        _StopVoice();
        CreatorProjectManager.Instance.PreviewCallBack -= ActiveView;
    }

    /// <summary>
    /// Returns void, so the caller cannot await the load. An inactive request clears the panel; an
    /// active one loads the item.
    /// </summary>
    public async void ActiveView(bool active, ProjectItem item = null)
    {
        if (!active)
        {
            Reset();
        }
        else
        {
            await FreshInfo(item);
        }
    }

    public async Task FreshInfo(ProjectItem item)
    {
        var projectAsync = IOC.Resolve<IProjectAsync>();
        // The panel is reset before the load awaits, so the old preview disappears while the new
        // asset is loading.
        Reset();

        var data = await projectAsync.LoadAsync(new[] { item });
        // If the load returns null or nothing, or the extension matches no case, the panel stays
        // in its reset state.
        if (data != null && data.Length > 0)
        {
            var obj = data[0];
            var fileExtension = item.Ext;
            switch (fileExtension)
            {
                case ".rttex":
                {
                    var texture = obj as Texture2D;
                    // SetValue receives height first, then width, in every branch that calls it.
                    SizeCtrl.SetValue(texture.height, texture.width);
                    var previewSprite = Sprite.Create(texture,
                        new Rect(0, 0, texture.width, texture.height),
                        new Vector2(0.5f, 0.5f));
                    await new WaitForEndOfFrame();
                    Image_Preview.sprite = previewSprite;
                    // For a 256-wide, 128-high texture the label reads "256x128".
                    Text_Size.text = texture.width + "x" + texture.height;
                    Trans_Icon.gameObject.SetActive(previewSprite != null);
                    Text_Name.text = obj.name;
                }
                    break;
                case ".png":
                case ".jpg":
                {
                    // The loaded object supplies only the name here; the pixels are read again
                    // from the file under CreatorHelper.AssetsPath through UnityWebRequest with a
                    // texture download handler.
                    var texture = (RuntimeBinaryAsset)obj;
                    Sprite previewSprite = null;
                    Texture2D tex2d = null;
                    var path = CreatorHelper.AssetsPath + "\\" + item.RelativePath();
                    var uwr = new UnityEngine.Networking.UnityWebRequest(path);
                    uwr.url = path;
                    var texD = new UnityEngine.Networking.DownloadHandlerTexture();
                    uwr.downloadHandler = texD;
                    await uwr.SendWebRequest();
                    // Success is judged by an empty download-handler error; on failure the error
                    // is logged and the panel stays reset.
                    if (string.IsNullOrEmpty(uwr.downloadHandler.error))
                    {
                        tex2d = texD.texture;
                        // Items whose parent is named a single space get point filtering, a
                        // bottom-center pivot and 64 pixels per unit; all others get a centered
                        // pivot and the default pixels per unit.
                        if (item.Parent != null && item.Parent.Name == " ")
                        {
                            tex2d.filterMode = FilterMode.Point;
                            previewSprite = Sprite.Create(tex2d, new Rect(0, 0, tex2d.width, tex2d.height),
                                new Vector2(0.5f, 0f), 64);
                        }
                        else
                        {
                            previewSprite = Sprite.Create(tex2d, new Rect(0, 0, tex2d.width, tex2d.height),
                                new Vector2(0.5f, 0.5f));
                        }

                        SizeCtrl.SetValue(tex2d.height, tex2d.width);
                        Image_Preview.sprite = previewSprite;
                        Text_Size.text = tex2d.width + "x" + tex2d.height;
                        Trans_Icon.gameObject.SetActive(previewSprite != null);
                        Text_Name.text = obj.name;
                    }
                    else
                    {
                        Debug.LogError(uwr.downloadHandler.error);
                    }
                }
                    break;
                case ".rtaud":
                    // The current-time label starts as "00:00", while the total time uses
                    // _FormatTime's longer minutes:seconds:milliseconds form.
                    Text_CurTime.text = "00:00";
                    Trans_Audio.gameObject.SetActive(true);
                    _clip = obj as AudioClip;
                    AudioPlayer.clip = _clip;
                    Text_AllTime.text = _FormatTime(_clip.length);
                    Text_Name.text = obj.name;
                    break;
                case ".txt":
                {
                    var textAs = (RuntimeTextAsset)obj;
                    if (textAs)
                    {
                        // The audio marker is checked first, so text that contains both markers is
                        // handled as audio. Each MODHelper call hands its result to a callback
                        // that stores it in a local, which is read after the await.
                        if (textAs.Text.Contains("AudioResourceReference"))
                        {
                            AudioClip audio = null;
                            await MODHelper.AudioFromString(textAs.Text, (o) => { audio = o; });
                            if (audio != null)
                            {
                                Text_CurTime.text = "00:00";
                                Trans_Audio.gameObject.SetActive(true);
                                _clip = audio;
                                AudioPlayer.clip = _clip;
                                Text_AllTime.text = _FormatTime(_clip.length);
                                Text_Name.text = obj.name;
                            }
                        }
                        else if (textAs.Text.Contains("TextureResourceReference"))
                        {
                            Sprite previewSprite = null;
                            await MODHelper.SpriteFromString(textAs.Text, (o) => { previewSprite = o; });
                            if (previewSprite != null)
                            {
                                // The sprite's texture rect is cast to int, so fractional sizes
                                // are truncated.
                                SizeCtrl.SetValue((int)previewSprite.textureRect.height,
                                    (int)previewSprite.textureRect.width);
                                Image_Preview.sprite = previewSprite;
                                Text_Size.text = (int)previewSprite.textureRect.width + "x" +
                                                 (int)previewSprite.textureRect.height;
                                Trans_Icon.gameObject.SetActive(previewSprite != null);
                                Text_Name.text = obj.name;
                            }
                        }
                    }
                }
                    break;
                case ".ogg":
                case ".wav":
                case ".mp3":
                {
                    var om = (RuntimeBinaryAsset)obj;
                    var path = CreatorHelper.AssetsPath + "\\" + item.RelativePath();
                    // The decoder type comes from the path suffix; if none of the three suffixes
                    // matches, it stays UNKNOWN.
                    AudioType audioType = AudioType.UNKNOWN;
                    if (path.EndsWith(".mp3"))
                    {
                        audioType = AudioType.MPEG;
                    }
                    else if (path.EndsWith(".wav"))
                    {
                        audioType = AudioType.WAV;
                    }
                    else if (path.EndsWith(".ogg"))
                    {
                        audioType = AudioType.OGGVORBIS;
                    }

                    var uwr = new UnityEngine.Networking.UnityWebRequest(path);
                    var texD = new UnityEngine.Networking.DownloadHandlerAudioClip(path, audioType);
                    uwr.downloadHandler = texD;
                    await uwr.SendWebRequest();
                    if (string.IsNullOrEmpty(uwr.downloadHandler.error))
                    {
                        _clip = texD.audioClip;
                        Text_CurTime.text = "00:00";
                        Trans_Audio.gameObject.SetActive(true);
                        AudioPlayer.clip = _clip;
                        Text_AllTime.text = _FormatTime(_clip.length);
                        Text_Name.text = obj.name;
                    }
                    else
                    {
                        Debug.LogError(uwr.downloadHandler.error);
                    }
                }
                    break;
                case ".rtprefab":
                {
                    // Only this branch frees its sprite: the previous snapshot sprite and its
                    // texture are destroyed before a new one is made, so each prefab preview keeps
                    // a single Texture2D alive.
                    if (_prefabSprite != null)
                    {
                        Object.Destroy(_prefabSprite.texture);
                        Object.Destroy(_prefabSprite);
                    }

                    var previewSprite = PreviewPrefab(obj as GameObject, PrefabWidth, PrefabHeight);
                    _prefabSprite = previewSprite;
                    Image_Prefab.sprite = previewSprite;
                    Image_Prefab.enabled = true;
                    Text_Name.text = obj.name;
                }
                    break;
            }
        }
    }

    /// <summary>
    /// Setting the toggle and slider through their properties raises their change events when the
    /// value changes, so this also runs SetLoopState(false) and _FreshCurTime(0).
    /// </summary>
    public void Reset()
    {
        Text_Name.text = "";
        Trans_Icon.gameObject.SetActive(false);
        Trans_Audio.gameObject.SetActive(false);
        Image_Prefab.enabled = false;
        _StopVoice();
        Text_AllTime.text = "00:00";
        Toggle_Loop.isOn = false;
        Slider_Audio.value = 0f;
    }

    /// <summary>
    /// Null until an audio preview succeeds; PlayClick returns early while it is null.
    /// </summary>
    private AudioClip _clip;
    private Sprite _prefabSprite;
    /// <summary>
    /// Position in seconds within the clip. The slider change handler writes it, VoiceRun uses it
    /// as the resume point and as its loop condition, and OnSliderUp passes it to PlayClick.
    /// </summary>
    private float _curTime = 0f;

    public IEnumerator VoiceRun()
    {
        // startTime is set back by the resume point, so the elapsed time starts there: resuming at
        // 3 s when Time.time is 10 gives startTime 7. _curTime is then zeroed and only grows again
        // through the slider's change handler.
        float startTime = Time.time - _curTime;
        _curTime = 0f;
        while (_curTime < _clip.length)
        {
            // Moving the slider raises its change event, which sets _curTime; the loop ends once
            // the slider reports a position at the clip's length.
            _FreshVoiceInfo(Time.time - startTime);
            yield return new WaitForUpdate();
        }

        // When the loop flag is set, playback restarts from the beginning with offset 0.
        StopSound();
        if (_isLoop)
        {
            PlayClick();
        }
    }

    /// <summary>
    /// An offset of 0 also resets the slider and _curTime; a nonzero offset keeps them so playback
    /// resumes at the seek point. The coroutine is started by name because StopCoroutine with a
    /// string stops only coroutines started that way.
    /// </summary>
    public void PlayClick(float offset = 0f)
    {
        if (_clip == null) return;
        _StopVoice(offset == 0f);
        AudioPlayer.time = offset;
        AudioPlayer.Play();
        StartCoroutine(nameof(VoiceRun));
    }

    public void SetLoopState(bool loop)
    {
        _isLoop = loop;
    }

    public void StopClick()
    {
        _StopVoice();
    }

    /// <summary>
    /// Seeking passes false so the slider position and _curTime survive the stop.
    /// </summary>
    private void _StopVoice(bool resetCur = true)
    {
        StopCoroutine(nameof(VoiceRun));
        StopSound();
        Text_CurTime.text = "00:00";
        if (resetCur)
        {
            Slider_Audio.value = 0f;
            _curTime = 0f;
        }
    }

    private void _FreshVoiceInfo(float curPos)
    {
        // Maps seconds to a 0..1 fraction: 30 s into a 120 s clip gives 0.25.
        Slider_Audio.value = curPos / _clip.length;
    }

    private void _FreshCurTime(float value)
    {
        if (_clip != null)
        {
            // The reverse mapping: 0.25 of a 120 s clip is 30 s, shown as "00:30:000".
            var curV = _clip.length * value;
            var res = _FormatTime(curV);
            Text_CurTime.text = res;
            _curTime = curV;
        }
        else
        {
            Text_CurTime.text = "00:00";
        }
    }

    public void OnSliderUp(BaseEventData eventData)
    {
        // Pointer down stops playback without resetting position, so a drag only changes _curTime
        // through the change handler; releasing resumes from that point.
        PlayClick(_curTime);
    }

    public void OnPointDown(BaseEventData eventData)
    {
        StopCoroutine(nameof(VoiceRun));
        StopSound();
    }

    private void StopSound()
    {
        // Stopping is skipped when the player has no clip assigned.
        if (AudioPlayer.clip != null)
        {
            AudioPlayer.Stop();
        }
    }

    private string _FormatTime(float seconds)
    {
        // For 75.5 s: minutes 1, seconds 15, milliseconds 500, formatted as "01:15:500".
        var minutes = Mathf.FloorToInt(seconds / 60f);
        var secs = Mathf.FloorToInt(seconds % 60f);
        var milliseconds = Mathf.FloorToInt((seconds - Mathf.Floor(seconds)) * 1000f);
        return string.Format("{0:00}:{1:00}:{2:000}", minutes, secs, milliseconds);
    }

    private Sprite PreviewPrefab(GameObject prefab, int width, int height)
    {
        // 设置FOV和纹理的大小
        CreateRenderCamera(width, height);
        // 24-bit depth buffer so the prefab's surfaces are depth-sorted during the render.
        RenderTexture renderTexture = new RenderTexture(width, height, 24);
        PreviewCamera.targetTexture = renderTexture;
        //获取meshrender的bounds
        GameObject tempObject = new GameObject("TempObject");
        // Instantiated under a temporary root with worldPositionStays false, so the copy keeps its
        // local transform relative to that root.
        GameObject tempChildObject = Instantiate(prefab);
        tempChildObject.transform.SetParent(tempObject.transform, false); // 保持局部坐标不变

        Bounds bounds = GetBoundsIncludingChildren(tempChildObject);
        // Half the largest extent becomes the orthographic half-height: bounds of 4×2×1 give 2, so
        // 4 units fit vertically. A prefab with no renderers yields size 0.
        float maxSize = Mathf.Max(bounds.size.x, bounds.size.y, bounds.size.z) / 2f;
        PreviewCamera.orthographicSize = maxSize;

        float distance = bounds.size.magnitude * 1.5f; // You may need to adjust this factor
        // The camera keeps its current rotation and is moved back along its forward axis by 1.5
        // times the bounds diagonal. With the far plane at 100, a diagonal above about 66 puts the
        // center beyond it.
        PreviewCamera.transform.position = bounds.center - PreviewCamera.transform.forward * distance;

        // 渲染Prefab到纹理
        PreviewCamera.Render();

        // 将RenderTexture转换为Sprite
        Texture2D texture = new Texture2D(width, height, UnityEngine.TextureFormat.ARGB32, false);
        // ReadPixels copies from the active RenderTexture, so it must be made active first.
        RenderTexture.active = renderTexture;
        texture.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        texture.Apply();
        var colorPixel = texture.GetPixels32();
        for (var i = 0; i < colorPixel.Length; i++)
        {
            // Any pixel with zero alpha is replaced by fully transparent black, so its color
            // channels are zeroed as well.
            if (colorPixel[i].a == 0)
            {
                colorPixel[i] = Color.clear;
            }
        }

        texture.SetPixels32(colorPixel);
        texture.Apply();
        // The active texture and the camera target are cleared before the render texture is
        // released and destroyed.
        RenderTexture.active = null;
        PreviewCamera.targetTexture = null;
        renderTexture.Release();
        Object.Destroy(renderTexture);

        // Destroyed immediately so the temporary copy is gone before any later frame draws it.
        Object.DestroyImmediate(tempObject);
        // Because the texture is width by height, the computed rect keeps both sizes: 300×200
        // gives aspect 1.5 and a height of 300 / 1.5 = 200.
        var aspectRatio = (float)texture.width / texture.height;
        var texSize = new Vector2(width, height);
        if (aspectRatio > 1)
        {
            // 以高度为准
            texSize.y = width / aspectRatio;
        }
        else
        {
            // 以宽度为准
            texSize.x = height * aspectRatio;
        }

        var texRect = new Rect(0, 0, texSize.x, texSize.y);

        return Sprite.Create(texture, texRect, new Vector2(0.5f, 0.5f));
    }

    private void CreateRenderCamera(int width, int height)
    {
        // Clearing to a transparent color gives the snapshot an alpha background; these settings
        // are applied again before every prefab render.
        PreviewCamera.orthographic = true;
        PreviewCamera.nearClipPlane = 0.01f;
        PreviewCamera.farClipPlane = 100f;
        PreviewCamera.aspect = (float)width / height;
        PreviewCamera.clearFlags = CameraClearFlags.SolidColor;
        PreviewCamera.backgroundColor = Color.clear; // 清空缓冲区
        PreviewCamera.depth = -100;
    }

    Bounds GetBoundsIncludingChildren(GameObject go)
    {
        // Without the include-inactive flag, renderers on inactive objects are skipped; the result
        // is the world-space union of all other renderer bounds.
        Renderer[] renderers = go.GetComponentsInChildren<Renderer>();
        if (renderers.Length == 0)
        {
            // No renderers gives zero-size bounds at the origin.
            return new Bounds(Vector3.zero, Vector3.zero);
        }

        Bounds bounds = renderers[0].bounds;
        for (int i = 1; i < renderers.Length; i++)
        {
            bounds.Encapsulate(renderers[i].bounds);
        }

        return bounds;
    }

    protected override void Awake()
    {
        base.Awake();

        // Each lookup depends on the exact child path; a renamed or moved node makes Find return
        // null and GetComponent throw. These assignments replace any values set in the inspector,
        // while SizeCtrl, PreviewCamera, AudioPlayer and the prefab sizes are not looked up here.
        this.Anim_Content = this.gameObject.transform.Find("View/Anim_Content").GetComponent<Animator>();
        this.Trans_Icon = this.gameObject.transform.Find("View/Anim_Content/Trans_Icon").GetComponent<Transform>();
        this.Image_Preview = this.gameObject.transform.Find("View/Anim_Content/Trans_Icon/Image_Preview")
            .GetComponent<Image>();
        this.Text_Size = this.gameObject.transform.Find("View/Anim_Content/Trans_Icon/Text_Size").GetComponent<Text>();
        this.Trans_Audio = this.gameObject.transform.Find("View/Anim_Content/Trans_Audio").GetComponent<Transform>();
        this.Slider_Audio = this.gameObject.transform.Find("View/Anim_Content/Trans_Audio/Center/Slider_Audio")
            .GetComponent<Slider>();
        this.Text_CurTime = this.gameObject.transform.Find("View/Anim_Content/Trans_Audio/Center/Text_CurTime")
            .GetComponent<Text>();
        this.Text_AllTime = this.gameObject.transform.Find("View/Anim_Content/Trans_Audio/Center/Text_AllTime")
            .GetComponent<Text>();
        this.Button_Play = this.gameObject.transform
            .Find("View/Anim_Content/Trans_Audio/Center/Content/Button_Play").GetComponent<Button>();
        this.Button_Stop = this.gameObject.transform
            .Find("View/Anim_Content/Trans_Audio/Center/Content/Button_Stop").GetComponent<Button>();
        this.Toggle_Loop = this.gameObject.transform
            .Find("View/Anim_Content/Trans_Audio/Center/Content/Toggle_Loop").GetComponent<Toggle>();
        this.Text_Name = this.gameObject.transform.Find("View/Anim_Content/Text_Name").GetComponent<Text>();
        this.Trans_Prefab = this.gameObject.transform.Find("View/Anim_Content/Trans_Prefab").GetComponent<Transform>();
        this.Image_Prefab = this.gameObject.transform.Find("View/Anim_Content/Trans_Prefab/Image_Prefab")
            .GetComponent<Image>();
    }
}
