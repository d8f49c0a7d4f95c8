/*
 * Holds item effect options, each a subclass of ItemBaseOption that overrides the async Run hook
 * with the using item, the source and target roles and an optional triggering item. The public
 * fields are set in the Odin inspector, where LabelText, ShowIf and ValueDropdown control how they
 * appear. Several options read shared battle state through BattleHelper.FightContent and return
 * early when BattleHelper.IsInBattle is false. Two options that can run outside battle first await
 * BattleHelper.ChooseCheckRole and then read the picked role from UIMultipleDicePanel.ChooseRole.
 * Random picks all go through BattleHelper.RandomRange.
 */
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

namespace MOD
{
    [LabelText("战斗记录管理")]
    public class Item_BattleRecordOption : ItemBaseOption
    {
        [LabelText("添加记录")]
        public bool IsAddRecord = false;
        [LabelText("记录key")]
        public string Key;
        /// <summary>
        /// Count and Value are shown in the inspector only when IsAddRecord is set, because the
        /// remove branch uses Key alone.
        /// </summary>
        [ShowIf("@IsAddRecord", true)]
        public int Count;
        [ShowIf("@IsAddRecord", true)]
        public float Value;
        /// <summary>
        /// Does nothing outside battle. Otherwise it either adds a record under Key with Count and
        /// Value, or removes the record for Key.
        /// </summary>
        public override async Task Run(MOD_Dynamic_Item item, Game.BattleRole source, Game.BattleRole target, MOD_Dynamic_Item sourceItem = null)
        {
            if (!BattleHelper.IsInBattle)
            {
                return;
            }
            if (IsAddRecord)
            {
                BattleHelper.FightContent.AddBattleRecord(Key, Count, Value);
            }
            else 
            {
                BattleHelper.FightContent.RemoveBattleRecord(Key);
            }
        }
    }
    [LabelText("敌方AI重新选择目标")]
    public class Item_AIReselectTargetOption : ItemBaseOption
    {
        /// <summary>
        /// The side of the target decides which side re-aims. If the target is an ally, the current
        /// wave's enemies reselect. Otherwise the allies do. Does nothing outside battle or when
        /// target is null.
        /// </summary>
        public override async Task Run(MOD_Dynamic_Item item, Game.BattleRole source, Game.BattleRole target, MOD_Dynamic_Item sourceItem = null)
        {
            if (!BattleHelper.IsInBattle || target == null)
            {
                return;
            }

            if (target.IsAlly)
            {
                for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                {
                    var enemy = BattleHelper.FightContent.CurWaveEnemies[i];
                    // Only units still mid-action re-aim: able to act, with unfinished behaviour
                    // data that already has at least one target, and with an AI object to call.
                    if (!enemy.IsUnableAct
                        && enemy.CurrentBehaviourData != null
                        && !enemy.CurrentBehaviourData.ActionFinish
                        && enemy.CurrentBehaviourData.TargetCount > 0
                        && enemy.Data != null
                        && enemy.Data.AI != null)
                    {
                        enemy.Data.AI.ReselectTarget();
                    }
                }
            }
            else
            {
                for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                {
                    var ally = BattleHelper.FightContent.Allies[i];
                    // Allies also need ConfigData with CanControlInBattle false, so units under
                    // player control are never re-aimed by this option.
                    if (!ally.IsUnableAct
                        && ally.CurrentBehaviourData != null
                        && !ally.CurrentBehaviourData.ActionFinish
                        && ally.CurrentBehaviourData.TargetCount > 0
                        && ally.Data != null
                        && ally.Data.AI != null
                        && ally.Data.ConfigData != null
                        && !ally.Data.ConfigData.CanControlInBattle)
                    {
                        ally.Data.AI.ReselectTarget();
                    }
                }
            }
        }
    }
    [LabelText("激活疯狂特质")]
    public class WakeCrazyTraitOption : ItemBaseOption
    {
        [LabelText("激活数量")]
        public int Count = 1;
        /// <summary>
        /// Wakes up to Count distinct sleeping crazy traits, chosen at random. This option does not
        /// check IsInBattle. With Count 3 and only two sleeping traits, both wake and the third
        /// pass finds an empty list and does nothing. A Count of zero or less wakes nothing.
        /// </summary>
        public override async Task Run(MOD_Dynamic_Item item, Game.BattleRole source, Game.BattleRole target, MOD_Dynamic_Item sourceItem = null)
        {
            if (target != null && target.Data != null && target.Data.Traits != null)
            {
                var crazyTraits = target.Data.Traits.Where(o => o.IsCrazyTrait).ToList();
                var sleepyTraits = crazyTraits.Where(o => o.CurrentState == ETraitState.Sleepy).ToList();
                if (Count > 0)
                {
                    for (int i = 0; i < Count; i++)
                    {
                        if (sleepyTraits.Count > 0)
                        {
                            int randomIndex = BattleHelper.RandomRange(0, sleepyTraits.Count);
                            await sleepyTraits[randomIndex].AwakeTrait();
                            // Removing the woken trait keeps later passes from picking it again,
                            // and it keeps randomIndex inside the shrinking list.
                            sleepyTraits.RemoveAt(randomIndex);
                        }
                    }
                }
            }
        }
    }
    [LabelText("沉睡激活疯狂特质")]
    public class Item_WakeOrSleepCrazyTraitOption : ItemBaseOption
    {
        [LabelText("随机")]
        public bool IsRandom = false;
        [ShowIf("@!IsRandom", true)]
        [LabelText("特质id")]
        [ValueDropdown("@MODHelper.EditorTraitIdList")]
        public int TraitId = 0;
        [LabelText("沉睡")]
        public bool IsSleep = false;
        [LabelText("成功后回调")]
        public ItemBaseOption Opt = new ItemBaseOption();
        /// <summary>
        /// Outside battle, the role is picked through the dice panel, but only when the hero team
        /// has more than one member. With a single member, the passed target is used unchanged.
        /// </summary>
        public override async Task Run(MOD_Dynamic_Item item, Game.BattleRole source, Game.BattleRole target, MOD_Dynamic_Item sourceItem = null)
        {
            Game.BattleRole battleRole = target;
            if (!BattleHelper.IsInBattle)
            {
                if (BattleHelper.GetHeroTeamRoleList().Count > 1)
                {
                    await BattleHelper.ChooseCheckRole("选择目标角色", false);
                    battleRole = PrefabSingleton<UIMultipleDicePanel>.Instance.ChooseRole;
                }
            }
            if (battleRole != null)
            {
                var roleData = battleRole.Data;
                if (roleData != null && roleData.Traits.Count > 0)
                {
                    List<MOD_Dynamic_Trait> crazyTraits = new List<MOD_Dynamic_Trait>();
                    // IsSleep selects which pool to search: sleeping crazy traits when waking,
                    // awake ones when putting a trait to sleep.
                    if (!IsSleep)
                    {
                        crazyTraits = roleData.Traits.Where(o => o.IsCrazyTrait && o.CurrentState == ETraitState.Sleepy).ToList();
                    }
                    else
                    {
                        crazyTraits = roleData.Traits.Where(o => o.IsCrazyTrait && o.CurrentState == ETraitState.Wake).ToList();
                    }

                    if (crazyTraits.Count > 0)
                    {
                        MOD_Dynamic_Trait trait = null;
                        if (!IsRandom)
                        {
                            // When a fixed TraitId is not in the pool, for example because it is
                            // already in the requested state, trait stays null and nothing
                            // happens.
                            trait = crazyTraits.Find(o => o.Id == TraitId && o.IsCrazyTrait);
                        }
                        else
                        {
                            trait = crazyTraits[BattleHelper.RandomRange(0, crazyTraits.Count)];
                        }
                        if (trait != null)
                        {
                            if (!IsSleep)
                            {
                                await trait.AwakeTrait();
                            }
                            else
                            {
                                await trait.SleepTrait();
                                // The callback runs only after a successful sleep, never after a
                                // wake, and it is entered with the source as its sole target.
                                if (Opt != null)
                                {
                                    await Opt.Enter(item, null, source, new List<Game.BattleRole>() { source });
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    [LabelText("燃烧宝石使用效果")]
    public class Item_BurningGemstoneEffet : ItemBaseOption
    {
        [LabelText("忽略BUFF列表")]
        [ValueDropdown("@MODHelper.EditorConfigBuffList")]
        public List<int> BuffList = new List<int>();
        [LabelText("扣除的san值")]
        public int ReduceSanValue;
        /// <summary>
        /// Needs a source even though the effect lands on triggerRole. Outside battle, the player
        /// always picks the role, whatever the hero team size.
        /// </summary>
        public override async Task Run(MOD_Dynamic_Item item, Game.BattleRole source, Game.BattleRole target, MOD_Dynamic_Item sourceItem = null)
        {
            if (source == null)
            {
                return;
            }
            Game.BattleRole triggerRole = target;
            if (!BattleHelper.IsInBattle)
            {
                await BattleHelper.ChooseCheckRole("选择目标角色", false);
                triggerRole = PrefabSingleton<UIMultipleDicePanel>.Instance.ChooseRole;
            }
            if (triggerRole != null)
            {
                // Matches negative buffs whose config id is not in the ignore list.
                List<BuffData> buffs = triggerRole.Data.BuffList.FindAll(o => o != null && o.Config != null && o.Config != null && o.Config.BuffEffectType == EBuffEffectType.Negative && !BuffList.Contains(o.Config.Id));
                if (buffs.Count > 0)
                {
                    for (int i = 0;i < buffs.Count;i++)
                    {
                        await buffs[i].RemoveBuff(triggerRole);
                    }
                    // Each buff is removed and awaited in turn before the panel refresh and the
                    // sanity cost, so the cost counts every buff that was removed.
                    PrefabSingleton<UITeammateInfoPanel>.Instance.UpdatePanelOnTeamRoleChange(0);
                    ChangeAttrData changeAttr = new ChangeAttrData();
                    // The sanity cost scales with the buffs cleared. For example, 3 buffs with
                    // ReduceSanValue 5 give -15, passed as a string to ChangeAttr on CurrentSan.
                    int value = buffs.Count * ReduceSanValue * -1;
                    changeAttr.RoleExAttr = new RoleParamVariableData<ERoleExtraAttribute>();
                    changeAttr.RoleExAttr.Value = value.ToString();
                    changeAttr.RoleExAttr.Type = ERoleExtraAttribute.CurrentSan;
                    await triggerRole.Data.ChangeAttr(true, changeAttr);
                }
            }
        }
    }
    [LabelText("燃烧宝石投掷效果")]
    public class Item_BurningGemstoneThrowEffet : ItemBaseOption
    {
        [LabelText("BUFF列表")]
        [ValueDropdown("@MODHelper.EditorConfigBuffList")]
        public List<int> BuffList = new List<int>();
        [LabelText("伤害值")]
        public string DamgeValue;
        [LabelText("伤害加值")]
        public int AddDamgeValue;
        /// <summary>
        /// Applies the configured buffs to the target, then deals magic damage that grows with the
        /// target's negative buffs.
        /// </summary>
        public override async Task Run(MOD_Dynamic_Item item, Game.BattleRole source, Game.BattleRole target, MOD_Dynamic_Item sourceItem = null)
        {
            if (source == null || target == null)
            {
                return;
            }
            for (int i = 0;i < BuffList.Count;i++)
            {
                await BuffHelper.AddBuff(target, source, BuffList[i]);
            }
            DamageData damageData = new DamageData();
            damageData.Value = DamgeValue;
            damageData.DamageType = Game.SkillData.EDamageType.Magic;
            damageData.AttackType = Game.SkillData.EAttackEffectType.NoDodgingAndStrikeBack;

            // The buffs are counted after BuffList has been applied, so any configured buff that
            // is negative also raises the bonus.
            List<BuffData> buffs = target.Data.BuffList.FindAll(o => o != null && o.Config != null && o.Config != null && o.Config.BuffEffectType == EBuffEffectType.Negative);
            if (buffs.Count > 0)
            {
                int extraValue = buffs.Count * AddDamgeValue;
                // The damage value is a string expression. For example, DamgeValue "10" with 2
                // negative buffs and AddDamgeValue 3 becomes "10+6". With no negative buffs, it
                // stays DamgeValue.
                damageData.Value = DamgeValue + "+" + extraValue.ToString();
            }

            await damageData.Play(source, target, new EventModifier(async () => {
                BattleSkillEffectLogData battleSkillEffectLogData = null;
                // A log entry is created only in battle when a recorder exists. Otherwise OnHit
                // receives null log data.
                if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null)
                {
                    battleSkillEffectLogData = new BattleSkillEffectLogData()
                    {
                        LogType = EBattleLogType.BattleSkill,
                        EffectType = EBattleLogEffectType.Damage,
                    };
                }
                DamageSourceRecord damageSource = new DamageSourceRecord()
                {
                    Source = source,
                };
                DamageAdditionalData damageAdditionalData = new DamageAdditionalData();
                // The final damage is computed inside the modifier callback that Play receives,
                // and then handed to the target's OnHit with the source recorded as the damage
                // source.
                int realDamage = BattleHelper.CalculationDamage(damageData, source, target, damageAdditionalData);
                await target.OnHit(source, realDamage, damageData, damageAdditionalData,
                    damageSource, battleSkillEffectLogData);
            }));
        }
    }
    [LabelText("扳手效果")]
    public class Item_WrenchEffectOption : ItemBaseOption
    {
        [LabelText("变化值")]
        public int ChangeValue;
        [LabelText("最大层数限制")]
        public int MaxLayer;
        /// <summary>
        /// Gives a random other chargeable equip or weapon of the source more charge.
        /// </summary>
        public override async Task Run(MOD_Dynamic_Item item, Game.BattleRole source, Game.BattleRole target, MOD_Dynamic_Item sourceItem = null)
        {
            if (source == null)
            {
                return;
            }
            List<MOD_Dynamic_Item> items = new List<MOD_Dynamic_Item>();
            items.AddRange(source.Data.Equips.FindAll(o => o != null && o.IsShowCharge));
            items.AddRange(source.Data.Weapons.FindAll(o => o != null && o.IsShowCharge));
            // The using item and the triggering item are excluded, so the effect never charges
            // itself or what fired it.
            if (items.Contains(item))
            {
                items.Remove(item);
            }
            if (sourceItem != null && items.Contains(sourceItem))
            {
                items.Remove(sourceItem);
            }
            if (items.Count == 0)
            {
                return;
            }
            int index = BattleHelper.RandomRange(0, items.Count);
            var randomItem = items[index];
            // The cap is checked before adding, not after. For example, Charge 4, MaxLayer 5 and
            // ChangeValue 3 set the charge to 7. An item already at MaxLayer is left unchanged.
            if (randomItem != null && randomItem.IsShowCharge && randomItem.Charge < MaxLayer)
            {
                await randomItem.SetCharge(source, randomItem.Charge + ChangeValue);
            }
        }
    }
    [LabelText("触发使用者的信念特质效果")]
    public class TriggerRoleConceptTraitEffect : ItemBaseOption
    {
        /// <summary>
        /// Calls TriggerConceptTraitEffect(true) on every trait of the source in list order,
        /// awaiting each one before the next. Which traits react depends on that method.
        /// </summary>
        public override async Task Run(MOD_Dynamic_Item item, Game.BattleRole source, Game.BattleRole target, MOD_Dynamic_Item sourceItem = null)
        {
            if (source == null)
            {
                return;
            }
            if (source.Data != null && source.Data.Traits != null)
            {
                for (int i = 0; i < source.Data.Traits.Count; i++)
                {
                    await source.Data.Traits[i].TriggerConceptTraitEffect(true);
                }
            }
        }
    }
}
