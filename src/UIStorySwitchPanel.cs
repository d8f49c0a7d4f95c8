/*
 * Runs a story cutscene panel that shows a sequence of picture, prefab and text steps, then fades
 * out and closes. Show opens the panel and awaits each story node in turn; PlayPicture, PlayPrefab
 * and PlayDesc swap the current background and append pooled text lines. Progress is driven by the
 * shared IsCheckClickScreen flag, which screen taps and KeyDownJumpNext set and the waiting loops
 * in PlayDesc and WaitClick reset and poll each frame. The auto-play and speed-up modes of
 * GamePlayStateManager shorten or skip these waits. Every loop stops once IsOpen turns false, and
 * Close then returns pooled elements through Clear.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

[ResourceConfig("UI/Prefabs/UIStoryTimePanel/UIStorySwitchPanel")]
[AsyncLoadEnable(false)]
public class UIStorySwitchPanel:PrefabSingleton<UIStorySwitchPanel>
{
    /// <summary>
    /// Advance signal shared by input and the waiting loops. It is reset to false before each wait,
    /// so a click made earlier cannot skip the next line.
    /// </summary>
    public bool IsCheckClickScreen;
    public FastPrefabPool Pool_DescElement;
    public FastPrefabPool Pool_ImageElement;
    public Animator Anim_Content;
    public CanvasGroup CanvasGroup_Content;
    public RectTransform Rect_ImagePoint;
    public CanvasGroup CanvasGroup_DescContent;
    public Transform Trans_FXBgFrameAnim;
    public Transform Trans_Tip;
    public Image Image_Space;
    public Image Image_Key;
    public Text Text_tip;
    /// <summary>
    /// Picture currently on screen, or null. It is replaced or faded out by PlayPicAnim and
    /// PlayPrefab and nulled by Clear.
    /// </summary>
    public RawImage CurrentCgImage = null; 
    public UICGAnimElement CurrentCgPrefab = null; 
    /// <summary>
    /// Id of the voice line playing for the current text, or 0 for none. It is stopped and reset
    /// when a line is advanced or the panel closes.
    /// </summary>
    public uint CacheVoiceId = 0;
    
    public bool IsOpen = false;
    /// <summary>
    /// Pooled elements allocated while the panel is open. Clear returns them to the pool they came
    /// from.
    /// </summary>
    private List<Text> _cacheTexts = new List<Text>();
    private List<RawImage> _cacheImages = new List<RawImage>();
    /// <summary>
    /// Appended to a displayed line only when GameHelper.CheckTextIsAddEndSymbol accepts it. The
    /// voice lookup still gets the text without it.
    /// </summary>
    public string TextEndAddSymbol = "。";
    bool _isNoBackRoomBgm = false;
    protected override void Initialize()
    {
        IsOpen = false;
        Anim_Content.gameObject.SetActive(false);
        InputListenerManager.RegisterTouchUpEvent(_ClickScreen);
        Trans_Tip.gameObject.SetActive(false);
    }

    protected override void Uninitialize()
    {
        InputListenerManager.UnRegisterTouchUpEvent(_ClickScreen);
        Clear();
    }

    /// <summary>
    /// Ignores taps while the panel is closed or the settings panel is open. It also ignores taps
    /// on the auto-play and speed-up switches, so toggling those does not also advance the story.
    /// </summary>
    private void _ClickScreen()
    {
        if (!IsOpen || PrefabSingleton<UIGameSetPanel>.Instance.IsOpen)
        {
            return;
        }

        if (MonoSingleton<InputListenerManager>.Instance.CurSelectObject ==
            PrefabSingleton<UISetAndTimeCtrlPanel>.Instance.ImageSwitch_AutoPlay.gameObject ||
            MonoSingleton<InputListenerManager>.Instance.CurSelectObject ==
            PrefabSingleton<UISetAndTimeCtrlPanel>.Instance.ImageSwitch_SpeedUp.gameObject)
        {
            return;
        }
        IsCheckClickScreen = true;
    }

    /// <summary>
    /// Recycles leftover children under the image point first. On a first open it waits 1.33
    /// seconds for the open animation unless speed-up is on. A call made while the panel is already
    /// open skips that wait.
    /// </summary>
    public async Task Show(MOD_Entity_BaseUnit element, List<BaseStoryData> nodes,bool isNoBackRoomBgm)
    {
        for (int i = Rect_ImagePoint.childCount - 1; i >= 0; i--)
        {
            GameHelper.Recycle(Rect_ImagePoint.GetChild(i));
        }

        if (!IsOpen)
        {
            Trans_Tip.gameObject.SetActive(false);
            IsOpen = true;
            Anim_Content.gameObject.SetActive(true);
            if (!Singleton<GamePlayStateManager>.Instance.IsPlotSpeedUp)
            {
                await new WaitForSeconds(1.33f);
            }
        }

        _isNoBackRoomBgm = isNoBackRoomBgm;
        CanvasGroup_DescContent.alpha = 1;
        // Nodes run strictly one after another, because each Run is awaited before the next
        // starts.
        for (int i = 0; i < nodes.Count; i++)
        {
            await nodes[i].Run(element);
        }

        // With speed-up on, the fade-out happens at once and there is no one-second wait.
        if (!Singleton<GamePlayStateManager>.Instance.IsPlotSpeedUp)
        {
            CurrentCgImage.DOFade(0, 1);
            CanvasGroup_DescContent.DOFade(0, 1);
            await new WaitForSeconds(1f);
        }
        else
        {
            CurrentCgImage.DOFade(0, 0);
            CanvasGroup_DescContent.DOFade(0, 0);
        }

        // Close is async void and is not awaited, so Show's task completes before the closing
        // delay finishes.
        Close(isNoBackRoomBgm);
    }

    public void KeyDownJumpNext()
    {
        IsCheckClickScreen = true;
    }

    /// <summary>
    /// Stops voice, plays the Close animation, closes any CG prefab and, unless told not to, calls
    /// BackRoomBgm. It then waits 1.33 seconds, except under speed-up or while the loading panel is
    /// open.
    /// </summary>
    public async void Close(bool isNoBackRoomBgm)
    {
        if (IsOpen)
        {
            IsOpen = false;
            PrefabSingleton<AudioManager>.Instance.StopVoice(CacheVoiceId);
            CacheVoiceId = 0;
            Anim_Content.Play("Close");
            if (CurrentCgPrefab != null)
            {
                CurrentCgPrefab.Close();
                CurrentCgPrefab = null;
            }

            if (!isNoBackRoomBgm)
            {
                BattleHelper.MapContent.BackRoomBgm();
            }
            if (!Singleton<GamePlayStateManager>.Instance.IsPlotSpeedUp && !PrefabSingleton<UILoadingPanel>.Instance.IsOpen)
            {
                await new WaitForSeconds(1.33f);
            }
        }

        // Checked again after the await: if Show reopened the panel during the delay, IsOpen is
        // true again and the new content is not cleared or hidden.
        if (!IsOpen)
        {
            Clear();
            Anim_Content.gameObject.SetActive(false);
            Trans_Tip.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns the CG prefab, every cached text and every cached image to their pools. It also
    /// drops the CurrentCgImage reference, so later code sees no picture on screen.
    /// </summary>
    public void Clear()
    {
        if (CurrentCgPrefab != null)
        {
            GameHelper.Recycle(CurrentCgPrefab.transform,true);
            CurrentCgPrefab = null;
        }
        for (int i = 0; i < _cacheTexts.Count; i++)
        {
            Pool_DescElement.Recycle(_cacheTexts[i].transform);
        }
        _cacheTexts.Clear();
        for (int i = 0; i < _cacheImages.Count; i++)
        {
            Pool_ImageElement.Recycle(_cacheImages[i].transform);
        }
        _cacheImages.Clear();
        CurrentCgImage = null;
    }

    #region Show Story

    /// <summary>
    /// Uses the sprite loaded from TextureReference when the key is non-empty and loading yields a
    /// sprite. Otherwise it falls back to data.Tex. PlayPicAnim is async void, so this task
    /// finishes before the pan or zoom does.
    /// </summary>
    public async Task PlayPicture(CGStoryData data)
    {
        if (data == null)
        {
            return;
        }

        Texture showTexture = null;
        if (data.TextureReference != null && !string.IsNullOrEmpty(data.TextureReference.Key))
        {
            Sprite cgSpr = null;
            await ResourceLibraryHelper.GetResLoad(data.TextureReference,(o)=> { cgSpr = o; });
            if (cgSpr != null)
            {
                showTexture = cgSpr.texture;
            }
            else
            {
                showTexture = data.Tex;
            }
        }
        else
        {
            showTexture = data.Tex;
        }
        PlayPicAnim(data, showTexture);
    }

    /// <summary>
    /// Animates a newly shown picture for at least 5 seconds: an AnimTime of 3 is raised to 5. The
    /// loop ends early when the panel closes or another picture replaces CurrentCgImage, because
    /// its texture then differs.
    /// </summary>
    public async void PlayPicAnim(CGStoryData data, Texture showTexture)
    {
        var animTime = data.AnimTime;
        float timer = 0;
        // Motion and fade-in are used only when nothing was on screen before. When replacing a
        // previous picture or prefab, the new image appears at full alpha with no motion.
        bool isScaleFromFull = true;
        var fromPos = Vector2.zero;
        var toPos = Vector2.zero;
        var fromScale = Vector3.one;
        var toScale = Vector3.one;
        
        
        animTime = Mathf.Clamp(animTime, 5f, float.MaxValue);
        
        

        if (CurrentCgPrefab != null) // 如果当前是CG直接关
        {
            CurrentCgPrefab.Close();
            CurrentCgPrefab = null;
            isScaleFromFull = false;
        }

        if (CurrentCgImage != null)
        {
            CurrentCgImage.DOFade(0, 2f);
            CurrentCgImage = null;
            isScaleFromFull = false;
        }
        

        if (showTexture != null)
        {
            var cgImage = Pool_ImageElement.Alloc<RawImage>();
            cgImage.texture = showTexture;
            // Index 0 draws the new image behind siblings, so an outgoing picture fading over 2
            // seconds uncovers it.
            cgImage.transform.SetSiblingIndex(0);
            
            

            if (isScaleFromFull)
            {
                var color = cgImage.color;
                color.a = 0;
                cgImage.color = color;
                
                cgImage.gameObject.SetActive(true);
                cgImage.DOFade(1, 2f);
            }
            else
            {
                var color = cgImage.color;
                color.a = 1;
                cgImage.color = color;
                
                cgImage.gameObject.SetActive(true);
            }
            
            switch (data.Type)
            {
                case CGStoryData.EType.LeftToRight:
                    // Height stretches to the parent and width matches the texture, anchored at
                    // the left edge. With a texture 2000 wide and a point 1280 wide, toPos.x =
                    // -2000 + 1280 = -720, so the image slides left until its right edge meets the
                    // frame.
                    cgImage.rectTransform.sizeDelta = new Vector2(cgImage.texture.width,0);
                    cgImage.rectTransform.anchorMin = new Vector2(0, 0);
                    cgImage.rectTransform.anchorMax = new Vector2(0, 1);
                    cgImage.rectTransform.pivot = new Vector2(0, 0.5f);
                    
                    toPos = new Vector2(-cgImage.rectTransform.sizeDelta.x + Rect_ImagePoint.sizeDelta.x, 0);
                    break;
                case CGStoryData.EType.RightToLeft:
                    // Mirror of LeftToRight anchored at the right edge. The same sizes give
                    // toPos.x = +720.
                    cgImage.rectTransform.sizeDelta = new Vector2(cgImage.texture.width,0);
                    cgImage.rectTransform.anchorMin = new Vector2(1, 0);
                    cgImage.rectTransform.anchorMax = new Vector2(1, 1);
                    cgImage.rectTransform.pivot = new Vector2(1, 0.5f);
            
                    toPos = new Vector2(cgImage.rectTransform.sizeDelta.x - Rect_ImagePoint.sizeDelta.x,0);
                    break;
                case CGStoryData.EType.FromNearToFar:
                    cgImage.rectTransform.sizeDelta = new Vector2(cgImage.texture.width, cgImage.texture.height);
                    cgImage.rectTransform.anchorMin = new Vector2(0.5f, 0.5f);
                    cgImage.rectTransform.anchorMax = new Vector2(0.5f, 0.5f);
                    cgImage.rectTransform.pivot = new Vector2(0.5f, 0.5f);

                    // Zooms from 1.8 times the texture size down to a scale that fits the point's
                    // width. A 2000-wide texture in a 1280-wide point gives 0.64.
                    fromScale *= 1.8f;
                    toScale = Vector3.one * Rect_ImagePoint.sizeDelta.x / cgImage.rectTransform.sizeDelta.x;
                    break;
                case CGStoryData.EType.None:
                case CGStoryData.EType.NoPlayAnim:
                    cgImage.rectTransform.sizeDelta = new Vector2(cgImage.texture.width, cgImage.texture.height);
                    cgImage.rectTransform.anchorMin = new Vector2(0.5f, 0.5f);
                    cgImage.rectTransform.anchorMax = new Vector2(0.5f, 0.5f);
                    cgImage.rectTransform.pivot = new Vector2(0.5f, 0.5f);
                    
                    // Placed at the centre with scale 1 and no motion. Both vectors are still at
                    // their defaults here.
                    cgImage.rectTransform.anchoredPosition = toPos;
                    cgImage.transform.localScale = toScale;

                    isScaleFromFull = false;
                    break;
            }
            
            CurrentCgImage = cgImage;
            _cacheImages.Add(cgImage);
        }

        while (timer < animTime && CurrentCgImage!=null && CurrentCgImage.texture == showTexture)
        {
            timer += Time.deltaTime;
            if (!IsOpen)
            {
                return;
            }

            // Progress is timer / animTime, so the position and scale reach toPos and toScale at
            // the end of the loop.
            if (CurrentCgImage != null && isScaleFromFull)
            {
                CurrentCgImage.rectTransform.anchoredPosition = Vector2.Lerp(fromPos, toPos,
                    timer / animTime);
                CurrentCgImage.transform.localScale = Vector3.Lerp(fromScale, toScale,
                    timer / animTime);
            }
            
            
            await new WaitForEndOfFrame();
            
           
            
        }


        timer = 0;
    }

    /// <summary>
    /// Fades out any picture over 2 seconds and closes any previous prefab. It then instantiates
    /// the new prefab under the image point, behind siblings, and makes it the current CG.
    /// </summary>
    public void PlayPrefab(CGPrefabData data)
    {
        if (data == null)
        {
            return;
        }

        if (CurrentCgImage != null)
        {
            CurrentCgImage.DOFade(0, 2);
            CurrentCgImage = null;
        }

        if (CurrentCgPrefab != null)
        {
            CurrentCgPrefab.Close();
            CurrentCgPrefab = null;
        }

        if (data.Prefab != null)
        {
            GameObject go = GameObject.Instantiate(data.Prefab.gameObject);
            var showPrefab = go.GetComponent<UICGAnimElement>();
            GameHelper.RestTransform(go.transform, Rect_ImagePoint);
            showPrefab.transform.SetSiblingIndex(0);
            showPrefab.Show();
            CurrentCgPrefab = showPrefab;
        }
    }

    /// <summary>
    /// Shows each non-empty localized line in turn and waits for it to be advanced. After the last
    /// line it waits for one more click through WaitClick. If the panel closes mid-line, it stops
    /// the voice and returns without that final wait.
    /// </summary>
    public async Task PlayDesc(TextStoryData data)
    {
        if (data.IsClearText)
        {
            ClearAllText();
        }
        
        for (int i = 0; i < data.Texts.Count; i++)
        {
            var info = data.Texts[i];
            var content = string.Empty;
            if (info.Localization_Desc != null)
            {
                content = info.Localization_Desc.GetValue();
            }
            if (string.IsNullOrEmpty(content))
            {
                continue;
            }
            var text = content;
            // Clears the box first when the next line would push the text column past its height
            // limit.
            if (!CheckNextDecShow(text))
            {
                ClearAllText();
            }
            
            
            var showText = Pool_DescElement.Alloc<Text>();
            var group = showText.GetComponent<CanvasGroup>();
            var textCache = text;
            if (GameHelper.CheckTextIsAddEndSymbol(text))
            {
                text += TextEndAddSymbol;
            }
            showText.text = text;
            group.alpha = 0;
            showText.gameObject.SetActive(true);
            group.DOFade(1, 2f);
            _cacheTexts.Add(showText);
            var clipVoice =0f;
            if (!info.IsCloseSpeak)
            {
                 // The awaited result is used as the voice length. It stays 0 when speaking is
                 // off, so auto-play then advances on the first frame.
                 clipVoice = await PrefabSingleton<AudioManager>.Instance.PlayVoice(
                    string.IsNullOrEmpty(info.OverrideSpeaker)
                        ? VoiceConfig.Instance.DefaultSpeakerRole
                        : info.OverrideSpeaker, textCache);
            }
            CacheVoiceId = PrefabSingleton<AudioManager>.Instance.CurrentPlayVoiceId;
            IsCheckClickScreen = false;
            var timer = 0f;
            // A line advances on a click, under speed-up, or in auto-play once elapsed time passes
            // the voice length. The voice is stopped whenever a line advances.
            while (IsOpen)
            {
                if (Singleton<GamePlayStateManager>.Instance.IsPlotAutoPlay)
                {
                    timer += Time.deltaTime;
                    if (timer > clipVoice)
                    {
                        IsCheckClickScreen = true;
                    }
                }
                
                if (Singleton<GamePlayStateManager>.Instance.IsPlotSpeedUp || IsCheckClickScreen)
                {
                    if (i == data.Texts.Count -1)
                    {
                        // The last line of a batch gets a trailing newline.
                        showText.text += "\n";
                    }
                    PrefabSingleton<AudioManager>.Instance.StopVoice(CacheVoiceId);
                    CacheVoiceId = 0;
                    int size = showText.cachedTextGenerator.lineCount;
                    Debug.Log(size+" 文本行数"); 
                    showText = null;
                    break;
                }
                await new WaitForEndOfFrame();
            }
            if (!IsOpen)
            {
                PrefabSingleton<AudioManager>.Instance.StopVoice(CacheVoiceId);
                CacheVoiceId = 0;
                return;
            }
        }

        await WaitClick();

    }

    /// <summary>
    /// 等待UI点击
    /// </summary>
    public async Task WaitClick()
    {
        Trans_Tip.gameObject.SetActive(true);
        IsCheckClickScreen = false;
        while (true)
        {
            if (IsCheckClickScreen || Singleton<GamePlayStateManager>.Instance.IsPlotAutoPlay || Singleton<GamePlayStateManager>.Instance.IsPlotSpeedUp)
            {
                Trans_Tip.gameObject.SetActive(false);
                break;
            }

            if (!IsOpen)
            {
                break;
            }

            await new WaitForEndOfFrame();
        }
    }

    public void ClearAllText()
    {
        for (int i = 0; i < _cacheTexts.Count; i++)
        {
            Pool_DescElement.Recycle(_cacheTexts[i].transform);
        }
        _cacheTexts.Clear();
    }
    
    /// <summary>
    /// Estimates whether nextContent still fits under the existing text. Line height is taken from
    /// the first cached text, as its height divided by its line count, and the new text's lines are
    /// predicted with the same generation settings. Example: 60 high over 2 lines is 30 per line; a
    /// 3-line text needs 90; 150 + spacing 10 + 90 = 250 is not over 253, so it fits.
    /// </summary>
    public bool CheckNextDecShow(string nextContent)
    {
        if (_cacheTexts.Count == 0)
        {
            return true;
        }
        var nTextGenerator = new TextGenerator();
        
        Text tempText = _cacheTexts[0];
        tempText.cachedTextGenerator.GetLinesArray();
        var lineCount = tempText.cachedTextGenerator.lineCount;
        var newLineSize = tempText.rectTransform.sizeDelta.y / lineCount;

        var parentRect = tempText.transform as RectTransform;
        
        TextGenerationSettings nSettings = tempText.GetGenerationSettings(parentRect.sizeDelta);
        nTextGenerator.GetPreferredHeight(nextContent, nSettings);//预测将一段文本显示出来需要占用的高度
        var lineSize = nTextGenerator.lineCount;

        var newHeight = lineSize * newLineSize;
        
        var verticalLayoutGroup = CanvasGroup_DescContent.GetComponent<VerticalLayoutGroup>();
        // 父节点高度 + 行距 + 新文本高度 大于253 则说明超过了文本高度， 需要重置文本
        if ((CanvasGroup_DescContent.transform as RectTransform).sizeDelta.y + verticalLayoutGroup.spacing + newHeight > 253)
        {
            return false;
        }
        return true;
    }
    
    #endregion

    protected override void Awake()
    {
        // References are looked up by child path before base.Awake, so they are assigned before
        // the base class setup runs.
        Pool_DescElement = gameObject.transform.Find("Pool_DescElement").GetComponent<FastPrefabPool>();
        Pool_ImageElement = gameObject.transform.Find("Pool_ImageElement").GetComponent<FastPrefabPool>();
        Anim_Content = gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        CanvasGroup_Content = gameObject.transform.Find("Anim_Content/CanvasGroup_Content").GetComponent<CanvasGroup>();
        Rect_ImagePoint = gameObject.transform.Find("Anim_Content/CanvasGroup_Content/Rect_ImagePoint").GetComponent<RectTransform>();
        CanvasGroup_DescContent = gameObject.transform.Find("Anim_Content/CanvasGroup_Content/CanvasGroup_DescContent").GetComponent<CanvasGroup>();
        Trans_FXBgFrameAnim = gameObject.transform.Find("Anim_Content/CanvasGroup_Content/Trans_FXBgFrameAnim").GetComponent<Transform>();
        Trans_Tip = gameObject.transform.Find("Anim_Content/CanvasGroup_Content/Button/Trans_Tip").GetComponent<Transform>();
        Image_Space = gameObject.transform.Find("Anim_Content/CanvasGroup_Content/Button/Trans_Tip/Image_Space").GetComponent<Image>();
        Image_Key = gameObject.transform.Find("Anim_Content/CanvasGroup_Content/Button/Trans_Tip/Image_Key").GetComponent<Image>();
        Text_tip = gameObject.transform.Find("Anim_Content/CanvasGroup_Content/Button/Trans_Tip/Text_tip").GetComponent<Text>();
        base.Awake();
    }
}
