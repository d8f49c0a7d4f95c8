/*
 * Grants a bundle of rewards to one role and shows them all in a single change tip. Run picks the
 * role from Target_Role, or the map hero when that field is null. It then applies clues through
 * _GetClueProcess, attribute changes, items through _AddItemProcess and buffs through
 * _AddBuffProcess, in that order, and each step appends entries to one ChangeInfoData. Attribute
 * entries come from values read before and after ChangeAttr. When any entry was collected, the tip
 * panel opens with the custom title, or with a default chosen from the first entry's type.
 */
using System.Threading.Tasks;
using GamePlayEvent;
using GamePlayEvent.TimeLine;
using MOD;
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using System;
using System.Collections.Generic;

namespace GamePlayEvent.ModuleGamePlay
{
    /// <summary>
    /// 规则模组获取效果整合
    /// </summary>
    [HelpLink("https://docs.example/option-guide#kmdjN")]
    [LabelText("规则模组-获取效果整合")]
    public class RuleModuleIntegrationOption : BaseOption
    {
        /// <summary>
        /// ConfigKey and ConfigKeys are alternatives: each is hidden while the other holds a value,
        /// and if both are set the single key wins in both branches of _GetClueProcess.
        /// </summary>
        [TabGroup("获得线索配置"), ShowIf("@ConfigKeys == null || ConfigKeys.Count == 0")]

        [LabelText("线索配置标识"), ValueDropdown("@ClueList")]
        public string ConfigKey;

        [LabelText("目标人物")]
        public TargetData Target_Role = new TargetData() { ShowType = TargetData.EShowType.Npc };

        [LabelText("自定义提示标题")]
        public LocalizationKeyData CustomTitle = new LocalizationKeyData();
        /// <summary>
        /// Dropdown source for both clue fields, chosen by the editor's module type: exploration
        /// modules list clue records, rule modules list rule clue keys, and any other type gets an
        /// empty list.
        /// </summary>
        private List<string> ClueList
        {
            get
            {
                switch (CreatorHelper.ModuleEditorInfo.ModuleType)
                {
                    case EModuleType.Exploration:
                        return CreatorHelper.ModuleEditorInfo.ClueRecords;
                    case EModuleType.Rule:
                        return CreatorHelper.ModuleEditorInfo.RuleModuleClueKeys;
                }
                return new List<string>();
            }
        }
        [TabGroup("获得线索配置"), ShowIf("@string.IsNullOrEmpty(ConfigKey)")]

        [LabelText("线索配置标识列表"), ValueDropdown("@ClueList")]
        public List<string> ConfigKeys = new List<string>();

        /// <summary>
        /// Each entry can name a hero attribute, an explore skill and an extra attribute; a slot
        /// whose type is None is left out of the before and after comparison.
        /// </summary>
        [TabGroup("数值变化配置")]
        public List<ChangeAttrData> AttrChangeDatas = new List<ChangeAttrData>();

        /// <summary>
        /// Every listed item id is given in a single AddItem call, and each id also gets its own
        /// tip entry.
        /// </summary>
        [TabGroup("道具配置")]
        [ValueDropdown("@MODHelper.EditorConfigItemList")]
        public List<int> ItemIds = new List<int>();

        [TabGroup("Buff 配置")]
        [LabelText("Buff 列表")]
        [ValueDropdown("@MODHelper.EditorConfigBuffList")]
        public List<int> BuffList = new List<int>();

