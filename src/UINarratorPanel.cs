/*
 * Shows narrator text in a modal panel. Open splits its input on newlines into groups of
 * MaxShowLineCount lines. For each group it scrolls, plays a voice, reveals the characters step by
 * step, then waits for a click or an auto-play timeout. Input reaches the running Open only
 * through flags: the close image and KeyDownJumpNar set _isClickContine, and the break button sets
 * _isClickEndTalk. Both wait loops also poll game state each step and call Close, which stops the
 * voice, hides the content and removes the panel from UIRoot.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[ResourceConfig("UI/Prefabs/UINarratorPanel/UINarratorPanel", false)]
[AsyncLoadEnable(false)]
public class UINarratorPanel : PrefabSingleton<UINarratorPanel>
{
    /// <summary>
    /// Blocks overlapping Open calls; set by Open before its first await and cleared by Close.
    /// </summary>
    public bool IsOpen = false;

    //最大显示行数
    public int MaxShowLineCount = 2;
    /// <summary>
    /// Rebuilt on every Open; each entry is one page of text and also the text passed to PlayVoice.
    /// </summary>
    public List<string> GroupArr = new List<string>();
    public string TextEndAddSymbol = "。";
    
    /// <summary>
    /// Set by the close image click or KeyDownJumpNar and cleared before each wait phase, so clicks
    /// made during the reveal are discarded.
    /// </summary>
    private bool _isClickContine;
    /// <summary>
    /// Set by the break button to finish the current group's reveal at once.
    /// </summary>
    private bool _isClickEndTalk;
    /// <summary>
    /// Remembered so both the continue step and Close can stop the voice of the current group.
    /// </summary>
    private uint _currentVoiceId;

    public Animator Anim_Content;
    public Image Image_CloseBtn;
    public Transform Trans_Closeup;
    public Image Image_Closeup;
    public ScrollRect ScrollView_Content;
    public Transform Trans_Contiue;
    public Text Text_Contiue;
    public RectTransform Rect_Vertical;
    public Text Text_NarrText;
    public Text Text_NarrText_Base;
    public Button Button_BreakBtn;

    protected override void Initialize()
    {
        base.Initialize();
        Anim_Content.gameObject.SetActive(false);
        // Registered on the close image with UI priority; Uninitialize removes the registration.
        InputListenerManager.RegisterInputEvent(Image_CloseBtn.gameObject, new InputCallback()
        {
            ClickCallBack = delegate { _isClickContine = true; }
        }, InputListenerManager.PriorityType.UI);
        
        Button_BreakBtn.onClick.AddListener(() =>
        {
            OnClickBreakBtn();
        });
        
        // The break button is shown only while a group's characters are being revealed.
        Button_BreakBtn.gameObject.SetActive(false); //这个按钮先隐藏

        //根据是否有带SteamOS 来设置文本显示
        if (GameHelper.CheckCanShowKeyTip())
        {
            // Exactly one of the first two children of the continue prompt is shown, depending on
            // CheckCanShowKeyTip.
            Trans_Contiue.GetChild(0).gameObject.SetActive(false);
            Trans_Contiue.GetChild(1).gameObject.SetActive(true);
        }
        else
        {
            Trans_Contiue.GetChild(0).gameObject.SetActive(true);
            Trans_Contiue.GetChild(1).gameObject.SetActive(false);
        }
    }

    protected override void Uninitialize()
    {
        base.Uninitialize();
        InputListenerManager.UnInputRegister(Image_CloseBtn.gameObject);
    }

    public void KeyDownJumpNar()
    {
        _isClickContine = true;
    }

    public void OnClickBreakBtn()
    {
        _isClickEndTalk = true;
    }


    public void OnKeyDownEscape()
    {
    }

    /// <summary>
    /// 打开
    /// </summary>
    /// <param name="desKey">字符串key:博客鉴赏的鉴赏沉思|我收获了金色玩家徽章，和一些卡牌包1951\n一排排信息|#540744#300##</param>
    /// <param name="closeUpSprite"></param>
    /// <param name="overrideSpeaker"></param>
    /// <param name="isCloseVoice"></param>
    /// <returns></returns>
    public async Task Open(string desKey, Sprite closeUpSprite = null, string overrideSpeaker = "", bool isCloseVoice = false)
    {
        // During plot speed-up the narration is skipped entirely and IsOpen is left untouched.
        if (Singleton<GamePlayStateManager>.Instance.IsPlotSpeedUp)
        {
            return;
        }

        // A second call while one is running returns at once, without waiting for the first to
        // finish.
        if (IsOpen)
        {
            return;
        }

        if (string.IsNullOrEmpty(desKey))
        {
            // An empty key still runs Close, so voice and UIRoot state are reset.
            Close();
            return;
        }

        if (!AvgPresenterHelper.IsAvgMode)
        {
            Singleton<OptionOperationPresenter>.Instance.CloseOptionPanel();
        }

        IsOpen = true;
        //立绘
        Trans_Closeup.gameObject.SetActive(closeUpSprite != null);
        Image_Closeup.sprite = closeUpSprite;

        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);
        Anim_Content.gameObject.SetActive(true);

        Trans_Contiue.gameObject.SetActive(false);
        Text_NarrText_Base.text = "";
        Text_NarrText.text = "";

        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.EventTransform);

        // Each outer pass consumes MaxShowLineCount lines because the inner loop moves i forward.
        // Example with 2 lines per group: "a\nb\nc" gives the groups "a\nb" and "c", with no
        // newline after the last line of a group.
        var partArr = desKey.Split('\n');
        GroupArr.Clear();
        string text = "";
        for (int i = 0; i < partArr.Length; i++)
        {
            text = "";
            var index = i;
            for (int j = 0; j < MaxShowLineCount; j++)
            {
                i = index + j;
                if (i >= partArr.Length)
                {
                    break;
                }

                text += partArr[i];
                if (j < MaxShowLineCount - 1 && i < partArr.Length - 1)
                {
                    text += "\n";
                }
            }

            GroupArr.Add(text);
        }

        string overText = "";
        string curTextShort = "";
        string displayText = "";
        for (int i = 0; i < GroupArr.Count; i++)
        {
            curTextShort = GroupArr[i];

            var curText = curTextShort;
            if (GameHelper.CheckTextIsAddEndSymbol(curText)) //检查组装的文本要不要进行追加结尾符
            {
                curText += TextEndAddSymbol;
            }

            curText = GameHelper.CleanCellLines(curText);
            displayText = string.Empty;
            // Color tags are stripped so the reveal counts only visible characters; the tagged
            // curText is kept for the finished display.
            displayText = Regex.Replace(curText, "<color=#\\w{8}>", string.Empty);
            displayText = Regex.Replace(displayText, "<color=[^>]+>", string.Empty);
            displayText = Regex.Replace(displayText, "</color>", string.Empty);
            if (string.IsNullOrEmpty(displayText)) //如果没有标签,那直接放原始的
            {
                displayText = curText;
            }

            // The counter runs from 0 through the length inclusive, so "abc" takes four steps,
            // each waiting TextSpeed seconds.
            var curTextShowCount = 0;
            var targetTextShowCount = displayText.Length;

            //如果存在空行，那正常刷新会导致抖动
            var tempPos = Rect_Vertical.anchoredPosition;
            // Text_NarrText receives the whole accumulated text at once so the layout is sized for
            // the final content; the character reveal is written to Text_NarrText_Base.
            Text_NarrText.text = $"{overText}{displayText}"; //先放一个保证位置正确，然后立刻放回去
            if (i > 0) //第一个不处理，因为第一个必然不会有空行；除了第一个其他的都存在空行
            {
                Text_NarrText.text += "\n";
                Rect_Vertical.anchoredPosition = tempPos; //这一行很重要……存在空行的话，他会导致错位

                // Forces the new size into the layout before the scroll tween starts; the 0.4 s
                // wait lets the 0.6 s scroll mostly finish before the reveal begins.
                LayoutRebuilder.ForceRebuildLayoutImmediate(Rect_Vertical);
                ScrollView_Content.DOVerticalNormalizedPos(0, 0.6f); //自动滑动
                await new WaitForSeconds(0.4f);
            }

            Button_BreakBtn.gameObject.SetActive(true);
            
            //点击前先播放语言
            var duration = 0f;
            // With voice off the duration stays 0, so auto-play advances on the first frame of the
            // wait phase.
            if (!isCloseVoice)
            {
                // The voice is looked up by the raw group text, before the end symbol is added and
                // before cleaning.
                duration = await PrefabSingleton<AudioManager>.Instance.PlayVoice(
                    string.IsNullOrEmpty(overrideSpeaker)
                        ? VoiceConfig.Instance.DefaultSpeakerRole
                        : overrideSpeaker, GroupArr[i]);
            }
            
            _currentVoiceId = PrefabSingleton<AudioManager>.Instance.CurrentPlayVoiceId;

            // Reset so a break click left over from an earlier group does not skip this reveal.
            _isClickEndTalk = false;
            //开始刷出文本
            while (curTextShowCount <= targetTextShowCount)
            {
                //但凡在这里,执行了结束单句播放的或者正常播放完了的,就直接闪
                if (_isClickEndTalk)
                {
                    break;
                }

                // The content becomes inactive when Close runs from elsewhere, so this check is
                // how an outside Close stops the loop.
                if (!Anim_Content.gameObject.activeSelf)
                {
                    Close();
                    return;
                }

                if (BattleHelper.World == null)
                {
                    Close();
                    return;
                }

                if (Singleton<GamePlayStateManager>.Instance.IsPlotSpeedUp)
                {
                    Close();
                    return;
                }

                if (BattleHelper.GameOptionIsBreak)
                {
                    Close();
                    return;
                }

                if (BattleHelper.IsInBattle)
                {
                    if (BattleHelper.FightContent.IsFightOver || BattleHelper.FightContent.IsRestartBattleBreak
                                                              || BattleHelper.FightContent.IsGiveUpBattleBreak)
                    {
                        Close();
                        return;
                    }
                }

                //开始描透明度
                var baseStr = GameHelper.AddAlphaTags(displayText, curTextShowCount);
                Text_NarrText_Base.text = $"{overText}{baseStr}";
                await new WaitForSeconds(PrefabSingleton<UIGameSetPanel>.Instance.TextSpeed); //等待一定的时间
                curTextShowCount++;
            }

            _isClickEndTalk = false;
            Button_BreakBtn.gameObject.SetActive(false);

            // The finished group is appended with its color tags, replacing the alpha-tagged
            // reveal text.
            overText += curText;
            Text_NarrText_Base.text = overText;

            // Every group but the last is followed by a newline and the "continue" prompt; the
            // last one gets the "end" prompt, both read as global localization values.
            if (i < GroupArr.Count - 1)
            {
                overText += "\n";
                Text_Contiue.text = Singleton<LocalizationHandler>.Instance.GetGlobalValue("点击继续");
            }
            else
            {
                Text_Contiue.text = Singleton<LocalizationHandler>.Instance.GetGlobalValue("点击结束");
            }

            await new WaitForSeconds(0.2f);
            Trans_Contiue.gameObject.SetActive(true);

            _isClickContine = false;

            //开始自动播放的计时
            var autoPlaTime = 0f;
            while (!_isClickContine)
            {
                if (Singleton<GamePlayStateManager>.Instance.IsPlotAutoPlay)
                {
                    autoPlaTime += Time.deltaTime;
                    if (autoPlaTime > duration)
                    {
                        _isClickContine = true;
                    }
                }

                if (_isClickContine)
                {
                    // The voice is cut off whether the advance came from a click or from
                    // auto-play.
                    PrefabSingleton<AudioManager>.Instance.StopVoice(_currentVoiceId);
                    break;
                }

                if (!Anim_Content.gameObject.activeSelf)
                {
                    Close();
                    return;
                }

                if (BattleHelper.World == null)
                {
                    Close();
                    return;
                }

                if (BattleHelper.GameOptionIsBreak)
                {
                    Close();
                    return;
                }

                if (Singleton<GamePlayStateManager>.Instance.IsPlotSpeedUp)
                {
                    Close();
                    return;
                }

                if (BattleHelper.IsInBattle)
                {
                    if (BattleHelper.FightContent.IsFightOver || BattleHelper.FightContent.IsRestartBattleBreak
                                                              || BattleHelper.FightContent.IsGiveUpBattleBreak)
                    {
                        Close();
                        return;
                    }
                }

                // Polls once per frame until a click, auto-play or a stop condition occurs.
                await new WaitForEndOfFrame();
            }

            Trans_Contiue.gameObject.SetActive(false);
        }

        Close();
    }

    /// <summary>
    /// Close does not end a running Open directly; that loop finds the content inactive on its next
    /// check and returns.
    /// </summary>
    public void Close()
    {
        IsOpen = false;
        PrefabSingleton<AudioManager>.Instance.StopVoice(_currentVoiceId);
        Anim_Content.gameObject.SetActive(false);
        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(gameObject);
    }

    protected override void Awake()
    {
        // Child components are bound by fixed hierarchy paths before base.Awake runs, so renaming
        // or moving an object in the prefab breaks these lookups.
        Anim_Content = gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        Image_CloseBtn = gameObject.transform.Find("Anim_Content/Image_CloseBtn").GetComponent<Image>();
        Trans_Closeup = gameObject.transform.Find("Anim_Content/Content/Trans_Closeup").GetComponent<Transform>();
        Image_Closeup = gameObject.transform.Find("Anim_Content/Content/Trans_Closeup/Image_Closeup  ").GetComponent<Image>();
        ScrollView_Content = gameObject.transform.Find("Anim_Content/Content/ScrollView_Content").GetComponent<ScrollRect>();
        Trans_Contiue = gameObject.transform.Find("Anim_Content/Content/ScrollView_Content/Image/Trans_Contiue").GetComponent<Transform>();
        Text_Contiue = gameObject.transform.Find("Anim_Content/Content/ScrollView_Content/Image/Trans_Contiue/Text_Contiue").GetComponent<Text>();
        Rect_Vertical = gameObject.transform.Find("Anim_Content/Content/ScrollView_Content/Viewport/Rect_Vertical").GetComponent<RectTransform>();
        Text_NarrText = gameObject.transform.Find("Anim_Content/Content/ScrollView_Content/Viewport/Rect_Vertical/Text_NarrText").GetComponent<Text>();
        Text_NarrText_Base = gameObject.transform.Find("Anim_Content/Content/ScrollView_Content/Viewport/Rect_Vertical/Text_NarrText/Text_NarrText_Base").GetComponent<Text>();
        Button_BreakBtn = gameObject.transform.Find("Anim_Content/Content/Button_BreakBtn").GetComponent<Button>();
        base.Awake();
    }
}
