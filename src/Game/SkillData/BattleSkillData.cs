/*
 * Holds one skill as owned by a battle role: the Id, monster flag and source keys are saved, while
 * the fields marked non-serializable are rebuilt at run time. Reload or Install attaches the table
 * row (Config), and nearly every other member reads Config and falls back to a default when it is
 * null. ReloadWeapon or ForceUnarmed fill the main-hand and off-hand weapon slots.
 * GetDiceCheckData, GetDamageData and GetSkillEffectCount then read those slots, so weapon-based
 * skills should have their weapons loaded first. UpdateValidTargetSelectData picks the active
 * target-selection entry, and Clear runs each effect option's clear hook.
 */
using ES3Types;
using MOD;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;

namespace Game.SkillData
{
    /// <summary>
    /// Saved through the MOD_ES3Data base, so only fields without ES3NonSerializable survive a
    /// save; Config and the weapon slots must be rebuilt after loading.
    /// </summary>
    public class BattleSkillData : MOD_ES3Data
    {
        //这个存储的id，，是技能配置表的id
        public int Id;
        //singlikeye+modify_character_skill 能添加 怪物技能
        public bool IsMonsterSkill;
        /// <summary>
        /// 技能执行时的依赖关系,
        /// 如果运行，会生成一个唯一的随机key，用于这个角色这个骰点技能开始
        /// 然后依次执行 依赖技能，必须依赖这个技能都执行成功，才会开始tigger 其他技能和效果
        /// </summary>
        public string SourceKey;
        /// <summary>
        /// 目标运行时的key，这个是制作技能的时候，技能之间的记录
        /// </summary>
        public List<string> SourceKeyRecord = new List<string>();
        /// <summary>
        /// Runtime-only fields are skipped on save and stay null until Reload, Install,
        /// ReloadWeapon or AddSelectItem sets them again.
        /// </summary>
        [ES3NonSerializable]
        public BattleRole Role;
        /// <summary>
        /// Table row for this skill. It is null until Reload finds a row with a matching Id or
        /// Install is given one, which is why most members below check it first.
        /// </summary>
        [ES3NonSerializable]
        public BattleSkillTableData Config;
        [ES3NonSerializable]
        public MOD_Dynamic_Item MasterHandWeapon;
        [ES3NonSerializable]
        public MOD_Dynamic_Item OffHandWeapon;
        /// <summary>
        /// Set only by GetDiceCheckData, to whichever hand's weapon supplied the dice, and reset to
        /// null at the start of each call.
        /// </summary>
        [ES3NonSerializable]
        public MOD_Dynamic_Item CurrentWeapon;
        /// <summary>
        /// Filled by AddSelectItem; the throw-item dice branch reads the first entry.
        /// </summary>
        [ES3NonSerializable]
        public List<MOD_Dynamic_Item> SelectItems;
        /// <summary>
        /// In the shown code this is only ever cleared, by Clear.
        /// </summary>
        [ES3NonSerializable]
        public ItemInfoData EffectItemInfo;

        /// <summary>
        /// Chosen by UpdateValidTargetSelectData; it stays null when Config has no selection
        /// entries or no entry's checks pass.
        /// </summary>
        [ES3NonSerializable]
        public TargetSelectData CurValidTargetSelectData { get; private set; }
        /// <summary>
        /// Becomes true as soon as UpdateValidTargetSelectData meets an entry with checks and a
        /// non-null source, even if that entry's checks then fail.
        /// </summary>
        [ES3NonSerializable]
        public bool HaveTargetSelectFilter { get; private set; }
        /// <summary>
        /// The list object is reused between calls to UpdateValidTargetSelectData and is cleared at
        /// the start of each one rather than replaced.
        /// </summary>
        [ES3NonSerializable]
        public List<BattleRole> TargetSelectCheckFilterRole { get; private set; }


        //===================================================

