/*
 * Applies one attribute-change record to a role, either adding its contribution under a source key
 * or, when IsAdd is false, removing whatever that key contributed. The record can hold several
 * parts at once, and they are applied in a fixed order: skill, base attribute, extra attribute
 * (HP, SAN, MP, currencies and similar), system attribute, then extra dice. Each part reads the
 * old value, changes the stored data, then compares old with new to append an entry to changeInfo.
 * Along the way it may fire buffs, traits, game events or hit and heal animations. Removal only
 * undoes an earlier add if the record is tracked and the same sourceKey is passed both times. Any
 * exception is logged and swallowed, so parts applied before the failure stay applied.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DG.Tweening;
using Newtonsoft.Json.Linq;
using SkillType = GamePlayEvent.EExploreSkill;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Rendering;
using Random = UnityEngine.Random;

/// <summary>
/// 角色数据
/// </summary>
public partial class RoleData : MOD_ES3Data
{
    // 修改属性
    public async Task UpdateAttributeByExDice(MOD.ChangeAttrData attrData, bool IsAdd, bool showChangeInfo, string sourceKey, ChangeInfoData changeInfo, bool playAnim = true)
    {
        // A null record makes the call a no-op: nothing changes, no change info is written and no
        // buffs fire.
        if (attrData == null)
            return;
        // Untracked records all share one key, so their contributions are not kept apart by
        // source, and a later removal cannot target one of them alone.
        if (!attrData.IsTrackSource)//非追踪来源
            sourceKey = "";

        // Every section below is an independent if, not an else chain, so a single record can
        // touch a skill, an attribute, an extra attribute, a system attribute and dice in one
        // call. An exception in an early section skips all later ones.
        try
        {
            //更改技能
            if (attrData.RoleSkill.Type != SkillType.None)
            {
                // A skill type the role does not own makes Find return null, and the whole skill
                // section is then skipped silently.
                RoleSkill roleSkill = RoleSkills.Find((x) => x.SkillType == attrData.RoleSkill.Type);
                if (roleSkill != null)
                {
                    // The old value is read before the change so it can be compared afterwards,
                    // both for the change record and for the interlude growth check.
                    var oldValue = GetSkillValue(attrData.RoleSkill.Type);
                    if (IsAdd)
                    {
                        // The amount comes from GetValue(this), so it may depend on the role's
                        // current data rather than being a fixed number. The logged Value is the
                        // raw field and can differ from what was added.
                        roleSkill.SkillValue.Add(sourceKey, attrData.RoleSkill.GetValue(this));
                        Debug.Log($"{Name},添加技能：{attrData.GetArrtName().GetValue()}," +
                              $"是否跟踪:{attrData.IsTrackSource},数值:{attrData.RoleSkill.Value}");
                    }
                    else
                    {
                        // Removal drops only the entry stored under sourceKey; contributions from
                        // other sources stay in place.
                        roleSkill.SkillValue.Remove(sourceKey);
                        Debug.Log($"{Name},移除技能：{attrData.GetArrtName().GetValue()}," +
                              $"是否跟踪:{attrData.IsTrackSource},数值:{attrData.RoleSkill.Value}");
                    }

                    // 理学刷新神秘学
                    if (roleSkill.SkillType == SkillType.Occultism)
                    {
                        // The refresh is awaited before the new value is read below, so the change
                        // record and the growth check both see the value after the refresh.
                        await FreshMagicSkill();
                    }
                    //记录变化
                    if (oldValue != GetSkillValue(attrData.RoleSkill.Type))
                    {
                        // An entry is written only when the value really changed, so an add of
                        // zero or a removal of a missing key leaves changeInfo untouched.
                        changeInfo.CreatSkillData(attrData.RoleSkill.Type, oldValue, GetSkillValue(attrData.RoleSkill.Type), "");
                    }
                    //间章面板中 增加了擅长技能 触发狂气特性
                    if (PrefabSingleton<UIInterludePanel>.Instance.IsOpen && this.Role != null && GetSkillValue(attrData.RoleSkill.Type) > oldValue &&
                        this.GoodAtSkills.Contains((int)attrData.RoleSkill.Type))
                    {
                        // This fires only while the interlude panel is open, the role has a live
                        // Role object, the value went up, and the skill type, cast to int, is
                        // listed in GoodAtSkills. A drop or an unchanged value never triggers it.
                        await TraitHelper.TriggerCrazyTrait(this.Role, MOD.ECrazyTraitTrigger.SkillGrowInInterlude);
                    }
                }
            }
            //更改属性
            if (attrData.RoleAttr.Type != EHeroAttribute.None)
            {
                // As with skills, the old value is read before the change and compared after the
                // update call below.
                var oldValue = GetAttributeValue(attrData.RoleAttr.Type);
                if (IsAdd)
                {
                    // AddValue stores the amount under sourceKey. The log line then prints the
                    // whole entry for that attribute from AttrDict, not just the amount added.
                    this.Attribute.AddValue(attrData.RoleAttr.Type, attrData.RoleAttr.GetValue(this), sourceKey);
                    Debug.Log($"{Name},添加属性：{attrData.GetArrtName().GetValue()}," +
                              $"是否跟踪:{attrData.IsTrackSource},数值:{attrData.RoleAttr.Value},结果：{this.Attribute.AttrDict[attrData.RoleAttr.Type]}");
                }
                else
                {
                    // This indexes AttrDict directly. If the attribute has no entry, the lookup
                    // throws, the catch block logs it, and all later sections are skipped.
                    this.Attribute.AttrDict[attrData.RoleAttr.Type].Remove(sourceKey);
                    Debug.Log($"{Name},移除属性：{attrData.GetArrtName().GetValue()}," +
                              $"是否跟踪:{attrData.IsTrackSource},数值:{attrData.RoleAttr.Value},结果：{this.Attribute.AttrDict[attrData.RoleAttr.Type]}");
                }

                // Awaited before the comparison so that values derived from this attribute are
                // refreshed first. showChangeInfo is passed through to that update and is not used
                // anywhere else in this method.
                await UpdateValueOnAttrChanged(attrData.RoleAttr.Type, showChangeInfo);
                if (oldValue != GetAttributeValue(attrData.RoleAttr.Type))
                {
                    changeInfo.CreatAttrData(attrData.RoleAttr.Type, oldValue, GetAttributeValue(attrData.RoleAttr.Type), "");
                }
            }
            //更改额外属性
            if (attrData.RoleExAttr.Type != ERoleExtraAttribute.None)
            {
                // The value is computed once here and then used by every case of the switch; the
                // HP and SAN cases may overwrite this local before applying it.
                var value = attrData.RoleExAttr.GetValue(this);
                Debug.Log($"{Name}，是否添加：{IsAdd},额外属性：{attrData.GetArrtName().GetValue()}," +
                          $"是否跟踪:{attrData.IsTrackSource},数值:{value}");

                switch (attrData.RoleExAttr.Type)
                {
                    // Flow of this case: on add, a heal first fires Healed buffs and may be
                    // blocked; a bottom limit may shrink a loss; the value is added; animations
                    // play and the life state is updated. Removal just drops the source entry.
                    // Both paths then fire HpChange buffs, record the change and may trigger the
                    // interlude trait.
                    case ERoleExtraAttribute.CurrentHp:
                        //当前HP
                        var hpOldValue = GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp);
                        // Captured before any change. The recovery animation further down only
                        // plays if the role was not already at full HP.
                        var bIsMax = hpOldValue >= GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentHp);//初始Hp是否满值
                        if (IsAdd)
                        {
                            //治疗
                            if (value > 0 && this.Role != null)
                            {
                                // Healed buffs fire before the CanBeHealed check, so they run even
                                // when the heal is then blocked.
                                await Role.TriggerBuffs(EBuffTriggerType.Healed, value);
                                // 特性 不可受治疗检测 变动为满值时 解除特性禁用状态
                                var hitRelease = hpOldValue == 0 && value == 1;
                                // A blocked heal breaks out of the whole case. HP is not added,
                                // HpChange buffs do not fire, nothing is recorded and the
                                // interlude trait is not checked. The one exception is a heal of
                                // exactly 1 from 0 HP, which goes through even when CanBeHealed is
                                // false.
                                if (!(CanBeHealed || hitRelease))
                                {
                                    //不可治疗
                                    break;
                                }
                            }
                            // 检测是否有超时血值
                            if (HpBottomLimit != null && !string.IsNullOrEmpty(HpBottomLimit.SourceKey) &&
                                HpBottomLimit.BottomValue > 0 && value < 0 && hpOldValue + value < HpBottomLimit.BottomValue)
                            {
                                // 减值补偿
                                value = HpBottomLimit.BottomValue - hpOldValue;
                                // Example: BottomValue 10, old HP 15, loss -8. Since 15 - 8 = 7 is
                                // below 10, the loss becomes 10 - 15 = -5 and HP lands on 10. If
                                // old HP is already 10 or lower, the result is zero or positive
                                // and nothing is added.
                                if (value < 0)
                                {
                                    Hp.Add(sourceKey, value);
                                }
                            }
                            else
                            {
                                // This path covers heals, losses that stay above the bottom limit,
                                // and any change made while no limit with a source key and a
                                // positive BottomValue is set.
                                Hp.Add(sourceKey, value);
                            }

                            //hp变化
                            if (value > 0)
                            {
                                // Without a Role object the HP data still changes, but no
                                // animation plays and the life state is not touched.
                                if (this.Role != null)
                                {
                                    // 动画播放
                                    if (playAnim && Role.Model != null && !bIsMax && Role.Model.gameObject.activeInHierarchy)
                                    {
                                        // Order: play the recovery animation, wait 0.3 s, show the
                                        // number on the HUD, then wait another 0.3 s. This heal
                                        // path holds the caller for about 0.6 s.
                                        Role.Model.PlayRecover();
                                        await new WaitForSeconds(0.3f);
                                        if (Role.Model.Hud != null)
                                        {
                                            // The HUD shows the absolute amount; the final false
                                            // argument marks it as a heal, while the hit path
                                            // passes true.
                                            Role.Model.Hud.ShowHudNum(Mathf.Abs(value), Role.Model.transform, false);
                                        }
                                        await new WaitForSeconds(0.3f);
                                    }
                                    // 根据生命值 刷新状态
                                    if (GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp) == GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentHp))
                                    {
                                        // Only reaching exactly the maximum raises the state, by
                                        // one step: SevereWound becomes Healthy and Death becomes
                                        // SevereWound. Example: max 10, old 7, heal 3 reaches 10,
                                        // so a severely wounded role becomes healthy. A heal to 9
                                        // leaves the state as it is.
                                        switch (LifeState)
                                        {
                                            case ELifeState.SevereWound:
                                                await Role.SetLiftState(ELifeState.Healthy, false, true);
                                                break;
                                            case ELifeState.Death:
                                                await Role.SetLiftState(ELifeState.SevereWound, false, true);
                                                break;
                                        }
                                    }
                                }
                            }
                            else if (value < 0 && this.Role != null)
                            {
                                //播放角色扣血动作
                                if (playAnim && Role.Model != null)
                                {
                                    // Unlike the heal path, the hit animation plays whether or not
                                    // the model is active in the hierarchy, and it waits only 0.3
                                    // s.
                                    Role.Model.PlayHit("", ERolePointType.Center);
                                    if (Role.Model.Hud != null)
                                    {
                                        Role.Model.Hud.ShowHudNum(Mathf.Abs(value), Role.Model.transform, true);
                                    }
                                    await new WaitForSeconds(0.3f);
                                }

                                //自动判定生命状态
                                if (IsHuman)
                                {
                                    // Human roles step down one state at a time, except that a
                                    // loss larger than the maximum HP kills outright. Example: max
                                    // 12, old 5. A loss of 5 empties HP, so Healthy becomes
                                    // SevereWound or SevereWound becomes Death. A loss of 13 is
                                    // above the maximum, so the role goes straight to Death.
                                    if (Mathf.Abs(value) <= GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentHp))
                                    {
                                        //减少值小于最大生命值
                                        if (Mathf.Abs(value) >= hpOldValue)
                                        {
                                            //生命值减少到0

                                            switch (LifeState)
                                            {
                                                // A role already in Death matches no case, so it
                                                // stays unchanged.
                                                case ELifeState.Healthy:
                                                    await Role.SetLiftState(ELifeState.SevereWound, false, true);
                                                    break;
                                                case ELifeState.SevereWound:
                                                    await Role.SetLiftState(ELifeState.Death, false, true);
                                                    break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        //减少值大于当前最大生命值直接判定死亡
                                        await Role.SetLiftState(ELifeState.Death, false, true);
                                    }
                                }
                                else
                                {
                                    //减少值大于当前生命值
                                    if (Mathf.Abs(value) >= hpOldValue)
                                    {
                                        // Non-human roles skip the wounded stage: any loss that
                                        // reaches or passes the old HP sends Healthy or
                                        // SevereWound straight to Death. The size relative to the
                                        // maximum is not checked.
                                        switch (LifeState)
                                        {
                                            case ELifeState.Healthy:
                                            case ELifeState.SevereWound:
                                                await Role.SetLiftState(ELifeState.Death, false, true);
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Removal takes out only this source's entry. No animation plays and
                            // the life state is not re-evaluated on this path.
                            Hp.Remove(sourceKey);
                        }

                        if (Role != null)
                        {
                            // This runs after both add and remove, and whenever Role exists, even
                            // if HP ended up unchanged.
                            await Role.TriggerBuffs(EBuffTriggerType.HpChange);
                        }
                        if (hpOldValue != GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp))
                        {
                            // The comparison reads HP again after all changes, so a loss trimmed
                            // by the bottom limit is recorded as its real size.
                            changeInfo.CreatExtraData(attrData.RoleExAttr.Type, hpOldValue, GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp), "");
                        }

                        // 间章中增加生命值触发的狂气特性
                        if (PrefabSingleton<UIInterludePanel>.Instance.IsOpen && this.Role != null && value > 0)
                        {
                            // The test is on the local value, not on the HP actually gained.
                            // Because it uses value > 0 and not IsAdd, a removal whose record
                            // carries a positive value also passes this check.
                            await TraitHelper.TriggerCrazyTrait(this.Role, MOD.ECrazyTraitTrigger.HpRecoverInInterlude);
                        }
                        break;
                    // Flow of this case: an exploration guard, a one-shot immunity, a bottom limit
                    // and a BeforeReduceSan event on the add path; then SanChange buffs, a state
                    // refresh, SanStateChange buffs when the band moves, the change record, a
                    // crazy-trait wake at zero, and an interlude recovery trigger.
                    case ERoleExtraAttribute.CurrentSan:
                        //当前SAN
                        //探索中不消减SAN值
                        if (BattleHelper.IsInModuleExplore)
                        {
                            // The guard looks only at the sign of the value, not at IsAdd, so
                            // during exploration a removal whose record carries a negative value
                            // is skipped as well. The whole case is left: no buffs, no state
                            // refresh, no record.
                            if (!CanReduceSanInExplore.Value && value < 0)
                            {
                                GameHelper.MyDebug("无法在探索中减少精神值", 5);
                                break;
                            }
                        }

                        // Both the old value and the old SAN band are captured before any change,
                        // so band movement can be detected after UpdataSanBuffState.
                        var sanOldValue = GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentSan);
                        var oldState = SanState;
                        if (IsAdd)
                        {
                            // 加值
                            // 检测是否精神免疫
                            if (value < 0)
                            {
                                // The immunity is used up by the first negative SAN add that
                                // reaches this point. That add becomes 0 and the flag is cleared,
                                // so the next reduction goes through.
                                if (Role != null && Role.IgnoreSanReduce)
                                {
                                    // 重置
                                    value = 0;
                                    Role.IgnoreSanReduce = false;
                                }
                            }


                            // 检测是否有超时血值
                            if (SanBottomLimit != null && !string.IsNullOrEmpty(SanBottomLimit.SourceKey) &&
                                SanBottomLimit.BottomValue > 0 && value < 0 && sanOldValue + value < SanBottomLimit.BottomValue)
                            {
                                // 减值补偿
                                value = SanBottomLimit.BottomValue - sanOldValue;
                                // Same trimming as for HP. Example: BottomValue 10, old SAN 15,
                                // loss -8 is cut to -5. The BeforeReduceSan event receives -5, the
                                // trimmed amount, and fires before the add. A result of zero or
                                // above adds nothing and fires no event.
                                if (value < 0)
                                {
                                    await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_Role.BeforeReduceSan, Role, value);
                                    San.Add(sourceKey, value);
                                }
                            }
                            else
                            {
                                if (value < 0)
                                {
                                    // Listeners get the negative amount before SAN is changed, so
                                    // they still see the old SAN value.
                                    await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_Role.BeforeReduceSan, Role, value);
                                }
                                // A SAN loss cancelled by immunity reaches this line with value 0
                                // and is still stored under sourceKey.
                                San.Add(sourceKey, value);
                            }
                        }
                        else
                        {
                            San.Remove(sourceKey);
                        }
                        if (Role != null)
                        {
                            await Role.TriggerBuffs(EBuffTriggerType.SanChange);
                        }

                        // The band must be recomputed before the comparison below. Without it,
                        // SanState would still show the band from before this change and
                        // SanStateChange would never fire.
                        UpdataSanBuffState();
                        //触发SAN状态变化
                        if (oldState != SanState && Role != null)
                        {
                            await Role.TriggerBuffs(EBuffTriggerType.SanStateChange);
                        }
                        if (sanOldValue != GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentSan))
                        {
                            changeInfo.CreatExtraData(attrData.RoleExAttr.Type, sanOldValue, GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentSan), "");
                        }
                        // This checks the resulting SAN after both add and remove, so any call
                        // that leaves SAN at exactly 0 wakes the crazy trait again, even if SAN
                        // was already 0 before the call.
                        if (GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentSan) == 0 && Role != null)
                        {
                            await TraitHelper.WakeCrazyTrait(Role);
                        }

                        // 间章中增加SAN值触发的狂气特性
                        if (PrefabSingleton<UIInterludePanel>.Instance.IsOpen && this.Role != null && GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentSan) > sanOldValue)
                        {
                            // Unlike the HP case, this compares actual SAN before and after, so a
                            // trimmed or cancelled change does not trigger it.
                            await TraitHelper.TriggerCrazyTrait(this.Role, MOD.ECrazyTraitTrigger.SanRecoverInInterlude);
                        }

                        break;
                    case ERoleExtraAttribute.CurrentMp:
                        //当前MP
                        var mpOldValue = GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentMp);
                        if (IsAdd)
                        {
                            // MP has no bottom limit, buffs or animation here; it is a plain
                            // per-source add or remove plus a change record.
                            Mp.Add(sourceKey, value);
                        }
                        else
                        {
                            Mp.Remove(sourceKey);
                        }
                        if (mpOldValue != GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentMp))
                        {
                            changeInfo.CreatExtraData(attrData.RoleExAttr.Type, mpOldValue, GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentMp), "");
                        }
                        break;
                    case ERoleExtraAttribute.AddDamage:
                        //增伤
                        if (IsAdd)
                        {
                            // The raw Value field is stored as a dice value, not the
                            // GetValue(this) result used by the other cases. No change record is
                            // written for damage bonus.
                            DamageBonus.AddDiceValue(attrData.RoleExAttr.Value, sourceKey);
                        }
                        else
                        {
                            DamageBonus.RemoveVariableDiceValue(sourceKey);
                        }
                        break;
                    case ERoleExtraAttribute.Gold:
                        //罗夏币
                        var goldOldValue = (int)Gold;
                        if (IsAdd)
                        {
                            // Clamped at 0 from below. Example: Gold 20 and value -50 gives 0, and
                            // the record shows 20 to 0.
                            this.Gold = Mathf.Clamp(Gold + value, 0, float.MaxValue);
                        }
                        if (goldOldValue != (int)Gold)
                        {
                            changeInfo.CreatExtraData(attrData.RoleExAttr.Type, goldOldValue, (int)Gold, "");
                            // The concept trait fires only when gold actually went down and the
                            // item management panel is closed. Example: 50 to 30 triggers it; 30
                            // to 50 does not.
                            if (goldOldValue - (int)Gold > 0 && !PrefabSingleton<UIItemManagementPanel>.Instance.IsOpen)
                                await TraitHelper.TriggerConceptTrait(this.Role, MOD.EConceptTraitTrigger.CostMoney);
                        }
                        break;
                    case ERoleExtraAttribute.Bullet:
                        //手枪子弹
                        var bulletOldValue = Bullet;
                        if (IsAdd)
                        {
                            // Bullets are clamped to zero or more, so a large spend stops at 0
                            // rather than going negative.
                            this.Bullet = Mathf.Clamp(Bullet + value, 0, int.MaxValue);
                        }
                        if (bulletOldValue != Bullet)
                        {
                            changeInfo.CreatExtraData(attrData.RoleExAttr.Type, bulletOldValue, Bullet, "");
                        }
                        break;
                    case ERoleExtraAttribute.Armor:
                        //护盾
                        var armorOldValue = GetRoleExtraAttrValue(ERoleExtraAttribute.Armor);
                        if (IsAdd)
                        {
                            // Armor is stored per source like HP, so removal takes back exactly
                            // what this source added.
                            Armor.Add(sourceKey, value);
                        }
                        else
                        {
                            Armor.Remove(sourceKey);
                        }

                        if (armorOldValue != GetRoleExtraAttrValue(ERoleExtraAttribute.Armor))
                        {
                            changeInfo.CreatExtraData(attrData.RoleExAttr.Type, armorOldValue, GetRoleExtraAttrValue(ERoleExtraAttribute.Armor), "");
                        }
                        break;
                    case ERoleExtraAttribute.HpRover:
                        //每回合回血量
                        var _autoRecoverHpOldValue = GetRoleExtraAttrValue(ERoleExtraAttribute.HpRover);
                        if (IsAdd)
                        {
                            // Per-turn recovery amounts are stored per source. Neither recovery
                            // case writes a change record.
                            AutoRecoverHp.Add(sourceKey, value);
                        }
                        else
                        {
                            AutoRecoverHp.Remove(sourceKey);
                        }
                        break;
                    case ERoleExtraAttribute.MpRover:
                        var _autoRecoverMpOldValue = GetRoleExtraAttrValue(ERoleExtraAttribute.MpRover);
                        if (IsAdd)
                        {
                            AutoRecoverMp.Add(sourceKey, value);
                        }
                        else
                        {
                            AutoRecoverMp.Remove(sourceKey);
                        }
                        break;
                    case ERoleExtraAttribute.Luck:
                        //幸运值
                        var _luckOldValue = GetRoleExtraAttrValue(ERoleExtraAttribute.Luck);
                        if (IsAdd)
                        {
                            // Luck is added without a source key, so it cannot be removed by
                            // source later.
                            Luck.Add(value);
                        }

                        if (_luckOldValue != GetRoleExtraAttrValue(ERoleExtraAttribute.Luck))
                        {
                            changeInfo.CreatExtraData(attrData.RoleExAttr.Type, _luckOldValue, GetRoleExtraAttrValue(ERoleExtraAttribute.Luck), "");
                        }
                        break;
                    case ERoleExtraAttribute.Parts:
                        //零件
                        var _partsOldValue = GetRoleExtraAttrValue(ERoleExtraAttribute.Parts);
                        if (IsAdd)
                        {
                            // The new parts count is built from the current value read through
                            // GetRoleExtraAttrValue, not from a stored field, and is clamped at 0.
                            Parts = Mathf.Clamp(GetRoleExtraAttrValue(ERoleExtraAttribute.Parts) + value, 0, int.MaxValue);
                        }

                        if (_partsOldValue != GetRoleExtraAttrValue(ERoleExtraAttribute.Parts))
                        {
                            changeInfo.CreatExtraData(attrData.RoleExAttr.Type, _partsOldValue, GetRoleExtraAttrValue(ERoleExtraAttribute.Parts), "");
                        }
                        break;
                    case ERoleExtraAttribute.Dodge:
                        //闪避
                        if (IsAdd)
                        {
                            // Extra dodge is stored per source and writes no change record.
                            ExtraDodgeValue.Add(sourceKey, value);
                        }
                        else
                        {
                            ExtraDodgeValue.Remove(sourceKey);
                        }
                        break;
                    case ERoleExtraAttribute.Speed:
                        //速度
                        var speedOld = Speed;
                        if (IsAdd)
                        {
                            ExtraSpeed.Add(sourceKey, value);
                        }
                        else
                        {
                            ExtraSpeed.Remove(sourceKey);
                        }

                        // Speed is read through its property before and after, so the record
                        // reflects the effective speed, not just the stored extra amount.
                        if (speedOld != Speed)
                        {
                            changeInfo.CreatExtraData(attrData.RoleExAttr.Type, speedOld, Speed, "");
                        }
                        break;
                    case ERoleExtraAttribute.MoonLightStone:
                        var _moonOldValue = MoonLightStone;
                        if (IsAdd)
                        {
                            // Clamped at 0 from below, like gold and bullets; there is no removal
                            // branch.
                            MoonLightStone = Mathf.Clamp(MoonLightStone + value, 0, int.MaxValue);
                        }
                        if (_moonOldValue != MoonLightStone)
                        {
                            changeInfo.CreatExtraData(attrData.RoleExAttr.Type, _moonOldValue, MoonLightStone, "");
                        }
                        break;
                    // Extra attribute types not listed above are ignored: the value was computed
                    // and logged, but nothing changes.
                    default:
                        break;
                }
            }
            //更改系统属性
            if (attrData.RoleSystemAttr.Type != ERoleSystemAttribute.None)
            {
                // newSanState is reassigned only in the cases that move the SAN bands or the
                // maximum. If it differs from the value taken here, the SAN buff state is
                // refreshed after the switch.
                var newSanState = SanState;
                // Both copies start from the same band. Only the cases that reassign newSanState
                // can make them differ.
                var oldSanState = SanState;
                Debug.Log($"{Name}，是否添加：{IsAdd},系统属性：{attrData.RoleSystemAttr.Type}," +
                          $"是否跟踪:{attrData.IsTrackSource},数值:{attrData.RoleSystemAttr.Value},{attrData.RoleSystemAttr.Ratio}");

                switch (attrData.RoleSystemAttr.Type)
                {
                    // Flow of this switch: each case adds or removes this source's entry in one
                    // system-attribute container. The SAN cap and band-border cases also resample
                    // the SAN band and push a marker into changeInfo.
                    case ERoleSystemAttribute.SanFailRatio:
                        // 检定成功率变化
                        if (IsAdd)
                        {
                            // This case alone uses AssignFixed with a float value instead of Add
                            // with the integer value used by the other cases.
                            SystemAttribute.SanCheckFailRatio.AssignFixed(sourceKey, attrData.RoleSystemAttr.GetFloatValue(this));
                        }
                        else
                        {
                            SystemAttribute.SanCheckFailRatio.Remove(sourceKey);
                        }
                        break;
                    case ERoleSystemAttribute.ConceptRecoverSan:
                        // 回复SAN
                        if (IsAdd)
                        {
                            SystemAttribute.AddConceptRecoverSan.Add(sourceKey, attrData.RoleSystemAttr.GetValue(this));
                        }
                        else
                        {
                            SystemAttribute.AddConceptRecoverSan.Remove(sourceKey);
                        }
                        break;
                    case ERoleSystemAttribute.MaxSan:
                        // 精神值上限
                        if (IsAdd)
                        {
                            SystemAttribute.MaxSan.Add(sourceKey, attrData.RoleSystemAttr.GetValue(this));
                        }
                        else
                        {
                            SystemAttribute.MaxSan.Remove(sourceKey);
                        }
                        // 刷新精神值 是否满值
                        var maxValue = (int)GetSystemAttributeValue(ERoleSystemAttribute.MaxSan);
                        maxValue = Mathf.Min(100, maxValue);
                        // Applying the new cap can change the SAN band, which is why SanState is
                        // sampled again right after.
                        San.SetMax(maxValue);
                        newSanState = SanState;
                        // This entry has type None and no values; it is added every time this case
                        // runs, whether or not anything changed. The three SAN border cases add
                        // the same entry.
                        changeInfo.Datas.Add(new BaseChangeData() { Type = EChangeType.None });
                        break;
                    case ERoleSystemAttribute.GreatSuccessBorder:
                        // 大成功阈值
                        if (IsAdd)
                        {
                            SystemAttribute.GreatSuccessBorder.Add(sourceKey, attrData.RoleSystemAttr.GetValue(this));
                        }
                        else
                        {
                            SystemAttribute.GreatSuccessBorder.Remove(sourceKey);
                        }
                        break;
                    case ERoleSystemAttribute.GreatFailBorder:
                        //大失败阈值
                        if (IsAdd)
                        {
                            SystemAttribute.GreatFailBorder.Add(sourceKey, attrData.RoleSystemAttr.GetValue(this));
                        }
                        else
                        {
                            SystemAttribute.GreatFailBorder.Remove(sourceKey);
                        }
                        break;
                    case ERoleSystemAttribute.IsCanUseFood:
                        //可使用食物
                        if (IsAdd)
                        {
                            // The flag is set active only when the computed value is exactly 1;
                            // any other value, including 2, sets it inactive for this source.
                            SystemAttribute.IsCanFood.SetActive(sourceKey, attrData.RoleSystemAttr.GetValue(this) == 1);
                        }
                        else
                        {
                            SystemAttribute.IsCanFood.Remove(sourceKey);
                        }
                        break;
                    case ERoleSystemAttribute.SanWeaknessBorder:
                        //SAN衰弱下限
                        if (IsAdd)
                        {
                            // Moving a band border can move the role into another band without any
                            // change to SAN, so the band is sampled again after the edit.
                            SystemAttribute.SanRangeData.SanWeakUpperLimit.Add(sourceKey, attrData.RoleSystemAttr.GetValue(this));
                        }
                        else
                        {
                            SystemAttribute.SanRangeData.SanWeakUpperLimit.Remove(sourceKey);
                        }
                        newSanState = SanState;
                        changeInfo.Datas.Add(new BaseChangeData() { Type = EChangeType.None });
                        break;
                    case ERoleSystemAttribute.SanCollapseBorder:
                        //SAN崩溃上限
                        if (IsAdd)
                        {
                            SystemAttribute.SanRangeData.SanCollapseUpperLimit.Add(sourceKey, attrData.RoleSystemAttr.GetValue(this));
                        }
                        else
                        {
                            SystemAttribute.SanRangeData.SanCollapseUpperLimit.Remove(sourceKey);
                        }
                        newSanState = SanState;
                        changeInfo.Datas.Add(new BaseChangeData() { Type = EChangeType.None });
                        break;
                    case ERoleSystemAttribute.PersonUseSan:
                        // 新人使用SAN
                        if (IsAdd)
                        {
                            SystemAttribute.NewPersonUseSan.Add(sourceKey, attrData.RoleSystemAttr.GetValue(this));
                        }
                        else
                        {
                            SystemAttribute.NewPersonUseSan.Remove(sourceKey);

                        }
                        break;
                    case ERoleSystemAttribute.AddDiceConsume:
                        //补骰子消耗小骰子数
                        if (IsAdd)
                        {
                            SystemAttribute.AddDiceAgainConsume.Add(sourceKey, attrData.RoleSystemAttr.GetValue(this));
                        }
                        else
                        {
                            SystemAttribute.AddDiceAgainConsume.Remove(sourceKey);
                        }
                        break;
                    case ERoleSystemAttribute.SanNormalBorder:
                        if (IsAdd)
                        {
                            SystemAttribute.SanRangeData.SanNormalUpperLimit.Add(sourceKey, attrData.RoleSystemAttr.GetValue(this));
                        }
                        else
                        {
                            SystemAttribute.SanRangeData.SanNormalUpperLimit.Remove(sourceKey);
                        }
                        newSanState = SanState;
                        changeInfo.Datas.Add(new BaseChangeData() { Type = EChangeType.None });
                        break;
                    case ERoleSystemAttribute.StrickBackCount:
                        if (IsAdd)
                        {
                            ExtraDamageData.StrickBackCount.Add(sourceKey, attrData.RoleSystemAttr.GetValue(this));
                        }
                        else
                        {
                            ExtraDamageData.StrickBackCount.Remove(sourceKey);
                        }
                        break;
                    case ERoleSystemAttribute.PursueAttackCount:
                        if (IsAdd)
                        {
                            ExtraDamageData.PursueAttackCount.Add(sourceKey, attrData.RoleSystemAttr.GetValue(this));
                        }
                        else
                        {
                            ExtraDamageData.PursueAttackCount.Remove(sourceKey);
                        }
                        break;
                    case ERoleSystemAttribute.CanBeHealed:
                        // 是否可受治疗
                        if (IsAdd)
                        {
                            // This is the flag read by the heal check in the HP case. A source
                            // that sets it inactive blocks heals until that source is removed.
                            SystemAttribute.CanBeHealed.SetActive(sourceKey, attrData.RoleSystemAttr.GetValue(this) == 1);
                        }
                        else
                        {
                            SystemAttribute.CanBeHealed.Remove(sourceKey);
                        }
                        break;
                    case ERoleSystemAttribute.CanBeSearchedItems:
                        // 是否可受撬开
                        if (IsAdd)
                        {
                            SystemAttribute.CanBeSearchedItems.SetActive(sourceKey, attrData.RoleSystemAttr.GetValue(this) == 1);
                        }
                        else
                        {
                            SystemAttribute.CanBeSearchedItems.Remove(sourceKey);
                        }
                        break;
                    case ERoleSystemAttribute.CanTriggerConceptTrait:
                        // 是否可触发理念特性
                        if (IsAdd)
                        {
                            SystemAttribute.CanTriggerConceptTrait.SetActive(sourceKey, attrData.RoleSystemAttr.GetValue(this) == 1);
                        }
                        else
                        {
                            SystemAttribute.CanTriggerConceptTrait.Remove(sourceKey);
                        }
                        break;
                    default:
                        break;
                }

                // The SAN buff state is refreshed only when a border or cap change actually moved
                // the band. Unlike the CurrentSan case, no SanStateChange buff is fired here.
                if (oldSanState != newSanState)
                {
                    UpdataSanBuffState();
                }
            }
            //更改额外骰子
            if (attrData.ExDiceData != null)
            {
                //技能骰子
                if (attrData.ExDiceData.ExploreSkill != null)
                {
                    // ChangeAll puts the same dice entry on every skill the role has, all under
                    // one sourceKey, so a later removal with that key clears it from every skill.
                    if (attrData.ExDiceData.ExploreSkill.ChangeAll)
                    {
                        Debug.Log($"{Name}，是否添加：{IsAdd}," +
                                        $"添加全部技能骰子,是否跟踪:{attrData.IsTrackSource}," +
                                        $"是否临时：{attrData.ExDiceData.ExploreSkill.IsTemp},数值:{attrData.ExDiceData.ExploreSkill.Value}");
                        for (int i = 0; i < RoleSkills.Count; i++)
                        {
                            var skill = RoleSkills[i];
                            // Null entries in RoleSkills are skipped rather than ending the loop.
                            if (skill != null)
                            {
                                if (IsAdd)
                                {
                                    skill.SkillValue.AddDice(attrData.ExDiceData.ExploreSkill.IsTemp, attrData.ExDiceData.ExploreSkill.Value, sourceKey);
                                }
                                else
                                {
                                    skill.SkillValue.RemoveDice(sourceKey);
                                }
                            }
                        }
                    }
                    else
                    {
                        // With ChangeAll off, a None type or a skill the role does not own leaves
                        // the dice part unchanged without any log.
                        if (attrData.ExDiceData.ExploreSkill.Type != SkillType.None)
                        {
                            RoleSkill skill = RoleSkills.Find((x) => x.SkillType == attrData.ExDiceData.ExploreSkill.Type);
                            if (skill != null)
                            {
                                Debug.Log($"{Name}，是否添加：{IsAdd},额外骰子：{skill.SkillType}," +
                                          $"是否跟踪:{attrData.IsTrackSource},是否临时：{attrData.ExDiceData.ExploreSkill.IsTemp},数值:{attrData.ExDiceData.ExploreSkill.Value}");
                                if (IsAdd)
                                {
                                    skill.SkillValue.AddDice(attrData.ExDiceData.ExploreSkill.IsTemp, attrData.ExDiceData.ExploreSkill.Value, sourceKey);
                                }
                                else
                                {
                                    skill.SkillValue.RemoveDice(sourceKey);
                                }
                            }
                        }
                    }
                }
                //角色属性骰子
                if (attrData.ExDiceData.HeroAttribute != null)
                {
                    if (attrData.ExDiceData.HeroAttribute.ChangeAll)
                    {
                        Debug.Log($"{Name}，是否添加：{IsAdd}," +
                                        $"添加全部属性骰子,是否跟踪:{attrData.IsTrackSource}," +
                                        $"是否临时：{attrData.ExDiceData.HeroAttribute.IsTemp},数值:{attrData.ExDiceData.HeroAttribute.Value}");
                        if (Attribute != null)
                        {
                            // Only the entry contents change, not the dictionary itself, so
                            // iterating AttrDict with foreach here is allowed.
                            foreach (var item in Attribute.AttrDict)
                            {
                                var vary = item.Value;
                                if (IsAdd)
                                {
                                    vary.AddDice(attrData.ExDiceData.HeroAttribute.IsTemp, attrData.ExDiceData.HeroAttribute.Value, sourceKey);
                                }
                                else
                                {
                                    vary.RemoveDice(sourceKey);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (attrData.ExDiceData.HeroAttribute.Type != EHeroAttribute.None)
                        {
                            // The indexer throws if the attribute has no entry; the catch below
                            // then logs it and stops the method.
                            DiceVariableData vary = Attribute.AttrDict[attrData.ExDiceData.HeroAttribute.Type];
                            Debug.Log($"{Name}，是否添加：{IsAdd},属性奖惩骰子：{attrData.ExDiceData.HeroAttribute.Type}," +
                                      $"是否跟踪:{attrData.IsTrackSource},是否临时：{attrData.ExDiceData.HeroAttribute.IsTemp},数值:{attrData.ExDiceData.HeroAttribute.Value}");
                            if (IsAdd)
                            {
                                vary.AddDice(attrData.ExDiceData.HeroAttribute.IsTemp, attrData.ExDiceData.HeroAttribute.Value, sourceKey);
                            }
                            else
                            {
                                vary.RemoveDice(sourceKey);
                            }
                        }
                    }
                }
                //角色额外属性骰子
                if (attrData.ExDiceData.ExtraAttribute != null)
                {
                    if (attrData.ExDiceData.ExtraAttribute.ChangeAll)
                    {
                        Debug.Log($"{Name}，是否添加：{IsAdd}," +
                            $"添加全部额外属性骰子,是否跟踪:{attrData.IsTrackSource}," +
                            $"是否临时：{attrData.ExDiceData.ExtraAttribute.IsTemp},数值:{attrData.ExDiceData.ExtraAttribute.Value}");
                        // With ChangeAll, "all extra attributes" means only the two that have dice
                        // holders: current SAN and dodge.
                        if (IsAdd)
                        {
                            //SAN
                            CurrentSanExDice.AddDice(attrData.ExDiceData.ExtraAttribute.IsTemp, attrData.ExDiceData.ExtraAttribute.Value, sourceKey);
                            //闪避
                            DodgeExDice.AddDice(attrData.ExDiceData.ExtraAttribute.IsTemp, attrData.ExDiceData.ExtraAttribute.Value, sourceKey);
                        }
                        else
                        {
                            //SAN
                            CurrentSanExDice.RemoveDice(sourceKey);
                            //闪避
                            DodgeExDice.RemoveDice(sourceKey);
                        }
                    }
                    else
                    {
                        if (attrData.ExDiceData.ExtraAttribute.Type != ERoleExtraAttribute.None)
                        {
                            Debug.Log($"{Name}，是否添加：{IsAdd},额外属性奖惩骰子：{attrData.ExDiceData.ExtraAttribute.Type}," +
                                      $"是否跟踪:{attrData.IsTrackSource},是否临时：{attrData.ExDiceData.ExtraAttribute.IsTemp},数值:{attrData.ExDiceData.ExtraAttribute.Value}");
                            if (IsAdd)
                            {
                                // Only current SAN and dodge can carry extra dice; any other type
                                // is logged above and then ignored by both switches.
                                switch (attrData.ExDiceData.ExtraAttribute.Type)
                                {
                                    case ERoleExtraAttribute.CurrentSan:
                                        CurrentSanExDice.AddDice(attrData.ExDiceData.ExtraAttribute.IsTemp, attrData.ExDiceData.ExtraAttribute.Value, sourceKey);
                                        break;
                                    case ERoleExtraAttribute.Dodge:
                                        DodgeExDice.AddDice(attrData.ExDiceData.ExtraAttribute.IsTemp, attrData.ExDiceData.ExtraAttribute.Value, sourceKey);
                                        break;
                                    default:
                                        break;
                                }
                            }
                            else
                            {
                                switch (attrData.ExDiceData.ExtraAttribute.Type)
                                {
                                    case ERoleExtraAttribute.CurrentSan:
                                        CurrentSanExDice.RemoveDice(sourceKey);
                                        break;
                                    case ERoleExtraAttribute.Dodge:
                                        DodgeExDice.RemoveDice(sourceKey);
                                        break;
                                    default:
                                        break;

                                }
                            }
                        }
                    }
                }
            }

        }
        catch (Exception exception)
        {
            // The exception is logged with its stack trace and not rethrown, so callers never see
            // a failure, and changes made before the throw stay in place.
            Debug.LogError(exception.Message + "\n" + exception.StackTrace);
        }
    }
}
