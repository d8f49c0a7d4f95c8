/*
 * Shows one extra role attribute (HP, MP or SAN) as a slider with current and maximum values, an
 * icon and, for HP and SAN, a state label. SetExtraAttrElement fills the view and then records the
 * attribute and its states in private fields. The pointer-enter handlers read those fields to open
 * the shared detailed tip panel, and the exit handler closes it. Awake binds every child by path
 * and must run before any setter.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICharacterExtraAttrElement : MonoBehaviour
{
    /// <summary>
    /// Last shown attribute and states. Each set call resets them to None first and writes them
    /// only after the view is filled, so both tooltips stay off while the type is None.
    /// </summary>
    private ERoleExtraAttribute _extraAttr;
    private ELifeState  _lifeState;
    private ESanState _sanState;

    /// <summary>
    /// Added to the anchor image's position so the tooltip opens 10 units up by default; it can be
    /// edited in the inspector.
    /// </summary>
    [SerializeField]
    private Vector3 _tipOffset = new Vector3(0, 10, 0);
    
    public Transform Trans_Slider;
    public Image     Image_SliderBackground;
    public Image     Image_SliderFill;
    public Transform Trans_Frame;
    
    public Transform Trans_ExtraAttrInfo;
    public Transform Trans_ValueInfo;
    public Text      Text_ExtraAttrName;
    public Image     Image_ExtraAttrIcon;
    public Transform Trans_ExtraAttrValue;
    public Text      Text_CurValue;
    public Text      Text_MaxValue;
    public Image     Image_ExtraAttrInfo;
    public Transform Trans_StateInfo;
    public Text      Text_StateInfo;
    public Image     Image_StateInfo;

    public void SetExtraAttrElement(ERoleExtraAttribute extraAttrType, 
        int curValue, 
        int maxValue, 
        ELifeState lifeState = ELifeState.Healthy, 
        ESanState sanState = ESanState.None)
    {
        // Because the fields are cleared first, a call with None leaves the earlier text and
        // sprites on screen but turns off both tooltips.
        _extraAttr = ERoleExtraAttribute.None;
        _lifeState = ELifeState.None;
        _sanState = ESanState.None;
        
        if (extraAttrType == ERoleExtraAttribute.None)
        {
            return;
        }
        
        GameHelper.SetLocalization(Text_ExtraAttrName, extraAttrType.GetLocalizationKeyData());

        UIImageSwitch imageSwitchSliderBackground = Image_SliderBackground.GetComponent<UIImageSwitch>();
        UIImageSwitch imageSwitchSliderFill = Image_SliderFill.GetComponent<UIImageSwitch>();
        UIImageSwitch imageSwitchExtraAttrIcon = Image_ExtraAttrIcon.GetComponent<UIImageSwitch>();
        
        // The sprite swap runs only when all three images carry a UIImageSwitch. Otherwise the
        // values and text still update.
        if (imageSwitchSliderBackground != null && imageSwitchSliderFill != null &&
            imageSwitchExtraAttrIcon != null)
        {
            // For all three images, HP uses index 0 and MP uses index 1. SAN uses index 2 for the
            // icon and the background.
            switch (extraAttrType)
            {
                case ERoleExtraAttribute.CurrentHp:
                    imageSwitchExtraAttrIcon.SetImage(0);
                    imageSwitchSliderBackground.SetImage(0);
                    imageSwitchSliderFill.SetImage(0);
                    break;
                case ERoleExtraAttribute.CurrentMp:
                    imageSwitchExtraAttrIcon.SetImage(1);
                    imageSwitchSliderBackground.SetImage(1);
                    imageSwitchSliderFill.SetImage(1);
                    break;
                case ERoleExtraAttribute.CurrentSan:
                    imageSwitchExtraAttrIcon.SetImage(2);
                    imageSwitchSliderBackground.SetImage(2);
                    // The SAN fill depends on sanState: Full uses 2, None 3, Weak 4 and Collapse
                    // 5. Any other state leaves the fill's previous image.
                    if (sanState == ESanState.Full)
                    {
                        imageSwitchSliderFill.SetImage(2);
                    }
                    else if (sanState == ESanState.None)
                    {
                        imageSwitchSliderFill.SetImage(3);
                    }
                    else if (sanState == ESanState.Weak)
                    {
                        imageSwitchSliderFill.SetImage(4);
                    }
                    else if (sanState == ESanState.Collapse)
                    {
                        imageSwitchSliderFill.SetImage(5);
                    }
                    break;
            }
        }
        
        _FreshSliderShow(curValue, maxValue);
        
        Text_CurValue.text = curValue.ToString();
        Text_MaxValue.text = maxValue.ToString();
        
        // The state row is visible only for HP and SAN, and its label is the name of the life
        // state or sanity state.
        Trans_StateInfo.gameObject.SetActive(extraAttrType == ERoleExtraAttribute.CurrentHp ||extraAttrType == ERoleExtraAttribute.CurrentSan);
        
        if (extraAttrType == ERoleExtraAttribute.CurrentHp)
        {
            GameHelper.SetLocalization(Text_StateInfo, lifeState.GetName());
        }
        else if (extraAttrType == ERoleExtraAttribute.CurrentSan)
        {
            GameHelper.SetLocalization(Text_StateInfo, sanState.GetName());
        }
        _extraAttr = extraAttrType;
        _lifeState = lifeState;
        _sanState = sanState;
    }
    
    /// <summary>
    /// Sets the slider to curValue over maxValue as a float; for example, 30 and 60 give 0.5.
    /// Nothing happens when Trans_Slider has no Slider. A maxValue of 0 gives a float infinity or
    /// NaN, not an exception.
    /// </summary>
    private void _FreshSliderShow(int curValue, int maxValue)
    {
        var slider = Trans_Slider.GetComponent<Slider>();
        if (slider != null)
        {
            slider.value = (float)curValue / (float)maxValue;
        }
    }

    /// <summary>
    /// Opens the attribute's description tip at the info image, but only after a set call with a
    /// real attribute.
    /// </summary>
    public void OnExtraAttrPointerEnter(UnityEngine.EventSystems.BaseEventData data)
    {
        if (_extraAttr != ERoleExtraAttribute.None)
        {
            PrefabSingleton<UIDetailedTipPanel>.Instance.Open(_extraAttr.GetDes(), Image_ExtraAttrInfo.transform.position + _tipOffset, _extraAttr.GetLocalization(), ETipAlignmentType.TopCenter);
        }
    }

    /// <summary>
    /// HP shows a tip only when a life state other than None is stored, while SAN shows its state
    /// tip even for None.
    /// </summary>
    public void OnStateInfoPointerEnter(UnityEngine.EventSystems.BaseEventData data)
    {
        if (_extraAttr == ERoleExtraAttribute.CurrentHp && _lifeState != ELifeState.None)
        {
            PrefabSingleton<UIDetailedTipPanel>.Instance.Open(_lifeState.GetDesc(), Image_StateInfo.transform.position + _tipOffset, _lifeState.GetName(), ETipAlignmentType.TopCenter);
        }

        if (_extraAttr == ERoleExtraAttribute.CurrentSan)
        {
            PrefabSingleton<UIDetailedTipPanel>.Instance.Open(_sanState.GetDesc(), Image_StateInfo.transform.position + _tipOffset, _sanState.GetName(), ETipAlignmentType.TopCenter);
        }
    }

    /// <summary>
    /// Closes the shared tip panel when the pointer leaves either hover area.
    /// </summary>
    public void OnPointerExit(UnityEngine.EventSystems.BaseEventData data)
    {
        PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
    }

    /// <summary>
    /// Binds every child by a fixed path; the fill image sits under the slider's Fill Area child. A
    /// missing child makes Awake throw.
    /// </summary>
    public void Awake()
    {
        var tld = gameObject;
        Trans_Slider = tld.transform.Find("Trans_Slider").GetComponent<Transform>();
        Image_SliderBackground = tld.transform.Find("Trans_Slider/Image_SliderBackground").GetComponent<Image>();
        Image_SliderFill = tld.transform.Find("Trans_Slider/Fill Area/Image_SliderFill").GetComponent<Image>();
        Trans_Frame = tld.transform.Find("Trans_Slider/Trans_Frame").GetComponent<Transform>();
        Trans_ExtraAttrInfo = tld.transform.Find("Trans_ExtraAttrInfo").GetComponent<Transform>();
        Trans_ValueInfo = tld.transform.Find("Trans_ExtraAttrInfo/Trans_ValueInfo").GetComponent<Transform>();
        Text_ExtraAttrName = tld.transform.Find("Trans_ExtraAttrInfo/Trans_ValueInfo/Text_ExtraAttrName").GetComponent<Text>();
        Image_ExtraAttrIcon = tld.transform.Find("Trans_ExtraAttrInfo/Trans_ValueInfo/Image_ExtraAttrIcon").GetComponent<Image>();
        Trans_ExtraAttrValue = tld.transform.Find("Trans_ExtraAttrInfo/Trans_ValueInfo/Trans_ExtraAttrValue").GetComponent<Transform>();
        Text_CurValue = tld.transform.Find("Trans_ExtraAttrInfo/Trans_ValueInfo/Trans_ExtraAttrValue/Text_CurValue").GetComponent<Text>();
        Text_MaxValue = tld.transform.Find("Trans_ExtraAttrInfo/Trans_ValueInfo/Trans_ExtraAttrValue/Text_MaxValue").GetComponent<Text>();
        Image_ExtraAttrInfo = tld.transform.Find("Trans_ExtraAttrInfo/Trans_ValueInfo/Trans_ExtraAttrValue/Image_ExtraAttrInfo").GetComponent<Image>();
        Trans_StateInfo = tld.transform.Find("Trans_ExtraAttrInfo/Trans_StateInfo").GetComponent<Transform>();
        Text_StateInfo = tld.transform.Find("Trans_ExtraAttrInfo/Trans_StateInfo/Text_StateInfo").GetComponent<Text>();
        Image_StateInfo = tld.transform.Find("Trans_ExtraAttrInfo/Trans_StateInfo/Image_StateInfo").GetComponent<Image>();
    }
}
