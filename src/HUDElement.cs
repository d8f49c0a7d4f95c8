/*
 * Drives a per-role overlay that tracks a role model on screen and shows its battle information:
 * HP and armor, buff lists, dice check results, skill icons, item and magic notices, and
 * target-selection markers. Install binds the overlay to a RoleModel, parents it under the UI root
 * and wires buttons, input and language events. UnInstall reverses that binding and returns the
 * object for reuse. Each LateUpdate repositions the overlay over the model, refreshes HP, and
 * paces three queues of pooled pop-up elements (hit numbers, buff/attribute changes and item tips)
 * with timers. Queued elements go back to their pools through the animation-finished callbacks
 * they were given on allocation.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DG.Tweening;
using TMPro;
using MOD;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Rewired;

/// <summary>
/// Overlay component for one role; its child references are resolved by fixed hierarchy paths in
/// Awake.
/// </summary>
[ResourceConfig("UI/Prefabs/Common/HUDElement")]
public class HUDElement : MonoBehaviour
{
    /// <summary>
    /// The role this overlay follows. It is null between UnInstall and the next Install, and
    /// LateUpdate then hides the scaled rect and drops dice elements.
    /// </summary>
    [HideInInspector]
    public RoleModel Model;
    /// <summary>
    /// Battle dice results in arrival order. New ones go on the end and RemoveBattleDiceElment
    /// takes them off the front, so the list works as a FIFO queue.
    /// </summary>
    public List<UIBattleDiceElement> DiceElements = new List<UIBattleDiceElement>();
    /// <summary>
    /// Pending "got item" tips, removed one by one as each element's animation-finished callback
    /// fires.
    /// </summary>
    List<HUDGetItemTipElement> _getItemTipElements = new List<HUDGetItemTipElement>();
    /// <summary>
    /// Pending buff add/remove and attribute-change pop-ups. Install replaces this list with a
    /// fresh one.
    /// </summary>
    List<HUDBuffShowElement> _changeShowElements = new List<HUDBuffShowElement>();
    /// <summary>
    /// Pending damage/heal numbers and MISS tips waiting for _UpdateHUDNumShow to start them.
    /// </summary>
    List<UIHudNumElement> _hudNumElements = new List<UIHudNumElement>();
    //显示血量的图片集合
    [SerializeField] Color _healthHpColor;
    /// <summary>
    /// Used when the role's LifeState is SevereWound. Other life states not listed in
    /// UpdateRoleInfo leave the current colour in place.
    /// </summary>
    [SerializeField] Color _severeWoundHpColor;
    [SerializeField] Color _deathHpColor;
    /// <summary>
    /// Objects tinted by _SetHpColor; each may carry an Image or a Text.
    /// </summary>
    [SerializeField] List<GameObject> _hpImageList;
    /// <summary>
    /// Seconds between item tips; the timer below starts equal to it so the first tip plays without
    /// waiting.
    /// </summary>
    [SerializeField] float _itemGetInterval = 0.7f;
    float _getItemTimer = 0.7f;
    /// <summary>
    /// Seconds between starting successive hit numbers; the timer starts at the interval so the
    /// first number shows at once.
    /// </summary>
    [SerializeField] float _hudNumInterval = 0.2f;
    float _hudNumTimer = 0.2f;
    /// <summary>
    /// Seconds between starting successive buff/attribute change pop-ups.
    /// </summary>
    [SerializeField] float _changeShowInterval = 0.3f;
    float _changeShowTimer = 0.3f;
    /// <summary>
    /// Distance along the model transform's right axis that each new hit number is shifted by.
    /// </summary>
    public float HudNumDistance = 0;
    /// <summary>
    /// Added to the skill icon's world position to place the skill detail tip panel.
    /// </summary>
    [SerializeField] private Vector3 _skillDetailOffset;
    /// <summary>
    /// Index into _buffElements of the buff the scroll view was last navigated to. The Previous and
    /// Next buttons move it within the range they check.
    /// </summary>
    private int _curNevigationIndex;
    private ScrollViewNevigation _scrollViewNevigation;
    /// <summary>
    /// Set by ActiveTargetSelectButton; a left click selects this role as a target only while it is
    /// true.
    /// </summary>
    private bool _canSelect;
    private LocalizationKeyData _skillName;
    private LocalizationKeyData _skillDesc;
    private bool _enableSkillPointerEvent;
    private List<HUDBuffElement> _buffElements;
    private UnityEngine.Events.UnityAction<HUDElement> _selectCallback;
    private UnityEngine.Events.UnityAction<HUDElement> _deselectCallback;
    /// <summary>
    /// Built once in Install from the role name and reapplied to the GameObject every LateUpdate.
    /// </summary>
    private string _objName;
    /// <summary>
    /// Not read or written anywhere in this class.
    /// </summary>
    private bool _isPlaying;

    public FastPrefabPool Pool_HudNum;
    public FastPrefabPool Pool_BuffShowElement;
    public FastPrefabPool Pool_BuffElement;
    public FastPrefabPool Pool_DiceElement;
    public FastPrefabPool Pool_GetItemTipElement;
    public RectTransform Rect_Scale;
    public Transform Trans_Battle;
    public Transform Trans_DiceContent;
    public Text Text_DiceNum;
    public Transform Trans_Dice;
    public Transform Trans_Common;
    public Image Image_CommonBg;
    public Image Image_CommonDice;
    public Text Text_SelfCommonCheckResult;
    public Image Image_RewardDice;
    public Text Text_SelfRewardCheckResult;
    public Image Image_PunishDice;
    public Text Text_SelfPunishCheckResult;
    public Image Image_EnemyDice;
    public Text Text_TargetCheckResultNumber;
    public Transform Trans_TextInfoContent;
    public Text Text_CheckSkillName;
    public Text Text_CheckResult;
    public Text Text_CheckAgainstResult;
    public Animator Anim_MagicInfo;
    public Transform Trans_sp_content;
    public Image Image_fx;
    public Image Image_fx_2;
    public Image Image_fx_3;
    public Text Text_MagicName;
    public Transform Trans_SkillShow;
    public Animator Anim_SkillShow;
    public Image Image_SkillIcon;
    public Image Image_ActionOrder;
    public Transform Trans_ItemUsageInfo;
    public Transform Trans_Item1;
    public Image Image_ItemIcon1;
    public Transform Trans_Item2;
    public Image Image_ItemIcon2;
    public Transform Trans_MagnifyingGlass;
    public Image Image_Mouse;
    public Image Image_Space;
    public Transform Trans_HP;
    public Image Image_HPBG;
    public Image Image_H;
    public Image Image_P;
    public Image Image_HPColon;
    public Text Text_HP;
    public Transform Trans_Armor;
    public Image Image_ArmorIcon;
    public Text Text_Armor;
    public Transform Trans_BuffShowElementRoot;
    public Transform Trans_Buff;
    public Transform Trans_BuffElementScroll;
    public Transform Trans_BuffElementRoot;
    public Button Button_Previous;
    public Button Button_Next;
    public Transform Trans_LuckAtk;
    public Transform Trans_LuckAtkOff;
    public Transform Trans_LuckAtkOn;
    public Transform Trans_LuckTextRoot;
    public Text Text_Luck_Before;
    public Text Text_Luck_After;
    public Button Button_LuckAtk;
    public Transform Trans_CharacterName;
    public Text Text_CharacterName;
    public Button Button_LinkSelect;
    public Button Button_TargetSelect;
    public Animator Anim_TargetSelect;
    public Transform Trans_SelectCount1;
    public Transform Trans_SelectCount2;
    public Transform Trans_SelectCount3;
    public Transform Trans_SelectCount;
    public Image Image_SelectCount;
    public Transform Trans_TargetSelectArrow;
    public Button Button_LeftArrow;
    public Button Button_RightArrow;
    public Transform Trans_Miss;
    public Image Image_MissMark;
    public Transform Trans_EditorAction;
    public Animator Anim_EditorAction;
    public Text Text_RoleActionSelect;
    public Transform Trans_HudNum;
    public Transform Trans_CommonRoot;
    public Transform Trans_GetItemTip;
    public Transform Trans_AttrShowElementRoot;

    /// <summary>
    /// All three conditions must hold: a model, the model and any map model it has active, and the
    /// scaled rect active in the hierarchy. Callers drop the tip entirely when this is false rather
    /// than queueing it.
    /// </summary>
    public bool CanShowChangeTip // 能否显示掷骰点特效
    {
        // The checks run in order: bound model first, then model activity, then scaled rect
        // visibility.
        get
        {
            if (Model == null) 
            {
                return false;
            }
            if (!Model.gameObject.activeSelf || (Model.MapModel != null && !Model.MapModel.gameObject.activeSelf)) 
            {
                return false;
            }
            if (!Rect_Scale.gameObject.activeInHierarchy)
            {
                return false;
            }
            return true;
        }
    }
    /// <summary>
    /// Exposes the flag set through ActiveTargetSelectButton.
    /// </summary>
    public bool CanSelectTarget
    {
        get
        {
            return _canSelect;
        }
    }
    /// <summary>
    /// Binds the overlay to a model. Existing button listeners are removed first, so reusing a
    /// pooled overlay does not stack handlers. The scaled rect gets an initial size of 60 UI units
    /// per collider unit; a 1.5 x 2 collider gives 90 x 120. FollowRolePos recomputes this size
    /// every frame in battle.
    /// </summary>
    public void Install(RoleModel model)
    {
        this.gameObject.transform.SetParent(UIRoot.Instance.Trans_ChildElement);
        // A model shown inside the UI gets canvas order 6 instead of 0 so its overlay sorts on top
        // of it.
        int canvasOrder = 0;
        if (model.ShowModelInUI)
        {
            canvasOrder = 6;
        }
        UIRoot.AddCanvas(this.gameObject, canvasOrder);
        Model = model;
        // The name is cached here because LateUpdate writes it to the GameObject each frame.
        _objName = "HUDElement_" + Model.Role.Data.Name;
        Text_CharacterName.text = Model.Role.Data.Name;
        Rect_Scale.sizeDelta = new Vector2(model.Collider.size.x, model.Collider.size.y) * 60;
        Button_Previous.onClick.RemoveAllListeners();
        Button_Previous.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            _OnClickPreviousBuffButton();
        });
        Button_Next.onClick.RemoveAllListeners();
        Button_Next.onClick.AddListener(() => 
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            _OnClickNextBuffButton();
        });
        Button_LuckAtk.onClick.RemoveAllListeners();
        Button_LuckAtk.onClick.AddListener(() =>
        {
            OnClickLuckAtkButton();
        });
        // A long press on the target button is routed to OnLongPress, which has an empty body.
        InputCallback inputCallback = new InputCallback()
        {
            LongPressCallBack = () => { OnLongPress(); }
        };

        
        InputListenerManager.RegisterInputEvent(Button_TargetSelect.gameObject, inputCallback, InputListenerManager.PriorityType.UITigger);
        // The buff lists are recreated per install, so anything a previous owner left in them is
        // not carried over.
        this._buffElements = new List<HUDBuffElement>();
        this._changeShowElements = new List<HUDBuffShowElement>();
        // Init must run before the Previous and Next buttons call Navigate on this component.
        _scrollViewNevigation = Trans_BuffElementScroll.GetComponent<ScrollViewNevigation>();
        _scrollViewNevigation.Init();
        if (BattleHelper.IsInBattle)
        {
            // A battle already in a dialogue (novel) state with a visible map model starts with
            // the battle widgets hidden. Otherwise they are shown.
            if (BattleHelper.FightContent.IsInNovelState && model.MapModel != null && model.MapModel.gameObject.activeSelf)
            {
                ActiveUIOnDialogInBattle(false);
            }else
            {
                ActiveUIOnDialogInBattle(true);
            }
        }
        // Paired with the unsubscribe in UnInstall. Installing twice without uninstalling would
        // register ChangeLanguage twice.
        Singleton<LocalizationHandler>.Instance.LanguageModifiers += ChangeLanguage;
    }
    /// <summary>
    /// Model is cleared first so a LateUpdate running after this treats the overlay as unbound. The
    /// language handler is removed before the object goes back to the pool so a recycled overlay
    /// does not react to language changes.
    /// </summary>
    public void UnInstall()
    {
        Model = null;
        _ClearBattleDiceElement();
        UIRoot.RemoveCanvas(this.gameObject);
        InputListenerManager.UnInputRegister(Button_TargetSelect.gameObject);
        

        Singleton<LocalizationHandler>.Instance.LanguageModifiers -= ChangeLanguage;
        GameHelper.Recycle(this.transform);
    }
    /// <summary>
    /// Queues a number pop-up rather than playing it at once; _UpdateHUDNumShow starts queued
    /// numbers one per interval. A value of zero is dropped. The element comes from Pool_HudNum and
    /// returns there through _UpdateHUDNumElementsOnAnimFinish.
    /// </summary>
    public void ShowHudNum(int num,Transform modelPos,bool isHit)
    {
        if (Model != null) 
        {
            if (!Model.gameObject.activeSelf)
            {
                return;
            }
            if (Model.MapModel != null && !Model.MapModel.gameObject.activeSelf)
            {
                return;
            }
        }
        if (!CanShowChangeTip)
        {
            return;
        }
        if (this.gameObject == null || num == 0)
        {
            return;
        }
        UIHudNumElement element = Pool_HudNum.Alloc<UIHudNumElement>(null);
        // The element keeps its pooled local position and is shifted HudNumDistance units along
        // the model's right axis, so a negative distance pushes it the other way.
        element.transform.localPosition = new Vector3(element.transform.localPosition.x, element.transform.localPosition.y, element.transform.localPosition.z) + modelPos.transform.right * HudNumDistance;
        element.SetElement(num, isHit,(UIHudNumElement o) =>{ _UpdateHUDNumElementsOnAnimFinish(o);});
        _hudNumElements.Add(element);
    }

    /// <summary>
    /// Same queue and recycling path as ShowHudNum, with the fixed text "MISS" in place of a
    /// number.
    /// </summary>
    public void ShowMissTip(Transform modelPos)
    {
        if (!CanShowChangeTip)
        {
            return;
        }
        if (this.gameObject == null)
        {
            return;
        }
        UIHudNumElement element = Pool_HudNum.Alloc<UIHudNumElement>(null);
        element.transform.localPosition = new Vector3(element.transform.localPosition.x, element.transform.localPosition.y, element.transform.localPosition.z) + modelPos.transform.right * HudNumDistance;
        element.SetElement("MISS", (UIHudNumElement o) => { _UpdateHUDNumElementsOnAnimFinish(o); });
        _hudNumElements.Add(element);
    }

    /// <summary>
    /// The Contains check makes a repeated or late callback harmless. An element that was already
    /// cleared by _ClearShowElements is not recycled a second time.
    /// </summary>
    private void _UpdateHUDNumElementsOnAnimFinish(UIHudNumElement element)
    {
        if (element == null)
        {
            return;
        }
        if (_hudNumElements.Contains(element))
        {
            Pool_HudNum.Recycle(element.transform);
            element.Reset();
            _hudNumElements.Remove(element);
        }
    }
    /// <summary>
    /// Starts at most one queued number per interval. With a 0.2 s interval and three numbers
    /// queued, the first starts on the next frame (the timer was preset to the interval), then the
    /// timer resets to 0 and must climb back to 0.2 before the second starts, and so on. Numbers
    /// already playing are skipped, so a number that finished and left the list never blocks the
    /// next.
    /// </summary>
    private void _UpdateHUDNumShow()
    {
        if (_hudNumElements.Count == 0)
        {
            // Presetting the timer to the interval makes the next number that arrives after an
            // idle period appear without delay.
            _hudNumTimer = _hudNumInterval;
            return;
        }
        if (_hudNumTimer >= _hudNumInterval)
        {
            if (_hudNumElements.Count > 0) {
                for (int i = 0; i < _hudNumElements.Count; i++)
                {
                    if (!_hudNumElements[i].IsPlayingAnim)
                    {
                        _hudNumElements[i].PlayShowAnim();
                        break;
                    }
                }
            }

            // The timer resets even when every element was already playing. The next start then
            // waits a full interval.
            _hudNumTimer = 0;
            return;
        }
        _hudNumTimer += Time.deltaTime;
    }
    /// <summary>
    /// Invoked through LocalizationHandler.LanguageModifiers after Install. It only refreshes the
    /// name label because the other texts are rewritten whenever they are next shown.
    /// </summary>
    public void ChangeLanguage()
    {
        if (Model != null && Model.Role != null && Model.Role.Data != null)
        {
            Text_CharacterName.text = Model.Role.Data.Name;
        }
    }
    /// <summary>
    /// Refreshes the HP block every frame from LateUpdate. Outside battle the block is hidden and
    /// nothing else runs. The HP text reads current/max, for example 12/20.
    /// </summary>
    public void UpdateRoleInfo()
    {
        if (!BattleHelper.IsInBattle)
        {
            if (Trans_HP.gameObject.activeSelf)
            {
                Trans_HP.gameObject.SetActive(false);
            }
            return;
        }
        if (Model == null || Model.Role == null || Model.Role.Data == null)
        {
            return;
        }
        if (!Trans_HP.gameObject.activeInHierarchy) 
        {
            Trans_HP.gameObject.SetActive(true);
        }
        Game.BattleRole role = Model.Role;
        //先处理血量显示
        int curHp = role.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp);
        int maxHp = role.Data.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentHp);
        Text_HP.text = curHp.ToString() + "/" + maxHp.ToString();
        // Armor is hidden first and shown again only if the role has armor with a value above
        // zero. An armor value of 0 therefore hides the badge.
        Trans_Armor.gameObject.SetActive(false);
        if (role.HaveArmor() && role.GetArmorValue() > 0)
        {
            int curExHp = role.GetArmorValue();
            Trans_Armor.gameObject.SetActive(true);
            Text_Armor.text = curExHp.ToString();
        }
        if (_hpImageList != null)
        {
            switch (role.Data.LifeState)
            {
                case ELifeState.Healthy:
                    _SetHpColor(_healthHpColor);
                    break;
                case ELifeState.SevereWound:
                    _SetHpColor(_severeWoundHpColor);
                    break;
                case ELifeState.Death:
                    _SetHpColor(_deathHpColor);
                    break;
            }
        }
    }
    /// <summary>
    /// Tints each listed object: an Image is preferred, otherwise a Text. Objects with neither are
    /// left unchanged.
    /// </summary>
    void _SetHpColor(Color color)
    {
        if (_hpImageList != null)
        {
            for (int i = 0; i < _hpImageList.Count; i++)
            {
                if (_hpImageList[i].GetComponent<Image>() != null)
                {
                    _hpImageList[i].GetComponent<Image>().color = color;
                }
                else if (_hpImageList[i].GetComponent<Text>() != null)
                {
                    _hpImageList[i].GetComponent<Text>().color = color;
                }
            }
        }      
    }

    /// <summary>
    /// Resets each buff icon and returns it to Pool_BuffElement, then empties the list. The list
    /// stays usable for the next ShowRoleBuff.
    /// </summary>
    private void _ClearBuffElements()
    {
        if (_buffElements != null)
        {
            _buffElements.ForEach((o) =>
            {
                o.Reset();
                Pool_BuffElement.Recycle(o.transform);
            });
            _buffElements.Clear();
        }
    }
    /// <summary>
    /// Rebuilds the buff icon row from the role's buff list. A buff is shown if it has no config,
    /// or if its config asks for UI display and the buff is not disabled. With more than three
    /// icons the navigation index starts at Count-2; with five icons it starts at 3. With none the
    /// row is hidden. After one frame for layout, the scroll is set to its right end and one more
    /// frame is awaited before returning.
    /// </summary>
    public async Task ShowRoleBuff(Game.BattleRole role)
    {
        if (BattleHelper.IsInBattle)
        {
            if (role != null)
            {
                Trans_Buff.gameObject.SetActive(true);
                _ClearBuffElements();
                // The index is reset even when the role has no buff list, so stale navigation from
                // the previous role is dropped.
                _curNevigationIndex = 0;
                if (role.Data.BuffList != null)
                {
                    int buffShowCount = 0;
                    for (int i = 0; i < role.Data.BuffList.Count; i++)
                    {
                        BuffData buffData = role.Data.BuffList[i];
                        if (buffData.Config == null || (buffData.Config.IsShowUI && !buffData.DisableBuff))
                        {
                            HUDBuffElement buffElement = Pool_BuffElement.Alloc<HUDBuffElement>(null);
                            buffElement.UpdateBuffShow(buffData, Trans_BuffElementScroll.GetComponent<ScrollRect>());
                            buffElement.ActiveButtonNavigation(false);
                            _buffElements.Add(buffElement);
                            buffShowCount += 1;
                        }
                    }
                    if (buffShowCount > 3)
                    {
                        _curNevigationIndex = _buffElements.Count - 2;
                    }
                    else if (buffShowCount == 0)
                    {
                        Trans_Buff.gameObject.SetActive(false);
                    }
                }
                await new WaitForEndOfFrame();
                if (Trans_BuffElementScroll != null && _buffElements.Count > 0)
                {
                    // A horizontal normalized position of 1 is the right edge of the ScrollRect.
                    Trans_BuffElementScroll.GetComponent<ScrollRect>().horizontalNormalizedPosition = 1;
                    await new WaitForEndOfFrame();
                }

            }
        }
        else
        {
            if (Trans_Buff.gameObject.activeSelf)
            {
                Trans_Buff.gameObject.SetActive(false);
            }
        }
    }
    public void CloseBuffShow()
    {
        Trans_Buff.gameObject.SetActive(false);
        _ClearBuffElements();
    }
    /// <summary>
    /// Moves the navigation index up by one while it is at most Count-2, so it stops at the last
    /// icon. With five icons, index 3 becomes 4 and further presses do nothing. Any open detail tip
    /// is closed on every press, even when the index does not move.
    /// </summary>
    void _OnClickPreviousBuffButton()
    {        
        if (_scrollViewNevigation != null)
        {
            if (_curNevigationIndex <= _buffElements.Count - 2)
            {
                _curNevigationIndex += 1;
                _scrollViewNevigation.Navigate(_buffElements[_curNevigationIndex].GetComponent<RectTransform>());
            }
            if (PrefabSingleton<UIDetailedTipPanel>.Instance.IsOpen) 
            {
                PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
            }
        }
    }
    /// <summary>
    /// Moves the navigation index down by one while it is at least 2, so it never goes below 1.
    /// Like Previous, it closes any open detail tip on each press.
    /// </summary>
    void _OnClickNextBuffButton()
    {        
        if (_scrollViewNevigation != null)
        {
            if (_curNevigationIndex >= 2)
            {
                _curNevigationIndex -= 1;
                _scrollViewNevigation.Navigate(_buffElements[_curNevigationIndex].GetComponent<RectTransform>());
            }
            if (PrefabSingleton<UIDetailedTipPanel>.Instance.IsOpen)
            {
                PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
            }
        }
    }

    /// <summary>
    /// Queues one tip per item id and then waits frame by frame until every tip has finished and
    /// left the list. A caller that awaits this is held until all tips have played. When tips
    /// cannot be shown or the list is null it returns at once.
    /// </summary>
    public async Task AddGetItemTipElements(List<int> items)
    {
        if (CanShowChangeTip)
        {
            if (items != null)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    int itemId = items[i];
                    HUDGetItemTipElement element = Pool_GetItemTipElement.Alloc<HUDGetItemTipElement>(null);
                    element.SetElement(itemId, (o) => { _UpdateGetItemElementsOnAnimFinish(o); });
                    _getItemTipElements.Add(element);
                }
                while (_getItemTipElements.Count > 0)
                {
                    await new WaitForEndOfFrame();
                }
            }
        }
    }
    /// <summary>
    /// Recycles a finished tip. The Contains check keeps a second callback for the same element
    /// from recycling it twice.
    /// </summary>
    private void _UpdateGetItemElementsOnAnimFinish(HUDGetItemTipElement element)
    {
        if (element == null)
        {
            return;
        }
        if (_getItemTipElements.Contains(element))
        {
            Pool_GetItemTipElement.Recycle(element.transform);
            element.Reset();
            _getItemTipElements.Remove(element);
        }
    }

    /// <summary>
    /// Keeps the item tip root visible only while tips are pending. At each interval it asks the
    /// first tip not yet fading to fade out, passing the current queue length. If that call did not
    /// actually start the fade, the timer is pushed past the interval so the same check runs again
    /// on the next frame instead of waiting a full interval.
    /// </summary>
    private void _UpdateGetItemShow()
    {
        if (_getItemTipElements.Count == 0)
        {
            _getItemTimer = _itemGetInterval;
            if (Trans_GetItemTip.gameObject.activeSelf) 
            {
                Trans_GetItemTip.gameObject.SetActive(false);
            }
            return;
        }
        else
        {
            if (!Trans_GetItemTip.gameObject.activeSelf) 
            {
                Trans_GetItemTip.gameObject.SetActive(true);
            }
            if (_getItemTimer >= _itemGetInterval)
            {
                // The timer is cleared before the search, so a started fade holds the next one
                // back for a full interval.
                _getItemTimer = 0;
                if (_getItemTipElements.Count > 0)
                {
                    for (int i = 0; i < _getItemTipElements.Count; i++)
                    {
                        if (!_getItemTipElements[i].IsPlayingFadeOutAnim)
                        {
                            _getItemTipElements[i].PlayFadeOutAnim(_getItemTipElements.Count);
                            if (_getItemTipElements[i].IsPlayingFadeOutAnim)
                            {
                                break;
                            }
                            else
                            {
                                _getItemTimer = _itemGetInterval + 1;
                                return;
                            }
                        }
                    }
                }
                return;
            }
            _getItemTimer += Time.deltaTime;
        }
    }

    /// <summary>
    /// Queues a "buff gained" pop-up for each id whose config exists and is marked for UI display.
    /// Ids without such a config are skipped silently. Elements are parented under the buff pop-up
    /// root.
    /// </summary>
    public void AddBuff(List<int> buffs)
    {
        if (!CanShowChangeTip)
        {
            return;
        }
        if (buffs != null)
        {
            for (int i = 0; i < buffs.Count; i++)
            {
                BuffTableData buffCfg = ResManager.Instance.BuffFactory.GetConfig(buffs[i]);
                if (buffCfg == null || !buffCfg.IsShowUI)
                {
                    continue;
                }
                HUDBuffShowElement element = Pool_BuffShowElement.Alloc<HUDBuffShowElement>(Trans_BuffShowElementRoot);
                element.SetElement(buffs[i], true, (o) => { _OnChangeElementAnimFinish(o); });
                _changeShowElements.Add(element);
            }
        }
    }

    /// <summary>
    /// Mirror of AddBuff that passes false so each element shows the buff as removed. It uses the
    /// same queue and the same filtering.
    /// </summary>
    public void RemoveBuff(List<int> buffs)
    {
        if (!CanShowChangeTip)
        {
            return;
        }
        if (buffs != null)
        {
            for (int i = 0; i < buffs.Count; i++)
            {
                BuffTableData buffCfg = ResManager.Instance.BuffFactory.GetConfig(buffs[i]);
                if (buffCfg == null || !buffCfg.IsShowUI)
                {
                    continue;
                }
                HUDBuffShowElement element = Pool_BuffShowElement.Alloc<HUDBuffShowElement>(Trans_BuffShowElementRoot);
                element.SetElement(buffs[i], false, (o) => { _OnChangeElementAnimFinish(o); });
                _changeShowElements.Add(element);
            }
        }
    }

    /// <summary>
    /// Queues a pop-up for each extra-attribute change with a non-zero delta. In battle only San
    /// and Mp qualify, while outside battle Gold, Luck, Parts and Bullet qualify as well. Entries
    /// that are not RoleExtraChange are ignored.
    /// </summary>
    public void AddAttrChangeElement(ChangeInfoData data)
    {
        if (!CanShowChangeTip)
        {
            return;
        }
        if (data == null || data.Datas == null)
        {
            return;
        }
        // 确认显示的属性
        for (int i = 0; i < data.Datas.Count; i++)
        {
            BaseChangeData baseData = data.Datas[i];
            if (baseData is RoleExtraChange)
            {
                RoleExtraChange changeData = baseData as RoleExtraChange;
                if (changeData != null)
                {
                    bool isShowValue = false;
                    if (BattleHelper.IsInBattle)
                    {
                        // 战斗中显示：San（精神值）和 Mp（魔力值）
                        isShowValue = changeData.ExtraType == ERoleExtraAttribute.CurrentSan || changeData.ExtraType == ERoleExtraAttribute.CurrentMp;
                    }
                    else
                    {
                        // 非战斗中显示：San（精神值）、Mp（魔力值）、金钱、幸运、零件、弹药
                        isShowValue = changeData.ExtraType == ERoleExtraAttribute.CurrentSan || changeData.ExtraType == ERoleExtraAttribute.CurrentMp || changeData.ExtraType == ERoleExtraAttribute.Gold || changeData.ExtraType == ERoleExtraAttribute.Luck || changeData.ExtraType == ERoleExtraAttribute.Parts || changeData.ExtraType == ERoleExtraAttribute.Bullet;
                    }
                    if (isShowValue)
                    {
                        // The delta is the new value minus the previous value. San going from 50
                        // to 45 gives -5 and a negative pop-up; a change of 0 is skipped.
                        int value = changeData.NextVaule - changeData.UpVaule;
                        if (value != 0)
                        {
                            // These elements sit under the attribute root, but they still share
                            // Pool_BuffShowElement and the change queue with buff pop-ups. Both
                            // kinds are therefore paced together by _UpdateChangeElementShow.
                            HUDBuffShowElement element = Pool_BuffShowElement.Alloc<HUDBuffShowElement>(Trans_AttrShowElementRoot);
                            bool isPos = value > 0;
                            element.SetAttrElement(changeData.ExtraType, isPos, value, (o) => { _OnChangeElementAnimFinish(o); });
                            _changeShowElements.Add(element);
                        }
                    }
                }
            }
            
        }
    }
    /// <summary>
    /// Shared finish handler for buff and attribute pop-ups. It resets the element, returns it to
    /// the pool and removes it from the queue only if the element is still queued.
    /// </summary>
    private void _OnChangeElementAnimFinish(HUDBuffShowElement element)
    {
        if (element == null)
        {
            return;
        }
        if (_changeShowElements != null && _changeShowElements.Contains(element))
        {
            element.Reset();
            Pool_BuffShowElement.Recycle(element.transform);
            _changeShowElements.Remove(element);
        }
    }

    /// <summary>
    /// Only hides the root. _UpdateChangeElementShow reactivates it as soon as the queue is
    /// non-empty again.
    /// </summary>
    public void CloseBuffShowElement()
    {
        Trans_BuffShowElementRoot.gameObject.SetActive(false);
    }

    /// <summary>
    /// Paces buff and attribute pop-ups the same way _UpdateHUDNumShow paces numbers: at most one
    /// new animation per interval, starting with the first element not already animating. The timer
    /// is preset to the interval while the queue is empty.
    /// </summary>
    private void _UpdateChangeElementShow()
    {
        if (_changeShowElements.Count == 0)
        {
            _changeShowTimer = _changeShowInterval;
            return;
        }
        if(!Trans_BuffShowElementRoot.gameObject.activeSelf) 
        {
            Trans_BuffShowElementRoot.gameObject.SetActive(true);
        }
        if (_changeShowTimer >= _changeShowInterval)
        {
            if (_changeShowElements.Count > 0) 
            {
                for (int i = 0; i < _changeShowElements.Count; i++)
                {
                    if (!_changeShowElements[i].IsAnimPlaying)
                    {
                        _changeShowElements[i].PlayAnim();
                        break;
                    }
                }
            }         

            _changeShowTimer = 0;
            return;
        }
        _changeShowTimer += Time.deltaTime;
    }

    /// <summary>
    /// Stores the name and description that OnSkillPointerEnter passes to the detail tip panel.
    /// With activeShow false, only the sprite and tip data change and the icon's visibility is left
    /// as it was.
    /// </summary>
    public void ShowSkillIcon(Sprite sprite, LocalizationKeyData name = null, LocalizationKeyData desc = null, bool enablePointerEvent = true, bool activeShow = true)
    {
        if (activeShow)
        {
            ActiveSkillIcon();
        }
        Image_SkillIcon.sprite = sprite;
        _skillName = name;
        _skillDesc = desc;
        _enableSkillPointerEvent = enablePointerEvent;
    }
    /// <summary>
    /// Restarts the Show state from its first frame on layer 0 before activating the object.
    /// </summary>
    public void ActiveSkillIcon()
    {
        Anim_SkillShow.Play("Show", 0, 0);
        Trans_SkillShow.gameObject.SetActive(true);
    }
    /// <summary>
    /// Always closes the detail tip panel. With waitForAnim it plays Hide and waits 0.16 s before
    /// deactivating. Callers that do not await it continue at once, and the deactivation then lands
    /// after that delay.
    /// </summary>
    async public Task CloseSkillIcon(bool waitForAnim = false)
    {
        PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
        if (waitForAnim)
        {
            Anim_SkillShow.Play("Hide", 0, 0);
            await new WaitForSeconds(0.16f);
        }        
        Trans_SkillShow.gameObject.SetActive(false);
    }

    /// <summary>
    /// Orders below 1 hide the badge. Otherwise the order value itself is passed to UIImageSwitch
    /// as the image index.
    /// </summary>
    public void ShowActionOrder(int order)
    {
        if (order < 1)
        {
            Image_ActionOrder.gameObject.SetActive(false);
            return;
        }
        else
        {
            Image_ActionOrder.gameObject.SetActive(true);
            UIImageSwitch orderSwitch = Image_ActionOrder.GetComponent<UIImageSwitch>();
            if (orderSwitch != null)
            {
                orderSwitch.SetImage(order);
            }
        }
    }
    /// <summary>
    /// Opens the tip only when pointer events were enabled for the current icon and the icon is
    /// visible. Exit closes the panel unconditionally.
    /// </summary>
    public void OnSkillPointerEnter(BaseEventData data)
    {
        if (_enableSkillPointerEvent && Trans_SkillShow.gameObject.activeSelf)
        {
            PrefabSingleton<UIDetailedTipPanel>.Instance.Open(_skillDesc, Image_SkillIcon.transform.position + _skillDetailOffset, _skillName);
        }
    }

    public void OnSkillPointerExit(BaseEventData data)
    {
        PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
    }

    /// <summary>
    /// Shows a single check result. Results with no role or a check value of 0 or less are ignored.
    /// A result counts as a success when its level is at least that of Success, and the background
    /// uses image 0 for success and 1 for failure.
    /// </summary>
    public void ShowNormalDice(DiceResultData data)
    {
        if (data == null || data.Role == null || data.CheckValue <= 0)
        {
            return;
        }
        // Not awaited. The skill icon's hide animation runs alongside the dice animation that
        // starts below.
        CloseSkillIcon(true);
        bool isSuccess = BattleHelper.GetLevel(data.Result) >= BattleHelper.GetLevel(EDiceResult.Success);
        UIImageSwitch bgSwitch = Image_CommonBg.GetComponent<UIImageSwitch>();
        if (bgSwitch != null)
        {
            bgSwitch.SetImage(isSuccess ? 0 : 1);
        }
        Text_CheckSkillName.text = data.CheckNameKey.GetValue();
        Text_CheckResult.gameObject.SetActive(true);
        Text_CheckAgainstResult.gameObject.SetActive(false);
        Text_CheckResult.text = BattleHelper.GetLocalization(data.Result).GetValue();
        // Exactly one of the three dice images is active for a given dice type. All three texts
        // get the same value, so whichever image is active shows the right number.
        Image_CommonDice.gameObject.SetActive(data.DiceType == EExDiceType.Normal);
        Image_RewardDice.gameObject.SetActive(data.DiceType == EExDiceType.Reward);
        Image_PunishDice.gameObject.SetActive(data.DiceType == EExDiceType.Punish);
        Text_SelfCommonCheckResult.text = data.ResultValue.ToString();
        Text_SelfRewardCheckResult.text = data.ResultValue.ToString();
        Text_SelfPunishCheckResult.text = data.ResultValue.ToString();
        Trans_Dice.gameObject.SetActive(true);
        Animator diceAnim = Trans_Dice.GetComponent<Animator>();
        if (diceAnim != null)
        {
            // Uses the dice animation speed from the settings panel when that panel exists, and
            // falls back to normal speed otherwise.
            if (PrefabSingleton<UIGameSetPanel>.HasInstance)
            {
                diceAnim.speed = PrefabSingleton<UIGameSetPanel>.Instance.DiceAnimSpeed;
            }
            else
            {
                diceAnim.speed = 1;
            }
            diceAnim.Play("CommonDice");
        }

    }

    /// <summary>
    /// Shows an opposed check. The title joins both check names as "A-B" when they differ. The
    /// source wins only with a strictly higher result level, so a tie shows as failure.
    /// </summary>
    public void ShowSkillCompareDice(DiceResultData sourceData, DiceResultData targetData)
    {
        if (sourceData == null || targetData == null)
        {
            return;
        }
        CloseSkillIcon(true);
        if (sourceData.CheckNameKey != targetData.CheckNameKey)
        {
            Text_CheckSkillName.text = string.Format("{0}-{1}", sourceData.CheckNameKey.GetValue(), targetData.CheckNameKey.GetValue());
        }
        else
        {
            Text_CheckSkillName.text = sourceData.CheckNameKey.GetValue();
        }
        bool isSuccess = false;
        string resultStr = "";
        if (BattleHelper.GetLevel(sourceData.Result) > BattleHelper.GetLevel(targetData.Result))
        {
            isSuccess = true;
            resultStr = BattleHelper.GetLocalization(EDiceResult.Success).GetValue();
        }else
        {
            isSuccess = false;
            resultStr = BattleHelper.GetLocalization(EDiceResult.Fail).GetValue();
        }
        UIImageSwitch bgSwitch = Image_CommonBg.GetComponent<UIImageSwitch>();
        if (bgSwitch != null)
        {
            bgSwitch.SetImage(isSuccess ? 0 : 1);
        }
        Text_CheckResult.gameObject.SetActive(false);
        Text_CheckAgainstResult.gameObject.SetActive(true);
        // The localized template receives the success or fail text as its first format argument.
        Text_CheckAgainstResult.text = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("对抗结果提示"), resultStr);
        Image_CommonDice.gameObject.SetActive(sourceData.DiceType == EExDiceType.Normal);
        Image_RewardDice.gameObject.SetActive(sourceData.DiceType == EExDiceType.Reward);
        Image_PunishDice.gameObject.SetActive(sourceData.DiceType == EExDiceType.Punish);
        Text_SelfCommonCheckResult.text = sourceData.ResultValue.ToString();
        Text_SelfRewardCheckResult.text = sourceData.ResultValue.ToString();
        Text_SelfPunishCheckResult.text = sourceData.ResultValue.ToString();
        // The opponent's dice image is picked by index: 0 Normal, 1 Reward, 2 Punish. Other dice
        // types leave the previous image.
        UIImageSwitch imageSwitch = Image_EnemyDice.GetComponent<UIImageSwitch>();
        if (imageSwitch != null)
        {
            switch(targetData.DiceType)
            {
                case EExDiceType.Normal:
                    imageSwitch.SetImage(0);
                    break;
                case EExDiceType.Reward:
                    imageSwitch.SetImage(1);
                    break;
                case EExDiceType.Punish:
                    imageSwitch.SetImage(2);
                    break;
            }
        }
        Text_TargetCheckResultNumber.text = targetData.ResultValue.ToString();
        Trans_Dice.gameObject.SetActive(true);
        Animator diceAnim = Trans_Dice.GetComponent<Animator>();
        if (diceAnim != null)
        {
            if (PrefabSingleton<UIGameSetPanel>.HasInstance)
            {
                diceAnim.speed = PrefabSingleton<UIGameSetPanel>.Instance.DiceAnimSpeed;
            }
            else
            {
                diceAnim.speed = 1;
            }
            diceAnim.Play("CompareDice");
        }

    }

    /// <summary>
    /// Clears queued battle dice and the big dice panel, re-activates the dice content container
    /// and hides the skill icon without waiting for its animation.
    /// </summary>
    public void ResetDiceElement()
    {
        _ClearBattleDiceElement();
        Trans_Dice.gameObject.SetActive(false);
        Trans_DiceContent.gameObject.SetActive(true);
        CloseSkillIcon(false);
    }
    /// <summary>
    /// Adds one small dice result to the stacked list. A result with no outcome, no check id and a
    /// non-custom check type is ignored. A missing outcome on any other check is written back into
    /// the caller's data as GreatFail.
    /// </summary>
    public void ShowBattleDice(DiceResultData data,int max,DiceResultData target, bool isCompare = false)
    {
        if (data.Result == EDiceResult.None && data.CheckId == 0 && data.CheckType != EDiceValueType.Custom)
        {
            return;
        }
        if (data.Result == EDiceResult.None)
        {
            data.Result = EDiceResult.GreatFail;
        }
        Text_DiceNum.gameObject.SetActive(false);
        UIBattleDiceElement element = Pool_DiceElement.Alloc<UIBattleDiceElement>(null);
        // The first element gets layer max, and each later one gets one less than the last
        // element's layer. With max 10, three results get layers 10, 9 and 8.
        int curLayer = max;
        if (DiceElements.Count != 0)
        {
            curLayer = DiceElements[DiceElements.Count-1].Layer - 1;
        }
        if (!isCompare)
        {
            element.ShowNormalDice(data, curLayer);
        }
        else
        {
            element.ShowSkillCompareDice(data, target, curLayer);
        }
        DiceElements.Add(element);
        // The counter appears only when more than one result is stacked, for example "X3".
        Text_DiceNum.gameObject.SetActive(DiceElements.Count > 1);
        Text_DiceNum.text = "X" + DiceElements.Count;

    }
    /// <summary>
    /// Removes the oldest result (index 0). The counter is computed before removal: with three
    /// results it shows "X2" and stays visible because 3 &gt; 2. When the last result is removed
    /// the container is hidden.
    /// </summary>
    public void RemoveBattleDiceElment()
    {
        if (DiceElements.Count > 0) 
        {
            if (!Trans_DiceContent.gameObject.activeInHierarchy) 
            {
                Trans_DiceContent.gameObject.SetActive(true);
            }
            UIBattleDiceElement element = DiceElements[0];
            // The Close animation is started, and the element is returned to the pool in the same
            // call.
            element.PlayAnim("Close");
            Text_DiceNum.gameObject.SetActive(DiceElements.Count > 2);
            Text_DiceNum.text = "X" + (DiceElements.Count - 1);
            Pool_DiceElement.Recycle(element.transform);
            DiceElements.Remove(element);
        }
        if (DiceElements.Count == 0)
        {
            Trans_DiceContent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns every dice element to the pool without playing its close animation. LateUpdate and
    /// UnInstall call this when the overlay is hidden or unbound.
    /// </summary>
    private void _ClearBattleDiceElement()
    {
        if (DiceElements == null || DiceElements.Count == 0)
        {
            return;
        }
        DiceElements.ForEach(_i => { Pool_DiceElement.Recycle(_i.transform); });
        DiceElements.Clear();
    }

    public void ClearDiceShow()
    {
        Trans_Dice.gameObject.SetActive(false);
    }

    /// <summary>
    /// Loads icons for the first two items only and assigns them to the two slots; index 2 skips
    /// loading. The panel shows for 0.8 s and then hides itself. An empty or null list does
    /// nothing, not even closing the skill icon.
    /// </summary>
    public async Task ShowItemUsageInfo(List<MOD_Dynamic_Item> items)
    {
        if (items != null && items.Count > 0)
        {
            CloseSkillIcon(true);
            for (int i = 0; i < items.Count; i++)
            {
                Sprite loadSpr = null;
                switch (i)
                {
                    case 2:
                        break;
                    default:
                        // Each load is awaited in turn, so the icons are assigned in order before
                        // the panel is shown.
                        await ResourceLibraryHelper.GetResLoad(items[i].Config.IconPathReference, (o) => loadSpr = o);
                        if (i == 0)
                        {
                            Image_ItemIcon1.sprite = loadSpr;
                        }
                        else if (i == 1)
                        {
                            Image_ItemIcon2.sprite = loadSpr;
                        }
                        break;
                }
            }
            Trans_Item1.gameObject.SetActive(items.Count >= 1);
            Trans_Item2.gameObject.SetActive(items.Count >= 2);
            Trans_ItemUsageInfo.gameObject.SetActive(true);
            await new WaitForSeconds(0.8f);
            Trans_ItemUsageInfo.gameObject.SetActive(false);
        }
    }
    public void ClearItemUsageInfo()
    {
        Trans_ItemUsageInfo.gameObject.SetActive(false);
    }
    /// <summary>
    /// Awaits the skill icon hide (0.16 s), shows the magic name for 1.5 s, plays the close
    /// animation, then hides after another 0.5 s, about 2.16 s in total. A null key keeps the
    /// previous name text.
    /// </summary>
    public async Task ShowMagicInfo(LocalizationKeyData nameKey)
    {
        await CloseSkillIcon(true);
        if (nameKey != null)
        {
            Text_MagicName.text = nameKey.GetValue();
        }
        Anim_MagicInfo.gameObject.SetActive(true);
        await new WaitForSeconds(1.5f);
        Anim_MagicInfo.Play("HUDDiceClose");
        await new WaitForSeconds(0.5f);
        Anim_MagicInfo.gameObject.SetActive(false);
    }

    public void ClearMagicInfo()
    {
        Anim_MagicInfo.gameObject.SetActive(false);
    }
    /// <summary>
    /// Toggles both the target button and the link button, so selection input and its visuals
    /// appear together.
    /// </summary>
    public void ShowTargetSelect(bool isShow)
    {
        Button_TargetSelect.gameObject.SetActive(isShow);
        Button_LinkSelect.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// Random target types hide both the count badges and the selection animation. Counts 1 and 2
    /// use their own marker, 3 or more enables the third marker, and above 3 the numbered badge is
    /// also shown. The badge image index is count-1, so 5 selects image 4.
    /// </summary>
    public void UpdateTargetSelectShow(ETargetSelect type,bool isMultiSelect,int selectCount)
    {
        bool showSelectCount = true;
        switch(type)
        {
            case ETargetSelect.Enemy_Random:
            case ETargetSelect.Self_Random:
            case ETargetSelect.All_Random:
                showSelectCount = false;
                break;
        }
        if (showSelectCount)
        {
            Trans_SelectCount.gameObject.SetActive(selectCount > 3);
            Trans_SelectCount1.gameObject.SetActive(selectCount == 1);
            Trans_SelectCount2.gameObject.SetActive(selectCount == 2);
            Trans_SelectCount3.gameObject.SetActive(selectCount >= 3);
            UIImageSwitch switchImage = Image_SelectCount.GetComponent<UIImageSwitch>();
            if (switchImage != null)
            {
                switchImage.SetImage(selectCount - 1);
            }
        }
        ActiveTargetSelectShow(showSelectCount);
    }
    /// <summary>
    /// Hides the selection animation, all count markers and the magnifying glass.
    /// </summary>
    public void ClearTargetSelectShow()
    {
        ActiveTargetSelectShow(false);
        Trans_SelectCount1.gameObject.SetActive(false);
        Trans_SelectCount2.gameObject.SetActive(false);
        Trans_SelectCount3.gameObject.SetActive(false);
        Trans_SelectCount.gameObject.SetActive(false);
        Trans_MagnifyingGlass.gameObject.SetActive(false);
    }

    /// <summary>
    /// Changes only the flag read on left click; the button's appearance is not changed.
    /// </summary>
    public void ActiveTargetSelectButton(bool active)
    {
        _canSelect = active;
    }
    /// <summary>
    /// Both callbacks are replaced on every call. Omitting the deselect argument clears any earlier
    /// deselect callback.
    /// </summary>
    public void SetSelectCallback(UnityEngine.Events.UnityAction<HUDElement> selectCallback, UnityEngine.Events.UnityAction<HUDElement> deselectCallback = null)
    {
        _selectCallback = selectCallback;
        _deselectCallback = deselectCallback;
    }
    /// <summary>
    /// During team-position swapping a click is routed to the swap handler instead of adding a
    /// target. Outside battle, or while selection is disabled, the click does nothing.
    /// </summary>
    void _OnClickTargetSelectButton() 
    {
        if (BattleHelper.IsInBattle)
        {
            if (_canSelect)
            {
                if (PrefabSingleton<UIBattlePanel>.Instance.IsChangeTeamPos)
                {
                    PrefabSingleton<UIBattlePanel>.Instance.OnClickRoleInChangeTeammatePosState(Model.Role);
                    return;
                }
                PrefabSingleton<UIBattlePanel>.Instance.AddTarget(Model.Role);
            }

        }
    }

    /// <summary>
    /// Opens the role's detail panel, right-click only, and only in battle.
    /// </summary>
    void _ShowCharacterDetailPanel()
    {
        if (BattleHelper.IsInBattle)
        {
            PrefabSingleton<UIBattlePanel>.Instance.SetBackButtonLayer(5);
            PrefabSingleton<UIBattlePanel>.Instance.ShowCharacterDetailInfo(Model.Role);
        }
    }

    public void ActiveTargetSelectShow(bool active)
    {
        Anim_TargetSelect.gameObject.SetActive(active);
    }
    public void ActiveArrowShow(bool active)
    {
        Trans_TargetSelectArrow.gameObject.SetActive(active);
    }
    public void ActiveSeperateArrowShow(bool activeLeftArrow,bool activeRightArrow)
    {
        Button_LeftArrow.gameObject.SetActive(activeLeftArrow);
        Button_RightArrow.gameObject.SetActive(activeRightArrow);
    }

    /// <summary>
    /// Existing listeners are removed first, so each call replaces the previous arrow handlers.
    /// Null actions are allowed and make the arrow a no-op.
    /// </summary>
    public void SetArrowClickEvents(UnityEngine.Events.UnityAction onClickLeftArrow, UnityEngine.Events.UnityAction onClickRightArrow)
    {
        Button_LeftArrow.onClick.RemoveAllListeners();
        Button_LeftArrow.onClick.AddListener(() =>
        {
            onClickLeftArrow?.Invoke();
        });
        Button_RightArrow.onClick.RemoveAllListeners();
        Button_RightArrow.onClick.AddListener(() =>
        {
            onClickRightArrow?.Invoke();
        });
    }

    /// <summary>
    /// Controls the action-choice prompt. Roles that are neither AI-controllable nor the hero role
    /// never show it. Otherwise it shows only in the action stage for the role currently in
    /// control, while no skill icon is showing, no item is in use and the role can act. Without a
    /// fight context the prompt keeps its last state.
    /// </summary>
    private void _UpdateRoleActionOverShow()
    {
        if (Model == null || Model.Role == null)
        {
            return;
        }
        if (!Model.Role.Data.CanControlAI && Model.Role != BattleHelper.Record.HeroRole)
        {
            Trans_EditorAction.gameObject.SetActive(false);
            return;
        }
        if (BattleHelper.FightContent != null)
        {
            Trans_EditorAction.gameObject.SetActive(BattleHelper.FightContent.CurrentPhase == Game.EFightPhase.ActionStage 
                && BattleHelper.FightContent.CurControlRole == Model.Role
                && !Trans_SkillShow.gameObject.activeInHierarchy
                && !PrefabSingleton<UIBattlePanel>.Instance.IsUsingItem
                && !Model.Role.IsUnableAct);
        }
    }

    public void ActiveLuckAtk(bool active)
    {
        Trans_LuckAtk.gameObject.SetActive(active);
    }

    /// <summary>
    /// Only writes the two numbers; visibility is handled by ActiveLuckAtk and SetLuckAtkState.
    /// </summary>
    public void ShowLuckAtkAttrCost(int beforeValue,int afterValue)
    {
        Text_Luck_Before.text = beforeValue.ToString();
        Text_Luck_After.text = afterValue.ToString();
    }

    /// <summary>
    /// Runs synchronously despite being async. On and off are mutually exclusive, and the cost text
    /// is shown only in the off state.
    /// </summary>
    public async Task SetLuckAtkState(bool active)
    {
        Trans_LuckAtkOn.gameObject.SetActive(active);
        Trans_LuckAtkOff.gameObject.SetActive(!active);
        Trans_LuckTextRoot.gameObject.SetActive(!active);
    }

    /// <summary>
    /// Forwards the click to the battle panel, which owns the luck attack logic.
    /// </summary>
    public void OnClickLuckAtkButton()
    {
        if (BattleHelper.IsInBattle)
        {
            PrefabSingleton<UIBattlePanel>.Instance.OnClickLuckAtkButton();
        }
    }

    /// <summary>
    /// Hides or restores the HP background, buff row, buff buttons and skill icon for dialogue
    /// scenes in battle. Hiding also hides the dice panels, but restoring does not bring them back.
    /// Outside battle nothing changes.
    /// </summary>
    public void ActiveUIOnDialogInBattle(bool active)
    {
        if (!BattleHelper.IsInBattle)
        {
            return;
        }
        if (!active)
        {
            if (Trans_Dice.gameObject.activeInHierarchy) 
            {
                Trans_Dice.gameObject.SetActive(active);
            }
            if (Trans_DiceContent.gameObject.activeInHierarchy) 
            {
                Trans_DiceContent.gameObject.SetActive(active);
            }           
        }
        Image_HPBG.gameObject.SetActive(active);
        Trans_BuffElementScroll.gameObject.SetActive(active);
        Button_Previous.gameObject.SetActive(active);
        Button_Next.gameObject.SetActive(active);
        Anim_SkillShow.gameObject.SetActive(active);
        //Manager selectable 是ui的基类所以单独开关会有问题
        Button_TargetSelect.interactable = active;
        Button_LinkSelect.interactable = active;
    }

    /// <summary>
    /// Hides every battle widget and returns the buff icons to their pool. Pending pop-up queues
    /// are not cleared here.
    /// </summary>
    public void ClearElementOnBattleFinish()
    {
        Trans_DiceContent.gameObject.SetActive(false);
        Trans_Dice.gameObject.SetActive(false);
        Anim_MagicInfo.gameObject.SetActive(false);
        Trans_SkillShow.gameObject.SetActive(false);
        Trans_ItemUsageInfo.gameObject.SetActive(false);
        Trans_MagnifyingGlass.gameObject.SetActive(false);
        Trans_HP.gameObject.SetActive(false);
        Trans_BuffShowElementRoot.gameObject.SetActive(false);
        CloseBuffShow();
        Trans_LuckAtk.gameObject.SetActive(false);
        Trans_CharacterName.gameObject.SetActive(false);
        Trans_Miss.gameObject.SetActive(false);
        Trans_EditorAction.gameObject.SetActive(false);
    }

    /// <summary>
    /// Moves the scaled rect over the model. In battle, head, feet, front and back points are
    /// projected to the overlay's local space. The rect is sized to their span and centred between
    /// them: front x -40, back x 40, feet y -100 and head y 60 give an 80 x 160 rect centred at (0,
    /// -20). Outside battle the model's vertical midpoint is projected through the UI or room
    /// camera and placed by the UI camera.
    /// </summary>
    public void FollowRolePos()
    {
        if (Model != null)
        {
            Vector3 camPos = Vector3.zero;
            Vector3 bottomCenter = Model.CenterPos;
            Vector3 roleTailPos = new Vector3(0, Model.Collider.size.y, 0);
            // The midpoint between the feet and the top of the collider, taken in world space,
            // with z forced to 0.
            Vector3 ModelCentrePos = (new Vector3(Model.BottomPos.x, Model.transform.TransformPoint(roleTailPos).y, 0) + Model.BottomPos) / 2;
            if (BattleHelper.IsInBattle && BattleHelper.BattleCam != null)
            {
                Vector3 ModelHeadToScreenPos = BattleHelper.BattleCam.WorldToScreenPoint(Model.HeadPos);	  //头在屏幕中的位置
                Vector3 ModelBottomToScreenPos = BattleHelper.BattleCam.WorldToScreenPoint(Model.BottomPos);	//脚底在屏幕中的位置
                Vector3 ModelFrontToScreenPos = BattleHelper.BattleCam.WorldToScreenPoint(Model.Trans_Front.position);	//前碰撞箱在屏幕中的位置
                Vector3 ModelBackToScreenPos = BattleHelper.BattleCam.WorldToScreenPoint(Model.Trans_Back.position);	  //后碰撞箱在屏幕中的位置

                Vector3 UIModelHeadToWorldPos = BattleHelper.ScreenPointToUILocalPoint(GetComponent<RectTransform>(), ModelHeadToScreenPos);		//头在UI上的位置
                Vector3 UIModelBottomToWorldPos = BattleHelper.ScreenPointToUILocalPoint(GetComponent<RectTransform>(), ModelBottomToScreenPos);	//脚在UI上的位置
                Vector3 UIModelFrontWorldPos = BattleHelper.ScreenPointToUILocalPoint(GetComponent<RectTransform>(), ModelFrontToScreenPos);		  //前碰撞箱在UI上的位置
                Vector3 UIModelBackWorldPos = BattleHelper.ScreenPointToUILocalPoint(GetComponent<RectTransform>(), ModelBackToScreenPos);			  //后碰撞箱在UI上的位置

                //获取血条保留宽度和高度的单位是像素
                float retainRectHeight = Mathf.Abs(UIModelBottomToWorldPos.y - UIModelHeadToWorldPos.y);
                float retainRectWidth = Mathf.Abs(UIModelBackWorldPos.x - UIModelFrontWorldPos.x);
                Rect_Scale.sizeDelta = new Vector2(retainRectWidth, retainRectHeight);



                camPos.z = this.gameObject.transform.position.z;
                Rect_Scale.transform.localPosition = new Vector3(UIModelFrontWorldPos.x + ((UIModelBackWorldPos.x - UIModelFrontWorldPos.x) / 2), UIModelBottomToWorldPos.y + ((UIModelHeadToWorldPos.y - UIModelBottomToWorldPos.y) / 2), 0);
            }
            else if (!BattleHelper.IsInBattle && BattleHelper.WorldContent != null && BattleHelper.WorldContent.CurrentActiveRoom != null && BattleHelper.WorldContent.CurrentActiveRoom.RoomEntity.Cam != null)
            {
                if (Model.ShowModelInUI)
                {
                    camPos = PrefabSingleton<UIRoot>.Instance.CurrentCamera.WorldToScreenPoint(ModelCentrePos);
                }
                else
                {
                    camPos = BattleHelper.WorldContent.CurrentActiveRoom.RoomEntity.Cam.WorldToScreenPoint(ModelCentrePos);
                }
                // The screen point takes the overlay's own z, so ScreenToWorldPoint puts the rect
                // at the overlay's depth.
                camPos.z = this.gameObject.transform.position.z;
                if (PrefabSingleton<UIRoot>.HasInstance && PrefabSingleton<UIRoot>.Instance.CurrentCamera != null)
                {
                    Vector3 uiPos = PrefabSingleton<UIRoot>.Instance.CurrentCamera.ScreenToWorldPoint(camPos);
                    Rect_Scale.transform.position = uiPos;
                }
            }
        }
    }

    // 清空HUD显示元素时调用的函数
    private void _ClearShowElements()
    {
        // Returns queued numbers and change pop-ups to their pools and presets the timers so the
        // next pop-up shows at once. Pending item tips are left in their list.
        if (_hudNumElements.Count > 0)
        {
            _hudNumElements.ForEach((o) =>
            {
                o.Reset();
                Pool_HudNum.Recycle(o.transform);
            });
            _hudNumElements.Clear();
            _hudNumTimer = _hudNumInterval;
        }
        if (_changeShowElements.Count > 0)
        {
            _changeShowElements.ForEach((o) =>
            {
                o.Reset();
                Pool_BuffShowElement.Recycle(o.transform);
            });
            _changeShowElements.Clear();
            _getItemTimer = _itemGetInterval;
            _changeShowTimer = _changeShowInterval;
        }
    }
    public void OnPointerEnter(BaseEventData data)
    {
        Trans_MagnifyingGlass.gameObject.SetActive(true);
    }
    public void OnPointerExit(BaseEventData data)
    {
        Trans_MagnifyingGlass.gameObject.SetActive(false);
    }
    /// <summary>
    /// Every click plays the button sound. A left click tries target selection, a right click opens
    /// the character detail panel, and other buttons do nothing more. The event data is cast to
    /// PointerEventData without a type check.
    /// </summary>
    public void OnPointerClick(BaseEventData data)
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        PointerEventData pData = data as PointerEventData;
        if (pData.button == PointerEventData.InputButton.Left)
        {
            _OnClickTargetSelectButton();
        }
        else if (pData.button == PointerEventData.InputButton.Right)
        {
            _ShowCharacterDetailPanel();
        }
    }

    public void OnLongPress()
    {
    }

    /// <summary>
    /// The select callback runs before the highlight is shown, while the deselect callback runs
    /// after it is hidden.
    /// </summary>
    public void OnSelect()
    {
        _selectCallback?.Invoke(this);
        ActiveTargetSelectShow(true);
    }

    public void OnDeselect()
    {
        ActiveTargetSelectShow(false);
        _deselectCallback?.Invoke(this);
    }

    public void OnTargetSelected()
    {
        //有多选情况需要选中一个后将其他选择变为未选中状态 
        Button_LinkSelect.Select();
    }

    /// <summary>
    /// Runs each frame after Update, so the overlay follows the model's position for that frame.
    /// The battle layer is shown only in battle once room entry has finished. The scaled rect
    /// follows the model's hierarchy activity.
    /// </summary>
    public void LateUpdate()
    {
        if (Model == null)
        {
            Rect_Scale.gameObject.SetActive(false);
            _ClearBattleDiceElement();
            return;
        }
        //名字只在inspector面板显示用于调试
        this.gameObject.name = _objName;
        Trans_Battle.gameObject.SetActive(BattleHelper.IsInBattle && BattleHelper.FightContent.EnterRoomFinish);
        Rect_Scale.gameObject.SetActive(Model.gameObject.activeInHierarchy);
        if (Rect_Scale.gameObject.activeInHierarchy)
        {
            FollowRolePos();
            UpdateRoleInfo();
            // Leaving battle with the buff row still open closes it and skips this frame's queue
            // updates. They resume on the next frame.
            if (!BattleHelper.IsInBattle && Trans_Buff.gameObject.activeSelf)
            {
                CloseBuffShow();
                return;
            }
            _UpdateGetItemShow();
            _UpdateHUDNumShow();
            _UpdateChangeElementShow();
            _UpdateRoleActionOverShow();
        }
        else
        {
            // While the model is hidden, dice and pop-up queues are dropped rather than left to
            // play when it reappears.
            _ClearBattleDiceElement();
            _ClearShowElements();
        }
    }

    /// <summary>
    /// Looks up every child reference by a fixed path, overwriting whatever was assigned in the
    /// inspector. Renaming or moving a node in the prefab makes Find return null, and the chained
    /// GetComponent call then throws a NullReferenceException here.
    /// </summary>
    public void Awake()
    {
        Transform root = this.gameObject.transform;
        Pool_HudNum = root.Find("Pool_HudNum").GetComponent<FastPrefabPool>();
        Pool_BuffShowElement = root.Find("Pool_BuffShowElement").GetComponent<FastPrefabPool>();
        Pool_BuffElement = root.Find("Pool_BuffElement").GetComponent<FastPrefabPool>();
        Pool_DiceElement = root.Find("Pool_DiceElement").GetComponent<FastPrefabPool>();
        Pool_GetItemTipElement = root.Find("Pool_GetItemTipElement").GetComponent<FastPrefabPool>();
        Rect_Scale = root.Find("Rect_Scale").GetComponent<RectTransform>();
        Trans_Battle = root.Find("Rect_Scale/Trans_Battle").GetComponent<Transform>();
        Trans_DiceContent = root.Find("Rect_Scale/Trans_Battle/Trans_DiceContent").GetComponent<Transform>();
        Text_DiceNum = root.Find("Rect_Scale/Trans_Battle/Trans_DiceContent/Text_DiceNum").GetComponent<Text>();
        Trans_Dice = root.Find("Rect_Scale/Trans_Battle/Trans_Dice").GetComponent<Transform>();
        Trans_Common = root.Find("Rect_Scale/Trans_Battle/Trans_Dice/Trans_Common").GetComponent<Transform>();
        Image_CommonBg = root.Find("Rect_Scale/Trans_Battle/Trans_Dice/Trans_Common/Image_CommonBg").GetComponent<Image>();
        Image_CommonDice = root.Find("Rect_Scale/Trans_Battle/Trans_Dice/Trans_Common/Image_CommonDice").GetComponent<Image>();
        Text_SelfCommonCheckResult = root.Find("Rect_Scale/Trans_Battle/Trans_Dice/Trans_Common/Image_CommonDice/Text_SelfCommonCheckResult").GetComponent<Text>();
        Image_RewardDice = root.Find("Rect_Scale/Trans_Battle/Trans_Dice/Trans_Common/Image_RewardDice").GetComponent<Image>();
        Text_SelfRewardCheckResult = root.Find("Rect_Scale/Trans_Battle/Trans_Dice/Trans_Common/Image_RewardDice/Text_SelfRewardCheckResult").GetComponent<Text>();
        Image_PunishDice = root.Find("Rect_Scale/Trans_Battle/Trans_Dice/Trans_Common/Image_PunishDice").GetComponent<Image>();
        Text_SelfPunishCheckResult = root.Find("Rect_Scale/Trans_Battle/Trans_Dice/Trans_Common/Image_PunishDice/Text_SelfPunishCheckResult").GetComponent<Text>();
        Image_EnemyDice = root.Find("Rect_Scale/Trans_Battle/Trans_Dice/Trans_Common/Image_EnemyDice").GetComponent<Image>();
        Text_TargetCheckResultNumber = root.Find("Rect_Scale/Trans_Battle/Trans_Dice/Trans_Common/Image_EnemyDice/Text_TargetCheckResultNumber").GetComponent<Text>();
        Trans_TextInfoContent = root.Find("Rect_Scale/Trans_Battle/Trans_Dice/Trans_Common/Trans_TextInfoContent").GetComponent<Transform>();
        Text_CheckSkillName = root.Find("Rect_Scale/Trans_Battle/Trans_Dice/Trans_Common/Trans_TextInfoContent/Text_CheckSkillName").GetComponent<Text>();
        Text_CheckResult = root.Find("Rect_Scale/Trans_Battle/Trans_Dice/Trans_Common/Trans_TextInfoContent/Text_CheckResult").GetComponent<Text>();
        Text_CheckAgainstResult = root.Find("Rect_Scale/Trans_Battle/Trans_Dice/Trans_Common/Trans_TextInfoContent/Text_CheckAgainstResult").GetComponent<Text>();
        Anim_MagicInfo = root.Find("Rect_Scale/Trans_Battle/Anim_MagicInfo").GetComponent<Animator>();
        Trans_sp_content = root.Find("Rect_Scale/Trans_Battle/Anim_MagicInfo/Root/BG/Trans_sp_content").GetComponent<Transform>();
        Image_fx = root.Find("Rect_Scale/Trans_Battle/Anim_MagicInfo/Root/BG/Trans_sp_content/Image_fx").GetComponent<Image>();
        Image_fx_2 = root.Find("Rect_Scale/Trans_Battle/Anim_MagicInfo/Root/BG/Trans_sp_content/Image_fx/Image_fx_2").GetComponent<Image>();
        Image_fx_3 = root.Find("Rect_Scale/Trans_Battle/Anim_MagicInfo/Root/BG/Trans_sp_content/Image_fx/Image_fx_3").GetComponent<Image>();
        Text_MagicName = root.Find("Rect_Scale/Trans_Battle/Anim_MagicInfo/Root/Text_MagicName").GetComponent<Text>();
        Trans_SkillShow = root.Find("Rect_Scale/Trans_Battle/Trans_SkillShow").GetComponent<Transform>();
        Anim_SkillShow = root.Find("Rect_Scale/Trans_Battle/Trans_SkillShow/Anim_SkillShow").GetComponent<Animator>();
        Image_SkillIcon = root.Find("Rect_Scale/Trans_Battle/Trans_SkillShow/Anim_SkillShow/Image_SkillIcon").GetComponent<Image>();
        Image_ActionOrder = root.Find("Rect_Scale/Trans_Battle/Trans_SkillShow/Anim_SkillShow/Image_ActionOrder").GetComponent<Image>();
        Trans_ItemUsageInfo = root.Find("Rect_Scale/Trans_Battle/Trans_ItemUsageInfo").GetComponent<Transform>();
        Trans_Item1 = root.Find("Rect_Scale/Trans_Battle/Trans_ItemUsageInfo/Root/Trans_Item1").GetComponent<Transform>();
        Image_ItemIcon1 = root.Find("Rect_Scale/Trans_Battle/Trans_ItemUsageInfo/Root/Trans_Item1/Image_ItemIcon1").GetComponent<Image>();
        Trans_Item2 = root.Find("Rect_Scale/Trans_Battle/Trans_ItemUsageInfo/Root/Trans_Item2").GetComponent<Transform>();
        Image_ItemIcon2 = root.Find("Rect_Scale/Trans_Battle/Trans_ItemUsageInfo/Root/Trans_Item2/Image_ItemIcon2").GetComponent<Image>();
        Trans_MagnifyingGlass = root.Find("Rect_Scale/Trans_Battle/Trans_MagnifyingGlass").GetComponent<Transform>();
        Image_Mouse = root.Find("Rect_Scale/Trans_Battle/Trans_MagnifyingGlass/Image_Mouse").GetComponent<Image>();
        Image_Space = root.Find("Rect_Scale/Trans_Battle/Trans_MagnifyingGlass/Image_Space").GetComponent<Image>();
        Trans_HP = root.Find("Rect_Scale/Trans_Battle/Trans_HP").GetComponent<Transform>();
        Image_HPBG = root.Find("Rect_Scale/Trans_Battle/Trans_HP/Image_HPBG").GetComponent<Image>();
        Image_H = root.Find("Rect_Scale/Trans_Battle/Trans_HP/Image_HPBG/Image_H").GetComponent<Image>();
        Image_P = root.Find("Rect_Scale/Trans_Battle/Trans_HP/Image_HPBG/Image_P").GetComponent<Image>();
        Image_HPColon = root.Find("Rect_Scale/Trans_Battle/Trans_HP/Image_HPBG/Image_HPColon").GetComponent<Image>();
        Text_HP = root.Find("Rect_Scale/Trans_Battle/Trans_HP/Image_HPBG/HP/Text_HP").GetComponent<Text>();
        Trans_Armor = root.Find("Rect_Scale/Trans_Battle/Trans_HP/Image_HPBG/Trans_Armor").GetComponent<Transform>();
        Image_ArmorIcon = root.Find("Rect_Scale/Trans_Battle/Trans_HP/Image_HPBG/Trans_Armor/Image_ArmorIcon").GetComponent<Image>();
        Text_Armor = root.Find("Rect_Scale/Trans_Battle/Trans_HP/Image_HPBG/Trans_Armor/Armor/Text_Armor").GetComponent<Text>();
        Trans_BuffShowElementRoot = root.Find("Rect_Scale/Trans_Battle/Trans_BuffShowElementRoot").GetComponent<Transform>();
        Trans_Buff = root.Find("Rect_Scale/Trans_Battle/Trans_Buff").GetComponent<Transform>();
        Trans_BuffElementScroll = root.Find("Rect_Scale/Trans_Battle/Trans_Buff/Trans_BuffElementScroll").GetComponent<Transform>();
        Trans_BuffElementRoot = root.Find("Rect_Scale/Trans_Battle/Trans_Buff/Trans_BuffElementScroll/Viewport/Trans_BuffElementRoot").GetComponent<Transform>();
        Button_Previous = root.Find("Rect_Scale/Trans_Battle/Trans_Buff/Button_Previous").GetComponent<Button>();
        Button_Next = root.Find("Rect_Scale/Trans_Battle/Trans_Buff/Button_Next").GetComponent<Button>();
        Trans_LuckAtk = root.Find("Rect_Scale/Trans_Battle/Trans_LuckAtk").GetComponent<Transform>();
        Trans_LuckAtkOff = root.Find("Rect_Scale/Trans_Battle/Trans_LuckAtk/Trans_LuckAtkOff").GetComponent<Transform>();
        Trans_LuckAtkOn = root.Find("Rect_Scale/Trans_Battle/Trans_LuckAtk/Trans_LuckAtkOn").GetComponent<Transform>();
        Trans_LuckTextRoot = root.Find("Rect_Scale/Trans_Battle/Trans_LuckAtk/Trans_LuckTextRoot").GetComponent<Transform>();
        Text_Luck_Before = root.Find("Rect_Scale/Trans_Battle/Trans_LuckAtk/Trans_LuckTextRoot/Text_Luck_Before").GetComponent<Text>();
        Text_Luck_After = root.Find("Rect_Scale/Trans_Battle/Trans_LuckAtk/Trans_LuckTextRoot/Text_Luck_After").GetComponent<Text>();
        Button_LuckAtk = root.Find("Rect_Scale/Trans_Battle/Trans_LuckAtk/Button_LuckAtk").GetComponent<Button>();
        Trans_CharacterName = root.Find("Rect_Scale/Trans_Battle/Trans_CharacterName").GetComponent<Transform>();
        Text_CharacterName = root.Find("Rect_Scale/Trans_Battle/Trans_CharacterName/Text_CharacterName").GetComponent<Text>();
        Button_LinkSelect = root.Find("Rect_Scale/Trans_Battle/Button_LinkSelect").GetComponent<Button>();
        Button_TargetSelect = root.Find("Rect_Scale/Trans_Battle/Button_TargetSelect").GetComponent<Button>();
        Anim_TargetSelect = root.Find("Rect_Scale/Trans_Battle/Button_TargetSelect/Anim_TargetSelect").GetComponent<Animator>();
        Trans_SelectCount1 = root.Find("Rect_Scale/Trans_Battle/Button_TargetSelect/Trans_SelectCount1").GetComponent<Transform>();
        Trans_SelectCount2 = root.Find("Rect_Scale/Trans_Battle/Button_TargetSelect/Trans_SelectCount2").GetComponent<Transform>();
        Trans_SelectCount3 = root.Find("Rect_Scale/Trans_Battle/Button_TargetSelect/Trans_SelectCount3").GetComponent<Transform>();
        Trans_SelectCount = root.Find("Rect_Scale/Trans_Battle/Button_TargetSelect/Trans_SelectCount").GetComponent<Transform>();
        Image_SelectCount = root.Find("Rect_Scale/Trans_Battle/Button_TargetSelect/Trans_SelectCount/Image_SelectCount").GetComponent<Image>();
        Trans_TargetSelectArrow = root.Find("Rect_Scale/Trans_Battle/Button_TargetSelect/Trans_TargetSelectArrow").GetComponent<Transform>();
        Button_LeftArrow = root.Find("Rect_Scale/Trans_Battle/Button_TargetSelect/Trans_TargetSelectArrow/Button_LeftArrow").GetComponent<Button>();
        Button_RightArrow = root.Find("Rect_Scale/Trans_Battle/Button_TargetSelect/Trans_TargetSelectArrow/Button_RightArrow").GetComponent<Button>();
        Trans_Miss = root.Find("Rect_Scale/Trans_Battle/Trans_Miss").GetComponent<Transform>();
        Image_MissMark = root.Find("Rect_Scale/Trans_Battle/Trans_Miss/Image_MissMark").GetComponent<Image>();
        Trans_EditorAction = root.Find("Rect_Scale/Trans_Battle/Trans_EditorAction").GetComponent<Transform>();
        Anim_EditorAction = root.Find("Rect_Scale/Trans_Battle/Trans_EditorAction/Anim_EditorAction").GetComponent<Animator>();
        Text_RoleActionSelect = root.Find("Rect_Scale/Trans_Battle/Trans_EditorAction/Anim_EditorAction/Text_RoleActionSelect").GetComponent<Text>();
        Trans_HudNum = root.Find("Rect_Scale/Trans_HudNum").GetComponent<Transform>();
        Trans_CommonRoot = root.Find("Rect_Scale/Trans_CommonRoot").GetComponent<Transform>();
        Trans_GetItemTip = root.Find("Rect_Scale/Trans_CommonRoot/Trans_GetItemTip").GetComponent<Transform>();
        Trans_AttrShowElementRoot = root.Find("Rect_Scale/Trans_CommonRoot/Trans_AttrShowElementRoot").GetComponent<Transform>();
    }
}
