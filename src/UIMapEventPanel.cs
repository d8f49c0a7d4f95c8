/*
 * Runs a map-event dialog panel: it opens on a branch of event contents, plays each content's text
 * page by page, and then closes, offers up to two choices, or moves on to the next content. Open
 * stores the branch and trigger unit, runs OpenAnim to move the camera and set up the background
 * and portraits, and then starts ShowSessionContent on the first content. ShowSessionContent calls
 * ShowDialogContent for each text, and each page waits frame by frame for IsNextStep, auto-play
 * timing or speed-up before it moves on. For choices, _ShowOrginOption fills the two toggles,
 * waits until CurrentOptData is set, runs that option's functions and may chain on. Close sets
 * IsOpen to false, which every wait loop checks, plays CloseAnim, and only then clears
 * TriggerBranch.
 */
using DG.Tweening;
using Game;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

[ResourceConfigAttribute("UI/Prefabs/UIMapEventPanel/UIMapEventPanel")]
[AutoCreateSingletonAttribute()]
[AsyncLoadEnableAttribute(false)]
public class UIMapEventPanel : PrefabSingleton<UIMapEventPanel>
{
    /// <summary>
    /// Initialize fills this with exactly two elements, in the same order as
    /// TabButtons_SelectBox.Buttons, so index i here pairs with toggle i there; _ShowOrginOption,
    /// ShowSelectLockTip and RestToggleIsOnState index slots 0 and 1 directly.
    /// </summary>
    public List<UISelectBoxElement> SelectButtons = new List<UISelectBoxElement>();

    /// <summary>
    /// True as soon as any select box reports Locked; a null or empty list gives false.
    /// </summary>
    public bool HaveLockedOption
    {
        get
        {
            if (SelectButtons == null || SelectButtons.Count == 0) return false;
            for (int i = 0; i < SelectButtons.Count; i++)
            {
                if (SelectButtons[i].Locked) return true;
            }
            return false;
        }
    }
    /// <summary>
    /// Set true by Open and false by Close; every page wait loop in ShowDialogContent checks it
    /// each frame, and once it is false the loop stops the page's voice, hides the trigger button
    /// and returns.
    /// </summary>
    public bool IsOpen;

    /// <summary>
    /// The branch of the running session. Close clears it only after CloseAnim, so code that may
    /// run after a close (chaining to the next content) checks it for null first.
    /// </summary>
    public GamePlayEvent.BranchContent TriggerBranch;

    /// <summary>
    /// Advance flag for the current page: reset to false before each wait loop, set by
    /// OnEnterKeyDown or by the auto-play timer, and read by the loop to leave the page.
    /// </summary>
    public bool IsNextStep;

    /// <summary>
    /// Checked by the option toggle listeners; _ShowOrginOption keeps it false during the option
    /// appear delay so that an early click does not pick an option.
    /// </summary>
    public bool UseTouchClick = false; // 是否允许响应点击
    /// <summary>
    /// Pages of the text now showing; ShowDialogContent rebuilds it on every call.
    /// </summary>
    public List<string> GroupArr = new List<string>();
    private bool _IsBottom;
    private int _selectIndex;

    /// <summary>
    /// While true, OnEnterKeyDown does nothing, so clicks and the enter key cannot advance a page.
    /// </summary>
    public bool IsRunLockFunc = false;

    /// <summary>
    /// Captured in Open and passed to triggers, option checks, confirm functions and option
    /// functions as the unit they act on.
    /// </summary>
    private MOD_Entity_BaseUnit _cacheTrigger;//触发源物体，如传送门等

    /// <summary>
    /// Pooled background from TriggerBranch.SceneBgObj; CloseAnim recycles it.
    /// </summary>
    private GameObject _cacheSceneBg;//当前的场景
    /// <summary>
    /// Character object loaded in OpenAnim; CloseAnim destroys it rather than recycling it.
    /// </summary>
    private GameObject _cacheCharaObj;//当前的人物对象
    /// <summary>
    /// Cleared to null just before the choices appear; _ShowOrginOption polls it every frame and
    /// goes on only when it becomes non-null.
    /// </summary>
    public GamePlayEvent.OptionData CurrentOptData;//执行响应的选项

    public Animator Anim_Content;

    /// <summary>
    /// Source of the two select box elements that Initialize creates.
    /// </summary>
    public FastPrefabPool Pool_Select;

    public Canvas Canvas_SceneBg;
    public Transform Trans_SceneBg;
    public Canvas Canvas_BackBlack;
    public Image Image_CharaBust;
    public Transform Trans_CharaBustPrefab;//自定义人物Prefab的挂载节点


    public Transform Trans_TrackBust;
    public Image Image_TrackBust;
    public Transform Trans_TrackText; // 专门展示前文
    public ScrollRect ScrollView_Track;
    public RectTransform Rect_TrackContent;
    public Text Text_TrackContent;
    public Transform Trans_Arrow;
    public Transform Trans_UpArrow;
    public Transform Trans_ContentName;
    public Text Text_ContentName;

    public Animator Anim_TextDes;
    public Text Text_Des;
    public Animator Anim_DialogTip;
    public TabButtons TabButtons_SelectBox;

    // 点击选项
    public Button Button_TriggerSelect;
    public Transform Trans_Tip;
    public Image Image_Space;
    public Image Image_Key;
    public Text Text_tip;

    #region Override
    /// <summary>
    /// Hides the content until Open runs, then builds the two choice slots from the pool. Each
    /// slot's toggle and text are registered in TabButtons_SelectBox and joined to its ToggleGroup.
    /// The loop count of 2 fixes how many options can ever be shown.
    /// </summary>
    protected override void Initialize()
    {
        Anim_Content.gameObject.SetActive(false);
        for (int i = 0; i < 2; i++)
        {
            var item = Pool_Select.Alloc<UISelectBoxElement>();
            var tmp = item.GetComponent<Toggle>();
            TabButtons_SelectBox.Buttons.Add(tmp);
            TabButtons_SelectBox.Texts.Add(item.Text_Content);
            tmp.group = TabButtons_SelectBox.GetComponent<ToggleGroup>();
            SelectButtons.Add(item);
        }

        Trans_Tip.gameObject.SetActive(false);


        // Clearing the listeners before adding one keeps handlers from stacking if this runs
        // again; the button only forwards to OnEnterKeyDown, so a click and the enter key take the
        // same path.
        Button_TriggerSelect.onClick.RemoveAllListeners();
        Button_TriggerSelect.onClick.AddListener(() =>
        {
            OnEnterKeyDown();
        });
    }


