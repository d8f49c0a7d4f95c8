/*
 * Turns one serialized interaction config on a map unit into an option button, and runs it when
 * clicked. GetOption and GetOptionViewData build the button's view data only after
 * CheckCreatOption passes. They attach a callback that charges action points and then calls
 * TagRun. TagRun adds a plot key, hides the "RoleBuff" camera layer and writes a use record onto
 * the unit; TagOver removes the key, restores the layer once no plot is active, and may reopen the
 * option panel. The records written by SaveUseRecord are what GetTagRecordSaveData,
 * CheckCreatOption and CheckIsTriggered later search for, so one-shot and once-per-stage options
 * stop reappearing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GamePlayEvent;
using MOD;
using Sirenix.OdinInspector;
using UnityEngine;

namespace GamePlayTag
{
    /// <summary>
    /// The Odin OnStateUpdate expression keeps this object's inspector foldout expanded on every
    /// state update.
    /// </summary>
    [OnStateUpdate("@$property.State.Expanded = true")]
    public class BaseTagConfig : MOD_ES3Data
    {
        [ShowIf("@false")] public string _baseKey;

        /// <summary>
        /// Not saved by ES3. When true, SaveUseRecord writes the legacy "_baseKey_index_TagRecord"
        /// key, and GetTagRecordSaveData stops after looking up that form.
        /// </summary>
        [ES3NonSerializable] [HideInInspector] public bool UseOldBaseKeyMode;

        /// <summary>
        /// Set by UpdateTagKey(int) and used only inside legacy and button-name record keys, so two
        /// configs sharing a _baseKey stay apart, e.g. "door_0_TagRecord" vs "door_1_TagRecord".
        /// </summary>
        [HideInInspector] [ES3NonSerializable] public int _configListIndex;


        /// 是否是表现剧情响应
        [TabGroup("基础")]
        [LabelText("是剧情响应")]
        [ShowIf("CheckIsShowCloseEnter")]
        public bool IsCloseEnter;

        /// <summary>
        /// When set, CheckCreatOption hides the option in Exploration modules until the hero's
        /// ClueRecords hold a record with this key.
        /// </summary>
        [ValueDropdown("@CreatorHelper.ModuleEditorInfo.ClueRecords")]
        [TabGroup("扩展")]
        [LabelText("触发需要线索")]
        [ShowIf("@IsCloseEnter==false")]
        public string ClueKey;

        /// 是否完成任务
        [TabGroup("扩展")]
        [LabelText("触发需要任务")]
        [ShowIf("@IsCloseEnter==false")]
        public TaskChainCheck TaskChainCheck;

        /// 是否进行标题提示
        [TabGroup("扩展")]
        [LabelText("不进行标题提示")]
        [ShowIf("@IsCloseEnter==false&&CreatorHelper.ModuleEditorInfo.RoomType==typeof(MeshRoomConfig)")]
        public bool IsNoTitleShow;

        /// 主角死亡后，按钮为灰色且无法点击
        [TabGroup("扩展")]
        [LabelText("锁住时显示按钮名")]
        [ShowIf("@IsCloseEnter==false")]
        public bool UseNormalLocOnLocked;

        /// <summary>
        /// Lets the option repeat: SaveUseRecord writes nothing for it and CanLoopRunTag returns
        /// true. The inspector hides it while IsStageRest is on, but the code checks IsStageRest
        /// first if both are set.
        /// </summary>
        [Sirenix.OdinInspector.TabGroup("基础")]
        [LabelText("多次触发")]
        [ShowIf("@IsCloseEnter==false&&IsStageRest==false")]
        public bool IsDouble;

        /// <summary>
        /// 阶段内多次循环
        /// </summary>
        [TabGroup("基础")]
        [LabelText("每个阶段触发")]
        [ShowIf("@IsCloseEnter==false&&IsDouble==false")]
        public bool IsStageRest;

        /// 额外提供 行动力消耗可配置
        [TabGroup("基础")]
        [LabelText("行动力消耗配置")]
        [ShowIf("@IsCloseEnter==false&&CreatorHelper.ModuleEditorInfo.RoomType==typeof(MeshRoomConfig)")]
        public ActionCostLimitData ActionCostLimit;

        /// <summary>
        /// Recomputed on each read through _GetTagKey. The same string serves as the plot key in
        /// TagRun and TagOver, so both calls must see the same _baseKey.
        /// </summary>
        public string BaseKey => _GetTagKey();

        /// <summary>
        ///     标签开始执行
        /// </summary>
        public virtual async Task TagRun(MOD_Entity_BaseUnit element)
        {
            // The matching RemovePlotKey is in TagOver. A run that never reaches TagOver leaves
            // this key in the world's plot state.
            await BattleHelper.World.AddPlotKey(BaseKey);
            // Clears only the RoleBuff bit: if that layer were 9, ~(1 << 9) removes bit 512 and
            // leaves the other layers visible.
            if (BattleHelper.MapCam != null)
                BattleHelper.MapCam.cullingMask &= ~(1 << LayerMask.NameToLayer("RoleBuff"));

            // The record is saved as the run starts, so a one-shot option is already filtered out
            // when the panel is rebuilt. Overrides that skip the base call write no record.
            SaveUseRecord(element);
        }

        /// <summary>
        ///     标签执行结束
        /// </summary>
        public async Task TagOver(MOD_Entity_BaseUnit element)
        {
            // Returning here also skips removing the plot key and restoring the camera layer.
            if (BattleHelper.WorldContent == null)
                return;

            await BattleHelper.World.RemovePlotKey(BaseKey);
            // The layer returns only when PlotState is None, so while other plot keys are still
            // active it stays hidden.
            if (BattleHelper.World.PlotState == GameWorldInstance.EPlotState.None && BattleHelper.MapCam != null)
                BattleHelper.MapCam.cullingMask |= 1 << LayerMask.NameToLayer("RoleBuff");

            // IsNoAwakeOpen defaults to true, so reopening the panel is opt-in, and it never
            // happens in AVG mode or outside exploration.
            if (!IsNoAwakeOpen && !AvgPresenterHelper.IsAvgMode && BattleHelper.IsInExplore)
                await Singleton<OptionOperationPresenter>.Instance.OpenOptionOperationPanel(element, true);
        }


        /// <summary>
        /// Virtual entry point for building the button; the base version only forwards, so
        /// subclasses can wrap or replace it.
        /// </summary>
        public virtual OperationViewData.OptionViewData GetOption(MOD_Entity_BaseUnit element)
        {
            return GetOptionViewData(element);
        }

        public OperationViewData.OptionViewData GetOptionViewData(MOD_Entity_BaseUnit element)
        {
            // Callers get null when the option must not appear at all and must skip it.
            if (!CheckCreatOption(element)) return null;

            var viewData = new OperationViewData.OptionViewData(null);

            // A non-null check makes this a dice option: it adds the RollSkill flag, the warning
            // icon and the CheckDes text below.
            var check = GetCheckSkill();
            //按钮名称
            viewData.OptionNameKey = GetTagActionKey();
            //按钮提示
            var isAssignIcon = false;
            // Icon precedence, last write wins: the configured icon, else the repeat mark for
            // IsDouble; a skill check then replaces either with the warning mark; a LoopDialog tag
            // type replaces everything with the repeat mark.
            if (Button_IconTip != null && !string.IsNullOrEmpty(Button_IconTip.Key))
            {
                viewData.OptionIcon.Key = Button_IconTip.Key;
                // A Clone reference type is not copied, so the view data keeps its own default
                // reference type.
                if (Button_IconTip.ReferenceType != ETextureReferenceType.Clone)
                    //从策划那边拿到配置的引用控制信息
                    viewData.OptionIcon.ReferenceType = Button_IconTip.ReferenceType;
                isAssignIcon = true;
            }

            // The callback reads the cost back from viewData.ActionCost at click time, not from
            // this field.
            viewData.ActionCost = ActionCostLimit;

            if (IsDouble && !isAssignIcon)
            {
                viewData.ActionType |= EOperationActionType.DoubleAction;
                viewData.OptionIcon.Key = "optionPanel_repeatMark";
            }

            //技能检定
            if (check != null)
            {
                viewData.ActionType |= EOperationActionType.RollSkill;
                viewData.OptionIcon.Key = "optionPanel_warningMark";
            }

            //对话循环图标改成循环
            if (GetTagType() == EMapTag.LoopDialog)
            {
                viewData.OptionIcon.Key = "optionPanel_repeatMark";
            }

            #region

            // Used only inside the skill-check description, e.g. "check once" vs "check multiple
            // times" depending on IsDouble.
            var textRepeat = "";
            if (!IsDouble)
                textRepeat = Singleton<LocalizationHandler>.Instance.GetGlobalValue("检定一次");
            else
                textRepeat = Singleton<LocalizationHandler>.Instance.GetGlobalValue("检定多次");

            if (check != null)
            {
                var types = "";
                if (!check.CanUseLuck)
                    types = Singleton<LocalizationHandler>.Instance.GetGlobalValue("无法燃烧幸运孤注一掷");
                else
                    types = Singleton<LocalizationHandler>.Instance.GetGlobalValue("可以燃烧幸运");

                var locKeyData = new LocalizationKeyData();
                // Only one stat is named, by precedence: hero attribute, then explore skill, then
                // extra attribute. If none is set, the new empty LocalizationKeyData is formatted.
                if (check.CheckAttr != EHeroAttribute.None)
                    locKeyData = BattleHelper.GetLocalizationKeyData(check.CheckAttr, false);
                else if (check.CheckSkillId != EExploreSkill.None)
                    locKeyData = BattleHelper.GetLocalizationKeyData(check.CheckSkillId);
                else if (check.CheckExtraId != ERoleExtraAttribute.None)
                    locKeyData = BattleHelper.GetLocalizationKeyData(check.CheckExtraId);

                var hintFormat = Singleton<LocalizationHandler>.Instance.GetGlobalValue("使用技能提示");
                // The stat name is wrapped in an orange rich-text tag, and CheckDes becomes
                // "hint,repeat text,luck text" joined by plain commas.
                var skillHint = string.Format(hintFormat, "<color=#FFA500>" + locKeyData.GetValue() + "</color>");
                viewData.OptionDes.CheckDes = skillHint + "," + textRepeat + "," + types;
            }

            #endregion

            //自定义按钮名称
            if (Localization_ButtonName != null && !string.IsNullOrEmpty(Localization_ButtonName.InputText))
            {
                // The return value is discarded; only the key data itself is stored below.
                Localization_ButtonName.GetValue();
                var nameDes = string.Empty;
                if (Localization_ButtonDes != null && !string.IsNullOrEmpty(Localization_ButtonDes.InputText))
                    nameDes = Localization_ButtonDes.GetValue();

                // A custom button name replaces the key from GetTagActionKey set above, and the
                // description text is used only when a name is present.
                viewData.OptionNameKey = new TextParamPlotViewData();
                viewData.OptionNameKey.KeyData = Localization_ButtonName;
                viewData.OptionDes.OtherDes = nameDes;
            }

            viewData.UseNormalLocOnLocked = UseNormalLocOnLocked;

            if (!string.IsNullOrEmpty(ClueKey))
            {
                viewData.ClueKey = ClueKey;
            }

            if (TaskChainCheck != null)
            {
                viewData.TaskChainCheck = TaskChainCheck;
            }

            // Item requirements reach the view only when at least one id is listed.
            if (NeedItems != null && NeedItems.Ids != null && NeedItems.Ids.Count > 0)
            {
                viewData.NeedItems = NeedItems;
            }
            // The use callback reads this delegate back from viewData. A subclass override of
            // CanTriggerActionCost can then stop the action-point charge without blocking the run.
            viewData.CanTriggerActionCostCallback += () =>
            {
                return CanTriggerActionCost(element);
            };
            // Order inside the click: cost gate, cost charge, break check, TagRun. An exception
            // while charging is logged and does not stop the run.
            viewData.Callback += async () =>
            {
                bool canTrigger = true;
                try 
                {
                    // The delegate is read from viewData at click time, so anything appended to it
                    // later also takes part in the gate.
                    if (viewData.CanTriggerActionCostCallback != null)
                    {
                        canTrigger = viewData.CanTriggerActionCostCallback();
                    }
                    //触发行动点消耗
                    if (BattleHelper.MapContent != null && BattleHelper.MapContent.CheckCanTriggerRuleModuleActionCost(viewData.ActionCost) && canTrigger) {
                        await BattleHelper.MapContent.TriggerActionPointCostInRuleModule(viewData.ActionCost.ActionCost,
                            viewData.ActionCost.Key);
                    }
                } catch (System.Exception ex) {
                    Debug.LogError(ex);
                }
                // Checked after charging, so a broken option may already have spent action points
                // but never runs TagRun.
                if (BattleHelper.GameOptionIsBreak) {
                    return;
                }
                await TagRun(element);
            };
            //判旧存档 触发条件失败是否显示按钮
            if (UseNormalLocOnLocked && !GamePlayEvent.MapEventHelper.IsReach(TagChecks, element))
                viewData.IsLockBtn = true;

            // With UseNormalLocOnLocked and failed TagChecks, the button is still returned but
            // marked locked.
            return viewData;
        }

        public virtual string GetTagActionName()
        {
            return "";
        }

        public virtual TextParamPlotViewData GetTagActionKey()
        {
            return new TextParamPlotViewData();
        }

        /// <summary>
        /// Default awaken check is identical to the creation gate; subclasses may loosen or tighten
        /// it separately.
        /// </summary>
        public virtual bool CheckIsAwaken(MOD_Entity_BaseUnit element)
        {
            return CheckCreatOption(element);
        }

        /// <summary>
        /// Gate order: null unit, clue, task chain, items, plot response, TagChecks, then use
        /// records. Clue and item checks apply only in Exploration modules.
        /// </summary>
        public virtual bool CheckCreatOption(MOD_Entity_BaseUnit element)
        {
            if (element == null)
                return false;

            // Only the hero's clue records are searched; outside Exploration a ClueKey is ignored
            // here.
            if (BattleHelper.MapContent.CheckModuleType(EModuleType.Exploration))
                if (!string.IsNullOrEmpty(ClueKey) &&
                   BattleHelper.SceneHeroData.Info.ClueRecords.Find(o => o.ClueKey == ClueKey) == null)
                    return false;

            if (TaskChainCheck != null)
            {
                if (!TaskChainCheck.IsReach(BattleHelper.MapHero))
                    return false;
            }

            // Every listed id must be held: ids [3, 7] with only item 3 in hand returns false.
            if (BattleHelper.MapContent.CheckModuleType(EModuleType.Exploration) &&
               NeedItems != null && NeedItems.Ids.Count > 0)
            {
                var items = BattleHelper.SceneHeroInfo.GetCurrentAllItem();
                for (var j = 0; j < NeedItems.Ids.Count; j++)
                    if (items.Find(o => o.Id == NeedItems.Ids[j]) == null)
                        return false;
            }

            // A plot-response config never yields a button, even when every other requirement
            // holds.
            if (IsCloseEnter)
                return false;

            // In Exploration with UseNormalLocOnLocked, failed conditions fall through, so the
            // option is still built and later shown as locked.
            if (!GamePlayEvent.MapEventHelper.IsReach(TagChecks, element))
            {
                //主角死亡或完成结局后不再探索时，交互按钮改为灰色
                if (BattleHelper.MapContent.CheckModuleType(EModuleType.Exploration))
                {
                    if (!UseNormalLocOnLocked)
                        return false;
                }
                else
                {
                    return false;
                }
            }

            if (IsStageRest)
            {
                // The stage key adds the current StageKey, so entering a new stage yields a new
                // key and the option reappears.
                var stageRecordKey = _GetTagKey() + BattleHelper.Record.StageKey;
                if (element.CurrentRecordData.Records.Find(o => o.Key == stageRecordKey) != null)
                    return false;
            }
            else if (!IsDouble && GetTagRecordSaveData(element) != null)
            {
                return false;
            }

            return true;
        }

        public bool CheckIsTriggered(MOD_Entity_BaseUnit element)
        {
            // True only for non-repeating configs with a record; once-per-stage records use a
            // different key and are not searched here.
            if (!CanLoopRunTag() && GetTagRecordSaveData(element) != null)
                return true;
            return false;
        }

        /// 记录带有 "BaseKey_TagRecord" 的记录
        /// 增加不同序号的配置单位记录
        /// 会读取到对应的序号下的Key记录
        /// 新的存储采用Index序号+按钮名称Key+ +"_TagRecord"
        private MapRecordValue GetTagRecordSaveData(MOD_Entity_BaseUnit element)
        {
            // Lookup order: legacy index key, button-name key, current key, then a substring scan.
            // With _baseKey "door" and index 2 it tries "door_2_TagRecord", "<name
            // key>_2_TagRecord", "door_TagRecord", then any key containing both.
            if (element == null || element.CurrentRecordData == null || element.CurrentRecordData.Records == null)
                return null;

            MapRecordValue tempRecord = null;
            string tarKey = "";

            tarKey = _baseKey + "_" + _configListIndex + "_TagRecord";
            tempRecord = element.CurrentRecordData.Records.Find(o => o.Key == tarKey);
            // In legacy mode a missing legacy record returns null without trying the other forms.
            if (tempRecord != null || UseOldBaseKeyMode) {
                return tempRecord;
            }

            //检查按钮名称Key
            tarKey = string.Empty;
            if (!string.IsNullOrEmpty(Localization_ButtonName.InputText))
                tarKey = Localization_ButtonName.GetTarKey() + "_" + _configListIndex + "_TagRecord";

            if (!string.IsNullOrEmpty(tarKey)) {
                tempRecord = element.CurrentRecordData.Records.Find(o => o.Key == tarKey);
                if (tempRecord != null)
                    return tempRecord;
            }

            tarKey = _GetTagKey();
            if (!string.IsNullOrEmpty(tarKey)) {
                tempRecord = element.CurrentRecordData.Records.Find(o => o.Key == tarKey);
                if (tempRecord != null)
                    return tempRecord;
            }

            var recordValues = element.CurrentRecordData.Records;
            for (int i = 0; i < recordValues.Count; i++) {
                var record = recordValues[i];
                // The first record in list order that contains both strings wins.
                if (record != null && !string.IsNullOrEmpty(record.Key) && !string.IsNullOrEmpty(_baseKey) && record.Key.Contains("_TagRecord") && record.Key.Contains(_baseKey)) {
                    tempRecord = record;
                    break;
                }
            }

            return tempRecord;
        }

        /// <summary>
        /// Records are appended without a duplicate check; repeating configs write nothing.
        /// </summary>
        public virtual void SaveUseRecord(MOD_Entity_BaseUnit element)
        {
            if (element == null || element.CurrentRecordData == null)
                return;

            if (IsStageRest)
            {
                var configBaseKey = _GetTagKey() + BattleHelper.Record.StageKey;
                var saveData = new MapRecordValue();
                saveData.Key = configBaseKey;
                element.CurrentRecordData.Records.Add(saveData);
            }
            else
            {
                if (!IsDouble)
                {
                    var configBaseKey = _GetTagKey();
                    //说明是旧存档，没有UpdateBaseKey的Key，还是使用以前的baseKey方式
                    if (UseOldBaseKeyMode) {
                        configBaseKey = _baseKey + "_" + _configListIndex + "_TagRecord";
                    }

                    var saveData = new MapRecordValue();
                    saveData.Key = configBaseKey;
                    element.CurrentRecordData.Records.Add(saveData);
                }
            }
        }

        /// <summary>
        /// Once-per-stage configs count as non-repeating here, even though they may return each
        /// stage.
        /// </summary>
        public virtual bool CanLoopRunTag()
        {
            if (IsDouble)
                return true;
            return false;
        }

        /// 获取标签类型
        public virtual EMapTag GetTagType()
        {
            return EMapTag.None;
        }

        public virtual DiceCheckOption GetCheckSkill()
        {
            return null;
        }

        /// 获取标识-存档用的
        protected string _GetTagKey()
        {
            if (string.IsNullOrEmpty(_baseKey))
                UpdateBaseKey();

            return _baseKey + "_TagRecord";
        }

        public void UpdateTagKey()
        {
        }

        public void UpdateBaseKey()
        {
        }

        /// <summary>
        /// Only the index is stored here; the record key changes only if _baseKey later changes.
        /// </summary>
        public void UpdateTagKey(int index)
        {
            _configListIndex = index;
            if (string.IsNullOrEmpty(_baseKey))
            {
                UpdateBaseKey();
                return;
            }
        }

        /// <summary>
        /// Evaluated by MapEventHelper.IsReach, both to gate the option and to decide the locked
        /// state.
        /// </summary>
        [TabGroup("基础")]
        [LabelText("触发条件列表")]
        [ShowIf("@IsCloseEnter==false")]
        [OnStateUpdate("@$property.State.Expanded = true")]
        public List<BaseBranchCheck> TagChecks = new List<BaseBranchCheck>();

        /// <summary>
        /// Ids refer to the item sheet; all must be in the hero's current items in Exploration
        /// modules.
        /// </summary>
        [TabGroup("扩展")]
        [LabelText("触发需要道具")]
        [ShowIf("@IsCloseEnter==false")]
        public NameToIdList NeedItems = new NameToIdList() { Type = ESheetType.Item };

        /// <summary>
        /// Read only when the button name has text, and then shown as OtherDes.
        /// </summary>
        [Sirenix.OdinInspector.TabGroup("扩展")]
        [LabelText("提示描述")]
        [ShowIf("CheckIsShowButtonInfo")]
        public LocalizationKeyData Localization_ButtonDes = new LocalizationKeyData();

        // 禁止遇事不决的循环沙
        // 部分交互后不重新打开交互面板
        [Sirenix.OdinInspector.TabGroup("扩展")]
        [LabelText("结束不重新激活交互")]
        [ShowIf("@IsCloseEnter==false")]
        public bool IsNoAwakeOpen = true;

        /// 显示按钮的名称
        [Sirenix.OdinInspector.TabGroup("基础")]
        [LabelText("按钮名称")]
        [ShowIf("CheckIsShowButtonInfo")]
        public LocalizationKeyData Localization_ButtonName = new LocalizationKeyData();

        /// 配置 按钮提示效果 用法参考UIOption
        [TabGroup("基础")]
        [LabelText("按钮提示图标")]
        [ShowIf("CheckIsShowButtonInfo")]
        public TextureResourceReference Button_IconTip = new TextureResourceReference()
        {
            ReferenceType = ETextureReferenceType.OptionTipIcon
        };

        /// <summary>
        /// Editor button logging the instance hash with the key, to tell apart configs that build
        /// the same key.
        /// </summary>
        [Button("测试key")]
        public void ShowTestKey()
        {
            Debug.Log(GetHashCode() + "\n" + BaseKey);
        }

        /// <summary>
        /// Evaluated at click time through the view-data delegate; the default never blocks the
        /// charge.
        /// </summary>
        public virtual bool CanTriggerActionCost(MOD_Entity_BaseUnit element) {
            return true;
        }


        /// <summary>
        /// Clue list for the current editor module type: rule-module clue keys, exploration clue
        /// records, or a new empty list otherwise.
        /// </summary>
        private List<string> _GetClueKeys()
        {
            var moduleInfo = new List<string>();
            var type = CreatorHelper.ModuleEditorInfo.ModuleType;
            switch (type)
            {
                case EModuleType.Rule:
                    {
                        return CreatorHelper.ModuleEditorInfo.RuleModuleClueKeys;
                    }
                case EModuleType.Exploration:
                    {
                        return CreatorHelper.ModuleEditorInfo.ClueRecords;
                    }
                default:
                    return moduleInfo;
            }
        }


        /// <summary>
        /// LoopDialog tags never offer the plot-response toggle in the inspector.
        /// </summary>
        public virtual bool CheckIsShowCloseEnter()
        {
            if (GetTagType() == EMapTag.LoopDialog)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Button name, description and icon fields show for LoopDialog tags always, otherwise only
        /// while the config is not a plot response.
        /// </summary>
        public virtual bool CheckIsShowButtonInfo()
        {
            if (GetTagType() == EMapTag.LoopDialog)
                return true;
            else if (IsCloseEnter == false)
                return true;
            return false;
        }
    }
}
