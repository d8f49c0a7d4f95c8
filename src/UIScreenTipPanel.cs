using System.Collections.Generic;
using System.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[ResourceConfig("UI/Prefabs/UIScreenTipPanel/UIScreenTipPanel", false)]
[AsyncLoadEnable(false)]
public class UIScreenTipPanel : PrefabSingleton<UIScreenTipPanel>
{
    public bool IsRun = false;
    public float MaxCacheWaitTime = 0.25f;
    public FastPrefabPool Pool_TipText;
    public Animator Anim_Content;
    public Transform Trans_Black;
    public Image Image_Mask;
    public Transform Trans_FX;
    public Button Button_Action;
    public Transform Trans_TarTextGroup;

    public Transform Trans_White;
    public Image Image_White;

    public Transform Trans_Tip;
    public Image Image_Space;
    public Image Image_Key;
    public Text Text_tip;
    public CanvasGroup CanvasGroup_BlackSwitch;

    protected override void Awake()
    {
        Pool_TipText = gameObject.transform.Find("Pool_TipText").GetComponent<FastPrefabPool>();
        Anim_Content = gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        Trans_Black = gameObject.transform.Find("Anim_Content/Content/Trans_Black").GetComponent<Transform>();
        Image_Mask = gameObject.transform.Find("Anim_Content/Content/Trans_Black/Image_Mask").GetComponent<Image>();
        Trans_FX = gameObject.transform.Find("Anim_Content/Content/Trans_Black/Image_Mask/Trans_FX").GetComponent<Transform>();
        Button_Action = gameObject.transform.Find("Anim_Content/Content/Trans_Black/Button_Action").GetComponent<Button>();
        Trans_TarTextGroup = gameObject.transform.Find("Anim_Content/Content/Trans_Black/Trans_TarTextGroup").GetComponent<Transform>();
        Trans_White = gameObject.transform.Find("Anim_Content/Content/Trans_White").GetComponent<Transform>();
        Image_White = gameObject.transform.Find("Anim_Content/Content/Trans_White/Image_White").GetComponent<Image>();
        Trans_Tip = gameObject.transform.Find("Anim_Content/Content/Trans_Tip").GetComponent<Transform>();
        Image_Space = gameObject.transform.Find("Anim_Content/Content/Trans_Tip/Image_Space").GetComponent<Image>();
        Image_Key = gameObject.transform.Find("Anim_Content/Content/Trans_Tip/Image_Key").GetComponent<Image>();
        Text_tip = gameObject.transform.Find("Anim_Content/Content/Trans_Tip/Text_tip").GetComponent<Text>();
        CanvasGroup_BlackSwitch = gameObject.transform.Find("CanvasGroup_BlackSwitch").GetComponent<CanvasGroup>();
        base.Awake();
    }

    protected override void Initialize()
    {
        Trans_Black.gameObject.SetActive(false);
        Trans_White.gameObject.SetActive(false);
        Anim_Content.gameObject.SetActive(false);
        CanvasGroup_BlackSwitch.gameObject.SetActive(false);
        Button_Action.onClick.RemoveAllListeners();
        Button_Action.onClick.AddListener(() =>
        {
            OnClickAction();
        });
        _contentGroup = Trans_TarTextGroup.GetComponent<CanvasGroup>();
        Image_Space.gameObject.SetActive(GameHelper.CheckCanShowKeyTip());
        GameHelper.SetLocalization(Text_tip, "点击任意位置继续");
    }
    public void OnKeyDownEscape()
    {
    }

