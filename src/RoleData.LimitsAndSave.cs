/*
 * Keeps several of a role's per-source modifiers and turns the role's runtime values into a
 * compact save string and back. The first part stores career-skill and clue state, a single fixed
 * damage type, single hit-point and sanity floors, and a list of per-check dice overrides. Each
 * modifier is keyed by a source string: an empty key means the slot is unset, and removal by key
 * clears what that source added. The save part works in three steps. RoleDataToSaveStr writes each
 * savable field into RoleSaveStr, moves the live object into SaveBackUpData and sets the field to
 * null. BackupToData puts those objects back and clears the backup. SaveStrToData rebuilds the
 * fields from RoleSaveStr and then lets SystemAttribute parse its own data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game.SkillData;
using UnityEngine;

// 角色数据
public partial class RoleData : MOD_ES3Data
{
    /// <summary>
    /// True only when a career is set and its SkillIdsAtMost contains the skill's enum value cast
    /// to int. For example, a skill whose value is 3 gives true when SkillIdsAtMost holds 1 and 3,
    /// and false when it holds 1 and 2. A null Career always gives false.
    /// </summary>
    public bool IsOriginGoodAtSkill(GamePlayEvent.EExploreSkill skill)
    {
        if (Career == null)
        {
            return false;
        }

        if (Career.SkillIdsAtMost.Contains((int)skill))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 清空所有获得线索触发的记录
    /// </summary>
    public void ClearAllCareerGetCuleTriggerRecord()
    {
        // Only the two focus-skill clue records are emptied; nothing else in CareerUnlockRecord
        // changes. The call does nothing unless both Career and CareerUnlockRecord are set.
        if (Career != null && CareerUnlockRecord != null)
        {
            CareerUnlockRecord.FocusSkill1ClueRecord.Clear();
            CareerUnlockRecord.FocusSkill2ClueRecord.Clear();
        }
    }
    
    #region 处理伤害类型

    /// <summary>
    /// 添加固定伤害类型
    /// </summary>
    public void AddFixedDamageType(string sourceKey,EDamageType damageType)
    {
        // There is one fixed-damage slot, created on first use, so a later call overwrites the
        // type and source of an earlier one instead of stacking. The source key is not checked
        // here; an empty key leaves HaveFixedDamageType false even though DamageType has been set.
        if (FixedDamageTypeData == null)
        {
            FixedDamageTypeData = new FixedDamageTypeData();
        }

        FixedDamageTypeData.DamageType = damageType;
        FixedDamageTypeData.SourceKey = sourceKey;
    }
    
    /// <summary>
    ///  移除固定伤害类型
    /// </summary>
    public void RemoveFixedDamageType()
    {
        // The object is kept and reset to Ordinary with an empty key rather than set to null, so
        // callers that read DamageType still see Ordinary. The source key is not checked, so any
        // caller clears whichever source set the type.
        if (FixedDamageTypeData != null)
        {
            FixedDamageTypeData.DamageType =  EDamageType.Ordinary;
            FixedDamageTypeData.SourceKey ="";
        } 
    }
    
    /// <summary>
    /// 是否拥有了固定的伤害类型
    /// </summary>
    public bool HaveFixedDamageType()
    {
        // Whether a fixed type is present depends only on a non-empty SourceKey, not on
        // DamageType. A slot left by RemoveFixedDamageType therefore counts as absent.
        if (FixedDamageTypeData != null)
        {
            if (!string.IsNullOrEmpty(FixedDamageTypeData.SourceKey))
            {
                return true;
            }
        }

        return false;
    }
    
    #endregion

    #region 处理生命,理智底线数据

    /// <summary>
    /// A null or empty source key is ignored, so a stored floor always has an owner key. Only one
    /// hit-point floor is kept, and a new source replaces the current one. For example, adding a
    /// floor of 1 from "A" and then 5 from "B" leaves 5 owned by "B", and "A" is not told.
    /// </summary>
    public void AddHpBottomLimit(int value,string sourceKey)
    {
        if (string.IsNullOrEmpty(sourceKey))
        {
            return;
        }
        if (HpBottomLimit == null)
        {
            HpBottomLimit = new AttributeBottomLimitData();
        }
        // The earlier owner's floor is reset before the new key and value are written, so no value
        // from the previous source is left behind.
        if (!string.IsNullOrEmpty(HpBottomLimit.SourceKey))
        {
            RemoveHpBottomLimit();
        }
        
        HpBottomLimit.SourceKey = sourceKey;
        HpBottomLimit.BottomValue = value;
    }

    /// <summary>
    /// Clears the floor to an empty key and 0 but keeps the object. No source is compared, so this
    /// removes the floor whoever set it.
    /// </summary>
    public void RemoveHpBottomLimit()
    {
        if (HpBottomLimit != null)
        {
            HpBottomLimit.SourceKey = "";
            HpBottomLimit.BottomValue = 0;
        }
    }
    
    /// <summary>
    /// Works the same way as AddHpBottomLimit, on the sanity floor: empty keys are ignored, and one
    /// slot is kept, which the newest source overwrites.
    /// </summary>
    public void AddSanBottomLimit(int value,string sourceKey)
    {
        if (string.IsNullOrEmpty(sourceKey))
        {
            return;
        }
        if (SanBottomLimit == null)
        {
            SanBottomLimit = new AttributeBottomLimitData();
        }
        // Any current owner's sanity floor is reset first, then replaced by the new key and value.
        if (!string.IsNullOrEmpty(SanBottomLimit.SourceKey))
        {
            RemoveSanBottomLimit();
        }
        
        SanBottomLimit.SourceKey = sourceKey;
        SanBottomLimit.BottomValue = value;
    }
    
    /// <summary>
    /// Resets the sanity floor to an empty key and 0 without checking which source set it.
    /// </summary>
    public void RemoveSanBottomLimit()
    {
        if (SanBottomLimit != null)
        {
            SanBottomLimit.SourceKey = "";
            SanBottomLimit.BottomValue = 0;
        }
    }

    #endregion

    #region 处理奖惩骰数据

    /// <summary>
    /// 添加免除奖惩骰的时段
    /// </summary>
    /// <param name="sourceKey"></param>
    /// <param name="diceType">骰子类型</param>
    /// <param name="checkId">检定类型ID</param>
    /// <param name="disableRewardDice">是否无效奖励骰</param>
    /// <param name="disablePunishDice">是否无效惩罚骰</param>
    public void AddDisableRewardAndPunishRecord(EDiceValueType diceType,int checkId,bool disableRewardDice,bool disablePunishDice,string sourceKey) 
    {
        // A record with dice type None, check id 0 or an empty key is dropped silently. The check
        // methods never match None, and removal goes by key, so such a record could never be
        // matched or removed.
        if (diceType == EDiceValueType.None || checkId == 0 || string.IsNullOrEmpty(sourceKey))
        {
            return;
        }

        // Each call appends a new record even when an identical one exists. Duplicates do no harm
        // to the checks, which only ask whether any record matches. Removal by key drops all of
        // them together.
        DisableRewardAndPunishDiceData data = new DisableRewardAndPunishDiceData();
        data.DiceValueType = diceType;
        data.CheckId = checkId;
        data.DisablePunishDice = disablePunishDice;
        data.DisableRewardDice = disableRewardDice;
        data.SourceKey = sourceKey;
        if (DisableRewardAndPunishDiceDatas == null)
        {
            DisableRewardAndPunishDiceDatas = new List<DisableRewardAndPunishDiceData>();
        }
        DisableRewardAndPunishDiceDatas.Add(data);
    }

    /// <summary>
    /// 移除禁用奖惩骰数据
    /// </summary>
    /// <param name="sourceKey"></param>
    public void RemoveDisableRewardAndPunishRecord( string sourceKey)
    {
        if (DisableRewardAndPunishDiceDatas == null)
        {
            return;
        }
        // Matches records by exact key equality, so every record added by that source is removed,
        // whatever its dice type or check id. The matches are copied into a list first; removing
        // from DisableRewardAndPunishDiceDatas while the Where query still enumerates it would
        // throw.
        var removeDisableRewardAndPunishDiceDatas = DisableRewardAndPunishDiceDatas.Where(o => o.SourceKey == sourceKey).ToList();
        if (removeDisableRewardAndPunishDiceDatas != null)
        {
            for (int i = 0; i < removeDisableRewardAndPunishDiceDatas.Count; i++)
            {
                var removeData = removeDisableRewardAndPunishDiceDatas[i];
                // Removes the matched records one by one. An unknown key finds no match and
                // changes nothing.
                DisableRewardAndPunishDiceDatas.Remove(removeData);
            }
        }
    }

    /// <summary>
    /// 检查是否有无效奖励骰数据
    /// </summary>
    /// <param name="diceType">骰子类型</param>
    /// <param name="checkId">检定类型ID</param>
    public bool CheckDisableRewardDice(EDiceValueType diceType, int checkId)
    {
        // True when any record has exactly this dice type and check id and has DisableRewardDice
        // set. For example, a record with dice type X, check 12, reward true and punish false
        // makes CheckDisableRewardDice(X, 12) true and CheckDisablePunishDice(X, 12) false. A
        // check id of 0 never matches, because the add method refuses it.
        if (diceType == EDiceValueType.None || DisableRewardAndPunishDiceDatas == null)
        {
            return false;
        }
        var removeDisableRewardAndPunishDiceDatas = DisableRewardAndPunishDiceDatas.Where(o => o.DiceValueType == diceType && o.CheckId == checkId &&o.DisableRewardDice).ToList();
        if (removeDisableRewardAndPunishDiceDatas != null && removeDisableRewardAndPunishDiceDatas.Count > 0)
        {
            return true;
        }

        return false;
    }
    
    
    /// <summary>
    /// 检查是否有无效惩罚骰数据
    /// </summary>
    public bool CheckDisablePunishDice(EDiceValueType diceType, int checkId)
    {
        // Mirrors CheckDisableRewardDice but tests the DisablePunishDice flag. A single record can
        // set both flags and so satisfy both checks.
        if (diceType == EDiceValueType.None || DisableRewardAndPunishDiceDatas == null)
        {
            return false;
        }
        var removeDisableRewardAndPunishDiceDatas = DisableRewardAndPunishDiceDatas.Where(o => o.DiceValueType == diceType && o.CheckId == checkId &&o.DisablePunishDice).ToList();
        if (removeDisableRewardAndPunishDiceDatas != null && removeDisableRewardAndPunishDiceDatas.Count > 0)
        {
            return true;
        }

        return false;
    }

    #endregion
    
    #region 保存进度

    //备份一下数据
    public void RoleDataToSaveStr()
    {
        {
            //角色数据 需要
            SaveBackUpData = new SaveRoleBackupData();
            // Each call starts a fresh backup and an empty string. The fields saved by an earlier
            // call are still null, so they are skipped now. The fresh backup also replaces the old
            // one, which drops its references unless BackupToData ran in between.
            RoleSaveStr = string.Empty;
            // Scalar entries take the form tag, ClassDataSymbol, value, and each tag is two
            // letters that SaveStrToData's switch matches. A field is written only when it is
            // non-null and passes its CanSave check; otherwise it stays in place and is not backed
            // up.
            if (Luck != null && SaveGameDataTool.CheckVariableDataIntCanSave(Luck))
            {
                // Luck is written first, so it needs no separator check. Every later block adds
                // ClassDataSprlitSymbol only when RoleSaveStr already has text, so the string
                // never starts with a separator. If Luck is skipped and Hp is saved, the string
                // begins with "Hp".
                string saveStr = "Lk" + SaveGameDataTool.ClassDataSymbol + SaveGameDataTool.GetVariableDataSaveStr(Luck);
                SaveBackUpData.LuckVBackup = Luck;
                Luck = null;
                RoleSaveStr += saveStr;
            }
            if (Hp != null && SaveGameDataTool.CheckVariableDataIntCanSave( Hp))
            {
                string saveStr = "Hp" + SaveGameDataTool.ClassDataSymbol + SaveGameDataTool.GetVariableDataSaveStr(Hp);
                SaveBackUpData.HpBackup = Hp;
                Hp = null;
                if (!string.IsNullOrEmpty(RoleSaveStr))
                {
                    RoleSaveStr += SaveGameDataTool.ClassDataSprlitSymbol;
                }
                RoleSaveStr += saveStr;
            }
            if (Mp != null && SaveGameDataTool.CheckVariableDataIntCanSave(Mp))
            {
                string saveStr = "Mp" + SaveGameDataTool.ClassDataSymbol + SaveGameDataTool.GetVariableDataSaveStr(Mp);
                SaveBackUpData.MpBackup = Mp;
                Mp = null;
                if (!string.IsNullOrEmpty(RoleSaveStr))
                {
                    RoleSaveStr += SaveGameDataTool.ClassDataSprlitSymbol;
                }
                RoleSaveStr += saveStr;
            }
            if (San != null && SaveGameDataTool.CheckVariableDataIntCanSave(San))
            {
                string saveStr = "Sn" + SaveGameDataTool.ClassDataSymbol + SaveGameDataTool.GetVariableDataSaveStr(San);
                SaveBackUpData.SanBackup = San;
                San = null;
                if (!string.IsNullOrEmpty(RoleSaveStr))
                {
                    RoleSaveStr += SaveGameDataTool.ClassDataSprlitSymbol;
                }
                RoleSaveStr += saveStr;
            }
           if (AutoRecoverHp != null && SaveGameDataTool.CheckVariableDataIntCanSave( AutoRecoverHp))
            {
                string saveStr = "AH" + SaveGameDataTool.ClassDataSymbol + SaveGameDataTool.GetVariableDataSaveStr(AutoRecoverHp);
                SaveBackUpData.AutoRecoverHpBackup = AutoRecoverHp;
                AutoRecoverHp = null;
                if (!string.IsNullOrEmpty(RoleSaveStr))
                {
                    RoleSaveStr += SaveGameDataTool.ClassDataSprlitSymbol;
                }
                RoleSaveStr += saveStr;
            }
            if (AutoRecoverMp != null && SaveGameDataTool.CheckVariableDataIntCanSave(AutoRecoverMp))
            {
                string saveStr = "AM" + SaveGameDataTool.ClassDataSymbol + SaveGameDataTool.GetVariableDataSaveStr(AutoRecoverMp);
                SaveBackUpData.AutoRecoverMpBackup = AutoRecoverMp;
                AutoRecoverMp = null;
                if (!string.IsNullOrEmpty(RoleSaveStr))
                {
                    RoleSaveStr += SaveGameDataTool.ClassDataSprlitSymbol;
                }
                RoleSaveStr += saveStr;
            }
            if (Armor != null && SaveGameDataTool.CheckVariableDataIntCanSave( Armor))
            {
                string saveStr = "Ar" + SaveGameDataTool.ClassDataSymbol + SaveGameDataTool.GetVariableDataSaveStr(Armor);
                SaveBackUpData.ArmorBackup = Armor;
                Armor = null;
                if (!string.IsNullOrEmpty(RoleSaveStr))
                {
                    RoleSaveStr += SaveGameDataTool.ClassDataSprlitSymbol;
                }
                RoleSaveStr += saveStr;
            }
            if (ExtraDodgeValue != null && SaveGameDataTool.CheckVariableDataIntCanSave(ExtraDodgeValue))
            {
                string saveStr = "ED" + SaveGameDataTool.ClassDataSymbol + SaveGameDataTool.GetVariableDataSaveStr(ExtraDodgeValue);
                SaveBackUpData.ExtraDodgeValueBackup = ExtraDodgeValue;
                ExtraDodgeValue = null;
                if (!string.IsNullOrEmpty(RoleSaveStr))
                {
                    RoleSaveStr += SaveGameDataTool.ClassDataSprlitSymbol;
                }
                RoleSaveStr += saveStr;
            }
            if (MaxDodgeValue != null && SaveGameDataTool.CheckVariableDataIntCanSave(MaxDodgeValue))
            {
                string saveStr = "MD" + SaveGameDataTool.ClassDataSymbol + SaveGameDataTool.GetVariableDataSaveStr(MaxDodgeValue);
                SaveBackUpData.MaxDodgeValueBackup = MaxDodgeValue;
                MaxDodgeValue = null;
                if (!string.IsNullOrEmpty(RoleSaveStr))
                {
                    RoleSaveStr += SaveGameDataTool.ClassDataSprlitSymbol;
                }
                RoleSaveStr += saveStr;
            }
            if (ExtraSpeed != null&& SaveGameDataTool.CheckVariableDataIntCanSave( ExtraSpeed))
            {
                string saveStr = "ES" + SaveGameDataTool.ClassDataSymbol + SaveGameDataTool.GetVariableDataSaveStr(ExtraSpeed);
                SaveBackUpData.ExtraSpeedBackup = ExtraSpeed;
                ExtraSpeed = null;
                if (!string.IsNullOrEmpty(RoleSaveStr))
                {
                    RoleSaveStr += SaveGameDataTool.ClassDataSprlitSymbol;
                }
                RoleSaveStr += saveStr;
            }
            
            if (AdditionalExperienceTraitLimit != null&& SaveGameDataTool.CheckVariableDataIntCanSave( AdditionalExperienceTraitLimit))
            {
                string saveStr = "AL" + SaveGameDataTool.ClassDataSymbol + SaveGameDataTool.GetVariableDataSaveStr(AdditionalExperienceTraitLimit);
                SaveBackUpData.AdditionalExperienceTraitLimitBackup = AdditionalExperienceTraitLimit;
                AdditionalExperienceTraitLimit = null;
                if (!string.IsNullOrEmpty(RoleSaveStr))
                {
                    RoleSaveStr += SaveGameDataTool.ClassDataSprlitSymbol;
                }
                RoleSaveStr += saveStr;
            }
            
            //角色属性
            if (SaveGameDataTool.CheckBaseAttributeCanSave(Attribute))
            {
                string saveStr = "Ab" + SaveGameDataTool.ListDataSplitSymbol;
                bool isFirst = true;
                foreach (var item in Attribute.AttrDict)
                {
                    // Each dictionary entry becomes two parts: the attribute enum key as an int
                    // under "ky", and its variable value under "vl". With two entries the layout
                    // is ky, split, vl, import, ky, split, vl.
                    string key = "ky" + SaveGameDataTool.ClassDataSymbol + ((int)item.Key).ToString();
                    string value = "vl" + SaveGameDataTool.ClassDataSymbol + SaveGameDataTool.GetVariableDataSaveStr(item.Value);
                    // isFirst keeps a ContainerImportSymbol from going before the first element.
                    // Every later element is preceded by one.
                    if (!isFirst)
                    {
                        saveStr += SaveGameDataTool.ContainerImportSymbol;
                    }

                    saveStr += key + SaveGameDataTool.ContainerSplitSymbol + value;
                    isFirst = false;
                }
                SaveBackUpData.AttributeBackup = Attribute;
                Attribute = null;
                if (!string.IsNullOrEmpty(RoleSaveStr))
                {
                    RoleSaveStr += SaveGameDataTool.ClassDataSprlitSymbol;
                }
                RoleSaveStr += saveStr;
            }
            //SystemAttribute
            if (SystemAttribute != null)
            {
                // SystemAttribute writes its part into the same SaveBackUpData, not into
                // RoleSaveStr. BackupToData restores those SystemAttribute fields, and
                // SaveStrToData hands parsing back to SystemAttribute.SaveStrToData.
                SystemAttribute.SystemAttributeToSaveStr(SaveBackUpData);
            }
            //角色技能
            if (SaveGameDataTool.CheckRoleSkillsCanSave(RoleSkills))
            {
                string saveStr = "RS" + SaveGameDataTool.ListDataSplitSymbol;
                bool isFirst = true;
                for (int i = 0; i < RoleSkills.Count; i++)
                {
                    RoleSkill roleSkill = RoleSkills[i];
                    // A role skill has its type as an int under "ST" and its dice value under
                    // "SV". A third "PS" part with value 1 is added only for professional skills,
                    // so non-professional skills have two parts.
                    string skillType = "ST" + SaveGameDataTool.ClassDataSymbol + ((int)roleSkill.SkillType).ToString();
                    string skillValue = "SV" + SaveGameDataTool.ClassDataSymbol + SaveGameDataTool.GetDiceVariableDataSaveStr(roleSkill.SkillValue);
                    string prosKill = string.Empty;
                    if (roleSkill.IsProSkill)
                    {
                        prosKill = "PS" + SaveGameDataTool.ClassDataSymbol + "1";
                    }
                    if (!isFirst)
                    {
                        saveStr += SaveGameDataTool.ContainerImportSymbol;
                    }

                    if (roleSkill.IsProSkill)
                    {
                        saveStr += skillType + SaveGameDataTool.ContainerSplitSymbol + skillValue + SaveGameDataTool.ContainerSplitSymbol + prosKill;
                    }
                    else
                    {
                        saveStr += skillType + SaveGameDataTool.ContainerSplitSymbol + skillValue;
                    }
                    isFirst = false;
                }
                SaveBackUpData.RoleSkillsBackup = RoleSkills;
                RoleSkills = null;
                if (!string.IsNullOrEmpty(RoleSaveStr))
                {
                    RoleSaveStr += SaveGameDataTool.ClassDataSprlitSymbol;
                }
                RoleSaveStr += saveStr;
            }
            
            //战斗技能
            if (SaveGameDataTool.CheckBattleSkillsCanSave(BattleSkills))
            {
                string saveStr = "BS" + SaveGameDataTool.ListDataSplitSymbol;
                bool isFirst = true;
                for (int i = 0; i < BattleSkills.Count; i++)
                {
                    // Each battle skill is turned into a string by GetBattleSkillDataSaveStr, and
                    // the skills are joined with ContainerImportSymbol in list order.
                    string battleSkillStr = SaveGameDataTool.GetBattleSkillDataSaveStr(BattleSkills[i]);
                    if (!isFirst)
                    {
                        saveStr += SaveGameDataTool.ContainerImportSymbol;
                    }
                    saveStr += battleSkillStr;
                    isFirst = false;
                }
                SaveBackUpData.BattleSkillsBackup = BattleSkills;
                BattleSkills = null;
                if (!string.IsNullOrEmpty(RoleSaveStr))
                {
                    RoleSaveStr += SaveGameDataTool.ClassDataSprlitSymbol;
                }
                RoleSaveStr += saveStr;
            }
            
            //特殊伤害加值
            if (DamageBonus != null && DamageBonus.AddVariableValue != null && SaveGameDataTool.CheckVariableDataIntCanSave(DamageBonus.AddVariableValue))
            {
                string saveStr = "AV" + SaveGameDataTool.ClassDataSymbol + SaveGameDataTool.GetVariableDataSaveStr(DamageBonus.AddVariableValue);
                SaveBackUpData.AddVariableValueBackup = DamageBonus.AddVariableValue;
                DamageBonus.AddVariableValue = null;
                if (!string.IsNullOrEmpty(RoleSaveStr))
                {
                    RoleSaveStr += SaveGameDataTool.ClassDataSprlitSymbol;
                }
                RoleSaveStr += saveStr;
            }
            //基础武器 需要
            if (BaseWeapon != null && SaveGameDataTool.CheckModDyanmItemCanSave(BaseWeapon))
            {
                // The value written is the fixed text "100", not any state of the weapon. On load
                // the value is ignored, and the weapon comes from ItemFactory.GetData(100).
                string saveStr = "BW" + SaveGameDataTool.ClassDataSymbol + "100";
                SaveBackUpData.BaseWeaponBackup = BaseWeapon;
                BaseWeapon = null;
                if (!string.IsNullOrEmpty(RoleSaveStr))
                {
                    RoleSaveStr += SaveGameDataTool.ClassDataSprlitSymbol;
                }
                RoleSaveStr += saveStr;
            }
            //角色特质
            if (SaveGameDataTool.CheckTraitsCanSave(Traits))
            {
                string saveStr = "Ta" + SaveGameDataTool.ListDataSplitSymbol;
                bool isFirst = true;
                for (int i = 0; i < Traits.Count; i++)
                {
                    // Each trait is turned into a string by GetMODDynamicTraitSaveStr and added in
                    // list order.
                    string traitStr = SaveGameDataTool.GetMODDynamicTraitSaveStr(Traits[i]);
                    if (!isFirst)
                    {
                        saveStr += SaveGameDataTool.ContainerImportSymbol;
                    }
                    saveStr += traitStr;
                    isFirst = false;
                }
                SaveBackUpData.TraitsBackup = Traits;
                Traits = null;
                if (!string.IsNullOrEmpty(RoleSaveStr))
                {
                    RoleSaveStr += SaveGameDataTool.ClassDataSprlitSymbol;
                }
                RoleSaveStr += saveStr;
            }
            //攻击检定骰子值类型变量 需要
            if (AttackExtraDice != null && SaveGameDataTool.CheckDiceVariableDataCanSave(AttackExtraDice))
            {
                string saveStr = "AD" + SaveGameDataTool.ClassDataSymbol + SaveGameDataTool.GetDiceVariableDataSaveStr(AttackExtraDice);
                SaveBackUpData.AttackExtraDiceBackup = AttackExtraDice;
                AttackExtraDice = null;
                if (!string.IsNullOrEmpty(RoleSaveStr))
                {
                    RoleSaveStr += SaveGameDataTool.ClassDataSprlitSymbol;
                }
                RoleSaveStr += saveStr;
            }
            // ExtraDamageData
            if (ExtraDamageData != null)
            {
                // The ExtraDamageData object stays in place; only its two count values are saved,
                // backed up and set to null, each under its own tag.
                if (ExtraDamageData.StrickBackCount != null && SaveGameDataTool.CheckVariableDataIntCanSave(ExtraDamageData.StrickBackCount))
                {
                    string saveStr = "SC" + SaveGameDataTool.ClassDataSymbol + SaveGameDataTool.GetVariableDataSaveStr(ExtraDamageData.StrickBackCount);
                    SaveBackUpData.StrickBackCountBackup = ExtraDamageData.StrickBackCount;
                    ExtraDamageData.StrickBackCount = null;
                    if (!string.IsNullOrEmpty(RoleSaveStr))
                    {
                        RoleSaveStr += SaveGameDataTool.ClassDataSprlitSymbol;
                    }
                    RoleSaveStr += saveStr;
                }
                if (ExtraDamageData.PursueAttackCount != null && SaveGameDataTool.CheckVariableDataIntCanSave(ExtraDamageData.PursueAttackCount))
                {
                    string saveStr = "PC" + SaveGameDataTool.ClassDataSymbol + SaveGameDataTool.GetVariableDataSaveStr(ExtraDamageData.PursueAttackCount);
                    SaveBackUpData.PursueAttackCountBackup = ExtraDamageData.PursueAttackCount;
                    ExtraDamageData.PursueAttackCount = null;
                    if (!string.IsNullOrEmpty(RoleSaveStr))
                    {
                        RoleSaveStr += SaveGameDataTool.ClassDataSprlitSymbol;
                    }
                    RoleSaveStr += saveStr;
                }
            }
            
            //自定义技能的通用额外骰数据  需要
            if (CommonExDice != null && SaveGameDataTool.CheckDiceVariableDataCanSave(CommonExDice))
            {
                // Dice-valued fields such as this one use the dice string helper, and the loader
                // reads them back with StrToDiceVariableData, not the int variable parser.
                string saveStr = "CD" + SaveGameDataTool.ClassDataSymbol + SaveGameDataTool.GetDiceVariableDataSaveStr(CommonExDice);
                SaveBackUpData.CommonExDiceBackup = CommonExDice;
                CommonExDice = null;
                if (!string.IsNullOrEmpty(RoleSaveStr))
                {
                    RoleSaveStr += SaveGameDataTool.ClassDataSprlitSymbol;
                }
                RoleSaveStr += saveStr;
            }
            
            //当前精神值额外骰数据  需要
            if (CurrentSanExDice != null && SaveGameDataTool.CheckDiceVariableDataCanSave(CurrentSanExDice))
            {
                string saveStr = "CS" + SaveGameDataTool.ClassDataSymbol + SaveGameDataTool.GetDiceVariableDataSaveStr(CurrentSanExDice);
                SaveBackUpData.CurrentSanExDiceBackup = CurrentSanExDice;
                CurrentSanExDice = null;
                if (!string.IsNullOrEmpty(RoleSaveStr))
                {
                    RoleSaveStr += SaveGameDataTool.ClassDataSprlitSymbol;
                }
                RoleSaveStr += saveStr;
            }
            //闪避额外骰数据   需要
            if (DodgeExDice != null && SaveGameDataTool.CheckDiceVariableDataCanSave(DodgeExDice))
            {
                string saveStr = "DE" + SaveGameDataTool.ClassDataSymbol + SaveGameDataTool.GetDiceVariableDataSaveStr(DodgeExDice);
                SaveBackUpData.DodgeExDiceBackup = DodgeExDice;
                DodgeExDice = null;
                if (!string.IsNullOrEmpty(RoleSaveStr))
                {
                    RoleSaveStr += SaveGameDataTool.ClassDataSprlitSymbol;
                }
                RoleSaveStr += saveStr;
            }
        }
    }

    /// <summary>
    /// Undoes the nulling done by RoleDataToSaveStr. A field comes back only when its backup slot
    /// is non-null. Fields that were never backed up keep their current values, which are their
    /// values from before the save, because the save only cleared fields it backed up. Without a
    /// backup the call does nothing.
    /// </summary>
    public void BackupToData()
    {
        if (SaveBackUpData == null)
        {
            return;
        }

        if (SaveBackUpData.LuckVBackup != null)
        {
            Luck = SaveBackUpData.LuckVBackup;
        }
        if (SaveBackUpData.HpBackup != null)
        {
            Hp = SaveBackUpData.HpBackup;
        }
        if (SaveBackUpData.MpBackup != null)
        {
            Mp= SaveBackUpData.MpBackup;
        }
        if (SaveBackUpData.SanBackup != null)
        {
            San = SaveBackUpData.SanBackup;
        }
        if (SaveBackUpData.AutoRecoverHpBackup != null)
        {
            AutoRecoverHp = SaveBackUpData.AutoRecoverHpBackup;
        }
        if (SaveBackUpData.AutoRecoverMpBackup != null)
        {
            AutoRecoverMp = SaveBackUpData.AutoRecoverMpBackup;
        }
        if (SaveBackUpData.ArmorBackup != null)
        {
            Armor = SaveBackUpData.ArmorBackup;
        }
        if (SaveBackUpData.ExtraDodgeValueBackup != null)
        {
            ExtraDodgeValue = SaveBackUpData.ExtraDodgeValueBackup;
        }
        if (SaveBackUpData.MaxDodgeValueBackup != null)
        {
            MaxDodgeValue = SaveBackUpData.MaxDodgeValueBackup;
        }
        if (SaveBackUpData.ExtraSpeedBackup != null)
        {
            ExtraSpeed = SaveBackUpData.ExtraSpeedBackup;
        }
        if (SaveBackUpData.AdditionalExperienceTraitLimitBackup != null)
        {
            AdditionalExperienceTraitLimit = SaveBackUpData.AdditionalExperienceTraitLimitBackup;
        }

        if (SaveBackUpData.AttributeBackup != null)
        {
            Attribute = SaveBackUpData.AttributeBackup;
        }

        // These SystemAttribute values are assigned without a null check on SystemAttribute. The
        // save step passes SaveBackUpData to SystemAttributeToSaveStr only when SystemAttribute is
        // non-null.
        if (SaveBackUpData.MaxSanBackup != null)
        {
            SystemAttribute.MaxSan = SaveBackUpData.MaxSanBackup;
        }
        if (SaveBackUpData.NewPersonUseSanBackup != null)
        {
            SystemAttribute.NewPersonUseSan = SaveBackUpData.NewPersonUseSanBackup;
        }
        if (SaveBackUpData.AddConceptRecoverSanBackup != null)
        {
            SystemAttribute.AddConceptRecoverSan = SaveBackUpData.AddConceptRecoverSanBackup;
        }
        if (SaveBackUpData.SanCheckFailRatioBackup != null)
        {
            SystemAttribute.SanCheckFailRatio = SaveBackUpData.SanCheckFailRatioBackup;
        }
        if (SaveBackUpData.GreatSuccessBorderBackup != null)
        {
            SystemAttribute.GreatSuccessBorder = SaveBackUpData.GreatSuccessBorderBackup;
        }
        if (SaveBackUpData.GreatFailBorderBackup != null)
        {
            SystemAttribute.GreatFailBorder = SaveBackUpData.GreatFailBorderBackup;
        }
        if (SaveBackUpData.SanRangeDataBackup != null)
        {
            SystemAttribute.SanRangeData = SaveBackUpData.SanRangeDataBackup;
        }
        if (SaveBackUpData.AddDiceAgainConsumeBackup != null)
        {
            SystemAttribute.AddDiceAgainConsume = SaveBackUpData.AddDiceAgainConsumeBackup;
        }

        if (SaveBackUpData.RoleSkillsBackup != null)
        {
            RoleSkills = SaveBackUpData.RoleSkillsBackup;
        }
        if (SaveBackUpData.BattleSkillsBackup != null)
        {
            BattleSkills = SaveBackUpData.BattleSkillsBackup;
        }

        // Writes back into the existing DamageBonus object, which RoleDataToSaveStr kept and did
        // not set to null.
        if (SaveBackUpData.AddVariableValueBackup != null)
        {
            DamageBonus.AddVariableValue = SaveBackUpData.AddVariableValueBackup;
        }

        if (SaveBackUpData.BaseWeaponBackup != null)
        {
            BaseWeapon = SaveBackUpData.BaseWeaponBackup;
        }

        if (SaveBackUpData.TraitsBackup != null)
        {
            Traits = SaveBackUpData.TraitsBackup;
        }

        if (SaveBackUpData.AttackExtraDiceBackup != null)
        {
            AttackExtraDice = SaveBackUpData.AttackExtraDiceBackup;
        }
        
        // Both counts go back into the same ExtraDamageData object from which RoleDataToSaveStr
        // took them.
        if (SaveBackUpData.StrickBackCountBackup != null)
        {
            ExtraDamageData.StrickBackCount = SaveBackUpData.StrickBackCountBackup;
        }
        if (SaveBackUpData.PursueAttackCountBackup != null)
        {
            ExtraDamageData.PursueAttackCount = SaveBackUpData.PursueAttackCountBackup;
        }
        
        if (SaveBackUpData.CommonExDiceBackup != null)
        {
            CommonExDice = SaveBackUpData.CommonExDiceBackup;
        }

        if (SaveBackUpData.CurrentSanExDiceBackup != null)
        {
            CurrentSanExDice = SaveBackUpData.CurrentSanExDiceBackup;
        }

        if (SaveBackUpData.DodgeExDiceBackup != null)
        {
            DodgeExDice = SaveBackUpData.DodgeExDiceBackup;
        }

        // Clearing the backup makes a second call do nothing, so it cannot assign stale references
        // over fields changed since the first restore.
        SaveBackUpData = null;
    }

    /// <summary>
    /// Rebuilds fields from RoleSaveStr. Tags missing from the string leave their fields unchanged,
    /// and RoleSaveStr itself is not cleared afterwards. An empty string skips the role entries and
    /// also skips SystemAttribute.SaveStrToData.
    /// </summary>
    public void SaveStrToData()
    {
        if (string.IsNullOrEmpty(RoleSaveStr))
        {
            return;
        }

        // Each segment between ClassDataSprlitSymbol separators holds one field or one list, in
        // the order RoleDataToSaveStr wrote them.
        string[] classStrs = RoleSaveStr.Split(SaveGameDataTool.ClassDataSprlitSymbol);
        for (int i = 0; i < classStrs.Length; i++)
        {
            string classStr = classStrs[i];
            string[] kvStrs = classStr.Split(SaveGameDataTool.ClassDataSymbol);
            string[] listDataStrs = classStr.Split(SaveGameDataTool.ListDataSplitSymbol);
            // The list form is tested first. A list segment holds ClassDataSymbol several times
            // inside its elements, so its ClassDataSymbol split gives more than two parts and
            // could never be read as a scalar. Exactly one ListDataSplitSymbol marks a list.
            if (listDataStrs.Length == 2)
            {
                string type = listDataStrs[0];
                string dataStr = listDataStrs[1];
                // A list tag that is not recognised is ignored without a log, and parsing goes on
                // with the next segment.
                switch (type)
                {
                    case "Ab":
                        Attribute = SaveGameDataTool.StrToBaseAttributeData(dataStr);
                        break;
                    case "RS":
                        RoleSkills = SaveGameDataTool.StrToListRoleSkillData(dataStr);
                        break;
                    case "BS":
                        BattleSkills = SaveGameDataTool.StrToListBattleSkillData(dataStr);
                        break;
                    case "Ta":
                        Traits = SaveGameDataTool.StrToListMODDynamicTrait(dataStr);
                        break;
                }
            }
            else if (kvStrs.Length == 2)
            {
                // A scalar segment has exactly one ClassDataSymbol, so it splits into a tag and a
                // value. A tag that is not recognised in the switch below is ignored without a
                // log.
                string key = kvStrs[0];
                string value = kvStrs[1];
                switch (key)
                {
                    case "Lk":
                        Luck = SaveGameDataTool.StrToVariableDataIntData(value);
                        break;
                    case "Hp":
                        Hp = SaveGameDataTool.StrToVariableDataIntData(value);
                        break;
                    case "Mp":
                        Mp = SaveGameDataTool.StrToVariableDataIntData(value);
                        break;
                    case "Sn":
                        San = SaveGameDataTool.StrToVariableDataIntData(value);
                        break;
                    case "AH":
                        AutoRecoverHp = SaveGameDataTool.StrToVariableDataIntData(value);
                        break;
                    case "AM":
                        AutoRecoverMp = SaveGameDataTool.StrToVariableDataIntData(value);
                        break;
                    case "Ar":
                        Armor = SaveGameDataTool.StrToVariableDataIntData(value);
                        break;
                    case "ED":
                        ExtraDodgeValue = SaveGameDataTool.StrToVariableDataIntData(value);
                        break;
                    case "MD":
                        MaxDodgeValue = SaveGameDataTool.StrToVariableDataIntData(value);
                        break;
                    case "ES":
                        ExtraSpeed = SaveGameDataTool.StrToVariableDataIntData(value);
                        break;
                    case "AL":
                        AdditionalExperienceTraitLimit = SaveGameDataTool.StrToVariableDataIntData(value);
                        break;
                    case "AV":
                        // Like the ExtraDamageData tags below, this writes into an object that
                        // must already exist when the string is parsed.
                        DamageBonus.AddVariableValue = SaveGameDataTool.StrToVariableDataIntData(value);
                        break;
                    case "BW":
                        // The stored value is not read. Item 100 is always requested from
                        // ItemFactory, whatever text follows the tag.
                        BaseWeapon= Singleton<ResManager>.Instance.ItemFactory.GetData(100);
                        break;
                    case "AD":
                        AttackExtraDice = SaveGameDataTool.StrToDiceVariableData(value);
                        break;
                    case "SC":
                        ExtraDamageData.StrickBackCount = SaveGameDataTool.StrToVariableDataIntData(value);
                        break;
                    case "PC":
                        ExtraDamageData.PursueAttackCount = SaveGameDataTool.StrToVariableDataIntData(value);
                        break;
                    case "CD":
                        CommonExDice = SaveGameDataTool.StrToDiceVariableData(value);
                        break;
                    case "CS":
                        CurrentSanExDice = SaveGameDataTool.StrToDiceVariableData(value);
                        break;
                    case "DE":
                        DodgeExDice = SaveGameDataTool.StrToDiceVariableData(value);
                        break;
                }
            }
            else
            {
                // A segment that fits neither shape is logged and skipped. The loop goes on, so
                // one bad segment does not stop the other fields from loading.
                Debug.LogError("解析失败: "+classStr);
            }
        }

        // SystemAttribute parses its own saved data after all role entries have been read.
        if (SystemAttribute != null)
        {
            SystemAttribute.SaveStrToData();
        }
    }

  
    #endregion
}
