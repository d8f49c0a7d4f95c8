/*
 * A localized usage button that passes itself to a callback when clicked and can highlight on
 * hover. SetElement resets it, stores the index, key, arguments and callback, and then fills in
 * the text. Hover highlight works only when both pointer events and the button are enabled. Clicks
 * call the callback regardless of those flags.
 */
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class UIItemUsageButtonElement : MonoBehaviour
{
    public int Index = 0;
    public string LocKey;
    public UnityAction<UIItemUsageButtonElement> ClickCallback;
    public object[] LocArgs;
    private bool _enablePointerEvents = false;
    private bool _enableButton = false;

    public UIImageSwitch BgSwitch;
    public Text Text_UsageButton;

    /// <summary>
    /// 设置这个按钮
    /// </summary>
    /// <param name="index">按钮索引</param>
    /// <param name="buttonKey">使用方式名字key枚举</param>
    /// <param name="clickCallback">点击回调</param>
    public void SetElement(int index, string buttonKey, UnityAction<UIItemUsageButtonElement> clickCallback, params object[] args)
    {
        Reset();
        Index = index;
        //设置索引、名字
        LocKey = buttonKey;
        // When no arguments are passed, LocArgs keeps the null set by Reset, so an empty array is
        // never stored.
        if (args != null && args.Length > 0)
        {
            LocArgs = args;
        }
        //回调
        ClickCallback = clickCallback;
        GameHelper.SetLocalization(Text_UsageButton, buttonKey, args);
    }

    /// <summary>
    /// 能否进行鼠标点击交互：鼠标进入高亮、退出解除高亮、进行按下时调用回调、拖拽回调
    /// </summary>
    /// <param name="enable"></param>
    public void EnablePointerEvent(bool enable)
    {
        _enablePointerEvents = enable;
    }

    /// <summary>
    /// 选中状态变化
    /// </summary>
    /// <param name="select"></param>
    public void SetSelectState(bool select)
    {
        // Image 1 with black text means selected; image 0 with white text means not selected.
        BgSwitch.SetImage(select ? 1 : 0);

        if (select)
        {
            Text_UsageButton.color = Color.black;
        }
        else
        {
            Text_UsageButton.color = Color.white;
        }
    }

    /// <summary>
    /// Disabling halves the alpha of the background image and the text while keeping their RGB;
    /// enabling restores alpha 1. It also resets the background to image 0. If the object has no
    /// Image, neither colour changes.
    /// </summary>
    public void SetEnableState(bool enable)
    {
        _enableButton = enable;
        BgSwitch.SetImage(0);
        Image image = GetComponent<Image>();
        if (image != null)
        {
            Color imgColor = GetComponent<Image>().color;
            Color textColor = Text_UsageButton.color;
            if (enable)
            {
                image.color = new Color(imgColor.r, imgColor.g, imgColor.b, 1);
                Text_UsageButton.color = new Color(textColor.r, textColor.g, textColor.b, 1);
            }
            else
            {
                image.color = new Color(imgColor.r, imgColor.g, imgColor.b, 0.5f);
                Text_UsageButton.color = new Color(textColor.r, textColor.g, textColor.b, 0.5f);
            }
        }
    }

    /// <summary>
    /// The order matters: SetSelectState makes the text white before SetEnableState restores full
    /// alpha, so a reset button ends white and opaque. Pointer events stay off until
    /// EnablePointerEvent(true) is called.
    /// </summary>
    public void Reset()
    {
        ClickCallback = null;
        LocKey = "";
        LocArgs = null;
        _enablePointerEvents = false;
        SetSelectState(false);
        SetEnableState(true);
    }

    public void OnPointerClick(BaseEventData eventData)
    {
        //调用回调
        ClickCallback?.Invoke(this);
    }

    public void OnPointerEnter(BaseEventData eventData)
    {
        if (_enablePointerEvents && _enableButton)
        {
            SetSelectState(true);
        }
    }

    public void OnPointerExit(BaseEventData eventData)
    {
        if (_enablePointerEvents && _enableButton)
        {
            SetSelectState(false);
        }
    }

    /// <summary>
    /// Only the text is found here. BgSwitch must be assigned in the inspector, because Reset and
    /// SetSelectState use it.
    /// </summary>
    public void Awake()
    {
        Text_UsageButton = this.gameObject.transform.Find("Text_UsageButton").GetComponent<Text>();
    }
}
