/*
 * A singleton panel that shows a blurred snapshot of the current scene. Open renders the map
 * camera, or the battle camera during a battle, into a downsampled temporary texture. It then
 * blurs that texture in place with repeated horizontal and vertical passes of BlurMat and shows it
 * in RawImage_TarImage. Close returns the texture to the temporary pool and hides the content.
 */
using UnityEngine;
using UnityEngine.UI;

[ResourceConfig("UI/Prefabs/UIBurlEffectPanel/UIBurlEffectPanel", false)]
[AsyncLoadEnable(false)]
public class UIBurlEffectPanel : PrefabSingleton<UIBurlEffectPanel>
{
    public bool IsOpen = false;
    #region
    public Animator Anim_Content;
    #endregion

    #region
    public RawImage RawImage_TarImage;
    #endregion

    #region params

    private const int BLUR_HOR_PASS = 0;
    private const int BLUR_VER_PASS = 1;

    [Range(0f, 127f)] 
    private float _blurSize = 1f;
    [Range(1, 10)]
    public int BlurIteration = 4;
    public float BlurSpread = 1f;

    private int _curIterateNum = 1;

    public int BlurDownSample = 4;
    #endregion
    #region refer
    /// <summary>
    /// 效果的Rt
    /// </summary>
    private RenderTexture _finalBlurRt;
    private RenderTexture _tempRt;
    #endregion

    #region resource
    /// <summary>
    /// 模糊材质
    /// </summary>
    public Material BlurMat;
    #endregion
    protected override void Initialize()
    {
        base.Initialize();

        Anim_Content.gameObject.SetActive(false);
    }

    protected override void Uninitialize()
    {
        base.Uninitialize();
    }


    public void Open()
    {
        // Without the material nothing is rendered and IsOpen stays false.
        if (BlurMat == null)
        {
            Debug.LogError("模糊材质丢失，需要检查资源");
            return;
        }

        IsOpen = true;
        Anim_Content.gameObject.SetActive(true);
        
        TarShowEffect();
    }

    public void Close()
    {
        // The blurred texture belongs to this panel from TarShowEffect until here, where it goes
        // back to the temporary pool.
        if (_finalBlurRt != null)
            RenderTexture.ReleaseTemporary(_finalBlurRt);

        IsOpen = false;
        Anim_Content.gameObject.SetActive(false);
    }

    void TarShowEffect()
    {
        Camera curCamera = BattleHelper.MapCam;
        if (BattleHelper.IsInBattle) curCamera = BattleHelper.BattleCam;
        //缩放原贴图
        var rtW = Screen.width / BlurDownSample;
        // BlurDownSample must be positive; with the default of 4, a 1920x1080 screen gives a
        // 480x270 texture.
        var rtH = Screen.height / BlurDownSample;

        //申请一个RenderTexture,格式为ARGB32
        _finalBlurRt = RenderTexture.GetTemporary(rtW, rtH, 0);

        //设置摄像机的渲染目标为刚刚申请的RenderTexture，即将原来绘制到屏幕上的内容绘制到这张RenderTexture上
        curCamera.targetTexture = _finalBlurRt;
        // Rendering once with the texture as the target captures a single frame, not a live view.
        curCamera.Render();
        
        RenderTexture.active = _finalBlurRt;

        _curIterateNum = 1;
        while (_curIterateNum <= BlurIteration)
        {
            // The blur size grows each round: with BlurSpread 1 and _blurSize 1, the four default
            // iterations use 2, 3, 4 and 5.
            BlurMat.SetFloat("_BlurSize", (1.0f + _curIterateNum * BlurSpread) * _blurSize);
            _tempRt = RenderTexture.GetTemporary(rtW, rtH, 0);
            //用高斯模糊的水平Shader Pass进行处理
            Graphics.Blit(_finalBlurRt, _tempRt, BlurMat, BLUR_HOR_PASS);

            //用高斯模糊的垂直Shader Pass进行处理
            Graphics.Blit(_tempRt, _finalBlurRt, BlurMat, BLUR_VER_PASS);
            RenderTexture.ReleaseTemporary(_tempRt);
            _curIterateNum++;
        }

        RawImage_TarImage.texture = _finalBlurRt;
        
        // Clearing the target afterward lets the camera draw to the screen again.
        curCamera.targetTexture = null;
        RenderTexture.active = null;
    }

  

    protected override void Awake()
    {
        // Child references are looked up by path before base.Awake runs, so these named children
        // must exist in the prefab.
        Anim_Content = base.gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        RawImage_TarImage = base.gameObject.transform.Find("Anim_Content/RawImage_TarImage").GetComponent<RawImage>();
        base.Awake();
    }
}
