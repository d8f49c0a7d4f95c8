/*
 * Builds one group of skill rows for a role from pooled UISkillValueElement rows: those whose
 * global skill entry belongs to the given EIdBelongsTo. Init first recycles the previous rows. For
 * each matching role skill it then either shows a read-only row with a hover tooltip or, in create
 * mode, sets a floor and a cap for point allocation on the row. In create mode it sums the points
 * by which stored values exceed those floors and returns that sum. Hovering the group reports to
 * UICreateCharacterPanel, and Clear deselects every row's button.
 */
using System.Collections.Generic;
using MOD;
using UnityEngine;
using UnityEngine.UI;

public class UISkillClassElement : MonoBehaviour
{
    /// <summary>
    /// Default floor for a row in create mode.
    /// </summary>
    private const int BASESKILLPOINT = 20;
    /// <summary>
    /// Raised floor for skills in the career's SkillIdsAtLeast.
    /// </summary>
    private const int LOWESTSKILLPOINT = 50;
    /// <summary>
    /// Caps: 60 normally, 80 for skills in the role's GoodAtSkills.
    /// </summary>
    private const int NORMAlSKILL_MAX_POINT = 60;
    private const int GOODATSKILL_MAX_POINT = 80;
    private EIdBelongsTo _belong;
    /// <summary>
    /// Global skill list, reloaded on each Init; its order sets the row order.
    /// </summary>
    private List<GlobalSkillData> _skillTable;
    // 当前技能挂载的人物数据
    private RoleLibraryData LibRole;
    public bool IsSelected;
    /// <summary>
    /// Rows currently taken from Pool_Skill; all are recycled and the list emptied at the start of
    /// Init.
    /// </summary>
    public List<UISkillValueElement> SkillList = new List<UISkillValueElement>();
    public FastPrefabPool Pool_Skill;
    public Image Image_Frame;
    public Text Text_Name;
    public Transform Trans_SkillContent;

    private void OnDisable()
    {
        // Hides the group highlight on disable so it is not still shown when the object comes
        // back.
        ActiveFrame(false);
    }

    public int Init(EIdBelongsTo belongTo, RoleData roleData, RoleLibraryData lib = null, bool isCreate = false, bool isCover = false)
    {
        // A null role returns 0 at once, leaving the old rows and fields untouched.
        if (roleData == null) return 0;
        IsSelected = false;
        LibRole = lib;
        _skillTable = Singleton<ResManager>.Instance.GlobalFactory.Data.Skills;
        _belong = belongTo;
        GameHelper.SetLocalization(Text_Name, GameHelper.GetSkillTypeName(belongTo));
        SkillList.ForEach(o =>
        {
            // Unregistering input before recycling stops old rows from still opening tooltips
            // after they return to the pool.
            InputListenerManager.UnSelectRegisterAdjustPlatform(o.gameObject);
            Pool_Skill.Recycle(o.transform);
        });
        SkillList.Clear();
        int totalExSp = 0;
        // Found from the role's profession; create mode reads its SkillIdsAtLeast, so it must
        // exist then.
        CareerData curCareerData = Singleton<ResManager>.Instance.CareerFactory.Find(roleData.ProfessionId);
        // Matches global skills to role skills by id, so each role skill entry that matches makes
        // its own row, duplicates included.
        for (int i = 0; i < _skillTable.Count; ++i)
        {
            GlobalSkillData skill = _skillTable[i];
            for (int j = 0; j < roleData.RoleSkills.Count; ++j)
            {
                RoleSkill curSkill = roleData.RoleSkills[j];
                // 类化区分
                if (skill.EIdBelongsTo == _belong && (int) curSkill.SkillType == skill.Id)
                {
                    // 创建行prefab
                    UISkillValueElement element = Pool_Skill.Alloc<UISkillValueElement>();
                    // Good-at raises the cap and also sets the row's colors.
                    bool isGoodAt = roleData.GoodAtSkills.Contains(skill.Id);
                    // 非创建状态
                    if (!isCreate)
                    {
                        element.Fresh(curSkill, this, isGoodAt, skill.Name);
                        // The tooltip shows the skill description 30 units left of the row and
                        // closes when the pointer leaves.
                        InputListenerManager.RegisterSelectEventAdjustPlatform(element.gameObject, new InputCallback
                            {
                                PointEnterCallBack = () => PrefabSingleton<UIDetailedTipPanel>.Instance.Open(skill.Des,
                                    new Vector3(element.transform.position.x - 30,
                                        element.transform.position.y, element.transform.position.z), skill.Name, ETipAlignmentType.Center),
                                PointExitCallBack = () => PrefabSingleton<UIDetailedTipPanel>.Instance.Close()
                            });
                    }
                    else
                    {
                        // Example: a good-at skill in the career's list gets floor 50 and cap 80;
                        // a plain skill gets 20 and 60.
                        int lastSkillBase = BASESKILLPOINT;
                        int lastSkillMax = NORMAlSKILL_MAX_POINT;
                        // 擅长上限80
                        if (isGoodAt)
                        {
                            lastSkillMax = GOODATSKILL_MAX_POINT;
                        }
                        // 职业特性至少50
                        if (curCareerData.SkillIdsAtLeast.Contains(skill.Id))
                        {
                            lastSkillBase = LOWESTSKILLPOINT;
                        }
                        // 控制旧技能数值，不高于当前新技能保底数值
                        if (isCover)
                        {
                            // In cover mode, when the role's value is under the floor and the
                            // library role has the same profession, the floor drops to that value,
                            // e.g. a value of 30 with floor 50 gives floor 30. LibRole is read
                            // only when the value is under the floor, and must then be set.
                            if (roleData.GetSkillValue(curSkill.SkillType) < lastSkillBase // 本次可配技能点已低于技能保底
                                && LibRole.BaseData.ProfessionId == roleData.ProfessionId) // 且匹配覆盖，才重设为覆盖职业的保底
                            {
                                lastSkillBase = roleData.GetSkillValue(curSkill.SkillType);
                            }
                        }
                        // Fresh returns how far the stored value exceeds the floor, e.g. 45 over a
                        // floor of 20 adds 25.
                        totalExSp += element.Fresh(curSkill, this, isGoodAt, skill.Name, lastSkillBase, lastSkillMax, isCover: isCover);
                    }

                    SkillList.Add(element);
                }
            }
        }
        // Outside create mode the rows' return values are ignored, so the result is 0.
        return totalExSp;
    }

    public void ActiveFrame(bool active)
    {
        Image_Frame.gameObject.SetActive(active);
    }
    
    public void OnPointEnter()
    {
        // Hovering the group hands it to the panel so the panel can move the group highlight.
        PrefabSingleton<UICreateCharacterPanel>.Instance.ActiveSkillClassElementFrame(this);
    }

    public void Clear()
    {
        for (int i = 0; i < SkillList.Count; ++i)
        {
            // Resets only the input selection of each row's button; the rows stay in place.
            SkillList[i].LimitedButton_Click.GetComponent<InputResponseData>().SetSelect(false);
        }
    }

    public void Awake()
    {
        this.Pool_Skill = ((Component) this.gameObject.transform.Find("Pool_Skill")).GetComponent<FastPrefabPool>();
        this.Image_Frame = ((Component) this.gameObject.transform.Find("Image_Frame")).GetComponent<Image>();
        this.Text_Name = ((Component) this.gameObject.transform.Find("Name/Text_Name")).GetComponent<Text>();
        this.Trans_SkillContent = ((Component) this.gameObject.transform.Find("Trans_SkillContent")).GetComponent<Transform>();
    }

}
