/*
 * Shows a role's skills as three pooled lists (battle, exploration and craft) that are built on
 * Open and returned to their pools by Clear. Open stores the role, reads the global skill table,
 * then each init method pairs every table entry of its category with the role skills whose
 * SkillType, cast to int, equals that entry's Id, allocating one element per match. Every element
 * routes its pointer events to shared handlers. On enter, a handler highlights only that element
 * and opens a description tip and a numeric detail panel; on exit, it closes them. Close resets
 * the state and recycles everything. The canvas sort order can be raised for a time and then
 * restored to the value captured in Initialize.
 */
using Game;
using MOD;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[AsyncLoadEnable(false)]
[ResourceConfig("UI/Prefabs/UINewCharacterInfoPanel/UICharacterSkillInfoPanel/UICharacterSkillInfoPanel", false)]
public class UICharacterSkillInfoPanel : PrefabSingleton<UICharacterSkillInfoPanel>
{
    #region 变量

    /// <summary>
    /// Refetched on each Open. The init methods walk it in order, so elements appear in table
    /// order, not in the role's skill order.
    /// </summary>
    private List<GlobalSkillData> _skillTable;
    /// <summary>
    /// Looked up from the role's profession id on each Open; the methods here only store it.
    /// </summary>
    private CareerData _careerData;

    /// <summary>
    /// 当前角色数据
    /// </summary>
    public BattleRole CurRole;

    public RoleLibraryData CurLibraryData;

    /// <summary>
    /// Blocks a second Open until Close clears it; the hover handler also reads it to drop the tip
    /// when the panel has already closed.
    /// </summary>
    public bool IsOpen = false;

    /// <summary>
    /// Each list owns elements taken from one pool (battle from Pool_Battle, exploration from
    /// Pool_Exploration, craft from Pool_Skill), and Clear returns each element to that same pool.
    /// </summary>
    private List<UICharacterSkillInfoElement> _BaseBattleSkills = new List<UICharacterSkillInfoElement>();//基础战斗
    private List<UICharacterSkillInfoElement> _BaseExplorationSkills = new List<UICharacterSkillInfoElement>();//基础探索
    private List<UICharacterSkillInfoElement> _CraftSkills = new List<UICharacterSkillInfoElement>();//技艺

    /// <summary>
    /// Cached in Initialize; both sort-order methods write to it.
    /// </summary>
    private Canvas _panelCanvas;//当前panel 画布
    /// <summary>
    /// Sort order the canvas had at Initialize, restored by ResetPanelSortOrder.
    /// </summary>
    private int _defaultSortOrder;//默认层级
    #endregion

    #region 方法