        public LocalizationKeyData NameKey
        {
            // The role is passed to the table so the name key can differ per owning role; Role is
            // set by Reload, not by Install.
            get
            {
                if (Config == null)
                {
                    return new LocalizationKeyData();
                }
                return Config.GetNameKeyData(Role);
            }
        }
        public string Name
        {
            // Returns an empty string when Config is null; otherwise it resolves the same
            // role-dependent key as NameKey.
            get
            {
                if (Config == null)
                {
                    return "";
                }
                return Config.GetNameKeyData(Role).GetValue();
            }
        }
        public LocalizationKeyData NormalDescKey
        {
            // NormalDescKey and NormalDesc return the same Config.Description, and both give a
            // fresh empty key when Config is null.
            get
            {
                if (Config == null)
                {
                    return new LocalizationKeyData();
                }
                return Config.Description;
            }
        }
        public LocalizationKeyData NormalDesc
        {
            get
            {
                if (Config == null)
                {
                    return new LocalizationKeyData();
                }
                return Config.Description;
            }
        }
        public LocalizationKeyData EffectDescKey
        {
            // EffectDescKey and EffectDesc likewise both return Config.EffectDesc.
            get
            {
                if (Config == null)
                {
                    return new LocalizationKeyData();
                }
                return Config.EffectDesc;
            }
        }
        public LocalizationKeyData EffectDesc
        {
            get
            {
                if (Config == null)
                {
                    return new LocalizationKeyData();
                }
                return Config.EffectDesc;
            }
        }
        public ESkillType SkillType
        {
            // ESkillType.None stands for a skill with no table row.
            get
            {
                if (Config == null)
                {
                    return ESkillType.None;
                }
                return Config.SkillType;
            }
        }

        public bool IsItemSkill
        {
            // True only for the Throw action type. ReloadWeapon uses this, together with
            // IsUseItem, to leave both weapon slots empty.
            get
            {
                if (Config == null)
                {
                    return false;
                }
                if (Config.ActionType == EBattleActionType.Throw)
                {
                    return true;
                }
                return false;
            }
        }

        public bool IsUseItem
        {
            // Read straight from the table; false when Config is missing.
            get
            {
                if (Config == null)
                {
                    return false;
                }
                return Config.IsUseItem;
            }
        }

        /// <summary>
        /// 当前技能是否可以取消
        /// </summary>
        public bool CanBeCancelled
        {
            // The table stores the negative flag, so it is inverted here. A skill with no table
            // row counts as cancellable.
            get
            {
                if (Config == null)
                {
                    return true;
                }
                return !Config.CannotBeCancelled;//所以和技能中的一致
            }
        }
        public bool IsUnarmedSkill
        {
            // Id 2 is treated as the unarmed skill, and ReloadWeapon gives it the role's base
            // weapon instead of scanning the weapon list.
            get
            {
                return Id == 2;
            }
        }
        public int ShowPriority
        {
            get
            {
                // The table priority is scaled by -10000 and the Id is added. For example, table
                // priority 1 with Id 37 gives -9963, and priority 0 with Id 5 gives 5. The
                // priority term therefore outweighs the Id while Ids stay below 10000, and the Id
                // breaks ties.
                int priority = 0;
                if (Config != null)
                {
                    priority = Config.ShowPriority * -10000;
                }
                return priority + Id;
            }
        }


        //======================================================

        public async Task GetIcon(UnityAction<Sprite> callBack)
        {
            // Without a table row the callback is never invoked.
            if (Config == null)
            {
                return;
            }
            Sprite sprite = null;
            // Icon sources are tried in order: the monster icon (only for monster skills), then
            // the custom icon when UseCustomIcon is set, then the shared per-action-type icon. The
            // first available source wins, and if none applies the callback is not called.
            if (IsMonsterSkill && Config.MonsterSkillIconReference != null)
            {
                await ResourceLibraryHelper.GetResLoad(Config.MonsterSkillIconReference, callBack);
                return;
            }
            else if (Config.UseCustomIcon && Config.BattleSkillIconReference != null)
            {
                await ResourceLibraryHelper.GetResLoad(Config.BattleSkillIconReference, callBack);
                return;
            }
            else if (BattleConfig.Instance.BattleSkillIcon!=null&&BattleConfig.Instance.BattleSkillIcon.ContainsKey(Config.ActionType))
            {
                // This icon is already in memory, so the callback runs synchronously with no load
                // step.
                sprite = BattleConfig.Instance.BattleSkillIcon[Config.ActionType];
                callBack?.Invoke(sprite);
            }
        }

