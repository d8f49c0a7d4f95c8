/*
 * Gameplay event options that change the hero's persistent records when an event runs: clue
 * records, rule-module clue records, unlocked or hidden processing recipes, and keyed per-role
 * values. Each option's Run mutates lists held by BattleHelper.SceneHeroData (and, for rule-module
 * clues, the hall data as well), creating a missing list on first use. The clue options then fire
 * the team's clue-get equipment and career effects, adjust luck or show info panels, and finish by
 * triggering ClueChanged buffs and MapContent.OnRecordChange so the map sees the new records.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MOD;
using Sirenix.OdinInspector;
using LitJson;
using System.Threading.Tasks;
using Game;
using static Game.FixedSkill;
namespace GamePlayEvent.Record 
{
    #region 主角存档数值
    /// <summary>
    /// Adds clues to the hero's clue records, either one ClueKey or every entry in data, depending
    /// on SetMultiple; a clue already recorded is never added twice.
    /// </summary>
    [LabelText("线索设置")]
    [HelpLinkAttribute("https://help.example/docs/event-options#kadcD")]
    public class SetClueStateOption : BaseOption
    {
        /// <summary>
        /// Only a newly added clue fires effects, changes luck or opens a panel, but the
        /// ClueChanged buffs and OnRecordChange at the end run on every call, even when all clues
        /// were already recorded.
        /// </summary>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            if (SetMultiple)
            {
                await MultipleRun();
            }
            else
            {
                ClueRecord targetRecord = null;

                // The save may hold no list yet, so one is created and stored back, and later adds
                // land in the saved list.
                List<ClueRecord> records = BattleHelper.SceneHeroData.Info.ClueRecords;

                if (records == null)
                {
                    records = new List<ClueRecord>();
                    BattleHelper.SceneHeroData.Info.ClueRecords = records;
                }

                //从记录中查询线索是否存在 如果存在则找到线索
                for (int i = 0; i < records.Count; i++)
                {
                    ClueRecord tempRecord = records[i];
                    if (tempRecord.ClueKey == ClueKey)
                    {
                        targetRecord = tempRecord;
                        break;
                    }
                }

                //如果线索没有找到则进入 否则完成
                if (targetRecord == null)
                {
                    targetRecord = new ClueRecord();
                    targetRecord.ClueKey = ClueKey;

                    // Effects below run strictly one after another, and the record is already
                    // added before them, so any effect that reads ClueRecords sees the new clue.
                    PrefabSingleton<UIModuleMenuPanel>.Instance.ActiveClueTip(true);

                    records.Add(targetRecord);

                    //尝试触发队伍装备的线索获取时触发技能
                    await BattleHelper.TriggerAllTeammatesEquipEffect(ESkillTriggerType.ClueGet);
                    await BattleHelper.AddExploreSkillGetClueCharge();
                    await CareerHelper.TriggerAllTeammatesCareerFocusSkillEffect(ECareerEffectTrigger.GetClue, ClueKey);
                    // Luck is read before the change so the panel can show old and new values,
                    // e.g. 3 before and 5 after a recovery of 2.
                    int oldLuckValue = BattleHelper.SceneHeroData.GetRoleExtraAttrValue(ERoleExtraAttribute.Luck);

                    TrackClueConfig trackClue = Singleton<GameWorld>.Instance.GameInstance.World.RecordSign.ChaptClueConfigs.Find(o => o.ClueKey == ClueKey);

                    // With no chapter clue config for this key the clue is still recorded, but
                    // luck stays the same and no change panel opens.
                    if (trackClue != null)
                    {
                        if (trackClue.IsAchievement)
                        {
                            await BattleHelper.SceneHeroData.ChangeAttr(true, new ChangeAttrData(ERoleExtraAttribute.Luck, BattleConfig.Instance.AchieveClueRecoveryLuck.ToString()), string.Empty);
                        }
                        else
                        {
                            await BattleHelper.SceneHeroData.ChangeAttr(true, new ChangeAttrData(ERoleExtraAttribute.Luck, BattleConfig.Instance.ClueRecoveryLuck.ToString()), string.Empty);
                        }

                        int upVaule = BattleHelper.SceneHeroData.GetRoleExtraAttrValue(ERoleExtraAttribute.Luck);

                        ChangeInfoData changeData = new ChangeInfoData();
                        changeData.SetDefaultTitleStr(EChangeType.Clue);
                        changeData.CreatClueData(ClueKey);
                        changeData.CreatExtraData(ERoleExtraAttribute.Luck, oldLuckValue, upVaule);

                        await PrefabSingleton<UIRoleChangeInfoTipPanel>.Instance.Open(changeData, false, true);
                    }
                }
            }

            // Runs outside the branch, so it covers the multiple path too.
            await BattleHelper.SceneHeroInfo.TriggerBuffs(EBuffTriggerType.ClueChanged);

            await BattleHelper.MapContent.OnRecordChange();
        }
        /// <summary>
        /// Collects every newly added clue and its luck change into one ChangeInfoData and opens
        /// the change panel once at the end, even when no clue in data was new.
        /// </summary>
        private async Task MultipleRun()
        {
            ClueRecord targetRecord = null;

            List<ClueRecord> records = BattleHelper.SceneHeroData.Info.ClueRecords;

            if (records == null)
            {
                records = new List<ClueRecord>();
                BattleHelper.SceneHeroData.Info.ClueRecords = records;
            }

            // TitleType is set here because the panel data is shared across all clues in the loop.
            ChangeInfoData changeData = new ChangeInfoData();
            changeData.TitleType = EChangeType.Clue;
            changeData.SetDefaultTitleStr(changeData.TitleType);

            for (int i = 0; i < data.Count; i++)
            {
                // A key listed twice in data is added only once, since the first copy is already
                // in records when the second is looked up.
                targetRecord = GetTarRecord(data[i].ClueKey, records);

                if (targetRecord == null)
                {
                    targetRecord = new ClueRecord();
                    targetRecord.ClueKey = data[i].ClueKey;

                    PrefabSingleton<UIModuleMenuPanel>.Instance.ActiveClueTip(true);

                    records.Add(targetRecord);

                    await BattleHelper.TriggerAllTeammatesEquipEffect(ESkillTriggerType.ClueGet);
                    await BattleHelper.AddExploreSkillGetClueCharge();
                    await CareerHelper.TriggerAllTeammatesCareerFocusSkillEffect(ECareerEffectTrigger.GetClue, data[i].ClueKey);

                    // The key is copied into a local so the Find lambda compares against this
                    // iteration's key.
                    string currentKey = data[i].ClueKey;
                    TrackClueConfig trackClue = Singleton<GameWorld>.Instance.GameInstance.World.RecordSign.ChaptClueConfigs.Find(o => o.ClueKey == currentKey);

                    changeData.CreatClueData(data[i].ClueKey);

                    // Unlike the single path, luck changes here even without a chapter clue
                    // config: the regular ClueRecoveryLuck amount is applied in that case.
                    int letValue = BattleHelper.SceneHeroData.GetRoleExtraAttrValue(ERoleExtraAttribute.Luck);
                    if (trackClue != null && trackClue.IsAchievement)
                    {
                        // The luck change is awaited, so the luck read just below sees it applied,
                        // as in the single-clue path.
                        await BattleHelper.SceneHeroData.ChangeAttr(true, new ChangeAttrData(ERoleExtraAttribute.Luck, BattleConfig.Instance.AchieveClueRecoveryLuck.ToString()), string.Empty);
                    }
                    else
                    {
                        await BattleHelper.SceneHeroData.ChangeAttr(true, new ChangeAttrData(ERoleExtraAttribute.Luck, BattleConfig.Instance.ClueRecoveryLuck.ToString()), string.Empty);
                    }

                    int curLuckValue = BattleHelper.SceneHeroData.GetRoleExtraAttrValue(ERoleExtraAttribute.Luck);
                    // Each new clue appends its own before and after luck pair, so two new clues
                    // with recovery 2 starting at 3 record 3 to 5 and 5 to 7.
                    changeData.CreatExtraData(ERoleExtraAttribute.Luck, letValue, curLuckValue);
                }
            }

            await PrefabSingleton<UIRoleChangeInfoTipPanel>.Instance.Open(changeData, false, true);
        }
        /// <summary>
        /// Linear search returning the first record whose ClueKey matches, or null when none does;
        /// records must not be null.
        /// </summary>
        private ClueRecord GetTarRecord(string tarKey, List<ClueRecord> records)
        {
            ClueRecord targetRecord = null;
            for (int i = 0; i < records.Count; i++)
            {
                ClueRecord tempRecord = records[i];
                if (tempRecord.ClueKey == tarKey)
                {
                    targetRecord = tempRecord;
                    break;
                }
            }

            return targetRecord;
        }
        /// <summary>
        /// Odin's ShowIf with a false expression keeps this field out of the inspector, so its
        /// default of true decides the path unless data is set elsewhere.
        /// </summary>
        [ShowIf("@false")]
        [LabelText("设置多个线索")]
        public bool SetMultiple = true;
        /// <summary>
        /// The clue list is only shown in the inspector while the single ClueKey is empty.
        /// </summary>
        [LabelText("线索数据"), ShowIf("@string.IsNullOrEmpty(ClueKey)")]
        public List<ClueRecordData> data = new List<ClueRecordData>();
        [LabelText("线索数据")]
        public class ClueRecordData : MOD_ES3Data
        {
            [LabelText("线索Key")]
            [ValueDropdown("@CreatorHelper.ModuleEditorInfo.ClueRecords")]
            public string ClueKey;
        }
        /// <summary>
        /// Used only when SetMultiple is false.
        /// </summary>
        [LabelText("线索标识")]
        [ShowIf("@SetMultiple == false")]
        [ValueDropdown("@CreatorHelper.ModuleEditorInfo.ClueRecords")]
        public string ClueKey;
    }
    /// <summary>
    /// Records a rule-module clue with an on or off state in two stores, the hero save and the hall
    /// data, and shows the rule-module clue info when the clue is newly on in a running rule
    /// module.
    /// </summary>
    [LabelText("规则模组-线索设置")]
    [HelpLinkAttribute("https://help.example/docs/event-options#VkZ5E")]
    public class RuleModuleClueOption : BaseOption
    {
        [LabelText("线索状态")]
        public EModuleProgressEventState State = EModuleProgressEventState.On;
        [ValueDropdown("@CreatorHelper.ModuleEditorInfo.RuleModuleClueKeys")]
        [LabelText("线索配置标识")]
        public string ConfigKey;
        /// <summary>
        /// A missing config logs and returns before either store is touched, so the clue tip, buffs
        /// and record change are skipped too.
        /// </summary>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            string moduleKey = Singleton<GameWorld>.Instance.GameInstance.Data.ModuleKey;
            List<RuleModuleClueConfig> configs = Singleton<GameWorld>.Instance.GameInstance.World.RecordSign.RuleModuleClueConfigs;
            RuleModuleClueConfig config = configs.Find(o => o.Key.Equals(ConfigKey));

            if (config == null)
            {
                GameHelper.MyDebug("找不到Key为" + ConfigKey + "的规则模组线索", 0);
                return;
            }

            bool showChangeInfo = false;

            //添加到存档
            RuleModuleClueRecord Data = null;

            // The null and count checks and the null-safe Find predicate let a missing list or
            // entries without a Key fall through to the create branch.
            if(BattleHelper.SceneHeroData.Info.RuleModuleClueDatas != null && BattleHelper.SceneHeroData.Info.RuleModuleClueDatas.Count > 0)
            {
                Data = BattleHelper.SceneHeroData.Info.RuleModuleClueDatas.Find(o => o != null && !string.IsNullOrEmpty(o.Key) ? o.Key.Equals(ConfigKey) : false);
            }

            if (Data != null)
            {
                // showChangeInfo becomes true only if the record was inactive or held a different
                // state; setting the same state again leaves it false here.
                if(Data.Active == false || Data.State != this.State)
                {
                    showChangeInfo = true;
                }
                Data.Active = true;
                Data.State = this.State;
                Data.ModuleKey = moduleKey;

                // Team effects fire on every run that leaves the hero record on, even when it was
                // already on.
                if (Singleton<GameWorld>.HasInstance && Data.State == EModuleProgressEventState.On)
                {
                    //尝试触发队伍装备的线索获取时触发技能
                    await BattleHelper.TriggerAllTeammatesEquipEffect(ESkillTriggerType.ClueGet);
                    await BattleHelper.AddExploreSkillGetClueCharge();
                    await CareerHelper.TriggerAllTeammatesCareerFocusSkillEffect(ECareerEffectTrigger.GetClue, Data.Key);
                }
            }
            else
            {
                // A new record always counts as a change.
                RuleModuleClueRecord newData = new RuleModuleClueRecord();
                newData.Active = true;
                newData.State = this.State;
                newData.ModuleKey = moduleKey;
                newData.Key = ConfigKey;

                // Like the plain clue list, this list is created on demand in the hero save.
                if (BattleHelper.SceneHeroData.Info.RuleModuleClueDatas == null)
                {
                    BattleHelper.SceneHeroData.Info.RuleModuleClueDatas = new List<RuleModuleClueRecord>();
                }
                BattleHelper.SceneHeroData.Info.RuleModuleClueDatas.Add(newData);
                showChangeInfo = true;
                if (Singleton<GameWorld>.HasInstance && newData.State == EModuleProgressEventState.On)
                {
                    //尝试触发队伍装备的线索获取时触发技能
                    await BattleHelper.TriggerAllTeammatesEquipEffect(ESkillTriggerType.ClueGet);
                    await BattleHelper.AddExploreSkillGetClueCharge();
                    await CareerHelper.TriggerAllTeammatesCareerFocusSkillEffect(ECareerEffectTrigger.GetClue, ConfigKey);
                }
            }

            RuleModuleClueRecord moduleData = null;

            // The hall copy is updated the same way, but fires no team effects; either store being
            // new or changed is enough to show the info.
            if(Singleton<HallWorld>.Instance.HallData.RuleModuleClueDatas != null && Singleton<HallWorld>.Instance.HallData.RuleModuleClueDatas.Count > 0)
            {
                moduleData = Singleton<HallWorld>.Instance.HallData.RuleModuleClueDatas.Find(o => o != null && !string.IsNullOrEmpty(o.Key) ? o.Key.Equals(ConfigKey) : false);
            }

            if (moduleData != null)
            {
                if(moduleData.Active == false || moduleData.State != this.State)
                {
                    showChangeInfo = true;
                }
                moduleData.Active = true;
                moduleData.State = this.State;
                moduleData.ModuleKey = moduleKey;

                
                
            }
            else
            {
                RuleModuleClueRecord newData = new RuleModuleClueRecord();
                newData.Active = true;
                newData.State = this.State;
                newData.ModuleKey = moduleKey;
                newData.Key = ConfigKey;

                if (Singleton<HallWorld>.Instance.HallData.RuleModuleClueDatas == null)
                {
                    Singleton<HallWorld>.Instance.HallData.RuleModuleClueDatas = new List<RuleModuleClueRecord>();
                }
                Singleton<HallWorld>.Instance.HallData.RuleModuleClueDatas.Add(newData);
                showChangeInfo = true;
            }

            // The tip is activated on every run that found a config, whether or not anything
            // changed.
            PrefabSingleton<UIModuleMenuPanel>.Instance.ActiveClueTip(true);

            // All five conditions must hold; turning a clue off, or re-applying an unchanged
            // state, never shows the clue info.
            if (BattleHelper.MapContent != null && BattleHelper.MapContent.CheckModuleType(EModuleType.Rule) && MonoSingleton<AvgPresenter>.Instance.IsRun && State == EModuleProgressEventState.On && showChangeInfo == true)
            {
                await MonoSingleton<AvgPresenter>.Instance.ShowRuleModuleGetClueInfo(config, true);
            }

            await BattleHelper.SceneHeroInfo.TriggerBuffs(EBuffTriggerType.ClueChanged);

            await BattleHelper.MapContent.OnRecordChange();
        }
    }
    /// <summary>
    /// Unlocks a processing recipe for the hero by copying the matching table entry into the hero's
    /// recipe list.
    /// </summary>
    [LabelText("解锁加工配方")]
    [HelpLinkAttribute("https://help.example/docs/event-options#rvfo6")]
    public class ItemProcessUnlockOption : BaseOption
    {
        [ShowIf("@false")]
        [HideInInspector]
        public string ItemId;
        [LabelText("加工配方标识")]
        public int TarProcessId;
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            // When no positive id is set, the id is parsed from ItemId and written back to the
            // field, e.g. 0 with ItemId "12" becomes 12 for this and later runs; a non-numeric
            // ItemId leaves 0 in place.
            if(TarProcessId <= 0)
            {
                if(!string.IsNullOrEmpty(ItemId))
                {
                    int s = 0;
                    if (int.TryParse(ItemId, out s))
                    {
                        TarProcessId = s;
                    }
                }
            }
            
            // No table entry for the id means a log message and no change.
            ItemProcessData processData = Singleton<ResManager>.Instance.ItemProcessResFactory.ProcessDatas.Find(o => o.Id.Equals(TarProcessId));

            if (processData == null)
            {
                GameHelper.MyDebug("找不到加工目标id为" + TarProcessId.ToString() + "的加工表项");
                return;
            }

            // An entry already in the hero's list is left as it is, including an IsShow set to
            // false by the lock option.
            if (BattleHelper.SceneHeroData.ProcessDatas.Find(o => o.Id.Equals(TarProcessId)) == null)
            {
                // A copy of the table entry is added to the hero's list, so a later lock that
                // sets IsShow on it leaves the shared table alone.
                BattleHelper.SceneHeroData.ProcessDatas.Add(processData.Clone());
                BattleHelper.SceneHeroData.ProcessDataIds.Add(processData.Id);
            }
        }
    }
    /// <summary>
    /// Hides a recipe the hero already has by clearing IsShow on the hero's copy; the id stays in
    /// ProcessDataIds.
    /// </summary>
    [LabelText("锁定加工配方")]
    [HelpLinkAttribute("https://help.example/docs/event-options#RVoed")]
    public class ItemProcessLockOption : BaseOption
    {
        [ShowIf("@false")]
        [HideInInspector]
        public string ItemId;
        [LabelText("加工配方标识")]
        public int TarProcessId;
        /// <summary>
        /// Resolves the id exactly as the unlock option does.
        /// </summary>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            if (TarProcessId <= 0)
            {
                if (!string.IsNullOrEmpty(ItemId))
                {
                    int s = 0;
                    if (int.TryParse(ItemId, out s))
                    {
                        TarProcessId = s;
                    }
                }
            }

            ItemProcessData processData = Singleton<ResManager>.Instance.ItemProcessResFactory.ProcessDatas.Find(o => o.Id.Equals(TarProcessId));

            if (processData == null)
            {
                GameHelper.MyDebug("找不到加工目标id为" + TarProcessId.ToString() + "的加工表项");
                return;
            }

            // The table check above must pass first; if the hero never unlocked this recipe
            // nothing changes.
            ItemProcessData dataProcessData = BattleHelper.SceneHeroData.ProcessDatas.Find(o => o.Id.Equals(TarProcessId));

            if (dataProcessData != null)
            {
                dataProcessData.IsShow = false;
            }
        }
    }
    /// <summary>
    /// Writes a value under RecordKey into the current role's map record, computed by the chosen
    /// Result mode.
    /// </summary>
    [LabelText("主人公全局记录")]
    [HelpLinkAttribute("https://help.example/docs/event-options#IgKdW")]
    public class SaveCurRoleGameRecord : BaseOption
    {
        [LabelText("标识")]
        public string RecordKey;
        [LabelText("随机列表")]
        [ShowIf("@Result== EResult.Random")]
        public List<int> RandomList = new List<int>();
        [LabelText("记录数据类型")]
        public EResult Result = EResult.None;
        [LabelText("数据值")]
        [ShowIf("@Result== EResult.Constant||Result== EResult.Counter")]
        public int Value = 0;
        [ShowIf("@Result== EResult.Random")]
        [LabelText("保底次数")]
        public int RecordCount = 0;
        [ShowIf("@Result== EResult.Random")]
        [LabelText("最终值")]
        public int FinalFixedValue = 0;
        /// <summary>
        /// An empty RecordKey, or a null record from RecordHelper, makes the run do nothing.
        /// </summary>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MapRecordValue mapRecordValue = null;
            if (!string.IsNullOrEmpty(RecordKey))//对地图的保存的对应记录信息
            {
                mapRecordValue = RecordHelper.SaveCurRoleGameRecord(RecordKey);
            }
            if (mapRecordValue != null)
            {
                switch (Result)
                {
                    case EResult.Constant:
                        mapRecordValue.Value = Value;
                        break;
                    case EResult.Random:
                        // Count goes up on every Random run; once it reaches RecordCount the fixed
                        // value is used, e.g. with RecordCount 3 runs one and two pick randomly
                        // and run three onward always give FinalFixedValue.
                        mapRecordValue.Count++;
                        // RecordCount 0 turns the fixed value off, so every run picks from
                        // RandomList.
                        if (RecordCount != 0 && mapRecordValue.Count >= RecordCount)
                        {
                            mapRecordValue.Value = FinalFixedValue;
                        }
                        else
                        {
                            // The random index is taken between 0 and the list size; RandomList
                            // needs at least one entry for this mode.
                            mapRecordValue.Value = RandomList[BattleHelper.RandomRange(0, RandomList.Count)];
                        }
                        break;
                    case EResult.GameTime:
                        mapRecordValue.Value = BattleHelper.Record.GameTime;
                        break;
                    case EResult.Counter:
                        // Counter accumulates, so with Value 5 three runs leave 15 on a record
                        // that starts at 0.
                        mapRecordValue.Value += Value;
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// None, the default, matches no case and leaves the record unchanged.
        /// </summary>
        public enum EResult
        {
            None = 0,
            [LabelText("固定值")]
            Constant = 1,
            [LabelText("随机值")]
            Random = 2,
            [LabelText("时间")]
            GameTime = 3,
            [LabelText("计数")]
            Counter = 4,
        }
    }
    #endregion
}
