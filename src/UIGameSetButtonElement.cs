/*
 * One row of the settings list that works in one of three modes: a multi-option switch (first
 * Fresh), a plain click button (second Fresh) or a numeric slider (FreshSlider). Each refresh
 * stores the selection and pointer-enter callbacks and the owning ScrollRect. It shows only the
 * widgets its mode needs, clears the main button's listeners and picks a background image. Drag
 * and scroll events the row receives are passed on to that ScrollRect, so the list still scrolls
 * when the pointer is over a row. The slider step methods share a hold timer: one step per press,
 * then a step on every call after half a second, until OnButtonUp resets it.
 */
using DG.Tweening;
using Rewired;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 设置界面，每一个设置按钮对象
/// </summary>
public class UIGameSetButtonElement : MonoBehaviour
{
    /// <summary>
    /// Set by every refresh. Until then it is null, and each forwarding method returns without
    /// doing anything.
    /// </summary>
    private ScrollRect _scrollRect;
    /// <summary>
    /// Only FreshSlider sets this callback, and Clear drops it. Slider changes from
    /// UpdateSliderValue and the step methods go through it.
    /// </summary>
    private UnityEngine.Events.UnityAction<float> _sliderChangeCallback;
    /// <summary>
    /// Time a step button has been held, summed from Time.deltaTime on each step call. Only
    /// OnButtonUp resets it.
    /// </summary>
    private float _pressTriggerTimer;
    /// <summary>
    /// Becomes true once the hold reaches 0.5 seconds. After that, every step call changes the
    /// value.
    /// </summary>
    private bool _pressTriggerred;
    /// <summary>
    /// Marks that the first step of the current press has already happened, so later calls wait for
    /// the hold threshold.
    /// </summary>
    private bool _triggerOnce;
    
    /// <summary>
    /// 选中的回调
    /// </summary>
    public UnityEngine.Events.UnityAction<UIGameSetButtonElement> SelectedCallBack;
    /// <summary>
    /// 鼠标进入集合的回调
    /// </summary>
    public UnityEngine.Events.UnityAction<UIGameSetButtonElement> PointEnterCallBack;
    
    /// <summary>
    /// 单独点击事件的回调
    /// </summary>
    public UnityEngine.Events.UnityAction ClickEvent;
 

    /// <summary>
    /// 控制背景的
    /// </summary>
    public UIImageSwitch ImageSwitch_BG;
    
    /// <summary>
    /// 虚框物体
    /// </summary>
    public Transform Trans_Frame;
 
    
    /// <summary>
    /// 按钮
    /// </summary>
    public LimitedButton LimitedButton_Select;
    
    /// <summary>
    /// 文本
    /// </summary>
    public Text Text_Name;
    
    
    /// <summary>
    /// 开关+
    /// </summary>
    public UISingleOptionSwitch OptionSwitch_Set;
    
    /// <summary>
    /// 向左
    /// </summary>
    public Button Button_Left;
    
    /// <summary>
    /// 向右
    /// </summary>
    public Button Button_Right;
    
    /// <summary>
    /// 暂时没用到
    /// </summary>
    public Image Image_01;
    
    /// <summary>
    /// 开关选项的文字
    /// </summary>
    public Text Text_SwitchName;


    /// <summary>
    /// 单独滑动条
    /// </summary>
    public Transform Trans_Slider;

    /// <summary>
    /// 主滑动条
    /// </summary>
    public Slider Slider_Set;

    /// <summary>
    /// 滑动条数值文本
    /// </summary>
    public Text Text_SliderValue;
    
