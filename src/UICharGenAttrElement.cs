/*
 * Drives one attribute row of the character generator: a slider sets the attribute's points, and
 * the row shows the stat derived from them. Fresh binds the row to a data record and the caller's
 * callbacks, loads the icon, then wires the slider. Each slider move goes through OnValueChange,
 * which turns the slider step into a point delta, and then _OnValueChange, which asks ValueChange
 * how much is really applied, adds that to Data.Value and redraws the digits, slider and stat
 * texts. The minimum, step and maximum point values all come from the shared PeripheralFactory
 * data. Hover and selection report the attribute and its extra-attribute list through ActiveInfo.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Serialization;

public class UICharGenAttrElement : MonoBehaviour
{
    public Image Image_Select;
    public Transform Trans_Title;
    public Image Image_Title;
    public Text Text_Title;
    public Transform Trans_Normal;
    public Text Text_InfoName;
    public UIImageSwitch ImageSwitch_info;

    public Text Text_Current;

    public Text Text_Max;
    public Transform Trans_Other;
    public Text Text_OtherInfoName;
    public Text Text_OtherValue;
    public Text Text_AdditionalInfoName;
    public Text Text_AdditionalValue;


    public LimitedSlider LimitedSlider_Attr;
    public Transform Trans_Value;
    public UIImageSwitch ImageSwitch_Ten;
    public UIImageSwitch ImageSwitch_Bit;

    /// <summary>
    /// The record this row edits; _OnValueChange writes the applied delta straight into its Value.
    /// </summary>
    public MOD.CharacterTemplateAttrData Data;
    /// <summary>
    /// Rebuilt by FreashDataExtraAttrs and passed by reference to ActiveInfo, so it is cleared and
    /// refilled in place when the row is rebound.
    /// </summary>
    public System.Collections.Generic.List<ERoleExtraAttribute> DataExtraAttrs = null;

    /// <summary>
    /// Takes the requested point delta and returns the delta actually applied, which can be 0 to
    /// refuse the change.
    /// </summary>
    public Func<int, int> ValueChange;
    public UnityAction AfterChangeCallback;
    public UnityAction<bool, EHeroAttribute, List<ERoleExtraAttribute>> ActiveInfo;
    
    /// <summary>
    /// Minimum number of seconds between slider click sounds; _curCacheTime holds the Time.time of
    /// the last sound played.
    /// </summary>
    public float SoundIntervalTime = 0.1f;
    private float _curCacheTime = 0;

    /// <summary>
    /// Handle of the last click sound, set by the PlaySound callback so that the next play can stop
    /// it first.
    /// </summary>
    private uint _soundHandle;

    /// <summary>
    /// This is async void: everything after the icon await (callbacks, slider wiring, texts,
    /// ActiveInfo) runs only once the load finishes, so until then the row still uses whatever
    /// callbacks it had before.
    /// </summary>
    public async void Fresh(MOD.CharacterTemplateAttrData data, Func<int, int> func, UnityAction afterChangCallBack,
        UnityAction<bool, EHeroAttribute, List<ERoleExtraAttribute>> activeCallBack, bool isNormal = false)
    {
        Data = data;
        // The extra attributes depend only on Data.Attr, so they are rebuilt first from the new
        // record.
        FreashDataExtraAttrs();

        var attrData = BattleHelper.GetAttrIcon(Data.Attr);

        Sprite iconSprite = null;
        await ResourceLibraryHelper.GetResLoad(attrData.IconPathReference,
            o => { iconSprite = o; });
        
        
        Image_Title.sprite = iconSprite;
        GameHelper.SetLocalization(Text_Title, BattleHelper.GetLocalization(data.Attr, false));

        ValueChange = func;
        AfterChangeCallback = afterChangCallBack;

        // Sets the slider position before the listener is attached; _RefreshSlider uses
        // SetValueWithoutNotify, so no change is reported.
        _RefreshSlider();

        // Clearing first keeps repeated Fresh calls from stacking listeners, which would apply
        // each slider move several times.
        LimitedSlider_Attr.onValueChanged.RemoveAllListeners();
        LimitedSlider_Attr.onValueChanged.AddListener(o =>
        {
            OnValueChange((int)o);
        });

        FreshPoint(Data.Value);
        // The Normal panel holds the texts that FreshExaAttrValue fills for INT, POW and CON; the
        // Other panel holds the texts it fills for STR and DEX.
        Trans_Normal.gameObject.SetActive(isNormal);
        Trans_Other.gameObject.SetActive(!isNormal);
        
        // Only DEX shows the additional line, which holds the speed value.
        Text_AdditionalInfoName.gameObject.SetActive(Data.Attr==EHeroAttribute.DEX);
        // The number on the slider handle is shown only when the value is not a multiple of twice
        // the step; with a step of 5, a value of 45 shows it and 40 hides it.
        Trans_Value.gameObject.SetActive(Data.Value % (2 * Singleton<ResManager>.Instance.PeripheralFactory.Data.AttrElementPoint)!=0);

        // Each localization key is also its own fallback text; an attribute not listed here keeps
        // the label's previous text.
        switch (Data.Attr)
        {
            case EHeroAttribute.INT:
                GameHelper.SetLocalization(Text_InfoName, new LocalizationGlobalKeyData()
                    { TarKey = "魔法值", InputText = "魔法值" });
                break;
            case EHeroAttribute.POW:
                GameHelper.SetLocalization(Text_InfoName, new LocalizationGlobalKeyData()
                    { TarKey = "精神值", InputText = "精神值" });

                break;
            case EHeroAttribute.CON:
                GameHelper.SetLocalization(Text_InfoName, new LocalizationGlobalKeyData()
                    { TarKey = "生命值", InputText = "生命值" });
                
                break;
            case EHeroAttribute.STR:
                GameHelper.SetLocalization(Text_OtherInfoName, new LocalizationGlobalKeyData()
                    { TarKey = "伤害加成", InputText = "伤害加成" });
                break;
            case EHeroAttribute.DEX:
                GameHelper.SetLocalization(Text_OtherInfoName, new LocalizationGlobalKeyData()
                    { TarKey = "闪避", InputText = "闪避" });

                GameHelper.SetLocalization(Text_AdditionalInfoName, new LocalizationGlobalKeyData()
                    { TarKey = "速度", InputText = "速度" });

                break;
        }

        FreshExaAttrValue();
        ActiveInfo = activeCallBack;
    }


    /// <summary>
    /// Converts a slider step into a delta from the current value: step × AttrElementPoint +
    /// AttrMinPoint − Data.Value. With a step of 5, a minimum of 15, a current value of 40 and the
    /// slider moved to 6, the delta is 6×5+15−40 = 5.
    /// </summary>
    public void OnValueChange(int sliderValue)
    {
        var addValue = sliderValue * Singleton<ResManager>.Instance.PeripheralFactory.Data.AttrElementPoint +
                       Singleton<ResManager>.Instance.PeripheralFactory.Data.AttrMinPoint - Data.Value;
        _OnValueChange(addValue);
    }

    public void _OnValueChange(int addValue)
    {
        // The caller may clamp or refuse the request; only the amount it returns is applied below.
        var reallyAdd = ValueChange(addValue);
        if (reallyAdd != 0)
        {
            // The sound is throttled: it plays only if more than SoundIntervalTime has passed
            // since the last one, and the previous sound is stopped first so that fast drags do
            // not overlap.
            if ((Time.time - _curCacheTime) > SoundIntervalTime)
            {
                _curCacheTime = Time.time;
                PrefabSingleton<AudioManager>.Instance.StopSound(_soundHandle);
                PrefabSingleton<AudioManager>.Instance.PlaySound(
                    BattleConfig.Instance.SoundFxCfg.NormalButton, false, null,
                    o => { _soundHandle = o; });
            }
        }

        Data.Value += reallyAdd;
        // Runs after Data.Value is updated, so the caller sees the new value.
        AfterChangeCallback?.Invoke();


        FreshPoint(Data.Value);

        // Snaps the slider back to the applied value, so a clamped change pulls the handle back
        // without firing OnValueChange again.
        _RefreshSlider();

        FreshExaAttrValue();
    }

    /// <summary>
    /// Recomputes the displayed stat from Data.Value. INT and CON scale the points by the Mp or Hp
    /// ratio and round up, while POW uses the points directly; the bar fill is the current figure
    /// divided by the same figure computed from AttrMaxPoint.
    /// </summary>
    public void FreshExaAttrValue()
    {
        var maxPoint = Singleton<ResManager>.Instance.PeripheralFactory.Data.AttrMaxPoint;
        switch (Data.Attr)
        {
            case EHeroAttribute.INT:
                var curMpCou = Mathf.CeilToInt(Data.Value * BattleConfig.Instance.MpCalculationRatio);
                // Current and maximum are shown as the same number. For example, 50 points at a
                // ratio of 0.2 gives 10/10, with a bar fill of 10/18 if AttrMaxPoint is 90.
                Text_Current.text = $"{curMpCou}/{curMpCou}";
                var maxMpCou = Mathf.CeilToInt(maxPoint * BattleConfig.Instance.MpCalculationRatio);
                Text_Max.text = maxMpCou.ToString();

                ImageSwitch_info.SetImage(1);
                ImageSwitch_info.TargetImage.fillAmount = (float)curMpCou / maxMpCou;

                break;
            case EHeroAttribute.POW:
                var curSanCou = Mathf.CeilToInt(Data.Value);
                Text_Current.text = $"{curSanCou}/{curSanCou}";
                var maxSanCou = Mathf.CeilToInt(maxPoint);
                Text_Max.text = maxSanCou.ToString();
                ImageSwitch_info.SetImage(2);
                ImageSwitch_info.TargetImage.fillAmount = (float)curSanCou / maxSanCou;

                break;
            case EHeroAttribute.CON:
                var curHpCou = Mathf.CeilToInt(Data.Value * BattleConfig.Instance.HpCalculationRatio);
                Text_Current.text = $"{curHpCou}/{curHpCou}";
                var maxHpCou = Mathf.CeilToInt(maxPoint * BattleConfig.Instance.HpCalculationRatio);
                Text_Max.text = maxHpCou.ToString();
                ImageSwitch_info.SetImage(0);
                ImageSwitch_info.TargetImage.fillAmount = (float)curHpCou / maxHpCou;

                break;
            case EHeroAttribute.STR:
                Text_OtherValue.text = GetAddDamage(Data.Value);
                break;
            case EHeroAttribute.DEX:
                // Dodge is half the points using integer division (55 gives 27); speed is the
                // points unchanged.
                Text_OtherValue.text = (Data.Value / 2).ToString();
                var spd = Data.Value;
                Text_AdditionalValue.text = spd.ToString();
                break;
        }
    }
    
    /// <summary>
    /// Strength below 30 gives "0". Otherwise the upper bound is ceil(str/20), so 45 gives 2.25 → 3
    /// and the text "1-3".
    /// </summary>
    public string GetAddDamage(int str)
    {
        string damage = "";
        if (str < 30)
        {
            damage = "0";
        }
        else
        {
            var xNum = Math.Ceiling(str / 20f);
            if (xNum == 1)
            {
                damage = "1";
            }
            else
            {
                damage = $"1-{xNum}";
            }
        }

        return damage;
    }

    /// <summary>
    /// The inverse of OnValueChange's mapping: (value − AttrMinPoint) / AttrElementPoint with
    /// integer division, so 45 with a minimum of 15 and a step of 5 maps to step 6.
    /// </summary>
    private void _RefreshSlider()
    {
        var sliderValue = (Data.Value - Singleton<ResManager>.Instance.PeripheralFactory.Data.AttrMinPoint) /
                          Singleton<ResManager>.Instance.PeripheralFactory.Data.AttrElementPoint;
        Trans_Value.gameObject.SetActive(Data.Value % (2 * Singleton<ResManager>.Instance.PeripheralFactory.Data.AttrElementPoint)!=0);

        LimitedSlider_Attr.SetValueWithoutNotify(sliderValue);
    }

    /// <summary>
    /// Splits the point value into two digit sprites: 47 sets the ones switch to 7 and the tens
    /// switch to 4.
    /// </summary>
    private void FreshPoint(int point)
    {
        var ge = point % 10;
        var ten = point / 10;

        ImageSwitch_Bit.SetImage(ge);
        ImageSwitch_Ten.SetImage(ten);
    }

    /// <summary>
    /// Lists the extra attributes tied to Data.Attr. DEX gets two, and any attribute not in the
    /// switch leaves the list empty. It reuses the existing list, so references already passed to
    /// ActiveInfo see the new contents.
    /// </summary>
    public void FreashDataExtraAttrs()
    {
        if (DataExtraAttrs != null)
        {
            DataExtraAttrs.Clear();
        }
        else
        {
            DataExtraAttrs = new List<ERoleExtraAttribute>();
        }

        switch (Data.Attr)
        {
            case EHeroAttribute.CON:
                DataExtraAttrs.Add(ERoleExtraAttribute.CurrentHp);
                break;
            case EHeroAttribute.STR:
                DataExtraAttrs.Add(ERoleExtraAttribute.AddDamage);
                break;
            case EHeroAttribute.DEX:
                DataExtraAttrs.Add(ERoleExtraAttribute.Dodge);
                DataExtraAttrs.Add(ERoleExtraAttribute.Speed);
                break;

            case EHeroAttribute.INT:
                DataExtraAttrs.Add(ERoleExtraAttribute.CurrentMp);
                break;
            case EHeroAttribute.POW:
                DataExtraAttrs.Add(ERoleExtraAttribute.CurrentSan);
                break;
        }
    }

    /// <summary>
    /// Pointer enter and select both report the row as active; OnDeselect reports it as inactive
    /// with the same data.
    /// </summary>
    public void OnPointEnter()
    {
        ActiveInfo?.Invoke(true, Data.Attr, DataExtraAttrs);
    }

    public void OnSelect()
    {
        ActiveInfo?.Invoke(true, Data.Attr, DataExtraAttrs);
    }

    public void OnDeselect()
    {
        ActiveInfo?.Invoke(false, Data.Attr, DataExtraAttrs);
    }
    
    /// <summary>
    /// Binds every field by child path, replacing any inspector assignment. If a child is renamed
    /// or moved, Find returns null and the GetComponent call then throws. This must run before
    /// Fresh, which relies on these references.
    /// </summary>
    public void Awake()
    {
        Image_Select = gameObject.transform.Find("Image_Select").GetComponent<Image>();
        Trans_Title = gameObject.transform.Find("Trans_Title").GetComponent<Transform>();
        Image_Title = gameObject.transform.Find("Trans_Title/Image_Title").GetComponent<Image>();
        Text_Title = gameObject.transform.Find("Trans_Title/Text_Title").GetComponent<Text>();
        Trans_Normal = gameObject.transform.Find("Info/Trans_Normal").GetComponent<Transform>();
        Text_InfoName = gameObject.transform.Find("Info/Trans_Normal/Text_InfoName").GetComponent<Text>();
        ImageSwitch_info = gameObject.transform.Find("Info/Trans_Normal/bg/ImageSwitch_info").GetComponent<UIImageSwitch>();
        Text_Current = gameObject.transform.Find("Info/Trans_Normal/bg/Text_Current").GetComponent<Text>();
        Text_Max = gameObject.transform.Find("Info/Trans_Normal/bg/Text_Max").GetComponent<Text>();
        Trans_Other = gameObject.transform.Find("Info/Trans_Other").GetComponent<Transform>();
        Text_OtherInfoName = gameObject.transform.Find("Info/Trans_Other/Text_OtherInfoName").GetComponent<Text>();
        Text_OtherValue = gameObject.transform.Find("Info/Trans_Other/Text_OtherInfoName/Text_OtherValue").GetComponent<Text>();
        Text_AdditionalInfoName = gameObject.transform.Find("Info/Trans_Other/Text_AdditionalInfoName").GetComponent<Text>();
        Text_AdditionalValue = gameObject.transform.Find("Info/Trans_Other/Text_AdditionalInfoName/Text_AdditionalValue").GetComponent<Text>();
        LimitedSlider_Attr = gameObject.transform.Find("LimitedSlider_Attr").GetComponent<LimitedSlider>();
        Trans_Value = gameObject.transform.Find("LimitedSlider_Attr/Handle Slide Area/Handle/Trans_Value").GetComponent<Transform>();
        ImageSwitch_Ten = gameObject.transform.Find("LimitedSlider_Attr/Handle Slide Area/Handle/Trans_Value/ImageSwitch_Ten").GetComponent<UIImageSwitch>();
        ImageSwitch_Bit = gameObject.transform.Find("LimitedSlider_Attr/Handle Slide Area/Handle/Trans_Value/ImageSwitch_Bit").GetComponent<UIImageSwitch>();
    }
}
