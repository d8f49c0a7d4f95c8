/*
 * Shows one chat-bubble line in the AVG dialog view. SetElementDir activates the left or right
 * bubble and stores that side's widgets in private fields, which every other method then uses, so
 * it must be called first. CaclRectHeight lays out the text to measure the element's height, with
 * EleMinHeight as a floor. Fresh reveals the text one character at a time with alpha tags, can
 * play a voice line, and then waits on AvgPresenter's continue flag. Speaking animations come from
 * a pool and are returned by ClearSpeakAnim.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// AVG对话预先计算接口
/// </summary>
public interface IAvgPreCalc
{
    public void SetElementDir(GamePlayEvent.TimeLine.NpcEachDialogOption.EachData.EDir dir);

    /// <summary>
    /// The height is measured for the given text so that callers can size layouts before the line
    /// is shown.
    /// </summary>
    public float CaclRectHeight(string text);

    public void SetElementShow(bool isShow);

    public void SetElementShowState(bool isOldEle);

    public void ClearSpeakAnim();
}

public class UIAvgDialogElement : MonoBehaviour, IAvgPreCalc
{
    /// <summary>
    /// This is the smallest height CaclRectHeight will report; shorter bubbles are padded with
    /// Image_FillImg up to it.
    /// </summary>
    public int EleMinHeight;

    public CanvasGroup ElementGroup;
    
    /// <summary>
    /// These private references point at the left or right widget set and stay null until
    /// SetElementDir runs.
    /// </summary>
    private Text _dialogContentText;
    private Text _dialogContentBaseText;
    private Text _roleNameText;
    private UIImageSwitch _dialogBgSwitch;
    private Image _headIconImg;

    public int Index;

    public void SetElementDir(GamePlayEvent.TimeLine.NpcEachDialogOption.EachData.EDir dir)
    {
        // Any other EDir value leaves the previous side's widgets in place.
        switch (dir)
        {
            case GamePlayEvent.TimeLine.NpcEachDialogOption.EachData.EDir.Left:
                ImageSwitch_DIalogBgRight.gameObject.SetActive(false);
                ImageSwitch_DIalogBgLeft.gameObject.SetActive(true);
                _dialogContentText = Text_DialogContentLeft;
                _dialogContentBaseText = Text_DialogContentBaseLeft;
                _roleNameText = Text_RoleNameLeft;
                _dialogBgSwitch = ImageSwitch_DIalogBgLeft;
                _headIconImg = Image_HeadIconLeft;

                break;
            case GamePlayEvent.TimeLine.NpcEachDialogOption.EachData.EDir.Right:
                ImageSwitch_DIalogBgRight.gameObject.SetActive(true);
                ImageSwitch_DIalogBgLeft.gameObject.SetActive(false);
                _dialogContentText = Text_DialogContentRight;
                _dialogContentBaseText = Text_DialogContentBaseRight;
                _roleNameText = Text_RoleNameRight;
                _dialogBgSwitch = ImageSwitch_DIalogBgRight;
                _headIconImg = Image_HeadIconRight;
                break;
        }
    }

    public float CaclRectHeight(string text = null)
    {
        // The visible text is cleared so that only the base text drives the layout being measured.
        _dialogContentText.text = String.Empty;
        RectTransform listTransRect = transform as RectTransform;

        _dialogContentBaseText.text = text;

        Image_FillImg.gameObject.SetActive(false);
        // The layout is rebuilt immediately so that sizeDelta reflects the new text within the
        // same call. If the bubble background is shorter than EleMinHeight, the fill image is
        // enabled, the layout rebuilt again, and EleMinHeight returned. Otherwise the element's
        // own measured height is returned.
        LayoutRebuilder.ForceRebuildLayoutImmediate(listTransRect);
        
        if ((_dialogBgSwitch.transform as RectTransform).sizeDelta.y < EleMinHeight)
        {
            Image_FillImg.gameObject.SetActive(true);
            LayoutRebuilder.ForceRebuildLayoutImmediate(listTransRect);
            return EleMinHeight;
        }
        
        Image_FillImg.gameObject.SetActive(false);
        LayoutRebuilder.ForceRebuildLayoutImmediate(listTransRect);
        return listTransRect.sizeDelta.y;
    }

    public void SetElementShow(bool isShow)
    {
        if (ElementGroup==null)
        {
            // The CanvasGroup is fetched on first use when none was assigned.
            ElementGroup = transform.GetComponent<CanvasGroup>();
        }

        if (isShow)
        {
            // Only alpha changes, so a hidden element still occupies its layout space.
            ElementGroup.alpha = 1;
        }
        else
        {
            ElementGroup.alpha = 0;
        }
    }

    public void SetElementShowState(bool isOldEle)
    {
        Image switchImage = _dialogBgSwitch.GetComponent<Image>();
        if (isOldEle)
        {
            // Earlier lines are tinted with the panel's EleHideColor, and the current line uses
            // white.
            switchImage.color=(PrefabSingleton<UIAvgPanel>.Instance.AvgText.EleHideColor);
            _headIconImg.color= (PrefabSingleton<UIAvgPanel>.Instance.AvgText.EleHideColor);
            _roleNameText.color=(PrefabSingleton<UIAvgPanel>.Instance.AvgText.EleHideColor);
            _dialogContentText.color=(PrefabSingleton<UIAvgPanel>.Instance.AvgText.EleHideColor); 
        }
        else
        {
            switchImage.color=(Color.white);
            _headIconImg.color= (Color.white);
            _roleNameText.color=(Color.white);
            _dialogContentText.color=(Color.white);
        }
        
    }
        
    public async Task Fresh(string content,
        Sprite headIcon, LocalizationKeyData name, string OverrideSpeaker, bool isPsychology,
        bool isSkip= false)
    {
        // Reused elements drop their previous speaking animations and dim state before the new
        // line is set up.
        ClearSpeakAnim();
        SetElementShowState(false);
        // Rich-text tags are stripped so that the character count and the per-character reveal
        // work on visible characters only.
        string conClean = AvgPresenterHelper.GetNotRichText(content);
        conClean = GameHelper.CleanCellLines(conClean);
        
        // Reads the last character despite the name; empty content reads as a space.
        char firstChar = conClean.Length > 0 ? conClean[conClean.Length-1] : ' ';
        string first = firstChar.ToString();
        
        // The last character is trimmed when it is a sentence mark: when CheckStrChinese accepts
        // it, ',' '。' and '.' are removed, otherwise only ',' and '。'. For example, "你好。" becomes
        // "你好". The final display at the end uses the untrimmed content.
        if (GameHelper.CheckStrChinese(first))
        {
            if (first==","||first=="。"||first==".")
            {
                conClean = conClean.Substring(0,conClean.Length-1);
            }
        }
        else
        {
            if (first==","||first=="。")
            {
                conClean = conClean.Substring(0,conClean.Length-1);
            }
        }
        
        //底色字符串填充
        _dialogContentBaseText.text = conClean;
        //头像
        _headIconImg.sprite = headIcon;
        // SetNativeSize resizes the head icon to the new sprite's own pixel size.
        _headIconImg.SetNativeSize();
        //名称
        GameHelper.SetLocalization(_roleNameText, name);

        // The reveal runs charIndex from 0 through charTotal inclusive, so that is charTotal + 1
        // steps.
        int charIndex = 0;
        int charTotal = conClean.Length;
        //读时间
        float timeRecord = 0;
        //对话背景动画部分
        Transform animTrs = Pool_SpeakAnim.Alloc<Transform>();
        // The pooled animation object is tracked in SpeakAnims so that ClearSpeakAnim can return
        // it to the pool.
        Animator switchAnimator= animTrs.GetComponent<Animator>();
        SpeakAnims.Add(animTrs);
 
        // Psychology lines use background image 1 and start with SpeakEnd set, while spoken lines
        // use image 0 and animate until the reveal ends.
        if(isPsychology)
        {
            _dialogBgSwitch.SetImage(1);
            switchAnimator.SetBool("SpeakEnd",true);

        }
        else
        {
            _dialogBgSwitch.SetImage(0);
            switchAnimator.SetBool("SpeakEnd", false);
        }

        // Skipping shows the full content at once, with no voice, no reveal and no continue-flag
        // handling.
        if (isSkip)
        {
            switchAnimator.SetBool("SpeakEnd", true);
            _dialogContentText.text = content;
            return;
        }
        
        if (!string.IsNullOrEmpty(OverrideSpeaker))
        {
            // The awaited result of PlayVoice becomes timeRecord, the total time the wait after
            // the reveal holds out for.
            timeRecord=await PrefabSingleton<AudioManager>.Instance.PlayVoice(OverrideSpeaker,content,true);
        }
        
        // The voice id is captured now so that every later StopVoice call targets this line's
        // voice.
        uint currentVoiceId = PrefabSingleton<AudioManager>.Instance.CurrentPlayVoiceId;
        MonoSingleton<AvgPresenter>.Instance.EnableContinueFlag(true);
        var timer = 0f;
        // Each step writes the text with alpha tags at charIndex and waits TextSpeed seconds,
        // adding that time to timer. For example, 10 characters at TextSpeed 0.05 take 11 steps,
        // about 0.55 s.
        while (charIndex <= charTotal)
        {
            
            string alphaContent = GameHelper.AddAlphaTags(conClean, charIndex);
            _dialogContentText.text = alphaContent;
            await new WaitForSeconds(PrefabSingleton<UIGameSetPanel>.Instance.TextSpeed);
            
            charIndex++;
            timer += PrefabSingleton<UIGameSetPanel>.Instance.TextSpeed;
            
            // A cleared continue flag or plot speed-up shows the full content and stops the voice
            // at once. Speed-up returns immediately; otherwise timeRecord is zeroed so the voice
            // wait below is skipped.
            if (MonoSingleton<AvgPresenter>.Instance.IsNeedClickContiue == false||Singleton<GamePlayStateManager>.Instance.IsPlotSpeedUp)
            {
                _dialogContentText.text=content;                
                PrefabSingleton<AudioManager>.Instance.StopVoice(currentVoiceId);
                MonoSingleton<AvgPresenter>.Instance.EnableContinueFlag(false);
                
                if (Singleton<GamePlayStateManager>.Instance.IsPlotSpeedUp)
                {
                    switchAnimator.SetBool("SpeakEnd",true);
                    return;
                }

                timeRecord = 0;
                break;
            }
            // Leaving AVG mode or deactivating the element ends the reveal right away, leaving the
            // text as it stands.
            if (AvgPresenterHelper.IsAvgMode==false||gameObject.activeInHierarchy==false)
            {
                return;
            }
        }
        
        _dialogContentText.text=content;


        // The line waits out the rest of the voice time frame by frame: a 3 s voice after a 0.55 s
        // reveal waits about 2.45 s more.
        while (timer<timeRecord)
        {
            if (MonoSingleton<AvgPresenter>.Instance.IsNeedClickContiue == false || Singleton<GamePlayStateManager>.Instance.IsPlotSpeedUp)
            {
                PrefabSingleton<AudioManager>.Instance.StopVoice(currentVoiceId);
                MonoSingleton<AvgPresenter>.Instance.EnableContinueFlag(false);
                
                if (Singleton<GamePlayStateManager>.Instance.IsPlotSpeedUp)
                {
                    switchAnimator.SetBool("SpeakEnd",true);
                    return;
                }
                break;
            }
            if (AvgPresenterHelper.IsAvgMode==false||gameObject.activeInHierarchy==false)
            {
                return;
            }
            
            await new WaitForEndOfFrame();
            timer+= UnityEngine.Time.deltaTime;
        }


        // SpeakEnd stops the speaking animation, and the continue flag is turned off, held for 0.2
        // s, and then re-enabled with its second argument set.
        switchAnimator.SetBool("SpeakEnd",true);
        MonoSingleton<AvgPresenter>.Instance.EnableContinueFlag(false);

        await new WaitForSeconds(0.2f);
        
        MonoSingleton<AvgPresenter>.Instance.EnableContinueFlag(true,true);

        // The line waits until IsNeedClickContiue becomes false or auto-play is on. Leaving AVG
        // mode or deactivation stops the voice and exits.
        while (MonoSingleton<AvgPresenter>.Instance.IsNeedClickContiue == true)
        {
            if (Singleton<GamePlayStateManager>.Instance.IsPlotAutoPlay)
            {
                break;
            }

            if (AvgPresenterHelper.IsAvgMode == false || gameObject.activeInHierarchy == false)
            {
                PrefabSingleton<AudioManager>.Instance.StopVoice(currentVoiceId);
                MonoSingleton<AvgPresenter>.Instance.EnableContinueFlag(false);
                return;
            }
            await new WaitForEndOfFrame();
        }
        
        // The voice is stopped on advancing, so a long clip does not carry over into the next
        // line.
        PrefabSingleton<AudioManager>.Instance.StopVoice(currentVoiceId);
        MonoSingleton<AvgPresenter>.Instance.EnableContinueFlag(false);
    }

    /// <summary>
    /// Every pooled speaking animation is returned and the list emptied, so each element holds only
    /// its current line's animations.
    /// </summary>
    public void ClearSpeakAnim()
    {
        for (int i = 0; i < SpeakAnims.Count; i++)
        {
            Pool_SpeakAnim.Recycle(SpeakAnims[i]);
        }
        SpeakAnims.Clear();
    }
    
    public FastPrefabPool Pool_SpeakAnim;
    public Transform Trans_SpeakAnimTrs;
    /// <summary>
    /// The list holds the transforms allocated in Fresh until ClearSpeakAnim returns them to
    /// Pool_SpeakAnim.
    /// </summary>
    public List<Transform> SpeakAnims = new List<Transform>();
    public Image Image_FillImg;
    public UIImageSwitch ImageSwitch_DIalogBgLeft;
    public Image Image_HeadIconLeft;
    public Text Text_RoleNameLeft;
    public Text Text_DialogContentBaseLeft;
    public Text Text_DialogContentLeft;
    public UIImageSwitch ImageSwitch_DIalogBgRight;
    public Image Image_HeadIconRight;
    public Text Text_RoleNameRight;
    public Text Text_DialogContentBaseRight;
    public Text Text_DialogContentRight;
    
    /// <summary>
    /// Each lookup uses a fixed hierarchy path; the content Text objects sit under their base Text,
    /// so both sides need that nesting or Find returns null and GetComponent throws.
    /// </summary>
    public void Awake()
    {
        Pool_SpeakAnim = this.gameObject.transform.Find("Pool_SpeakAnim").GetComponent<FastPrefabPool>();
        Trans_SpeakAnimTrs = this.gameObject.transform.Find("Trans_SpeakAnimTrs").GetComponent<Transform>();
        Image_FillImg = this.gameObject.transform.Find("Image_FillImg").GetComponent<Image>();
        ImageSwitch_DIalogBgLeft = this.gameObject.transform.Find("ImageSwitch_DIalogBgLeft").GetComponent<UIImageSwitch>();
        Image_HeadIconLeft = this.gameObject.transform.Find("ImageSwitch_DIalogBgLeft/Image_HeadIconLeft").GetComponent<Image>();
        Text_RoleNameLeft = this.gameObject.transform.Find("ImageSwitch_DIalogBgLeft/Text_RoleNameLeft").GetComponent<Text>();
        Text_DialogContentBaseLeft = this.gameObject.transform.Find("ImageSwitch_DIalogBgLeft/Text_DialogContentBaseLeft").GetComponent<Text>();
        Text_DialogContentLeft = this.gameObject.transform.Find("ImageSwitch_DIalogBgLeft/Text_DialogContentBaseLeft/Text_DialogContentLeft").GetComponent<Text>();
        ImageSwitch_DIalogBgRight = this.gameObject.transform.Find("ImageSwitch_DIalogBgRight").GetComponent<UIImageSwitch>();
        Image_HeadIconRight = this.gameObject.transform.Find("ImageSwitch_DIalogBgRight/Image_HeadIconRight").GetComponent<Image>();
        Text_RoleNameRight = this.gameObject.transform.Find("ImageSwitch_DIalogBgRight/Text_RoleNameRight").GetComponent<Text>();
        Text_DialogContentBaseRight = this.gameObject.transform.Find("ImageSwitch_DIalogBgRight/Text_DialogContentBaseRight").GetComponent<Text>();
        Text_DialogContentRight = this.gameObject.transform.Find("ImageSwitch_DIalogBgRight/Text_DialogContentBaseRight/Text_DialogContentRight").GetComponent<Text>();
    }
}