    public async Task OnKeyDownJumpKey(KeyCode key)
    {
        OnClickAction();
    }
    public void OnClickAction()
    {
        Debug.Log("设置跳过");
        _isClick = true;
    }
    private List<ScreenTipData> CacheList = new List<ScreenTipData>();
    private bool _isClick;
    /// <summary>
    /// Queues a tip and waits until EnterTip has shown it and run its actions. The wait ends when
    /// this exact data becomes the last finished tip, or when the queue empties. During plot
    /// speed-up nothing is shown and only the actions run.
    /// </summary>
    public async Task AutoShowTip(ScreenTipData data)
    {
        if (Singleton<GamePlayStateManager>.Instance.IsPlotSpeedUp)
        {
            if (data.Opts != null)
            {
                if (data.IsNoWaitProcess)
                {
                    BattleHelper.TriggerOpts(data.Opts, data.Element);
                }
                else
                {
                    await BattleHelper.TriggerOpts(data.Opts, data.Element);
                }
            }
            return;
        }
        //缓存
        if (_isCloseState)
        {
            await new WaitForSeconds(1f);
        }
        CacheList.Add(data);
        // Returning here lets the caller resume only after this tip's options have been triggered
        // inside EnterTip.
        while (data != _finalScreenData && CacheList.Count > 0)
        {
            await new WaitForEndOfFrame();
        }
    }
    private List<UnityEngine.UI.Text> _tipsTextList = new List<UnityEngine.UI.Text>();
    /// <summary>
    /// Shows one queued tip. Update starts it whenever IsRun is false and the queue is not empty,
    /// so IsRun must be set before the first await or Update would start the same tip again next
    /// frame.
    /// </summary>
    public async void EnterTip(ScreenTipData data)
    {
        // Text objects from the previous tip stay visible until this point, so the last tip
        // remains on screen while the next one starts.
        _ClearPoolObjs();
        IsRun = true;
        // Each '|' separated segment becomes its own line. "A|B" gives two lines, and an empty Des
        // still gives one empty line.
        var strs = data.Des.Split('|');
        bool alreadyActive = Anim_Content.gameObject.activeInHierarchy;
        Anim_Content.gameObject.SetActive(true);
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);
        Trans_Black.gameObject.SetActive(true);
        CanvasGroup_BlackSwitch.gameObject.SetActive(false);
        // Skips the Show animation when the panel is already open, so chained tips do not flash.
        if (!alreadyActive)
        {
            Anim_Content.Play("Show", 0, 0f);
        }
        if (string.IsNullOrEmpty(data.Des))
        {
            Image_Mask.color = Color.black;
            Trans_Tip.gameObject.SetActive(false);
        }
        else
        {
            Image_Mask.color = Color.white;
            Trans_Tip.gameObject.SetActive(true);
        }
        // The jump key stays unregistered until the first line has begun fading in, so an early
        // key press cannot skip it.
        MonoSingleton<KeyboardEventManager>.Instance.UnRegisterKeyDownEvent(MonoSingleton<KeyboardEventManager>.Instance.JumpKeyCode, OnKeyDownJumpKey);

        for (int i = 0; i < strs.Length; i++)
        {
            string str = strs[i];
            Text tempText = Pool_TipText.Alloc<Text>(null);
            tempText.gameObject.SetActive(true);
            tempText.text = str;
            Color newColor = tempText.color;
            newColor.a = 0;
            tempText.color = newColor;
            _tipsTextList.Add(tempText);
        }
        for (int i = 0; i < _tipsTextList.Count; i++)
        {
            var gameText = _tipsTextList[i];
            string content = gameText.text;
            Color newColor = gameText.color;
            // Only the first line blocks for its full one-second fade. Later lines keep their
            // tween so a click or timeout can finish the fade at once.
            if (i == 0)
            {
                newColor.a = 0f;
                gameText.color = newColor;
                gameText.DOFade(1, 1).SetEase(Ease.Linear);
                await new WaitForSeconds(1f);
            }
            else
            {
                newColor.a = 0f;
                gameText.color = newColor;
                _textShowTween = gameText.DOFade(1, 1).SetEase(Ease.Linear);
            }

            // Time stays 0 for an empty line, so in auto-play the line advances on the next frame.
            float time = 0;
            // 播放音频
            if (!string.IsNullOrEmpty(content))
            {
                time = await PrefabSingleton<AudioManager>.Instance.PlayVoice(string.IsNullOrEmpty(data.OverrideSpeakRole) ? VoiceConfig.Instance.DefaultSpeakerRole : data.OverrideSpeakRole, content, false);
            }

            uint currentVoiceId = PrefabSingleton<AudioManager>.Instance.CurrentPlayVoiceId;
            MonoSingleton<KeyboardEventManager>.Instance.RegisterKeyDownEvent(MonoSingleton<KeyboardEventManager>.Instance.JumpKeyCode, OnKeyDownJumpKey);

            if (data.IsClickBack)
            {
                // Reset per line so a click on an earlier line does not also skip this one.
                _isClick = false;
                float elaspsedTime = 0f;
                while (true)
                {
                    //自动播放
                    if (Singleton<GamePlayStateManager>.Instance.IsPlotAutoPlay)
                    {
                        elaspsedTime += Time.deltaTime;
                        // In auto-play, the line advances once the returned voice time has
                        // elapsed.
                        if (elaspsedTime > time)
                        {
                            _isClick = true;
                        }
                    }

                    if (_isClick || Singleton<GamePlayStateManager>.Instance.IsPlotSpeedUp)
                    {
                        PrefabSingleton<AudioManager>.Instance.StopVoice(currentVoiceId);
                        if (_textShowTween != null)
                        {
                            _textShowTween.Kill();
                            // Sets alpha straight to full after killing the tween so a skipped
                            // fade does not leave the text partly transparent.
                            newColor.a = 1f;
                            gameText.color = newColor;
                            _textShowTween = null;
                        }
                        break;
                    }
                    await new WaitForEndOfFrame();
                }
            }
            else
            {
                // 等待显示时间
                await new WaitForSeconds(data.Duration);
                PrefabSingleton<AudioManager>.Instance.StopVoice(currentVoiceId);
                if (_textShowTween != null)
                {
                    _textShowTween.Kill();
                    newColor.a = 1f;
                    gameText.color = newColor;
                    _textShowTween = null;
                }
            }
        }
        MonoSingleton<KeyboardEventManager>.Instance.UnRegisterKeyDownEvent(MonoSingleton<KeyboardEventManager>.Instance.JumpKeyCode, OnKeyDownJumpKey);

