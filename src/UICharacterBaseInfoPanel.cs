/*
 * Builds a character info panel for one battle role from four groups of pooled UI elements: core
 * attributes, secondary stats, assets and visible buffs. Open stores the role, calls Clear to
 * return elements from any earlier fill to their pools, shows the content object and then fills
 * the four groups in a fixed order. Close undoes this and drops the role. Each element gets
 * pointer callbacks that clear the highlight on its sibling rows and open a detail tip, placed
 * under the attribute title or at an anchor on UINewCharacterInfoPanel while that panel is open.
 * The buff row scrolls with two arrow buttons that share a navigation index, and the canvas
 * sorting order can be raised and later restored.
 */
using Battlehub.UIControls;
using DG.Tweening;
using Game;
using Newtonsoft.Json.Linq;
using Rewired.UI.ControlMapper;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering;
using UnityEngine.UI;

[ResourceConfig("UI/Prefabs/UINewCharacterInfoPanel/UICharacterBaseInfoPanel/UICharacterBaseInfoPanel")]
[AsyncLoadEnable(false)]
public class UICharacterBaseInfoPanel : PrefabSingleton<UICharacterBaseInfoPanel>
{
    /// <summary>
    /// 基础属性Pool
    /// </summary>
    public FastPrefabPool Pool_BaseAttr;

    /// <summary>
    /// 二级属性Pool
    /// </summary>
    public FastPrefabPool Pool_SecondAttr;

    /// <summary>
    /// 资产Pool
    /// </summary>
    public FastPrefabPool Pool_Asset;

    /// <summary>
    /// Buff总框Pool
    /// </summary>
    public FastPrefabPool Pool_Buff;

    /// <summary>
    /// 整个容器
    /// </summary>
    public Animator Anim_Content;

    /// <summary>
    /// 背景
    /// </summary>
    public Image Image_BG;

    /// <summary>
    /// This field and those down to the arrow buttons are filled by hierarchy path in Awake, so
    /// renaming or moving a child in the prefab makes that Find return null and the following
    /// GetComponent call throw.
    /// </summary>
    public Transform Trans_Content;

    public Text Text_AttrTitle;

    public Text Text_Asset;

    public Text Text_State;

    public Transform Trans_buff;

    /// <summary>
    /// The horizontal ScrollRect holding the buff elements; SetBuffView resets its position, and
    /// Initialize reads the navigation component from the same object.
    /// </summary>
    public ScrollRect ScrollView_BuffElement;
    public Transform Trans_BuffElementRoot;
    /// <summary>
    /// The arrow images are switched on only when more than six buffs are cached; the buttons are
    /// their children, so they hide along with them.
    /// </summary>
    public Image Image_LeftArrow;
    public Button Button_Buff_LeftArrow;

    public Image Image_RightArrow;
    public Button Button_Buff_RightArrow;

    /// <summary>
    /// 基础属性
    /// </summary>
    private List<UICharacterBaseInfoBaseAttrElement> _cacheBaseAttr = new List<UICharacterBaseInfoBaseAttrElement>();

    /// <summary>
    /// 二级属性
    /// </summary>
    private List<UICharacterBaseInfoBaseAttrElement> _cacheSecondAttr = new List<UICharacterBaseInfoBaseAttrElement>();

    /// <summary>
    /// 资产
    /// </summary>
    private List<UICharacterBaseInfoAssetElement> _cacheAsset = new List<UICharacterBaseInfoAssetElement>();

    /// <summary>
    /// 战斗Buff
    /// </summary>
    private List<HUDBuffElement> _cacheBuff = new List<HUDBuffElement>();

    /// <summary>
    /// Set by Open and read by every view setter and by the base attribute hover callback; Close
    /// sets it back to null.
    /// </summary>
    public Game.BattleRole CurRole;

    /// <summary>
    /// Stored by Open, which defaults it to null, and cleared by Close; no other member in this
    /// class reads it.
    /// </summary>
    public RoleLibraryData CurLibraryData;

    /// <summary>
    /// Blocks a second Open while shown. It also makes the tip helpers close any open tip instead
    /// of showing a new one once the panel is closed.
    /// </summary>
    public bool IsOpen;

