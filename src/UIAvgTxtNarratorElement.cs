/*
 * Types out a narrator line one character at a time, optionally voiced, then holds until the
 * player continues. FreshContent drives the whole sequence: it resets colours, optionally plays a
 * voice and awaits its length, and types each narrator group into Text_ContentStr with a TextSpeed
 * delay per character. It then waits out any voice time still remaining, and loops until
 * AvgPresenter no longer needs a click. Speed-up or no-click mode cut the sequence short, stopping
 * the voice and clearing the continue flag, while leaving AVG mode or deactivation simply end it.
 * CaclRectHeight and CalaNormalHeight measure the element by filling Text_BaseContentStr and
 * forcing an immediate layout rebuild.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

public class UIAvgTxtNarratorElement : MonoBehaviour, IAvgPreCalc
{
    public CanvasGroup ElementGroup;
    public int Index;
    public Text Text_BaseContentStr;
    public Text Text_ContentStr;
    public Image Image_TxtBg;

    /// <summary>
    /// Clears the visible text, puts the rich-tag-free string into Text_BaseContentStr and returns
    /// the rebuilt height, so Text_BaseContentStr keeps the measured string afterwards.
    /// </summary>
    public float CaclRectHeight(string text = null)
    {
        Text_ContentStr.text = string.Empty;
        var rectTrans = transform as RectTransform;
        Text_BaseContentStr.text = AvgPresenterHelper.GetNotRichText(text);
        // Without the forced rebuild, sizeDelta would still report the size from before the text
        // change until the next layout pass.
        LayoutRebuilder.ForceRebuildLayoutImmediate(rectTrans);
        return rectTrans.sizeDelta.y;
    }

    /// <summary>
    /// Measures a one-word baseline height; unlike CaclRectHeight it leaves Text_ContentStr
    /// untouched.
    /// </summary>
    public float CalaNormalHeight()
    {
        var rectTrans = transform as RectTransform;
        Text_BaseContentStr.text = "Test";
        LayoutRebuilder.ForceRebuildLayoutImmediate(rectTrans);
        return rectTrans.sizeDelta.y;
    }

    public int GetElementIndex()
    {
        return Index;
    }

    /// <summary>
    /// Only alpha changes, so a hidden element stays active and keeps its layout space, and the
    /// activeInHierarchy checks in FreshContent still pass.
    /// </summary>
    public void SetElementShow(bool isShow)
    {
        if(ElementGroup == null)
        {
            ElementGroup = transform.GetComponent<CanvasGroup>();
        }
        if(isShow)
        {
            ElementGroup.alpha = 1f;
        }
        else
        {
            ElementGroup.alpha = 0f;
        }
    }

    /// <summary>
    /// FreshContent always passes false here, so a line being typed is always shown in white.
    /// </summary>
    public void SetElementShowState(bool isOldEle)
    {
        if (isOldEle)
        {
            Image_TxtBg.color = PrefabSingleton<UIAvgPanel>.Instance.AvgText.EleHideColor;
            Text_ContentStr.color = PrefabSingleton<UIAvgPanel>.Instance.AvgText.EleHideColor;
        }
        else
        {
            Image_TxtBg.color = Color.white;
            Text_ContentStr.color = Color.white;
        }
    }

    /// <summary>
    /// This element has no left or right layout, so the direction changes nothing.
    /// </summary>
    public void SetElementDir(GamePlayEvent.TimeLine.NpcEachDialogOption.EachData.EDir dir)
    {
    }

    /// <summary>
    /// This element has no speaking animation to return.
    /// </summary>
    public void ClearSpeakAnim()
    {
    }

    public async Task FreshContent(string contentStr, bool isPlayAudio, string OverrideSpeaker = null,bool elementShow = false,bool scrollShow =false,bool isSkip = false)
    {
        SetElementShowState(false);
        Text_ContentStr.text = string.Empty;
        Image_TxtBg.gameObject.SetActive(!scrollShow);
        var audioTime = 0f;
        if (isSkip)
        {
            // Skipping shows the raw contentStr with its rich tags, plays no audio and never
            // raises the continue flag.
            Text_ContentStr.text = contentStr;
            return;
        }

        if (isPlayAudio)
        {
            var role = string.Empty;
            if (string.IsNullOrEmpty(OverrideSpeaker))
            {
                role = VoiceConfig.Instance.DefaultSpeakerRole;
            }
            else
            {
                role = OverrideSpeaker;
            }
            // The voice length is awaited before typing starts, so the waits below can make the
            // line last at least as long as the voice.
            var audioClipLength =await PrefabSingleton<AudioManager>.Instance.PlayVoice(role, contentStr, false);
            audioTime = audioClipLength;
        }

        // Read even when no voice was played, so the StopVoice calls below target whatever id
        // AudioManager currently reports.
        var audioId = PrefabSingleton<AudioManager>.Instance.CurrentPlayVoiceId;
        var curTime = 0f;

        // Groups are typed one after another, and oldContent keeps the finished earlier groups in
        // front of the one being typed.
        var allContent = AvgPresenterHelper.GetNarratorGroupStr(contentStr);
        for (var i = 0; i < allContent.Count; i++)
        {
            var curContent = allContent[i];
            curContent = GameHelper.CleanCellLines(curContent);
            // Typing uses the stripped text so tags never appear half-written; once the group
            // ends, oldContent + curContent puts the formatted version back.
            var notRichContent = AvgPresenterHelper.GetNotRichText(curContent);
            MonoSingleton<AvgPresenter>.Instance.EnableContinueFlag(true, false);
            var oldContent = Text_ContentStr.text;

            for (int iIndex = 0; iIndex < notRichContent.Length; iIndex++)
            {
                // This exit leaves the voice playing and the continue flag as set at the start of
                // the group.
                if (!AvgPresenterHelper.IsAvgMode||!gameObject.activeInHierarchy) return;

                var str = notRichContent[iIndex].ToString();
                Text_ContentStr.text += str;

                // Speed-up shows the whole contentStr and returns, skipping every later wait;
                // no-click mode only completes the current group and moves on to the next.
                if (Singleton<GamePlayStateManager>.Instance.IsPlotSpeedUp || !MonoSingleton<AvgPresenter>.Instance.IsNeedClickContiue)
                {
                    PrefabSingleton<AudioManager>.Instance.StopVoice(audioId);
                    MonoSingleton<AvgPresenter>.Instance.EnableContinueFlag(false, false);

                    if (Singleton<GamePlayStateManager>.Instance.IsPlotSpeedUp)
                    {
                        Text_ContentStr.text = contentStr;
                        return;
                    }

                    Text_ContentStr.text = oldContent + curContent;
                    break;
                }

                await new WaitForSeconds(PrefabSingleton<UIGameSetPanel>.Instance.TextSpeed);
                // curTime adds the configured delay, not the real elapsed time; for example, 40
                // characters at 0.05 give 2.0, so a 3.5 s voice leaves about 1.5 s for the loop
                // below.
                curTime += PrefabSingleton<UIGameSetPanel>.Instance.TextSpeed;
            }

            Text_ContentStr.text = oldContent + curContent;
        }

        // Waits frame by frame, adding deltaTime, until the voice length is reached, unless the
        // player skips ahead.
        while(curTime < audioTime)
        {
            if (!MonoSingleton<AvgPresenter>.Instance.IsNeedClickContiue || Singleton<GamePlayStateManager>.Instance.IsPlotSpeedUp)
            {
                PrefabSingleton<AudioManager>.Instance.StopVoice(audioId);
                MonoSingleton<AvgPresenter>.Instance.EnableContinueFlag(false, false);
                if (Singleton<GamePlayStateManager>.Instance.IsPlotSpeedUp)
                {
                    return;
                }
                break;
            }

            if (!AvgPresenterHelper.IsAvgMode || !gameObject.activeInHierarchy) return;
            await new WaitForEndOfFrame();
            curTime += Time.deltaTime;
        }

        // Auto-play leaves this loop at once, so the voice is stopped right after the audio wait.
        MonoSingleton<AvgPresenter>.Instance.EnableContinueFlag(true, true);
        while (MonoSingleton<AvgPresenter>.Instance.IsNeedClickContiue)
        {
            if (Singleton<GamePlayStateManager>.Instance.IsPlotAutoPlay) break;

            if (!AvgPresenterHelper.IsAvgMode || !gameObject.activeInHierarchy)
            {
                PrefabSingleton<AudioManager>.Instance.StopVoice(audioId);
                MonoSingleton<AvgPresenter>.Instance.EnableContinueFlag(false, false);
                return;
            }

            await new WaitForEndOfFrame();
        }
        PrefabSingleton<AudioManager>.Instance.StopVoice(audioId);
        MonoSingleton<AvgPresenter>.Instance.EnableContinueFlag(false, false);
    }

    public void Awake()
    {
        Text_BaseContentStr = gameObject.transform.Find("Text_BaseContentStr").GetComponent<Text>();
        // Text_ContentStr is a child of Text_BaseContentStr, so the typed text sits over the block
        // used for measuring.
        Text_ContentStr = gameObject.transform.Find("Text_BaseContentStr/Text_ContentStr").GetComponent<Text>();
        Image_TxtBg = gameObject.transform.Find("Image_TxtBg").GetComponent<Image>();
    }
}