        Trans_Tip.gameObject.SetActive(false);
        // Fire-and-forget actions start before the mask changes, while awaited actions run after
        // it, so the screen state they see differs.
        if (data.IsNoWaitProcess && data.Opts != null)
        {
            BattleHelper.TriggerOpts(data.Opts, data.Element);
        }

        Image_Mask.gameObject.SetActive(!data.IsHideBlack);

        if (!data.IsNoWaitProcess && data.Opts != null)
        {
            await BattleHelper.TriggerOpts(data.Opts, data.Element);
        }

        // Setting _finalScreenData releases the matching AutoShowTip wait and also starts the
        // close countdown in Update.
        _finalScreenData = data;
        CacheList.Remove(data);
        IsRun = false;
    }
    private float _cacheTime;
    private Tween _textShowTween;
    /// <summary>
    /// Closes only after MaxCacheWaitTime passes with no new tip queued, so tips queued back to
    /// back share one open panel. The timer does not advance while UISwitchPanel is open.
    /// </summary>
    private void Update()
    {
        if (!IsRun)
        {
            if (CacheList.Count > 0)
            {
                EnterTip(CacheList[0]);
            }
            else
            {
                if (_finalScreenData != null)
                {
                    if (!PrefabSingleton<UISwitchPanel>.Instance.IsOpen)
                        _cacheTime += UnityEngine.Time.deltaTime;
                    if (_cacheTime > MaxCacheWaitTime)
                    {
                        // With IsCloseAnim set, only the black layer is hidden and the panel stays
                        // registered as open.
                        if (_finalScreenData.IsCloseAnim)
                        {
                            Trans_Black.gameObject.SetActive(false);
                        }
                        else
                        {
                            Close();
                        }
                        _cacheTime = 0;
                        _finalScreenData = null;
                    }
                }
            }
        }
    }

    private bool _isCloseState;
    /// <summary>
    /// _isCloseState covers the one-second Hide animation so AutoShowTip can delay new tips until
    /// the panel is deactivated.
    /// </summary>
    public async void Close()
    {
        Anim_Content.enabled = true;
        Anim_Content.Play("Hide", 0, 0f);
        _isCloseState = true;
        await new WaitForSeconds(1f);
        _isCloseState = false;
        Anim_Content.gameObject.SetActive(false);
        CanvasGroup_BlackSwitch.gameObject.SetActive(false);
        Trans_Black.gameObject.SetActive(false);
        MonoSingleton<KeyboardEventManager>.Instance.UnRegisterKeyDownEvent(MonoSingleton<KeyboardEventManager>.Instance.JumpKeyCode, OnKeyDownJumpKey);
        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(gameObject);
    }
    private CanvasGroup _contentGroup;
    private void _ClearPoolObjs()
    {
        for (int i = 0; i < _tipsTextList.Count; i++)
        {
            Pool_TipText.Recycle(_tipsTextList[i].transform);
        }
        _tipsTextList.Clear();
    }
    private ScreenTipData _finalScreenData;
    // 显示颜色屏幕
    public async Task AutoShowScreen(float time, Color screenColor)
    {
        CanvasGroup_BlackSwitch.gameObject.SetActive(false);
        Anim_Content.gameObject.SetActive(true);
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);
        Image_White.color = screenColor;
        Trans_White.gameObject.SetActive(true);
        Trans_Black.gameObject.SetActive(false);
        await new WaitForSeconds(time);
        Trans_White.gameObject.SetActive(false);
    }

    /// <summary>
    /// Fades to black over 0.3 s, runs the options behind the cover, then fades back over 0.3 s.
    /// The waits match the tween lengths so the options only run once the screen is fully black.
    /// </summary>
    public async Task BlackSwitch(List<GamePlayEvent.BaseOption> opts, MOD_Entity_BaseUnit element)
    {
        Anim_Content.gameObject.SetActive(false);

        CanvasGroup_BlackSwitch.alpha = 0;
        CanvasGroup_BlackSwitch.gameObject.SetActive(true);
        CanvasGroup_BlackSwitch.DOFade(1, 0.3f);
        await new WaitForSeconds(0.3f);
        await BattleHelper.TriggerOpts(opts, element);
        CanvasGroup_BlackSwitch.DOFade(0, 0.3f);

        await new WaitForSeconds(0.3f);
        CanvasGroup_BlackSwitch.gameObject.SetActive(false);
    }
}