    /// <summary>
    /// 特效详细Tip框的偏移位置
    /// </summary>
    private Vector3 _detailTipOffset = new Vector3(-126, -27f, 0);

    // 当前导航条目的索引
    private int _curNevigationIndex = 0;

    // 组件引用
    private ScrollViewNevigation _scrollViewNevigation;

    // 面板的顶部排序
    private Canvas _panelCanvas;
    // 默认排序
    private int _defaultSortOrder = 0;

    /// <summary>
    /// 点击打开，此处使用直接初始化克隆对象的方式来进行，目前情况看此处的调用的频率比较低因此可以这样
    /// </summary>
    /// <param name="role"></param>
    public void Open(Game.BattleRole role, RoleLibraryData libRole = null)
    {
        // A null role or an already open panel returns at once, so a repeated Open does nothing
        // until Close resets IsOpen.
        if (role == null || IsOpen) return;
        IsOpen = true;
        //获取角色
        CurRole = role;
        // Clear then recycles whatever an earlier fill left behind before the views are rebuilt.
        // SetBuffView is called without await, so its frame waits and arrow setup finish after
        // Open returns.
        CurLibraryData = libRole;
        //清除缓存
        Clear();
        //打开容器
        Anim_Content.gameObject.gameObject.SetActive(true);

        //赋值基础属性
        SetBaseAttrView();

        //赋值二级属性
        SetSecondAttrView();

        //赋值资产
        SetAssetView();

        //赋值Buff带显示的
        SetBuffView();

    }