        /// <summary>
        /// 重新从配置表生成
        /// 游戏载入之前
        /// </summary>
        public void Reload(BattleRole role)
        {
            // Role is assigned before the lookup, so it is set even if no row is found.
            Role = role;
            // The saved IsMonsterSkill flag picks which table is searched; a linear scan takes the
            // first row whose Id matches.
            if (IsMonsterSkill)
            {
                var res = ResManager.Instance.MonsterBattleSkillData;
                for (int i = 0; i < res.Count; i++)
                {
                    if (res[i].Id == Id)
                    {
                        Config = res[i];
                        break;
                    }
                }
            }
            else
            {
                var res = ResManager.Instance.CharacterBattleSkillData;
                for (int i = 0; i < res.Count; i++)
                {
                    if (res[i].Id == Id)
                    {
                        Config = res[i];
                        break;
                    }
                }
            }
            // A missing row only logs a message, so callers must still handle a null Config
            // afterwards.
            if (Config == null)
            {
                GameHelper.MyDebug(Id + "技能不存在");
                return;
            }
        }
        /// <summary>
        /// 战斗时初始化
        /// 载入MOD_Battle上的RuntimeSkill之后，再复制 道具技能效果
        /// </summary>
        public void Install(BattleSkillTableData cfg)
        {
            // A null row leaves every field as it was.
            if (cfg == null)
            {

                return;
            }
            // Id and IsMonsterSkill are copied from the row so that a later Reload after loading a
            // save searches the same table for the same row.
            Id = cfg.Id;
            Config = cfg;
            IsMonsterSkill = cfg.IsMonster;
            // The source key is built from this instance's hash code, and the record list is
            // replaced, which drops any keys recorded earlier.
            SourceKey = this.GetHashCode() + "";
            SourceKeyRecord = new List<string>();
        }
        /// <summary>
        /// 技能开始时，需要重新赋予武器
        /// </summary>
        public void ReloadWeapon(BattleRole role)
        {
            // Both slots are emptied first, so every early return below leaves the skill with no
            // weapon.
            UninstallWeapon();
            if (role == null || role.Data == null)
            {
                return;
            }
            if (Config == null)
            {
                return;
            }
            // Item-based skills never take a weapon.
            if (IsUseItem || IsItemSkill)
            {
                return;
            }
            // The unarmed skill always uses the base weapon and never an off-hand.
            if (IsUnarmedSkill)
            {
                MasterHandWeapon = role.Data.BaseWeapon;
                return;
            }
            if (role.Data.Weapons != null)
            {
                // Weapons are scanned in list order. The first weapon that qualifies takes the
                // main hand, the second takes the off-hand unless DisableOffhandWeapon is set, and
                // any others are ignored.
                for (int i = 0; i < role.Data.Weapons.Count; i++)
                {
                    var weapon = role.Data.Weapons[i];
                    if (weapon != null)
                    {
                        // Melee skills accept only weapons whose config declares a melee attack
                        // type.
                        if (Config.TriggerWeaponType == EAttackType.Melee)
                        {
                            if (weapon.Config != null && weapon.Config.Weapon != null && weapon.Config.Weapon.AttackType == EAttackType.Melee)
                            {
                                if (MasterHandWeapon == null)
                                {
                                    MasterHandWeapon = weapon;
                                }
                                else if (OffHandWeapon == null && !Config.DisableOffhandWeapon)
                                {
                                    OffHandWeapon = weapon;
                                }
                            }
                        }
                        else if (Config.TriggerWeaponType == EAttackType.Remote)
                        {
                            // Ranged skills accept only range weapons that still have charge,
                            // checked against the role's data.
                            if (weapon.IsRangeWeapon)
                            {
                                if (MasterHandWeapon == null && weapon.GetCharge(role.Data) > 0)
                                {
                                    MasterHandWeapon = weapon;
                                }
                                else if (OffHandWeapon == null && weapon.GetCharge(role.Data) > 0 && !Config.DisableOffhandWeapon)
                                {
                                    OffHandWeapon = weapon;
                                }
                            }
                        }
                        else if (Config.TriggerWeaponType == EAttackType.Both || Config.NeedDamage && Config.UseWeaponDamage)
                        {
                            bool validCharge = true;
                            if (weapon.IsRangeWeapon)
                            {
                                validCharge = weapon.GetCharge(role.Data) > 0;
                            }
                            if (validCharge)
                            {
                                if (MasterHandWeapon == null)
                                {
                                    MasterHandWeapon = weapon;
                                }
                                else if (OffHandWeapon == null && !Config.DisableOffhandWeapon)
                                {
                                    OffHandWeapon = weapon;
                                }
                            }
                        }
                    }
                }
                //如果都没有初始化到，也没冲突....
                //remark:如果只是次武器死掉，可以使用主武器的情况...
                //remark:如果额外技能需要不用主武器攻击时，不能攻击
                //所以这个基础武器的逻辑 主要是 防止 什么都没有时，不会错误执行
                if (MasterHandWeapon == null)
                {
                    //将基础武器 设置了
                    MasterHandWeapon = role.Data.BaseWeapon;
                }
            }
            else
            {
                //将基础武器 设置了
                MasterHandWeapon = role.Data.BaseWeapon;
            }
        }
        /// <summary>
        /// 队伍强制徒手
        /// </summary>
        public void ForceUnarmed(BattleRole role, int id)
        {
            // A null role leaves both slots unchanged.
            if (role != null)
            {
                // Any id other than None builds a fresh item with that id and reloads it for the
                // role. None falls back to the base weapon. Either way the off-hand is emptied.
                if (id != (int)MOD.EBuildInWeapon.None)
                {
                    MOD_Dynamic_Item weapon = new MOD_Dynamic_Item() { Id = id };
                    weapon.Reload(role);
                    MasterHandWeapon = weapon;
                }
                else
                {
                    MasterHandWeapon = role.Data.BaseWeapon;
                }
                OffHandWeapon = null;
            }
        }
        public void UninstallWeapon()
        {
            // Called at the start of ReloadWeapon; also usable alone to drop both weapon
            // references.
            MasterHandWeapon = null;
            OffHandWeapon = null;
        }
        public void AddSelectItem(List<MOD_Dynamic_Item> items)
        {
            // The list is created once and then reused; each call replaces its contents rather
            // than appending.
            if (SelectItems == null)
            {
                SelectItems = new List<MOD_Dynamic_Item>();
            }
            SelectItems.Clear();
            SelectItems.AddRange(items);
        }
        public DiceCheckData GetDiceCheckData(bool isOffhandWeaponDice)
        {
            // When Config is missing or NeedDice is false, the result has no self or target data
            // and keeps its default defence and compare settings.
            var diceData = new DiceCheckData();
            CurrentWeapon = null;
            if (Config != null &&
                Config.NeedDice)
            {
                // Only the first enabled source is used, checked in this order: weapon attack
                // effect, custom attack effect, thrown item, then the table's dice config.
                BattleSkillTableData data = Config;
                var defenceType = EBattleDefenceType.None;
                if (data.UseWeaponAttackEffectType)
                {
                    WeaponConfigData damage = null;
                    // The flag picks one hand. If that hand's weapon is missing or has no weapon
                    // config, no dice are built in this branch.
                    if (!isOffhandWeaponDice && MasterHandWeapon != null && MasterHandWeapon.Config.Weapon != null)
                    {
                        CurrentWeapon = MasterHandWeapon;
                        damage = MasterHandWeapon.Config.Weapon;
                    }
                    if (isOffhandWeaponDice && OffHandWeapon != null && OffHandWeapon.Config.Weapon != null)
                    {
                        CurrentWeapon = OffHandWeapon;
                        damage = OffHandWeapon.Config.Weapon;
                    }
                    // A weapon whose attack type is None produces no self roll, and therefore no
                    // target roll either.
                    if (damage != null && damage.AttackType != EAttackType.None)
                    {
                        diceData.SelfData = new DiceCheckElementData();
                        diceData.SelfData.CheckType = EDiceValueType.Skill;
                        diceData.SelfData.Skill = damage.CheckSkill;
                        //如果是联合技能
                        if (damage.UniteCheckSkill != GamePlayEvent.EExploreSkill.None)
                        {
                            diceData.SelfData.CheckType = EDiceValueType.Unite;
                            diceData.SelfData.UniteSkill = damage.UniteCheckSkill;
                        }
                        diceData.SelfData.TargetResult = EDiceResult.Success;
                        diceData.SelfData.TargetType = BattleSkillEvent.ETargetType.Self;
                        // IgnoreTargetDice skips the target roll entirely, and the defence type
                        // stays None.
                        if (!data.IgnoreTargetDice)
                        {
                            // This switches on the weapon's damage attack effect, not on its
                            // attack type checked above. The first two cases give the target a
                            // dodge roll that it must fail; NoStrikeBack allows dodge only, while
                            // None also allows a strike back. Both no-dodging cases leave no
                            // target roll and defence None.
                            switch (damage.Damage.AttackType)
                            {
                                case EAttackEffectType.NoStrikeBack:
                                    diceData.TargetData = new DiceCheckElementData();
                                    diceData.TargetData.CheckType = EDiceValueType.ExtraAttr;
                                    diceData.TargetData.ExtraAttr = ERoleExtraAttribute.Dodge;
                                    diceData.TargetData.TargetResult = EDiceResult.Fail;
                                    diceData.TargetData.TargetType = BattleSkillEvent.ETargetType.SelectTarget;
                                    defenceType = EBattleDefenceType.DodgeOnly;
                                    break;
                                case EAttackEffectType.None:
                                    diceData.TargetData = new DiceCheckElementData();
                                    diceData.TargetData.CheckType = EDiceValueType.ExtraAttr;
                                    diceData.TargetData.ExtraAttr = ERoleExtraAttribute.Dodge;
                                    diceData.TargetData.TargetResult = EDiceResult.Fail;
                                    diceData.TargetData.TargetType = BattleSkillEvent.ETargetType.SelectTarget;
                                    defenceType = EBattleDefenceType.DodgeAndStrickBack;
                                    break;
                                case EAttackEffectType.NoDodging:
                                case EAttackEffectType.NoDodgingAndStrikeBack:
                                    diceData.TargetData = null;
                                    break;
                            }
                        }
                    }
                }
                else if (data.UseCustomAttackEffectType)
                {
                    // The custom self roll names no skill; the target side follows the table's own
                    // AttackEffectType with the same mapping as the weapon branch.
                    diceData.SelfData = new DiceCheckElementData();
                    diceData.SelfData.CheckType = EDiceValueType.Custom;
                    diceData.SelfData.TargetResult = EDiceResult.Success;
                    diceData.SelfData.TargetType = BattleSkillEvent.ETargetType.Self;
                    if (!data.IgnoreTargetDice)
                    {
                        switch (Config.AttackEffectType)
                        {

                            case EAttackEffectType.NoStrikeBack:
                                diceData.TargetData = new DiceCheckElementData();
                                diceData.TargetData.CheckType = EDiceValueType.ExtraAttr;
                                diceData.TargetData.ExtraAttr = ERoleExtraAttribute.Dodge;
                                diceData.TargetData.TargetResult = EDiceResult.Fail;
                                diceData.TargetData.TargetType = BattleSkillEvent.ETargetType.SelectTarget;
                                defenceType = EBattleDefenceType.DodgeOnly;
                                break;
                            case EAttackEffectType.None:
                                diceData.TargetData = new DiceCheckElementData();
                                diceData.TargetData.CheckType = EDiceValueType.ExtraAttr;
                                diceData.TargetData.ExtraAttr = ERoleExtraAttribute.Dodge;
                                diceData.TargetData.TargetResult = EDiceResult.Fail;
                                diceData.TargetData.TargetType = BattleSkillEvent.ETargetType.SelectTarget;
                                defenceType = EBattleDefenceType.DodgeAndStrickBack;
                                break;
                            case EAttackEffectType.NoDodging:
                            case EAttackEffectType.NoDodgingAndStrikeBack:
                                diceData.TargetData = null;
                                break;
                        }
                    }
                }
                else if (data.UseThrowItemEffectType)
                {
                    // Dice are built only when exactly one item is selected and it has throw data.
                    // The item's throw skill drives the self roll.
                    if (SelectItems.Count == 1 && SelectItems[0].Config.ThrowConfigData != null)
                    {
                        diceData.SelfData = new DiceCheckElementData();
                        diceData.SelfData.CheckType = EDiceValueType.Skill;
                        diceData.SelfData.Skill = SelectItems[0].Config.ThrowConfigData.ExploreSkill;
                        diceData.SelfData.TargetResult = EDiceResult.Success;
                        diceData.SelfData.TargetType = BattleSkillEvent.ETargetType.Self;
                        ETargetSelect targetSelect = SelectItems[0].Config.ThrowConfigData.TargetSelect;
                        // Only single-target selections give the target a dodge roll. The defence
                        // type is never set in this branch, so it stays None.
                        if (targetSelect == ETargetSelect.All_Single || targetSelect == ETargetSelect.Enemy_Single || targetSelect == ETargetSelect.Self_Single || targetSelect == ETargetSelect.Ally_Single_ExceptSelf || targetSelect == ETargetSelect.All_Single_ExceptSelf)
                        {
                            diceData.TargetData = new DiceCheckElementData();
                            diceData.TargetData.CheckType = EDiceValueType.ExtraAttr;
                            diceData.TargetData.ExtraAttr = ERoleExtraAttribute.Dodge;
                            diceData.TargetData.TargetResult = EDiceResult.Fail;
                            diceData.TargetData.TargetType = BattleSkillEvent.ETargetType.SelectTarget;
                        }
                    }
                }
                else if (data.DiceConfig != null)
                {
                    // Both rolls come straight from the table's dice config, and the defence type
                    // becomes Custom only when a target roll exists.
                    diceData.SelfData = data.DiceConfig.SelfDiceData;
                    diceData.TargetData = data.DiceConfig.TargetDiceData;
                    if (diceData.TargetData != null)
                    {
                        defenceType = EBattleDefenceType.Custom;
                    }
                }
                // These two fields are written for every NeedDice case, including branches that
                // built no roll data.
                diceData.DefenceType = defenceType;
                diceData.IsCompareDice = (Config.DiceType == EDiceType.CompareDice);//骰点
            }
            return diceData;
        }

