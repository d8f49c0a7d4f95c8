/*
 * Drives one attribute row of the character-creation screen: a stepped LimitedSlider picks a value
 * between a minimum and maximum, the value is drawn as two digit images, and a derived figure is
 * shown either as a bar (CON, POW, INT) or as a text line (DEX, STR). Awake looks up every child
 * widget by fixed path, and Start routes slider changes to OnAttrChange. Fresh must run before any
 * slider change, because it sets _minValue, _maxValue and _unitValue, which SetPoint clamps and
 * divides by. OnAttrChange asks UICreateCharacterPanel for the point change, may play a throttled
 * click sound, and then applies the change through SetPoint, which refreshes the digits, the
 * slider position and the derived figure.
 */
using Cysharp.Threading.Tasks;
using MOD;
using UnityEngine;
using UnityEngine.UI;

public class UIAttrPointDistributElement : MonoBehaviour
{
    public int AttrValue;
    public int ExtraValue;

    public GlobalRoleAttrData Data;

    public ERoleExtraAttribute ExtraAttribute;
    
    //基础属性面板
    public Transform Trans_Title;
    public Image     Image_Title;
    public Text      Text_Title;

    //可变扩展属性特有面板
    public Transform     Trans_Variable;
    public Transform     Trans_VariableValue;
    public Text          Text_VariableTitle;

    
    /// <summary>
    ///进度条数值 <br />
    ///例如 生命值
    /// </summary>
    public Slider Slider_VariableValue;
    /// <summary>
    /// 血条状态图像切换
    /// </summary>
    public UIImageSwitch ImageSwitch_Value;

    public Text Text_VariableValue;
    public Text Text_Max;

    //常量扩展 属性特有面板
    public Transform Trans_Constant;
    public Text      Text_Constant;

    //公共
    public Image Image_Select;


    public float SoundIntervalTime=0.1f;
    public LimitedSlider LimitedSlider_Attr;

    private void Start()
    {
        // Clearing listeners first ensures a repeated Start cannot register OnAttrChange twice,
        // which would apply each change twice.
        LimitedSlider_Attr.onValueChanged.RemoveAllListeners();
        LimitedSlider_Attr.onValueChanged.AddListener(o =>
        {
            OnAttrChange();
        });
    }

    int _minValue, _maxValue, _unitValue,_maxExtraValue;

    /// <summary>
    /// 刷新每一个属性的界面 
    /// </summary>
    /// <param name="data"></param>
    /// <param name="min"></param>
    /// <param name="max"></param>
    /// <param name="deleta"></param>
    public async void Fresh(GlobalRoleAttrData data, int min, int max, int deleta)
    {
        if (data == null)
        {
            return;
        }

        _minValue = min;
        _maxValue = max;
        _unitValue = deleta;
        
        // The slider works in step counts rather than attribute points: min 20, max 90, deleta 5
        // gives 14 steps. Integer division drops any remainder, and a deleta of 0 throws.
        LimitedSlider_Attr.maxValue = (_maxValue-_minValue)/_unitValue;
        LimitedSlider_Attr.wholeNumbers = true;

        AttrValue = min;
        Data = data;

        // This must follow the assignment of _maxValue, because the maximum bar figure is derived
        // from it.
        _FreshBaseAttr();

        ActiveFrame(false);

        GameHelper.SetLocalization(Text_Title, Data.Name);
        
                /*
                 * 使用异步加载图集加载图标
                 */
                Sprite loadSpr=null;
                // When the load yields no sprite, the icon Image is disabled so that no empty
                // image is drawn.
                await ResourceLibraryHelper.GetResLoad(data.IconPathReference,o=>loadSpr=o);
                Image_Title.enabled = loadSpr != null;
                Image_Title.sprite = loadSpr;
        
        
    }

    /// <summary>
    /// 通知
    /// </summary>
    public void OnAttrChange()
    {
        // The panel computes how many points to apply from this element's state. A sound plays
        // only when that change is nonzero and more than SoundIntervalTime seconds have passed
        // since the last sound; the previous sound is stopped first so dragged sliders do not
        // stack clicks.
        int deltaScore=PrefabSingleton<UICreateCharacterPanel>.Instance.OnAttrChange(this);
        if (Time.time - _curCacheTime>SoundIntervalTime)
        {
            if (deltaScore!=0)
            {
                _curCacheTime = Time.time;
                PrefabSingleton<AudioManager>.Instance
                    .StopSound(_soundHandle);
                
                // The handle arrives through the callback and is kept so that the next change can
                // stop this sound.
                PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig
                    .Instance.SoundFxCfg.NormalButton, false, null, o =>
                {
                    _soundHandle = o;
                });
            }
            
        }
        
