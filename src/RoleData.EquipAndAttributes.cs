/*
 * Applies, reads and bounds a role's item effects, attributes, skills and derived stats. Equipment
 * and weapon effects enter through _TriggerEquipEffect, which turns an outcome into one trigger
 * type and runs the matching configured options in order. Attribute changes go one of two ways.
 * ChangeAttr feeds each change through UpdateAttributeByExDice and then raises an AttrChange event
 * and cause-change buffs. ChangeFixedValue and ChangeMaxValue store per-source modifiers on the
 * VariableData objects, recompute dependent maxima through UpdateValueOnAttrChanged, and raise an
 * empty AttrChange event. The getters read those same VariableData objects and return 0 for None,
 * missing data or a swallowed exception.
 */
using System;
using System.Collections.Generic;
using GamePlayEvent;
using Game;
using Sirenix.OdinInspector;
using UnityEngine;
using System.Linq;
using static MOD_Dynamic_Item;
using System.Threading.Tasks;
using static Game.FixedSkill;


public partial class RoleData : MOD_ES3Data
{
    /// <summary>
    /// Runs every configured effect entry of an item whose trigger matches the given event type,
    /// each option with the source role as its only target. Entries come from the item's Equip
    /// config or, failing that, its Weapon config. Graded attack outcomes fall back to the plain
    /// outcome when the item has no entry for the graded one. For example, an item with only an
    /// AttackSuccesss entry still fires on AttackGreatSuccesss, but an item with both fires only
    /// the AttackGreatSuccesss entry. Nothing runs when the item, its config or the source is null.
    /// </summary>
    private async Task _TriggerEquipEffect(MOD_Dynamic_Item item, ESkillTriggerType type, BattleRole source, MOD_Dynamic_Item sourceItem = null)
    {
        if (item != null && item.Config != null && source != null)
        {
            List<MOD.ItemConfigInfoData> configList = new List<MOD.ItemConfigInfoData>();
            // Equip data takes precedence, so Weapon entries are read only when there is no Equip
            // block or it has no InfoDatas; the two lists are never merged.
            if (item.Config.Equip != null && item.Config.Equip.InfoDatas != null)
            {
                configList.AddRange(item.Config.Equip.InfoDatas);
            }
            else if (item.Config.Weapon != null && item.Config.Weapon.InfoDatas != null)
            {
                configList.AddRange(item.Config.Weapon.InfoDatas);
            }
            // Only the three graded outcomes are remapped: difficult and great success fall back
            // to AttackSuccesss, great fail to AttackFail. Any other type is matched as given.
            ESkillTriggerType finalType = type;
            switch (type)
            {
                case ESkillTriggerType.AttackDifficultSuccesss:
                    if (configList.Find(o => o.TriggerType == MOD.EUseTriggerType.AttackDifficultSuccesss) == null)
                    {
                        finalType = ESkillTriggerType.AttackSuccesss;
                    }
                    break;
                case ESkillTriggerType.AttackGreatSuccesss:
                    if (configList.Find(o => o.TriggerType == MOD.EUseTriggerType.AttackGreatSuccesss) == null)
                    {
                        finalType = ESkillTriggerType.AttackSuccesss;
                    }
                    break;
                case ESkillTriggerType.AttackGreatFail:
                    if (configList.Find(o => o.TriggerType == MOD.EUseTriggerType.AttackGreatFail) == null)
                    {
                        finalType = ESkillTriggerType.AttackFail;
                    }
                    break;
            }
            for (int i = 0; i < configList.Count; i++)
            {
                MOD.ItemConfigInfoData infoData = configList[i];
                // An entry whose trigger type has no case below keeps this default of Use, so it
                // fires only when the resolved type is Use.
                ESkillTriggerType tType = ESkillTriggerType.Use;
                switch (infoData.TriggerType)
                {
                    case MOD.EUseTriggerType.Attack:
                        tType = ESkillTriggerType.Attack;
                        break;
                    case MOD.EUseTriggerType.BeHit:
                        tType = ESkillTriggerType.BeHit;
                        break;
                    case MOD.EUseTriggerType.Damage:
                        tType = ESkillTriggerType.Damage;
                        break;
                    case MOD.EUseTriggerType.UseSkill:
                        tType = ESkillTriggerType.UseSkill;
                        break;
                    case MOD.EUseTriggerType.Equipe:
                        tType = ESkillTriggerType.Equip;
                        break;
                    case MOD.EUseTriggerType.AttackGreatFail:
                        tType = ESkillTriggerType.AttackGreatFail;
                        break;
                    case MOD.EUseTriggerType.Unequip:
                        tType = ESkillTriggerType.Unequip;
                        break;
                    case MOD.EUseTriggerType.BeforeAttackDiceCheck:
                        tType = ESkillTriggerType.BeforeAttackDiceCheck;
                        break;
                    case MOD.EUseTriggerType.FirstAgainLuck:
                        tType = ESkillTriggerType.FirstAgainLuck;
                        break;
                    case MOD.EUseTriggerType.GetItem:
                        tType = ESkillTriggerType.Get;
                        break;
                    // RoundStart entries fire on the RoundStart trigger.
                    case MOD.EUseTriggerType.RoundStart:
                        tType = ESkillTriggerType.RoundStart;
                        break;
                    case MOD.EUseTriggerType.RoundEnd:
                        tType = ESkillTriggerType.RoundEnd;
                        break;
                    case MOD.EUseTriggerType.AttackFail:
                        tType = ESkillTriggerType.AttackFail;
                        break;
                    case MOD.EUseTriggerType.AttackSuccesss:
                        tType = ESkillTriggerType.AttackSuccesss;
                        break;
                    case MOD.EUseTriggerType.AttackDifficultSuccesss:
                        tType = ESkillTriggerType.AttackDifficultSuccesss;
                        break;
                    case MOD.EUseTriggerType.AttackGreatSuccesss:
                        tType = ESkillTriggerType.AttackGreatSuccesss;
                        break;
                    case MOD.EUseTriggerType.ExploreCalcSuc:
                        tType = ESkillTriggerType.ExploreCalcSuc;
                        break;
                    case MOD.EUseTriggerType.ExploreEnterSuc:
                        tType = ESkillTriggerType.ExploreEnterSuc;
                        break;
                    case MOD.EUseTriggerType.ClueGet:
                        tType = ESkillTriggerType.ClueGet;
                        break;
                    case MOD.EUseTriggerType.BattleStart:
                        tType = ESkillTriggerType.BattleStart;
                        break;
                    case MOD.EUseTriggerType.ExploreRoundChange:
                        tType = ESkillTriggerType.ExploreRoundChange;
                        break;
                    case MOD.EUseTriggerType.WeaponAttackFinish:
                        tType = ESkillTriggerType.WeaponAttackFinish;
                        break;
                    case MOD.EUseTriggerType.BeDamage:
                        tType = ESkillTriggerType.BeDamage;
                        break;
                    case MOD.EUseTriggerType.ExploreRollComplete:
                        tType = ESkillTriggerType.ExploreRollComplete;
                        break;
                    case MOD.EUseTriggerType.AgainLuckRoll:
                        tType = ESkillTriggerType.AgainLuckRoll;
                        break;
                    case MOD.EUseTriggerType.UseLuckAtk:
                        tType = ESkillTriggerType.UseLuckAtk;
                        break;
                    case MOD.EUseTriggerType.ExploreCalFail:
                        tType = ESkillTriggerType.ExploreCalcFail;
                        break;
                    case MOD.EUseTriggerType.EnemyDie:
                        tType = ESkillTriggerType.EnemyDie;
                        break;
                    case MOD.EUseTriggerType.EquipChargeReduce:
                        tType = ESkillTriggerType.EquipChargeReduce;
                        break;
                }
                // An entry runs only when its mapped type equals the resolved type, so one call
                // fires entries of exactly one trigger type.
                if (infoData != null && tType == finalType)
                {
                    // All item checks must pass. The first failing check stops evaluation and
                    // skips every option of this entry.
                    bool isValid = true;
                    if(infoData.ItemCheckList != null)
                    {
                        for (int checkIndex = 0; checkIndex < infoData.ItemCheckList.Count; checkIndex++)
                        {
                            if (!infoData.ItemCheckList[checkIndex].IsReach(item, source))
                            {
                                isValid = false;
                                break;
                            }
                        }
                    }
                    // Options run one at a time in list order, each awaited before the next, so a
                    // later option sees the state left by earlier ones.
                    if(isValid && infoData.BaseOptions != null)
                    {
                        for (int optionIndex = 0; optionIndex < infoData.BaseOptions.Count; optionIndex++)
                        {
                            var baseData = infoData.BaseOptions[optionIndex];
                            //如果技能物品的充能目标是self，充能类型是“-”，则移除道具的忽略充能状态
                            //即技能物品优先执行充能减少效果，然后忽略其他物品的充能减少效果
                            if (baseData is MOD.Item_ChargingOption)
                            {
                                var chargeData = baseData as MOD.Item_ChargingOption;
                                // Clearing the flag means only the first self-targeted Reduce
                                // option met while it is set is skipped. Any later Reduce option,
                                // in this entry or a later trigger, runs normally.
                                if (chargeData.IsSelf && chargeData.CalculateType == MOD.ECalculationType.Reduce && item.IgnoreRemoveChargeOption)
                                {
                                    //移除道具的忽略充能状态不触发技能物品的充能减少效果
                                    item.IgnoreRemoveChargeOption = false;
                                    continue;
                                }
                            }
                            // The source is passed both as the caster and as the single target in
                            // a fresh list.
                            await infoData.BaseOptions[optionIndex].Enter(item, null, source, new List<BattleRole>() { source }, sourceItem);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Reports whether the weapon in slot index may be unequipped. An empty or null list returns
    /// true. Only lists of one or two weapons are checked; any other count, or an index outside the
    /// cases below, returns true.
    /// </summary>
    public bool CheckWeaponCanUnequip(int index)
    {
        if (Weapons == null || Weapons.Count == 0)
        {
            return true;
        }
        else
        {
            if (Weapons.Count == 1)
            {
                // With a single weapon, only slot 0 can be blocked, and only when its config is
                // marked IsCantDisboard.
                if (Weapons[0] != null && index == 0)
                {
                    //第一个武器不可卸下
                    if (Weapons[0].Config != null && Weapons[0].Config.IsCantDisboard)
                    {
                        return false;
                    }
                }
            }
            else if (Weapons.Count == 2)
            {
                //第一个武器栏位卸下武器时，如果该武器不可卸下返回false
                if (index == 0)
                {
                    if (Weapons[0] != null && Weapons[0].Config != null && Weapons[0].Config.IsCantDisboard)
                    {
                        return false;
                    }
                }
                else if (index == 1)//第二个武器栏位卸下武器时，如果第一个栏位的武器是不可卸下的双手武器或者该武器不可卸下则返回false
                {
                    // A locked two-handed weapon in slot 0 also blocks removing slot 1. For
                    // example, slot 0 locked and two-handed with slot 1 removable gives false for
                    // index 1, while a locked one-handed weapon in slot 0 does not block slot 1.
                    if (Weapons[0] != null && Weapons[0].Config != null && Weapons[0].Config.IsCantDisboard && 
                        Weapons[0].Config.Weapon != null && Weapons[0].Config.Weapon.DoubleWeapon)
                    {
                        return false;
                    }
                    if (Weapons[1] != null && Weapons[1].Config != null && Weapons[1].Config.IsCantDisboard)
                    {
                        return false;
                    }
                }
            }
        }

        return true;
    }
    /// <summary>
    /// 卸下所有装备和武器
    /// </summary>
    public async Task UnEquipAllEquipAndWeapon(bool isClear)
    {
        // Equips are unequipped first, then weapons, each list walked from its end. The bounds
        // check skips an index that is no longer valid if an awaited unequip has shrunk the list.
        // Nothing is unequipped when Role is null. Weapons entries are null-checked but Equips
        // entries are not.
        if (Equips != null && Role != null)
        {
            //先卸下自身装备
            for (int i = Equips.Count - 1; i >= 0; i--)
            {
                if(i < Equips.Count)
                {
                    await Equips[i].UnEquipItem(Role, isClear);
                }
            }
        }
        if (Weapons != null && Role != null)
        {
            //再卸下武器
            for (int i = Weapons.Count - 1; i >= 0; i--)
            {
                if (i < Weapons.Count && Weapons[i] != null)
                {
                    await Weapons[i].UnEquipWeapon(Role, isClear);
                }
            }
        }
    }
    /// <summary>
    /// Gives every held item an acquisition timestamp, but only when no bag item, weapon or equip
    /// already has a nonzero one. Stamps are Unix-epoch milliseconds starting at the current UTC
    /// time and rising by one per item, in bag, weapon, equip order, so the order of acquisition is
    /// unique and kept. For example, two bag items and one weapon at time T get T, T+1 and T+2.
    /// </summary>
    private void _UpdateAllItemGetTimeStamp()
    {
        bool isExit = false;
        if (BagItems != null)
        {
            // A single nonzero stamp anywhere counts as existing data, and the whole backfill is
            // skipped.
            isExit = BagItems.Find(o => o != null && o.GetTimeStamp != 0) != null;
        }
        if (!isExit && Weapons != null)
        {
            isExit = Weapons.Find(o => o != null && o.GetTimeStamp != 0) != null;
            if (!isExit && Equips != null)
            {
                isExit = Equips.Find(o => o != null && o.GetTimeStamp != 0) != null;
            }
        }
        if (!isExit)
        {
            TimeSpan lNow = DateTime.UtcNow - new DateTime(1970, 1, 1);
            // Truncated to whole milliseconds before the sequential increments below.
            Int64 lSinceMs = Convert.ToInt64(lNow.TotalMilliseconds);//当前 Unix 时间戳毫秒
            if (BagItems != null)
            {
                for (int i = 0; i < BagItems.Count; i++)
                {
                    var item = BagItems[i];
                    if (item != null)
                    {
                        item.GetTimeStamp = lSinceMs;
                        lSinceMs++;
                    }
                }
            }
            if (Weapons != null)
            {
                for (int i = 0; i < Weapons.Count; i++)
                {
                    var item = Weapons[i];
                    if (item != null)
                    {
                        item.GetTimeStamp = lSinceMs;
                        lSinceMs++;
                    }
                }
            }
            if (Equips != null)
            {
                for (int i = 0; i < Equips.Count; i++)
                {
                    var item = Equips[i];
                    if (item != null)
                    {
                        item.GetTimeStamp = lSinceMs;
                        lSinceMs++;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 理智/信念奖励
    /// </summary>
    public async Task ConceptSelectAward()
    {
        // Adds the ConceptRecoverSan system value to current sanity through ChangeAttr as an add,
        // so it shows the tip and animation and fires buffs. A value of 0 or below grants nothing.
        // The float is passed as its string form.
        if (GetSystemAttributeValue(ERoleSystemAttribute.ConceptRecoverSan) > 0)
            await ChangeAttr(true, new MOD.ChangeAttrData(ERoleExtraAttribute.CurrentSan, GetSystemAttributeValue(ERoleSystemAttribute.ConceptRecoverSan).ToString(), false), "", true, true, null);
    }
    /// <summary>
    /// 个体解锁惩罚扣除San值上限。（early access 后更改为立即结算san值）
    /// </summary>
    public async Task PersonUnLockPunish()
    {
        // The float system value is truncated toward zero before use, so 2.7 costs 2 sanity. It is
        // applied as an add of the negated amount rather than through the remove path.
        int san = (int)GetSystemAttributeValue(ERoleSystemAttribute.PersonUseSan);
        if (san > 0)
            await ChangeAttr(true, new MOD.ChangeAttrData(ERoleExtraAttribute.CurrentSan, (-san).ToString(), false), "", true, true, null);
    }
    /// <summary>
    /// Wraps the single change in a one-item list so both overloads share the same event and buff
    /// handling.
    /// </summary>
    public async Task ChangeAttr(bool IsAdd, MOD.ChangeAttrData attrData, string sourceKey = "", bool playAnim = true, bool showChangeTip = true, BattleRole source = null)
    {
        await ChangeAttr(IsAdd, new List<MOD.ChangeAttrData> { attrData }, sourceKey, playAnim, showChangeTip, source);
    }
    /// <summary>
    /// 改变数值
    /// </summary>
    /// <param name="IsAdd">是否增加</param>
    /// <param name="sourceKey">来源，为空时不进行修改</param>
    /// <param name="playAnim">是否播放修改动画且弹出bubble</param>
    public async Task ChangeAttr(bool IsAdd, List<MOD.ChangeAttrData> attrDatas, string sourceKey = "", bool playAnim = true, bool showChangeTip = true, BattleRole source = null)
    {
        // One ChangeInfoData gathers the results of all entries, in order, and is then handed to
        // both the event and the buffs.
        ChangeInfoData changeInfo = new ChangeInfoData();
        changeInfo.TitleType = EChangeType.Attr;
        for (int i = 0; i < attrDatas.Count; i++)
        {
            // Entries are applied one by one and awaited in list order, so each sees the attribute
            // values left by the previous one.
            await UpdateAttributeByExDice(attrDatas[i], IsAdd, showChangeTip, sourceKey, changeInfo, playAnim);
        }
        // A single AttrChange event carries the whole list. The IsChange or IsRemove label follows
        // IsAdd.
        await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_Role.AttrChange, Role, attrDatas, IsAdd ? "IsChange" : "IsRemove", changeInfo, showChangeTip);
        // Cause-change buffs fire only for additions. They belong to the given source or, when
        // none is given, to this role.
        if (IsAdd)
        {
            BattleRole belongRole = null;
            if (source == null)
            {
                belongRole = Role;
            }
            else
            {
                belongRole = source;
            }
            if (belongRole != null)
            {
                await belongRole.TriggerBuffs(EBuffTriggerType.CauseAttrChange, new object[] { Role, attrDatas, changeInfo});
            }
        }

    }

    /// <summary>
    /// Assigns or removes a fixed-value modifier stored under sourceKey. The three selectors are
    /// independent, so one call can touch an attribute, a skill and an extra attribute at once, and
    /// None skips a selector. fixedValue is parsed with int.Parse only when adding; removal ignores
    /// it and needs the same sourceKey that was used to assign.
    /// </summary>
    public async Task ChangeFixedValue(bool isAdd, string fixedValue, string sourceKey, EHeroAttribute attr = EHeroAttribute.None, EExploreSkill skill = EExploreSkill.None, ERoleExtraAttribute extraAttr = ERoleExtraAttribute.None)
    {
        switch (attr)
        {
            case EHeroAttribute.None:
                break;
            default:
                // An attribute missing from the dictionary gets no modifier, but the dependent
                // values below are still recomputed.
                if (Attribute.AttrDict.ContainsKey(attr))
                {
                    if (isAdd)
                    {
                        Attribute.AttrDict[attr].AssignFixed(sourceKey, int.Parse(fixedValue));
                    }
                    else
                    {
                        Attribute.AttrDict[attr].RemoveFixed(sourceKey);
                    }
                }
                // Recomputes max HP, max MP or the damage bonus when CON, INT or STR changes, with
                // the change tip shown.
                await UpdateValueOnAttrChanged(attr, true);
                break;
        }
        switch (skill)
        {
            case EExploreSkill.None:
                break;
            default:
                {
                    // Only the first skill of that type gets the modifier. If none matches, the
                    // skill part does nothing.
                    RoleSkill targetSkill = RoleSkills.Find(o => o.SkillType == skill);
                    if (targetSkill != null)
                    {
                        if (isAdd)
                        {
                            targetSkill.SkillValue.AssignFixed(sourceKey, int.Parse(fixedValue));
                        }
                        else
                        {
                            targetSkill.SkillValue.RemoveFixed(sourceKey);
                        }
                    }
                }
                break;
        }
        switch (extraAttr)
        {
            case ERoleExtraAttribute.None:
                break;
            case ERoleExtraAttribute.CurrentHp:
                if (isAdd)
                {
                    Hp.AssignFixed(sourceKey, int.Parse(fixedValue));
                }
                else
                {
                    Hp.RemoveFixed(sourceKey);
                }
                break;
            case ERoleExtraAttribute.CurrentMp:
                if (isAdd)
                {
                    Mp.AssignFixed(sourceKey, int.Parse(fixedValue));
                }
                else
                {
                    Mp.RemoveFixed(sourceKey);
                }
                break;
            case ERoleExtraAttribute.CurrentSan:
                // The sanity state is read before and after the change, and the sanity buffs are
                // refreshed only when the state actually changes.
                ESanState oldSanState = SanState;
                if (isAdd)
                {
                    San.AssignFixed(sourceKey, int.Parse(fixedValue));
                }
                else
                {
                    San.RemoveFixed(sourceKey);
                }
                ESanState newSanState = SanState;
                if (oldSanState != newSanState)
                {
                    UpdataSanBuffState();
                }
                break;
            case ERoleExtraAttribute.Luck:
                if (isAdd)
                {
                    Luck.AssignFixed(sourceKey, int.Parse(fixedValue));
                }
                else
                {
                    Luck.RemoveFixed(sourceKey);
                }
                break;
            case ERoleExtraAttribute.Armor:
                if (isAdd)
                {
                    Armor.AssignFixed(sourceKey, int.Parse(fixedValue));
                }
                else
                {
                    Armor.RemoveFixed(sourceKey);
                }
                break;
        }
        // Raises AttrChange with an empty change list, a blank ChangeInfoData and no tip, so
        // listeners can refresh without a per-value breakdown.
        await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_Role.AttrChange, Role, new List<MOD.ChangeAttrData>(), isAdd ? "IsChange" : "IsRemove", new ChangeInfoData(), false);
    }
    /// <summary>
    /// Adds or removes a max-value modifier under sourceKey. It follows the same structure and
    /// selector rules as ChangeFixedValue, with int.Parse used only when adding. For extra
    /// attributes it handles HP, MP, sanity and Dodge rather than Luck and Armor.
    /// </summary>
    public async Task ChangeMaxValue(bool isAdd, string addValue, string sourceKey, EHeroAttribute attr = EHeroAttribute.None, EExploreSkill skill = EExploreSkill.None, ERoleExtraAttribute extraAttr = ERoleExtraAttribute.None)
    {
        switch (attr)
        {
            case EHeroAttribute.None:
                break;
            default:
                if (Attribute.AttrDict.ContainsKey(attr))
                {
                    if (isAdd)
                    {
                        Attribute.AttrDict[attr].AddMax(sourceKey, int.Parse(addValue));
                    }
                    else
                    {
                        Attribute.AttrDict[attr].RemoveMax(sourceKey);
                    }
                }
                await UpdateValueOnAttrChanged(attr, true);
                break;
        }
        switch (skill)
        {
            case EExploreSkill.None:
                break;
            default:
                {
                    RoleSkill targetSkill = RoleSkills.Find(o => o.SkillType == skill);
                    if (targetSkill != null)
                    {
                        if (isAdd)
                        {
                            targetSkill.SkillValue.AddMax(sourceKey, int.Parse(addValue));
                        }
                        else
                        {
                            targetSkill.SkillValue.RemoveMax(sourceKey);
                        }
                    }
                }
                break;
        }
        switch (extraAttr)
        {
            case ERoleExtraAttribute.None:
                break;
            case ERoleExtraAttribute.CurrentHp:
                if (isAdd)
                {
                    Hp.AddMax(sourceKey, int.Parse(addValue));
                }
                else
                {
                    Hp.RemoveMax(sourceKey);
                }
                break;
            case ERoleExtraAttribute.CurrentMp:
                if (isAdd)
                {
                    Mp.AddMax(sourceKey, int.Parse(addValue));
                }
                else
                {
                    Mp.RemoveMax(sourceKey);
                }
                break;
            case ERoleExtraAttribute.CurrentSan:
                ESanState oldSanState = SanState;
                if (isAdd)
                {
                    San.AddMax(sourceKey, int.Parse(addValue));
                }
                else
                {
                    San.RemoveMax(sourceKey);
                }
                ESanState newSanState = SanState;
                if (oldSanState != newSanState)
                {
                    UpdataSanBuffState();
                }
                break;
            case ERoleExtraAttribute.Dodge:
                if (isAdd)
                {
                    // Dodge goes to MaxDodgeValue through Add, not AddMax. Removal still uses
                    // RemoveMax with the same sourceKey.
                    MaxDodgeValue.Add(sourceKey, int.Parse(addValue));
                }
                else
                {
                    MaxDodgeValue.RemoveMax(sourceKey);
                }
                break;
        }
        await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_Role.AttrChange, Role, new List<MOD.ChangeAttrData>(), isAdd ? "IsChange" : "IsRemove", new ChangeInfoData(), false);
    }
    /// <summary>
    /// Recomputes values that depend on a base attribute. CON resets max HP, INT resets max MP and
    /// STR refreshes the damage bonus dice; any other attribute does nothing. showChangeTip only
    /// affects the CON case.
    /// </summary>
    public async Task UpdateValueOnAttrChanged(EHeroAttribute attr, bool showChangeTip)
    {
        switch (attr)
        {
            case EHeroAttribute.None:
                break;
            case EHeroAttribute.CON:
                {
                    int oldValue = GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp);
                    int maxValue = GetBaseMaxHp();
                    Hp.SetMax(maxValue);
                    // The tip reflects the change in current HP caused by SetMax, not the change
                    // in the maximum. For example, if current HP was 12 and becomes 10 after the
                    // new maximum, 2 is shown as a loss; if current HP is unchanged, nothing is
                    // shown.
                    int changevalue = GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp) - oldValue;
                    if (changevalue != 0 && Role != null && Role.Model != null && Role.Model.Hud != null && showChangeTip)
                    {
                        Role.Model.Hud.ShowHudNum(Mathf.Abs(changevalue), Role.Model.transform, changevalue < 0);
                    }
                }
                break;
            case EHeroAttribute.INT:
                {
                    int maxValue = GetBaseMaxMp();
                    Mp.SetMax(maxValue);
                }
                break;
            case EHeroAttribute.STR:
                if (DamageBonus != null)
                {
                    DamageBonus.FreshDiceValue(AddDamage);
                }
                break;
        }
    }
    /// <summary>
    /// Returns the current value of one extra attribute. None, any type without a case, and any
    /// exception thrown while reading return 0.
    /// </summary>
    public int GetRoleExtraAttrValue(ERoleExtraAttribute type)
    {
        try
        {
            switch (type)
            {
                case ERoleExtraAttribute.CurrentHp:
                    return Hp.Value;
                case ERoleExtraAttribute.CurrentMp:
                    return Mp.Value;
                case ERoleExtraAttribute.CurrentSan:
                    return San.Value;
                case ERoleExtraAttribute.AddDamage:
                    if (DamageBonus != null)
                    {
                        return DamageBonus.AddValue;
                    }
                    return 0;
                case ERoleExtraAttribute.Bullet:
                    return Bullet;
                // Armor is the sum of the positive Armor of every weapon and equip plus the role's
                // own Armor value, which is added without a sign check. For example, a weapon with
                // 2, equips with 3 and -1, and own armor 1 give 2 + 3 + 1 = 6. The IgnoreArmor tag
                // forces 0.
                case ERoleExtraAttribute.Armor:
                    {
                        //护甲数值-无视护甲时不计算
                        if (RoleTags.Contains(ERoleTag.IgnoreArmor))
                        {
                            return 0;
                        }
                        int maxValue = 0;
                        //查找角色武器护甲
                        if (Weapons != null)
                        {
                            for (int i = 0; i < Weapons.Count; i++)
                            {
                                MOD_Dynamic_Item item = Weapons[i];
                                if (item != null && item.Armor > 0)
                                {
                                    //叠加所有物品的护甲值
                                    maxValue += item.Armor;
                                }
                            }
                        }
                        //查找角色装备护甲
                        if (Equips != null)
                        {
                            for (int i = 0; i < Equips.Count; i++)
                            {
                                MOD_Dynamic_Item item = Equips[i];
                                if (item != null && item.Armor > 0)
                                {
                                    //叠加所有物品的护甲值
                                    maxValue += item.Armor;
                                }
                            }
                        }
                        //加上角色本身的护甲值
                        maxValue += Armor.Value;
                        return maxValue;
                    }
                case ERoleExtraAttribute.None:
                    break;
                case ERoleExtraAttribute.Gold:
                    // Gold is cast to int, dropping any fraction.
                    return (int)Gold;
                case ERoleExtraAttribute.Parts:
                    return Parts;
                case ERoleExtraAttribute.Luck:
                    return Luck.Value;
                case ERoleExtraAttribute.Dodge:
                    return Dodge;
                case ERoleExtraAttribute.Speed:
                    return Speed;
                case ERoleExtraAttribute.MoonLightStone:
                    return MoonLightStone;
                case ERoleExtraAttribute.HpRover:
                    return AutoRecoverHp.Value;
                case ERoleExtraAttribute.MpRover:
                    return AutoRecoverMp.Value;
            }
        }
        catch (Exception)
        {
        }
        return 0;
    }
    /// <summary>
    /// Returns 0 for None and when no attribute data exists, so a missing value cannot be told
    /// apart from a real 0.
    /// </summary>
    public int GetAttributeValue(EHeroAttribute type)
    {
        if (type == EHeroAttribute.None)
        {
            return 0;
        }
        int finalResult = 0;
        if (Attribute != null)
        {
            finalResult = Attribute.GetValue(type);
        }
        return finalResult;
    }
    /// <summary>
    /// Same rules as GetAttributeValue, but reads the maximum.
    /// </summary>
    public int GetAttributeMaxValue(EHeroAttribute type)
    {
        if (type == EHeroAttribute.None)
        {
            return 0;
        }
        int finalResult = 0;
        if (Attribute != null)
        {
            finalResult = Attribute.GetMaxValue(type);
        }
        return finalResult;
    }
    /// <summary>
    /// Reads the current value of the first skill of that type. None, a null skill list and a
    /// missing skill all give 0.
    /// </summary>
    public int GetSkillValue(EExploreSkill type)
    {
        if (type == EExploreSkill.None)
        {
            return 0;
        }
        int finalResult = 0;
        if (RoleSkills != null)
        {
            var skill = RoleSkills.Find(o => o.SkillType == type);
            if (skill != null)
            {
                finalResult = skill.SkillValue.Value;
            }
        }
        return finalResult;
    }
    /// <summary>
    /// Same lookup as GetSkillValue, but returns the skill's minimum.
    /// </summary>
    public int GetSkillMinValue(EExploreSkill type)
    {
        if (type == EExploreSkill.None)
        {
            return 0;
        }
        int finalResult = 0;
        if (RoleSkills != null)
        {
            var skill = RoleSkills.Find(o => o.SkillType == type);
            if (skill != null)
            {
                finalResult = skill.SkillValue.MinValue;
            }
        }
        return finalResult;
    }
    /// <summary>
    /// Same lookup as GetSkillValue, but returns the skill's maximum.
    /// </summary>
    public int GetSkillMaxValue(EExploreSkill type)
    {
        if (type == EExploreSkill.None)
        {
            return 0;
        }
        int finalResult = 0;
        if (RoleSkills != null)
        {
            var skill = RoleSkills.Find(o => o.SkillType == type);
            if (skill != null)
            {
                finalResult = skill.SkillValue.MaxValue;
            }
        }
        return finalResult;
    }
    /// <summary>
    /// Reads one system attribute as a float. None, types without a case and any exception return
    /// 0, because the result is set only after a successful read.
    /// </summary>
    public float GetSystemAttributeValue(ERoleSystemAttribute type)
    {
        float finalResult = 0;
        if (type == ERoleSystemAttribute.None)
        {
            return 0;
        }
        try
        {
            switch (type)
            {
                case ERoleSystemAttribute.SanFailRatio:
                    finalResult = SystemAttribute.SanCheckFailRatio.Value;
                    break;
                case ERoleSystemAttribute.ConceptRecoverSan:
                    // A positive MaxSanLimit caps the recovery. For example, recovery 15 with a
                    // limit of 10 gives 10; with a limit of 0 or below, the full 15 is returned.
                    if (MaxSanLimit > 0)
                        finalResult = Mathf.Min(SystemAttribute.AddConceptRecoverSan.Value, MaxSanLimit);
                    else
                        finalResult = SystemAttribute.AddConceptRecoverSan.Value;
                    break;
                case ERoleSystemAttribute.MaxSan:
                    finalResult = SystemAttribute.MaxSan.Value;
                    break;
                case ERoleSystemAttribute.GreatSuccessBorder:
                    finalResult = SystemAttribute.GreatSuccessBorder.Value;
                    break;
                case ERoleSystemAttribute.GreatFailBorder:
                    finalResult = SystemAttribute.GreatFailBorder.Value;
                    break;
                case ERoleSystemAttribute.SanWeaknessBorder:
                    finalResult = SystemAttribute.SanRangeData.SanWeakUpperLimit.Value;
                    break;
                case ERoleSystemAttribute.SanCollapseBorder:
                    finalResult = SystemAttribute.SanRangeData.SanCollapseUpperLimit.Value;
                    break;
                case ERoleSystemAttribute.PersonUseSan:
                    finalResult = SystemAttribute.NewPersonUseSan.Value;
                    break;
                case ERoleSystemAttribute.AddDiceConsume:
                    finalResult = SystemAttribute.AddDiceAgainConsume.Value;
                    break;
                case ERoleSystemAttribute.SanNormalBorder:
                    finalResult = SystemAttribute.SanRangeData.SanNormalUpperLimit.Value;
                    break;
            }
        }
        catch
        {
        }
        return finalResult;
    }
    /// <summary>
    /// Returns the live VariableData behind a stat, so changes to the result change the role
    /// directly. Lookup order is attribute, then skill, then extra attribute, and the first
    /// non-None selector that resolves wins. The Dodge case returns ExtraDodgeValue, not
    /// MaxDodgeValue.
    /// </summary>
    public VariableData<int> GetVariableData(
       EHeroAttribute attribute = EHeroAttribute.None,
       EExploreSkill skill = EExploreSkill.None,
       ERoleExtraAttribute extraAttr = ERoleExtraAttribute.None)
    {

        if (attribute != EHeroAttribute.None && Attribute != null && Attribute.AttrDict != null
              && Attribute.AttrDict.ContainsKey(attribute))
        {
            return Attribute.AttrDict[attribute];
        }
        if (skill != EExploreSkill.None && skill != EExploreSkill.None && RoleSkills != null)
        {
            var s = RoleSkills.Find(o => o.SkillType == skill);
            if (s != null)
            {
                return s.SkillValue;
            }
        }
        if (extraAttr != ERoleExtraAttribute.None)
        {
            switch (extraAttr)
            {
                case ERoleExtraAttribute.CurrentHp:
                    return Hp;
                case ERoleExtraAttribute.CurrentMp:
                    return Mp;
                case ERoleExtraAttribute.CurrentSan:
                    return San;
                case ERoleExtraAttribute.Dodge:
                    return ExtraDodgeValue;
                case ERoleExtraAttribute.Armor:
                    return Armor;
                case ERoleExtraAttribute.Luck:
                    return Luck;
            }
        }
        // When nothing resolves, a new detached instance is returned, so writes to it are not
        // stored on the role.
        return new VariableData<int>();
    }
    /// <summary>
    /// 计算角色最大生命值
    /// </summary>
    public int GetBaseMaxHp()
    {
        //火花运输者 的 Hp_extra 为null
        if (ConfigData == null)
            return Mathf.Max(1, Mathf.CeilToInt(GetAttributeValue(EHeroAttribute.CON) * BattleConfig.Instance.HpCalculationRatio));
        else
            return Mathf.Max(1, ConfigData.HP_Extra + Mathf.CeilToInt(GetAttributeValue(EHeroAttribute.CON) * BattleConfig.Instance.HpCalculationRatio));
    }
    /// <summary>
    /// 计算角色最大魔法值
    /// </summary>
    public int GetBaseMaxMp()
    {
        // Max MP is MP_Extra plus INT times the MP ratio, rounded up, with a floor of 0; max HP
        // uses the same shape with a floor of 1. For example, INT 51 with ratio 0.5 gives
        // ceil(25.5) = 26, and with MP_Extra 2 the result is 28. Without config data the extra
        // term is dropped.
        if (ConfigData == null)
            return Mathf.Max(0, Mathf.CeilToInt(GetAttributeValue(EHeroAttribute.INT) * BattleConfig.Instance.MpCalculationRatio));
        else
            return Mathf.Max(0, ConfigData.MP_Extra + Mathf.CeilToInt(GetAttributeValue(EHeroAttribute.INT) * BattleConfig.Instance.MpCalculationRatio));
    }
    /// <summary>
    /// Builds the strength damage bonus as dice text. Below 30 it is "0"; otherwise the upper bound
    /// is ceil(str / 20). For example, 30 gives "1-2", 41 gives "1-3", 60 gives "1-3" and 61 gives
    /// "1-4".
    /// </summary>
    public string GetAddDamage(int str)
    {
        string value = "";
        if (str < 30)
        {
            value = "0";
        }
        else
        {
            int f = (int)Math.Ceiling(str / 20f);
            if (f == 1)
            {
                value = "1";
            }
            else
            {
                value = "1-" + f.ToString();
            }
        }
        return value;
    }
    /// <summary>
    /// 设置常规属性，最大值和最小值固定
    /// </summary>
    /// <param name="tarAttr"></param>
    /// <param name="configData"></param>
    private void _LimitAttrRange(BaseAttribute tarAttr, MOD.CharacterData configData)
    {
        // Sets the range rules on every entry of the attribute set. With config data, Human,
        // Investigator and Partner types get CON bounded to 10–90 and every other attribute to
        // 0–90, while any other character type has its min/max and max recording turned off.
        // Without config data, only a hero or hero NPC gets the 10–90 and 0–90 bounds, and every
        // other role is left unchanged. A null attribute set is ignored.
        if (tarAttr == null)
        {
            return;
        }

        if (configData != null)
        {
            //探索者/调查员/调查员搭档
            if (configData.CharacterType == ERoleType.Human ||
                 configData.CharacterType == ERoleType.Investigator ||
                 configData.CharacterType == ERoleType.Partner)
            {
                var iterator = tarAttr.AttrDict.GetEnumerator();
                while (iterator.MoveNext())
                {
                    if (iterator.Current.Key == EHeroAttribute.CON)
                    {
                        iterator.Current.Value.SetMinMax(10, 90);
                    }
                    else
                    {
                        iterator.Current.Value.SetMinMax(0, 90);
                    }
                }
            }
            else
            {
                var iterator = tarAttr.AttrDict.GetEnumerator();
                while (iterator.MoveNext())
                {
                    // Both flags are cleared for every attribute, so non-investigator characters
                    // keep no fixed range and no recorded max.
                    iterator.Current.Value._isExitMinMax = false;
                    iterator.Current.Value._isRecordMax = false;
                }
            }
        }
        else
        {
            if (Role != null)
            {
                //主角/主角NPC
                bool isHero = Role.IsHero;
                // Checked with a type test first, so a role that is not a BattleNpcRole is never
                // cast.
                bool isHeroNpc = Role is BattleNpcRole && ((BattleNpcRole)Role).IsHeroNpc;
                if (isHero || isHeroNpc)
                {
                    var iterator = tarAttr.AttrDict.GetEnumerator();
                    while (iterator.MoveNext())
                    {
                        if (iterator.Current.Key == EHeroAttribute.CON)
                        {
                            iterator.Current.Value.SetMinMax(10, 90);
                        }
                        else
                        {
                            iterator.Current.Value.SetMinMax(0, 90);
                        }
                    }
                }
            }
        }
    }
}
