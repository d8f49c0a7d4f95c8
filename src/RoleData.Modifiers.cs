/*
 * Holds the modifier logic that `RoleData` applies to a role's numbers: it clamps skill ranges,
 * gives the bounds of each extra attribute, and attaches or detaches keyed extra dice,
 * additional-damage entries and dice-border adjustments. The sanity logic compares current SAN
 * against the system border attributes. `GetRoleSanState` turns that into a state, which
 * `GetSanBuffMagicRecover` and `GetSanBuffRecover` reuse, while `UpdataSanBuffState` switches on
 * the stored `SanState` to keep the matching buff. Most add and remove pairs are matched by a
 * source key, so a removal only undoes what the same key added. The trait helpers mark up to five
 * starting traits and then top up crazy traits from the trait factory. The career helpers build
 * the unlock record from the hall library and apply a keyed +10 to chosen focus skills.
 */
using System;
using Cysharp.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Game;
using GamePlayEvent;
using UnityEngine;
using MOD;

public partial class RoleData : MOD_ES3Data
{
    /// <summary>
    /// 限制八维能力/本职技能上限
    /// </summary>
    public void LimitSkillRange()
    {
        // With no skill list nothing is changed.
        if (RoleSkills != null)
        {
            // Only Human, Investigator and Partner roles take the human branch; every other role
            // type takes the monster branch and never gets a `SetMaxLimit` call.
            if (RoleType == ERoleType.Human || RoleType == ERoleType.Investigator || RoleType == ERoleType.Partner)
            {
                //人类卡的话需要判断本职
                if (Career != null)
                {
                    //本职技能 将上限从50放到90
                    int goodCount = 0;
                    // Flags every skill whose type id is listed in `GoodAtSkills` as a pro skill.
                    // Ids are ints compared against the cast `SkillType`, and ids with no matching
                    // skill are skipped. The flag is only set here, never cleared, so a skill
                    // flagged earlier stays flagged.
                    while (goodCount < GoodAtSkills.Count)
                    {
                        RoleSkill skill = RoleSkills.Find(o => (int) o.SkillType == GoodAtSkills[goodCount]);
                        if (skill != null)
                        {
                            skill.IsProSkill = true;
                        }

                        goodCount++;
                    }

                    // Each human skill gets a range of 1 to 90 and a hard limit of 99, and both
                    // branches below use the same numbers.
                    for (int i = 0; i < RoleSkills.Count; i++)
                    {
                        RoleSkill skill = RoleSkills[i];
                        if (skill.IsProSkill)
                        {
                            skill.SkillValue.SetMinMax(1, 90);
                        }
                        else
                        {
                            skill.SkillValue.SetMinMax(1, 90);
                        }

                        skill.SkillValue.SetMaxLimit(99);
                    }
                }
                else
                {
                    // A human with no career gets no pro flags but the same 1 to 90 range and 99
                    // limit.
                    for (int i = 0; i < RoleSkills.Count; i++)
                    {
                        RoleSkill skill = RoleSkills[i];
                        skill.SkillValue.SetMinMax(1, 90);
                        skill.SkillValue.SetMaxLimit(99);
                    }
                }
            }
            else
            {
                //怪物直接检测
                for (int i = 0; i < RoleSkills.Count; i++)
                {
                    RoleSkill skill = RoleSkills[i];
                    // Monster skills get a range of 1 to 100. The max limit is left as it was
                    // because `SetMaxLimit` is not called.
                    skill.SkillValue.SetMinMax(1, 100);
                }
            }
        }
    }


    /// <summary>
    /// Gives the upper bound for an extra attribute. HP is floored at 1, MP at 0 and SAN at 10, so
    /// a `San.MaxValue` of 5 yields 10. AddDamage uses the bonus value, or 0 without a
    /// `DamageBonus`. Pool-like attributes are unbounded, and an unlisted type or a thrown
    /// exception falls through to `int.MaxValue`.
    /// </summary>
    public int GetRoleExtraAttrMaxValue(ERoleExtraAttribute type)
    {
        try
        {
            switch (type)
            {
                case ERoleExtraAttribute.CurrentHp:
                    return Mathf.Max(1, Hp.MaxValue);
                case ERoleExtraAttribute.CurrentMp:
                    return Mathf.Max(0,Mp.MaxValue);
                case ERoleExtraAttribute.CurrentSan:
                    return Mathf.Max(10,San.MaxValue);
                case ERoleExtraAttribute.AddDamage:
                    if (DamageBonus != null)
                    {
                        return DamageBonus.GetValue(true);
                    }
                    return 0;
                case ERoleExtraAttribute.Luck:
                    return Luck.MaxValue;
                case ERoleExtraAttribute.Gold:
                case ERoleExtraAttribute.Bullet:
                case ERoleExtraAttribute.Armor:
                case ERoleExtraAttribute.Parts:
                case ERoleExtraAttribute.Dodge:
                case ERoleExtraAttribute.Speed:
                case ERoleExtraAttribute.MoonLightStone:
                    return int.MaxValue;
            }
            
        }
        catch (Exception e)
        {
        }

        return int.MaxValue;
    }