        public DamageData GetDamageData(bool isOffhandEffect)
        {
            // Config is read without a null check, so a table row must be loaded before calling.
            DamageData damageData = null;
            if (Config.UseWeaponDamage)
            {
                // Weapon damage comes from the hand selected by the flag. If that slot is empty or
                // lacks weapon config, the result is null and the other hand is not tried.
                if (!isOffhandEffect)
                {
                    if (MasterHandWeapon != null && MasterHandWeapon.Config.Weapon != null)
                    {
                        damageData = MasterHandWeapon.WeaponDamageData;
                    }
                }
                else
                {
                    if (OffHandWeapon != null && OffHandWeapon.Config.Weapon != null)
                    {
                        damageData = OffHandWeapon.WeaponDamageData;
                    }
                }
            }
            else if (Config.CustomDamage != null)
            {
                // Returns the object held by the table row itself; the value is null when the
                // skill uses neither weapon nor custom damage.
                damageData = Config.CustomDamage;
            }
            return damageData;
        }
        public DiceCheckElementData GetSelfDiceCheckElement()
        {
            // Reads only the table's dice config and ignores the weapon, custom and throw branches
            // of GetDiceCheckData.
            if (Config == null || !Config.NeedDice)
            {
                return null;
            }
            if (!Config.IgnoreSelfDice && Config.DiceConfig != null)
            {
                if (Config.DiceConfig.SelfDiceData != null)
                {
                    return Config.DiceConfig.SelfDiceData;
                }
            }
            return null;
        }