    protected override void Uninitialize()
    {
    }
    #endregion

    #region 键盘命令
    public void OnKeyDownEscape()
    {
    }

    /// <summary>
    /// Only raises the flag; the wait loop in ShowDialogContent sees it on its next frame, plays
    /// the click sound and leaves the page.
    /// </summary>
    public void OnEnterKeyDown()
    {
        if (IsRunLockFunc) return;

        IsNextStep = true;
    }
    #endregion

    #region 开启关闭动画
    /// <summary>
    /// Marks the given element as selected and every other slot as unselected, so at most one
    /// highlight shows at a time.
    /// </summary>
    private void _SwitchToggleButtonSelectState(UISelectBoxElement element)
    {
        for (int i = 0; i < SelectButtons.Count; i++)
        {
            var item = SelectButtons[i];
            item.ActiveSelect(item == element);
        }
    }


    /// <summary>
    /// Entry point for a session: records the branch and trigger, opens the panel and plays the
    /// branch's first content. When speed-up is active, the panel may not open at all.
    /// </summary>
    public async Task Open(GamePlayEvent.BranchContent branch, MOD_Entity_BaseUnit element)
    {
        // Under speed-up, a null branch returns at once, and a branch with no content passing
        // CheckExitOption has each of its contents recorded through
        // AvgPresenterHelper.AddShowContent and returns without opening. Only a branch that holds
        // such an exit content falls through and opens normally.
        if (GamePlayStateManager.Instance.IsPlotSpeedUp)
        {
            if (branch != null)
            {
                // 如果是会客厅选项，是不可快速跳过的
                var contentCheck = branch.Contents.Find(o => o.CheckExitOption());
                if (contentCheck == null)
                {
                    if (branch.Contents != null && branch.Contents.Count > 0)
                    {
                        for (int i = 0; i < branch.Contents.Count; i++)
                        {
                            await AvgPresenterHelper.AddShowContent(branch.Contents[i], !AvgPresenterHelper.IsAvgMode);
                        }
                    }
                    return;
                }
            }
            else
            {
                return;
            }
        }

        // These must be stored before OpenAnim, which reads _cacheTrigger and TriggerBranch for
        // the camera, portraits and background.
        _cacheTrigger = element;
        TriggerBranch = branch;
        IsOpen = true;
        // 强关闭
        Singleton<OptionOperationPresenter>.Instance.CloseOptionPanel();

        await OpenAnim();

        // Only the first content is started by Id. Later contents with an empty Id follow by
        // chaining in ShowSessionContent and _ShowOrginOption, and contents that have an Id are
        // reached only by Id lookup.
        if (TriggerBranch.Contents != null && TriggerBranch.Contents.Count > 0)
        {
            await ShowSessionContent(TriggerBranch.Contents[0].Id);
        }
    }


