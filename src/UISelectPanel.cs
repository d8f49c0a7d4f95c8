/*
 * A singleton panel that lists check options and waits for the player to pick one. Open resets
 * state, sets up the return button and title, and clones the input. It then awaits ShowSkills,
 * which allocates one pooled element per option in Best, Generally, Bad, Pass order and polls each
 * frame while IsSelecting is true. SetSelectData (a pick) or OnKeyDownEscape (a back-out) clears
 * IsSelecting. Open then either closes without a callback if IsActiveOff is set, or passes the
 * cloned pick to the callback. ReplaceSelectData carries each option's context to its element.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Game;

/// <summary>
/// Bundles one option with its category, the check target, the checking role and the compare flag.
/// Each pooled element receives one through Fresh.
/// </summary>
public class ReplaceSelectData
{
    public MOD_Entity_Role targetRole;
    public ESelectSkillState State;
    public BaseSelectData SelectData;
    public BattleRole SelectRole;
    public bool IsCompareCheck;

    public ReplaceSelectData(BaseSelectData data,ESelectSkillState state,MOD_Entity_Role target,BattleRole selectRole,bool isCompareCheck)
    {
        targetRole = target;
        State = state;
        SelectData = data;
        SelectRole = selectRole;
        IsCompareCheck = isCompareCheck;
    }
}

/// <summary>
/// 选择面板
/// </summary>
[ResourceConfig("UI/Prefabs/UIRelationSelectPanel/UIRelationSelectPanel")]
[AsyncLoadEnable(false)]
public class UIRelationSelectPanel : PrefabSingleton<UIRelationSelectPanel>
{
    public bool IsOpen = false;
    /// <summary>
    /// The loop condition ShowSkills polls each frame. Clearing it is the only way the awaited
    /// selection ends.
    /// </summary>
    private bool IsSelecting = false;
    public BaseSelectData CurSelect;
    public FastPrefabPool Pool_Skill;
    public List<UIReplaceSelectElement> Elements = new List<UIReplaceSelectElement>();
    /// <summary>
    /// Marks a back-out. Open reads it after ShowSkills returns to skip the callback.
    /// </summary>
    public bool IsActiveOff = false;
    /// <summary>
    /// Copied into every ReplaceSelectData. Open sets it before ShowSkills so the elements see the
    /// current value.
    /// </summary>
    private bool _isCompareCheck = false;      
    public bool IsChooseTeameat;
    /// <summary>
    /// Invoked with true only on a back-out in teammate mode when at least one teammate exists.
    /// </summary>
    public UnityAction<bool> ReturnCallBack;
    //主窗体动画
    public Animator Anim_Content;
    public Button Button_Return;

    public Transform Trans_Title;
    public Text Text_Title;

    #region 滚动条相关

    public ScrollRect ScrollView_Skills;
    public Transform Trans_Arrows;
    public Button Button_Up;
    public Button Button_Down;
    #endregion

    #region BtnEvent

    protected override void Initialize()
    {
        Button_Return.onClick.RemoveAllListeners();
        Button_Return.onClick.AddListener((() =>
        {
            OnKeyDownEscape();
        }));
    }


    public void OnKeyDownEscape()
    {
        // Clearing IsSelecting ends the wait in ShowSkills. IsActiveOff is set after Close because
        // Close itself resets it to false; in the reverse order, Open would see false and run the
        // callback.
        IsSelecting = false;
        AvgPresenterHelper.IsClearWaitList = true;
        AvgPresenterHelper.EnterWaitList = false;
        Close();
        IsActiveOff = true;
        if (IsChooseTeameat && BattleHelper.SceneHeroData.TeamMate.Count > 0)
        {
            ReturnCallBack?.Invoke(true);
        }
    }

    /// <summary>
    /// 打开窗口
    /// </summary>
    public async Task Open(UnityAction<BaseSelectData,BattleRole> callback, CheckSelectOperationData data,MOD_Entity_Role target, BattleRole checkRole ,
        bool canBack = true, LocalizationKeyData nameKey = null,bool assignName = false,bool isCompareCheck = false,bool chooseTeameat = false,UnityAction<bool> action = null )
    {
        // A reentrant call returns at once, and its callback is never invoked.
        if (IsOpen)
        {
            return;
        }
        ReturnCallBack = action;
        IsChooseTeameat = chooseTeameat;
        this.Text_Title.text = "";
        bool isCanBack = false;
        // Back is allowed when canBack is true, or in teammate mode with at least one teammate.
        // For example, canBack false, chooseTeameat true and 0 teammates hide the button and skip
        // UIRoot registration.
        if (canBack || (chooseTeameat && BattleHelper.SceneHeroData.TeamMate.Count >= 1))
        {
            isCanBack = true;
        }

        Button_Return.gameObject.SetActive(isCanBack);
        if (isCanBack)
        {
            PrefabSingleton<UIRoot>.Instance.AddOpenPanel(this.gameObject);
        }

        if (AvgPresenterHelper.IsAvgMode)
        {
            MonoSingleton<AvgPresenter>.Instance.SetAnimIsExitOptionState(false);
        }

        // Runs before IsOpen is set, recycling elements left from an earlier use and nulling
        // CurSelect.
        Clear();
        IsOpen = true;
        IsActiveOff = false;
        _isCompareCheck = isCompareCheck;
        Trans_Title.gameObject.SetActive(false);
        Anim_Content.gameObject.SetActive(true);
        Trans_Title.gameObject.SetActive(true);
        if (nameKey != null)
        {
            // Without assignName the key is wrapped in the fixed replacement template; with it the
            // key is shown directly.
            if (!assignName)
            {
                
                GameHelper.SetLocalization(Text_Title, "技能检定替换" ,nameKey);
            }
            else
            {
                GameHelper.SetLocalization(Text_Title, nameKey);
            }
            
        }

        // When no title was set, uses the first best check's name, or the default key if there are
        // no best checks, inside the same template.
        if (String.IsNullOrEmpty(Text_Title.text))
        {
            LocalizationKeyData nameStr = new LocalizationGlobalKeyData(){InputText = "选择技能进行检定"};
            if (data.BestChecks != null && data.BestChecks.Count != 0)
            {
                nameStr = data.BestChecks[0].UseCheck.GetNameKey();
            }

            GameHelper.SetLocalization(Text_Title, "技能检定替换", nameStr);
        }

        // ShowSkills and the elements work on this copy.
        CheckSelectOperationData checkData = GameHelper.Clone(data);
        await ShowSkills(checkData,target,checkRole);
        // After a back-out, closes without the callback. Otherwise the callback gets CurSelect as
        // left by SetSelectData.
        if (IsActiveOff)
        {
            Close();
            return;
        }
        callback.Invoke(CurSelect,checkRole);
        Close();
    }

    public void Close()
    {
        
        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(this.gameObject);
        IsActiveOff = false;
        IsOpen = false;
        _isCompareCheck = false;
        Anim_Content.gameObject.SetActive(false);
        // Closing also closes the check detail panel if it is open.
        if(PrefabSingleton<UICheckDetailPanel>.Instance.IsOpen)
        {
            PrefabSingleton<UICheckDetailPanel>.Instance.Close();
        }
    }


    public async Task ShowSkills(CheckSelectOperationData data,MOD_Entity_Role target,BattleRole checkRole)
    {            
        // Set before elements are added, so the wait below holds until a pick or a back-out.
        IsSelecting = true;
        List<BaseSelectData> allSelect = new List<BaseSelectData>();
        if (data.BestChecks != null)
        {
            allSelect.AddRange(data.BestChecks);
        }

        if (data.BadChecks != null)
        {
            allSelect.AddRange(data.BadChecks);
        }

        if (data.GenerallyChecks != null)
        {
            allSelect.AddRange(data.GenerallyChecks);
        }

        if (data.PassSelects != null)
        {
            allSelect.AddRange(data.PassSelects);
        }

        // Display order is Best, Generally, Bad, Pass. A null list adds nothing.
        _AddElement(data.BestChecks, ESelectSkillState.Best, target,checkRole);
        _AddElement(data.GenerallyChecks, ESelectSkillState.Generally, target,checkRole);
        _AddElement(data.BadChecks, ESelectSkillState.Bad, target,checkRole); 
        _AddElement(data.PassSelects, ESelectSkillState.Pass, target,checkRole);
        
        
        while (IsSelecting)
        {
            await new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Both overloads have identical bodies. The declared type of each list decides which one is
    /// called.
    /// </summary>
    private void _AddElement(List<SkillSelectData> skills, ESelectSkillState state, MOD_Entity_Role target,BattleRole checkRole)
    {
        if (skills != null)
        {
            for (int i = 0; i < skills.Count; i++)
            {
                ReplaceSelectData selectData = new ReplaceSelectData(skills[i], state,target,checkRole,_isCompareCheck);
                // Every allocated element is tracked in Elements so ClearElments can return it to
                // the pool.
                UIReplaceSelectElement element = Pool_Skill.Alloc<UIReplaceSelectElement>();
                element.Fresh(selectData);
                Elements.Add(element);
            }
        }
    }
    
    private void _AddElement(List<BaseSelectData> skills, ESelectSkillState state, MOD_Entity_Role target,BattleRole checkRole)
    {
        if (skills != null)
        {
            for (int i = 0; i < skills.Count; i++)
            {
                ReplaceSelectData selectData = new ReplaceSelectData(skills[i], state,target,checkRole,_isCompareCheck);
                UIReplaceSelectElement element = Pool_Skill.Alloc<UIReplaceSelectElement>();
                element.Fresh(selectData);
                Elements.Add(element);
            }
        }
    }

    public void SetSelectData(BaseSelectData selectData, ESelectSkillState state)
    {
        IsSelecting = false;
        // Only a SkillSelectData gets its extra dice value resolved for the chosen state. This
        // writes to the passed object before the clone, so the clone carries the resolved value.
        SkillSelectData data = selectData as SkillSelectData;
        if (data != null)
        {
            data.UseCheck.ExtraDiceValue.Value = data.UseCheck.ExtraDiceValue.GetValue(state);
        }

        // Storing a clone keeps the state change below off the element's own data.
        CurSelect = GameHelper.Clone(selectData);
        CurSelect.State = state;
    }

    public void ClearElments()
    {
        // Returns each element's transform to the pool, then clears the element. The list is
        // emptied afterwards.
        Elements.ForEach(o =>
        {
            Pool_Skill.Recycle(o.transform);
            o.Clear();
        });
        Elements.Clear();
    }

    /// <summary>
    /// Highlights only the given element and deselects the rest. An element not in the list leaves
    /// all of them deselected.
    /// </summary>
    public void ActiveElementSelect(UIReplaceSelectElement element)
    {
        for (int i = 0; i < Elements.Count; i++)
        {
            if (Elements[i] != element)
            {
                Elements[i].ActiveSelect(false);
            }
            else
            {
                Elements[i].ActiveSelect(true);
            }
        }
    }

    public void Clear()
    {
        ClearElments();
        // Also ends any wait in progress, since ShowSkills polls this flag.
        IsSelecting = false;
        this.CurSelect = null;
    }

    #endregion

    #region UI设置

    /// <summary>
    /// 设置处理
    /// </summary>
    protected override void Awake()
    {
        // These paths must match the prefab hierarchy. Pool_Skill sits outside Anim_Content, so it
        // stays reachable while the content is hidden.
        Pool_Skill = gameObject.transform.Find("Pool_Skill").GetComponent<FastPrefabPool>();
        Anim_Content = gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        Button_Return = gameObject.transform.Find("Anim_Content/Button_Return").GetComponent<Button>();
        Trans_Title = gameObject.transform.Find("Anim_Content/Center/Trans_Title").GetComponent<Transform>();
        Text_Title = gameObject.transform.Find("Anim_Content/Center/Trans_Title/Text_Title").GetComponent<Text>();
        ScrollView_Skills = gameObject.transform.Find("Anim_Content/Center/Skills/ScrollView_Skills").GetComponent<ScrollRect>();
        Trans_Arrows = gameObject.transform.Find("Anim_Content/Center/Skills/ScrollView_Skills/Trans_Arrows").GetComponent<Transform>();
        Button_Up = gameObject.transform.Find("Anim_Content/Center/Skills/ScrollView_Skills/Trans_Arrows/Button_Up").GetComponent<Button>();
        Button_Down = gameObject.transform.Find("Anim_Content/Center/Skills/ScrollView_Skills/Trans_Arrows/Button_Down").GetComponent<Button>();
        
        base.Awake();
    }

    #endregion
}