        /// <summary>
        /// 只存在 伤害技能 
        /// 它们需要采用 武器技能的次数
        /// </summary>
        public int GetSkillEffectCount(bool isOffhand = false)
        {
            // Weapon hit counts apply only to skills that both need damage and use weapon damage;
            // every other case returns 1.
            if (Config != null && Config.NeedDamage && Config.UseWeaponDamage)
            {
                // The off-hand path counts the off-hand alone. If there is no off-hand, it falls
                // through to the main-hand path.
                if (isOffhand && OffHandWeapon != null && OffHandWeapon.Config.Weapon != null)
                {
                    return OffHandWeapon.Config.Weapon.ContinuousAttackCount + OffHandWeapon.ExtraContinuousAttackCount.Value;
                }
                else if (MasterHandWeapon != null && MasterHandWeapon.Config != null)
                {
                    if (MasterHandWeapon.Config.Weapon != null)
                    {
                        // The main-hand path adds the off-hand's hits on top. For example, a main
                        // hand with 2 hits plus 1 extra and an off-hand with 1 hit plus 0 extra
                        // gives 4.
                        int c = 0;
                        c = MasterHandWeapon.Config.Weapon.ContinuousAttackCount + MasterHandWeapon.ExtraContinuousAttackCount.Value;
                        if (OffHandWeapon != null)
                        {
                            // The off-hand's extra count is added even when its weapon config is
                            // missing; only the base count falls back to 0.
                            c += (OffHandWeapon.Config != null && OffHandWeapon.Config.Weapon != null ? OffHandWeapon.Config.Weapon.ContinuousAttackCount : 0) + OffHandWeapon.ExtraContinuousAttackCount.Value;
                        }
                        return c;
                    }
                }
            }
            return 1;
        }
        /// <summary>
        /// 筛选允许触发 数组内的对象
        /// 数组内至少 包含
        /// 自身 
        /// 自身的伤害目标
        /// </summary>
        public void UpdateValidTargetSelectData(BattleRole source)
        {
            // All three outputs are reset before any early return, so a skill without selection
            // entries ends with no selection, no filter and an empty role list.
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
            if (Config == null)
            {
                return;
            }
            if (Config.TargetSelectDatas == null || Config.TargetSelectDatas.Count == 0)
            {
                return;
            }
            //对于需要额外筛选的 场合
            //目前 应该针对于 筛选器 ，追加全部关联对象 ，但是留着 对象 过滤之后的 目标 ，防止 取消技能时 ，相关的 角色 已经更换了 
            //特殊逻辑在 追加判定框。。由于判定框每次更新时 进行更新
            for (int i = 0; i < Config.TargetSelectDatas.Count; i++)
            {
                var element = Config.TargetSelectDatas[i];
                if (element.Checks == null || element.Checks.Count == 0)//默认 直接使用
                {
                    CurValidTargetSelectData = element;
                    return;
                }
                else//复合条件的情况
                {
                    //先看 需要包含指定范围的 骰点角色 是否存在
                    //需要包含 技能作用者
                    if (source != null)
                    {
                        HaveTargetSelectFilter = true;
                        //首先判断 其他条件组是否满足
                        bool suitCondition = true;
                        //默认的 考虑的骰点的角色
                        List<BattleRole> baseRole = new List<BattleRole>();
                        // The default pool is every ally plus the enemies of the current wave.
                        baseRole.AddRange(BattleHelper.FightContent.Allies);
                        baseRole.AddRange(BattleHelper.FightContent.CurWaveEnemies);
                        //临时的角色最终筛选
                        List<BattleRole> tempRole = new List<BattleRole>();
                        for (int j = 0; j < element.Checks.Count; j++)
                        {
                            var condition = element.Checks[j];
                            // Every check in the entry must be reached, and the first failure
                            // abandons the entry. Reached role filters add their results to the
                            // temporary pool, which may then hold duplicates.
                            if (condition.IsReach(source))
                            {
                                if (condition is BattleSkillEvent.FilterCheck)
                                {
                                    //根据筛选器类型进行筛选
                                    var filterData = condition as BattleSkillEvent.FilterCheck;
                                    if (filterData.FilterType == BattleSkillEvent.FilterCheck.EFilterType.RoleFilter)
                                    {
                                        if (filterData.RoleFilter != null)
                                        {
                                            tempRole.AddRange(filterData.RoleFilter.FilterResult);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                suitCondition = false;
                                break;
                            }
                        }
                        if (suitCondition)
                        {
                            // Filtered roles, if any, replace the default pool. For example, when
                            // the checks pass but none of them is a role filter, the list holds
                            // all allies and current-wave enemies.
                            if (tempRole.Count > 0)
                            {
                                baseRole.Clear();
                                baseRole.AddRange(tempRole);
                            }
                            TargetSelectCheckFilterRole.AddRange(baseRole);
                            CurValidTargetSelectData = element;
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 获取预测依赖骰点技能的预测，因为 预测技能 存在 骰点的奖励或惩罚效果，
        /// 如果 骰点依赖这些效果，需要考虑 奖励惩罚的骰点
        /// </summary>
        public int GetSkillPredictionRewardOrPunishDiceCount(EDiceValueType type, int id)
        {
            // Only effects with no checks are counted, because their options will always apply.
            // Each reward-or-punish option's change for the given dice type and id is summed; for
            // example, options returning 1 and 2 give 3.
            int result = 0;
            if (Config != null && Config.EffectList != null)
            {
                for (int i = 0; i < Config.EffectList.Count; i++)
                {
                    var item = Config.EffectList[i];
                    if (item.EffectChecks == null || item.EffectChecks.Count == 0)
                    {
                        if (item.EffectOption != null)
                        {
                            for (int j = 0; j < item.EffectOption.Count; j++)
                            {
                                var option = item.EffectOption[j];
                                if (option is BattleSkillEvent.RewardAndPunishDiceOption)
                                {
                                    int num = (option as BattleSkillEvent.RewardAndPunishDiceOption).GetDiceChangeCount(type, id);
                                    result += num;
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// remark 这个是在战斗结束时调用，，，应该不需要考虑时间，，，主要是会清理 技能中的 动画组件等运行时组件
        /// </summary>
        public async Task Clear(BattleActiveBehaviorData data)
        {
            //这里要清理一些 技能执行中不会停止的 效果
            await TriggerClearSkillEffect(data);
            if (EffectItemInfo != null)
            {
                EffectItemInfo = null;
            }
        }
        //只是清理技能执行的  比如 等待目标进入 攻击范围
        public async Task TriggerClearSkillEffect(BattleActiveBehaviorData data)
        {
            if (Config == null)
            {
                return;
            }
            // Options run one at a time, each awaited before the next starts, and null options are
            // skipped; this does nothing when Config is missing.
            for (int i = 0; i < Config.EffectList.Count; i++)
            {
                var effect = Config.EffectList[i];
                for (int j = 0; effect.EffectOption != null && j < effect.EffectOption.Count; j++)
                {
                    if (effect.EffectOption[j] != null)
                    {
                        await effect.EffectOption[j].OnClear(data);
                    }
                }
            }
        }
        public bool HaveRecordKey()
        {
            // A null list counts as having no keys.
            if (SourceKeyRecord == null)
            {
                return false;
            }
            return SourceKeyRecord.Count > 0;
        }
        public void AddRecordKey(string key)
        {
            // Keys are kept without duplicates. A null list ignores the call silently, though
            // Install always replaces it with an empty list.
            if (SourceKeyRecord == null)
            {
                return;
            }
            if (!SourceKeyRecord.Contains(key))
            {
                SourceKeyRecord.Add(key);
            }
        }
        public void RemoveRecordKey(string key)
        {
            // Removes a key only if present; a null list or an unknown key leaves everything
            // unchanged.
            if (SourceKeyRecord == null)
            {
                return;
            }
            if (SourceKeyRecord.Contains(key))
            {
                SourceKeyRecord.Remove(key);
            }
        }

    }
}