    /// <summary>
    /// Gives the lower bound for an extra attribute. HP, MP and SAN come from their own `MinValue`,
    /// and most resources bottom at 0. Speed returns `int.MinValue`, so it may go negative.
    /// Unlisted types and exceptions fall through to 0.
    /// </summary>
    public int GetRoleExtraAttrMinValue(ERoleExtraAttribute type)
    {
        try
        {
            switch (type)
            {
                case ERoleExtraAttribute.CurrentHp:
                    return Hp.MinValue;
                case ERoleExtraAttribute.CurrentMp:
                    return Mp.MinValue;
                case ERoleExtraAttribute.CurrentSan:
                    return San.MinValue;
                case ERoleExtraAttribute.AddDamage:
                    if (DamageBonus != null)
                    {
                        return DamageBonus.GetMinValue();
                    }
                    return 0;
                case ERoleExtraAttribute.Gold:
                case ERoleExtraAttribute.Bullet:
                case ERoleExtraAttribute.Luck:
                case ERoleExtraAttribute.Armor:
                case ERoleExtraAttribute.Parts:
                case ERoleExtraAttribute.Dodge:
                case ERoleExtraAttribute.MoonLightStone:
                    return 0;
                case ERoleExtraAttribute.Speed:
                    return int.MinValue;
            }
        }
        catch (Exception e)
        {
        }

        return 0;
    }

    /// <summary>
    /// 添加特殊骰
    /// </summary>
    /// <param name="type"></param>
    /// <param name="count"></param>
    public void AddExDice(EDiceValueType type, int count,bool isTemp,string key)
    {
        // Skill adds the dice to every skill, Attr to every entry of `Attribute.AttrDict`, and
        // Custom to the shared `CommonExDice`. Other types are ignored. `RemoveExDice` must get
        // the same type and key to undo it.
        switch (type)
        {
            case EDiceValueType.Skill:
                for (int i = 0; i < RoleSkills.Count; i++)
                {
                    RoleSkills[i].SkillValue.AddDice(isTemp,count,key);
                }
                break;
            case EDiceValueType.Attr:
                foreach (var kvp in Attribute.AttrDict)
                {
                    kvp.Value.AddDice(isTemp, count, key);
                }
                break;
            case EDiceValueType.Custom:
                CommonExDice.AddDice(isTemp,count,key);
                break;
        }
    }

    public void RemoveExDice(EDiceValueType type,string key)
    {
        // Removes by key from the same targets that `AddExDice` used for this type. The Attr case
        // tolerates a null `Attribute`.
        switch (type)
        {
            case EDiceValueType.Skill:
                for (int i = 0; i < RoleSkills.Count; i++)
                {
                    RoleSkills[i].SkillValue.RemoveDice(key);
                }
                break;
            case EDiceValueType.Attr:
                if (Attribute != null)
                {
                    foreach (var kvp in Attribute.AttrDict)
                    {
                        kvp.Value.RemoveDice(key);
                    }
                }
                break;
            case EDiceValueType.Custom:
                CommonExDice.RemoveDice(key);
                break;
        }
    }

    /// <summary>
    /// 添加角色附加骰
    /// </summary> 
    public void AddExtraAttrExDice(ERoleExtraAttribute extraAttr, int count, bool isTemp,string key)
    {
        // Only CurrentSan and Dodge own a separate dice pool. Any other extra attribute is
        // silently ignored, both here and in `RemoveExtraAttrExDice`.
        switch (extraAttr)
        {
            case ERoleExtraAttribute.CurrentSan:
                CurrentSanExDice.AddDice(isTemp,count,key);
                break;
            case ERoleExtraAttribute.Dodge:
                DodgeExDice.AddDice(isTemp,count,key);
                break;
        }
    }
    
    /// <summary>
    /// 移除角色附加骰
    /// </summary>
    public void RemoveExtraAttrExDice(ERoleExtraAttribute extraAttr, string key)
    {
        switch (extraAttr)
        {
            case ERoleExtraAttribute.CurrentSan:
                CurrentSanExDice.RemoveDice(key);
                break;
            case ERoleExtraAttribute.Dodge:
                DodgeExDice.RemoveDice(key);
                break;
        }
    }

