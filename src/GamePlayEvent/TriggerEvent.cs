/*
 * Holds the creator-edited data for event triggers, event branches, dice-check skill branches,
 * choice options and dice-check track settings; every class derives from MOD_ES3Data and uses Odin
 * Inspector attributes for editing. Each class saves its conditions and effects as Config lists of
 * BaseBranchCheck or BaseOption, and exposes interface views that GameHelper rebuilds into a
 * non-serialized cache on every get. SkillContent runs the dice check. CheckEnter looks for a
 * visit record under a key built from the configuration, and Run adds that record. Run then rolls
 * on UIDicePanel, passes time on a failure and hands the result to ResultAction, which picks
 * dice-result functions or the TrackInfoData success and fail options.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using System.Threading.Tasks;
using DG.Tweening;

namespace GamePlayEvent
{
    /// <summary>
    /// 触发器
    /// 由创作者配置的触发器
    /// 配置后可通过反射进行调用检测
    /// 由战斗模块进行配置创建以及使用
    /// </summary>
    [LabelText("触发器")]
    public class TriggerEvent : MOD_ES3Data
    {
        /// <summary>
        /// Only shown while BattleTriggerType is None, and BattleTriggerType is only shown while
        /// this is None, so the inspector offers one of the two at a time; nothing here enforces
        /// that at runtime.
        /// </summary>
        [LabelText("通用触发条件")]
        [ShowIf("@BattleTriggerType==EGameEvent_BattleTrigger.None")]
        public ETriggerType Type = ETriggerType.None;
        /// <summary>
        /// Visibility comes from ShowIfNpcTriggerType below rather than an inline expression,
        /// because it also depends on which editor unit is open.
        /// </summary>
        [LabelText("角色触发条件")]
        [ShowIf("ShowIfNpcTriggerType")]
        public ENpcTriggerType NpcTriggerType = ENpcTriggerType.None;
        [LabelText("战场触发条件")]
        [ShowIf("@Type==ETriggerType.None")]
        public EGameEvent_BattleTrigger BattleTriggerType = EGameEvent_BattleTrigger.None;

        /// <summary>
        /// Shared by the Distance and LeaveDistance trigger types; IsContinued below is shown for
        /// the same two types.
        /// </summary>
        [LabelText("触发距离")]
        [ShowIf("@Type==ETriggerType.Distance||Type==ETriggerType.LeaveDistance")]
        public float Distance;
        [LabelText("持续触发")]
        [ShowIf("@Type==ETriggerType.Distance||Type==ETriggerType.LeaveDistance")]
        public bool IsContinued = false;


        /// <summary>
        /// Gates the display of StagePointChangeType and StagePointChangeValue, which only appear
        /// when this is set and Type is StagePointChange.
        /// </summary>
        [LabelText("检测行动力数值变化")]
        [ShowIf("@Type==ETriggerType.StagePointChange")]
        public bool CheckStagePointRange = false;
        [LabelText("变化类型")]
        [ShowIf("@Type==ETriggerType.StagePointChange && CheckStagePointRange")]
        public MoneyCheck.EType StagePointChangeType;
        [LabelText("变化值")]
        [ShowIf("@Type==ETriggerType.StagePointChange && CheckStagePointRange")]
        public int StagePointChangeValue = 0;

        /// <summary>
        /// EndingKey and ModuleKey are shown only when a module is assigned, while IsDeathFail is
        /// shown only when IsNoAssignModule is true, so the two groups are alternatives in the
        /// editor.
        /// </summary>
        [LabelText("结局名称")]
        [ShowIf("@Type==ETriggerType.ModuleClear&&IsNoAssignModule==false")]
        public string EndingKey;
        [LabelText("不指定模组")]
        [ShowIf("@Type==ETriggerType.ModuleClear")]
        public bool IsNoAssignModule = false;
        [LabelText("角色死亡")]
        [ShowIf("@Type==ETriggerType.ModuleClear&&IsNoAssignModule==true")]
        public bool IsDeathFail = false;

        /// <summary>
        /// The dropdown choices are read from MODHelper.Modules when the inspector draws the field.
        /// </summary>
        [ShowIf("@Type==ETriggerType.ModuleClear&&IsNoAssignModule==false")]
        [LabelText("所属模组")]
        [ValueDropdown("@MODHelper.Modules")]
        public string ModuleKey;
        /// <summary>
        /// The OnStateUpdate expression sets the list to expanded on every inspector state update,
        /// so it cannot stay collapsed.
        /// </summary>
        [LabelText("检测条件")]
        [OnStateUpdate("@$property.State.Expanded = true")]
        public List<BaseBranchCheck> ConfigChecks = new List<BaseBranchCheck>();

        [LabelText("效果列表")]
        [OnStateUpdate("@$property.State.Expanded = true")]
        public List<BaseOption> ConfigFuncs = new List<BaseOption>();

        /// <summary>
        /// Excluded from ES3 saving; it only holds the converted view returned by Checks.
        /// </summary>
        [ES3NonSerializable]
        private List<IBranchCheck> _cachChecks = new List<IBranchCheck>();
        /// <summary>
        /// The setter merges the given checks into ConfigChecks through BranchCheckAddList and
        /// stores its return value. The getter refills the cache from ConfigChecks on every read,
        /// so edits made to the returned list are not written back to ConfigChecks.
        /// </summary>
        [ObsoleteRead]
        public List<IBranchCheck> Checks
        {
            set
            {
                ConfigChecks = GameHelper.BranchCheckAddList(ConfigChecks, value);
            }
            get
            {
                GameHelper.BranchCheckToList(ref _cachChecks, ConfigChecks);
                return _cachChecks;
            }
        }
        /// <summary>
        /// Excluded from ES3 saving; it only holds the converted view returned by Funcs.
        /// </summary>
        [ES3NonSerializable]
        private List<IOptionFunction> _cachFuncs = new List<IOptionFunction>();
        /// <summary>
        /// Works like Checks: the setter merges into ConfigFuncs, and the getter rebuilds the
        /// cached IOptionFunction list from ConfigFuncs on each access.
        /// </summary>
        [ObsoleteRead]
        public List<IOptionFunction> Funcs
        {
            set
            {

                ConfigFuncs = GameHelper.BaseOptionAddList(ConfigFuncs, value);
            }
            get
            {
                GameHelper.BaseOptionToList(ref _cachFuncs, ConfigFuncs);
                return _cachFuncs;
            }
        }
        /// <summary>
        /// Built from GetHashCode of this instance, not from any configured field, so it tracks
        /// whatever that method returns for the object.
        /// </summary>
        public string Key
        {
            get
            {
                return this.GetHashCode().ToString();
            }
        }
        /// <summary>
        /// Appends a RecordCheck and a SaveRecordOption that share the element key, so the
        /// trigger's condition looks at the same record its effect saves. Each press appends
        /// another pair, so pressing twice leaves duplicate entries.
        /// </summary>
        [Button("配置单次事件")]
        public void FreshOnceEvent()
        {
            string key = "开关";

            RecordCheck recordCheck = new RecordCheck();
            recordCheck.ElementKey = key;
            recordCheck.Type = GamePlayEvent.Record.ERecordType.Element;
            recordCheck.State = RecordCheck.EState.NoExit;
            ConfigChecks.Add(recordCheck);

            GamePlayEvent.Record.SaveRecordOption saveRecordOption = new GamePlayEvent.Record.SaveRecordOption();
            saveRecordOption.ElementKey = key;
            saveRecordOption.RecordType = GamePlayEvent.Record.ERecordType.Element;
            ConfigFuncs.Add(saveRecordOption);
            // The open editor is rebuilt only when a CreatorProjectManager instance exists and has
            // a clicked editor. Destroying the children before Reload makes the newly added list
            // entries appear.
            if (CreatorProjectManager.HasInstance && CreatorProjectManager.Instance.CurClickEditor!=null)
            {
                CreatorProjectManager.Instance.CurClickEditor.ReloadDestoryAllChild();
                CreatorProjectManager.Instance.CurClickEditor.Reload();
            }

        }
        /// <summary>
        /// True only when the unit being edited is a MOD_Data_Npc and both Type and
        /// BattleTriggerType are still None.
        /// </summary>
        public bool ShowIfNpcTriggerType()
        {
            return CreatorHelper.ModuleEditorInfo.GetCurrentEditorUnit<MOD_Data_Npc>()!=null
                && this.Type== ETriggerType.None 
                && this.BattleTriggerType== EGameEvent_BattleTrigger.None;
        }

        /// <summary>
        /// The numbers are explicit and out of order (LeaveDistance is 4 but listed after
        /// PlotChange at 10), and 2, 5, 6, 7, 9 and 16 are unused. Keeping the existing numbers
        /// fixed keeps any stored integer mapped to the same member.
        /// </summary>
        public enum ETriggerType
        {
            None = 0,

            [LabelText("通用_节点创建时")]
            Init = 1,
            [LabelText("通用_节点激活时")]
            ActiveTrigger = 12,
            [LabelText("通用_进入房间时")]
            EnterRoom = 13,
            [LabelText("通用_离开房间时")]
            LeaveRoom = 20,
            [LabelText("通用_房间分支激活时")]
            ActiveBranch = 14,
            [LabelText("通用_事件记录变更")]
            PlotChange = 10,
            [LabelText("通用_距离远离时")]
            LeaveDistance = 4,
            [LabelText("通用_距离靠近时")]
            Distance = 8,
            [LabelText("通用_离开触发器范围时")]
            LeaveTrigger = 11,
            [LabelText("通用_使用道具时")]
            UseItem = 15,
            [LabelText("通用_模组结算时")]
            ModuleClear = 18,
            [LabelText("通用_地图行动点变化时")]
            StagePointChange = 17,
            [LabelText("视角房间_按钮点击时")]
            Reached = 3,
            [LabelText("大厅房间_场景按钮点击时")]
            SceneClick = 19,

            [LabelText("玩法模组_消耗行动点时")]
            RuleModuleActionPointChange = 21,
            [LabelText("玩法模组_关闭地图界面时")]
            RuleModuleCloseMeshMapPanel = 22,
            [LabelText("玩法模组_打开地图界面时")]
            RuleModuleOpenMeshMapPanel = 23,
            [LabelText("玩法模组_到达网格节点时")]
            RuleModuleEnterRoom= 24,
            [LabelText("玩法模组_阶段切换后")]
            AfterActionStageChange= 25,
            [LabelText("玩法模组_英雄移动房间")]
            RuleModuleHeroMoveRoom= 26,
        }

        /// <summary>
        /// NPC-only trigger kinds, offered when ShowIfNpcTriggerType returns true.
        /// </summary>
        public enum ENpcTriggerType
        {
            None = 0,
            [LabelText("到达目标点")]
            ReachTarget = 1,
        }
    }

    /// <summary>
    /// 事件分支内容
    /// 事件分支与节点内容的配置相同的功能
    /// </summary>

    [LabelText("事件信息配置")]
    public class BranchContent : MOD_ES3Data
    {

        /// <summary>
        /// Serialized conditions; Check reads them through the Checks view, and all of them must
        /// pass.
        /// </summary>
        [LabelText("触发条件")]
        [TabGroup("基础")]
        public List<BaseBranchCheck> ConfigChecks = new List<BaseBranchCheck>();

        [LabelText("事件名字")]
        [TabGroup("基础")]
        public LocalizationKeyData Localization_Name = new LocalizationKeyData();
        /// <summary>
        /// Flag for the branch; no code here reads it.
        /// </summary>
        [LabelText("关闭自动移动像机")]
        [TabGroup("基础")]
        public bool IsNoMoveCamera;

        /// <summary>
        /// Check refuses the branch while this list is empty, and FreshItem renumbers its entries.
        /// </summary>
        [LabelText("内容列表")]
        [TabGroup("基础")]
        public List<ShowContent> Contents = new List<ShowContent>();

        /// <summary>
        /// When set, the inspector hides the four sprite and prefab fields below.
        /// </summary>
        [LabelText("使用现实场景")]
        [TabGroup("扩展")]
        public bool IsUseRealScene = false;

        [LabelText("发音人")]
        [TabGroup("扩展")]
        [ValueDropdown("@MODHelper.AllSpeakers")]
        public string Speaker;

        [TabGroup("扩展")]
        [Sirenix.OdinInspector.ShowIf("@false")]
        public Sprite CharaSprite = null;
        [TabGroup("扩展")]
        [Sirenix.OdinInspector.ShowIf("@false")]
        public string CharaObj;

        [LabelText("角色立绘")]
        [TabGroup("扩展")]
        [ShowIf("@!IsUseRealScene")]
        public TextureResourceReference CharaSpriteReference = new TextureResourceReference() { ReferenceType = ETextureReferenceType.CharaSprite };
        [LabelText("场景立绘")]
        [TabGroup("扩展")]
        [ShowIf("@!IsUseRealScene")]
        [ResourcePath(typeof(Sprite))]
        public string SceneSprite;
        [LabelText("角色预制体")]
        [TabGroup("扩展")]
        [ShowIf("@!IsUseRealScene")]
        public PrefabResoureReference CharaObjReference = new PrefabResoureReference() { ReferenceType = EPrefabReferenceType.SpecModel };
        [LabelText("场景立绘预制体")]
        [TabGroup("扩展")]
        [ShowIf("@!IsUseRealScene")]
        [ResourcePath(typeof(GameObject))]
        public string SceneBgObj;

        /// <summary>
        /// Excluded from ES3 saving; it only holds the converted view returned by Checks.
        /// </summary>
        [ES3NonSerializable]
        private List<IBranchCheck> _cachChecks = new List<IBranchCheck>();
        /// <summary>
        /// Same pattern as TriggerEvent.Checks: the setter merges into ConfigChecks, and the getter
        /// rebuilds the cached list on each read.
        /// </summary>
        [ObsoleteRead]
        public List<IBranchCheck> Checks
        {
            set
            {
                ConfigChecks = GameHelper.BranchCheckAddList(ConfigChecks, value);
            }
            get
            {
                GameHelper.BranchCheckToList(ref _cachChecks, ConfigChecks);
                return _cachChecks;
            }
        }
        /// <summary>
        /// Sets each entry's Id to its list position as a string, so three contents get "0", "1"
        /// and "2". IndexOf returns the first equal entry, so an entry listed twice gets the first
        /// position for both.
        /// </summary>
        [Button("刷新")]
        public void FreshItem()
        {
            Contents.ForEach(o =>
            {
                o.Id = Contents.IndexOf(o).ToString();
            });

        }
        /// <summary>
        /// Overwrites SceneSprite with a fixed resource path.
        /// </summary>
        [Button("刷新书籍背景")]
        public void FreshBookBg()
        {
            SceneSprite = "UI/Textures/Icon/Backdrop/dialogue_god_common_bg";
        }
        /// <summary>
        /// Replaces Localization_Name with a new LocalizationGlobalKeyData carrying a fixed key,
        /// discarding the previous name data.
        /// </summary>
        [Button("设置抉择事件名字")]
        public void FreshSelectEventName()
        {
            Localization_Name = new LocalizationGlobalKeyData() { InputText = "event_common_event_jueze_name" };
        }
        /// <summary>
        /// 检测是否可以进入离开这个分支
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public bool Check(MOD_Entity_BaseUnit element)
        {
            // A branch with no content never passes, whatever its conditions say.
            if (this.Contents.Count == 0)
            {
                return false;
            }
            // Find returns the first check not reached by element; null means every check passed,
            // so an empty check list also returns true.
            if (this.Checks.Find(o => { return !o.IsReach(element); }) == null)
            {

                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 选择技能分支
    /// 抉择事件或者线索检测都会触发该配置
    /// </summary>
    public class SkillContent : MOD_ES3Data
    {
        /// <summary>
        /// Its text is part of the visit record key, together with OtherDes.
        /// </summary>
        [LabelText("提示描述")]
        public LocalizationKeyData Localization_TipDes = new LocalizationKeyData();

        [LabelText("提示描述")]
        public string OtherDes;
        /// <summary>
        /// When true, Run writes no visit record and CheckEnter always returns false, so the branch
        /// can be checked repeatedly.
        /// </summary>
        [LabelText("多次检测")]
        public bool IsDouble = false;

        [LabelText("触发条件")]
        public List<BaseBranchCheck> ConfigChecks = new List<BaseBranchCheck>();

        /// <summary>
        /// Chooses the dice show type in Run (NotBigAll when true) and hides ConfigResultFuncs in
        /// the inspector while true.
        /// </summary>
        [LabelText("禁用大成功/大失败")]
        public bool IgnoreGreatResult = true;

        [LabelText("线索数据")]
        public TrackInfoData TrackData = new TrackInfoData();

        /// <summary>
        /// Passed straight to UIDicePanel.Roll.
        /// </summary>
        [LabelText("能够消耗幸运重复投掷")]
        public bool CanUseLuck = false;

        /// <summary>
        /// Converted into ResultFuncs, which ResultAction consults before falling back to the
        /// TrackData options.
        /// </summary>
        [LabelText("骰子结果分支")]
        [ShowIf("@IgnoreGreatResult==false")]
        public MOD.ResultFuncData ConfigResultFuncs = new MOD.ResultFuncData();

        /// <summary>
        /// Excluded from ES3 saving; it only holds the converted view returned by Checks.
        /// </summary>
        [ES3NonSerializable]
        private List<IBranchCheck> _cachChecks = new List<IBranchCheck>();
        /// <summary>
        /// 检测变量
        /// </summary>
        [ObsoleteRead]
        public List<IBranchCheck> Checks
        {
            set
            {
                ConfigChecks = GameHelper.BranchCheckAddList(ConfigChecks, value);
            }
            get
            {
                GameHelper.BranchCheckToList(ref _cachChecks, ConfigChecks);
                return _cachChecks;
            }
        }
        /// <summary>
        /// Reused dictionary behind ResultFuncs; it is not saved.
        /// </summary>
        [ES3NonSerializable]
        private Dictionary<EDiceResult, List<IOptionFunction>> _cachResultFuncs = new Dictionary<EDiceResult, List<IOptionFunction>>();
        /// <summary>
        /// 效果列表
        /// (一定使用开关区分不可重复访问)
        /// </summary>
        [ObsoleteRead]
        public Dictionary<EDiceResult, List<IOptionFunction>> ResultFuncs
        {
            // A null assignment is ignored, so ConfigResultFuncs keeps its previous value.
            set
            {
                if (value != null)
                {
                    ConfigResultFuncs = GameHelper.DictToReusltData(value);
                }
            }
            // Every read clears and refills the same dictionary, so a reference taken earlier
            // changes when ResultFuncs is read again. If ConfigResultFuncs is null the dictionary
            // is returned empty.
            get
            {
                if (_cachResultFuncs == null)
                {
                    _cachResultFuncs = new Dictionary<EDiceResult, List<IOptionFunction>>();
                }
                _cachResultFuncs.Clear();
                if (ConfigResultFuncs == null)
                {
                    return _cachResultFuncs;
                }
                GameHelper.AddEDiceReultToDict(this.ConfigResultFuncs, _cachResultFuncs);
                return _cachResultFuncs;
            }
        }

        /// <summary>
        /// 检测是否满足检查
        /// 可重复访问的分支都需要检查是否已经访问
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public bool CheckEnter(MOD_Entity_BaseUnit element)
        {
            // Returns true only when element exists, IsDouble is false, and element already holds
            // a record under _GetRecordKey(), meaning Run has already been visited for this
            // configuration.
            if (element == null)
            {
                return false;
            }
            if (IsDouble)
            {
                return false;
            }
            string key = _GetRecordKey();
            if (element.CurrentRecordData.Records.Find(o => { return o.Key == key; }) == null)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Key of the visit record, made from the configured check and its texts, so the same
        /// config loaded again (after a save is loaded) finds the record written before.
        /// </summary>
        string _GetRecordKey()
        {
            // Joins skill, attribute, difficulty and four texts with underscores; a null
            // localization object adds an empty segment through ?. . Two skill branches with
            // identical settings and texts produce the same key, so they share one visit record.
            return $"{TrackData.CheckSkill}_{TrackData.CheckAttr}_{TrackData.CheckDifficulty}_{TrackData.Localization_Des?.InputText}_{TrackData.Des}_{Localization_TipDes?.InputText}_{OtherDes}";
        }
        /// <summary>
        /// 检测是否满足配置条件
        /// 需要全部满足时才表示可以触发
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public bool CheckCondition(MOD_Entity_BaseUnit element)
        {
            // A null check list counts as no conditions, so the branch passes.
            if (Checks == null)
            {
                return true;
            }
            // Passes only when no check fails IsReach for element; an empty list passes.
            if (this.Checks.Find(o => { return !o.IsReach(element); }) == null)
            {

                return true;
            }
            return false;
        }
        /// <summary>
        /// 是否满足选择线索技能的条件
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public bool Check(MOD_Entity_BaseUnit element)
        {
            // Kept as a separate entry point; it has the same result as CheckCondition.
            return CheckCondition(element);
        }
        /// <summary>
        /// 提交检测线索
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public async Task Action(MOD_Entity_BaseUnit element)
        {
            // Only awaits Run, so callers of Action get the full roll and result flow.
            await Run(element);
        }
        /// <summary>
        /// 运行进行骰子检测功能
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public async Task Run(MOD_Entity_BaseUnit element)
        {
            //添加访问记录
            int value = 0;
            // Stays empty, and value stays 0, when neither a skill nor an attribute is configured.
            LocalizationKeyData localizationKey = new LocalizationKeyData();
            // The visit record is added before the roll starts, so the branch counts as visited
            // even if a later await does not complete.
            if (!IsDouble)
            {
                MapRecordValue mapRecordValue = new MapRecordValue();
                mapRecordValue.Key = _GetRecordKey();
                element.CurrentRecordData.Records.Add(mapRecordValue);
            }
            CheckDiceData checkData = new CheckDiceData();
            // If both a skill and an attribute are set, the attribute block below runs second and
            // overwrites value, localizationKey, RollType and RollId. CheckSkill and IsSkillCheck
            // keep their values from this block.
            if (TrackData.CheckSkill != EExploreSkill.None)
            {
                // The skill is passed in the first skill slot, with the attribute, extra attribute
                // and second skill slots left as None.
                value = BattleHelper.GetDiceCheckValue(BattleHelper.SceneHeroInfo,
                    TrackData.CheckSkill, EHeroAttribute.None, ERoleExtraAttribute.None, EExploreSkill.None);
                localizationKey = BattleHelper.GetLocalizationKeyData(TrackData.CheckSkill);
                checkData.RollType = EDiceValueType.Skill;
                checkData.RollId = (int)TrackData.CheckSkill;
                checkData.CheckSkill = TrackData.CheckSkill;
                checkData.CheckDetailAddData.IsSkillCheck = true;
            }
            if (TrackData.CheckAttr != EHeroAttribute.None)
            {
                localizationKey = BattleHelper.GetLocalizationKeyData(TrackData.CheckAttr, true);
                value = BattleHelper.GetDiceCheckValue(BattleHelper.SceneHeroInfo,
                    EExploreSkill.None, TrackData.CheckAttr, ERoleExtraAttribute.None, EExploreSkill.None);
                checkData.RollType = EDiceValueType.Attr;
                checkData.RollId = (int)TrackData.CheckAttr;
                checkData.RoleAttr = TrackData.CheckAttr;
            }
            // The display name and the computed check value are copied into checkData before the
            // roll.
            checkData.TypeName = localizationKey.GetValue();
            checkData.CheckValue = value;

            // The Roll call is awaited before the result is read, so CurrentResult below belongs
            // to this roll.
            if (IgnoreGreatResult)
            {
                await PrefabSingleton<UIDicePanel>.Instance.Roll(EDiceShowType.NotBigAll, checkData, CanUseLuck, TrackData.CheckDifficulty);
            }
            else
            {
                await PrefabSingleton<UIDicePanel>.Instance.Roll(EDiceShowType.None, checkData, CanUseLuck, TrackData.CheckDifficulty);
            }
            EDiceResult result = PrefabSingleton<UIDicePanel>.Instance.CurrentResult;
            //(失败才前进)
            if (BattleHelper.GetLevel(result) <= BattleHelper.GetLevel(EDiceResult.Fail))
            {
                //时间流逝
                await BattleHelper.MapContent.TimeLapse();
            }
            // The panel is closed only after every result effect has finished.
            await this.ResultAction(result, element);
            PrefabSingleton<UIDicePanel>.Instance.Close();

        }
        /// <summary>
        /// 检测结果后进行的操作
        /// 配置硬编码方便Debug
        /// </summary>
        /// <param name="result"></param>
        /// <param name="element"></param>
        /// <returns></returns>
        public async Task ResultAction(EDiceResult result, MOD_Entity_BaseUnit element)
        {
            // A dice-result entry for this result takes priority; TrackData's success and fail
            // lists run only when no entry matches. ResultFuncs is rebuilt on each access here.
            if (ResultFuncs != null && ResultFuncs.ContainsKey(result))
            {
                await BattleHelper.ResultAction(ResultFuncs, result, element);
            }
            else
            {
                // Counts as success when no difficulty is set, or when the result's level is at
                // least the difficulty's level, as both are mapped by BattleHelper.GetLevel.
                if (TrackData.CheckDifficulty == EDiceResult.None ||
                    BattleHelper.GetLevel(result) >= BattleHelper.GetLevel(TrackData.CheckDifficulty))
                {
                    // Options are awaited one at a time, so each finishes before the next starts.
                    for (int opt_i = 0; opt_i < this.TrackData.ConfigSuccessOpts.Count; opt_i++)
                    {
                        await this.TrackData.ConfigSuccessOpts[opt_i].Enter(element);
                    }
                }
                else
                {
                    // The failure options run in the same sequential order.
                    for (int opt_i = 0; opt_i < this.TrackData.ConfigFailOpts.Count; opt_i++)
                    {
                        await this.TrackData.ConfigFailOpts[opt_i].Enter(element);
                    }
                }
            }
        }
    }

    [LabelText("选项数据")]
    public class OptionData : MOD_ES3Data
    {
        /// <summary>
        /// GetOptionName returns this value, or an empty object when it is null.
        /// </summary>
        [LabelText("选项名字")]
        [TabGroup("基础")]
        public LocalizationKeyData Localization_Description = new LocalizationKeyData();
        [LabelText("选项提示")]
        [TabGroup("基础")]
        public LocalizationKeyData Localization_OptionTip = new LocalizationKeyData();

        [LabelText("提示图标")]
        [TabGroup("基础")]
        public TextureResourceReference Button_IconTip = new TextureResourceReference() { ReferenceType = ETextureReferenceType.OptionTipIcon };

        /// <summary>
        /// Unlike the other classes, the serialized BaseBranchCheck list is exposed directly, with
        /// no interface view.
        /// </summary>
        [LabelText("显示检测")]
        [TabGroup("触发效果")]
        public List<BaseBranchCheck> Checks = new List<BaseBranchCheck>();

        [LabelText("触发功能列表")]
        [TabGroup("触发效果")]
        public List<BaseOption> ConfigFuncs = new List<BaseOption>();

        /// <summary>
        /// Each NameToIdList is tagged with the sheet type it draws from: Trait_Limit here,
        /// Trait_Reward below.
        /// </summary>
        [LabelText("特质限制")]
        [TabGroup("特质触发")]
        public MOD.NameToIdList TraitLocks = new MOD.NameToIdList() { Type = MOD.ESheetType.Trait_Limit };
        [LabelText("特质奖励")]
        [TabGroup("特质触发")]
        public MOD.NameToIdList TraitAwards = new MOD.NameToIdList() { Type = MOD.ESheetType.Trait_Reward };
        /// <summary>
        /// Excluded from ES3 saving; it only holds the converted view returned by Funcs.
        /// </summary>
        [ES3NonSerializable]
        private List<IOptionFunction> _cachFuncs = new List<IOptionFunction>();
        /// <summary>
        /// The setter merges into ConfigFuncs, and the getter rebuilds the cached list from
        /// ConfigFuncs on every read.
        /// </summary>
        [ObsoleteRead]
        public List<IOptionFunction> Funcs
        {
            set
            {
                ConfigFuncs = GameHelper.BaseOptionAddList(ConfigFuncs, value);
            }
            get
            {
                GameHelper.BaseOptionToList(ref _cachFuncs, ConfigFuncs);
                return _cachFuncs;
            }
        }
        /// <summary>
        /// 获取选项名字
        /// </summary>
        /// <returns></returns>
        public LocalizationKeyData GetOptionName()
        {
            // Never returns null; when the field is null a fresh empty object is returned each
            // call and is not stored back.
            if (Localization_Description == null)
            {
                return new LocalizationKeyData();
            }
            else
            {
                return Localization_Description;
            }
        }
        /// <summary>
        /// 获取选项提示
        /// </summary>
        /// <returns></returns>
        public LocalizationKeyData GetOptionDes()
        {
            // Same null rule as GetOptionName, applied to the option tip.
            if (Localization_OptionTip == null)
            {
                return new LocalizationKeyData();
            }
            else
            {
                return Localization_OptionTip;
            }
        }
    }

    /// <summary>
    /// Its skill, attribute, difficulty and texts form part of SkillContent's visit record key, so
    /// changing them separates a branch from the records saved before.
    /// </summary>
    public class TrackInfoData : MOD_ES3Data
    {

        [LabelText("按钮名称")]
        public LocalizationKeyData Localization_Des = new LocalizationKeyData();
        [LabelText("按钮名称")]
        public string Des;
        /// <summary>
        /// CheckSkill and CheckAttr hide each other in the inspector, so normally only one is set.
        /// </summary>
        [LabelText("检测的技能")]
        [ShowIf("@CheckAttr== EHeroAttribute.None")]
        public EExploreSkill CheckSkill;
        [LabelText("检测属性")]
        [ShowIf("@CheckSkill== EExploreSkill.None")]
        public EHeroAttribute CheckAttr = EHeroAttribute.None;
        /// <summary>
        /// Passed to the dice roll, and compared by level in ResultAction, where None counts as
        /// automatic success.
        /// </summary>
        [LabelText("检测难度")]
        public EDiceResult CheckDifficulty;

        /// <summary>
        /// Entered in order when ResultAction finds no dice-result entry and the roll meets the
        /// difficulty.
        /// </summary>
        [LabelText("成功回调")]
        public List<BaseOption> ConfigSuccessOpts = new List<BaseOption>();

        [LabelText("失败回调")]
        public List<BaseOption> ConfigFailOpts = new List<BaseOption>();
        /// <summary>
        /// Excluded from ES3 saving; it only holds the converted view returned by SuccessOpts.
        /// </summary>
        [ES3NonSerializable]
        private List<IOptionFunction> _cachSuccessOpts = new List<IOptionFunction>();
        /// <summary>
        /// The setter merges into ConfigSuccessOpts, and the getter rebuilds the cache on each
        /// read.
        /// </summary>
        [ObsoleteRead]
        public List<IOptionFunction> SuccessOpts
        {
            set
            {
                ConfigSuccessOpts = GameHelper.BaseOptionAddList(ConfigSuccessOpts, value);
            }
            get
            {
                GameHelper.BaseOptionToList(ref _cachSuccessOpts, ConfigSuccessOpts);
                return _cachSuccessOpts;
            }
        }
        /// <summary>
        /// Excluded from ES3 saving; it only holds the converted view returned by FailOpts.
        /// </summary>
        [ES3NonSerializable]
        private List<IOptionFunction> _cachFailOpts = new List<IOptionFunction>();
        /// <summary>
        /// The setter merges into ConfigFailOpts, and the getter rebuilds the cache on each read.
        /// </summary>
        [ObsoleteRead]
        public List<IOptionFunction> FailOpts
        {
            set
            {
                ConfigFailOpts = GameHelper.BaseOptionAddList(ConfigFailOpts, value);
            }
            get
            {
                GameHelper.BaseOptionToList(ref _cachFailOpts, ConfigFailOpts);
                return _cachFailOpts;
            }
        }
        /// <summary>
        /// The skill is checked first, so when both are set the skill name is returned.
        /// SkillContent.Run, by contrast, lets the attribute overwrite the skill. With neither set,
        /// an empty LocalizationKeyData is returned.
        /// </summary>
        public LocalizationKeyData GetCheckSkillName()
        {
            if (CheckSkill != EExploreSkill.None)
            {
                return BattleHelper.GetLocalizationKeyData(this.CheckSkill);
            }
            if (CheckAttr != EHeroAttribute.None)
            {
                return BattleHelper.GetLocalizationKeyData(this.CheckAttr, true);
            }
            return new LocalizationKeyData();
        }
    }

}
