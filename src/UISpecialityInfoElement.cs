/*
 * Fills a trait detail card with the trait's name, description and effect texts for creation, wake
 * and sleep. SetElement resets the card, registers a language-change refresh, fills the content
 * through SetInfomation, rebuilds the layout and scrolls to the top. Crazy traits switch every
 * icon and background to variant 1. The card highlights either the wake or the sleep effect.
 * Update polls Data.CurrentState every frame and redraws the highlight when it changes. Drag
 * events are passed both to an optional parent scroll view and to the card's own content scroll
 * view.
 */
using System;
using MOD;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UISpecialityInfoElement : MonoBehaviour
{
    #region 公共数据成员
    public MOD_Dynamic_Trait Data;
    public ETraitState CurState;

    /// <summary>
    /// 是否是疯狂特性
    /// </summary>
    public bool IsCrazyTrait
    {
        get
        {
            // False when no trait is set, so callers need not check Data first.
            return Data != null && Data.IsCrazyTrait;
        }
    }
    #endregion

    #region 私有数据成员
    /// <summary>
    /// Outer scroll view that also receives this card's drag events; null when the card is not
    /// nested.
    /// </summary>
    private ScrollRect _parentScroll;
    #endregion

    public Text Text_Name;
    public Transform Trans_TypeName;
    public Text Text_TypeName;
    public Transform Trans_ContentScrollView;
    public Transform Trans_Root;
    public Transform Trans_NormalDesc;
    public Text Text_Desc;
    public Transform Trans_EffectOnCreate;
    public UIImageSwitch ImageSwitch_OnCreateEffect;
    public Text Text_OnCreateEffect;
    public Transform Trans_WithSwitchButton;
    public UIImageSwitch ImageSwitch_WakeBG;
    public UIImageSwitch ImageSwitch_SleepBG;
    public CanvasGroup CanvasGroup_EffectOnWake;
    public UIImageSwitch ImageSwitch_OnWakeIcon;
    public Text Text_WakeEffect;
    public CanvasGroup CanvasGroup_EffectOnSleep;
    public UIImageSwitch ImageSwitch_OnSleepIcon;
    public Text Text_SleepEffect;
    public Transform Trans_ContentScrollResponse;

    #region 接口
    public void Reset()
    {
        // Clears the state and hides the create and switch blocks. It also removes the language
        // callback that SetElement adds, so calling SetElement again drops the earlier
        // registration before adding a new one.
        Data = null;
        CurState = ETraitState.None;
        _parentScroll = null;
        Trans_EffectOnCreate.gameObject.SetActive(false);
        Trans_WithSwitchButton.gameObject.SetActive(false);
        if (PrefabSingleton<UIGameSetPanel>.HasInstance)
        {
            PrefabSingleton<UIGameSetPanel>.Instance.UnRegisterGameLanguageEven(_FreshLocalizationOnLanguageChanged);
        }
    }

    public void SetElement(MOD_Dynamic_Trait data, bool register = false, ScrollRect parentScroll = null)
    {
        Reset();
        // Registration happens before the null check, so a null trait still registers. In that
        // case Data stays null, and the callback does nothing.
        if (PrefabSingleton<UIGameSetPanel>.HasInstance)
        {
            PrefabSingleton<UIGameSetPanel>.Instance.RegisterGameLanguageEven(_FreshLocalizationOnLanguageChanged);
        }
        if (data == null)
        {
            return;
        }
        Data = data;
        _parentScroll = parentScroll;
        SetInfomation(Data);
        //设置类型
        GameHelper.SetLocalization(Text_TypeName, GameHelper.GetTraitTypeName(data.Config.Type));
        // The type label text is filled but the label stays hidden.
        Trans_TypeName.gameObject.SetActive(false);
        //重置scrollRect的位置
        LayoutRebuilder.ForceRebuildLayoutImmediate(Trans_ContentScrollView.GetComponent<RectTransform>());
        var sr = Trans_ContentScrollView.GetComponent<ScrollRect>();
        if (sr != null)
        {
            sr.verticalNormalizedPosition = 1;
        }
    }

    public void SetElement(TraitData data, bool register = false)
    {
        if (data == null)
        {
            return;
        }

        // Wraps a plain TraitData in a new dynamic trait and always shows it in the Wake state.
        Data = new MOD_Dynamic_Trait() { Config = data };
        Data.CurrentState = ETraitState.Wake;
        SetElement(Data, register);
    }

    public void SetInfomation(MOD_Dynamic_Trait data)
    {
        // The card's own UIImageSwitch is optional. Types map to variants 0 to 5, and any other
        // type keeps the current image.
        UIImageSwitch iis = GetComponent<UIImageSwitch>();
        if (iis != null)
        {
            switch (data.Config.Type)
            {
                case ETraitType.Encounter:
                    iis.SetImage(0);
                    break;
                case ETraitType.Personality:
                    iis.SetImage(1);
                    break;
                case ETraitType.Concept:
                    iis.SetImage(2);
                    break;
                case ETraitType.Experience:
                    iis.SetImage(3);
                    break;
                case ETraitType.Crazy:
                    iis.SetImage(4);
                    break;
                case ETraitType.Opportunity:
                    iis.SetImage(5);
                    break;
            }
        }
        // Variant 1 marks a crazy trait and variant 0 a normal one, across every effect icon and
        // background.
        ImageSwitch_OnCreateEffect.SetImage(IsCrazyTrait ? 1 : 0);
        ImageSwitch_WakeBG.SetImage(IsCrazyTrait ? 1 : 0);
        ImageSwitch_SleepBG.SetImage(IsCrazyTrait ? 1 : 0);
        ImageSwitch_OnWakeIcon.SetImage(IsCrazyTrait ? 1 : 0);
        ImageSwitch_OnSleepIcon.SetImage(IsCrazyTrait ? 1 : 0);
        var wakeImageSwitch = CanvasGroup_EffectOnWake.GetComponent<UIImageSwitch>();
        if (wakeImageSwitch != null)
        {
            wakeImageSwitch.SetImage(IsCrazyTrait ? 1 : 0);
        }
        var sleepImageSwitch = CanvasGroup_EffectOnSleep.GetComponent<UIImageSwitch>();
        if (sleepImageSwitch != null)
        {
            sleepImageSwitch.SetImage(IsCrazyTrait ? 1 : 0);
        }
        Text_Name.text = data.Name;
        GameHelper.SetLocalization(Text_Desc, data.Config.Localization_Des);

        Trans_EffectOnCreate.gameObject.SetActive(data.Config.CreateEvent != null);
        // The wake/sleep block appears when either event exists. The missing side's text is then
        // set to empty below.
        Trans_WithSwitchButton.gameObject.SetActive(data.Config.WakeEvent != null || data.Config.SleepyEvent != null);

        if (data.Config.CreateEvent != null)
        {
            GameHelper.SetLocalization(Text_OnCreateEffect, data.Config.CreateEvent.Localization_Functin);
        }

        if (data.Config.WakeEvent != null)
        {
            GameHelper.SetLocalization(Text_WakeEffect, data.Config.WakeEvent.Localization_Functin);
            // Adds progress for multi-trigger crazy traits, using only the first trigger entry.
            // With TriggerCount 3 and a current count of 1, the text gains "(1/3)". A TriggerCount
            // of 1 adds nothing. The suffix must come after SetLocalization because it appends to
            // the text that call set.
            if (data.IsCrazyTrait && data.Config.CrazyTraitTriggerDatas != null && data.Config.CrazyTraitTriggerDatas.Count > 0)
            {
                var triggerData = data.Config.CrazyTraitTriggerDatas[0];
                int triggerCount = data.GetCrazyTriggerCount(triggerData.Trigger);
                if (triggerData.TriggerCount > 1)
                {
                    Text_WakeEffect.text += "(" + triggerCount + "/" + triggerData.TriggerCount + ")";
                }
            }
        }
        else
        {
            Text_WakeEffect.text = string.Empty;
        }

        if (data.Config.SleepyEvent != null)
        {
            GameHelper.SetLocalization(Text_SleepEffect, data.Config.SleepyEvent.Localization_Functin);
        }
        else
        {
            Text_SleepEffect.text = string.Empty;
        }

        //当前状态
        CurState = data.CurrentState;
        _UpdateStateShow(data.CurrentState);
    }

    /// <summary>
    /// Wake shows the wake background and dims the sleep effect to half opacity. Sleepy does the
    /// reverse. Other states, such as None, leave the display as it is.
    /// </summary>
    private void _UpdateStateShow(ETraitState state)
    {
        switch (state)
        {
            case ETraitState.Wake:
                ImageSwitch_SleepBG.gameObject.SetActive(false);
                ImageSwitch_WakeBG.gameObject.SetActive(true);
                CanvasGroup_EffectOnSleep.alpha = 0.5f;
                CanvasGroup_EffectOnWake.alpha = 1f;
                break;
            case ETraitState.Sleepy:
                ImageSwitch_SleepBG.gameObject.SetActive(true);
                ImageSwitch_WakeBG.gameObject.SetActive(false);
                CanvasGroup_EffectOnSleep.alpha = 1f;
                CanvasGroup_EffectOnWake.alpha = 0.5f;
                break;
        }
    }
    /// <summary>
    /// When Reverse is set, Wake and Sleepy are swapped for display only. CurState is not changed,
    /// so the swapped look stays until Data.CurrentState next differs from CurState and Update
    /// redraws.
    /// </summary>
    public void ReverseUpdataShow(ETraitState state, bool Reverse)
    {
        ETraitState cur = state;
        if (Reverse)
        {
            switch (state)
            {
                case ETraitState.Wake:
                    cur = ETraitState.Sleepy;
                    break;
                case ETraitState.Sleepy:
                    cur = ETraitState.Wake;
                    break;
            }
        }
        _UpdateStateShow(cur);
    }

    /// <summary>
    /// On a language change this rewrites the name. For crazy traits it also rewrites the wake text
    /// with its trigger progress. Other texts are not set again here.
    /// </summary>
    private void _FreshLocalizationOnLanguageChanged()
    {
        if (Data != null)
        {
            Text_Name.text = Data.Name;
            if(Data.Config!=null && Data.Config.WakeEvent != null)
            {
                if (Data.IsCrazyTrait)/*疯狂特性*/
                {
                    GameHelper.SetLocalization(Text_WakeEffect, Data.Config.WakeEvent.Localization_Functin);
                    if(Data.Config.CrazyTraitTriggerDatas != null && Data.Config.CrazyTraitTriggerDatas.Count > 0)
                    {
                        var triggerData = Data.Config.CrazyTraitTriggerDatas[0];
                        int triggerCount = Data.GetCrazyTriggerCount(triggerData.Trigger);
                        if (triggerData.TriggerCount > 1)
                        {
                            Text_WakeEffect.text += "(" + triggerCount + "/" + triggerData.TriggerCount + ")";
                        }
                    }
                }
            }
        }
    }

    public void Clear()
    {
    }
    #endregion

    /// <summary>
    /// 传递
    /// </summary>
    /// <param name="data"></param>
    public void OnBeginDrag(BaseEventData data)
    {
        // The event goes to the parent scroll view first and then to the inner one. The inner
        // ScrollRect is used without a null check, unlike in the scroll up and down handlers.
        if (_parentScroll != null)
        {
            _parentScroll.OnBeginDrag(data as PointerEventData);
        }
        Trans_ContentScrollView.GetComponent<ScrollRect>().OnBeginDrag(data as PointerEventData);
    }

    public void OnDrag(BaseEventData data)
    {
        if (_parentScroll != null)
        {
            _parentScroll.OnDrag(data as PointerEventData);
        }
        Trans_ContentScrollView.GetComponent<ScrollRect>().OnDrag(data as PointerEventData);
    }

    public void OnEndDrag(BaseEventData data)
    {
        if (_parentScroll != null)
        {
            _parentScroll.OnEndDrag(data as PointerEventData);
        }
        Trans_ContentScrollView.GetComponent<ScrollRect>().OnEndDrag(data as PointerEventData);
    }

    public void OnContentScrollUp()
    {
        var cur = Trans_ContentScrollView.GetComponent<ScrollRect>();
        if (cur != null)
        {
            // Passes a step of 10 here and -10 in OnContentScrollDown to
            // UIHelper.OnScrollRectMove.
            UIHelper.OnScrollRectMove(cur, 10);
        }
    }

    public void OnContentScrollDown()
    {
        var cur = Trans_ContentScrollView.GetComponent<ScrollRect>();
        if (cur != null)
        {
            UIHelper.OnScrollRectMove(cur, -10);
        }
    }

    private void Update()
    {
        // Polling picks up state changes made elsewhere on the shared Data object without any
        // event. Nothing happens while Data is null.
        if (Data!=null && CurState != Data.CurrentState)
        {
            CurState = Data.CurrentState;
            _UpdateStateShow(Data.CurrentState);
        }
    }

    #region Generate
    public void Awake()
    {
        // Finds children by fixed paths, replacing inspector assignments. A renamed or moved child
        // makes GetComponent throw a null reference.
        this.Text_Name = this.gameObject.transform.Find("Text_Name").GetComponent<Text>();
        this.Trans_TypeName = this.gameObject.transform.Find("Trans_TypeName").GetComponent<Transform>();
        this.Text_TypeName = this.gameObject.transform.Find("Trans_TypeName/Text_TypeName").GetComponent<Text>();
        this.Trans_ContentScrollView = this.gameObject.transform.Find("Trans_ContentScrollView").GetComponent<Transform>();
        this.Trans_Root = this.gameObject.transform.Find("Trans_ContentScrollView/Viewport/Trans_Root").GetComponent<Transform>();
        this.Trans_NormalDesc = this.gameObject.transform.Find("Trans_ContentScrollView/Viewport/Trans_Root/Trans_NormalDesc").GetComponent<Transform>();
        this.Text_Desc = this.gameObject.transform.Find("Trans_ContentScrollView/Viewport/Trans_Root/Trans_NormalDesc/Text_Desc").GetComponent<Text>();
        this.Trans_EffectOnCreate = this.gameObject.transform.Find("Trans_ContentScrollView/Viewport/Trans_Root/Trans_EffectOnCreate").GetComponent<Transform>();
        this.ImageSwitch_OnCreateEffect = this.gameObject.transform.Find("Trans_ContentScrollView/Viewport/Trans_Root/Trans_EffectOnCreate/ImageSwitch_OnCreateEffect").GetComponent<UIImageSwitch>();
        this.Text_OnCreateEffect = this.gameObject.transform.Find("Trans_ContentScrollView/Viewport/Trans_Root/Trans_EffectOnCreate/Text_OnCreateEffect").GetComponent<Text>();
        this.Trans_WithSwitchButton = this.gameObject.transform.Find("Trans_ContentScrollView/Viewport/Trans_Root/Trans_WithSwitchButton").GetComponent<Transform>();
        this.ImageSwitch_WakeBG = this.gameObject.transform.Find("Trans_ContentScrollView/Viewport/Trans_Root/Trans_WithSwitchButton/SwitchButton/ImageSwitch_WakeBG").GetComponent<UIImageSwitch>();
        this.ImageSwitch_SleepBG = this.gameObject.transform.Find("Trans_ContentScrollView/Viewport/Trans_Root/Trans_WithSwitchButton/SwitchButton/ImageSwitch_SleepBG").GetComponent<UIImageSwitch>();
        this.CanvasGroup_EffectOnWake = this.gameObject.transform.Find("Trans_ContentScrollView/Viewport/Trans_Root/Trans_WithSwitchButton/CanvasGroup_EffectOnWake").GetComponent<CanvasGroup>();
        this.ImageSwitch_OnWakeIcon = this.gameObject.transform.Find("Trans_ContentScrollView/Viewport/Trans_Root/Trans_WithSwitchButton/CanvasGroup_EffectOnWake/ImageSwitch_OnWakeIcon").GetComponent<UIImageSwitch>();
        this.Text_WakeEffect = this.gameObject.transform.Find("Trans_ContentScrollView/Viewport/Trans_Root/Trans_WithSwitchButton/CanvasGroup_EffectOnWake/Text_WakeEffect").GetComponent<Text>();
        this.CanvasGroup_EffectOnSleep = this.gameObject.transform.Find("Trans_ContentScrollView/Viewport/Trans_Root/Trans_WithSwitchButton/CanvasGroup_EffectOnSleep").GetComponent<CanvasGroup>();
        this.ImageSwitch_OnSleepIcon = this.gameObject.transform.Find("Trans_ContentScrollView/Viewport/Trans_Root/Trans_WithSwitchButton/CanvasGroup_EffectOnSleep/ImageSwitch_OnSleepIcon").GetComponent<UIImageSwitch>();
        this.Text_SleepEffect = this.gameObject.transform.Find("Trans_ContentScrollView/Viewport/Trans_Root/Trans_WithSwitchButton/CanvasGroup_EffectOnSleep/Text_SleepEffect").GetComponent<Text>();
        this.Trans_ContentScrollResponse = this.gameObject.transform.Find("Trans_ContentScrollResponse").GetComponent<Transform>();
    }
    #endregion

}