        /// <summary>
        /// Applies to the whole BuffList: true removes every listed buff, false adds every one, and
        /// the tip entries carry the same flag.
        /// </summary>
        [TabGroup("Buff 配置")]
        [LabelText("是否移除")]
        public bool IsRemove = false;
        public async override Task Run(MOD_Entity_BaseUnit element)
        {
            // One accumulator shared by every step, so the tip shows all changes from this run
            // together.
            var changeData = new ChangeInfoData();
            // 获取目标角色
            MOD_Entity_Role role;
            // Target_Role is set at construction, so the map hero fallback applies only when it
            // has been nulled; a null role from either source skips the attribute, item and buff
            // steps but not the clue step.
            if (Target_Role != null)
            {
                role = Target_Role.GetTargetRole(element);
            }
            else
            {
                role = BattleHelper.MapHero;
            }
            // 获得线索
            if (!string.IsNullOrEmpty(ConfigKey) || ConfigKeys != null)
            {
                await _GetClueProcess(changeData, element);
            }
            // 数值属性变化
            if (role != null && role.Model != null && role.Model.Role != null && AttrChangeDatas != null && AttrChangeDatas.Count > 0)
            {
                // Before values are keyed by type, so a type named in several entries is read
                // once, before any change. Two entries naming the same attribute therefore give
                // one tip entry that compares the value read here with the value read after
                // ChangeAttr.
                Dictionary<EHeroAttribute, int> preAttrValue = new Dictionary<EHeroAttribute, int>();
                Dictionary<ERoleExtraAttribute, int> preExtraAttrValue = new Dictionary<ERoleExtraAttribute, int>();
                Dictionary<EExploreSkill, int> preSkillValue = new Dictionary<EExploreSkill, int>();
                for (var i = 0; i < AttrChangeDatas.Count; i++)
                {
                    var attrChange = AttrChangeDatas[i];
                    if (attrChange.RoleAttr.Type != EHeroAttribute.None && !preAttrValue.ContainsKey(attrChange.RoleAttr.Type))
                    {
                        var attr = role.Model.Role.Data.GetAttributeValue(attrChange.RoleAttr.Type);
                        preAttrValue.Add(attrChange.RoleAttr.Type, attr);
                    }
                    if (attrChange.RoleSkill.Type != EExploreSkill.None && !preSkillValue.ContainsKey(attrChange.RoleSkill.Type))
                    {
                        var skill = role.Model.Role.Data.GetSkillValue(attrChange.RoleSkill.Type);
                        preSkillValue.Add(attrChange.RoleSkill.Type, skill);
                    }
                    if (attrChange.RoleExAttr.Type != ERoleExtraAttribute.None && !preExtraAttrValue.ContainsKey(attrChange.RoleExAttr.Type))
                    {
                        var exValue = role.Model.Role.Data.GetRoleExtraAttrValue(attrChange.RoleExAttr.Type);
                        preExtraAttrValue.Add(attrChange.RoleExAttr.Type, exValue);
                    }
                }

                // Runs only after every snapshot is taken, so each old value predates this whole
                // batch of changes.
                await role.Model.Role.Data.ChangeAttr(true, AttrChangeDatas, _baseKey, true,
                    false, null);
                // 展示变化UI
                foreach (var preAttr in preAttrValue)
                {
                    var nowAttr = role.Model.Role.Data.GetAttributeValue(preAttr.Key);
                    changeData.CreatAttrData(preAttr.Key, preAttr.Value, nowAttr);
                }
                foreach (var preEx in preExtraAttrValue)
                {
                    var nowEx = role.Model.Role.Data.GetRoleExtraAttrValue(preEx.Key);
                    changeData.CreatExtraData(preEx.Key, preEx.Value, nowEx);
                }
                foreach (var preSkill in preSkillValue)
                {
                    var nowSkill = role.Model.Role.Data.GetSkillValue(preSkill.Key);
                    changeData.CreatSkillData(preSkill.Key, preSkill.Value, nowSkill);
                }
            }
            // 道具变化
            if (role != null && role.Model != null && ItemIds != null && ItemIds.Count > 0)
            {
                await _AddItemProcess(element, role.Model.Role);
                // Tip entries are made only when the target is the scene hero's role, so items
                // given to another role change its data without showing a tip.
                if (BattleHelper.SceneHeroInfo == role.Model.Role)
                {
                    for (int i = 0; i < ItemIds.Count; i++)
                    {
                        changeData.CreatItemData(ItemIds[i], false);
                    }
                }
            }
            // buff 变化
            if (role != null && role.Model != null && BuffList != null && BuffList.Count > 0)
            {
                await _AddBuffProcess(role.Model.Role);
                // Same rule as for items: buffs on a role other than the scene hero's are applied
                // but not listed.
                if (BattleHelper.SceneHeroInfo == role.Model.Role)
                {
                    for (int i = 0; i < BuffList.Count; i++)
                    {
                        changeData.CreatBuffData(BuffList[i], IsRemove);
                    }
                }
            }

            //展示UI
            if (changeData.Datas.Count > 0)
            {
                // The custom title is used only when its input text is non-empty; a filled but
                // unused LocalizationKeyData still falls back to the default.
                if (CustomTitle != null && !string.IsNullOrEmpty(CustomTitle.InputText))
                {
                    changeData.TitleStr = CustomTitle.GetValue();
                }
                else
                {
                    var data = changeData.Datas[0];
                    changeData.SetDefaultTitleStr(data.Type);
                }
                await PrefabSingleton<UIRoleChangeInfoTipPanel>.Instance.Open(changeData);
            }
        }
        /// <summary>
        /// 获取线索过程
        /// </summary>
        /// <param name="changeData"></param>
        /// <param name="element"></param>
        /// <returns></returns>
        private async Task _GetClueProcess(ChangeInfoData changeData, MOD_Entity_BaseUnit element)
        {
            // In a rule module the clue records are written directly; in any other module the keys
            // are handed to SetClueStateOption.
            if (BattleHelper.MapContent.CheckModuleType(EModuleType.Rule))
            {
                ModuleConfig curModule = BattleHelper.WorldContent.GetModuleData();
                var configData = GameWorld.Instance.GameInstance.World.RecordSign.RuleModuleClueConfigs;
                // Holds ConfigKey alone when it is set, else the whole ConfigKeys list; a key
                // repeated in the list is processed again each time but shown once.
                List<string> configKeys = new List<string>();
                if (!string.IsNullOrEmpty(ConfigKey))
                {
                    configKeys.Add(ConfigKey);
                }
                else if (ConfigKeys != null)
                {
                    configKeys.AddRange(ConfigKeys);
                }
                if (configKeys.Count > 0)
                {
                    // Collects keys that were newly created or switched from inactive or not On,
                    // without duplicates, for the tip.
                    var showChangeClues = new List<string>();
                    for (int i = 0; i < configKeys.Count; i++)
                    {
                        var configKey = configKeys[i];
                        if (!string.IsNullOrEmpty(configKey))
                        {
                            // A key with no matching entry in the world's RuleModuleClueConfigs is
                            // logged and skipped before any record is touched.
                            var locutionData = configData.Find(o => o.Key.Equals(configKey));
                            if (locutionData == null)
                            {
                                GameHelper.MyDebug($"找不到Key为{configKey}的规则模组线索");
                                continue;
                            }
                            // Each key is recorded in two stores, the scene hero's info and the
                            // hall data, and in each one the record is either updated in place or
                            // created. For example, if the hero record is already active and On
                            // but the hall has none, a hall record is created and the key still
                            // counts as changed.
                            RuleModuleClueRecord hasClue = null;
                            if (BattleHelper.SceneHeroData.Info.RuleModuleClueDatas != null && BattleHelper.SceneHeroData.Info.RuleModuleClueDatas.Count > 0)
                            {
                                hasClue = BattleHelper.SceneHeroData.Info.RuleModuleClueDatas.Find(o => o != null && !string.IsNullOrEmpty(o.Key) ? o.Key.Equals(configKey) : false);
                            }
                            if (hasClue != null)
                            {
                                if (!hasClue.Active || hasClue.State != EModuleProgressEventState.On)
                                {
                                    if (!showChangeClues.Contains(configKey))
                                    {
                                        showChangeClues.Add(configKey);
                                    }
                                }
                                // An existing record is forced to Active, On and the current
                                // module key whatever its previous state, so repeating the same
                                // key is harmless.
                                hasClue.Active = true;
                                hasClue.State = EModuleProgressEventState.On;
                                hasClue.ModuleKey = curModule.ModuleKey;
                            }
                            else
                            {
                                RuleModuleClueRecord newRecord = new RuleModuleClueRecord();
                                newRecord.Active = true;
                                newRecord.State = EModuleProgressEventState.On;
                                newRecord.ModuleKey = curModule.ModuleKey;
                                newRecord.Key = configKey;
                                // A new record gets the same three fields as an updated one plus
                                // its key.
                                BattleHelper.SceneHeroData.Info.RuleModuleClueDatas.Add(newRecord);
                                if (!showChangeClues.Contains(configKey))
                                {
                                    showChangeClues.Add(configKey);
                                }
                            }
                            RuleModuleClueRecord hallHasClue = null;
                            if (HallWorld.Instance.HallData.RuleModuleClueDatas != null && HallWorld.Instance.HallData.RuleModuleClueDatas.Count > 0)
                            {
                                hallHasClue = HallWorld.Instance.HallData.RuleModuleClueDatas.Find(o => o != null && !string.IsNullOrEmpty(o.Key) ? o.Key.Equals(configKey) : false);
                            }
                            if (hallHasClue != null)
                            {
                                if (!hallHasClue.Active || hallHasClue.State != EModuleProgressEventState.On)
                                {
                                    if (!showChangeClues.Contains(configKey))
                                    {
                                        showChangeClues.Add(configKey);
                                    }
                                }
                                hallHasClue.Active = true;
                                hallHasClue.State = EModuleProgressEventState.On;
                                hallHasClue.ModuleKey = curModule.ModuleKey;
                            }
                            else
                            {
                                // The hall copy mirrors the hero copy field for field.
                                RuleModuleClueRecord newRecord = new RuleModuleClueRecord();
                                newRecord.Active = true;
                                newRecord.State = EModuleProgressEventState.On;
                                newRecord.ModuleKey = curModule.ModuleKey;
                                newRecord.Key = configKey;
                                HallWorld.Instance.HallData.RuleModuleClueDatas.Add(newRecord);
                                if (!showChangeClues.Contains(configKey))
                                {
                                    showChangeClues.Add(configKey);
                                }
                            }
                            // These steps run once for each processed key, after both stores are
                            // updated, and each is awaited in turn. With three keys, the
                            // ClueChanged buff trigger and OnRecordChange therefore each fire
                            // three times.
                            PrefabSingleton<UIModuleMenuPanel>.Instance.ActiveClueTip(true);
                            if (BattleHelper.MapContent != null && BattleHelper.MapContent.CheckModuleType(EModuleType.Rule) && MonoSingleton<AvgPresenter>.Instance.IsRun)
                            {
                                // The clue info is shown only while the avg presenter is running;
                                // it receives the matched config entry and false.
                                await MonoSingleton<AvgPresenter>.Instance.ShowRuleModuleGetClueInfo(locutionData, false);
                            }
                            await BattleHelper.SceneHeroInfo.TriggerBuffs(EBuffTriggerType.ClueChanged);
                            await BattleHelper.MapContent.OnRecordChange();
                        }
                    }

                    // Tip entries are added after all keys are processed, in first-seen order.
                    if (showChangeClues.Count > 0 && changeData != null)
                    {
                        for (int i = 0; i < showChangeClues.Count; i++)
                        {
                            var key = showChangeClues[i];
                            if (!string.IsNullOrEmpty(key))
                            {
                                changeData.CreatRuleModuleClueData(key);
                            }
                        }
                    }
                }
            }
            else
            {
                // Outside rule modules, a single ConfigKey sets ClueKey. Otherwise SetMultiple is
                // turned on with one ClueRecordData per listed key, taken as it stands. With no
                // keys at all, the option is still entered with only its defaults.
                var setClueStateOption = new GamePlayEvent.Record.SetClueStateOption();
                if (!string.IsNullOrEmpty(ConfigKey))
                {
                    setClueStateOption.ClueKey = ConfigKey;
                }
                else if (ConfigKeys != null && ConfigKeys.Count > 0)
                {
                    setClueStateOption.SetMultiple = true;
                    setClueStateOption.data = new List<GamePlayEvent.Record.SetClueStateOption.ClueRecordData>();
                    for (int i = 0; i < ConfigKeys.Count; i++)
                    {
                        var clueKey = ConfigKeys[i];
                        setClueStateOption.data.Add(new GamePlayEvent.Record.SetClueStateOption.ClueRecordData
                        {
                            ClueKey = clueKey
                        });
                    }
                }
                await setClueStateOption.Enter(element, true);
            }
        }
        /// <summary>
        /// buff变化过程
        /// </summary>
        /// <param name="role"></param>
        /// <returns></returns>
        private async Task _AddBuffProcess(Game.BattleRole role)
        {
            // A null role ends the step before any buff call.
            if (role == null)
            {
                return;
            }
            if (role != null)
            {
                // Buffs are handled one at a time in BuffList order, each call awaited before the
                // next; AddBuff receives the role and the role's own model role.
                if (IsRemove)
                {
                    for (int i = 0; i < BuffList.Count; i++)
                    {
                        await BuffHelper.RemoveBuff(role, BuffList[i]);
                    }
                }
                else
                {
                    for (int i = 0; i < BuffList.Count; i++)
                    {
                        await BuffHelper.AddBuff(role, role.Model.Role, BuffList[i]);
                    }
                }
            }
        }
        /// <summary>
        /// 道具变化过程
        /// </summary>
        /// <param name="element"></param>
        /// <param name="role"></param>
        /// <returns></returns>
        private async Task _AddItemProcess(MOD_Entity_BaseUnit element, Game.BattleRole role)
        {
            // The source key is the triggering element's data key, or an empty string when the
            // element or its Data is null; it goes with the full id list to AddItem.
            var keyName = element == null || element.Data == null ? "" : element.Data.GetKey();
            if (role == null)
            {
                return;
            }
            if (ItemIds != null && ItemIds.Count > 0)
            {
                await role.Data.AddItem(ItemIds, keyName);
            }
        }
    }
}
