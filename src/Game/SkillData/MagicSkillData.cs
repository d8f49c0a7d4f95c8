/*
 * Holds the saved per-instance state of one magic skill and carries out its battle steps through
 * the MagicData config it points to. Config and the other ES3NonSerializable members are left out
 * of Easy Save data, so after loading, Reload looks the config up again by Id; Install binds a new
 * config and resets the round and cost state. During a cast, UpdateValidTargetSelectData picks the
 * target-selection entry and its role list, UseCostProcess charges costs through _UseCost, and
 * PlayMagicAnimAndAudio plays effects. CostUsed and TotalRound last across calls until
 * ResetTotalRound or Install clears them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MOD;
using UnityEngine;
using UnityEngine.Events;
namespace Game.SkillData
{
    /// <summary>
    ///     法术数据
    /// </summary>
    public class MagicSkillData : MOD_ES3Data
    {
        /// <summary>
        ///     编号
        /// </summary>
        public int Id;

        /// <summary>
        /// Install sets this to the string form of this instance's hash code.
        /// </summary>
        public string SourceKey;

        /// <summary>
        /// Install and ResetTotalRound reset this to 0; nothing in this class increases it.
        /// </summary>
        public int TotalRound;

        /// <summary>
        /// Becomes true after the first UseCostProcess call on a config with a cost list, and from
        /// then on blocks Once-type costs until it is reset.
        /// </summary>
        public bool CostUsed;

        /// <summary>
        /// Kept free of duplicates by AddRecordKey; Install replaces it with a new list instead of
        /// clearing it, so lists handed out earlier keep their contents.
        /// </summary>
        public List<string> SourceKeyRecord = new List<string>();

        /// <summary>
        ///     使用配置
        /// </summary>
        [ES3NonSerializable] public MagicData Config;

        /// <summary>
        ///     当前的有效目标选取数据
        /// </summary>
        [ES3NonSerializable]
        public TargetSelectData CurValidTargetSelectData {
            // Only UpdateValidTargetSelectData sets this; it stays null when there is no config,
            // no entries, or no entry qualifies.
            get;
            private set;
        }

        /// <summary>
        ///     是否存在目标筛选条件
        /// </summary>
        [ES3NonSerializable]
        public bool HaveTargetSelectFilter {
            // Becomes true as soon as an entry that has checks is tested with a non-null source,
            // even if that entry then fails.
            get;
            private set;
        }

        /// <summary>
        ///     当前有效目标选取数据的筛选结果
        /// </summary>
        [ES3NonSerializable]
        public List<BattleRole> TargetSelectCheckFilterRole {
            // Created on the first update and cleared in place after that, so a caller holding the
            // list sees it refilled on the next update.
            get;
            private set;
        }

        /// <summary>
        ///     名字key
        /// </summary>
        public LocalizationKeyData NameKey
        {
            get
            {
                // Without a config, returns an empty key so UI callers need no null check; the
                // other description getters below do the same.
                if (Config == null) return new LocalizationKeyData();

                return Config.Name;
            }
        }

        /// <summary>
        ///     名字
        /// </summary>
        public string Name
        {
            get
            {
                // Without a config, the name is an empty string rather than null.
                if (Config == null) return "";

                return Config.Name.GetValue();
            }
        }

        /// <summary>
        ///     基础描述Key
        /// </summary>
        public LocalizationKeyData NormalDescKey
        {
            get
            {
                if (Config == null) return new LocalizationKeyData();

                return Config.MagicDesc;
            }
        }

        /// <summary>
        ///     基础描述
        /// </summary>
        public LocalizationKeyData NormalDesc
        {
            get
            {
                if (Config == null) return new LocalizationKeyData();

                return Config.MagicDesc;
            }
        }

        /// <summary>
        ///     效果描述key
        /// </summary>
        public LocalizationKeyData EffectDescKey
        {
            get
            {
                if (Config == null) return new LocalizationKeyData();

                return Config.EffectDesc;
            }
        }

        /// <summary>
        ///     效果描述
        /// </summary>
        public LocalizationKeyData EffectDesc
        {
            get
            {
                if (Config == null) return new LocalizationKeyData();

                return Config.EffectDesc;
            }
        }

        /// <summary>
        ///     是否可以主动取消
        /// </summary>
        public bool CanBeCancelled
        {
            get
            {
                // A skill with no config counts as cancellable.
                if (Config == null) return true;

                return !Config.CannotBeCancelled;
            }
        }

        /// <summary>
        /// Default caster and target effects, used only when the config has no EffectShow entries.
        /// </summary>
        private const string COMMON_MAGIC_SOURCE_FX_PATH = "Effect/Prefabs/FX_Role_Obliviate";
        private const string COMMON_MAGIC_TARGET_FX_PATH = "Effect/Prefabs/FX_Role_Obliviate_Target";

        /// <summary>
        ///     解锁等级
        /// </summary>
        [ES3NonSerializable] public int UnlockLevel;

        /// <summary>
        /// 获取显示图标
        /// </summary>
        public async Task GetIcon(UnityAction<Sprite> callBack)
        {
            // With no config the callback is never invoked, so callers waiting on it get no
            // sprite.
            if (Config == null) return;
            await ResourceLibraryHelper.GetResLoad(Config.SpritePathReference, callBack);
        }

        /// <summary>
        /// 配置数据重载
        /// </summary>
        public void Reload()
        {
            // Linear search of the loaded config list by Id; on a miss Config stays null and every
            // getter above falls back to its default.
            Config = ResManager.Instance.MagicSkillData.Find(o => o.Id == Id);
            //找不到则报错
            if (Config == null)
            {
                GameHelper.MyDebug(Id + "法术不存在", 5);
                return;
            }
        }

        /// <summary>
        /// 初始化配置(执行实列化操作)
        /// </summary>
        public void Install(MagicData cfg)
        {
            // A null config leaves every field as it was.
            if (cfg == null)
            {
                return;
            }

            Id = cfg.Id;
            Config = cfg;
            TotalRound = 0;
            CostUsed = false;
            SourceKey = GetHashCode().ToString();
            // Starts a new record list for the fresh instance.
            SourceKeyRecord = new List<string>();
        }

        /// <summary>
        /// 使用消耗数据
        /// </summary>
        public async Task UseCostProcess(BattleRole target)
        {
            // Config must already be set by Install or Reload. When Costs is null nothing happens,
            // and CostUsed stays unchanged.
            if (Config.Costs != null)
            {
                var canUse = true;
                var removeNoCostBuff = false;
                // A skip charge waives the whole payment for this call, including the trait damage
                // below; for example MagicSkipCostCount 2 becomes 1 and no cost is taken, then the
                // sign buff is removed at the end.
                if (target.Data.MagicSkipCostCount > 0)
                {
                    target.Data.MagicSkipCostCount--;
                    removeNoCostBuff = true;
                    canUse = false;
                }

                if (canUse)
                {
                    for (var i = 0; i < Config.Costs.Count; i++)
                    {
                        // Cloned because _UseCost may rewrite Attribute or ExtraAttr when it
                        // redirects the cost, and the shared config entry must stay unchanged for
                        // later casts.
                        var costData = GameHelper.Clone(Config.Costs[i]);
                        // PerRound costs are charged on every call; Once costs only while CostUsed
                        // is still false.
                        if (costData.CostType == EMagicCostType.PerRound)
                        {
                            await _UseCost(costData, target);
                        }
                        else if (!CostUsed && costData.CostType == EMagicCostType.Once)
                        {
                            await _UseCost(costData, target);
                        }
                    }

                    // With the trait present and awake, each paid cast also loses 1D3 current HP,
                    // rolled fresh each time.
                    if (TraitHelper.HaveTrait(target, GameConstants.CONTACT_EVIL_TRAIT_ID)
                        && TraitHelper.GetTraitData(target, GameConstants.CONTACT_EVIL_TRAIT_ID).CurrentState ==
                        ETraitState.Wake)
                    {
                        var diceValueData = new DiceValueData();
                        diceValueData.FreshDiceValue("1D3");
                        var value = diceValueData.GetValue();
                        await target.Data.ChangeAttr(true,
                            new ChangeAttrData(ERoleExtraAttribute.CurrentHp, (-value).ToString()), "");
                    }
                }

                // This is set even when the payment was skipped, so a skipped first cast also
                // waives Once costs until ResetTotalRound or Install.
                if (!CostUsed)
                {
                    CostUsed = true;
                }

                if (removeNoCostBuff)
                {
                    // The sign buff is removed only after the cost step, and only when a skip
                    // charge was used.
                    await BuffHelper.RemoveBuff(target, GameConstants.VOORIFH_SIGN_BUFF_ID, true);
                }
            }
        }

        /// <summary>
        /// Rolls the cost amount, may scale it and redirect it to another attribute through the
        /// role's magic switch-cost record, applies trait and sanity modifiers, then subtracts the
        /// amount from the role.
        /// </summary>
        private async Task _UseCost(MagicCostData data, BattleRole role)
        {
            if (data == null) return;
            if (role == null) return;
            var diceValueData = new DiceValueData();
            // Count is a dice expression in the same form as the "1D3" used above, so the amount
            // is rolled again on every call.
            diceValueData.FreshDiceValue(data.Count);
            var value = diceValueData.GetValue();
            var before = 0;
            var costDiff = 0;
            var hasExtraAttr = ERoleExtraAttribute.None;
            // Remembers the extra attribute before any redirect, so the sanity-state waiver below
            // still applies to a San cost that was moved to another attribute.
            if (data.DataType == ERoleDataChangeType.Extra && data.ExtraAttr != ERoleExtraAttribute.None) hasExtraAttr = data.ExtraAttr;
            if (BuffHelper.HaveSwitchCostType(role, ESwitchCostType.Magic))
            {
                var record = role.Data.SwitchCostData.Records.Find(o => o.Type == ESwitchCostType.Magic);
                if (record != null && record.TargetAttr != null && record.OriginAttr != null)
                {
                    // The scaled amount is cut toward zero, for example 5 with a ratio of 1.5
                    // gives 7.
                    value = (int)(value * record.Ratio);
                    if (data.DataType == ERoleDataChangeType.Attr && record.TargetAttr.Attr != EHeroAttribute.None)
                    {
                        // The cost is redirected only if the target attribute can pay the whole
                        // scaled amount; otherwise the original attribute pays the scaled amount.
                        if (data.Attribute == record.OriginAttr.Attr && role.Data.GetAttributeValue(record.TargetAttr.Attr) >= value)
                        {
                            data.Attribute = record.TargetAttr.Attr;
                        }
                    }
                    else if (data.DataType == ERoleDataChangeType.Extra && record.TargetAttr.ExtrAttr != ERoleExtraAttribute.None)
                    {
                        if (data.ExtraAttr == record.OriginAttr.ExtrAttr && role.Data.GetRoleExtraAttrValue(record.TargetAttr.ExtrAttr) >= value)
                        {
                            data.ExtraAttr = record.TargetAttr.ExtrAttr;
                        }
                    }

                }
            }
            switch (data.DataType)
            {
                case ERoleDataChangeType.Attr:
                    // The value before payment is read in every branch, but only the Mp branch
                    // below uses it.
                    before = role.Data.GetAttributeValue(data.Attribute);
                    await role.Data.ChangeAttr(true,
                        new ChangeAttrData(data.Attribute, (-value).ToString()), "");
                    break;
                case ERoleDataChangeType.Extra:
                    before = role.Data.GetRoleExtraAttrValue(data.ExtraAttr);
                    
                    if (data.ExtraAttr == ERoleExtraAttribute.CurrentSan &&
                        TraitHelper.HaveTrait(role, GameConstants.SWALLOW_FIRE_TRAIT_ID))
                    {
                        var traitData = TraitHelper.GetTraitData(role, GameConstants.SWALLOW_FIRE_TRAIT_ID);
                        if (traitData != null && traitData.CurrentState == ETraitState.Sleepy)
                        {
                            // Doubling happens before the zeroing checks below, so a waived San
                            // cost stays 0.
                            value *= 2;
                        }
                    }
                    // A role whose sanity is already Weak or Collapse pays no San cost.
                    if ((data.ExtraAttr == ERoleExtraAttribute.CurrentSan || hasExtraAttr == ERoleExtraAttribute.CurrentSan) && (role.Data.SanState == ESanState.Weak || role.Data.SanState == ESanState.Collapse))
                    {
                        value = 0;
                    }
                    if (data.ExtraAttr == ERoleExtraAttribute.CurrentSan && role.IgnoreMagicSanCost)
                    {
                        value = 0;
                    }

                    // costDiff is the Mp left after paying and goes below zero only when the cost
                    // is larger than the current Mp; for example 3 Mp and a cost of 5 give -2.
                    if (data.ExtraAttr == ERoleExtraAttribute.CurrentMp)
                    {
                        // 消耗后剩余量 = 原值-消耗值
                        costDiff = before - value;
                    }

                    await role.Data.ChangeAttr(true,
                        new ChangeAttrData(data.ExtraAttr, (-value).ToString()), "");
                    break;
                case ERoleDataChangeType.Skill:
                    before = role.Data.GetSkillValue(data.Skill);
                    await role.Data.ChangeAttr(true,
                        new ChangeAttrData(data.Skill, (-value).ToString()), "");
                    break;
                case ERoleDataChangeType.Item:
                    // Removes the first item that matches; the rolled value is not used, and
                    // nothing is removed when no item matches or the filter type is not handled.
                    if (data.ItemFilter != null)
                    {
                        MOD_Dynamic_Item removeItem = null;
                        switch (data.ItemFilter.FilterType)
                        {
                            case BattleSkillEvent.BattleItemFilter.EItemFilterType.IdFilter:
                                removeItem = role.AllItem.Find(o => o.Id == data.ItemFilter.ItemId);
                                break;
                            case BattleSkillEvent.BattleItemFilter.EItemFilterType.DamageAttrFilter:
                                removeItem = role.AllItem.Find(o => o.HaveWeaponDamageAttr(data.ItemFilter.DamageAttr));
                                break;
                        }

                        if (removeItem != null)
                        {
                            await removeItem.RemoveItem(role);
                        }
                    }

                    break;
            }

            // The missing Mp is charged to sanity at three times the amount: a costDiff of -2
            // gives -6, passed as the San change. Only IgnoreMagicSanCost prevents this, not the
            // sanity state.
            if (costDiff < 0 && !role.IgnoreMagicSanCost) {
                // 计算额外消耗
                int extraCost = costDiff * 3; 

                await role.Data.ChangeAttr(true, 
                    new ChangeAttrData(ERoleExtraAttribute.CurrentSan, extraCost.ToString()), "");
            }
        }
        
        /// <summary>
        ///     播放法术施放动画
        /// </summary>
        public async Task PlayMagicAnimAndAudio(BattleRole self, List<BattleRole> targets)
        {
            // A configured effect show takes precedence; otherwise default effects play on the
            // caster and then on each target one after another, followed by a fixed 1.5 second
            // wait.
            if (Config.EffectShow != null && Config.EffectShow.EffectShows.Count > 0)
            {
                await Config.EffectShow.Play(self, targets);
            }
            else
            {
                // 施法者特效
                if (self.Model != null)
                    await self.Model.PlayFx(COMMON_MAGIC_SOURCE_FX_PATH, false, ERolePointType.Center);

                // 目标者特效
                for (var i = 0; i < targets.Count; i++)
                {
                    var target = targets[i];
                    if (target.Model != null)
                        await target.Model.PlayFx(COMMON_MAGIC_TARGET_FX_PATH, false, ERolePointType.Center);
                }

                await new WaitForSeconds(1.5f); // 给特效一点播放时间
            }
        }

        /// <summary>
        /// Besides the round count, this makes Once costs payable again on the next UseCostProcess.
        /// </summary>
        public void ResetTotalRound()
        {
            TotalRound = 0;
            CostUsed = false;
        }

        /// <summary>
        ///     获取骰子属性
        /// </summary>
        /// <returns></returns>
        public DiceCheckData GetDiceCheckData()
        {
            // Always returns a non-null object; when no dice are needed it keeps its default
            // values.
            var data = new DiceCheckData();
            if (Config != null && Config.NeedDice)
            {
                var cfg = Config;
                var defenceType = EBattleDefenceType.None;
                if (cfg.DiceConfig != null)
                {
                    // 自身骰子属性
                    data.SelfData = cfg.DiceConfig.SelfDiceData;
                    data.TargetData = cfg.DiceConfig.TargetDiceData;
                    if (data.TargetData != null)
                    {
                        // The defence type becomes Custom only when the config sets target dice
                        // data.
                        defenceType = EBattleDefenceType.Custom;
                    }
                }

                data.DefenceType = defenceType;
                data.IsCompareDice = Config.DiceType == EDiceType.CompareDice;
            }

            return data;
        }

        /// <summary>
        ///     获取施放着骰子检定属性
        /// </summary>
        /// <returns></returns>
        public DiceCheckElementData GetSelfDiceCheckElement()
        {
            // Returns null when no dice are needed or there is no self dice data.
            if (Config == null || !Config.NeedDice) return null;

            if (Config.DiceConfig != null && Config.DiceConfig.SelfDiceData != null)
            {
                return Config.DiceConfig.SelfDiceData;
            }

            return null;
        }

        /// <summary>
        /// 获取特殊伤害值
        /// </summary>
        /// <returns></returns>
        public DamageData GetDamageData()
        {
            DamageData data = null;
            // Config must be set; the result is null when the config defines no custom damage.
            if (Config.CustomDamage != null)
            {
                data = Config.CustomDamage;
            }
            return data;
        }

        /// <summary>
        ///     刷新当前生效的目标选取数据
        /// </summary>
        public void UpdateValidTargetSelectData(BattleRole source, List<BattleRole> sceneAddFilter = null)
        {
            // All outputs are reset first, so each early return below leaves a consistent empty
            // state.
            CurValidTargetSelectData = null;
            HaveTargetSelectFilter = false;
            if (TargetSelectCheckFilterRole != null)
            {
                TargetSelectCheckFilterRole.Clear();
            }
            else
            {
                TargetSelectCheckFilterRole = new List<BattleRole>();
            }

            if (Config == null) return;

            if (Config.TargetSelectDatas == null || Config.TargetSelectDatas.Count == 0) return;

            // Entries are tried in order and the first that qualifies wins; an entry without
            // checks wins at once, while entries with checks are skipped when source is null.
            for (var i = 0; i < Config.TargetSelectDatas.Count; i++)
            {
                var select = Config.TargetSelectDatas[i];
                if (select.Checks == null || select.Checks.Count == 0)
                {
                    CurValidTargetSelectData = select;
                    return;
                }

                if (source != null)
                {
                    // 如果有筛选条件,且施加者不为空,则检测
                    HaveTargetSelectFilter = true;
                    var reach = true;
                    
                    // Candidate pool: in battle, allies plus the current wave's enemies; outside
                    // battle, the hero team, the backup team and any extra scene roles.
                    var allTargets = new List<BattleRole>();
                    if (BattleHelper.IsInBattle)
                    {
                        allTargets.AddRange(BattleHelper.FightContent.Allies);
                        allTargets.AddRange(BattleHelper.FightContent.CurWaveEnemies);
                    }
                    else
                    {
                        allTargets.AddRange(BattleHelper.GetHeroTeamRoleList());
                        allTargets.AddRange(BattleHelper.GetHeroBackupTeamRoleList());
                        if (sceneAddFilter != null) allTargets.AddRange(sceneAddFilter);
                    }

                    List<BattleRole> filterResultRoles = new List<BattleRole>();
                    for (var j = 0; j < select.Checks.Count; j++)
                    {
                        var check = select.Checks[j];
                        // Scene roles are copied into each filter check before it is evaluated;
                        // when sceneAddFilter is null, the check keeps whatever roles it held
                        // before.
                        if (check is BattleSkillEvent.FilterCheck filter && sceneAddFilter != null)
                        {
                            filter.SceneAddFilter.Clear();
                            filter.SceneAddFilter.AddRange(sceneAddFilter);
                        }

                        // Every check must pass, and the first failure drops the entry. Results of
                        // passing role filters are appended without removing duplicates.
                        if (check.IsReach(source))
                        {
                            if (check is BattleSkillEvent.FilterCheck _filter)
                            {
                                if (_filter.FilterType ==
                                    BattleSkillEvent.FilterCheck.EFilterType.RoleFilter
                                    && _filter.RoleFilter != null)
                                {
                                    filterResultRoles.AddRange(_filter.RoleFilter.FilterResult);
                                }
                            }
                        }
                        else
                        {
                            reach = false;
                            break;
                        }
                    }

                    if (reach)
                    {
                        // If any role filter produced roles, they replace the pool; otherwise the
                        // whole pool becomes the filtered list.
                        if (filterResultRoles.Count > 0)
                        {
                            allTargets.Clear();
                            allTargets.AddRange(filterResultRoles);
                        }

                        TargetSelectCheckFilterRole.AddRange(allTargets);
                        CurValidTargetSelectData = select;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// 获取技能预言奖励或者惩罚骰子个数:
        /// 主要是针对没有效果条件和预言法术
        /// </summary>
        public int GetSkillPredictionRewardOrPunishDiceCount(EDiceValueType type, int id) {
            // Adds up the dice changes only from effects that have no effect checks; effects with
            // checks are left out, so the total is 0 when every effect has checks.
            var count = 0;
            if (Config != null && Config.MagicEffectList != null) {
                for (var i = 0; i < Config.MagicEffectList.Count; i++) {
                    var effect = Config.MagicEffectList[i];
                    if (effect.EffectChecks == null || effect.EffectChecks.Count == 0) {
                        //没有条件则处理
                        if (effect.EffectOption != null) {
                            for (var j = 0; j < effect.EffectOption.Count; j++) {
                                var option = effect.EffectOption[j];
                                if (option is BattleSkillEvent.RewardAndPunishDiceOption) {
                                    var result = (option as BattleSkillEvent.RewardAndPunishDiceOption)
                                        .GetDiceChangeCount(type, id);
                                    count += result;
                                }
                            }
                        }
                    }
                }
            }
            return count;
        }

        /// <summary>
        ///     清除某些设置数据
        /// </summary>
        public async Task Clear(BattleActiveBehaviorData data)
        {
            // Only forwards to TriggerClearSkillEffect.
            await TriggerClearSkillEffect(data);
        }

 

        /// <summary>
        ///     主动触发清除技能效果
        /// </summary>
        public async Task TriggerClearSkillEffect(BattleActiveBehaviorData data)
        {
            // MagicEffectList must be non-null here; OnClear runs for each non-null option in list
            // order, each awaited before the next.
            if (Config == null) return;

            // 清除所有效果选项
            for (var i = 0; i < Config.MagicEffectList.Count; i++)
            {
                var effect = Config.MagicEffectList[i];
                for (var j = 0; effect.EffectOption != null && j < effect.EffectOption.Count; j++)
                {
                    if (effect.EffectOption[j] != null)
                    {
                        await effect.EffectOption[j].OnClear(data);
                    }
                }
            }
        }

        /// <summary>
        /// 是否存在记录的key
        /// </summary>
        public bool HaveRecordKey()
        {
            // Treats a null list as empty, whereas AddRecordKey and RemoveRecordKey assume a list
            // exists.
            if (SourceKeyRecord == null) return false;
            return SourceKeyRecord.Count > 0;
        }

        /// <summary>
        /// 添加记录key
        /// </summary>
        public void AddRecordKey(string key)
        {
            // Adding a key that is already present does nothing, which keeps the list unique.
            if (!SourceKeyRecord.Contains(key))
            {
                SourceKeyRecord.Add(key);
            }
        }
        
        /// <summary>
        /// 移除记录key
        /// </summary>
        public void RemoveRecordKey(string key)
        {
            // A key that is absent is ignored.
            if (SourceKeyRecord.Contains(key))
            {
                SourceKeyRecord.Remove(key);
            }
        }
    }
}
