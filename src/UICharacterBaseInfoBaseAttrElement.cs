/*
 * Drives one row of a character attribute panel. The row shows either a base attribute with a
 * value text, or an extra attribute with an icon, slider, value and state text. Each Fresh method
 * chooses which child panel is visible and loads the icon asynchronously. It writes the results
 * only if no newer Fresh or Clear call has bumped _refreshVersion in the meantime. The tracked
 * _heroAttr, _extraAttr, _lifeState and _sanState are set once a refresh has been applied, and
 * pointer and selection handlers toggle the highlight frame and forward to callbacks supplied by
 * the owner.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UICharacterBaseInfoBaseAttrElement : MonoBehaviour
{

    public Color ValuePositiveColor; // 增益颜色
    public Color ValueNegativeColor; // 减益颜色

    
    UnityAction _onLeftClick = null;
    UnityAction _onRightClick = null;
    UnityAction _onPointerEnter = null;
    UnityAction _onPointerExit = null;

    private EHeroAttribute _heroAttr = EHeroAttribute.None; // 当前展示的基础属性类型
    private ERoleExtraAttribute _extraAttr = ERoleExtraAttribute.None; // 当前展示的额外属性类型
    private ELifeState _lifeState = ELifeState.None; // 当前展示的生命状态
    private ESanState _sanState = ESanState.None; // 当前展示的SAN状态
    private int _refreshVersion = 0; // 每次刷新或清除时递增，用于丢弃过期的异步加载结果


    public Animator Anim_Content;
    public Image Image_Frame;
    public Transform Trans_BaseAttr;
    public Image Image_BaseAttr_BG;
    public Image Image_BaseAttr_Icon;
    public Text Text_BaseAttr_AttrName;
    public Text Text_BaseAttr_AttrNum;
    public Transform Trans_SecondAttr;
    public Image Image_SecondAttr_BG;
    public Transform Trans_Slider;
    public Image Image_SliderBackground;
    public Image Image_SliderFill;
    public Image Image_SecondAttr_Icon;
    public Text Text_SecondAttr_AttrName;
    public Text Text_SecondAttr_AttrNum;
    public Text Text_StateInfo;
    public Button Button_Select;
    /// <summary>
    /// Each call replaces the previously stored callbacks rather than adding to them, and passing
    /// null removes one.
    /// </summary>
    public void SetClickEventCallback(UnityAction leftClickCallback, UnityAction rightClickCallback)
    {
        _onLeftClick = leftClickCallback;
        _onRightClick = rightClickCallback;
    }

    public void SetPointerEventCallBack(UnityAction enterCallback, UnityAction exitCallback)
    {
        _onPointerEnter = enterCallback;
        _onPointerExit = exitCallback;
    }


    /// <summary>
    /// The frame is shown before the callback runs, so owner code sees the highlight already on; a
    /// null callback is skipped by the null-conditional invoke.
    /// </summary>
    public void OnPointEnter()
    {
        this.ActiveFrame(true);
        _onPointerEnter?.Invoke();
    }

    public void OnPointExit()
    { 
        this.ActiveFrame(false);
        _onPointerExit?.Invoke();
    }

    /// <summary>
    /// Selection reuses the hover callbacks, so the owner gets the same notification for selecting
    /// as for the pointer entering.
    /// </summary>
    public void OnSelected()
    {
        this.ActiveFrame(true);
        _onPointerEnter?.Invoke();
    }

    public void DeSelected()
    {
        this.ActiveFrame(false);
        _onPointerExit?.Invoke();
    }

    public void ActiveFrame(bool isActive)
    {
        Image_Frame.gameObject.SetActive(isActive);
    }

    /// <summary>
    /// 刷新生理属性数据
    /// </summary>
    public async void FreshBaseAttributeData(EHeroAttribute attr, string value, string maxValue,bool haveMinMax)
    {
        // None is treated as an empty row: Clear hides the frame, cancels pending loads and resets
        // tracked state, and the method returns without touching texts or panels.
        if (attr == EHeroAttribute.None)
        {
            this.Clear();
            return;
        }

        // Reset before the await so HeroAttr reads None while the icon loads; it becomes attr only
        // once the result has been applied.
        this._heroAttr = EHeroAttribute.None;
        // Pre-increment takes a fresh token, and any later Fresh or Clear call increments the
        // counter again. For example, this call gets 5, a Clear makes it 6, and the check after
        // the await sees 5 != 6 and returns.
        int version = ++_refreshVersion;
        Trans_BaseAttr.gameObject.SetActive(true);
        Trans_SecondAttr.gameObject.SetActive(false);

        Sprite loadSpr = null;
        MOD.GlobalRoleAttrData data = BattleHelper.GetAttrIcon(attr);
        // The callback fills loadSpr; if it never runs, loadSpr stays null and a null sprite is
        // assigned below.
        await ResourceLibraryHelper.GetResLoad(data.IconPathReference, (Sprite o) =>
        {
            loadSpr = o;
        });

        // A newer refresh or Clear has happened, so this result is dropped, which keeps a slower
        // load from overwriting newer content.
        if (version != _refreshVersion)
        {
            return;
        }

        Image_BaseAttr_Icon.sprite = loadSpr;
        Text_BaseAttr_AttrName.text = BattleHelper.GetLocalizationKeyData(attr, false).GetValue();
        // Example: value "12" and maxValue "20" give "12/20"; with haveMinMax false the text is
        // "12/???" and maxValue is ignored.
        Text_BaseAttr_AttrNum.text = $"{value}/{(haveMinMax ? maxValue : "???")}";

        this._heroAttr = attr;
    }

    /// <summary>
    /// 属性-生命/理智/魔力
    /// </summary>
    public async void FreshExtraAttributeData(ERoleExtraAttribute extraAttrType, int curValue, int maxValue, ELifeState lifeState = ELifeState.Healthy, ESanState sanState = ESanState.None)
    {
        // Here tracked state is reset and the version bumped before the None check, so a None call
        // increments the counter twice: once here and once in Clear.
        this._extraAttr = ERoleExtraAttribute.None;
        this._lifeState = ELifeState.None;
        this._sanState = ESanState.None;
        int version = ++_refreshVersion;

        if (extraAttrType==ERoleExtraAttribute.None)
        {
            this.Clear();
            return;
        }

        Trans_BaseAttr.gameObject.SetActive(false);
        Trans_SecondAttr.gameObject.SetActive(true);

        Sprite loadSpr = null;
        MOD.GlobalRoleAttrData data = BattleHelper.GetExtraAttrIcon(extraAttrType);
        await ResourceLibraryHelper.GetResLoad(data.IconPathReference, (Sprite o) =>
        {
            loadSpr = o;
        });

        if (version != _refreshVersion)
        {
            return;
        }

        Image_SecondAttr_Icon.sprite = loadSpr;
        GameHelper.SetLocalization(Text_SecondAttr_AttrName, BattleHelper.GetLocalizationKeyData(extraAttrType));

        UIImageSwitch switchBG = Image_SliderBackground.GetComponent<UIImageSwitch>();
        UIImageSwitch switchFill = Image_SliderFill.GetComponent<UIImageSwitch>();
        // Both switch components must exist; if either is missing, the slider keeps the images it
        // had. HP uses image 0 for background and fill, MP uses 1, and SAN uses background 2 with
        // a fill chosen by sanState. Other attribute types leave the images as they were.
        if (switchBG != null && switchFill != null)
        {
            switch (extraAttrType)
            {
                case ERoleExtraAttribute.CurrentHp:
                    {
                        switchBG.SetImage(0);
                        switchFill.SetImage(0);
                    }
                    break;
                case ERoleExtraAttribute.CurrentMp:
                    {
                        switchBG.SetImage(1);
                        switchFill.SetImage(1);
                    }
                    break;
                case ERoleExtraAttribute.CurrentSan:
                    {
                        switchBG.SetImage(2);
                        // Full, None, Weak and Collapse map to fill images 2, 3, 4 and 5; any
                        // other sanState leaves the fill image unchanged.
                        if (sanState == ESanState.Full)
                        {
                            switchFill.SetImage(2);
                        }
                        else if (sanState == ESanState.None)
                        {
                            switchFill.SetImage(3);
                        }
                        else if (sanState == ESanState.Weak)
                        {
                            switchFill.SetImage(4);
                        }
                        else if (sanState == ESanState.Collapse)
                        {
                            switchFill.SetImage(5);
                        }
                    }
                    break;
            }
        }

        // Example: curValue 30 and maxValue 120 set the slider to 0.25 and the number text to
        // "30/120".
        this._FreshSliderShow(curValue, maxValue);

        Text_SecondAttr_AttrNum.text = $"{curValue}/{maxValue}";

        // The state line is visible only for HP and SAN; for other types it is hidden and its
        // previous text is left in place.
        Text_StateInfo.gameObject.SetActive(extraAttrType == ERoleExtraAttribute.CurrentHp || extraAttrType == ERoleExtraAttribute.CurrentSan);
        if (extraAttrType == ERoleExtraAttribute.CurrentHp)
        {
            GameHelper.SetLocalization(Text_StateInfo, BattleHelper.GetName(lifeState));
        }
        else if (extraAttrType == ERoleExtraAttribute.CurrentSan)
        {
            GameHelper.SetLocalization(Text_StateInfo, BattleHelper.GetName(sanState));
        }

        // Recorded only after every UI write above has run, so these fields describe what is
        // currently on screen.
        this._extraAttr = extraAttrType;
        this._lifeState = lifeState;
        this._sanState = sanState;

    }

    private void _FreshSliderShow(int curValue,int maxValue)
    {
        // Without a Slider component nothing is updated. Float division means maxValue 0 yields
        // infinity or NaN rather than throwing.
        Slider slider = Trans_Slider.GetComponent<Slider>();
        if (slider != null)
        {
            slider.value = (float)curValue / (float)maxValue;
        }
    }

    /// <summary>
    /// 属性-护甲/战斗回合
    /// </summary>
    public async void FreshExtraAttributeData(ERoleExtraAttribute extraAttrType, string show)
    {
        // Shows a preformatted string in the base-attribute panel rather than the slider panel,
        // reusing its icon, name and number texts.
        if (extraAttrType == ERoleExtraAttribute.None)
        {
            this.Clear();
            return;
        }

        this._extraAttr = ERoleExtraAttribute.None;
        int version = ++_refreshVersion;
        Trans_BaseAttr.gameObject.SetActive(true);
        Trans_SecondAttr.gameObject.SetActive(false);

        Sprite loadSpr = null;
        MOD.GlobalRoleAttrData data = BattleHelper.GetExtraAttrIcon(extraAttrType);
        await ResourceLibraryHelper.GetResLoad(data.IconPathReference, (Sprite o) =>
        {
            loadSpr = o;
        });

        if (version != _refreshVersion)
        {
            return;
        }

        Image_BaseAttr_Icon.sprite = loadSpr;
        GameHelper.SetLocalization(Text_BaseAttr_AttrName, BattleHelper.GetLocalizationKeyData(extraAttrType));
        // The caller's string is shown verbatim, with no maximum or formatting added.
        Text_BaseAttr_AttrNum.text = show;

        this._extraAttr = extraAttrType;
    }


    /// <summary>
    /// Invalidates any pending icon load by bumping the version and resets tracked attributes.
    /// Panel visibility, icons and texts are left as they are.
    /// </summary>
    public void Clear()
    {
        this.ActiveFrame(false);
        ++_refreshVersion;
        _heroAttr = EHeroAttribute.None;
        _extraAttr = ERoleExtraAttribute.None;
        _lifeState = ELifeState.None;
        _sanState = ESanState.None;
    }

    /// <summary>
    /// These setters change only the tracked value and do not refresh what the row displays.
    /// </summary>
    public EHeroAttribute HeroAttr
    {
        get => _heroAttr;
        set => _heroAttr = value;
    }

    public ERoleExtraAttribute ExtraAttr
    {
        get => _extraAttr;
        set => _extraAttr = value;
    }

    public ELifeState LifeState
    {
        get => _lifeState;
        set => _lifeState = value;
    }

    public ESanState SanState
    {
        get => _sanState;
        set => _sanState = value;
    }

    /// <summary>
    /// Looks up every child by path and overwrites any references assigned in the Inspector.
    /// Transform.Find returns null for a missing path, so renaming or moving a child makes the
    /// following GetComponent call throw.
    /// </summary>
    public void Awake()
    {
        Anim_Content = transform.Find("Anim_Content").GetComponent<Animator>();
        Image_Frame = transform.Find("Anim_Content/Image_Frame").GetComponent<Image>();
        Trans_BaseAttr = transform.Find("Anim_Content/Trans_BaseAttr").GetComponent<Transform>();
        Image_BaseAttr_BG = transform.Find("Anim_Content/Trans_BaseAttr/Image_BaseAttr_BG").GetComponent<Image>();
        Image_BaseAttr_Icon = transform.Find("Anim_Content/Trans_BaseAttr/Image_BaseAttr_Icon").GetComponent<Image>();
        Text_BaseAttr_AttrName = transform.Find("Anim_Content/Trans_BaseAttr/Text_BaseAttr_AttrName").GetComponent<Text>();
        Text_BaseAttr_AttrNum = transform.Find("Anim_Content/Trans_BaseAttr/Text_BaseAttr_AttrNum").GetComponent<Text>();
        Trans_SecondAttr = transform.Find("Anim_Content/Trans_SecondAttr").GetComponent<Transform>();
        Image_SecondAttr_BG = transform.Find("Anim_Content/Trans_SecondAttr/Image_SecondAttr_BG").GetComponent<Image>();
        Trans_Slider = transform.Find("Anim_Content/Trans_SecondAttr/Trans_Slider").GetComponent<Transform>();
        Image_SliderBackground = transform.Find("Anim_Content/Trans_SecondAttr/Trans_Slider/Image_SliderBackground").GetComponent<Image>();
        Image_SliderFill = transform.Find("Anim_Content/Trans_SecondAttr/Trans_Slider/Fill Area/Image_SliderFill").GetComponent<Image>();
        Image_SecondAttr_Icon = transform.Find("Anim_Content/Trans_SecondAttr/Image_SecondAttr_Icon").GetComponent<Image>();
        Text_SecondAttr_AttrName = transform.Find("Anim_Content/Trans_SecondAttr/Text_SecondAttr_AttrName").GetComponent<Text>();
        Text_SecondAttr_AttrNum = transform.Find("Anim_Content/Trans_SecondAttr/Text_SecondAttr_AttrNum").GetComponent<Text>();
        Text_StateInfo = transform.Find("Anim_Content/Trans_SecondAttr/Text_StateInfo").GetComponent<Text>();
        Button_Select = transform.Find("Anim_Content/Button_Select").GetComponent<Button>();
    }
}
