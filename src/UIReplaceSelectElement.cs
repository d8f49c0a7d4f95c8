/*
 * Shows one selectable option in a list driven by UIRelationSelectPanel and reports the player's
 * pick to that panel. Fresh takes a ReplaceSelectData and decides whether the option is locked,
 * either because the relation was already used or because items or attributes are missing. _Fresh
 * then fills either the skill check view (base dice value, modifier and success rate) or the pass
 * description. Hover and selection go through the panel's ActiveElementSelect and open or close
 * UICheckDetailPanel for the same check, while ActiveSelect swaps text colours and selected
 * frames. Awake binds every widget by hierarchy path, so it has to run before Start wires the
 * button and before any Fresh call.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Cysharp.Threading.Tasks;
using GamePlayEvent;
using MOD;
using UnityEngine;
using UnityEngine.UI;

public class UIReplaceSelectElement : MonoBehaviour
{
    /// <summary>
    /// Last data passed to Fresh; _Fresh, OnButtonClick and ShowCheckDetailPanel read it again.
    /// </summary>
    public ReplaceSelectData Data;
    /// <summary>
    /// Set by SetEmpty and cleared by Fresh; while it is true, OnButtonClick only plays the fail
    /// sound.
    /// </summary>
    private bool _isEmpty;
    /// <summary>
    /// True when the option can't be chosen. Fresh recomputes it on each call, and it also drives
    /// the Trans_notactive overlay.
    /// </summary>
    private bool _isLock;
    /// <summary>
    /// Copied from data.IsCompareCheck and passed to every GetDiceCheckValue call in _Fresh.
    /// </summary>
    private bool _isCompareDice;
    public ESelectSkillState State;

    public Animator Anim_Content;
    public CanvasGroup CanvasGroup_Element;
    public Image Image_Frame;
    public Transform Trans_Info;
    public Transform Trans_UnSelect;
    public UIImageSwitch ImageSwitch_UnSelect;
    public Transform Trans_BeSelect;
    public UIImageSwitch ImageSwitch_BeSelect;
    public Transform Trans_SkillDesc;
    public Image Image_Skill;
    public Text Text_Bese;
    public Text Text_Fluctuate;
    public Text Text_Final;
    public Transform Trans_DescRoot;
    public Text Text_SkillUse;
    public UIImageSwitch ImageSwitch_State;
    public Transform Trans_PassDesc;
    public Text Text_PassDes;
    public Button Button_Click;
    public Transform Trans_notactive;
    public Text Text_UnActive;

    /// <summary>
    /// Palette indexed by position: 0 for positive modifiers and high rates, 1 for zero or negative
    /// modifiers and low rates, 2 for middle rates, 3 for unselected text and 4 for selected text,
    /// so it needs at least five entries.
    /// </summary>
    public List<Color> Colors = new List<Color>();

    public void Start()
    {
        // Clearing first keeps OnButtonClick as the only runtime listener on the button.
        Button_Click.onClick.RemoveAllListeners();
        Button_Click.onClick.AddListener(() =>
        {
            OnButtonClick();
        });
    }

    public void SetState(ESelectSkillState state)
    {
        State = state;
    }

    /// <summary>
    /// Null data is ignored, and the element keeps its previous content.
    /// </summary>
    public void Fresh(ReplaceSelectData data)
    {
        if (data == null)
            return;

        // All three flags are reset so nothing carries over from the data shown before, including
        // an earlier SetEmpty, whose hidden objects are shown again below.
        _isLock = false;
        _isEmpty = false;
        _isCompareDice = false;
        Anim_Content.gameObject.SetActive(true);
        Button_Click.gameObject.SetActive(true);

        SetState(data.State);
        Data = data;
        if (data != null)
            _isCompareDice = data.IsCompareCheck;
        // Pass options show only their description block; every other state shows the skill check
        // block.
        Trans_SkillDesc.gameObject.SetActive(State != ESelectSkillState.Pass);
        Trans_PassDesc.gameObject.SetActive(State == ESelectSkillState.Pass);

        // The state badge appears only for Best (image 0) or Bad (image 1).
        ImageSwitch_State.gameObject.SetActive(State == ESelectSkillState.Best || State == ESelectSkillState.Bad);
        // Text is reset to the unselected colour only while the selected frame is hidden, so a
        // selected element keeps its highlight across a refresh.
        if (!Trans_BeSelect.gameObject.activeInHierarchy)
        {
            Text_SkillUse.color = Colors[3];
            Text_PassDes.color = Colors[3];
        }

        if (State == ESelectSkillState.Best)
            ImageSwitch_State.SetImage(0);
        if (State == ESelectSkillState.Bad)
            ImageSwitch_State.SetImage(1);

        string lockStr = "";
        // A missing link anywhere in this chain leaves the option unlocked by relation; only a
        // positive InvalidCheck for this role's name key and choice sets the lock.
        if (data.targetRole != null && data.targetRole.Npc != null
                                    && data.targetRole.Npc.CurrentRecordData != null &&
                                    data.targetRole.Npc.CurrentRecordData.RelationState != null
                                    && data.targetRole.Npc.CurrentRecordData.RelationState.InvalidCheck(
                                        data.targetRole.Model.Role.Data.NameKeyData,
                                        data.SelectData))
        {
            lockStr = "无法再次使用";
            _isLock = true;
        }

        // For choices that cost items or attributes, the material message is set up front but only
        // shows if a check below sets _isLock. When both apply, it replaces the relation message
        // while the lock stays set.
        var itemAttrSelectPassSelectData = data.SelectData as ItemAttrSelectPassSelectData;
        if (itemAttrSelectPassSelectData != null)
        {
            lockStr = "材料不足,无法选择";
            // Attributes are checked when the choice is flagged as consuming them or lists any
            // attribute other than None; a failed CheckAttr for the selecting role locks the
            // option.
            if (itemAttrSelectPassSelectData.IsConsumeAttr || (itemAttrSelectPassSelectData.Attrs != null &&
                                                               itemAttrSelectPassSelectData.Attrs.Find(o =>
                                                                   o != null &&
                                                                   o.AttrType != ERoleExtraAttribute.None) != null))
            {
                //属性类型消耗增减
                if (!itemAttrSelectPassSelectData.CheckAttr(data.SelectRole))
                    _isLock = true;
            }

            // Items are checked the same way, when the choice is flagged as consuming them or its
            // item id list is non-empty.
            if (itemAttrSelectPassSelectData.IsConsumeItem || (itemAttrSelectPassSelectData.Items != null &&
                                                               itemAttrSelectPassSelectData.Items.Ids != null &&
                                                               itemAttrSelectPassSelectData.Items.Ids.Count > 0))
            {
                //物品消耗增减
                if (!itemAttrSelectPassSelectData.CheckItem(data.SelectRole))
                    _isLock = true;
            }
        }

        // The localized text is set even when empty; the overlay that holds it is visible only
        // while the option is locked.
        GameHelper.SetLocalization(Text_UnActive, lockStr);
        Trans_notactive.gameObject.SetActive(_isLock);

        //刷新数据
        _Fresh(data.SelectRole);
    }

    /// <summary>
    /// Fills the visual part from Data and uses diceRole for the dice value; Fresh passes
    /// data.SelectRole. Non-pass states put image 0 in both select switches, and Pass uses image 1.
    /// </summary>
    private void _Fresh(Game.BattleRole diceRole)
    {
        if (State != ESelectSkillState.Pass)
        {
            ImageSwitch_BeSelect.SetImage(0);
            ImageSwitch_UnSelect.SetImage(0);
            var skillSelect = Data.SelectData as SkillSelectData;
            // Data that is not a SkillSelectData leaves the texts and icon from the previous
            // refresh in place.
            if (skillSelect == null)
                return;

            Text_SkillUse.text = skillSelect.GetShowDesc();

            string iconPath = "";
            Sprite loadSpr = null;
            // Looks up the skill, attribute and extra attribute configured on the check; an id
            // with no matching entry gives null.
            GlobalSkillData skillData =
                ResManager.Instance.GlobalFactory.Data.Skills.Find(o => o.Id == (int)skillSelect.UseCheck.CheckSkillId);
            GlobalRoleAttrData roleAttrData =
                ResManager.Instance.GlobalFactory.Data.RoleAttrs.Find(o =>
                    o.Id == (int)skillSelect.UseCheck.CheckAttr);
            GlobalRoleAttrData roleExtraAttrData =
                ResManager.Instance.GlobalFactory.Data.RoleAttrs.Find(o =>
                    o.Id == (int)skillSelect.UseCheck.CheckExtraId);

            // Later matches win, so the icon comes from the extra attribute first, then the
            // attribute, then the skill; with no match the path stays empty.
            if (skillData != null)
                iconPath = skillData.IconPath;
            if (roleAttrData != null)
                iconPath = roleAttrData.IconPath;
            if (roleExtraAttrData != null)
                iconPath = roleExtraAttrData.IconPath;

            loadSpr = GameHelper.LoadRes<Sprite>(iconPath);

            Image_Skill.sprite = loadSpr;

            var diceValue = 0;
            var fluctuate = skillSelect.UseCheck.ExtraDiceValue.Value;
            var fluctatuateCount = skillSelect.UseCheck.ExtraDiceValue.DiceCount;
            // The modifier shown is whatever ExtraDiceValue.GetValue returns for the current
            // state.
            fluctuate = skillSelect.UseCheck.ExtraDiceValue.GetValue(State);
            // Positive modifiers get a plus sign and Colors[0], while zero and negatives use
            // Colors[1]: 3 shows "+3", 0 shows "0" and -2 shows "-2".
            if (fluctuate > 0)
            {
                Text_Fluctuate.text = "+" + fluctuate;
                Text_Fluctuate.color = Colors[0];
            }
            else
            {
                Text_Fluctuate.text = fluctuate.ToString();
                Text_Fluctuate.color = Colors[1];
            }

            EDiceValueType valueType = EDiceValueType.None;
            int valueId = 0;
            // Describes the check for CalculateSuccessRate. IsSkillCheck is true only when the
            // configured skill id is nonzero and found in the skill table.
            MOD.CheckDetailAdditionalData checkData = new CheckDetailAdditionalData();
            checkData.SelectData = skillSelect;
            checkData.SelectState = Data.State;
            checkData.IsSkillCompareCheck = Data.IsCompareCheck;
            checkData.IsSkillCheck = skillData != null && skillSelect.UseCheck.CheckSkillId != 0;
            // Branch order decides which check is used: a found skill wins, then a found
            // attribute, and otherwise the extra attribute id, even if it had no table entry.
            if (skillData != null)
            {
                diceValue = BattleHelper.GetDiceCheckValue(diceRole, skillSelect.UseCheck.CheckSkillId,
                    EHeroAttribute.None, ERoleExtraAttribute.None, EExploreSkill.None, _isCompareDice);
                Mathf.Clamp(diceValue + fluctuate, Data.SelectRole.Data.GetSkillMinValue(skillSelect.UseCheck.CheckSkillId),
                    Data.SelectRole.Data.GetSkillMaxValue(skillSelect.UseCheck.CheckSkillId));
                valueType = EDiceValueType.Skill;
                valueId = (int)skillSelect.UseCheck.CheckSkillId;
            }
            else if (roleAttrData != null)
            {
                var baseAttribute = Data.SelectRole.Data.Attribute;
                diceValue = BattleHelper.GetDiceCheckValue(diceRole, EExploreSkill.None,
                    skillSelect.UseCheck.CheckAttr, ERoleExtraAttribute.None, EExploreSkill.None, _isCompareDice);
                Mathf.Clamp(diceValue + fluctuate, baseAttribute.GetMinValue(skillSelect.UseCheck.CheckAttr),
                    baseAttribute.GetMaxValue(skillSelect.UseCheck.CheckAttr));
                valueType = EDiceValueType.Attr;
                valueId = (int)skillSelect.UseCheck.CheckAttr;
            }
            else
            {
                diceValue = BattleHelper.GetDiceCheckValue(diceRole, EExploreSkill.None, EHeroAttribute.None,
                    skillSelect.UseCheck.CheckExtraId, EExploreSkill.None, _isCompareDice);
                Mathf.Clamp(diceValue + fluctuate, Data.SelectRole.Data.GetRoleExtraAttrMinValue(skillSelect.UseCheck.CheckExtraId),
                    Data.SelectRole.Data.GetRoleExtraAttrMaxValue(skillSelect.UseCheck.CheckExtraId));
                valueType = EDiceValueType.ExtraAttr;
                valueId = (int)skillSelect.UseCheck.CheckExtraId;
            }

            // Shows the dice check value without the modifier.
            Text_Bese.text = diceValue.ToString();
            // Rate bands: below 0.3 uses Colors[1], 0.3 to 0.6 inclusive uses Colors[2], and above
            // 0.6 uses Colors[0]. A rate of 0.45 picks Colors[2] and prints rounded to a whole
            // percent through the P0 format.
            var rate = BattleHelper.CalculateSuccessRate(Data.SelectRole, valueType, valueId, checkData, false);
            var color = new Color();
            if (rate < 0.3f)
                color = Colors[1];
            else if (rate >= 0.3f && rate <= 0.6f)
                color = Colors[2];
            else
                color = Colors[0];

            Text_Final.text = $"{rate:P0}";

            Text_Final.color = color;
        }
        else
        {
            // Pass choices switch both select images to index 1 and show only the choice's own
            // description.
            ImageSwitch_BeSelect.SetImage(1);
            ImageSwitch_UnSelect.SetImage(1);
            Text_PassDes.text = Data.SelectData.GetShowDesc();
        }
    }

    /// <summary>
    /// Untyped overload for generic list refreshes; anything that is not a ReplaceSelectData
    /// becomes null, and the typed Fresh ignores it.
    /// </summary>
    public void Fresh(object data)
    {
        if (data == null) return;
        var itemData = data as ReplaceSelectData;
        Fresh(itemData);
    }

    /// <summary>
    /// Turns the slot into a blank placeholder; until the next Fresh, OnButtonClick only plays the
    /// fail sound.
    /// </summary>
    public void SetEmpty()
    {
        _isEmpty = true;
        Anim_Content.gameObject.SetActive(false);
        Button_Click.gameObject.SetActive(false);
    }

    /// <summary>
    /// Locked or empty options play the fail sound and stop; otherwise the choice and its state go
    /// to UIRelationSelectPanel.SetSelectData.
    /// </summary>
    public void OnButtonClick()
    {
        if (_isEmpty || _isLock)
        {
            //失败音
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.Roll_Fail);
            return;
        }

        //确认音
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);

        PrefabSingleton<UIRelationSelectPanel>.Instance.SetSelectData(Data.SelectData, State);
    }

    /// <summary>
    /// ShowCheckDetailPanel is not awaited, so the switch sound plays without waiting for the
    /// detail panel to open.
    /// </summary>
    public void OnSelected()
    {
        PrefabSingleton<UIRelationSelectPanel>.Instance.ActiveElementSelect(this);
        ShowCheckDetailPanel();
        //切换if外播放
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.EventSwitchElement);
    }

    /// <summary>
    /// Returns to the unselected look and closes any open check detail panel.
    /// </summary>
    public void DeSelected()
    {
        ActiveSelect(false);

        CloseCheckDetailPanel();
    }

    /// <summary>
    /// Hover in makes this the panel's active element and opens its check detail; hover out does
    /// the same as DeSelected. Unlike OnSelected, no sound is played.
    /// </summary>
    public void SetPointEnter(bool active)
    {
        if (!active)
        {
            ActiveSelect(false);
            CloseCheckDetailPanel();
        }
        else
        {
            PrefabSingleton<UIRelationSelectPanel>.Instance.ActiveElementSelect(this);
            ShowCheckDetailPanel();
        }
    }

    /// <summary>
    /// Selected uses Colors[4], the frame and Trans_BeSelect, while unselected uses Colors[3] and
    /// Trans_UnSelect. Fresh reads Trans_BeSelect's active state to keep this colour.
    /// </summary>
    public void ActiveSelect(bool active)
    {
        if (!active)
        {
            Text_SkillUse.color = Colors[3];
            Text_PassDes.color = Colors[3];
        }
        else
        {
            Text_SkillUse.color = Colors[4];
            Text_PassDes.color = Colors[4];
        }

        Image_Frame.enabled = active;
        Trans_UnSelect.gameObject.SetActive(!active);
        Trans_BeSelect.gameObject.SetActive(active);
    }

    public void OnScroll(UnityEngine.EventSystems.BaseEventData eventData)
    {
    }

    /// <summary>
    /// Only skill choices with a check open the panel. The value type is chosen attribute first,
    /// then skill, then extra attribute, and stays None with id 0 when all ids are zero; _Fresh
    /// tries the skill first instead.
    /// </summary>
    public async Task ShowCheckDetailPanel()
    {
        if (Data == null)
            return;
        var skillSelect = Data.SelectData as SkillSelectData;
        if (skillSelect == null)
            return;
        if (skillSelect.UseCheck != null)
        {
            var valueType = EDiceValueType.None;
            int valueId = 0;
            var checkData = new CheckDetailAdditionalData();
            checkData.SelectData = skillSelect;
            checkData.SelectState = Data.State;
            checkData.IsSkillCheck = skillSelect.UseCheck.CheckSkillId != 0;
            checkData.IsSkillCompareCheck = Data.IsCompareCheck;
            if (skillSelect.UseCheck.CheckAttr != 0)
            {
                valueType = EDiceValueType.Attr;
                valueId = (int)skillSelect.UseCheck.CheckAttr;
            }
            else if (skillSelect.UseCheck.CheckSkillId != 0)
            {
                valueType = EDiceValueType.Skill;
                valueId = (int)skillSelect.UseCheck.CheckSkillId;
            }
            else if (skillSelect.UseCheck.CheckExtraId != 0)
            {
                valueType = EDiceValueType.ExtraAttr;
                valueId = (int)skillSelect.UseCheck.CheckExtraId;
            }

            await PrefabSingleton<UICheckDetailPanel>.Instance.Open(Data.SelectRole, valueType, valueId, checkData, false);
        }
    }

    /// <summary>
    /// Close is called only while the panel reports it is open.
    /// </summary>
    public void CloseCheckDetailPanel()
    {
        if (PrefabSingleton<UICheckDetailPanel>.Instance.IsOpen)
            PrefabSingleton<UICheckDetailPanel>.Instance.Close();
    }


    /// <summary>
    /// Resets the element to its unselected look without touching Data or the lock.
    /// </summary>
    public void Clear()
    {
        ActiveSelect(false);
    }


    /// <summary>
    /// Binds every widget by its fixed path under this object, replacing any Inspector values;
    /// renaming or moving a child in the prefab makes the lookup fail here.
    /// </summary>
    public void Awake()
    {
        Anim_Content = (UnityEngine.Animator)this.gameObject.transform.Find("Anim_Content").GetComponent<UnityEngine.Animator>();
        CanvasGroup_Element = (UnityEngine.CanvasGroup)this.gameObject.transform.Find("Anim_Content/CanvasGroup_Element").GetComponent<UnityEngine.CanvasGroup>();
        Image_Frame = (UnityEngine.UI.Image)this.gameObject.transform.Find("Anim_Content/CanvasGroup_Element/Image_Frame").GetComponent<UnityEngine.UI.Image>();
        Trans_Info = (UnityEngine.Transform)this.gameObject.transform.Find("Anim_Content/CanvasGroup_Element/Trans_Info").GetComponent<UnityEngine.Transform>();
        Trans_UnSelect = (UnityEngine.Transform)this.gameObject.transform.Find("Anim_Content/CanvasGroup_Element/Trans_Info/Trans_UnSelect").GetComponent<UnityEngine.Transform>();
        ImageSwitch_UnSelect = (UIImageSwitch)this.gameObject.transform.Find("Anim_Content/CanvasGroup_Element/Trans_Info/Trans_UnSelect/ImageSwitch_UnSelect").GetComponent<UIImageSwitch>();
        Trans_BeSelect = (UnityEngine.Transform)this.gameObject.transform.Find("Anim_Content/CanvasGroup_Element/Trans_Info/Trans_BeSelect").GetComponent<UnityEngine.Transform>();
        ImageSwitch_BeSelect = (UIImageSwitch)this.gameObject.transform.Find("Anim_Content/CanvasGroup_Element/Trans_Info/Trans_BeSelect/ImageSwitch_BeSelect").GetComponent<UIImageSwitch>();
        Trans_SkillDesc = (UnityEngine.Transform)this.gameObject.transform.Find("Anim_Content/CanvasGroup_Element/Trans_Info/Trans_SkillDesc").GetComponent<UnityEngine.Transform>();
        Image_Skill = (UnityEngine.UI.Image)this.gameObject.transform.Find("Anim_Content/CanvasGroup_Element/Trans_Info/Trans_SkillDesc/Image_Skill").GetComponent<UnityEngine.UI.Image>();
        Text_Bese = (UnityEngine.UI.Text)this.gameObject.transform.Find("Anim_Content/CanvasGroup_Element/Trans_Info/Trans_SkillDesc/Text_Bese").GetComponent<UnityEngine.UI.Text>();
        Text_Fluctuate = (UnityEngine.UI.Text)this.gameObject.transform.Find("Anim_Content/CanvasGroup_Element/Trans_Info/Trans_SkillDesc/Text_Fluctuate").GetComponent<UnityEngine.UI.Text>();
        Text_Final = (UnityEngine.UI.Text)this.gameObject.transform.Find("Anim_Content/CanvasGroup_Element/Trans_Info/Trans_SkillDesc/Text_Final").GetComponent<UnityEngine.UI.Text>();
        Trans_DescRoot = (UnityEngine.Transform)this.gameObject.transform.Find("Anim_Content/CanvasGroup_Element/Trans_Info/Trans_SkillDesc/Trans_DescRoot").GetComponent<UnityEngine.Transform>();
        Text_SkillUse = (UnityEngine.UI.Text)this.gameObject.transform.Find("Anim_Content/CanvasGroup_Element/Trans_Info/Trans_SkillDesc/Trans_DescRoot/Text_SkillUse").GetComponent<UnityEngine.UI.Text>();
        ImageSwitch_State = (UIImageSwitch)this.gameObject.transform.Find("Anim_Content/CanvasGroup_Element/Trans_Info/Trans_SkillDesc/Trans_DescRoot/Text_SkillUse/ImageSwitch_State").GetComponent<UIImageSwitch>();
        Trans_PassDesc = (UnityEngine.Transform)this.gameObject.transform.Find("Anim_Content/CanvasGroup_Element/Trans_Info/Trans_PassDesc").GetComponent<UnityEngine.Transform>();
        Text_PassDes = (UnityEngine.UI.Text)this.gameObject.transform.Find("Anim_Content/CanvasGroup_Element/Trans_Info/Trans_PassDesc/Text_PassDes").GetComponent<UnityEngine.UI.Text>();
        Button_Click = (UnityEngine.UI.Button)this.gameObject.transform.Find("Anim_Content/CanvasGroup_Element/Trans_Info/Button_Click").GetComponent<UnityEngine.UI.Button>();
        Trans_notactive = (UnityEngine.Transform)this.gameObject.transform.Find("Anim_Content/CanvasGroup_Element/Trans_notactive").GetComponent<UnityEngine.Transform>();
        Text_UnActive = (UnityEngine.UI.Text)this.gameObject.transform.Find("Anim_Content/CanvasGroup_Element/Trans_notactive/Text_UnActive").GetComponent<UnityEngine.UI.Text>();
    }
}