    /// <summary>
    /// 设置基础属性
    /// </summary>
    public void SetBaseAttrView()
    {
        // Relies on CurRole being non-null, which the guard in Open ensures.
        RoleData roleData = CurRole.Data;
        // i is cast to EHeroAttribute for 1 to 6 with 5 skipped, so five rows are built for i = 1,
        // 2, 3, 4 and 6, in that order.
        for (int i = 1; i < 7; i++)
        {
            if (i != 5)
            {
                // The row is allocated before the dictionary lookup, so an attribute missing from
                // the role still gets a row built from default value objects.
                var element = Pool_BaseAttr.Alloc<UICharacterBaseInfoBaseAttrElement>();

                VariableData<int> dv = new VariableData<int>();
                DiceVariableData dvv = new DiceVariableData();
                EHeroAttribute attrType = (EHeroAttribute)i;
                // The min/max flag falls back to false when the dictionary has no entry for this
                // attribute.
                bool isExitMinMax =
                    roleData.Attribute.AttrDict.ContainsKey(attrType) ? roleData.Attribute.AttrDict[attrType]._isExitMinMax : false;
                // dv and dvv are replaced by the role's entry only when it exists; otherwise they
                // remain freshly constructed defaults.
                if (attrType != EHeroAttribute.None && roleData.Attribute != null && roleData.Attribute.AttrDict != null
                && roleData.Attribute.AttrDict.ContainsKey(attrType))
                {
                    dv = roleData.Attribute.AttrDict[attrType];
                    dvv = roleData.Attribute.AttrDict[attrType];
                }

                //modifierData
                var addData = new MOD.CheckDetailAdditionalData();

                // initValue is the base check value. addData is created once per row and captured
                // by the hover callback, which later passes it to UICharacterNumDetailPanel.
                int initValue = BattleHelper.GetFinalCheckDetailBaseValue(CurRole, EDiceValueType.Attr, i, dv, 0, 1);
                int curMaxValue = dv._maxValue;
                var bChangeList = BattleHelper.GetValueChangeDetailList(CurRole, dv, addData, initValue, false);

                List<MOD.CheckDetailData> bPositiveList = new List<MOD.CheckDetailData>();
                List<MOD.CheckDetailData> bNegativeList = new List<MOD.CheckDetailData>();

                // Changes are split by sign; with no changes both lists stay empty.
                if (bChangeList.Count > 0)
                {
                    bPositiveList = bChangeList.Where(o => o.ChangeValue > 0).ToList();
                    bNegativeList = bChangeList.Where(o => o.ChangeValue < 0).ToList();
                }

                var initOrigMaxValue = BattleHelper.GetMaxSourceDetailValueDatas(CurRole, dv);
                List<MOD.CheckDetailData> valueSourceMaxValue = new List<MOD.CheckDetailData>();
                List<MOD.CheckDetailData> valueChangeMaxValue = new List<MOD.CheckDetailData>();

                string currentValue = String.Empty;          //上方属性的 当前值显示
                string maxValue = String.Empty;              //上方属性的 最大值显示

                // The success rate is a fraction and becomes the shown current value once it is
                // turned into a whole percentage.
                float percentValue = BattleHelper.GetCheckDetailSuccessRate(CurRole, EDiceValueType.Attr, i, dv, initValue, bChangeList, null, true);
                int scopeValue;
                // P0 formats the fraction as a percentage with no decimals and Replace strips the
                // sign, e.g. 0.456 gives "46%", then "46", so scopeValue becomes 46.
                string perStr = String.Format("{0:P0}", percentValue).Replace("%", "");
                // If parsing fails, both strings stay empty and the row is still refreshed, with
                // blank values.
                if (int.TryParse(perStr.TrimEnd('%'), out scopeValue))
                {
                    //（白: White  红: FailNegative  绿: Positive）
                    Color whiteColor = Color.white;
                    Color greenColor = element.ValuePositiveColor;
                    Color redColor = element.ValueNegativeColor;

                    string whiteColorStr = ColorUtility.ToHtmlStringRGB(whiteColor);
                    string greenColorStr = ColorUtility.ToHtmlStringRGB(greenColor);
                    string redColorStr = ColorUtility.ToHtmlStringRGB(redColor);

                    //基础
                    int currentChange = (int)scopeValue - initValue; //判断当前值加成增减
                    // Compares the MaxValue property against the raw _maxValue field, e.g.
                    // MaxValue 80 and _maxValue 75 give +5 and a green maximum.
                    int maxChange = (int)dv.MaxValue - dv._maxValue;        //判断最大值加成增减

                    // The percentage is coloured against the base check value: with initValue 40
                    // and scopeValue 46 the change is +6 and shows green, a negative change shows
                    // red and zero shows white.
                    if (currentChange != 0)
                    {
                        if (currentChange > 0)
                        {
                            currentValue = "<color=#" + greenColorStr + ">" + perStr + "</color>";
                        }
                        else
                        {
                            currentValue = "<color=#" + redColorStr + ">" + perStr + "</color>";
                        }
                    }
                    else
                    {
                        currentValue = "<color=#" + whiteColorStr + ">" + perStr + "</color>";
                    }

                    //基础最大
                    if (maxChange != 0)
                    {
                        if (maxChange > 0)
                        {
                            maxValue = "<color=#" + greenColorStr + ">" + dv.MaxValue.ToString() + "</color>";
                        }
                        else
                        {
                            maxValue = "<color=#" + redColorStr + ">" + dv.MaxValue.ToString() + "</color>";
                        }
                    }
                    else
                    {
                        maxValue = "<color=#" + whiteColorStr + ">" + dv.MaxValue.ToString() + "</color>";
                    }
                }
                else
                {
                    // Logs the failed conversion; currentValue and maxValue keep their empty
                    // defaults.
                    GameHelper.MyDebug("角色信息int转换UICharacterBaseInfoPanel解析失败，处理错误情况", 0);
                }

                // The text carries rich-text colour tags, so the element's label must render
                // markup for the colours to appear.
                element.FreshBaseAttributeData(attrType, currentValue, maxValue, isExitMinMax);

                // On pointer enter, every cached base row loses its highlight, this row is
                // highlighted, the attribute tip opens and then the numeric detail panel opens for
                // the same attribute.
                element.SetPointerEventCallBack(
                    async () =>
                    {
                        foreach (var cacheElement in _cacheBaseAttr)
                        {
                            cacheElement.OnPointExit();
                        }

                        new WaitForEndOfFrame();

                        element.ActiveFrame(true);
                        if (attrType != EHeroAttribute.None)
                        {
                            _ShowAttrDetailPanel(attrType);
                            bool isCurExitMinMax = true;
                            // The min/max flag is read again from the current role when the
                            // pointer enters. It stays true if the role data is gone and becomes
                            // false if the attribute has no entry.
                            if (CurRole != null && CurRole.Data != null && CurRole.Data.Attribute != null)
                            {
                                isCurExitMinMax =
                                    CurRole.Data.Attribute.AttrDict.ContainsKey(attrType) ? CurRole.Data.Attribute.AttrDict[attrType]._isExitMinMax : false;
                            }
                            // Uses the element's own HeroAttr cast to int together with the
                            // addData captured when the row was built.
                            await UICharacterNumDetailPanel.Instance.Open(CurRole, EDiceValueType.Attr, (int)element.HeroAttr, addData, true, isCurExitMinMax);
                        }

                    },
                     () =>
                     {
                         // On pointer exit the highlight is removed and both tip panels are
                         // closed.
                         element.ActiveFrame(false);
                         _CloseDetailTipPanel();
                     });

                //加入缓存
                _cacheBaseAttr.Add(element);
            }
        }
    }

