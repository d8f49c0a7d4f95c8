/*
 * Shows a role's monster skills in a window of three pooled cards with left and right arrows. Open
 * keeps the role's skills flagged IsMonsterSkill, allocates and fills a card for every one of
 * them, and pads with empty cards up to three. The arrows shift _displayIndexes cyclically, and
 * FreshElements rebuilds three cards from those indexes. A version counter lets a newer rebuild
 * stop an older one that is still awaiting.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Game;
using UnityEngine;
using UnityEngine.UI;

[ResourceConfig("UI/Prefabs/UINewCharacterInfoPanel/UICharacterSpecailSkillInfoPanel/UICharacterSpecailSkillInfoPanel", false)]
[AsyncLoadEnable(false)]
public class UICharacterSpecailSkillInfoPanel : PrefabSingleton<UICharacterSpecailSkillInfoPanel>
{
    /// <summary>
    /// Holds every card currently taken from Pool_SpecailSkill, so Clear can recycle them all.
    /// </summary>
    public List<UICharacterSpecailSkillInfoElement>
        _cacheSpecailSkilInfoElements = new List<UICharacterSpecailSkillInfoElement>();

    /// <summary>
    /// 当前角色数据
    /// </summary>
    public BattleRole CurRole;

    public RoleLibraryData CurLibraryData;

    public List<Game.SkillData.BattleSkillData> battleSkillDatas = new List<Game.SkillData.BattleSkillData>();

    public bool IsOpen = false;

    /// <summary>
    /// Window size, also used to size _displayIndexes.
    /// </summary>
    private static int _displayCount = 3;
    /// <summary>
    /// Indexes into battleSkillDatas for the three visible cards.
    /// </summary>
    private int[] _displayIndexes = new int[_displayCount];
    /// <summary>
    /// Incremented at the start of each FreshElements call, so a rebuild can tell whether a newer
    /// one has begun.
    /// </summary>
    private int _freshVersion;

    private Canvas _panelCanvas; //当前panel 画布
    private int _defaultSortOrder; //默认层级

    /// <summary>
    /// 显示特殊技能(动物的)
    /// </summary>
    /// <param name="role"></param>
    /// <param name="libRole"></param>
    public async void Open(BattleRole role, RoleLibraryData libRole = null)
    {
        if (role == null || IsOpen) return;
        IsOpen = true;
        CurRole = role;
        CurLibraryData = libRole;

        Anim_Content.gameObject.SetActive(true);
        Clear();
        battleSkillDatas.Clear();
        // FindAll keeps the role's order, and that order drives the indexes.
        battleSkillDatas.AddRange(CurRole.Data.BattleSkills.FindAll((o) => o.IsMonsterSkill));
        // The arrows appear only when there are more skills than the three slots.
        Image_LeftArrow.gameObject.SetActive(battleSkillDatas.Count > _displayCount);
        Image_RightArrow.gameObject.SetActive(battleSkillDatas.Count > _displayCount);

        for (int i = 0; i < battleSkillDatas.Count; i++)
        {
            Game.SkillData.BattleSkillData data = battleSkillDatas[i];
            UICharacterSpecailSkillInfoElement element = Pool_SpecailSkill.Alloc<UICharacterSpecailSkillInfoElement>();
            await element.Fresh(data);
            _cacheSpecailSkilInfoElements.Add(element);
            // Only the first three indexes are written; with 5 skills the window starts as
            // [0,1,2].
            if (_displayIndexes.Length > i)
                _displayIndexes[i] = i;
        }

        // Pads up to three cards; with 1 skill, 2 empty cards are added.
        if (_cacheSpecailSkilInfoElements.Count < _displayCount)
        {
            int addNum = _displayCount - _cacheSpecailSkilInfoElements.Count;
            for (int i = 0; i < addNum; i++)
            {
                UICharacterSpecailSkillInfoElement element =
                    Pool_SpecailSkill.Alloc<UICharacterSpecailSkillInfoElement>();
                element.SetEmpty();
                _cacheSpecailSkilInfoElements.Add(element);
            }
        }
    }

    public void Close()
    {
        CurRole = null;
        CurLibraryData = null;
        IsOpen = false;
        Anim_Content.gameObject.SetActive(false);
        // Cards are recycled after the content is hidden, and the skill list is emptied last.
        Clear();
        battleSkillDatas.Clear();
    }

    public void Clear()
    {
        for (int i = 0; i < _cacheSpecailSkilInfoElements.Count; i++)
        {
            Pool_SpecailSkill.Recycle(_cacheSpecailSkilInfoElements[i].transform);
        }

        _cacheSpecailSkilInfoElements.Clear();
    }

    public async Task FreshElements()
    {
        // If another call starts while this one is awaiting, this one recycles the card it just
        // built and stops. The newer call's Clear has already recycled the cards this one added
        // earlier.
        int version = ++_freshVersion;
        Clear();
        for (int i = 0; i < _displayCount; i++)
        {
            Game.SkillData.BattleSkillData data = battleSkillDatas[_displayIndexes[i]];
            UICharacterSpecailSkillInfoElement element = Pool_SpecailSkill.Alloc<UICharacterSpecailSkillInfoElement>();
            await element.Fresh(data);
            if (version != _freshVersion)
            {
                Pool_SpecailSkill.Recycle(element.transform);
                return;
            }
            _cacheSpecailSkilInfoElements.Add(element);
        }
    }

    public void OnClickLeftArrow()
    {
        // With 0 or 1 skill nothing happens. With 2 or 3 skills the indexes stay as they are and
        // the cards are simply rebuilt.
        if (battleSkillDatas.Count <= 1)
            return;
        if (battleSkillDatas.Count > _displayCount)
        {
            for (int i = 0; i < _displayIndexes.Length; i++)
            {
                // Shifts each index back by one and wraps; the added count keeps the value
                // non-negative. With 5 skills, [0,1,2] becomes [4,0,1].
                int tempIndex = (_displayIndexes[i] - 1 + battleSkillDatas.Count) % battleSkillDatas.Count;
                _displayIndexes[i] = tempIndex;
            }
        }

        // Not awaited, so the click returns at once while the cards load.
        FreshElements();
    }

    public void OnClickRightArrow()
    {
        if (battleSkillDatas.Count > 3)
        {
            for (int i = 0; i < _displayIndexes.Length; i++)
            {
                // With 5 skills, [0,1,2] becomes [1,2,3] and [3,4,0] becomes [4,0,1].
                int tempIndex = (_displayIndexes[i] + 1 + battleSkillDatas.Count) % battleSkillDatas.Count;
                _displayIndexes[i] = tempIndex;
            }
        }

        FreshElements();
    }

    protected override void Initialize()
    {
        base.Initialize();
        // Existing listeners are removed first, so running Initialize again does not stack
        // duplicate click handlers.
        Button_Buff_LeftArrow.onClick.RemoveAllListeners();
        Button_Buff_RightArrow.onClick.RemoveAllListeners();

        Button_Buff_LeftArrow.onClick.AddListener(() => OnClickLeftArrow());
        Button_Buff_RightArrow.onClick.AddListener(() => OnClickRightArrow());

        // Records the canvas's current sort order as the default that ResetPanelSortOrder
        // restores.
        _panelCanvas = transform.GetComponent<Canvas>();
        _defaultSortOrder = _panelCanvas.sortingOrder;
    }

    protected override void Uninitialize()
    {
        base.Uninitialize();
    }

    /// <summary>
    /// 临时提高层级
    /// </summary>
    /// <param name="tarSortOrder"></param>
    public void SetPanelTarSortOrder(int tarSortOrder)
    {
        _panelCanvas.sortingOrder = tarSortOrder;
    }

    /// <summary>
    /// 重置层级为默认值
    /// </summary>
    public void ResetPanelSortOrder()
    {
        _panelCanvas.sortingOrder = _defaultSortOrder;
    }

    #region 自动生成

    public FastPrefabPool Pool_SpecailSkill;
    public Animator Anim_Content;
    public Image Image_LeftArrow;
    public Button Button_Buff_LeftArrow;
    public Image Image_RightArrow;
    public Button Button_Buff_RightArrow;

    /// <summary>
    /// Binds the pool, the content and the arrow controls by fixed child paths before base.Awake
    /// runs.
    /// </summary>
    protected override void Awake()
    {
        Pool_SpecailSkill = transform.Find("Pool_SpecailSkill").GetComponent<FastPrefabPool>();
        Anim_Content = transform.Find("Anim_Content").GetComponent<Animator>();
        Image_LeftArrow = transform.Find("Anim_Content/Image_LeftArrow").GetComponent<Image>();
        Button_Buff_LeftArrow = transform.Find("Anim_Content/Image_LeftArrow/Button_Buff_LeftArrow").GetComponent<Button>();
        Image_RightArrow = transform.Find("Anim_Content/Image_RightArrow").GetComponent<Image>();
        Button_Buff_RightArrow = transform.Find("Anim_Content/Image_RightArrow/Button_Buff_RightArrow").GetComponent<Button>();
        base.Awake();
    }

    #endregion
}
