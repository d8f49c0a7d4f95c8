/*
 * Defines the editor-authored data for interludes and for the vacation and study actions. An
 * InterludeData is one module. It holds choice groups (InterludeChooseData), and each group
 * contains narrative segments followed by option buttons. Each button carries checks and effect
 * options. Fresh loads the career configs to fill the profession dropdown and then refreshes the
 * choice list. At runtime, GetNoProfList turns the chosen profession names back into career IDs
 * using ResManager's loaded careers. The vacation and study configs are separate sheets, each
 * saved in its own folder and named by its numeric ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Sirenix.OdinInspector;
using Object = UnityEngine.Object;
using DG.Tweening;
using Sirenix.Utilities;
using InterludeEvent;

namespace MOD
{
    #region 幕间数据
    /// <summary>
    /// 幕中界面数据
    /// </summary>
    public class InterludeData : BaseSheetData
    {
        public const string FolderName = "Game/TextModule";

        [LabelText("模组名称")] public LocalizationInterludeKeyData Localization_ModuleName = new LocalizationInterludeKeyData(); //本地化字段

        [LabelText("模组Key")]
        [OnValueChanged("OnChangeModuleKey")]
        public string ModuleKey;

        [LabelText("初始幕间信息")] public LocalizationInterludeKeyData StartInterludeInfo = new LocalizationInterludeKeyData(); //本地化字段

        [LabelText("幕间背景音乐")] 
        public AudioClipData BGM = new AudioClipData();
        
        public bool IsLock = false; // 该配置是否锁定

        /// <summary>
        /// Stores career display names, not IDs. GetNoProfList resolves them, so renaming a career
        /// breaks the match silently.
        /// </summary>
        [LabelText("禁止职业列表")]
        [ValueDropdown("ProNameList")]
        public List<string> NoProfNameList = new List<string>();

        [LabelText("幕间封面")]
        [ResourcePathAttribute(typeof(Sprite))]
        public string InterludeCoverPath;

        [LabelText("解锁检测")] public List<IInterludeBranchCheck> LockCheckList = new List<IInterludeBranchCheck>();

        [HideCustomEditorTool] public ConfigListData<InterludeChooseData> Config = new ConfigListData<InterludeChooseData>();

        /// <summary>
        /// Backs the ValueDropdown on NoProfNameList. It is neither shown nor saved, so it is empty
        /// until Fresh fills it.
        /// </summary>
        [HideInInspector] [ES3NonSerializable]
        private List<string> ProNameList = new List<string>();


        /// <summary>
        /// The config name is ModuleKey passed through GameHelper.ToPinYin, so the saved name
        /// depends on that conversion and not on the raw key.
        /// </summary>
        public override string GetConfigName()
        {
            return GameHelper.ToPinYin(ModuleKey);
        }

        public override string GetFolderName()
        {
            return FolderName;
        }

        /// <summary>
        /// This is async void, so callers cannot await it. Until the career load finishes,
        /// ProNameList is the fresh empty list assigned on the first line.
        /// </summary>
        public async void Fresh()
        {
            ProNameList = new List<string>();
            List<CareerData> careerData = new List<CareerData>();
            // The callback replaces careerData with whatever the loader returns, and that can be
            // null. The check below handles both null and an empty list.
            await MODHelper.GetConfigDatas<CareerData>("Game/Career", (data) => { careerData = data; }, "Data");
            if (careerData == null || careerData.Count <= 0)
            {
                // When there are no careers, this returns before Config.OnShowEditorList, so the
                // choice list is not refreshed either.
                return;
            }

            for (int i = 0; i < careerData.Count; i++)
            {
                // Careers with a null Name are skipped, so the dropdown can hold fewer entries
                // than careerData.
                if (careerData[i].Name != null)
                {
                    ProNameList.Add(careerData[i].Name.InputText);
                }
            }

            Config.OnShowEditorList();
        }

        public void Save()
        {
            this.Config.Save();
        }

        /// <summary>
        /// Copies the edited key into the shared CreatorHelper.ModuleEditorInfo each time the
        /// inspector changes it, so other editor code reads the current module key.
        /// </summary>
        public void OnChangeModuleKey()
        {
            CreatorHelper.ModuleEditorInfo.ModuleKey = ModuleKey;
        }

        public void BeginDrawListElement(int index)
        {
        }

        public void EndDrawListElement(int index)
        {
        }

        //获取禁止出现的职业ID
        public List<int> GetNoProfList()
        {
            List<int> result = new List<int>();
            // Uses the runtime career list from ResManager, not the editor-side load done in
            // Fresh, so the careers must already be loaded there.
            var careerDatas = Singleton<ResManager>.Instance.CareerFactory.Careers;
            if (NoProfNameList == null || NoProfNameList.Count <= 0 ||
                careerDatas == null || careerDatas.Count <= 0)
            {
                return result;
            }

            // Names with no matching career are dropped and repeated names give repeated IDs. For
            // example, ["A","X","A"] with career A having Id 3 returns [3,3].
            for (int i = 0; i < NoProfNameList.Count; i++)
            {
                string profName = NoProfNameList[i];
                // Find returns the first career whose Name.InputText matches, so duplicate career
                // names resolve to the lowest-indexed one.
                var Data = careerDatas.Find(o => o.Name != null && o.Name.InputText == profName);
                if (Data != null)
                {
                    result.Add(Data.Id);
                }
            }

            return result;
        }
    }
    #endregion

    #region 幕间选项

    public class InterludeOptionData : MOD_ES3Data
    {
        [LabelText("结束按钮")]
        [OnValueChanged("OnChangeCompleteBtn")]
        public bool IsCompleteBtn;

        /// <summary>
        /// With the flag on, any existing effects are replaced by a single InterludeCompleteOption
        /// and the button text is set to the fixed completion key.
        /// </summary>
        public async void OnChangeCompleteBtn()
        {
            if (IsCompleteBtn)
            {
                Opts = new List<InterludeBaseOption>() {new InterludeCompleteOption()};
                Localization_BtnDes =
                    new LocalizationInterludeKeyData() {TargetKey = "幕间完成按钮", InputText = "幕间完成按钮",};
            }
            else
            {
                // Turning the flag off clears Opts but leaves Localization_BtnDes holding the
                // completion-button key.
                Opts = new List<InterludeBaseOption>();
            }
        }

        [LabelText("按钮名字")]
        public LocalizationInterludeKeyData Localization_BtnDes = new LocalizationInterludeKeyData();

        [LabelText("按钮提示")]
        public LocalizationInterludeKeyData Localization_BtnTip = new LocalizationInterludeKeyData();
      

        /// <summary>
        /// The trait and check lists are hidden for completion buttons, but they are not cleared,
        /// so values entered earlier stay in the data.
        /// </summary>
        [LabelText("特质限制")]
        [ShowIf("@IsCompleteBtn == false")]
        public List<int> Trait_Locks = new List<int>();

        [LabelText("特质奖励")]
        [ShowIf("@IsCompleteBtn == false")]
        public List<int> Trait_Awards = new List<int>();

        [LabelText("条件列表")]
        [ShowIf("@IsCompleteBtn == false")]
        public List<BaseCheck> Checks = new List<BaseCheck>();

        [LabelText("效果列表")]
        public List<InterludeBaseOption> Opts = new List<InterludeBaseOption>();
    }
    #endregion

    #region 对话数据
    /// <summary>
    /// 角色对话
    /// </summary>
    public class InterludeRoleDialogData : MOD_ES3Data
    {
        [LabelText("重载发音人")]
        [ValueDropdown("@MODHelper.AllSpeakers")]
        public string OverrideSpeaker;

        /// <summary>
        /// When true, the Name field is hidden and the player's name is used in its place.
        /// </summary>
        [LabelText("使用玩家名字")]
        public bool IsHeroName = true;

        [LabelText("角色名字")]
        [ShowIf("@IsHeroName==false")] 
        public LocalizationInterludeKeyData Name = new LocalizationInterludeKeyData();
        
        [LabelText("对白")] 
        public List<LocalizationInterludeKeyData> Dialogs = new List<LocalizationInterludeKeyData>();
    }

    /// <summary>
    /// 旁白信息
    /// </summary>
    public class InterludeNarratorData : MOD_ES3Data
    {
        [LabelText("重载发音人")]
        [ValueDropdown("@MODHelper.AllSpeakers")]
        public string OverrideSpeaker;
        
        [LabelText("段落内容")] 
        public LocalizationInterludeKeyData  Localization_Des = new LocalizationInterludeKeyData();
    }

    /// <summary>
    /// 每个幕间段落数据
    /// </summary>
    public class InterludeSegmentData : MOD_ES3Data
    {
        /// <summary>
        /// Sound, NarratorData and RoleDialog have no initializer, so they stay null unless they
        /// are assigned or deserialized.
        /// </summary>
        [LabelText("音效")]
        public AudioClipData Sound;
        
        [LabelText("段落旁白")] 
        public InterludeNarratorData NarratorData;

        [LabelText("角色对白")] 
        public InterludeRoleDialogData RoleDialog;

        [LabelText("图片")]
        [ResourcePathAttribute(typeof(Sprite))]
        public string SpritePath;
        public TextureResourceReference SpriteReference;

        /// <summary>
        /// Effect options tied to this segment, as opposed to the per-button effects in
        /// InterludeOptionData.Opts.
        /// </summary>
        [LabelText("触发事件")] public List<InterludeBaseOption> Complete_Opt = new List<InterludeBaseOption>();

        public void Transfer()
        {
           
        }
    }
    #endregion

    /// <summary>
    /// 选项组
    /// </summary>
    public class InterludeChooseData : MOD_ES3Data
    {
        [LabelText("事件Key")] public string ChooseKey;
        [LabelText("段落数据")] public List<InterludeSegmentData> Segments = new List<InterludeSegmentData>();
        [LabelText("选项组")] public List<InterludeOptionData> InterludeOptions = new List<InterludeOptionData>();
    }
    
    /// <summary>
    /// 幕间额外数据
    /// </summary>
    [OnStateUpdate("@$property.State.Expanded = true")]
    public class InterludeExtraData : MOD_ES3Data
    {
        /// <summary>
        /// The OnStateUpdate attribute keeps this block expanded in the inspector. All three costs
        /// default to 0.
        /// </summary>
        [LabelText("消耗金币")]
        public int Gold;
        [LabelText("消耗幕间时间")]
        public int InterludeTime;
        [LabelText("消耗时间点数")]
        public int SpaceTimePoint;
    }

    /// <summary>
    /// 职业打折数据
    /// </summary>
    public class InterludeCareerDiscount : MOD_ES3Data
    {
        [LabelText("职业ID")]
        public int CareerId;
        /// <summary>
        /// Defaults to 1 instead of 0, so a newly added entry starts with a value of 1.
        /// </summary>
        [LabelText("目标金钱")]
        public int Discount=1;
    }

    /// <summary>
    /// 研习技能
    /// </summary>
    public class InterludeStudySkillData : MOD_ES3Data
    {
        /// <summary>
        /// When true, the Skill field is hidden and luck is used for the growth check.
        /// </summary>
        [LabelText("使用幸运进行成长检定")]
        public bool UseLuck = false;
        
        [LabelText("成长检定技能")]
        [ShowIf("@UseLuck == false")]
        public GamePlayEvent.EExploreSkill Skill; 
              
    }
    #region 度假行动相关
    /// <summary>
    /// 度假行动
    /// </summary>
    public class InterludeVacationConfig : BaseSheetData
    {
        public const string FolderName = "Game/InterludeVacat";

        [LabelText("度假ID")]
        public int VacatId;
        [LabelText("标题")]
        public LocalizationInterludeExtraKeyData TitleTxt = new LocalizationInterludeExtraKeyData();
        [LabelText("描述")]
        public LocalizationInterludeExtraKeyData DecTxt = new LocalizationInterludeExtraKeyData();
        [LabelText("效果描述")]
        public LocalizationInterludeExtraKeyData EffectTxt = new LocalizationInterludeExtraKeyData();
        
        [LabelText("消耗")] 
        public InterludeExtraData Consume = new InterludeExtraData();

        /// <summary>
        /// Off unless enabled in the editor.
        /// </summary>
        [LabelText("重伤检测开关")]
        public bool EnableSeriousCheck = false;//默认为不开启
         
        [LabelText("检定")]  
        public List<BaseCheck> Checks = new List<BaseCheck>();

        [LabelText("度假效果")]
        public List<InterludeBaseOption> Opts = new List<InterludeBaseOption>();


        /// <summary>
        /// VacatId becomes the file name inside FolderName, so duplicate IDs collide.
        /// </summary>
        public override string GetConfigName()
        {
            return VacatId.ToString();
        }

        public override string GetFolderName()
        {
            return FolderName;
        }
    }

    /// <summary>
    /// 研习行动
    /// </summary>
    public class InterludeStudyConfig : BaseSheetData 
    {
        public const string FolderName = "Game/InterludeStudy";

        /// <summary>
        /// The field named VacatId holds the study ID here. It supplies the config name just as it
        /// does in InterludeVacationConfig, but the files go to a separate folder.
        /// </summary>
        [LabelText("研习ID")]
        public int VacatId;
        [LabelText("标题")]
        public LocalizationInterludeExtraKeyData TitleTxt = new LocalizationInterludeExtraKeyData();
        [LabelText("描述")]
        public LocalizationInterludeExtraKeyData DecTxt = new LocalizationInterludeExtraKeyData();
        [LabelText("执行描述")]
        public LocalizationInterludeExtraKeyData RunDecTxt = new LocalizationInterludeExtraKeyData();

        [LabelText("研习消耗")]
        public InterludeExtraData Consume = new InterludeExtraData();

        //检定类型
        [LabelText("检定技能配置")]
        public List<InterludeStudySkillData> SkillDatas = new List<InterludeStudySkillData>();

        //职业打折配置
        [LabelText("打折配置")]
        public List<InterludeCareerDiscount> discounts = new List<InterludeCareerDiscount>();

        /// <summary>
        /// Applied when the study's skill check succeeds. FailOpt is applied when it fails.
        /// </summary>
        [LabelText("成功效果")]
        public List<InterludeBaseOption> SucOpt = new List<InterludeBaseOption>();
        [LabelText("失败效果")]
        public List<InterludeBaseOption> FailOpt = new List<InterludeBaseOption>();

        public override string GetConfigName()
        {
            return VacatId.ToString();
        }

        public override string GetFolderName()
        {
            return FolderName;
        }
    }
    #endregion
}
