/*
 * Extension methods on BattleRole that add and remove buffs and answer immunity and
 * damage-reduction queries from the role's Data. AddBuff filters out immune or blocked ids, then
 * either resolves an existing instance by its overlay type or creates a new one from BuffFactory.
 * RemoveBuff takes an instance away. Both then send notifications in a fixed order: the game event
 * manager, the role's own buff triggers, career focus effects on the role, then every other living
 * ally and current-wave enemy. Immunity state is registered per source key, so separate sources
 * switch their contributions on and off independently.
 */
using System;
using System.Collections.Generic;
using Game;
using MOD;
using UnityEngine;
using DG.Tweening;
using System.Threading.Tasks;
using System.Linq;

public static class BuffHelper
{
    public static async Task AddBuff(this BattleRole unit, BattleRole source, int id, bool showChangeTip = true, object[] param = null)
    {
        // IsSingleBuff is reset on every call, so it ends true only when this call hits a
        // Single-overlay buff that the unit already holds.
        if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null)
        {
            BattleHelper.FightContent.LogRecorder.IsSingleBuff = false;
        }

        if (unit == null)
        {
            Debug.LogError("[Error]BattleRole为空");
            return;
        }

        if (unit.Data == null)
        {
            return;
        }

        // 免疫效果
        if (HaveImmunizationBuff(unit, id))
        {
            return;
        }
        
        // A listed id is dropped entirely, not just kept from stacking, even when the unit does
        // not hold it yet.
        if (unit.Data != null && unit.Data.DisableOverlayBuffData != null && unit.Data.DisableOverlayBuffData.DisableOverlayBuffs.Contains(id))
        {
            // 记录下buff层数上不会叠加的列表  有状态层数有上限，但是有了封印后就没有
            GameHelper.MyDebug("有无法叠加层数的buff:" + id);
            return;
        }

        bool canAddBuff = true;
        int buffLayer = 0;
        BuffData oldBuffData = null;
        if (unit.Data != null && unit.Data.BuffList != null)
        {
            // Only the first held instance with this id decides the overlay handling.
            oldBuffData = unit.Data.BuffList.Find(o => o.Id == id);
        }
        // An existing buff on a dead unit that is cleared on death counts as absent, so the else
        // branch treats the call as a fresh add.
        if (oldBuffData != null && oldBuffData.Config != null && !(unit.IsDeath && oldBuffData.Config.IsDeathClear))
        {
            switch (oldBuffData.Config.OverlayType)
            {
                // 当前存在的buff不会被新加buff取代
                case EBuffOverlyingType.OverlyLayer:
                    // Stacking adds the configured LayerCount to the held instance; canAddBuff
                    // becomes false, so the notifications below are skipped, while the interaction
                    // check at the end still runs.
                    int layerCount = oldBuffData.Config.LayerCount.GetValue();
                    canAddBuff = false;
                    await oldBuffData.ChangeLayer(unit, layerCount, false);
                    break;
                // 当前存在的buff会被新加buff取代
                case EBuffOverlyingType.Replace:
                    // Removal goes through RemoveBuff, so its removal notifications fire before
                    // the fresh instance is added and the add notifications follow.
                    await unit.RemoveBuff( id);
                    BuffData data = Singleton<ResManager>.Instance.BuffFactory.GetData(id);
                    if (data != null)
                    {
                        await data.AddBuff(unit, source, param);
                        buffLayer = data.CurLayer;
                    }
                    break;
                // 当前存在的buff与新加buff叠加
                case EBuffOverlyingType.Multiple:
                    BuffData newInstance = Singleton<ResManager>.Instance.BuffFactory.GetData(id);
                    if (newInstance != null)
                    {
                        await newInstance.AddBuff(unit, source, param);
                        buffLayer = newInstance.CurLayer;
                    }
                    break;
                // 不可叠加
                case EBuffOverlyingType.Single:
                    // Single returns at once: nothing is added, no notifications fire and the
                    // interaction check is skipped; only IsSingleBuff reports the refusal.
                    if (BattleHelper.IsInBattle && BattleHelper.FightContent != null && BattleHelper.FightContent.LogRecorder != null)
                    {
                        BattleHelper.FightContent.LogRecorder.IsSingleBuff = true;
                    }
                    canAddBuff = false;
                    return;
            }
        }
        else
        {
            BuffData data = Singleton<ResManager>.Instance.BuffFactory.GetData(id);
            if (data != null && data.Config != null)
            {
                // A fresh buff is refused on a dead unit when its config clears on death, except
                // the first-aid buff id, which is added anyway. Example: a dead unit receiving any
                // other death-cleared buff gets nothing and no notifications.
                if (!(unit.IsDeath && data.Config.IsDeathClear) || data.Id == GameConstants.FIRST_AID_BUFF_ID)
                {
                    await data.AddBuff(unit, source, param);
                    buffLayer = data.CurLayer;
                }
                else
                {
                    canAddBuff = false;
                }
            }
            else
            {
                canAddBuff = false;
                Debug.LogError("BuffData数据为空，buffID： " + id);
            }
        }
        
