/*
 * Holds the career configuration. CareerData is one career, keyed by Id under Game/Career, with
 * three slots each for career items, special skills, focus-skill conditions and focus-skill
 * effects. CareerCommonData holds the unlock conditions shared by all careers and is written out
 * through its Save button. Those conditions are CareerCommonCheckData objects, which combine
 * Checks with all-or-any logic and report progress from their first Career_ValueCheck.
 * CareerUnlockRecord and CareerUnlockData hold per-area unlock state, including current and target
 * values for the second and third slots.
 */
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    [LabelText("配置职业")]
    public class CareerData : BaseSheetData
    {
        /// <summary>
        /// Returned by GetFolderName, while GetConfigName returns the Id.
        /// </summary>
        public const string FolderName = "Game/Career";

        [TabGroup("基础信息")] [LabelText("职业Id")]
        public int Id;

        [TabGroup("基础信息")] [LabelText("技能点数算法")]
        public string SkillPointAlgorithm;

        [TabGroup("基础信息")] [LabelText("基础金币")]
        public int BaseGold;

        /// <summary>
        /// These four fields have no TabGroup or LabelText, so the inspector shows them under their
        /// field names outside the tabs.
        /// </summary>
        public int Coin;
        public int Parts;
        public int Luck;
        public int Bullet;

        [TabGroup("额外职业道具配置")] [LabelText("第一栏职业道具")] [ValueDropdown("@MODHelper.EditorConfigItemList")]
        public int UnlockItem1;

        [TabGroup("额外职业道具配置")] [LabelText("第二栏职业道具")] [ValueDropdown("@MODHelper.EditorConfigItemList")]
        public int UnlockItem2;

        [TabGroup("额外职业道具配置")] [LabelText("第三栏职业道具")] [ValueDropdown("@MODHelper.EditorConfigItemList")]
        public int UnlockItem3;

        /// <summary>
        /// Builds the dropdown for the two skill lists below. Only enum values greater than 0 are
        /// listed. In play mode the label is the localized name. In the editor it is the enum name,
        /// an underscore and the number, so a member with value 3 is labelled with its name
        /// followed by "_3". The stored value is always the int.
        /// </summary>
        private ValueDropdownList<int> skillIds
        {
            get
            {
                var result = new ValueDropdownList<int>();
                foreach (var e in System.Enum.GetValues(typeof(GamePlayEvent.EExploreSkill)))
                {
                    var id = (int) e;
                    if (id > 0)
                    {
                        var t = (GamePlayEvent.EExploreSkill)e;
                        if(UnityEngine.Application.isPlaying)
                            result.Add(BattleHelper.GetLocalizationKeyData(t).GetValue(), (int) e);
                        else
                        {
                            result.Add(t + "_" +((int)e).ToString(), (int)e );
                        }
                    }
                }

                return result;
            }
        }

        [TabGroup("基础信息")] [LabelText("职业名")]
        public LocalizationCareerKeyData Name = new LocalizationCareerKeyData();
        [TabGroup("基础信息")] [LabelText("职业描述")]
        public LocalizationCareerKeyData Des = new LocalizationCareerKeyData();
        [TabGroup("基础信息")] [LabelText("保底职业技能")] [ValueDropdown("@skillIds")]
        public List<int> SkillIdsAtLeast = new List<int>();
        [TabGroup("基础信息")] [LabelText("本职技能")] [ValueDropdown("@skillIds")]
        public List<int> SkillIdsAtMost = new List<int>();

        [TabGroup("基础信息")] [LabelText("基础道具")]
        public List<int> BaseItems = new List<int>();

        [TabGroup("特殊技能配置")] [LabelText("第一栏技能")]
        public SpecialSkillUnlockData UnlockSpecialSkillData1 = new SpecialSkillUnlockData();

        [TabGroup("特殊技能配置")] [LabelText("第二栏技能")]
        public SpecialSkillUnlockData UnlockSpecialSkillData2 = new SpecialSkillUnlockData();

        [TabGroup("特殊技能配置")] [LabelText("第三栏技能")]
        public SpecialSkillUnlockData UnlockSpecialSkillData3 = new SpecialSkillUnlockData();

        [TabGroup("第一专注技能条件配置")] [LabelText("第一栏条件")]
        public FocusSkillCheckData FocusSkillCheckData1 = new FocusSkillCheckData();

        [TabGroup("第一专注技能条件配置")] [LabelText("第二栏条件")]
        public FocusSkillCheckData FocusSkillCheckData2 = new FocusSkillCheckData();

        [TabGroup("第一专注技能条件配置")] [LabelText("第三栏条件")]
        public FocusSkillCheckData FocusSkillCheckData3 = new FocusSkillCheckData();

        [TabGroup("第二专注技能效果配置")] [LabelText("第一栏效果")]
        public FocusSkillEffectData FocusSkillEffectData1 = new FocusSkillEffectData();

        [TabGroup("第二专注技能效果配置")] [LabelText("第二栏效果")]
        public FocusSkillEffectData FocusSkillEffectData2 = new FocusSkillEffectData();

        [TabGroup("第二专注技能效果配置")] [LabelText("第三栏效果")]
        public FocusSkillEffectData FocusSkillEffectData3 = new FocusSkillEffectData();

        public override string GetConfigName()
        {
            return Id.ToString();
        }

        public override string GetFolderName()
        {
            return FolderName;
        }
    }

    /// <summary>
    /// IsExploreSkill decides which id field is visible. Switching it hides the other field but
    /// does not clear its value.
    /// </summary>
    public class SpecialSkillUnlockData : MOD_ES3Data
    {
        [LabelText("是否为探索技能")] public bool IsExploreSkill = false;

        [ShowIf("@IsExploreSkill == false")] [ValueDropdown("@MODHelper.EditorRoleSkillIdList")] [LabelText("战斗技能id")]
        public int BattleSkillId;

        [ShowIf("@IsExploreSkill == true")] [ValueDropdown("@MODHelper.EditorExploreInitiativeSkillList")] [LabelText("探索主动技能id")]
        public int ExploreSkillId;
    }

    public class FocusSkillCheckData : MOD_ES3Data
    {
        /// <summary>
        /// Lists the trigger points at which CheckData is tested.
        /// </summary>
        [LabelText("触发点")] public List<ECareerEffectTrigger> Triggers= new List<ECareerEffectTrigger>();

        [LabelText("条件配置")] public CareerCommonCheckData CheckData = new CareerCommonCheckData();
    }

    public class FocusSkillEffectData : MOD_ES3Data
    {
        [LabelText("非本职技能的效果描述")] 
        public LocalizationCareerKeyData Loc = new LocalizationCareerKeyData();
        
        [LabelText("非本职技能的效果配置")]
        public List<CareerBaseOption> BaseOpts = new List<CareerBaseOption>();
        
        [LabelText("本职技能的效果描述")] 
        public LocalizationCareerKeyData AdvanceLoc = new LocalizationCareerKeyData();
        
        [LabelText("本职技能的效果配置")]
        public List<CareerBaseOption> AdvanceOpts = new List<CareerBaseOption>();
    }

    public class CareerCommonCheckData : MOD_ES3Data
    {
        [LabelText("解锁条件描述")] public LocalizationCareerKeyData Loc = new LocalizationCareerKeyData();
        
        [LabelText("条件配置")] public List<CareerBaseCheck> Checks = new List<CareerBaseCheck>();

        [LabelText("任一条件通过即可")] 
        public bool AnyReach = false;

        /// <summary>
        /// A null or empty Checks list passes. With AnyReach set, the method returns true at the
        /// first passing check. Otherwise every check is evaluated and the result is whether all
        /// passed. For pass, fail, pass: AnyReach false gives false after three calls, and AnyReach
        /// true gives true after the first call. With AnyReach set and no check passing, allReach
        /// is false, so the result is false.
        /// </summary>
        public bool IsReach(RoleData target, RoleLibraryData libRole , params object[] args)
        {
            if (Checks != null && Checks.Count > 0)
            {
                var allReach = true;

                for (int i = 0; i < Checks.Count; i++)
                {
                    var check = Checks[i];
                    if (check.IsReach(target, libRole ,args))
                    {
                        if (AnyReach)
                            return true;
                    }
                    else
                    {
                        allReach = false;
                    }
                }

                return allReach;
            }

            return true;
        }

        /// <summary>
        /// Only the first Career_ValueCheck in the list counts. The result is 0 when Checks is null
        /// or holds no such check.
        /// </summary>
        public int GetTargetValue()
        {
            if (Checks != null)
            {
                var check = Checks.Find(o => o is Career_ValueCheck);
                if (check != null)
                {
                  return (check as Career_ValueCheck).GetTargetValue();
                }
            }

            return 0;
        }
        
        /// <summary>
        /// Finds the check the same way as GetTargetValue, so the current and target values come
        /// from the same check. The result is 0 when there is none.
        /// </summary>
        public int GetCurrentValue(RoleLibraryData libRole)
        {
            if (Checks != null)
            {
                var check = Checks.Find(o => o is Career_ValueCheck);
                if (check != null)
                {
                    return (check as Career_ValueCheck).GetCurrentValue(libRole);
                }
            }

            return 0;
        }
    }

    public class CareerCommonData : MOD_ES3Data
    {  
        /// <summary>
        /// IsSaveState is raised before the write and lowered only after the sheet cache is
        /// refreshed, and only when a CreatorProjectManager instance exists. The success tip is
        /// shown in every case that reaches it.
        /// </summary>
        [Button("保存")]
        public virtual async void Save()
        {

            if (CreatorProjectManager.HasInstance)
            {
                CreatorProjectManager.Instance.IsSaveState = true;
            }
            MODHelper.SaveCareeCommonData(this);
            CreatorHelper.ShowTip("保存成功");
            if (CreatorProjectManager.HasInstance)
            {
                CreatorHelper.ModuleEditorInfo.CacheSheetConfig.Refresh();
                CreatorProjectManager.Instance.IsSaveState = false;
            }
        }
        
        /// <summary>
        /// Conditions for unlocking each whole area, one per career area.
        /// </summary>
        [TabGroup("区域解锁配置")] [LabelText("职业道具区域解锁条件")] public CareerCommonCheckData CareerItemRegionUnlockCheckData = new CareerCommonCheckData();
        [TabGroup("区域解锁配置")] [LabelText("专注技能Ⅰ区域解锁条件")] public CareerCommonCheckData FocusSkill1RegionUnlockCheckData = new CareerCommonCheckData();
        [TabGroup("区域解锁配置")] [LabelText("特殊行动区域解锁条件")] public CareerCommonCheckData CareerBattleSkillRegionUnlockCheckData = new CareerCommonCheckData();
        [TabGroup("区域解锁配置")] [LabelText("专注技能Ⅱ区域解锁条件")] public CareerCommonCheckData FocusSkill2RegionUnlockCheckData = new CareerCommonCheckData();


        /// <summary>
        /// Conditions for the second and third slots inside each area, two per area.
        /// </summary>
        [TabGroup("栏位解锁配置")] [LabelText("职业道具第二栏位解锁条件")] public CareerCommonCheckData CareerItem2UnlockCheckData = new CareerCommonCheckData();
        [TabGroup("栏位解锁配置")] [LabelText("职业道具第三栏位解锁条件")] public CareerCommonCheckData CareerItem3UnlockCheckData = new CareerCommonCheckData();
        [TabGroup("栏位解锁配置")] [LabelText("专注技能Ⅰ第二栏位解锁条件")] public CareerCommonCheckData FocusSkill1Part2UnlockCheckData = new CareerCommonCheckData();
        [TabGroup("栏位解锁配置")] [LabelText("专注技能Ⅰ第三栏位解锁条件")] public CareerCommonCheckData FocusSkill1Part3UnlockCheckData = new CareerCommonCheckData();
        [TabGroup("栏位解锁配置")] [LabelText("特殊行动第二栏位解锁条件")] public CareerCommonCheckData CareerBattleSkill2UnlockCheckData = new CareerCommonCheckData();
        [TabGroup("栏位解锁配置")] [LabelText("特殊行动第三栏位解锁条件")] public CareerCommonCheckData CareerBattleSkill3UnlockCheckData = new CareerCommonCheckData();
        [TabGroup("栏位解锁配置")] [LabelText("专注技能Ⅱ第二栏位解锁条件")] public CareerCommonCheckData FocusSkill2Part2UnlockCheckData = new CareerCommonCheckData();
        [TabGroup("栏位解锁配置")] [LabelText("专注技能Ⅱ第三栏位解锁条件")] public CareerCommonCheckData FocusSkill2Part3UnlockCheckData = new CareerCommonCheckData();

        [TabGroup("专注技能相关配置")] [LabelText("专注技能的触发效果及条件配置")] public List<CareerFocusSkillData> FocusSkillCheckAndEffectDatas = new List<CareerFocusSkillData>();
    }
    
    public class CareerFocusSkillData : MOD_ES3Data
    {
        [LabelText("技能")] public GamePlayEvent.EExploreSkill Skill;
        [LabelText("专注技能Ⅰ中的触发效果配置")] public FocusSkillEffectData EffectData = new FocusSkillEffectData();
        [LabelText("专注技能Ⅱ中的触发条件配置")] public FocusSkillCheckData CheckData = new FocusSkillCheckData();
    }


    /// <summary>
    /// Each area record is built with its own ECareerUnlockType, so UnlockType always matches the
    /// field it sits in. The two string lists keep clue records for the focus-skill areas.
    /// </summary>
    public class CareerUnlockRecord : MOD_ES3Data
    {
        public CareerUnlockData CareerItemUnlockRecord = new CareerUnlockData(ECareerUnlockType.CareerItem);
        public CareerUnlockData BattleSkillUnlockRecord = new CareerUnlockData(ECareerUnlockType.BattleSkill);
        public CareerUnlockData FocusSkill1UnlockRecord = new CareerUnlockData(ECareerUnlockType.FocusSkill1);
        public CareerUnlockData FocusSkill2UnlockRecord = new CareerUnlockData(ECareerUnlockType.FocusSkill2);
        public List<string> FocusSkill1ClueRecord = new List<string>();
        public List<string> FocusSkill2ClueRecord = new List<string>();


    }

    /// <summary>
    /// Holds one area's unlock flag and the progress pairs for its second and third slots, plus a
    /// selected index and focus skill.
    /// </summary>
    public class CareerUnlockData : MOD_ES3Data
    {
        public ECareerUnlockType UnlockType;
        public bool IsUnlock;
        
        public int Pos2CurrentValue;
        public int Pos2TargetValue;
        
        public int Pos3CurrentValue;
        public int Pos3TargetValue;
        
        public int UnlockIndex;
        public GamePlayEvent.EExploreSkill FocusSkill;

        public CareerUnlockData(ECareerUnlockType type)
        {
            UnlockType = type;
        }
        
        /// <summary>
        /// This constructor leaves UnlockType at the enum default. Only the typed constructor sets
        /// it.
        /// </summary>
        public CareerUnlockData()
        {
            
        }
    }
}