    /// <summary>
    /// Builds the opening view from TriggerBranch. The camera is awaited first, then the map panel
    /// is hidden, texts are reset, the portrait sprite or character object and the background are
    /// loaded, and a short pause follows.
    /// </summary>
    public async Task OpenAnim()
    {
        // The camera moves only when there is a trigger and the branch allows camera movement; the
        // await means the panel appears after the follow camera is set.
        if (_cacheTrigger != null && !TriggerBranch.IsNoMoveCamera)
        {
            BattleHelper.MapHero.LookAtTarget(_cacheTrigger.transform);
            await BattleHelper.MapHero.Room.RoomEntity.SetFollowCamera(_cacheTrigger.transform);
        }


        // Hides the map panel only if it is open; CloseAnim shows it again under the same check.
        if (PrefabSingleton<UIMapPanel>.Instance.IsOpen)
        {
            PrefabSingleton<UIMapPanel>.Instance.SetHide(true);
        }
        Anim_Content.gameObject.SetActive(true);
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);
        Anim_TextDes.gameObject.SetActive(false);
        Anim_Content.SetBool("IsShow", true);
        // Scrolls the track text to the top and clears the text and title left from the previous
        // session.
        ScrollView_Track.verticalNormalizedPosition = 1f;
        Text_Des.text = "";
        Text_ContentName.text = "";
        if (TriggerBranch.Localization_Name != null)
        {
            Text_ContentName.text = TriggerBranch.Localization_Name.GetValue();
        }
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.AppearDialogPanel);


        Trans_TrackBust.gameObject.SetActive(false);

        // The loaders hand back their results through callbacks, and the locals are read after
        // each await; a failed or missing load leaves them null.
        Sprite loadCharaSpr = null;
        await ResourceLibraryHelper.GetResLoad(TriggerBranch.CharaSpriteReference, (spr) =>
        {
            loadCharaSpr = spr;
        });
        GameObject loadCharObj = null;
        await ResourceLibraryHelper.GetResLoad(TriggerBranch.CharaObjReference, true, (obj) =>
        {
            loadCharObj = obj;
        });

        // 有了模型后的排序放层级
        if (loadCharObj != null)
        {
            Canvas_SceneBg.sortingOrder = -101;
            Canvas_BackBlack.sortingOrder = -100;
        }
        else
        {
            Canvas_SceneBg.sortingOrder = 10;
            Canvas_BackBlack.sortingOrder = 11;
        }

        // The bust image shows only when there is no real scene, a sprite was loaded and no
        // character object was. For example, if both the sprite and the object loaded, the image
        // is hidden and the object is used instead.
        Image_CharaBust.gameObject.SetActive(!TriggerBranch.IsUseRealScene && loadCharaSpr != null && (loadCharObj == null));
        if (loadCharObj != null)
        {
            _cacheCharaObj = loadCharObj;
            Trans_CharaBustPrefab.gameObject.SetActive(true);
            GameHelper.RestTransform(_cacheCharaObj.transform, Trans_CharaBustPrefab);
        }
        else
        {
            Trans_CharaBustPrefab.gameObject.SetActive(false);
            Image_CharaBust.sprite = loadCharaSpr;
            // The bust sprite is sized with an upper bound of 550 by 550; ShowSessionContent uses
            // 390 by 390 for override sprites.
            GameHelper.SetNativeSizeMax(Image_CharaBust, new Vector2(550, 550));
        }
        // The background canvas is active only when the branch does not use the real scene and
        // names a SceneSprite.
        Canvas_SceneBg.gameObject.SetActive(!TriggerBranch.IsUseRealScene && !String.IsNullOrEmpty(TriggerBranch.SceneSprite));


        // A SceneBgObj takes priority over SceneSprite: it is taken from the pool and parented
        // under Trans_SceneBg. If the allocation gives null, Trans_SceneBg keeps whatever active
        // state it had before.
        if (!string.IsNullOrEmpty(TriggerBranch.SceneBgObj))
        {
            await GameHelper.Alloc<GameObject>(TriggerBranch.SceneBgObj, (obj) =>
            {
                _cacheSceneBg = obj;
            });

            if (_cacheSceneBg != null)
            {
                Trans_SceneBg.gameObject.SetActive(true);
                GameHelper.RestTransform(_cacheSceneBg.transform, Trans_SceneBg);
            }
        }
        else
        {
            Trans_SceneBg.gameObject.SetActive(false);
            Canvas_SceneBg.GetComponent<Image>().sprite = GameHelper.LoadRes<Sprite>(TriggerBranch.SceneSprite);
        }

        Trans_ContentName.gameObject.SetActive(TriggerBranch.Localization_Name != null && ! String.IsNullOrEmpty(TriggerBranch.Localization_Name.InputText));

        Anim_DialogTip.gameObject.SetActive(false);

        // A 0.3 s pause after setup, so the first text starts after the panel has appeared.
        await new WaitForSeconds(0.3f);
    }

    /// <summary>
    /// Takes the panel down in this order: toggle listeners removed, 0.2 s pause, text hidden,
    /// close sound, animator hidden, map panel restored, panel removed from UIRoot, 0.5 s pause,
    /// camera returned to the hero, cached objects released.
    /// </summary>
    public async Task CloseAnim()
    {
        // Removing the toggle listeners first means a click during the fade cannot pick an option.
        TabButtons_SelectBox.Buttons[0].onValueChanged.RemoveAllListeners();
        TabButtons_SelectBox.Buttons[1].onValueChanged.RemoveAllListeners();

        await new WaitForSeconds(0.2f);
        Anim_TextDes.gameObject.SetActive(false);
        Trans_TrackBust.gameObject.SetActive(false);
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.DisapearDialogPanel);
        Anim_Content.SetBool("IsShow", false);
        if (PrefabSingleton<UIMapPanel>.Instance.IsOpen)
        {
            PrefabSingleton<UIMapPanel>.Instance.SetHide(false);
        }
        // Unity's overloaded equality makes this false once the panel object has been destroyed,
        // which can happen during the awaited delay above.
        if (this != null)
        {
            Anim_Content.gameObject.SetActive(false);
            Anim_TextDes.gameObject.SetActive(false);
            PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(gameObject);
        }
        await new WaitForSeconds(0.5f);


        // The camera returns only for branches that moved it. TriggerBranch is still set here
        // because Close clears it only after CloseAnim finishes.
        if (BattleHelper.WorldContent != null && TriggerBranch != null && !TriggerBranch.IsNoMoveCamera)
        {
            // 摄像机归位
            MOD_Entity_Hero hero = BattleHelper.WorldContent.HeroModel;
            if (hero != null && hero.Room != null && hero.gameObject.activeInHierarchy)
            {
                await hero.Room.RoomEntity.SetFollowCamera(hero.Model.Trans_Center);
            }
        }

        // Cleared after release, so a later session that loads no character object does not
        // destroy this one again.
        if (_cacheCharaObj != null)
        {
            Destroy(_cacheCharaObj);
            _cacheCharaObj = null;
        }

        if (_cacheSceneBg != null)
        {
            // _cacheSceneBg is cleared after recycling, so a later open with no SceneBgObj
            // does not keep the old reference.
            GameHelper.Recycle(_cacheSceneBg.transform);
            _cacheSceneBg = null;
        }
    }


    /// <summary>
    /// IsOpen goes false first, so any page wait loop still running exits on its next frame. The
    /// branch is cleared only after CloseAnim has read IsNoMoveCamera, and the trigger button is
    /// shown again at the end.
    /// </summary>
    public async Task Close()
    {
        IsOpen = false;
        UseTouchClick = true;
        await CloseAnim();
        TriggerBranch = null;
        ActiveTriggerSelect(true);
    }

    public void ActiveTriggerSelect(bool active)
    {
        Button_TriggerSelect.gameObject.SetActive(active);
    }
    #endregion

    /// <summary>
    /// Inspector button that plays the current Text_Des with the branch speaker; it needs an open
    /// session because it reads TriggerBranch.Speaker.
    /// </summary>
    [Sirenix.OdinInspector.Button("测试语音")]
    public void TestButton()
    {
        PrefabSingleton<AudioManager>.Instance.PlayVoice(TriggerBranch.Speaker, Text_Des.text);
    }

    /// <summary>
    /// Looks up a content of the current branch by exact Id; when no Id matches, Find gives null
    /// and the overload below logs an error and returns.
    /// </summary>
    public async Task ShowSessionContent(string contentId)
    {
        // 选中了这个选项，需要播放下一个匹配的事件文本
        var item = TriggerBranch.Contents.Find(o => o.Id == contentId);

        await ShowSessionContent(item);
    }

    /// <summary>
    /// Plays one localized string as one or more pages, each with an optional voice and its own
    /// wait loop. In screen-tip mode the text is split on '|' and shown in the scrolling track
    /// text. Otherwise it is split on '\n' and shown two lines per page in Text_Des.
    /// </summary>
    public async Task ShowDialogContent(GamePlayEvent.ShowContent content, bool isScreenTip, string des)
    {
        // A null text is treated as empty. Split then gives one empty piece: screen-tip mode
        // filters it out, and normal mode shows it as one empty page.
        if (des == null) des = "";
        // 设置下一个
        ActiveTriggerSelect(false);
        var cacheDes = des;

        // The default speaker is written into the branch itself, so every later page of this
        // session uses it as well.
        if (string.IsNullOrEmpty(TriggerBranch.Speaker))
        {
            TriggerBranch.Speaker = VoiceConfig.Instance.DefaultSpeakerRole;
        }



        Text_Des.gameObject.SetActive(true);

        if (isScreenTip)
        {
            // 整屏文本形式，需要分段
            string[] desArr = cacheDes.Split('|');

            desArr = desArr.Where(o => !string.IsNullOrEmpty(o)).ToArray();
            GroupArr.Clear();
            for (int i = 0; i < desArr.Length; i++)
            {
                GroupArr.Add(desArr[i]);
            }


            // Reads option slots 0 and 1 directly, so content.Options must have at least two
            // entries. If either slot holds an option, Text_Des is hidden; otherwise it shows the
            // localized continue prompt.
            if (content.Options[0] != null || content.Options[1] != null)
            {
                Text_Des.gameObject.SetActive(false);
            }
            else
            {
                Text_Des.text = LocalizationHandler.Instance.GetGlobalValue("点击继续提示");
            }
            // 展示多行数据
            for (int i = 0; i < GroupArr.Count; i++)
            {
                // 显示追踪的文本
                Trans_TrackText.gameObject.SetActive(!string.IsNullOrEmpty(GroupArr[i]));
                Text_TrackContent.text = GroupArr[i];

                Anim_TextDes.gameObject.SetActive(true);
                ScrollView_Track.verticalNormalizedPosition = 1f;
                Anim_TextDes.Play("Show", 0, 0);
                float showDelayTime = 0;
                // An override speaker takes priority over the branch speaker. showDelayTime stays
                // 0 when no voice plays, so auto-play then advances on the first frame.
                if (content != null && string.IsNullOrEmpty(content.OverrideSpeaker))
                {
                    if (!string.IsNullOrEmpty(TriggerBranch.Speaker))
                    {
                        showDelayTime = await PrefabSingleton<AudioManager>.Instance.PlayVoice(TriggerBranch.Speaker, GroupArr[i]);
                    }
                }
                else
                {
                    showDelayTime = await PrefabSingleton<AudioManager>.Instance.PlayVoice(content.OverrideSpeaker, GroupArr[i]);
                }

                // The voice id is captured right after playing, so StopVoice below stops this
                // page's voice and not a later one.
                uint currenVoiceId = PrefabSingleton<AudioManager>.Instance.CurrentPlayVoiceId;
                await new WaitForSeconds(0.2f); // 等待语音加载出来（或者run一帧）
                // With IsCloseScreenWaitClick set there is no wait and no tip: each page moves on
                // by itself after the 0.2 s pause.
                if (!content.IsCloseScreenWaitClick)
                {
                    ActiveTriggerSelect(true);
                    Anim_DialogTip.gameObject.SetActive(true);
                    Anim_DialogTip.Play("Show", 0, 0);

                    // Resetting the flag before the loop stops a click from an earlier page from
                    // skipping this one.
                    IsNextStep = false;
                    float waitTime = 0;
                    while (true)
                    {
                        if (!IsOpen)
                        {
                            PrefabSingleton<AudioManager>.Instance.StopVoice(currenVoiceId);
                            ActiveTriggerSelect(false);
                            return;
                        }

                        // Auto-play adds each frame's deltaTime and advances once the total
                        // exceeds the voice length. For example, with showDelayTime 2.5 the page
                        // ends on the first frame where the sum passes 2.5 s. Speed-up ends the
                        // page at once.
                        if (GamePlayStateManager.Instance.IsPlotAutoPlay)
                        {
                            waitTime += Time.deltaTime;
                            if (waitTime > showDelayTime)
                            {
                                IsNextStep = true;
                            }
                        }

                        // 切换到自动后，等待时间的累计不进行
                        if (IsNextStep || GamePlayStateManager.Instance.IsPlotSpeedUp)
                        {
                            // Every page ends the same way, whether by click, auto-play or
                            // speed-up: a click sound, then the page's voice is stopped.
                            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.EventNextClick);
                            PrefabSingleton<AudioManager>.Instance.StopVoice(currenVoiceId);
                            break;
                        }
                        // Polls once per frame until the page ends or the panel closes.
                        await new WaitForEndOfFrame();

                    }
                    // 正数第一个匹配的显示（选项和显示在一组，则需要执行幕后逻辑）
                    if (i < GroupArr.Count - 1)
                    {
                        Anim_DialogTip.Play("Hide", 0, 0);
                        await new WaitForSeconds(0.5f);
                        Text_TrackContent.text = ""; // 收起一瞬间，清除掉文本
                    }

                    Anim_DialogTip.gameObject.SetActive(false);

                }
                // The trigger button is hidden after every screen-tip page and is shown again only
                // while a page waits.
                ActiveTriggerSelect(false);
            }
        }
        else
        {
            // Normal dialog: the track text is hidden and lines are grouped in pairs.
            Trans_TrackText.gameObject.SetActive(false);
            // 正常文本演出
            string[] desArr = cacheDes.Split('\n');
            GroupArr.Clear();
            // Example: "a\nb\nc" gives the pages "a\nb" and "c"; an odd last line forms a page on
            // its own.
            for (int i = 0; i < desArr.Length; i += 2)
            {
                string temp = desArr[i];
                if (i + 1 < desArr.Length)
                {
                    temp += ("\n" + desArr[i + 1]);
                }
                GroupArr.Add(temp);
            }
            // In this mode the trigger button stays visible for the whole run and is hidden again
            // only after the last page.
            ActiveTriggerSelect(true);
            // 展示多行数据
            for (int i = 0; i < GroupArr.Count; i++)
            {
                // The first page gets a 0.5 s lead-in before its text appears; later pages instead
                // wait 0.2 s after their voice starts.
                if (i == 0) await new WaitForSeconds(0.5f);
                Text_Des.text = GroupArr[i];
                Anim_TextDes.gameObject.SetActive(true);
                Anim_TextDes.Play("Show", 0, 0);

                float showDelayTime = 0;
                // A null content plays no voice, so auto-play advances after one frame.
                if (content != null)
                {
                    if (string.IsNullOrEmpty(content.OverrideSpeaker) && TriggerBranch != null)
                    {
                        if (!string.IsNullOrEmpty(TriggerBranch.Speaker))
                        {
                            showDelayTime = await PrefabSingleton<AudioManager>.Instance.PlayVoice(TriggerBranch.Speaker, GroupArr[i]);
                        }
                    }
                    else
                    {
                        showDelayTime = await PrefabSingleton<AudioManager>.Instance.PlayVoice(content.OverrideSpeaker, GroupArr[i]);

                    }
                }
                uint currenVoiceId = PrefabSingleton<AudioManager>.Instance.CurrentPlayVoiceId;
                if (i != 0) await new WaitForSeconds(0.2f); // 等待语音加载出来（或者run一帧）

                // The tip animation restarts for each page so the reader sees a fresh prompt.
                Anim_DialogTip.gameObject.SetActive(true);
                Anim_DialogTip.Play("Show", 0, 0);

                IsNextStep = false;
                float waitTime = 0;
                while (true)
                {
                    if (!IsOpen)
                    {
                        PrefabSingleton<AudioManager>.Instance.StopVoice(currenVoiceId);
                        ActiveTriggerSelect(false);
                        return;
                    }

                    if (GamePlayStateManager.Instance.IsPlotAutoPlay)
                    {
                        waitTime += Time.deltaTime;
                        if (waitTime > showDelayTime)
                        {
                            IsNextStep = true;
                        }
                    }

                    // 切换到自动后，等待时间的累计不进行
                    if (IsNextStep || GamePlayStateManager.Instance.IsPlotSpeedUp)
                    {
                        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.EventNextClick);
                        PrefabSingleton<AudioManager>.Instance.StopVoice(currenVoiceId);
                        break;
                    }
                    await new WaitForEndOfFrame();

                }
                // 正数第一个匹配的显示（选项和显示在一组，则需要执行幕后逻辑）
                if (i < GroupArr.Count - 1)
                {
                    Anim_DialogTip.Play("Hide", 0, 0);
                    await new WaitForSeconds(0.5f);
                }
                Anim_DialogTip.gameObject.SetActive(false);
            }
            ActiveTriggerSelect(false);
        }
    }


    /// <summary>
    /// Plays one content step. In order it applies the title and portrait overrides, sets the track
    /// portrait area, runs the immediate triggers and shows the text. It then closes and runs the
    /// confirm functions, or offers choices, or chains to the next unnamed content.
    /// </summary>
    public async Task ShowSessionContent(GamePlayEvent.ShowContent content)
    {
        if (content == null)
        {
            Debug.LogError("当前事件显示不存在");
            return;
        }
        // Uses the trigger as it stood on entry, so the later steps still act on it even if a new
        // Open replaces _cacheTrigger during the awaits.
        MOD_Entity_BaseUnit tmpElement = _cacheTrigger;
        // 修改人物立绘
        if (content.OverrideTitle != null && !String.IsNullOrEmpty(content.OverrideTitle.InputText))
        {
            Text_ContentName.text = content.OverrideTitle.GetValue();
            Trans_ContentName.gameObject.SetActive(!string.IsNullOrEmpty(Text_ContentName.text));
        }

        Sprite loadOverSpr = null;

        await ResourceLibraryHelper.GetResLoad(content.OverrideCharaSpriteReference, (spr) =>
        {
            loadOverSpr = spr;
        });

        // An override sprite replaces the bust image, capped at 390 by 390; without one, the bust
        // from OpenAnim stays.
        if (loadOverSpr != null)
        {
            Image_CharaBust.gameObject.SetActive(true);
            Image_CharaBust.sprite = loadOverSpr;
            GameHelper.SetNativeSizeMax(Image_CharaBust, new Vector2(390, 390));
        }
        Trans_TrackText.gameObject.SetActive(content.IsScreenTextShow);


        Sprite loadSpr = null;
        await ResourceLibraryHelper.GetResLoad(content.TrackReference, (spr) =>
        {
            loadSpr = spr;
        });
        
        // The track area shows for screen text or whenever a track sprite was loaded.
        Trans_TrackBust.gameObject.SetActive(content.IsScreenTextShow || (loadSpr != null));

        // A track sprite hides the bust and puts the text top-left beside the image; without one,
        // the text is centered.
        if (loadSpr != null)
        {
            Image_CharaBust.gameObject.SetActive(false);
            Image_TrackBust.sprite = loadSpr;
            Image_TrackBust.gameObject.SetActive(true);
            Text_TrackContent.alignment = TextAnchor.UpperLeft;
        }
        else
        {
            Image_TrackBust.gameObject.SetActive(false);
            Text_TrackContent.alignment = TextAnchor.MiddleCenter;
        }



        // Hides both option toggles before the text plays, unless the content waits for no click.
        if (!content.IsCloseScreenWaitClick)
        {
            // 强制刷新一下选择按钮组
            for (int i = 0; i < TabButtons_SelectBox.Buttons.Count; i++)
            {
                TabButtons_SelectBox.Buttons[i].gameObject.SetActive(false);
            }
        }

        // 立即执行触发
        if (content.TriggerContents != null)
        {
            await BattleHelper.TriggerOpts(content.TriggerContents, tmpElement);
        }

        // 自动播放对白
        if (!content.IsJumpDec)
        {
            for (int i = 0; i < content.Localization_ShowDesList.Count; i++)
            {
                await ShowDialogContent(content, content.IsScreenTextShow, content.Localization_ShowDesList[i].GetValue());
            }
        }
        else
        {
            for (int i = 0; i < content.Localization_ShowDesList.Count; i++)
            {
                Text_Des.gameObject.SetActive(true);
                string temp = content.Localization_ShowDesList[i].GetValue();
                Text_Des.text = temp;
            }

            ActiveTriggerSelect(false);

        }

        // Confirm-close order: the panel is closed first, the content is recorded, and then each
        // ConfirmFunc is awaited in list order against the captured trigger.
        if (content.IsConfirmClose)
        {
            await Close();
            await AvgPresenterHelper.AddShowContent(content, !AvgPresenterHelper.IsAvgMode);
            // 执行回调逻辑
            if (content.ConfirmFuncs != null)
            {
                for (int d = 0; d < content.ConfirmFuncs.Count; d++)
                {
                    await content.ConfirmFuncs[d].Run(tmpElement);
                }
            }
        }
        else
        {
            // 任意点击，继续剧情
            bool isExitOpt = content.CheckExitOption();
            // The content is recorded before its choices appear or the step chains on.
            await AvgPresenterHelper.AddShowContent(content, !AvgPresenterHelper.IsAvgMode);
            // 展示源事件的选项：来自Options的配置UnlockOptions

            if (isExitOpt)
            {
                await _ShowOrginOption(content, tmpElement);
            }
            else
            {
                // 展示附属事件
                if (TriggerBranch != null && TriggerBranch.Contents != null)
                {
                    // Chaining rule: the step moves on to the next list entry only if its Id is
                    // empty. For example, with contents [A "a", B "", C "c"], finishing A plays B,
                    // and finishing B stops because C has an Id.
                    int jumpIndex = TriggerBranch.Contents.IndexOf(content) + 1;
                    if (jumpIndex < TriggerBranch.Contents.Count && string.IsNullOrEmpty(TriggerBranch.Contents[jumpIndex].Id))
                    {
                        await ShowSessionContent(TriggerBranch.Contents[jumpIndex]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows this content's choices and acts on the one picked. The steps are: filter, fill up to
    /// two toggles, apply trait locks and awards, apply an optional concept lock, show after the
    /// configured delays, wait for CurrentOptData, record it, grant trait rewards, run the option
    /// functions, and chain on unless the option switches content.
    /// </summary>
    private async Task _ShowOrginOption(GamePlayEvent.ShowContent content, MOD_Entity_BaseUnit element)
    {
        // 提前过滤选项
        var validOptions = content.Options.Where(o => o != null && !string.IsNullOrEmpty(o.GetOptionName().InputText) && GamePlayEvent.MapEventHelper.IsReach(o.Checks, element)).ToList();
        SelectButtons[0].Clear();
        SelectButtons[1].Clear();
        // True only with at least two usable options; any trait lock below sets it false, which
        // turns off the concept lock after the loop.
        bool switchOptionTag = validOptions.Count >= 2;
        List<GamePlayEvent.OptionData> selectOptionExits = new List<GamePlayEvent.OptionData>();
        for (int i = 0; i < validOptions.Count; i++)
        {
            // Only the first two usable options get slots; any further ones are ignored.
            if (i > 1) break;

            int currentIndex = i;

            UnityEngine.UI.Toggle toggleCom = TabButtons_SelectBox.Buttons[currentIndex];
            var selectBox = toggleCom.GetComponent<UISelectBoxElement>();
            selectBox.FreshData(validOptions[currentIndex]);
            toggleCom.gameObject.SetActive(true);
            GameHelper.SetLocalization(TabButtons_SelectBox.Texts[currentIndex], validOptions[currentIndex].GetOptionName());
            toggleCom.onValueChanged.RemoveAllListeners();
            // The listener acts only when a toggle turns on and clicks are allowed, so turning
            // toggles off in RestToggleIsOnState selects nothing.
            toggleCom.onValueChanged.AddListener((o) =>
            {
                if (o)
                {
                    if (!UseTouchClick) return;

                    Debug.Log("执行响应方法");
                    selectBox.OnActionSelect();
                }
            });

            var boxelement = toggleCom.GetComponent<UISelectBoxElement>();

            if (boxelement != null)
            {
                // Pointer enter and pointer exit both move the highlight to this box, so the
                // highlight follows the last box touched.
                boxelement.RegisterEnterAndExitFunc(() =>
                {
                    _SwitchToggleButtonSelectState(boxelement);
                }, () =>
                {
                    _SwitchToggleButtonSelectState(boxelement);
                },
                (select) =>
                {
                });
            }

            // 匹配剧情特性的逻辑判断
            if (Singleton<GameWorld>.HasInstance)
            {
                if (validOptions[currentIndex].TraitLocks != null)
                {
                    // The first lock trait the scene hero has locks this slot with that trait's
                    // name, and the search stops there.
                    for (int lockIndex = 0; lockIndex < validOptions[currentIndex].TraitLocks.Ids.Count; lockIndex++)
                    {
                        // 存在对应的特性,并且还不满足特性效果的量，就需要锁定选项
                        if (TraitHelper.GetTraitData(BattleHelper.SceneHeroData, validOptions[currentIndex].TraitLocks.Ids[lockIndex]) != null)
                        {
                            ShowSelectLockTip(i, TraitHelper.GetTraitConfig(validOptions[currentIndex].TraitLocks.Ids[lockIndex]).Localization_Name);
                            switchOptionTag = false;
                            break;
                        }
                    }
                }


                // The first award trait the hero has marks this option as a reward candidate and
                // shows that trait's name on the slot.
                if (validOptions[currentIndex].TraitAwards != null)
                {
                    for (int awardIndex = 0; awardIndex < validOptions[currentIndex].TraitAwards.Ids.Count; awardIndex++)
                    {
                        // 存在对应的特性,并且还不满足特性效果的量，就需要锁定选项
                        if (TraitHelper.GetTraitData(BattleHelper.SceneHeroData, validOptions[currentIndex].TraitAwards.Ids[awardIndex]) != null)
                        {
                            selectOptionExits.Add(validOptions[currentIndex]);
                            SelectButtons[currentIndex].SetAwake(TraitHelper.GetTraitConfig(validOptions[currentIndex].TraitAwards.Ids[awardIndex]).Localization_Name);
                            break;
                        }
                    }
                }
            }


        }

        // Concept lock: it needs a GameWorld, content.IsOpenTrait, two usable options and no trait
        // lock. Option_One locks slot 1, Option_Two locks slot 0, and Option_Random locks the
        // index from RandomRange(0, 2); ShowSelectLockTip ignores any index other than 0 or 1.
        if (Singleton<GameWorld>.HasInstance && content.IsOpenTrait)
        {
            if (switchOptionTag)
            {
                // 概念抽卡
                var limitData = BattleHelper.SceneHeroData.SystemAttribute.Limit.SelectLimit;
                if (limitData != null)
                {
                    var traitName = TraitHelper.GetTraitData(limitData.Key, BattleHelper.SceneHeroInfo).Config.Localization_Name;
                    switch (limitData.LimitType)
                    {
                        case EventSelectLimitData.EEventSelectLimit.Option_One:
                            ShowSelectLockTip(1, traitName);
                            break;
                        case EventSelectLimitData.EEventSelectLimit.Option_Two:
                            ShowSelectLockTip(0, traitName);
                            break;
                        case EventSelectLimitData.EEventSelectLimit.Option_Random:
                            int optionIndex = BattleHelper.RandomRange(0, 2);
                            ShowSelectLockTip(optionIndex, traitName);
                            break;
                    }
                }
            }
        }



        TabButtons_SelectBox.Anim.SetBool("IsShow", true);
        // The selection is reset and every highlight cleared before the choices appear.
        _selectIndex = -1;

        for (int i = 0; i < SelectButtons.Count; i++)
        {
            SelectButtons[i].ActiveSelect(false);
        }

        CurrentOptData = null;

        // Clicks stay off for two configured delays; between them navigation selects the first
        // interactable slot, and only after the second delay can a click pick an option.
        UseTouchClick = false; // 不允许点击
        await new WaitForSeconds(BattleConfig.Instance.UIPanelDelayConfig.MapEventSelectDelayTime); // 播放延迟时间
        ((RectTransform)this.Anim_Content.transform).GetComponent<UINavArea>().SelectFirstInteractable(false);
        await new WaitForSeconds(BattleConfig.Instance.UIPanelDelayConfig.MapEventOnClickDelayTime);
        UseTouchClick = true; // 允许点击
        // Polls once per frame with no timeout until CurrentOptData is assigned.
        while (CurrentOptData == null)
        {
            await new WaitForEndOfFrame();
        }

        // Copied to a local so the rest of this method uses the option picked now.
        var optionData = CurrentOptData;
        // 添加SessionData
        await AvgPresenterHelper.AddOptionData(optionData, !AvgPresenterHelper.IsAvgMode);

        // Rewards apply only if the picked option is a reward candidate and CanTriggerConceptTrait
        // allows it; with no SystemAttribute the check defaults to allowed.
        if (optionData != null)
        {
            // 统计增加天赋
            if (selectOptionExits.Count > 0)
            {
                for (int i = 0; i < selectOptionExits.Count; i++)
                {
                    var exitOpt = selectOptionExits[i];
                    if (exitOpt == optionData)
                    {
                        bool tag = true;
                        if (BattleHelper.SceneHeroData.SystemAttribute != null)
                        {
                            tag = BattleHelper.SceneHeroData.SystemAttribute.CanTriggerConceptTrait.Value;
                        }
                        if (!tag)
                        {
                            break;
                        }

                        // For the scene hero, the first award trait it has triggers the concept
                        // effect when allowed, plus the career focus skill, and marks the reward
                        // to be granted.
                        bool isRewardTrait = false;
                        if (exitOpt.TraitAwards != null)
                        {
                            for (int awardIndex = 0; awardIndex < exitOpt.TraitAwards.Ids.Count; awardIndex++)
                            {
                                var hadTraitData = TraitHelper.GetTraitData(BattleHelper.SceneHeroData, exitOpt.TraitAwards.Ids[awardIndex]);

                                // 存在对应的特性,并且还不满足特性效果的量，就需要锁定选项
                                if (hadTraitData != null)
                                {
                                    isRewardTrait = true;

                                    // 角色属性与特性展现
                                    if (TraitHelper.CanTriggerConceptTraitEffect(BattleHelper.SceneHeroInfo))
                                    {
                                        await hadTraitData.TriggerConceptTraitEffect(false);
                                    }

                                    // 匹配当前事件角色
                                    await CareerHelper.TriggerCareerFocusSkillEffect(BattleHelper.SceneHeroInfo, MOD.ECareerEffectTrigger.ChooseConceptOption);

                                    break;
                                }
                            }
                        }
                        // 所有角色都需要进行判定
                        var rangeRoles = BattleHelper.GetAllTeamRoleList();
                        for (int roleIndex = 0; roleIndex < rangeRoles.Count; roleIndex++)
                        {
                            var targetData = rangeRoles[roleIndex];
                            if (targetData != BattleHelper.SceneHeroInfo)
                            {
                                if (exitOpt.TraitAwards != null)
                                {
                                    for (int awardIndex = 0; awardIndex < exitOpt.TraitAwards.Ids.Count; awardIndex++)
                                    {
                                        var hadTraitData = TraitHelper.GetTraitData(targetData, exitOpt.TraitAwards.Ids[awardIndex]);

                                        // 存在对应的特性,并且还不满足特性效果的量，就需要锁定选项
                                        if (hadTraitData != null)
                                        {
                                            // 匹配当前事件角色
                                            await CareerHelper.TriggerCareerFocusSkillEffect(targetData, MOD.ECareerEffectTrigger.ChooseConceptOption);

                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        // The concept reward is granted once, however many roles matched.
                        if (isRewardTrait)
                        {
                            await BattleHelper.SceneHeroData.ConceptSelectAward();
                        }

                        break;
                    }
                }
            }

            // A null trigger is logged, but the option functions below still run with it.
            if (element == null) UnityEngine.Debug.LogError("出现异常，无法继续选择");

            // 直接发送选择接口
            for (int i = 0; i < optionData.ConfigFuncs.Count; i++)
            {
                await optionData.ConfigFuncs[i].Enter(element, true);
            }
        }
        else
        {
            UnityEngine.Debug.LogError("出现异常，无法继续选择");
        }


        // Chains to the next unnamed content unless one of the option's functions has exactly the
        // SwitchContentOption type; a null pick also chains.
        if (optionData == null || optionData.ConfigFuncs.Find(o => o.GetType() == typeof(GamePlayEvent.SwitchContentOption)) == null)
        {
            // 继续触发事件
            if (TriggerBranch != null && TriggerBranch.Contents != null)
            {
                int jumpIndex = TriggerBranch.Contents.IndexOf(content) + 1;
                if (jumpIndex < TriggerBranch.Contents.Count && string.IsNullOrEmpty(TriggerBranch.Contents[jumpIndex].Id))
                {
                    await ShowSessionContent(TriggerBranch.Contents[jumpIndex]);
                }
            }
        }
    }



    /// <summary>
    /// Locks slot 0 or 1 with the given tip; any other index does nothing.
    /// </summary>
    public void ShowSelectLockTip(int index, LocalizationKeyData tip)
    {
        switch (index)
        {
            case 0:
                SelectButtons[0].SetLock(tip);
                break;
            case 1:
                SelectButtons[1].SetLock(tip);
                break;
        }
    }


    /// <summary>
    /// Turns both toggles off, but only while a session is open; the listeners ignore the off
    /// change, so no option is picked.
    /// </summary>
    public void RestToggleIsOnState()
    {
        if (!IsOpen) return;
        for (int i = 0; i < 2; i++)
        {
            TabButtons_SelectBox.Buttons[i].isOn = false;
        }
    }

    public void ScrollUp()
    {
        _OnScrollMove(true);
    }

    public void ScrollDown()
    {
        _OnScrollMove(false);
    }

    /// <summary>
    /// Each call scrolls the track text by a fixed step of 5, positive for up and negative for
    /// down.
    /// </summary>
    private void _OnScrollMove(bool up)
    {
        float move = up ? 5f : -5f;
        UIHelper.OnScrollRectMove(ScrollView_Track, move);
    }

    /// <summary>
    /// Binds every field by its child path in the prefab before calling base.Awake. If a child is
    /// renamed or moved, Find gives null and the GetComponent call throws a NullReferenceException.
    /// </summary>
    protected override void Awake()
    {
        Anim_Content = gameObject.transform.Find("Anim_Content").GetComponent<UnityEngine.Animator>();
        Pool_Select = gameObject.transform.Find("Anim_Content/Pool_Select").GetComponent<FastPrefabPool>();
        Canvas_SceneBg = gameObject.transform.Find("Anim_Content/Mask/Canvas_SceneBg").GetComponent<UnityEngine.Canvas>();
        Trans_SceneBg = gameObject.transform.Find("Anim_Content/Mask/Trans_SceneBg").GetComponent<UnityEngine.Transform>();
        Canvas_BackBlack = gameObject.transform.Find("Anim_Content/Content/Canvas_BackBlack").GetComponent<UnityEngine.Canvas>();
        Image_CharaBust = gameObject.transform.Find("Anim_Content/Content/CharaBust/Image_CharaBust").GetComponent<UnityEngine.UI.Image>();
        Trans_CharaBustPrefab = gameObject.transform.Find("Anim_Content/Content/CharaBust/Trans_CharaBustPrefab").GetComponent<UnityEngine.Transform>();
        Trans_TrackBust = gameObject.transform.Find("Anim_Content/Content/Trans_TrackBust").GetComponent<UnityEngine.Transform>();
        Image_TrackBust = gameObject.transform.Find("Anim_Content/Content/Trans_TrackBust/Content/Image_TrackBust").GetComponent<UnityEngine.UI.Image>();
        Trans_TrackText = gameObject.transform.Find("Anim_Content/Content/Trans_TrackBust/Content/Trans_TrackText").GetComponent<UnityEngine.Transform>();
        ScrollView_Track = gameObject.transform.Find("Anim_Content/Content/Trans_TrackBust/Content/Trans_TrackText/ScrollView_Track").GetComponent<UnityEngine.UI.ScrollRect>();
        Rect_TrackContent = gameObject.transform.Find("Anim_Content/Content/Trans_TrackBust/Content/Trans_TrackText/ScrollView_Track/Viewport/Rect_TrackContent").GetComponent<UnityEngine.RectTransform>();
        Text_TrackContent = gameObject.transform.Find("Anim_Content/Content/Trans_TrackBust/Content/Trans_TrackText/ScrollView_Track/Viewport/Rect_TrackContent/Text_TrackContent").GetComponent<UnityEngine.UI.Text>();
        Trans_Arrow = gameObject.transform.Find("Anim_Content/Content/Trans_TrackBust/Content/Trans_TrackText/Trans_Arrow").GetComponent<UnityEngine.Transform>();
        Trans_UpArrow = gameObject.transform.Find("Anim_Content/Content/Trans_TrackBust/Content/Trans_TrackText/Trans_UpArrow").GetComponent<UnityEngine.Transform>();
        Trans_ContentName = gameObject.transform.Find("Anim_Content/Content/BaseContent/Base/Trans_ContentName").GetComponent<UnityEngine.Transform>();
        Text_ContentName = gameObject.transform.Find("Anim_Content/Content/BaseContent/Base/Trans_ContentName/Text_ContentName").GetComponent<UnityEngine.UI.Text>();
        Anim_TextDes = gameObject.transform.Find("Anim_Content/Content/BaseContent/Base/Anim_TextDes").GetComponent<UnityEngine.Animator>();
        Text_Des = gameObject.transform.Find("Anim_Content/Content/BaseContent/Base/Anim_TextDes/Text_Des").GetComponent<UnityEngine.UI.Text>();
        Anim_DialogTip = gameObject.transform.Find("Anim_Content/Content/BaseContent/Base/Anim_TextDes/Anim_DialogTip").GetComponent<UnityEngine.Animator>();
        TabButtons_SelectBox = gameObject.transform.Find("Anim_Content/Content/BaseContent/Base/Buttons/TabButtons_SelectBox").GetComponent<Game.TabButtons>();
        Button_TriggerSelect = gameObject.transform.Find("Anim_Content/Content/BaseContent/Base/Button_TriggerSelect").GetComponent<UnityEngine.UI.Button>();
        Trans_Tip = gameObject.transform.Find("Anim_Content/Content/Trans_Tip").GetComponent<UnityEngine.Transform>();
        Image_Space = gameObject.transform.Find("Anim_Content/Content/Trans_Tip/Image_Space").GetComponent<UnityEngine.UI.Image>();
        Image_Key = gameObject.transform.Find("Anim_Content/Content/Trans_Tip/Image_Key").GetComponent<UnityEngine.UI.Image>();
        Text_tip = gameObject.transform.Find("Anim_Content/Content/Trans_Tip/Text_tip").GetComponent<UnityEngine.UI.Text>();
        base.Awake();
    }
}