    /// <summary>
    /// 设置二级属性
    /// </summary>
    public void SetSecondAttrView()
    {
        RoleData roleData = CurRole.Data;

        // While BattleHelper.MapHero is null, Hp, San and Mp are assigned base max HP, the POW
        // attribute value and base max MP before display, which changes the role data itself.
        if (BattleHelper.MapHero == null)
        {
            roleData.Hp.Assign(roleData.GetBaseMaxHp());
            roleData.San.Assign(roleData.GetAttributeValue(EHeroAttribute.POW));
            roleData.Mp.Assign(roleData.GetBaseMaxMp());
        }

        // Six rows are built in fixed order: HP, San, MP, speed, dodge and damage. Only the HP row
        // receives the real life state and only the San row the real san state.
        var hpElement = Pool_SecondAttr.Alloc<UICharacterBaseInfoBaseAttrElement>();
        hpElement.FreshExtraAttributeData(ERoleExtraAttribute.CurrentHp,
            roleData.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp),
            roleData.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentHp), roleData.LifeState, ESanState.None);
        _cacheSecondAttr.Add(hpElement);

        var sanElement = Pool_SecondAttr.Alloc<UICharacterBaseInfoBaseAttrElement>();
        sanElement.FreshExtraAttributeData(ERoleExtraAttribute.CurrentSan,
            roleData.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentSan),
            roleData.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentSan), ELifeState.Healthy, roleData.SanState);
        _cacheSecondAttr.Add(sanElement);

        var mpElement = Pool_SecondAttr.Alloc<UICharacterBaseInfoBaseAttrElement>();
        mpElement.FreshExtraAttributeData(ERoleExtraAttribute.CurrentMp,
            roleData.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentMp),
            roleData.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentMp), ELifeState.Healthy, ESanState.None);
        _cacheSecondAttr.Add(mpElement);

        // Speed and dodge use the overload that takes only a text value, with no maximum or state.
        var speedElement = Pool_SecondAttr.Alloc<UICharacterBaseInfoBaseAttrElement>();
        speedElement.FreshExtraAttributeData(ERoleExtraAttribute.Speed,
            roleData.Speed.ToString());
        _cacheSecondAttr.Add(speedElement);

        var dodgeElement = Pool_SecondAttr.Alloc<UICharacterBaseInfoBaseAttrElement>();
        dodgeElement.FreshExtraAttributeData(ERoleExtraAttribute.Dodge,
            roleData.Dodge.ToString());
        _cacheSecondAttr.Add(dodgeElement);

        string damageStr = "";
        // The damage bonus shows as "min--max", e.g. "1--4". A null or empty dice shows "0".
        if (roleData.DamageBonus != null && !roleData.DamageBonus.IsEmptyDice)
        {
            var minDamageValue = roleData.DamageBonus.GetMinValue();
            var maxDamageValue = roleData.DamageBonus.GetValue(true);

            damageStr = minDamageValue.ToString() + "--" + maxDamageValue.ToString();
        }
        else
        {
            damageStr = "0";
        }
        var damageElement = Pool_SecondAttr.Alloc<UICharacterBaseInfoBaseAttrElement>();
        damageElement.FreshExtraAttributeData(ERoleExtraAttribute.AddDamage,
                       damageStr);
        _cacheSecondAttr.Add(damageElement);

        // Callbacks are attached only after all six rows exist, so each enter handler can clear
        // every sibling. Unlike the base rows, these open only the tip and never the numeric
        // detail panel.
        foreach (var element in _cacheSecondAttr)
        {
            element.SetPointerEventCallBack(
                async () =>
                {
                    foreach (var cacheElement in _cacheSecondAttr)
                    {
                        cacheElement.OnPointExit();
                    }

                    new WaitForEndOfFrame();

                    element.ActiveFrame(true);
                    if (element.ExtraAttr != ERoleExtraAttribute.None)
                    {
                        _ShowAttrDetailPanel(element.ExtraAttr);
                    }
                },
                 () =>
                 {
                     element.ActiveFrame(false);
                     _CloseDetailTipPanel();
                 });
        }
    }

    /// <summary>
    /// 设置资产
    /// </summary>
    public void SetAssetView()
    {
        RoleData roleData = CurRole.Data;

        // Four asset rows are built in fixed order: parts, gold, luck and bullets.
        var partsElement = Pool_Asset.Alloc<UICharacterBaseInfoAssetElement>();
        partsElement.FreshExtraAttributeData(ERoleExtraAttribute.Parts,
                       roleData.Parts.ToString());
        _cacheAsset.Add(partsElement);

        var goldElement = Pool_Asset.Alloc<UICharacterBaseInfoAssetElement>();
        goldElement.FreshExtraAttributeData(ERoleExtraAttribute.Gold,
                       roleData.Gold.ToString());
        _cacheAsset.Add(goldElement);

        var luckElement = Pool_Asset.Alloc<UICharacterBaseInfoAssetElement>();
        // Luck can be null, in which case its row shows empty text.
        luckElement.FreshExtraAttributeData(ERoleExtraAttribute.Luck,
                       roleData.Luck?.ToString() ?? "");
        _cacheAsset.Add(luckElement);

        var bulletElement = Pool_Asset.Alloc<UICharacterBaseInfoAssetElement>();
        bulletElement.FreshExtraAttributeData(ERoleExtraAttribute.Bullet,
                       roleData.Bullet.ToString());
        _cacheAsset.Add(bulletElement);

        foreach (var element in _cacheAsset)
        {
            // Same hover pattern as the secondary stats, but the enter handler is a plain
            // synchronous lambda.
            element.SetPointerEventCallBack(
                () =>
                {
                    foreach (var cacheElement in _cacheAsset)
                    {
                        cacheElement.OnPointExit();
                    }

                    new WaitForEndOfFrame();

                    element.ActiveFrame(true);
                    if (element.ExtraAttr != ERoleExtraAttribute.None)
                    {
                        _ShowAttrDetailPanel(element.ExtraAttr);
                    }
                },
                 () =>
                 {
                     element.ActiveFrame(false);
                     _CloseDetailTipPanel();
                 });
        }
    }

    /// <summary>
    /// 设置Buff
    /// </summary>
    public async Task SetBuffView()
    {
        #region Buff 增益

        if (CurRole.Data.BuffList != null)
        {
            // Walks the buff list from the end, so the last buff in the list gets the first slot
            // in the row.
            for (int k = CurRole.Data.BuffList.Count - 1; k >= 0; k--)
            {
                BuffData buffData = CurRole.Data.BuffList[k];
                // Only buffs with a config marked for UI display and not disabled get an element.
                if (buffData.Config != null && buffData.Config.IsShowUI && !buffData.DisableBuff)
                {
                    HUDBuffElement element = Pool_Buff.Alloc<HUDBuffElement>();
                    // The element receives the ScrollRect.
                    element.UpdateBuffShow(buffData, ScrollView_BuffElement.GetComponent<ScrollRect>());

                    // Add trigger event
                    element.SetEventTrigger(buffElement => {
                        // Remove previous
                        _CloseDetailTipPanel();
                        // The first and third triggers replace any open tip with this buff's tip,
                        // while the second and fourth only close tips.
                        new WaitForEndOfFrame();
                        _ShowBuffDetailPanel(buffElement);
                    },
                    buffElement => {
                        // Remove previous,cannot be moved  
                        _CloseDetailTipPanel();
                    },
                    buffElement => {
                        // Remove previous
                        _CloseDetailTipPanel();
                        new WaitForEndOfFrame();
                        _ShowBuffDetailPanel(buffElement);
                    },
                    buffElement => {
                        // Remove previous  
                        _CloseDetailTipPanel();
                    });

                    // Only displayed buffs are cached, so the arrow count and navigation index
                    // refer to visible elements, not the full buff list.
                    _cacheBuff.Add(element);
                }
            }
        }

        // 等待一帧确保ScrollRect的内容已经更新
        await new WaitForEndOfFrame();
        // After a frame wait the row scrolls back to the left edge, but only when at least one
        // buff is shown.
        if (_cacheBuff.Count > 0)
        {
            ScrollView_BuffElement.GetComponent<ScrollRect>().horizontalNormalizedPosition = 0f; // 0表示最左侧，1表示最右侧
            await new WaitForEndOfFrame();
        }

        // 超过 6 个Buff显示左右箭头功能,序号下标从0开始,故而合理
        if (_cacheBuff.Count > 6)
        {
            Image_LeftArrow.gameObject.SetActive(true);
            Image_RightArrow.gameObject.SetActive(true);
        }
        else
        {
            Image_LeftArrow.gameObject.SetActive(false);
            Image_RightArrow.gameObject.SetActive(false);
        }

        #endregion
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void Close()
    {
        // Tips close first, so no tip stays on screen for a role that is being dropped.
        _CloseDetailTipPanel();
        CurRole = null;
        CurLibraryData = null;

        // IsOpen goes false before Clear and before the content is hidden, so a hover callback
        // firing late only closes tips.
        IsOpen = false;

        //清除缓存
        Clear();

        Anim_Content.gameObject.gameObject.SetActive(false);
    }

    /// <summary>
    /// 清理
    /// </summary>
    public void Clear()
    {
        // Each cache is handled the same way: reset every element, return its transform to the
        // pool it came from, then empty the list so the next fill starts at zero.
        for (int i = 0; i < _cacheBaseAttr.Count; i++)
        {
            _cacheBaseAttr[i].Clear();
            Pool_BaseAttr.Recycle(_cacheBaseAttr[i].transform);
        }
        _cacheBaseAttr.Clear();

        for (int i = 0; i < _cacheSecondAttr.Count; i++)
        {
            _cacheSecondAttr[i].Clear();
            Pool_SecondAttr.Recycle(_cacheSecondAttr[i].transform);
        }
        _cacheSecondAttr.Clear();

        for (int i = 0; i < _cacheAsset.Count; i++)
        {
            _cacheAsset[i].Clear();
            Pool_Asset.Recycle(_cacheAsset[i].transform);
        }
        _cacheAsset.Clear();

        for (int i = 0; i < _cacheBuff.Count; i++)
        {
            // Buff elements use Reset rather than Clear before recycling.
            _cacheBuff[i].Reset();
            Pool_Buff.Recycle(_cacheBuff[i].transform);
        }
        _cacheBuff.Clear();
        // The navigation index returns to 0 because the buff elements it pointed at are gone.
        _curNevigationIndex = 0;
    }

    /// <summary>
    /// When the panel is closed it closes any tip instead of opening one.
    /// </summary>
    private void _ShowAttrDetailPanel(EHeroAttribute attr)
    {
        if (!IsOpen)
        {
            _CloseDetailTipPanel();
            return;
        }

        // The default placement is under the attribute title, 5 units lower, bottom-centre
        // aligned, with position adjustment on.
        var iShowPos = Text_AttrTitle.transform.position;
        var iShowOffset = new Vector3(0, -5f, 0);
        var iType = ETipAlignmentType.BottomCenter;
        var isAdjust = true;

        // While UINewCharacterInfoPanel is open, the tip is centred on that panel's detail anchor
        // with no offset or adjustment.
        if (UINewCharacterInfoPanel.Instance.IsOpen)
        {
            iShowPos = UINewCharacterInfoPanel.Instance.Trans_DetailPos.position;
            iShowOffset = Vector3.zero;
            iType = ETipAlignmentType.Center;
            isAdjust = false;
        }

        UIDetailedTipPanel.Instance.Open(attr, iShowPos, iShowOffset, iType, isAdjust);
    }

    /// <summary>
    /// Same placement rules as the core attribute version, for secondary stat and asset rows.
    /// </summary>
    private void _ShowAttrDetailPanel(ERoleExtraAttribute attr)
    {
        if (!IsOpen)
        {
            _CloseDetailTipPanel();
            return;
        }

        var iShowPos = Text_AttrTitle.transform.position;
        var iShowOffset = new Vector3(0, -5f, 0);
        var iType = ETipAlignmentType.BottomCenter;
        var isAdjust = true;

        if (UINewCharacterInfoPanel.Instance.IsOpen)
        {
            iShowPos = UINewCharacterInfoPanel.Instance.Trans_DetailPos.position;
            iShowOffset = Vector3.zero;
            iType = ETipAlignmentType.Center;
            isAdjust = false;
        }

        UIDetailedTipPanel.Instance.Open(attr, iShowPos, iShowOffset, iType, isAdjust);
    }

    /// <summary>
    /// Buff version of the tip; it uses the same closed-panel check and placement.
    /// </summary>
    private void _ShowBuffDetailPanel(HUDBuffElement hUDBuffElement)
    {
        if (!IsOpen)
        {
            _CloseDetailTipPanel();
            return;
        }
        // A buff element with no buff returns without opening or closing anything.
        if (hUDBuffElement.Buff == null)
        {
            return;
        }

        var iShowPos = Text_AttrTitle.transform.position;
        var iShowOffset = new Vector3(0, -5f, 0);
        var iType = ETipAlignmentType.BottomCenter;
        var isAdjust = true;

        if (UINewCharacterInfoPanel.Instance.IsOpen)
        {
            iShowPos = UINewCharacterInfoPanel.Instance.Trans_DetailPos.position;
            iShowOffset = Vector3.zero;
            iType = ETipAlignmentType.Center;
            isAdjust = false;
        }

        // Passes the buff description and name key instead of an attribute value.
        UIDetailedTipPanel.Instance.Open(hUDBuffElement.Buff.Description, iShowPos, iShowOffset, hUDBuffElement.Buff.NameKeyData, iType, isAdjust);
    }

    /// <summary>
    /// Closes the text tip and the numeric detail panel, each only if it is currently open.
    /// </summary>
    private void _CloseDetailTipPanel()
    {
        if (UIDetailedTipPanel.Instance.IsOpen)
        {
            UIDetailedTipPanel.Instance.Close();
        }

        if (UICharacterNumDetailPanel.Instance.IsOpen)
        {
            UICharacterNumDetailPanel.Instance.Close();
        }
    }

    protected override void Initialize()
    {
        base.Initialize();

        // The Canvas must be on this same object; its sorting order at this point becomes the
        // default that ResetPanelSortOrder restores.
        _panelCanvas = transform.GetComponent<Canvas>();

        _defaultSortOrder = _panelCanvas.sortingOrder;

        // Listeners are removed before adding, so each arrow button keeps a single handler even if
        // Initialize runs more than once.
        Button_Buff_LeftArrow.onClick.RemoveAllListeners();
        Button_Buff_LeftArrow.onClick.AddListener(() =>
        {
            // Each arrow click plays the normal button sound before moving the buff row.
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            _OnClickPreviousBuffButton();
        });

        Button_Buff_RightArrow.onClick.RemoveAllListeners();
        Button_Buff_RightArrow.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            _OnClickNextBuffButton();
        });

        // ScrollViewNevigation must sit on the same object as the buff ScrollRect.
        _scrollViewNevigation = ScrollView_BuffElement.GetComponent<ScrollViewNevigation>();
        _scrollViewNevigation.Init();
    }

    /// <summary>
    /// 滑动到上一个按钮
    /// </summary>
    private void _OnClickPreviousBuffButton()
    {
        if (_scrollViewNevigation != null)
        {
            // The index rises only while it is at most Count - 2, so it stops at the last element;
            // with 8 buffs it can go 0, 1 up to 7, then further clicks do nothing.
            if (_curNevigationIndex <= _cacheBuff.Count - 2)
            {
                _curNevigationIndex++;
                _scrollViewNevigation.Navigate(_cacheBuff[_curNevigationIndex].GetComponent<RectTransform>(), false);
            }
            // Only the text tip is closed here; an open numeric detail panel stays open.
            if (UIDetailedTipPanel.Instance.IsOpen)
            {
                UIDetailedTipPanel.Instance.Close();
            }
        }
    }

    /// <summary>
    /// 滑动到下一个按钮
    /// </summary>
    private void _OnClickNextBuffButton()
    {
        if (_scrollViewNevigation != null)
        {
            // The index falls only while it is at least 2, so the lowest it reaches is 1; from 3,
            // clicks go to 2, then 1, then stop.
            if (_curNevigationIndex >= 2)
            {
                _curNevigationIndex--;
                _scrollViewNevigation.Navigate(_cacheBuff[_curNevigationIndex].GetComponent<RectTransform>(), false);
            }
            if (UIDetailedTipPanel.Instance.IsOpen)
            {
                UIDetailedTipPanel.Instance.Close();
            }
        }
    }

    #region 设置面板的顶部排序，用于有其他面板需要显示在角色面板的顶部但需要继续保存着属性Hover时

    /// <summary>
    /// 设置面板临时的顶部排序
    /// </summary>
    /// <param name="tarSortOrder"></param>
    public void SetPanelTarSortOrder(int tarSortOrder)
    {
        // Sets the sort order for the whole panel canvas; it lasts until ResetPanelSortOrder is
        // called.
        _panelCanvas.sortingOrder = tarSortOrder;
    }

    /// <summary>
    /// 重设面板的临时顶部排序到默认的值
    /// </summary>
    public void ResetPanelSortOrder()
    {
        // Restores the order captured in Initialize.
        _panelCanvas.sortingOrder = _defaultSortOrder;
    }

    #endregion

    /// <summary>
    /// Every child reference is resolved by path before base.Awake runs, so code reached from
    /// base.Awake can already use them.
    /// </summary>
    protected override void Awake()
    {
        this.Pool_BaseAttr = base.gameObject.transform.Find("Pool_BaseAttr").GetComponent<FastPrefabPool>();
        this.Pool_SecondAttr = base.gameObject.transform.Find("Pool_SecondAttr").GetComponent<FastPrefabPool>();
        this.Pool_Asset = base.gameObject.transform.Find("Pool_Asset").GetComponent<FastPrefabPool>();
        this.Pool_Buff = base.gameObject.transform.Find("Pool_Buff").GetComponent<FastPrefabPool>();
        this.Anim_Content = base.gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        this.Image_BG = base.gameObject.transform.Find("Anim_Content/Image_BG").GetComponent<Image>();
        this.Trans_Content = base.gameObject.transform.Find("Anim_Content/Trans_Content").GetComponent<Transform>();
        this.Text_AttrTitle = base.gameObject.transform.Find("Anim_Content/Trans_Content/Text_AttrTitle").GetComponent<Text>();
        this.Text_Asset = base.gameObject.transform.Find("Anim_Content/Trans_Content/Text_Asset").GetComponent<Text>();
        this.Text_State = base.gameObject.transform.Find("Anim_Content/Trans_Content/Text_State").GetComponent<Text>();
        this.Trans_buff = base.gameObject.transform.Find("Anim_Content/Trans_Content/Trans_buff").GetComponent<Transform>();
        this.ScrollView_BuffElement = base.gameObject.transform.Find("Anim_Content/Trans_Content/Trans_buff/ScrollView_BuffElement").GetComponent<ScrollRect>();
        this.Trans_BuffElementRoot = base.gameObject.transform.Find("Anim_Content/Trans_Content/Trans_buff/ScrollView_BuffElement/Viewport/Trans_BuffElementRoot").GetComponent<Transform>();
        this.Image_LeftArrow = base.gameObject.transform.Find("Anim_Content/Trans_Content/Trans_buff/Image_LeftArrow").GetComponent<Image>();
        this.Button_Buff_LeftArrow = base.gameObject.transform.Find("Anim_Content/Trans_Content/Trans_buff/Image_LeftArrow/Button_Buff_LeftArrow").GetComponent<Button>();
        this.Image_RightArrow = base.gameObject.transform.Find("Anim_Content/Trans_Content/Trans_buff/Image_RightArrow").GetComponent<Image>();
        this.Button_Buff_RightArrow = base.gameObject.transform.Find("Anim_Content/Trans_Content/Trans_buff/Image_RightArrow/Button_Buff_RightArrow").GetComponent<Button>();
        base.Awake();
    }
}