    /// <summary>
    /// Returns at once for a null role or while already open, so Close must run before another role
    /// can be shown.
    /// </summary>
    public void Open(BattleRole role, RoleLibraryData libRole = null)
    {
        if (role == null || IsOpen) return;

        IsOpen = true;
        CurRole = role;
        CurLibraryData = libRole;

        Anim_Content.gameObject.SetActive(true);
        _skillTable = ResManager.Instance.GlobalFactory.Data.Skills;
        _careerData = ResManager.Instance.CareerFactory.Find(CurRole.Data.ProfessionId);

        // Recycles any elements still held before rebuilding, so the lists never carry entries
        // from an earlier role.
        Clear();
        // The three lists are built in this fixed order, each from its own pool.
        initBaseBattleSkils();
        initBaseExplorationSkills();
        initCraftSkills();
    }
    /// <summary>
    /// Checks every table entry against every role skill. For example, a Battle table entry with Id
    /// 5 and a role skill whose SkillType is 5 give one element; two role entries with SkillType 5
    /// would give two.
    /// </summary>
    private void initBaseBattleSkils()
    {
        for (int i = 0; i < _skillTable.Count; i++)
        {
            GlobalSkillData _data = _skillTable[i];
            for (int j = 0; j < CurRole.Data.RoleSkills.Count; j++)
            {
                RoleSkill _skillData = CurRole.Data.RoleSkills[j];
                // The category test sits inside the inner loop, so entries of other categories
                // still run the inner loop but never match.
                if (_data.EIdBelongsTo == EIdBelongsTo.Battle && (int)_skillData.SkillType == _data.Id)
                {
                    // Recorded in _BaseBattleSkills right after setup, so Clear can hand it back
                    // to Pool_Battle.
                    UICharacterSkillInfoElement _element = Pool_Battle.Alloc<UICharacterSkillInfoElement>();
                    // 是否加深
                    bool _isDeepen = (CurRole.Data != null &&
                      CurRole.Data.GoodAtSkills.Contains(_data.Id));
                    // Passes whether the table Id appears in the role's GoodAtSkills (the deepened
                    // flag) together with the table's skill name.
                    _element.Fresh(CurRole, _skillData, _isDeepen, _data.Name);
                    // Both callback pairs map to the same enter and exit handlers, so either pair
                    // of events the element raises behaves the same.
                    _element.SetPointerEventCallBack(element => OnPointEnterElement(element), element => OnPointExitElement(element),
                        element => OnPointEnterElement(element), element => OnPointExitElement(element));
                    _BaseBattleSkills.Add(_element);
                }
            }
        }
    }
    /// <summary>
    /// Same matching as the battle list, but for Explorer entries, with elements taken from
    /// Pool_Exploration.
    /// </summary>
    private void initBaseExplorationSkills()
    {
        for (int i = 0; i < _skillTable.Count; i++)
        {
            GlobalSkillData _data = _skillTable[i];
            for (int j = 0; j < CurRole.Data.RoleSkills.Count; j++)
            {
                RoleSkill _skillData = CurRole.Data.RoleSkills[j];
                if (_data.EIdBelongsTo == EIdBelongsTo.Explorer && (int)_skillData.SkillType == _data.Id)
                {
                    UICharacterSkillInfoElement _element = Pool_Exploration.Alloc<UICharacterSkillInfoElement>();
                    // 是否加深
                    bool _isDeepen = (CurRole.Data != null &&
                      CurRole.Data.GoodAtSkills.Contains(_data.Id));
                    _element.Fresh(CurRole, _skillData, _isDeepen, _data.Name);
                    _element.SetPointerEventCallBack(element => OnPointEnterElement(element), element => OnPointExitElement(element),
                        element => OnPointEnterElement(element), element => OnPointExitElement(element));
                    _BaseExplorationSkills.Add(_element);
                }
            }
        }
    }
    /// <summary>
    /// Same matching for Technology entries, with elements taken from Pool_Skill and stored in
    /// _CraftSkills.
    /// </summary>
    private void initCraftSkills()
    {
        for (int i = 0; i < _skillTable.Count; i++)
        {
            GlobalSkillData _data = _skillTable[i];
            for (int j = 0; j < CurRole.Data.RoleSkills.Count; j++)
            {
                RoleSkill _skillData = CurRole.Data.RoleSkills[j];
                if (_data.EIdBelongsTo == EIdBelongsTo.Technology && (int)_skillData.SkillType == _data.Id)
                {
                    UICharacterSkillInfoElement _element = Pool_Skill.Alloc<UICharacterSkillInfoElement>();
                    // 是否加深
                    bool _isDeepen = (CurRole.Data != null &&
                      CurRole.Data.GoodAtSkills.Contains(_data.Id));
                    _element.Fresh(CurRole, _skillData, _isDeepen, _data.Name);
                    _element.SetPointerEventCallBack(element => OnPointEnterElement(element), element => OnPointExitElement(element),
                        element => OnPointEnterElement(element), element => OnPointExitElement(element));
                    _CraftSkills.Add(_element);
                }
            }
        }
    }
    /// <summary>
    /// For each element, input selection is unregistered and the element is Reset before its
    /// transform goes back to the pool it came from; each list is then emptied. With empty lists
    /// nothing happens.
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < _BaseBattleSkills.Count; i++)
        {
            InputListenerManager.UnSelectRegister(_BaseBattleSkills[i].gameObject);
            _BaseBattleSkills[i].Reset();
            Pool_Battle.Recycle(_BaseBattleSkills[i].transform);
        }
        _BaseBattleSkills.Clear();

        for (int i = 0; i < _BaseExplorationSkills.Count; i++)
        {
            InputListenerManager.UnSelectRegister(_BaseExplorationSkills[i].gameObject);
            _BaseExplorationSkills[i].Reset();
            Pool_Exploration.Recycle(_BaseExplorationSkills[i].transform);
        }
        _BaseExplorationSkills.Clear();

        for (int i = 0; i < _CraftSkills.Count; i++)
        {
            InputListenerManager.UnSelectRegister(_CraftSkills[i].gameObject);
            _CraftSkills[i].Reset();
            Pool_Skill.Recycle(_CraftSkills[i].transform);
        }
        _CraftSkills.Clear();
    }
    public void Close()
    {
        // The tip is closed first so no description from an element about to be recycled stays on
        // screen.
        if (PrefabSingleton<UIDetailedTipPanel>.Instance.IsOpen)
            PrefabSingleton<UIDetailedTipPanel>.Instance.Close();

        // Role data and the open flag are cleared before the elements are recycled and the content
        // is hidden.
        CurRole = null;
        CurLibraryData = null;
        IsOpen = false;
        Clear();
        Anim_Content.gameObject.SetActive(false);
    }
    /// <summary>
    /// Calls OnPointerExit on every element in all three lists, then turns on the frame of the
    /// hovered one, so only that element stays highlighted.
    /// </summary>
    public async void OnPointEnterElement(UICharacterSkillInfoElement element)
    {
        for (int i = 0; i < _BaseBattleSkills.Count; i++)
        {
            _BaseBattleSkills[i].OnPointerExit();
        }
        for (int i = 0; i < _BaseExplorationSkills.Count; i++)
        {
            _BaseExplorationSkills[i].OnPointerExit();
        }
        for (int i = 0; i < _CraftSkills.Count; i++)
        {
            _CraftSkills[i].OnPointerExit();
        }
        WaitForEndOfFrame wait = new WaitForEndOfFrame();
        element.ActiveFrame(true);
        // Handles a hover that arrives after Close. The frame is still turned on, but the tip is
        // closed and no panels open.
        if (!IsOpen)
        {
            PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
            return;
        }
        // An element without a RoleSkill only shows its frame.
        if (element.RoleSkill == null)
            return;
        //详情提示面板
        var pos = Image_BG.transform.position;
        // Default placement: the tip is anchored at Image_BG, moved 5 units down, aligned
        // bottom-centre, with its background image shown.
        var offset = new Vector3(0, -5, 0);
        var align = ETipAlignmentType.BottomCenter;
        bool imageBgEnableState = true;
        // While the character info panel is open, the tip goes to that panel's detail anchor
        // instead, centred with no offset and no background image.
        if (PrefabSingleton<UINewCharacterInfoPanel>.Instance.IsOpen)
        {
            pos = PrefabSingleton<UINewCharacterInfoPanel>.Instance.Trans_DetailPos.position; ;
            offset = Vector3.zero;
            align = ETipAlignmentType.Center;
            imageBgEnableState = false;
        }
        PrefabSingleton<UIDetailedTipPanel>.Instance.Open(element.RoleSkill.Des,
        pos, offset, element.RoleSkill.Name, align, imageBgEnableState);

        // 属性详情面板
        var data = new CheckDetailAdditionalData();
        // Opened after the tip, keyed by the skill type's int value under the Skill dice value
        // type.
        await PrefabSingleton<UICharacterNumDetailPanel>.Instance.Open(
            CurRole, EDiceValueType.Skill, (int)element.RoleSkill.SkillType, data, true, true);
    }

    /// <summary>
    /// Removes the frame and closes the tip and the detail panel, each only if it is open.
    /// </summary>
    public void OnPointExitElement(UICharacterSkillInfoElement element)
    {
        element.ActiveFrame(false);
        if (PrefabSingleton<UIDetailedTipPanel>.Instance.IsOpen)
            PrefabSingleton<UIDetailedTipPanel>.Instance.Close();

        if (PrefabSingleton<UICharacterNumDetailPanel>.Instance.IsOpen)
            PrefabSingleton<UICharacterNumDetailPanel>.Instance.Close();
    }

    /// <summary>
    /// Caches the canvas and records its sort order at this moment as the default.
    /// </summary>
    protected override void Initialize()
    {
        _panelCanvas = transform.GetComponent<Canvas>();
        _defaultSortOrder = _panelCanvas.sortingOrder;
    }

    /// <summary>
    /// 临时提高层级
    /// </summary>
    /// <param name="tarSortOrder"></param>
    public void SetPanelTarSortOrder(int tarSortOrder)
    {
        // The value is applied as given; ResetPanelSortOrder restores the order recorded in
        // Initialize.
        _panelCanvas.sortingOrder = tarSortOrder;
    }

    /// <summary>
    /// 重置层级为默认值
    /// </summary>
    public void ResetPanelSortOrder()
    {
        _panelCanvas.sortingOrder = _defaultSortOrder;
    }

    #endregion

    #region 自动生成

    public FastPrefabPool Pool_Battle;
    public FastPrefabPool Pool_Exploration;
    public FastPrefabPool Pool_Skill;
    public Animator Anim_Content;
    public Image Image_BG;
    public Transform Trans_Content;
    public Text Text_Battle_Title;
    public Text Text_Exploration_Title;
    public Text Text_Skill_Title;

    /// <summary>
    /// Binds each field by a fixed child path, so renaming or moving a child in the prefab breaks
    /// the lookup. base.Awake runs only after all fields are assigned.
    /// </summary>
    protected override void Awake()
    {
        Pool_Battle = transform.Find("Pool_Battle").GetComponent<FastPrefabPool>();
        Pool_Exploration = transform.Find("Pool_Exploration").GetComponent<FastPrefabPool>();
        Pool_Skill = transform.Find("Pool_Skill").GetComponent<FastPrefabPool>();
        Anim_Content = transform.Find("Anim_Content").GetComponent<Animator>();
        Image_BG = transform.Find("Anim_Content/Image_BG").GetComponent<Image>();
        Trans_Content = transform.Find("Anim_Content/Trans_Content").GetComponent<Transform>();
        Text_Battle_Title = transform.Find("Anim_Content/Trans_Content/Text_Battle_Title").GetComponent<Text>();
        Text_Exploration_Title = transform.Find("Anim_Content/Trans_Content/Text_Exploration_Title").GetComponent<Text>();
        Text_Skill_Title = transform.Find("Anim_Content/Trans_Content/Text_Skill_Title").GetComponent<Text>();
        base.Awake();
    }
    #endregion
}