        // SetPoint runs even when the change is 0, which snaps the slider back to the step
        // matching the clamped AttrValue.
        SetPoint(deltaScore);
    }

    float _curCacheTime = 0;
    uint _soundHandle = 0;

    /// <summary>
    /// 设置点数
    /// </summary>
    /// <param name="value"></param>
    public void SetPoint(int value)
    {
        //赋值
        AttrValue += value;
        // The clamp keeps AttrValue inside the range set by Fresh, whatever change the panel
        // returns.
        AttrValue = Mathf.Clamp(AttrValue, _minValue, _maxValue);
        FreshPoint(AttrValue);
        // The value converts back to a step index: AttrValue 35, min 20, unit 5 gives 3.
        // Trans_Value is shown only when AttrValue is not a multiple of twice the unit, so with
        // unit 5 it shows at 35 and hides at 40; the test uses the absolute value, not the offset
        // from min.
        int sliderValue = (AttrValue - _minValue) / _unitValue;

        //根据点数确定刻度的隐藏和显示
        Trans_Value.gameObject.SetActive(AttrValue % (2 * _unitValue) != 0);

        // Setting the value without notification keeps onValueChanged, and with it OnAttrChange,
        // from firing again from inside SetPoint.
        LimitedSlider_Attr.SetValueWithoutNotify(sliderValue);
        //更新显示值
        _FreshCurrentValue();
        
    }

    /// <summary>
    /// 刷新显示值
    /// </summary>
    /// <param name="point"></param>
    void FreshPoint(int point)
    {
        // The value splits into two decimal digits: 47 gives bit 7 and ten 4. Values of 100 or
        // more give a ten index of 10 or higher.
        int bit = point % 10;
        int ten = point / 10;

        ImageSwitch_Bit.SetImage(bit);
        ImageSwitch_Ten.SetImage(ten);
    }

    #region AttrDataPointDistributView 实现

    /// <summary>
    /// 设置基础的血蓝等数据
    /// </summary>
    private void _FreshBaseAttr()
    {
        if (Data == null)
        {
            return;
        }

        // Data.Id is cast directly to EHeroAttribute, so ids must line up with that enum.
        EHeroAttribute type = (EHeroAttribute)(Data.Id);

        // DEX and STR use the constant text panel; every other type uses the bar panel. Exactly
        // one of the two is active.
        Trans_Constant.gameObject.SetActive(type == EHeroAttribute.DEX
                                            || type == EHeroAttribute.STR);
        Trans_Variable.gameObject.SetActive(type != EHeroAttribute.DEX
                                            && type != EHeroAttribute.STR);

        string variableType = "";

        // Types other than CON, POW and INT keep the _maxExtraValue and ExtraAttribute left over
        // from an earlier call.
        switch (type)
        {
            case EHeroAttribute.CON:
            {
                ImageSwitch_Value.SetImage(0); //血
                variableType = "生命值";
                // For example, max 90 with HpCalculationRatio 0.5 gives a bar maximum of 45,
                // rounded up by CeilToInt.
                _maxExtraValue = Mathf.CeilToInt(_maxValue * BattleConfig.Instance.HpCalculationRatio);
                ExtraAttribute = ERoleExtraAttribute.CurrentHp;
                break;
            }
            case EHeroAttribute.POW:
            {
                ImageSwitch_Value.SetImage(1); //精神
                variableType = "精神值";
                // POW uses the attribute maximum unchanged as the bar maximum.
                _maxExtraValue = Mathf.CeilToInt(_maxValue);
                ExtraAttribute = ERoleExtraAttribute.CurrentSan;
                break;
            }
            case EHeroAttribute.INT:
            {
                ImageSwitch_Value.SetImage(2); //蓝
                variableType = "魔法值";
                _maxExtraValue = Mathf.CeilToInt(_maxValue * BattleConfig.Instance.MpCalculationRatio);
                ExtraAttribute = ERoleExtraAttribute.CurrentMp;
                break;
            }
        }

        //显示最大值
        Text_Max.text = _maxExtraValue.ToString();

        // variableType is passed as a localization key, so these literals must exist in the
        // localization data.
        GameHelper.SetLocalization(Text_VariableTitle, variableType);
    }


    /// <summary>
    /// 刷新当前显示值
    /// </summary>
    private void _FreshCurrentValue()
    {
        if (Data == null)
        {
            return;
        }

        GlobalRoleAttrData self = Data;
        int value = 0;

        string constType = "";

        EHeroAttribute type = (EHeroAttribute)(self.Id);
        switch (type)
        {
            case EHeroAttribute.CON:
            {
                // The current bar figure uses the same ratio as _FreshBaseAttr, so at AttrValue ==
                // _maxValue the bar reaches 1.
                value = Mathf.CeilToInt(AttrValue * BattleConfig.Instance.HpCalculationRatio);
                break;
            }
            case EHeroAttribute.POW:
            {
                value = Mathf.CeilToInt(AttrValue);
                break;
            }
            case EHeroAttribute.INT:
            {
                value = Mathf.CeilToInt(AttrValue * BattleConfig.Instance.MpCalculationRatio);
                break;
            }
            case EHeroAttribute.DEX:
            {
                constType = "闪避:";
                // Integer division rounds down, so DEX 35 shows 17.
                value = AttrValue / 2;
                break;
            }
            case EHeroAttribute.STR:
            {
                constType = "徒手伤害:";
                // STR keeps value 0; its displayed text comes from CreateRoleData.GetAddDamage
                // using the raw AttrValue.
                value = 0;
                break;
            }                
        }

        //进度条值
        if (type != EHeroAttribute.STR && type != EHeroAttribute.DEX)
        {
            // The bar fill is a fraction of the maximum: AttrValue 60 with ratio 0.5 gives 30, and
            // 30 / 45 ≈ 0.67.
            Slider_VariableValue.value = value / (float)_maxExtraValue;
            Text_VariableValue.text = value + "/" + value;
        }
        else
        {
            string valueLocal = "";
        
            if (type==EHeroAttribute.STR)
            {
                valueLocal = PrefabSingleton<UICreateCharacterPanel>.Instance.CreateRoleData.GetAddDamage(AttrValue);
            }

            if (type==EHeroAttribute.DEX)
            {
                valueLocal = value.ToString();
            }
            GameHelper.SetLocalization(Text_Constant, constType,valueLocal);
        }
        // The public field holds the derived figure from this refresh, which is 0 for STR.
        ExtraValue = value;

    }
    #endregion

    /// <summary>
    /// Selection goes through the panel's ActiveAttrElementSelect, so the panel decides which row
    /// shows its frame.
    /// </summary>
    public void OnSelect()
    {
        OnPointEnter();
    }
    
    public void DeSelect()
    {
        ActiveFrame(false);
    }

    public void OnPointEnter()
    {
        PrefabSingleton<UICreateCharacterPanel>.Instance.ActiveAttrElementSelect(this);
    }

    public void ActiveFrame(bool selected)
    {
        Image_Select.gameObject.SetActive(selected);
    }

    /// <summary>
    /// Each lookup uses a fixed hierarchy path, so renaming or moving a child makes Find return
    /// null and the GetComponent call throw. Because Awake runs before Start, LimitedSlider_Attr is
    /// set by the time Start adds its listener.
    /// </summary>
    public void Awake()
    {
      Trans_Title = this.gameObject.transform.Find("BG/Trans_Title").GetComponent<Transform>();
      Image_Title = this.gameObject.transform.Find("BG/Trans_Title/Image_Title").GetComponent<Image>();
      Text_Title = this.gameObject.transform.Find("BG/Trans_Title/Text_Title").GetComponent<Text>();
      Trans_Variable = this.gameObject.transform.Find("BG/Trans_Variable").GetComponent<Transform>();
      Trans_VariableValue = this.gameObject.transform.Find("BG/Trans_Variable/Trans_VariableValue").GetComponent<Transform>();
      Text_VariableTitle = this.gameObject.transform.Find("BG/Trans_Variable/Trans_VariableValue/Text_VariableTitle").GetComponent<Text>();
      Slider_VariableValue = this.gameObject.transform.Find("BG/Trans_Variable/Trans_VariableValue/Slider_VariableValue").GetComponent<Slider>();
      ImageSwitch_Value = this.gameObject.transform.Find("BG/Trans_Variable/Trans_VariableValue/Slider_VariableValue/Fill Area/ImageSwitch_Value").GetComponent<UIImageSwitch>();
      Text_VariableValue = this.gameObject.transform.Find("BG/Trans_Variable/Trans_VariableValue/Text_VariableValue").GetComponent<Text>();
      Text_Max = this.gameObject.transform.Find("BG/Trans_Variable/Trans_VariableValue/Max/Text_Max").GetComponent<Text>();
      Trans_Constant = this.gameObject.transform.Find("BG/Trans_Constant").GetComponent<Transform>();
      Text_Constant = this.gameObject.transform.Find("BG/Trans_Constant/BG/Constant/Text_Constant").GetComponent<Text>();
      Image_Select = this.gameObject.transform.Find("BG/Image_Select").GetComponent<Image>();
      LimitedSlider_Attr = this.gameObject.transform.Find("LimitedSlider_Attr").GetComponent<LimitedSlider>();
      Trans_Value = this.gameObject.transform.Find("LimitedSlider_Attr/Handle Slide Area/Handle/Trans_Value").GetComponent<Transform>();
      ImageSwitch_Ten = this.gameObject.transform.Find("LimitedSlider_Attr/Handle Slide Area/Handle/Trans_Value/ImageSwitch_Ten").GetComponent<UIImageSwitch>();
      ImageSwitch_Bit = this.gameObject.transform.Find("LimitedSlider_Attr/Handle Slide Area/Handle/Trans_Value/ImageSwitch_Bit").GetComponent<UIImageSwitch>();
    }
    /// <summary>
    /// These digit images and Trans_Value belong to the slider handle and are assigned in Awake
    /// like the fields above.
    /// </summary>
    public UIImageSwitch ImageSwitch_Bit;
    public UIImageSwitch ImageSwitch_Ten;
    public Transform Trans_Value;
}
