/*
 * Plays a story sequence: groups of narration lines with localized text, optional voice and
 * background images that pan or zoom. Show walks the groups in order, and for each one
 * ChangeContent opens the panel if needed. It then starts PlaySoundAndPicture without awaiting it,
 * awaits PlayDesc, and finally fades out and recycles that group's pooled elements. Input handlers
 * only set the IsCheckClickScreen and IsCheckClickButton flags, which the per-frame polling loops
 * read. Close clears IsOpen, and every polling loop checks it to stop early.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

[ResourceConfig("UI/Prefabs/UIStoryTimePanel/UIStoryTimePanel", false)]
[AsyncLoadEnable(false)]
public class UIStoryTimePanel : PrefabSingleton<UIStoryTimePanel>
{

    /// <summary>
    /// Hides the content and registers the touch handler. RemoveAllListeners before AddListener
    /// keeps the continue button down to one runtime listener if this runs more than once.
    /// </summary>
    protected override void Initialize()
    {
        IsOpen = false;
        Anim_Content.gameObject.SetActive(false);

        InputListenerManager.RegisterTouchUpEvent(_ClickScreen);
        Button_ContinueButton.gameObject.SetActive(false);
        Button_ContinueButton.onClick.RemoveAllListeners();
        Button_ContinueButton.onClick.AddListener(() => { OnClickContiuneBtn(); });
    }
    protected override void Uninitialize()
    {
        // Drops the touch registration taken in Initialize and returns any pooled elements still
        // in use.
        InputListenerManager.UnRegisterTouchUpEvent(_ClickScreen);
        Clear();
    }

    /// <summary>
    /// Set by input handlers and reset by the loops that poll them, so only input after a reset
    /// counts. A screen tap skips the current narration line, and the continue button or a key
    /// passes WaitClick.
    /// </summary>
    public bool IsCheckClickScreen = false;
    public bool IsCheckClickButton = false;

    /// <summary>
    /// Completes synchronously and sets both flags, so the jump or enter key both skips a line and
    /// passes WaitClick. A touch can only skip.
    /// </summary>
    public async Task KeyDownJumpNext(KeyCode key)
    {
        IsCheckClickScreen = true;
        IsCheckClickButton = true;
    }

    void _ClickScreen()
    {
        IsCheckClickScreen = true;
    }
    public void OnClickContiuneBtn()
    {
        IsCheckClickButton = true;
    }

    /// <summary>
    /// The image being panned or zoomed; the next CG fades it out and replaces it.
    /// </summary>
    RawImage _currentCgImage;
    public async Task ChangeContent(List<StoryTimeInfoData> showList)
    {


        // Only the first group of a Show opens the panel and waits 1.33 seconds; later groups
        // reuse the open panel.
        if (!IsOpen)
        {
            Button_ContinueButton.gameObject.SetActive(false);
            IsOpen = true;
            Anim_Content.gameObject.SetActive(true);
            await new WaitForSeconds(1.33f);
        }

        // Restores the alpha that the previous group faded to 0 below.
        CanvasGroup_DescContent.alpha = 1;

        // 播图片和声音
        PlaySoundAndPicture(CurrentPlayIndex, showList);

        // 描述部分播放
        await PlayDesc(showList);

        // 关闭所有叙事描述部分的Text
        CanvasGroup_DescContent.DOFade(0, 1);
        // Matches the 1 second fade, so Clear recycles the texts only once they are invisible.
        await new WaitForSeconds(1f);

        // 清空上一轮的内容
        Clear();

    }



    /// <summary>
    /// Each group may switch the BGM and then plays to completion, including the click wait, before
    /// the next one starts. With an empty list the loop is skipped and Close only runs cleanup,
    /// because IsOpen is false. element is used only when triggering opts.
    /// </summary>
    public async Task Show(MOD_Entity_BaseUnit element, List<MutiStoryTimeInfoData> mutiStoryInfos, List<GamePlayEvent.IOptionFunction> opts, bool isNoBackRoomBgm)
    {

        MonoSingleton<KeyboardEventManager>.Instance.RegisterKeyDownEvent(MonoSingleton<KeyboardEventManager>.Instance.JumpKeyCode, KeyDownJumpNext);
        MonoSingleton<KeyboardEventManager>.Instance.RegisterKeyDownEvent(MonoSingleton<KeyboardEventManager>.Instance.HandleEnterKeyCode, KeyDownJumpNext);




        for (int i = 0; i < mutiStoryInfos.Count; i++)
        {
            if (mutiStoryInfos[i].BGM != null)
            {
                PrefabSingleton<AudioManager>.Instance.SetBgmFadeInOut(mutiStoryInfos[i].BGM, 3);
            }
            // Set before ChangeContent so the picture loop started there captures this index;
            // advancing it makes the previous group's picture loop stop on its next frame.
            CurrentPlayIndex = i;
            await ChangeContent(mutiStoryInfos[i].Infos);
        }




        // Close is async void and not awaited, so opts run at once while the close delay is still
        // running.
        Close(isNoBackRoomBgm);


        if (opts != null)
        {
            await BattleHelper.TriggerOpts(opts, element);
        }


    }

    /// <summary>
    /// Setting IsOpen false first makes the PlayDesc, WaitClick and picture loops exit on their
    /// next frame. Cleanup after the if block always runs, even when the panel was not open.
    /// </summary>
    public async void Close(bool isNoBackRoomBgm)
    {
        if (IsOpen)
        {

            IsOpen = false;
            Anim_Content.Play("Close");
            if (!isNoBackRoomBgm)
            {
                BattleHelper.MapContent.BackRoomBgm();
            }
            await new WaitForSeconds(1.33f);


        }
        MonoSingleton<KeyboardEventManager>.Instance.UnRegisterKeyDownEvent(MonoSingleton<KeyboardEventManager>.Instance.JumpKeyCode, KeyDownJumpNext);
        MonoSingleton<KeyboardEventManager>.Instance.UnRegisterKeyDownEvent(MonoSingleton<KeyboardEventManager>.Instance.HandleEnterKeyCode, KeyDownJumpNext);
        PrefabSingleton<AudioManager>.Instance.StopVoice();
        Clear();
        Anim_Content.gameObject.SetActive(false);
        // Restores the tip that WaitClick hid.
        Trans_Tip.gameObject.SetActive(true);


    }

    /// <summary>
    /// Lines are shown one after another. Each stays until both its Duartion has elapsed and the
    /// voice has stopped, or until a screen tap or key skips it. Earlier texts stay visible, so the
    /// group builds up, and after the last line the continue button is required.
    /// </summary>
    public async Task PlayDesc(List<StoryTimeInfoData> showList)
    {
        float timer = 0;
        for (int i = 0; i < showList.Count; i++)
        {
            string modifiedString = string.Empty;
            // A null Localization_Desc gives an empty string, so no text or voice is shown, but
            // the line still waits its Duartion.
            if (showList[i].Localization_Desc != null)
            {
                modifiedString = showList[i].Localization_Desc.GetValue();
            }

            if (!string.IsNullOrEmpty(modifiedString))
            {
                Text currentText = Pool_DescElement.Alloc<Text>();
                string content = modifiedString;
                currentText.text = content;
                // The newline is added after content is captured, so the voice receives the text
                // without it.
                currentText.text += '\n';
                Color currentTextColor = currentText.color;
                currentTextColor.a = 0;
                currentText.color = currentTextColor;
                currentText.gameObject.SetActive(true);
                currentText.DOFade(1, 2);
                _cacheTexts.Add(currentText);
                if (!showList[i].IsCloseSpeak)
                {
                    await PrefabSingleton<AudioManager>.Instance.PlayVoice(string.IsNullOrEmpty(showList[i].OverrideSpeaker) ? VoiceConfig.Instance.DefaultSpeakerRole : showList[i].OverrideSpeaker, content);
                }
            }

            // Reset after the voice call, so taps made before this point do not skip the line.
            IsCheckClickScreen = false;
            // For example, with Duartion 3 and a 5 second voice, the wait lasts about 5 seconds;
            // with Duartion 3 and no voice, about 3.
            while (timer < showList[i].Duartion || PrefabSingleton<AudioManager>.Instance.IsPlayVoiceing)
            {

                if (IsCheckClickScreen)
                {
                    break;
                }
                if (IsOpen)
                {
                    timer += Time.deltaTime;
                    await new WaitForEndOfFrame();
                }
                else
                {
                    // When the panel has closed, returns without WaitClick, so ChangeContent's
                    // fade and Clear follow at once.
                    PrefabSingleton<AudioManager>.Instance.StopVoice();
                    return;
                }

            }
            PrefabSingleton<AudioManager>.Instance.StopVoice();
            timer = 0;
        }
        await WaitClick();

    }
    public CanvasGroup CanvasGroup_Content;
    public RectTransform Rect_ImagePoint;
    public CanvasGroup CanvasGroup_DescContent;
    public Transform Trans_FXBgFrameAnim;
    public Button Button_ContinueButton;
    public Transform Trans_Tip;
    public Image Image_Space;
    public Image Image_Key;
    public Text Text_tip;
    /// <summary>
    /// Set true by ChangeContent and false by Close; all polling loops test it to abort.
    /// </summary>
    public bool IsOpen = false;
    /// <summary>
    /// Index of the group Show is playing; compared in PlaySoundAndPicture to stop a stale group's
    /// loop.
    /// </summary>
    public int CurrentPlayIndex = 0;
    public FastPrefabPool Pool_DescElement;
    public FastPrefabPool Pool_ImageElement;
    public Animator Anim_Content;
    /// <summary>
    /// Everything allocated from the two pools for the current group, so Clear can recycle it.
    /// </summary>
    List<Text> _cacheTexts = new List<Text>();
    List<RawImage> _cacheImages = new List<RawImage>();
    /// <summary>
    /// async void and started without awaiting, so it runs alongside PlayDesc. Each CG holds for
    /// its clamped duration before the next entry in the list is handled, independently of the text
    /// timing. Entries without a CG get duration 0 and pass straight through.
    /// </summary>
    public async void PlaySoundAndPicture(int index , List<StoryTimeInfoData> showList)
    {
        float timer = 0;
        bool IsPan = false;
        for (int i = 0; i < showList.Count; i++)
        {
            float duration = 0;
            Vector2 startPanPos = new Vector2();
            Vector2 endPanPos = new Vector2();
            Vector3 startScale = Vector3.one;
            Vector3 endScale = Vector3.one;
            if (showList[i].CG != null)
            {
                // Durations below 5 are raised to 5: 2 becomes 5, while 8 stays 8.
                duration = Mathf.Clamp(showList[i].CG.Duartion, 5, float.MaxValue);

                if (_currentCgImage != null)
                {
                    _currentCgImage.DOFade(0, 2);
                    _currentCgImage = null;
                }

                if (showList[i].CG.BGM != null)
                {
                    PrefabSingleton<AudioManager>.Instance.SetBgmFadeInOut(showList[i].CG.BGM, 3);
                }

                if (showList[i].CG.Tex != null)
                {

                    RawImage currentRawImage = Pool_ImageElement.Alloc<RawImage>();
                    currentRawImage.texture = showList[i].CG.Tex;
                    // Becomes its parent's first child, which uGUI draws beneath later siblings,
                    // so a previous image fading out stays on top while it fades.
                    currentRawImage.transform.SetSiblingIndex(0);


                    // Only the group's first entry fades in; later ones appear opaque at once
                    // beneath the fading previous image.
                    if (i == 0)
                    {
                        Color temp = currentRawImage.color;
                        temp.a = 0;
                        currentRawImage.color = temp;
                        currentRawImage.gameObject.SetActive(true);
                        currentRawImage.DOFade(1, 2);
                    }
                    else
                    {
                        Color temp = currentRawImage.color;
                        temp.a = 1;
                        currentRawImage.color = temp;
                        currentRawImage.gameObject.SetActive(true);

                    }

                    switch (showList[i].CG.Type)
                    {
                        case StoryCGShowData.EType.LeftToRight:
                            // 左到右
                            {
                                // The width comes from the texture, and the height is stretched by
                                // the 0..1 vertical anchors. With a texture 3000 wide and
                                // Rect_ImagePoint 1920 wide, endPanPos x is -1080, so the image
                                // slides left from 0 to -1080.
                                currentRawImage.rectTransform.sizeDelta = new Vector2(currentRawImage.texture.width, 0);
                                currentRawImage.rectTransform.anchorMin = new Vector2(0, 0);
                                currentRawImage.rectTransform.anchorMax = new Vector2(0, 1);
                                currentRawImage.rectTransform.pivot = new Vector2(0, 0.5f);
                                endPanPos = new Vector2(-currentRawImage.rectTransform.sizeDelta.x + Rect_ImagePoint.sizeDelta.x, 0);
                                IsPan = true;
                            }

                            break;
                        case StoryCGShowData.EType.RightToLeft:
                            // 右到左
                            {
                                currentRawImage.rectTransform.sizeDelta = new Vector2(currentRawImage.texture.width, 0);
                                currentRawImage.rectTransform.anchorMin = new Vector2(1, 0);
                                currentRawImage.rectTransform.anchorMax = new Vector2(1, 1);
                                currentRawImage.rectTransform.pivot = new Vector2(1, 0.5f);
                                // Mirror of LeftToRight: with the same numbers, endPanPos x is
                                // +1080 from a right-edge pivot.
                                endPanPos = new Vector2(currentRawImage.rectTransform.sizeDelta.x - Rect_ImagePoint.sizeDelta.x, 0);
                                IsPan = true;
                            }

                            break;
                        case StoryCGShowData.EType.FromNearToFar:
                            // 从近到远
                            {
                                currentRawImage.rectTransform.sizeDelta = new Vector2(currentRawImage.texture.width, currentRawImage.texture.height);
                                currentRawImage.rectTransform.anchorMin = new Vector2(0.5f, 0.5f);
                                currentRawImage.rectTransform.anchorMax = new Vector2(0.5f, 0.5f);
                                currentRawImage.rectTransform.pivot = new Vector2(0.5f, 0.5f);
                                startScale *= 1.8f;
                                // Zooms out from 1.8 to the width ratio: a texture 3840 wide with
                                // Rect_ImagePoint 1920 wide ends at scale 0.5.
                                endScale = Vector3.one * Rect_ImagePoint.sizeDelta.x / currentRawImage.rectTransform.sizeDelta.x;
                                IsPan = true;
                            }

                            break;
                        case StoryCGShowData.EType.NoPlayAnim:
                            // 无动画
                            {
                                currentRawImage.rectTransform.sizeDelta = new Vector2(currentRawImage.texture.width, currentRawImage.texture.height);
                                currentRawImage.rectTransform.anchorMin = new Vector2(0.5f, 0.5f);
                                currentRawImage.rectTransform.anchorMax = new Vector2(0.5f, 0.5f);
                                currentRawImage.rectTransform.pivot = new Vector2(0.5f, 0.5f);

                                // endPanPos and endScale still hold their initial zero and one
                                // here, so the image is centred at native size.
                                currentRawImage.rectTransform.anchoredPosition = endPanPos;
                                currentRawImage.transform.localScale = endScale;
                                IsPan = false;
                            }

                            break;
                    }
                    _currentCgImage = currentRawImage;
                    _cacheImages.Add(currentRawImage);
                }
            }


            while (timer < duration)
            {

                timer += Time.deltaTime;
                // Stops this loop if the panel closed or Show moved to another group, so only the
                // current group animates the image.
                if (IsOpen && index == CurrentPlayIndex)
                {
                    if (_currentCgImage != null && IsPan)
                    {
                        // timer is advanced before the Lerp and Lerp clamps t to 0..1, so the last
                        // frame lands exactly on the end position and scale.
                        _currentCgImage.rectTransform.anchoredPosition = Vector2.Lerp(startPanPos, endPanPos, timer / duration);
                        _currentCgImage.transform.localScale = Vector3.Lerp(startScale, endScale, timer / duration);
                    }
                    await new WaitForEndOfFrame();
                }
                else
                {
                    return;
                }
            }
            timer = 0;
            startPanPos = default;
            endPanPos = default;
            startScale = default;
            endScale = default;
        }


    }

    /// <summary>
    /// Resets the flag on entry, so a key pressed earlier does not pass the wait. If the panel
    /// closes first, it returns without hiding the button.
    /// </summary>
    public async Task WaitClick()
    {
        Button_ContinueButton.gameObject.SetActive(true);
        Trans_Tip.gameObject.SetActive(false);
        IsCheckClickButton = false;
        while (!IsCheckClickButton)
        {
            if (!IsOpen)
            {
                return;
            }
            await new WaitForEndOfFrame();
        }
        Button_ContinueButton.gameObject.SetActive(false);
    }



    /// <summary>
    /// Recycles every cached text and image into its pool. It is called after each group, on Close
    /// and on Uninitialize.
    /// </summary>
    public void Clear()
    {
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
        _currentCgImage = null;
    }
    /// <summary>
    /// Fetches the child components by hierarchy path. A path missing from the prefab makes Find
    /// return null, and GetComponent then throws. The fields are set before base.Awake runs.
    /// </summary>
    protected override void Awake()
    {
        Pool_DescElement = this.gameObject.transform.Find("Pool_DescElement").GetComponent<FastPrefabPool>();
        Pool_ImageElement = this.gameObject.transform.Find("Pool_ImageElement").GetComponent<FastPrefabPool>();
        Anim_Content = this.gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        CanvasGroup_Content = this.gameObject.transform.Find("Anim_Content/CanvasGroup_Content").GetComponent<CanvasGroup>();
        Rect_ImagePoint = this.gameObject.transform.Find("Anim_Content/CanvasGroup_Content/Rect_ImagePoint").GetComponent<RectTransform>();
        CanvasGroup_DescContent = this.gameObject.transform.Find("Anim_Content/CanvasGroup_Content/CanvasGroup_DescContent").GetComponent<CanvasGroup>();
        Trans_FXBgFrameAnim = this.gameObject.transform.Find("Anim_Content/CanvasGroup_Content/Trans_FXBgFrameAnim").GetComponent<Transform>();
        Button_ContinueButton = this.gameObject.transform.Find("Anim_Content/CanvasGroup_Content/Button/Button_ContinueButton").GetComponent<Button>();
        Trans_Tip = this.gameObject.transform.Find("Anim_Content/CanvasGroup_Content/Button/Trans_Tip").GetComponent<Transform>();
        Image_Space = this.gameObject.transform.Find("Anim_Content/CanvasGroup_Content/Button/Trans_Tip/Image_Space").GetComponent<Image>();
        Image_Key = this.gameObject.transform.Find("Anim_Content/CanvasGroup_Content/Button/Trans_Tip/Image_Key").GetComponent<Image>();
        Text_tip = this.gameObject.transform.Find("Anim_Content/CanvasGroup_Content/Button/Trans_Tip/Text_tip").GetComponent<Text>();
        base.Awake();
    }
}