        if (canAddBuff)
        {
            // Notification order: the game event with the resulting layer count, the unit's
            // BuffChanged triggers, the source's CauseAddBuff triggers when a source is given,
            // then career focus effects on the unit, on each other living ally and on each other
            // living current-wave enemy. Each step is awaited before the next.
            await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_Role.BuffChange, unit, true, id, false, buffLayer, showChangeTip);
            await unit.TriggerBuffs(EBuffTriggerType.BuffChanged, id, true);
            if (source != null)
            {
                await source.TriggerBuffs(EBuffTriggerType.CauseAddBuff, unit, id);
            }
            await CareerHelper.TriggerCareerFocusSkillEffect(unit, ECareerEffectTrigger.SelfBuffChanged, unit, id, true, false, 0);
            
            if (BattleHelper.IsInBattle)
            {
                for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                {
                    BattleRole ally = BattleHelper.FightContent.Allies[i];
                    if (unit != ally && !ally.IsDeath)
                    {
                        await CareerHelper.TriggerCareerFocusSkillEffect(ally, ECareerEffectTrigger.OtherBuffChangedInBattle, unit, id, true, false, 0);
                    }
                }
                
                for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                {
                    BattleNpcRole npc = BattleHelper.FightContent.CurWaveEnemies[i];
                    if (unit != npc && !npc.IsDeath)
                    {
                        await CareerHelper.TriggerCareerFocusSkillEffect(npc, ECareerEffectTrigger.OtherBuffChangedInBattle, unit, id, true, false, 0);
                    }
                }
            }
        }
        
        // Runs even when nothing was added. The interaction effect fires only when the added id is
        // in the interaction list and the unit holds it; other ids in the list are checked but
        // never act.
        List<int> interactionList = BattleHelper.GetBuffInteractionList();
        if (interactionList.Count > 0)
        {
            for (int i = 0; i < interactionList.Count; i++)
            {
                int otherBuffId = interactionList[i];
                if (unit.HaveBuff(otherBuffId))
                {
                    if (otherBuffId == id)
                    {
                        await BattleHelper.TriggerDamageAttrInteractionEffect(unit, unit, new DamageAttrInteractionInfoElement()
                        {
                            InteractionType = EInteractionType.Buff,
                            BuffId = otherBuffId
                        });
                    }
                }
            }
        }
    }

    public static async Task RemoveBuff(this BattleRole unit, int id, bool showChangeTip = true, BuffData data = null)
    {
        // Removes the instance passed as data, or else the first held instance with the id; with
        // neither found it does nothing, which includes a null unit, since GetBuff returns null
        // for it. Passing data lets callers remove one specific instance when the id alone could
        // pick another.
        BuffData buff = unit.GetBuff(id);
        if (data != null)
        {
            buff = data;
        }

        if (buff != null)
        {
            await buff.RemoveBuff(unit);

            // 如果移除的是永久骨折buff，则也要移除临时骨折的buff
            if (id == GameConstants.FRACTURE_BUFF_ID)
            {
                await unit.RemoveBuff(GameConstants.TEMP_FRACTURE_BUFF_ID);
            }
            
            // The layer reported is read after buff.RemoveBuff has run. The notifications mirror
            // AddBuff except that no source is notified.
            await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_Role.BuffChange, unit, false, id, false, buff.CurLayer, showChangeTip);
            await unit.TriggerBuffs(EBuffTriggerType.BuffChanged, id, false);
            await CareerHelper.TriggerCareerFocusSkillEffect(unit, ECareerEffectTrigger.SelfBuffChanged, unit, id, false, false, 0);
            if (BattleHelper.IsInBattle)
            {
                for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                {
                    BattleRole ally = BattleHelper.FightContent.Allies[i];
                    if (unit != ally && !ally.IsDeath)
                    {
                        await CareerHelper.TriggerCareerFocusSkillEffect(ally, ECareerEffectTrigger.OtherBuffChangedInBattle, unit, id, false, false, 0);
                    }
                }
                
                for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                {
                    BattleNpcRole npc = BattleHelper.FightContent.CurWaveEnemies[i];
                    if (unit != npc && !npc.IsDeath)
                    {
                        await CareerHelper.TriggerCareerFocusSkillEffect(npc, ECareerEffectTrigger.OtherBuffChangedInBattle, unit, id, false, false, 0);
                    }
                }
            }
        }
    }

    public static bool HaveBuff(this BattleRole unit, int id)
    {
        if (unit != null && unit.Data != null && unit.Data.BuffList != null)
        {
            BuffData data = unit.Data.BuffList.Find(o => o.Id == id);
            return data != null;
        }

        return false;
    }

    /// <summary>
    /// 检查是否存在某类效果的buff
    /// </summary>
    /// <param name="unit"></param>
    /// <param name="buffType"></param>
    /// <returns></returns>
    public static bool HaveBuff(this BattleRole unit, EBuffEffectType buffType)
    {
        if (unit != null && unit.Data != null && unit.Data.BuffList != null)
        {
            // True when any held buff's config has this effect type; the first match ends the
            // search.
            BuffData data = unit.Data.BuffList.Find(o => o.Config.BuffEffectType == buffType);
            return data != null;
        }

        return false;
    }

    public static BuffData GetBuff(this BattleRole unit, int id)
    {
        if (unit == null || unit.Data == null)
        {
            return null;
        }

        BuffData data = unit.Data.BuffList.Find(o => o.Id == id);

        if (data != null)
        {
            return data;
        }

        return null;
    }

    /// <summary>
    /// 激活免疫buff
    /// </summary>
    public static async Task ActiveImmunizationBuff(this BattleRole unit, string sourceKey, ImmunBuffData data)
    {
        if (data == null)
        {
            return;
        }

        // Immune ids come from a category query when BuffType or BuffEffectType is set, and from
        // the explicit BuffList only when both are None. An empty query result leaves the list
        // empty.
        List<int> buffs = new List<int>();
        if (data.BuffType != EBuffType.None || data.BuffEffectType != EBuffEffectType.None)
        {
            List<BuffTableData> list = Singleton<ResManager>.Instance.BuffFactory.GetBuffConfigs(data.BuffType, data.BuffEffectType);
            if (list.Count > 0)
            {
                buffs = list.Select(o => o.Id).ToList();
            }
        }
        else
        {
            buffs.AddRange(data.BuffList);
        }
        
        if (unit != null && unit.Data != null && unit.Data.ImmuneBuffData != null)
        {
            // Opening registers the ids under sourceKey and then removes each held buff whose id
            // is in ImmuneBuffData.Buffs, so immunity also strips buffs the unit already has, not
            // only later adds.
            if (data.IsOpen)
            {
                unit.Data.ImmuneBuffData.Add(sourceKey, buffs);
                for (int i = 0; i < unit.Data.ImmuneBuffData.Buffs.Count; i++)
                {
                    if (unit.HaveBuff(unit.Data.ImmuneBuffData.Buffs[i]))
                    {
                        await unit.RemoveBuff((unit.Data.ImmuneBuffData.Buffs[i]), true);
                    }
                }
            }
            else
            {
                // Closing removes only this source's entry; buffs stripped on opening are not
                // restored.
                unit.Data.ImmuneBuffData.Remove(sourceKey);
            }
        }

        if (buffs != null && unit != null && unit.Data != null)
        {
            // If the ids include any of the three SAN buff ids, on open or close, the role
            // recomputes its SAN buff state.
            if (buffs.Contains(GameConstants.SAN_FULL_BUFF_ID) || buffs.Contains(GameConstants.SAN_WEAK_BUFF_ID) ||
                     buffs.Contains(GameConstants.SAN_COLLAPSE_BUFF_ID))
            {
                unit.Data.UpdataSanBuffState();
            }
        }
    }

    /// <summary>
    /// 是否免疫buff
    /// </summary>
    /// <param name="unit"></param>
    /// <param name="id"></param>
    /// <returns></returns>
    public static bool HaveImmunizationBuff(this BattleRole unit, int id)
    {
        if (unit == null)
        {
            Debug.LogError("[Error]BattleRole为空");
            return false;
        }

        if (unit.Data == null || unit.Data.ImmuneBuffData == null)
        {
            return false;
        }

        // AddBuff consults this before anything else, so an id in this list is never added.
        return unit.Data.ImmuneBuffData.Buffs.Contains(id);
    }

    /// <summary>
    /// 激活免疫伤害类型
    /// </summary>
    public static void ActiveImmunizationDamageType(this BattleRole unit, string sourceKey, ImmunDamageData data)
    {
        // Entries are keyed by sourceKey, so each source adds and withdraws only its own damage
        // immunity. Unlike the query methods, this needs unit and Data to be set.
        if (data.IsOpen)
        {
            unit.Data.ImmuneDamageData.Add(sourceKey, data);
        }
        else
        {
            unit.Data.ImmuneDamageData.Remove(sourceKey);
        }
    }

    /// <summary>
    /// 激活免疫切换时的消耗
    /// </summary>
    /// <param name="unit"></param>
    /// <param name="sourceKey"></param>
    /// <param name="data"></param>
    public static void ActiveSwitchCost(this BattleRole unit, string sourceKey, SwitchCostData data)
    {
        // Uses the same per-source keying as damage immunity, for the switch-cost data that
        // HaveSwitchCostType reads back.
        if (!data.IsOpen)
        {
            unit.Data.SwitchCostData.Remove(sourceKey);
        }
        else
        {
            unit.Data.SwitchCostData.Add(sourceKey, data);
        }
    }

    /// <summary>
    /// 是否免疫伤害类型
    /// </summary>
    /// <param name="unit"></param>
    /// <param name="type"></param>
    /// <param name="attacker"></param>
    /// <returns></returns>
    public static bool HaveImmunizationDamageType(this BattleRole unit, Game.SkillData.EDamageType type, BattleRole attacker)
    {
        if (unit == null)
        {
            Debug.LogError("[Error]BattleRole为空");
            return false;
        }

        // Holding the weak buff switches off type immunity here, and also max-damage and fall
        // immunity, but not the range or reduction calculations below.
        if (unit.HaveBuff(GameConstants.WEAK_BUFF_ID))
        {
            Debug.LogError("有虚弱buff，免疫失效");
            return false;
        }

        if (unit.Data == null || unit.Data.ImmuneDamageData == null)
        {
            return false;
        }

        ImmuneDamageTypesData.ImmuneDamageElementData data = unit.Data.ImmuneDamageData.ImmuDamageElements.Find(o => o.DamageType == type);

        if (data != null)
        {
            // An OnlyImmuEnemyDamage entry protects only against an attacker on the other side; a
            // null attacker or an ally gets no immunity. Only the first entry for the damage type
            // is consulted.
            if (data.OnlyImmuEnemyDamage)
            {
                if (attacker != null && unit.IsAlly != attacker.IsAlly)
                {
                    return true;
                }

                return false;
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// 是否免疫该伤害值伤害
    /// </summary>
    /// <param name="unit"></param>
    /// <param name="damage"></param>
    /// <returns></returns>
    public static bool ImmunRangeCheck(this BattleRole unit, int damage)
    {
        if (unit == null)
        {
            Debug.LogError("[Error]BattleRole为空");
            return false;
        }

        if (unit.Data == null || unit.Data.ImmuneDamageData == null)
        {
            return false;
        }

        // RangeLimit gates the check, then the first record marked IsRangeLimit decides. Example:
        // MaxRangeValue 5 makes damage 5 immune but damage 6 not.
        if (!unit.Data.ImmuneDamageData.RangeLimit)
        {
            return false;
        }

        ImmuneDamageTypesData.ImmuneDamageTypesRecord data = unit.Data.ImmuneDamageData.Records.Find(o => o.IsRangeLimit);

        if (data != null)
        {
            if (data.MaxRangeValue >= damage)
            {
                return true;
            }
        }

        return false;
    }

    public static int CalculateRangeResult(this BattleRole unit, int damage)
    {
        if (unit == null)
        {
            Debug.LogError("[Error]BattleRole为空");
            return damage;
        }

        if (unit.Data == null || unit.Data.ImmuneDamageData == null)
        {
            return damage;
        }

        if (!unit.Data.ImmuneDamageData.RangeLimit)
        {
            return damage;
        }

        // Uses the same test as ImmunRangeCheck, but a hit within range is replaced by
        // RangeResult. Example: MaxRangeValue 5 and RangeResult 1 turn damage 4 into 1 and leave
        // damage 6 as 6.
        ImmuneDamageTypesData.ImmuneDamageTypesRecord data = unit.Data.ImmuneDamageData.Records.Find(o => o.IsRangeLimit);

        if (data != null)
        {
            if (data.MaxRangeValue >= damage)
            {
                return data.RangeResult;
            }
        }

        return damage;
    }

    public static bool HaveSwitchCostType(this BattleRole unit, ESwitchCostType type)
    {
        // Reads the switch types registered through ActiveSwitchCost; unit and Data must be
        // non-null.
        return unit.Data.SwitchCostData.SwitchTypes.Contains(type);
    }

    public static bool ImmunMaxDamageCheck(this BattleRole unit)
    {
        if (unit == null)
        {
            Debug.LogError("[Error]BattleRole为空");
            return false;
        }

        if (unit.HaveBuff(GameConstants.WEAK_BUFF_ID))
        {
            Debug.LogError("有虚弱buff，免疫失效");
            return false;
        }
        
        if (unit.Data == null || unit.Data.ImmuneDamageData == null)
        {
            return false;
        }

        return unit.Data.ImmuneDamageData.ImmuneMaxDamage;
    }

    /// <summary>
    /// 是否免疫掉落
    /// </summary>
    /// <param name="unit"></param>
    /// <returns></returns>
    public static bool ImmuneFallCheck(this BattleRole unit)
    {
        if (unit == null)
        {
            Debug.LogError("[Error]BattleRole为空");
            return false;
        }

        if (unit.HaveBuff(GameConstants.WEAK_BUFF_ID))
        {
            Debug.LogError("有虚弱buff，免疫失效");
            return false;
        }
        
        if (unit.Data == null || unit.Data.ImmuneDamageData == null)
        {
            return false;
        }

        return unit.Data.ImmuneDamageData.ImmuneFall;
    }

    public static int CalculateReducDamage(this BattleRole unit, Game.SkillData.EDamageType damageType, int damage, DamageAdditionalData addData = null)
    {
        if (unit == null)
        {
            Debug.LogError("[Error]BattleRole为空");
            return damage;
        }

        if (unit.Data == null || unit.Data.ImmuneDamageData == null)
        {
            return damage;
        }
        
        if (unit.Data.ImmuneDamageData.ReduceTypes == null)
        {
            return damage;
        }

        // maxDamage caps every step, so the result stays between zero and the original damage even
        // if a ReduceValue is negative.
        int maxDamage = damage;
        unit.Data.ImmuneDamageData.ReduceTypes.ForEach(o =>
        {
            if (o.Type == damageType)
            {
                bool isValid = false;
                if (addData != null)
                {
                    // With addData given, an entry tied to an attack add-effect applies only when
                    // the attack's AddEffectTypes list exists and lacks that effect; entries with
                    // None always apply. Without addData, every entry of the damage type applies.
                    if (o.AddEffectType == EBattleAttackAddEffectType.None || (addData.AddEffectTypes != null && !addData.AddEffectTypes.Contains(o.AddEffectType)))
                    {
                        isValid = true;
                    }
                }
                else
                {
                    isValid = true;
                }

                if (isValid)
                {
                    // Reductions accumulate in list order. Example: damage 10 with two matching
                    // entries of 3 and 9 goes 10, then 7, then -2 clamped to 0.
                    damage = Mathf.Clamp(damage -= o.ReduceValue, 0, maxDamage);
                }
            }
        });
        
        return damage;
    }

    public static int CalculateReducRoleDamage(this BattleRole unit, ERoleType roleType, int damage)
    {
        if (unit == null)
        {
            Debug.LogError("[Error]BattleRole为空");
            return damage;
        }

        if (unit.Data == null || unit.Data.ImmuneDamageData == null)
        {
            return damage;
        }
        
        if (unit.Data.ImmuneDamageData.ReduceRoleTypes == null)
        {
            return damage;
        }

        // Uses the same clamped accumulation as CalculateReducDamage, with entries chosen by
        // roleType and no add-effect filter.
        int maxDamage = damage;
        unit.Data.ImmuneDamageData.ReduceRoleTypes.ForEach(o =>
        {
            if (o.Type == roleType)
            {
                damage = Mathf.Clamp(damage -= o.ReduceValue, 0, maxDamage);
            }
        });

        return damage;
    }

    public static async Task ClearBuffAfterDeath(this BattleRole unit)
    {
        if (unit == null || unit.Data == null || unit.Data.BuffList == null)
        {
            return;
        }

        // The buffs are collected first, so the removal loop does not walk BuffList while removals
        // run.
        List<BuffData> toRemoveBuffs = new List<BuffData>();
        for (int i = 0; i < unit.Data.BuffList.Count; i++)
        {
            BuffData data = unit.Data.BuffList[i];
            if (data.Config != null && data.Config.IsDeathClear)
            {
                toRemoveBuffs.Add(data);
            }
        }

        if (toRemoveBuffs.Count > 0)
        {
            for (int i = 0; i < toRemoveBuffs.Count; i++)
            {
                BuffData data = toRemoveBuffs[i];
                // Passing the instance removes exactly this entry, even if another instance shares
                // its id; change tips are suppressed.
                await unit.RemoveBuff(data.Id, false, data);
            }
            toRemoveBuffs.Clear();
        }
    }
    public static async Task ClearAllBuff(this BattleRole unit)
    {
        if (unit == null || unit.Data == null)
        {
            return;
        }

        // Uses the same snapshot-then-remove pattern as ClearBuffAfterDeath over every buff,
        // whatever its death-clear setting; this one needs a non-null BuffList.
        List<BuffData> toRemoveBuffs = new List<BuffData>();
        for (int i = 0; i < unit.Data.BuffList.Count; i++)
        {
            BuffData data = unit.Data.BuffList[i];
            toRemoveBuffs.Add(data);
        }

        if (toRemoveBuffs.Count > 0)
        {
            for (int i = 0; i < toRemoveBuffs.Count; i++)
            {
                BuffData data = toRemoveBuffs[i];
                await unit.RemoveBuff(data.Id, false, data);
            }
            toRemoveBuffs.Clear();
        }
    }
}