    /// <summary>
    /// 刷新按钮
    /// </summary>
    /// <param name="optCount">可选项数量</param>
    /// <param name="names">可选项名字</param>
    /// <param name="title">按钮名字</param>
    /// <param name="action">单选项变换回调</param>
    /// <param name="index">选项的编号</param>
    /// <param name="scrollRect">滚动区域</param>
    /// <param name="selectedCallBack">鼠标选中的回调</param>
    /// <param name="pointEnterCallBack">鼠标进入的回调</param>
    /// <param name="notLocalization">不使用字典，就是不使用已经写好的中文</param>
    public void Fresh(int optCount, System.Collections.Generic.List<string> names, string title, UnityEngine.Events.UnityAction<int> action, int index, ScrollRect scrollRect,
        UnityEngine.Events.UnityAction<UIGameSetButtonElement> selectedCallBack, UnityEngine.Events.UnityAction<UIGameSetButtonElement> pointEnterCallBack, bool notLocalization = false)
    {
        // Option-switch mode: the switch is shown, the slider is hidden and the main button gets
        // no click listener.
        SelectedCallBack = selectedCallBack;
        PointEnterCallBack = pointEnterCallBack;
        _scrollRect = scrollRect;
        // Only this mode hides the frame on refresh; the click and slider refreshes leave the
        // frame as it was.
        ActiveFrame(false);
        OptionSwitch_Set.gameObject.SetActive(true);
        Trans_Slider.gameObject.SetActive(false);
        // Removes any click handler left from an earlier click-mode refresh on the same row;
        // option changes arrive through OptionSwitch_Set instead.
        LimitedButton_Select.onClick.RemoveAllListeners();
        GameHelper.SetLocalization(Text_Name,title);
        OptionSwitch_Set.Fresh(index, optCount, action, names, notLocalization);
        // Background index 0 is used for option and slider rows, and index 1 for click rows.
        _UpdateButtonBG(0);
    }
    