    /// <summary>
    /// Reloads buff effects one at a time, awaiting each before the next. Buffs with a null
    /// `Config` are skipped.
    /// </summary>
    public async Task ReloadBuffFX()
    {
        if (BuffList != null)
        {
            for (int i = 0; i < BuffList.Count; i++)
            {
                BuffData data = BuffList[i];
                if (data.Config != null)
                {
                    bool isPlayFx = false;
                    
                    // A buff marked to play only in battle reloads only while a battle is running,
                    // a `GameWorld` instance exists and it is not exiting the battle. Unmarked
                    // buffs always reload.
                    if (data.Config.PlayFxInBattle)
                    {
                        if (BattleHelper.IsInBattle)
                        {
                            if (Singleton<GameWorld>.HasInstance)
                            {
                                if (Singleton<GameWorld>.Instance.IsExitBattle == false)
                                {
                                    isPlayFx = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        isPlayFx = true;
                    }

                    if (isPlayFx)
                    {
                        await data.ReloadBuffFx(Role);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Gives the SAN change for the current band. It is positive in the full band, zero in the
    /// neutral band and zero or negative in the weak and collapse bands. With borders Normal 70,
    /// Weakness 30 and Collapse 10, SAN 80 is full, 31 to 70 is neutral, 11 to 30 is weak and 0 to
    /// 10 is collapse.
    /// </summary>
    public int GetSanChange()
    {
        if (RoleType == ERoleType.Human || RoleType == ERoleType.Investigator || RoleType == ERoleType.Partner)
        {
            // 人类角色才有SAN值计算规则
            int sanFullAddValue = BattleConfig.Instance.SanFullMaxAddSkill;
            // These are the config caps: the largest gain in the full band and the deepest loss in
            // the lower bands. Traits below may replace them.
            int sanWeakDecValue = BattleConfig.Instance.SanWeakMaxDecreaseSkill;
            if (Role != null)
            {
                // 赦免
                if (TraitHelper.HaveTrait(Role, GameConstants.FORGIVE_TRAIT_ID))
                {
                    MOD_Dynamic_Trait trait = TraitHelper.GetTraitData(Role, GameConstants.FORGIVE_TRAIT_ID);
                    if (trait != null && trait.CurrentState == ETraitState.Wake)
                    {
                        // An awake forgive trait replaces the full-band cap with 25, whatever the
                        // config holds.
                        sanFullAddValue = 25;
                    }
                }
                // 安心
                if (TraitHelper.HaveTrait(Role, GameConstants.RELIEF_TRAIT_ID))
                {
                    MOD_Dynamic_Trait trait = TraitHelper.GetTraitData(Role, GameConstants.RELIEF_TRAIT_ID);
                    if (trait != null && trait.CurrentState == ETraitState.Wake)
                    {
                        // An awake relief trait replaces the loss floor with -15.
                        sanWeakDecValue = -15;
                    }
                }
            }
            int currentSanValue = GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentSan);

            // Negative SAN is treated as 0, so it lands in the collapse band instead of matching
            // no band.
            if (currentSanValue < 0)
            {
                currentSanValue = 0;
            }

            // The full band runs from NormalBorder+1 to 100. SAN above 100 matches no band and
            // returns 0, and an immunity buff also leads to 0.
            if (currentSanValue >= GetSystemAttributeValue(ERoleSystemAttribute.SanNormalBorder) + 1 && currentSanValue <= 100)
            {
                // 状态：理智满值
                if (!BuffHelper.HaveImmunizationBuff(Role, GameConstants.SAN_FULL_BUFF_ID))
                {
                    // Gives the excess over the band start, capped. With Normal 70 and a cap of
                    // 20, SAN 80 gives min(80-71, 20) = 9, and SAN 100 gives min(29, 20) = 20.
                    return (int)Mathf.Min(currentSanValue - (GetSystemAttributeValue(ERoleSystemAttribute.SanNormalBorder) + 1), sanFullAddValue);
                }
            }
            else if (currentSanValue >= GetSystemAttributeValue(ERoleSystemAttribute.SanWeaknessBorder) + 1 && currentSanValue <= GetSystemAttributeValue(ERoleSystemAttribute.SanNormalBorder))
            {
                // 状态：中立
                return 0;
            }
            else if (currentSanValue >= GetSystemAttributeValue(ERoleSystemAttribute.SanCollapseBorder) + 1 && currentSanValue <= GetSystemAttributeValue(ERoleSystemAttribute.SanWeaknessBorder))
            {
                // 状态：弱理智
                if (!BuffHelper.HaveImmunizationBuff(Role, GameConstants.SAN_WEAK_BUFF_ID))
                {
                    // SAN minus WeaknessBorder is zero or negative here, and `Max` limits the loss
                    // to the floor. With Weakness 30 and a floor of -15, SAN 20 gives max(-10,
                    // -15) = -10, and SAN 11 gives max(-19, -15) = -15.
                    return (int)Mathf.Max(currentSanValue - GetSystemAttributeValue(ERoleSystemAttribute.SanWeaknessBorder), sanWeakDecValue);
                }
            }
            else if (currentSanValue >= 0 && currentSanValue <= GetSystemAttributeValue(ERoleSystemAttribute.SanCollapseBorder))
            {
                // 状态：判疯
                if (!BuffHelper.HaveImmunizationBuff(Role, GameConstants.SAN_COLLAPSE_BUFF_ID))
                {
                    // Uses the same expression, still measured from `SanWeaknessBorder`. With
                    // Weakness 30, SAN 5 gives max(-25, -15) = -15.
                    return (int)Mathf.Max(currentSanValue - GetSystemAttributeValue(ERoleSystemAttribute.SanWeaknessBorder), sanWeakDecValue);
                }
            }
        }
        // Reached for non-human role types, for SAN above 100, and when an immunity buff blocks
        // the band's result.
        return 0;
    }

    /// <summary>
    /// Uses the same bands as `GetSanChange` but with no clamps. Any SAN above NormalBorder counts
    /// as Full, and any SAN at or below CollapseBorder, negatives included, counts as Collapse.
    /// Immunity to a band's buff reports None instead of that state.
    /// </summary>
    public ESanState GetRoleSanState()
    {
        if (RoleType == ERoleType.Human || RoleType == ERoleType.Investigator || RoleType == ERoleType.Partner)
        {
            // 玩家角色和队友角色才有SAN值计算规则
            int currentSanValue = GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentSan);
            if (currentSanValue >= GetSystemAttributeValue(ERoleSystemAttribute.SanNormalBorder) + 1)
            {
                // 状态：理智满值
                if (!BuffHelper.HaveImmunizationBuff(Role, GameConstants.SAN_FULL_BUFF_ID))
                {
                    return ESanState.Full;
                }
            }
            else if (currentSanValue >= GetSystemAttributeValue(ERoleSystemAttribute.SanWeaknessBorder) + 1 && currentSanValue <= GetSystemAttributeValue(ERoleSystemAttribute.SanNormalBorder))
            {
                // 状态：中立
                return ESanState.None;
            }
            else if (currentSanValue >= GetSystemAttributeValue(ERoleSystemAttribute.SanCollapseBorder) + 1 && currentSanValue <= GetSystemAttributeValue(ERoleSystemAttribute.SanWeaknessBorder))
            {
                // 状态：弱理智
                if (!BuffHelper.HaveImmunizationBuff(Role, GameConstants.SAN_WEAK_BUFF_ID))
                {
                    return ESanState.Weak;
                }
            }
            else if (currentSanValue <= GetSystemAttributeValue(ERoleSystemAttribute.SanCollapseBorder))
            {
                // 状态：判疯
                if (!BuffHelper.HaveImmunizationBuff(Role, GameConstants.SAN_COLLAPSE_BUFF_ID))
                {
                    return ESanState.Collapse;
                }
            }
        }
        return ESanState.None;
    }

    /// <summary>
    /// 理智状态BUFF发生变化
    /// </summary>
    public void UpdataSanBuffState()
    {
        // Switches on the stored `SanState`, not on `GetRoleSanState`, so that property must
        // already hold the wanted state. Each case removes the other SAN buffs before adding its
        // own, which leaves at most one of the three on the role.
        if (RoleType == ERoleType.Human || RoleType == ERoleType.Partner || RoleType == ERoleType.Investigator)
        {
            switch (SanState)
            {
                case ESanState.Full:
                    BuffHelper.RemoveBuff(Role, GameConstants.SAN_WEAK_BUFF_ID);
                    BuffHelper.RemoveBuff(Role, GameConstants.SAN_COLLAPSE_BUFF_ID);
                    BuffHelper.AddBuff(Role, Role, GameConstants.SAN_FULL_BUFF_ID);
                    break;
                case ESanState.None:
                    BuffHelper.RemoveBuff(Role, GameConstants.SAN_FULL_BUFF_ID);
                    BuffHelper.RemoveBuff(Role, GameConstants.SAN_WEAK_BUFF_ID);
                    BuffHelper.RemoveBuff(Role, GameConstants.SAN_COLLAPSE_BUFF_ID);
                    break;
                case ESanState.Weak:
                    BuffHelper.RemoveBuff(Role, GameConstants.SAN_FULL_BUFF_ID);
                    BuffHelper.RemoveBuff(Role, GameConstants.SAN_COLLAPSE_BUFF_ID);
                    BuffHelper.AddBuff(Role, Role, GameConstants.SAN_WEAK_BUFF_ID);
                    break;
                case ESanState.Collapse:
                    BuffHelper.RemoveBuff(Role, GameConstants.SAN_FULL_BUFF_ID);
                    BuffHelper.RemoveBuff(Role, GameConstants.SAN_WEAK_BUFF_ID);
                    BuffHelper.AddBuff(Role, Role, GameConstants.SAN_COLLAPSE_BUFF_ID);
                    break;
            }
        }
        else
        {
            // Non-human roles never keep a SAN buff.
            BuffHelper.RemoveBuff(Role, GameConstants.SAN_WEAK_BUFF_ID);
            BuffHelper.RemoveBuff(Role, GameConstants.SAN_COLLAPSE_BUFF_ID);
            BuffHelper.RemoveBuff(Role, GameConstants.SAN_FULL_BUFF_ID);
        }
    }

    /// <summary>
    /// Only the Full state grants the config magic recovery; every other state gives 0.
    /// </summary>
    public int GetSanBuffMagicRecover()
    {
        int value = 0;
        switch (GetRoleSanState())
        {
            case ESanState.Full:
                value = BattleConfig.Instance.SanRecoverMagic;
                break;
            case ESanState.None:
                break;
            case ESanState.Weak:
                break;
            case ESanState.Collapse:
                break;
        }
        return value;
    }

    /// <summary>
    /// 获取理智恢复值
    /// </summary>
    /// <returns></returns>
    public int GetSanBuffRecover()
    {
        // Only Collapse yields a value. It builds a fresh `DiceValueData` from the config
        // `SanCollapseValue` dice expression on each call and returns its value; other states give
        // 0.
        int value = 0;
        ESanState state = GetRoleSanState();
        switch (state)
        {
            case ESanState.Collapse:
                {
                    DiceValueData diceData = new DiceValueData();
                    diceData.FreshDiceValue(BattleConfig.Instance.SanCollapseValue);
                    value = diceData.GetValue();
                }
                break;
        }
        return value;
    }

    /// <summary>
    /// 添加额外伤害数据
    /// </summary>
    /// <param name="sourceKey">数据来源</param>
    /// <param name="data">数据</param>
    /// <param name="isGetDamage">true受攻击时数据，false攻击时数据</param>
    public void AddAdditionalDamageData(string sourceKey, AdditionalDamageData data, bool isGetDamage)
    {
        // A missing key or data is ignored, because an entry without a key could never be found by
        // `RemoveAdditionalDamageData`.
        if (string.IsNullOrEmpty(sourceKey) || data == null)
        {
            return;
        }
        // Overwrites any key the data already carried. `isGetDamage` picks the received-damage
        // list or the dealt-damage list.
        data.SourceKey = sourceKey;
        if (isGetDamage)
        {
            ExtraDamageData.AdditionalGetDamageDatas.Add(data);
        }
        else
        {
            ExtraDamageData.AdditionalDamageDatas.Add(data);
        }
    }
    /// <summary>
    /// 移除额外伤害数据
    /// </summary>
    /// <param name="sourceKey">数据来源</param>
    /// <param name="isGetDamage">true受攻击时数据，false攻击时数据</param>
    public void RemoveAdditionalDamageData(string sourceKey, bool isGetDamage)
    {
        // Removes every entry tagged with this key from the chosen list, so one call undoes
        // several adds that used the same key.
        if (string.IsNullOrEmpty(sourceKey))
        {
            return;
        }
        // Matches are gathered with `FindAll` first and removed afterwards, so the list is not
        // changed while it is being searched.
        List<AdditionalDamageData> datas = new List<AdditionalDamageData>();
        if (isGetDamage)
        {
            datas = ExtraDamageData.AdditionalGetDamageDatas.FindAll(o => o.SourceKey == sourceKey);
        }
        else
        {
            datas = ExtraDamageData.AdditionalDamageDatas.FindAll(o => o.SourceKey == sourceKey);
        }
        if (datas != null && datas.Count > 0)
        {
            for (int i = 0; i < datas.Count; i++)
            {
                if (isGetDamage)
                {
                    ExtraDamageData.AdditionalGetDamageDatas.Remove(datas[i]);
                }
                else
                {
                    ExtraDamageData.AdditionalDamageDatas.Remove(datas[i]);
                }
            }
        }
    }
    /// <summary>
    /// 获取额外伤害数值
    /// </summary>
    /// <param name="role"></param>
    /// <param name="damageData"></param>
    /// <param name="addData"></param>
    /// <returns></returns>
    public int GetAdditionalDamageValue(Game.BattleRole role, MOD.DamageData damageData, DamageAdditionalData addData)
    {
        // Sums each dealt-damage entry's contribution for this hit. An empty list gives 0.
        int value = 0;
        for (int i = 0; i < ExtraDamageData.AdditionalDamageDatas.Count; i++)
        {
            MOD.AdditionalDamageData data = ExtraDamageData.AdditionalDamageDatas[i];
            value += data.GetAdditionalDamage(role, damageData, addData);
        }
        return value;
    }
    /// <summary>
    /// 获取额外受击伤害数值
    /// </summary>
    /// <param name="role"></param>
    /// <param name="damageData"></param>
    /// <param name="addData"></param>
    /// <returns></returns>
    public int GetAdditionalGetDamageValue(Game.BattleRole role, MOD.DamageData damageData, DamageAdditionalData addData)
    {
        // Same sum over the received-damage list.
        int value = 0;
        for (int i = 0; i < ExtraDamageData.AdditionalGetDamageDatas.Count; i++)
        {
            MOD.AdditionalDamageData data = ExtraDamageData.AdditionalGetDamageDatas[i];
            value += data.GetAdditionalDamage(role, damageData, addData);
        }
        return value;
    }

    public async Task AddDiceBorderData(EDiceResult diceResult, int value,string sourceKey,  EHeroAttribute attr, EExploreSkill skill,ERoleExtraAttribute extraAttr)
    {
        // With no attribute, skill or extra-attribute target, only GreatSuccess and GreatFail do
        // anything. They change the role-wide `GreatSuccessBorder` or `GreatFailBorder` system
        // attribute through `ChangeAttr`, passing the value as a string. Other results with no
        // target return without effect.
        if (attr == EHeroAttribute.None && skill == EExploreSkill.None && extraAttr == ERoleExtraAttribute.None)
        {
            if (diceResult == EDiceResult.GreatSuccess || diceResult == EDiceResult.GreatFail)
            {
                ERoleSystemAttribute type = ERoleSystemAttribute.None;
                if (diceResult == EDiceResult.GreatSuccess)
                {
                    type = ERoleSystemAttribute.GreatSuccessBorder;
                }
                else if (diceResult == EDiceResult.GreatFail)
                {
                    type = ERoleSystemAttribute.GreatFailBorder;
                }
                ChangeAttrData data = new ChangeAttrData();
                data.RoleSystemAttr = new RoleParamVariableData<ERoleSystemAttribute>()
                {
                    Type = type,
                    Value = value.ToString()
                };
                // The change is tracked by source only when a key is given, which lets a later
                // removal with the same key find it.
                data.IsTrackSource = !string.IsNullOrEmpty(sourceKey);
                await ChangeAttr(true, data, sourceKey, true, true, null);
            }
            return;
        }

        // Targets are checked in order attribute, then skill, then extra attribute; only the first
        // that is not None is used. Each pair of dice result and target keeps one
        // `DiceBorderChangeData`, created on first use, and the value is stored under `sourceKey`.
        if (attr != EHeroAttribute.None)
        {
            DiceBorderChangeData data = DiceBorderDataList.Find(o => o.DiceType == diceResult && o.Attribute == attr);
            if (data == null)
            {
                data = new DiceBorderChangeData();
                data.DiceType = diceResult;
                data.Attribute = attr;
                data.AddValue(sourceKey, value);
                DiceBorderDataList.Add(data);
            }
            else
            {
                data.AddValue(sourceKey, value);
            }
        }
        else if (skill != EExploreSkill.None)
        {
            DiceBorderChangeData data = DiceBorderDataList.Find(o => o.DiceType == diceResult && o.Skill == skill);
            if (data == null)
            {
                data = new DiceBorderChangeData();
                data.DiceType = diceResult;
                data.Skill = skill;
                data.AddValue(sourceKey, value);
                DiceBorderDataList.Add(data);
            }
            else
            {
                data.AddValue(sourceKey, value);
            }
        }
        else if (extraAttr != ERoleExtraAttribute.None)
        {
            DiceBorderChangeData data = DiceBorderDataList.Find(o => o.DiceType == diceResult && o.ExtraAttr == extraAttr);
            if (data == null)
            {
                data = new DiceBorderChangeData();
                data.DiceType = diceResult;
                data.ExtraAttr = extraAttr;
                data.AddValue(sourceKey, value);
                DiceBorderDataList.Add(data);
            }
            else
            {
                data.AddValue(sourceKey, value);
            }
        }
    }
    public async Task RemoveDiceBorderData(EDiceResult diceResult, string sourceKey, EHeroAttribute attr, EExploreSkill skill, ERoleExtraAttribute extraAttr)
    {
        // The role-wide case mirrors `AddDiceBorderData` but passes `isAdd` false with the value
        // "1", since the amount is not known here.
        if (attr == EHeroAttribute.None && skill == EExploreSkill.None && extraAttr == ERoleExtraAttribute.None)
        {
            if (diceResult == EDiceResult.GreatSuccess || diceResult == EDiceResult.GreatFail)
            {
                ERoleSystemAttribute type = ERoleSystemAttribute.None;
                if (diceResult == EDiceResult.GreatSuccess)
                {
                    type = ERoleSystemAttribute.GreatSuccessBorder;
                }
                else if (diceResult == EDiceResult.GreatFail)
                {
                    type = ERoleSystemAttribute.GreatFailBorder;
                }
                ChangeAttrData data = new ChangeAttrData();
                data.RoleSystemAttr = new RoleParamVariableData<ERoleSystemAttribute>()
                {
                    Type = type,
                    Value = "1"
                };
                data.IsTrackSource = !string.IsNullOrEmpty(sourceKey);
                await ChangeAttr(false, data, sourceKey, true, true, null);
            }
            return;
        }

        // Only the key's value is removed, and the entry itself stays in `DiceBorderDataList`
        // after its last source is gone.
        if (attr != EHeroAttribute.None)
        {
            DiceBorderChangeData data = DiceBorderDataList.Find(o => o.DiceType == diceResult && o.Attribute == attr);
            if (data != null)
            {
                data.RemoveValue(sourceKey);
            }
        }
        else if (skill != EExploreSkill.None)
        {
            DiceBorderChangeData data = DiceBorderDataList.Find(o => o.DiceType == diceResult && o.Skill == skill);
            if (data != null)
            {
                data.RemoveValue(sourceKey);
            }
        }
        else if (extraAttr != ERoleExtraAttribute.None)
        {
            DiceBorderChangeData data = DiceBorderDataList.Find(o => o.DiceType == diceResult && o.ExtraAttr == extraAttr);
            if (data != null)
            {
                data.RemoveValue(sourceKey);
            }
        }
    }

    public int GetDiceBorderAddValue(EDiceResult diceType, EHeroAttribute attr, EExploreSkill skill, ERoleExtraAttribute extraAttr)
    {
        int value = 0;
        // A human's pro skill at its maximum value gets a built-in bonus: +5 for GreatSuccess, or
        // +10 for DiffSuc.
        if (IsHuman && skill != EExploreSkill.None)
        {
            //本职技能
            bool isGoodAtSkill = GoodAtSkills.Contains((int)skill);
            bool isFullSkillValue = GetSkillValue(skill) == GetSkillMaxValue(skill);
            if (isGoodAtSkill && isFullSkillValue)
            {
                if (diceType == EDiceResult.GreatSuccess)
                {
                    value += 5;
                }
                else if (diceType == EDiceResult.DiffSuc)
                {
                    value += 10;
                }
            }
        }
        // Adds the stored change for the first non-None target, using the same priority as
        // `AddDiceBorderData`. A maxed pro skill on DiffSuc with a stored change of 3 gives 10 + 3
        // = 13.
        if (DiceBorderDataList != null)
        {
            DiceBorderChangeData data = null;
            if (attr != EHeroAttribute.None)
            {
                data = DiceBorderDataList.Find(o => o.DiceType == diceType && o.Attribute == attr);
            }
            else if (skill != EExploreSkill.None)
            {
                data = DiceBorderDataList.Find(o => o.DiceType == diceType && o.Skill == skill);
            }
            else if (extraAttr != ERoleExtraAttribute.None)
            {
                data = DiceBorderDataList.Find(o => o.DiceType == diceType && o.ExtraAttr == extraAttr);
            }

            if (data != null)
            {
                value += data.GetBorderChangeValue();
            }
        }
        return value;
    }

    public async Task ClearAllTraits()
    {
        if (Traits != null)
        {
            if (Role != null)
            {
                // Walks backwards because each `RemoveTrait` shrinks `Traits`. The bounds check
                // skips indexes that an earlier removal made invalid. Nothing is removed when
                // `Role` is null.
                for (int i = Traits.Count - 1; i >= 0; i--)
                {
                    if (i < Traits.Count)
                    {
                        await TraitHelper.RemoveTrait(this, Traits[i].Id);
                    }
                }
            }
        }
    }

    public async Task CheckExperienceTraitLimit()
    {
        if (Role != null)
        {
            int currCount = TraitHelper.GetTraitCount(Role,ETraitType.Experience);
            int max = RoleExperienceTraitLimit;
        }
    }

    private async Task _InitTraitCheck()
    {
        // Creates the list when it is missing, so the checks below and `CheckCrazyTraitState` can
        // read it.
        if (Traits == null)
        {
            Traits = new List<MOD_Dynamic_Trait>();
        }

        // 检查可以用来初始化的天赋
        List<MOD_Dynamic_Trait> list = Traits.Where(o => o.IsInitGet).ToList();
        // Only when no trait is marked as a starting trait, the first five non-crazy traits in
        // list order are marked.
        if (list.Count == 0)
        {
            int next = 0;
            for (int i = 0; i < Traits.Count; i++)
            {
                MOD_Dynamic_Trait trait = Traits[i];
                if (!trait.IsCrazyTrait)
                {
                    trait.IsInitGet = true;
                    next++;
                }

                // Only marked traits raise `next`, so crazy traits are skipped without using one
                // of the five places.
                if (next >= 5)
                {
                    break;
                }
            }
        }
        
        await CheckCrazyTraitState();
    }

    //检查发狂型特性状态
    public async Task CheckCrazyTraitState()
    {
        // Tops the crazy traits up to the config `DefaultCrazyTraitCount`. A role that already has
        // that many skips both the additions and the wake step.
        List<MOD_Dynamic_Trait> list = Traits.Where(o => o.IsCrazyTrait).ToList();
        if (list.Count < BattleConfig.Instance.DefaultCrazyTraitCount)
        {
            int toAddCrazyCount = BattleConfig.Instance.DefaultCrazyTraitCount - list.Count;
            //已获得的发狂型特性
            List<int> toIgnoreTraits = list.Select(o => o.Id).ToList();
            //还没获取的发狂型特性
            List<TraitData> allCrazyTraits = Singleton<ResManager>.Instance.TraitFactory.Traits.Where(o => o.Type == ETraitType.Crazy && !toIgnoreTraits.Contains(o.Id)).ToList();
            // Candidates are the factory's crazy traits the role does not own. Each pick is taken
            // out of the pool so it cannot be added twice, and the loop stops early when the pool
            // runs dry.
            if (allCrazyTraits.Count > 0 && toAddCrazyCount > 0)
            {
                for (int i = 0; i < toAddCrazyCount; i++)
                {
                    if (allCrazyTraits.Count == 0)
                    {
                        break;
                    }
                    // Uses the role's current pool size for each draw. The pool shrinks by one
                    // after every pick.
                    int index = BattleHelper.RandomRange(0, allCrazyTraits.Count);
                    TraitData toAddTraitData = allCrazyTraits[index];

                    await TraitHelper.AddTrait(this, toAddTraitData.Id, false, false,true,false);
                    // 初始化有了天赋后要将该天赋从选中列表中移除
                    allCrazyTraits.RemoveAt(index);
                }
            }
            
            // 理智为0时唤醒一个发狂型特性
            if (GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentSan) == 0 && Role != null) 
            {
                // A trait is woken only on this top-up path, only when current SAN is exactly 0
                // and only when `Role` exists.
                await TraitHelper.WakeCrazyTrait(Role);
            }
        }
        // The crazy buff layers are refreshed on every call, whether or not traits were added.
        await TraitHelper.UpdateCrazyBuffLayerByWakeCrazyTraitCount(Role);
    }

    private void _UpdateCareerUnlockRecord()
    {
        // A record that already exists is never rebuilt, and a role with no career gets no record.
        if (Career == null || CareerUnlockRecord != null)
        {
            return;
        }
        RoleLibraryData roleLibraryData = null;
        // A partner finds its library entry by `PartnerId`. Any other `HeroRoleData` leaves it
        // null and so gets a new empty record. Non-hero roles look up `RoleLibraryKey` in the
        // hall.
        if (this is HeroRoleData)
        {
            HeroRoleData roleData = this as HeroRoleData;
            if (roleData is PartnerRoleData)
            {
                PartnerRoleData partnerData = roleData as PartnerRoleData;
                roleLibraryData = Singleton<HallWorld>.Instance.HallData.PartnerData.LibraryPartners.Find(o => o.BaseData.ConfigId == partnerData.PartnerId);
            }
        }
        else if (!string.IsNullOrEmpty(RoleLibraryKey))
        {
            roleLibraryData = Singleton<HallWorld>.Instance.GetLibRole(RoleLibraryKey);
        }
        if (roleLibraryData != null)
        {
            // The library record is refreshed first and then given to `GameHelper.Clone`, and the
            // role stores the result.
            Singleton<HallWorld>.Instance.FreshRoleCareerUnlockRecord(roleLibraryData);
            CareerUnlockRecord = GameHelper.Clone<MOD.CareerUnlockRecord>(roleLibraryData.BaseData.CareerUnlockRecord);
        }
        else
        {
            CareerUnlockRecord = new MOD.CareerUnlockRecord();
        }
    }

    /// <summary>
    /// Reports whether an unlocked career slot still awaits a choice. An item or battle-skill slot
    /// waits while its `UnlockIndex` is 0. A focus slot also waits while it has no chosen skill.
    /// Without a career or record it gives false.
    /// </summary>
    public bool HaveUnselectCareerUnlockData()
    {
        if (Career == null)
        {
            return false;
        }
        if (CareerUnlockRecord == null)
        {
            return false;
        }
        if (CareerUnlockRecord.CareerItemUnlockRecord != null && CareerUnlockRecord.CareerItemUnlockRecord.IsUnlock)
        {
            if (CareerUnlockRecord.CareerItemUnlockRecord.UnlockIndex == 0)
            {
                return true;
            }
        }
        if (CareerUnlockRecord.BattleSkillUnlockRecord!=null && CareerUnlockRecord.BattleSkillUnlockRecord.IsUnlock)
        {
            if (CareerUnlockRecord.BattleSkillUnlockRecord.UnlockIndex == 0)
            {
                return true;
            }
        }
        if (CareerUnlockRecord.FocusSkill1UnlockRecord != null && CareerUnlockRecord.FocusSkill1UnlockRecord.IsUnlock)
        {
            if (CareerUnlockRecord.FocusSkill1UnlockRecord.UnlockIndex == 0 || CareerUnlockRecord.FocusSkill1UnlockRecord.FocusSkill == EExploreSkill.None)
            {
                return true;
            }
        }
        if (CareerUnlockRecord.FocusSkill2UnlockRecord != null && CareerUnlockRecord.FocusSkill2UnlockRecord.IsUnlock)
        {
            if (CareerUnlockRecord.FocusSkill2UnlockRecord.UnlockIndex == 0 || CareerUnlockRecord.FocusSkill2UnlockRecord.FocusSkill == EExploreSkill.None)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Each focus slot applies +10 to its chosen skill under its own source key. It first calls
    /// `RemoveFocusSkillValueEffect` for that slot, so the slot's key is taken back from every
    /// skill before the new skill gets it. A locked slot, or one with no chosen skill, changes
    /// nothing.
    /// </summary>
    public async Task AddFocusSkillValueEffect(MOD.ECareerUnlockType type)
    {
        if (Career == null || CareerUnlockRecord == null)
        {
            return;
        }
        if (type == MOD.ECareerUnlockType.FocusSkill1 && CareerUnlockRecord.FocusSkill1UnlockRecord != null)
        {
            if (CareerUnlockRecord.FocusSkill1UnlockRecord.IsUnlock && CareerUnlockRecord.FocusSkill1UnlockRecord.FocusSkill != EExploreSkill.None)
            {
                await RemoveFocusSkillValueEffect(type);
                ChangeAttrData changeAttr = new ChangeAttrData(CareerUnlockRecord.FocusSkill1UnlockRecord.FocusSkill, "10", true);
                await ChangeAttr(true, changeAttr, GameConstants.FOCUS_SKILL_1_VALUE_CHANGE_SOURCE_KEY, false, false, null);
            }
        }
        else if (type == MOD.ECareerUnlockType.FocusSkill2 && CareerUnlockRecord.FocusSkill2UnlockRecord != null && CareerUnlockRecord.FocusSkill2UnlockRecord.IsUnlock && CareerUnlockRecord.FocusSkill2UnlockRecord.FocusSkill != EExploreSkill.None)
        {
            await RemoveFocusSkillValueEffect(type);
            ChangeAttrData changeAttr = new ChangeAttrData(CareerUnlockRecord.FocusSkill2UnlockRecord.FocusSkill, "10", true);
            await ChangeAttr(true, changeAttr, GameConstants.FOCUS_SKILL_2_VALUE_CHANGE_SOURCE_KEY, false, false, null);
        }
    }

    public async Task RemoveFocusSkillValueEffect(MOD.ECareerUnlockType type)
    {
        if (Career == null || CareerUnlockRecord == null)
        {
            return;
        }
        // Only the two focus-skill slot types are handled.
        if (type != MOD.ECareerUnlockType.FocusSkill1 && type != MOD.ECareerUnlockType.FocusSkill2)
        {
            return;
        }
        // Every skill gets a removal under the slot's key, because the record may no longer name
        // the skill that received the bonus.
        for (int i = 0; i < RoleSkills.Count; i++)
        {
            RoleSkill skill = RoleSkills[i];
            if (type == MOD.ECareerUnlockType.FocusSkill1)
            {
                ChangeAttrData changeAttr = new ChangeAttrData(skill.SkillType, "10", true);
                await ChangeAttr(false, changeAttr, GameConstants.FOCUS_SKILL_1_VALUE_CHANGE_SOURCE_KEY, false, false, null);
            }
            else if (type == MOD.ECareerUnlockType.FocusSkill2 && CareerUnlockRecord.FocusSkill2UnlockRecord != null)
            {
                ChangeAttrData changeAttr = new ChangeAttrData(skill.SkillType, "10", true);
                await ChangeAttr(false, changeAttr, GameConstants.FOCUS_SKILL_2_VALUE_CHANGE_SOURCE_KEY, false, false, null);
            }
        }
    }
}