    /// <summary>
    /// 刷新按钮
    /// </summary>
    /// <param name="action">按钮点击回调</param>
    /// <param name="title">按钮名字</param>
    /// <param name="scrollRect">滚动区域</param>
    /// <param name="selectedCallBack">鼠标选中的回调</param>
    /// <param name="pointEnterCallBack">鼠标进入的回调</param>
    public void Fresh(UnityEngine.Events.UnityAction action, string title, ScrollRect scrollRect, 
        UnityEngine.Events.UnityAction<UIGameSetButtonElement> selectedCallBack, UnityEngine.Events.UnityAction<UIGameSetButtonElement> pointEnterCallBack)
    {
        SelectedCallBack = selectedCallBack;
        PointEnterCallBack = pointEnterCallBack;
        _scrollRect = scrollRect;
        OptionSwitch_Set.gameObject.SetActive(false);
        Trans_Slider.gameObject.SetActive(false);
        GameHelper.SetLocalization(Text_Name,title);
        // The listener reads ClickEvent when clicked, not when added, so assigning ClickEvent
        // later changes what a click does.
        ClickEvent = action;
        // Removing before adding keeps a single listener however often the row is refreshed, so
        // each click plays the sound and invokes ClickEvent once.
        LimitedButton_Select.onClick.RemoveAllListeners();
        LimitedButton_Select.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            ClickEvent?.Invoke();
        });
        _UpdateButtonBG(1);
    }
    
    /// <summary>
    /// 刷新滑动条
    /// </summary>
    /// <param name="titleKey">滑动条标题，就是屏幕亮度啊什么的</param>
    /// <param name="curValue">当前滑动条值</param>
    /// <param name="minValue">滑动条最小值</param>
    /// <param name="maxValue">滑动条数值</param>
    /// <param name="callback">滑动条数值改变的回调</param>
    /// <param name="scrollRect">滚动区域</param>
    /// <param name="selectedCallBack">鼠标点击滑动条的回调</param>
    /// <param name="pointEnterCallBack">鼠标进入滑动条的回调</param>
    public void FreshSlider(string titleKey, int curValue, int minValue, int maxValue, UnityEngine.Events.UnityAction<float> callback, ScrollRect scrollRect, 
        UnityEngine.Events.UnityAction<UIGameSetButtonElement> selectedCallBack, UnityEngine.Events.UnityAction<UIGameSetButtonElement> pointEnterCallBack)
    {
        // Slider mode: only the slider group is shown, and the main button has no click listener.
        SelectedCallBack = selectedCallBack;
        PointEnterCallBack = pointEnterCallBack;
        OptionSwitch_Set.gameObject.SetActive(false);
        Trans_Slider.gameObject.SetActive(true);
        _scrollRect = scrollRect;
        _sliderChangeCallback = callback;
        LimitedButton_Select.onClick.RemoveAllListeners();
        GameHelper.SetLocalization(Text_Name,titleKey);
        // The range is set before the value, so Slider clamps curValue against the new range and
        // not the previous one.
        Slider_Set.minValue = minValue;
        Slider_Set.maxValue = maxValue;
        Slider_Set.value = curValue;
        Text_SliderValue.text = curValue.ToString();
        _UpdateButtonBG(0);
    }
    
    /// <summary>
    /// 真正鼠标点击主button的回调
    /// </summary>
    public void OnSelected()
    {
        // Only forwards to the owner; any sound or focus change is left to SelectedCallBack.
        SelectedCallBack?.Invoke(this);
    }

    /// <summary>
    /// 鼠标进入真回调
    /// </summary>
    public void OnPointEnter()
    {
        // Pointer entry is ignored while the cursor is hidden, so a hidden cursor resting over a
        // row does not change which row the owner treats as entered.
        if (!Cursor.visible)
        {
            return;
        }
        PointEnterCallBack?.Invoke(this);
    }
    
    /// <summary>
    /// 改变虚框显示
    /// </summary>
    /// <param name="active">状态</param>
    public void ActiveFrame(bool active)
    {
        Trans_Frame.gameObject.SetActive(active);
    }

    /// <summary>
    /// 按钮处理滚动条，因为会妨碍滚动条的正常使用,这个4个函数的就是处理滚动条的，因为会阻挡UIParent的鼠标事件
    /// </summary>
    /// <param name="eventData">鼠标事件</param>
    public void OnButtonBeginDrag(BaseEventData eventData)
    {
        if (_scrollRect == null)
        {
            return;
        }
        // The event is cast to PointerEventData and handed to the list, so a drag that starts on
        // this row still scrolls the list.
        _scrollRect.OnBeginDrag(eventData as PointerEventData);
    }
    
    /// <summary>
    /// 按钮处理滚动条，因为会妨碍滚动条的正常使用,这个4个函数的就是处理滚动条的，因为会阻挡UIParent的鼠标事件
    /// </summary>
    /// <param name="eventData">鼠标事件</param>
    public void OnButtonEndDrag(BaseEventData eventData)
    {
        if (_scrollRect == null)
        {
            return;
        }
        _scrollRect.OnEndDrag(eventData as PointerEventData);
    }
    
    /// <summary>
    /// 按钮处理滚动条，因为会妨碍滚动条的正常使用,这个4个函数的就是处理滚动条的，因为会阻挡UIParent的鼠标事件
    /// </summary>
    /// <param name="eventData">鼠标事件</param>
    public void OnButtonScroll(BaseEventData eventData)
    {
        if (_scrollRect == null)
        {
            return;
        }
        _scrollRect.OnScroll(eventData as PointerEventData);
    }
    
    /// <summary>
    /// 按钮处理滚动条，因为会妨碍滚动条的正常使用,这个4个函数的就是处理滚动条的，因为会阻挡UIParent的鼠标事件
    /// </summary>
    /// <param name="eventData">鼠标事件</param>
    public void OnButtonDrag(BaseEventData eventData)
    {
        if (_scrollRect == null)
        {
            return;
        }
        _scrollRect.OnDrag(eventData as PointerEventData);
    }

    /// <summary>
    /// 清空
    /// </summary>
    public void Clear()
    {
        // Resets the row's input state: switch deselected, slider input off, hold timer cleared,
        // slider callback dropped and background set to 0. The selection and pointer callbacks
        // stay until the next refresh.
        OptionSwitch_Set.SetSelectState(false);
        ActiveSliderInputResponse(false);
        OnButtonUp();
        _sliderChangeCallback = null;
        _UpdateButtonBG(0);
    }
    
    /// <summary>
    /// 更新按钮数值
    /// </summary>
    /// <param name="index">图片index</param>
    private void _UpdateButtonBG(int index)
    {
        // UIImageSwitch is looked up again on the ImageSwitch_BG object; if none is found, the
        // background is left unchanged.
        var tmp = ImageSwitch_BG.GetComponent<UIImageSwitch>();
        if (tmp != null)
        {
            tmp.SetImage(index);
        }
    }

    /// <summary>
    /// 激活滑动条
    /// </summary>
    /// <param name="active">激活</param>
    public void ActiveSliderInputResponse(bool active)
    {
        // Selection lives in an InputResponseData on the slider root; if there is no such
        // component, nothing changes.
        var tmp = Trans_Slider.GetComponent<InputResponseData>();
        if (tmp != null)
        {
            tmp.IsSelected = active;
        }
    }

    /// <summary>
    /// 改变滚动条数值
    /// </summary>
    /// <param name="value">滑动条数值</param>
    public void UpdateSliderValue(float value)
    {
        // With no value label, the method returns before the callback, so the callback is not
        // invoked either.
        if(Text_SliderValue == null)
        {
            return;
        }
        Text_SliderValue.text = value.ToString();
        _sliderChangeCallback?.Invoke(value);
    }
    
    /// <summary>
    /// 滑动条减数
    /// </summary>
    public void OnSliderReduceValue()
    {
        // Each call steps by 1. The first call of a press always steps. Later calls step only once
        // the summed hold time reaches 0.5 s; at about 0.0167 s per frame that is near the 30th
        // call. From then on, every call steps.
        float curValue = Slider_Set.value;
        
        // At the minimum the method does nothing, and the hold timer does not advance.
        if (curValue > Slider_Set.minValue)
        {
            _pressTriggerTimer += Time.deltaTime;
            if(_pressTriggerTimer >= 0.5f)
            {
                _pressTriggerred = true;
            }
            if(!_triggerOnce || _pressTriggerred)
            {
                float newTemp = curValue;
                newTemp -= 1;
                Slider_Set.value = newTemp;
                Text_SliderValue.text = newTemp.ToString();
                _sliderChangeCallback?.Invoke(newTemp);
                _triggerOnce = true;
            }
        }
    }
    
    /// <summary>
    /// 滑动条加数
    /// </summary>
    public void OnSliderAddValue()
    {
        float curValue = Slider_Set.value;
        
        // Same as the reduce path, but stepping up and stopping at the maximum.
        if (curValue < Slider_Set.maxValue)
        {
            _pressTriggerTimer += Time.deltaTime;
            if (_pressTriggerTimer >= 0.5f)
            {
                _pressTriggerred = true;
            }
            if(!_triggerOnce || _pressTriggerred)
            {
                float newTemp = curValue;
                newTemp += 1;
                Slider_Set.value = newTemp;
                Text_SliderValue.text = newTemp.ToString();
                _sliderChangeCallback?.Invoke(newTemp);
                _triggerOnce = true;
            }
        }
    }

    /// <summary>
    /// 鼠标抬起，这样才切换按钮进入下一次滑动
    /// </summary>
    public void OnButtonUp()
    {
        // Must run between presses; without it _triggerOnce stays true and the next press would
        // not step until the old timer passed 0.5 s.
        _triggerOnce = false;
        _pressTriggerred = false;
        _pressTriggerTimer = 0f;
    }

    public void Awake()
    {
        // All children are found by fixed paths; Button_Left, Button_Right and Text_SwitchName sit
        // under OptionSwitch_Set, and the slider parts sit under Trans_Slider.
        ImageSwitch_BG = gameObject.transform.Find("ImageSwitch_BG").GetComponent<UIImageSwitch>();
        Trans_Frame = gameObject.transform.Find("Trans_Frame").GetComponent<Transform>();
        LimitedButton_Select = gameObject.transform.Find("LimitedButton_Select").GetComponent<LimitedButton>();
        Text_Name = gameObject.transform.Find("Text_Name").GetComponent<Text>();
        OptionSwitch_Set = gameObject.transform.Find("OptionSwitch_Set").GetComponent<UISingleOptionSwitch>();
        Button_Left = gameObject.transform.Find("OptionSwitch_Set/Button/Button_Left").GetComponent<Button>();
        Button_Right = gameObject.transform.Find("OptionSwitch_Set/Button/Button_Right").GetComponent<Button>();
        Image_01 = gameObject.transform.Find("OptionSwitch_Set/Button/Button_Right/Image_01").GetComponent<Image>();
        Text_SwitchName = gameObject.transform.Find("OptionSwitch_Set/Text_SwitchName").GetComponent<Text>();
        Trans_Slider = gameObject.transform.Find("Trans_Slider").GetComponent<Transform>();
        Slider_Set = gameObject.transform.Find("Trans_Slider/Slider_Set").GetComponent<Slider>();
        Text_SliderValue = gameObject.transform.Find("Trans_Slider/Text_SliderValue").GetComponent<Text>();
    }
}
