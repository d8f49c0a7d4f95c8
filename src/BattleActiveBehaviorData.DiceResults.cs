/*
 * Builds the per-role dice records for a battle action's checks, adds temporary reward and
 * punishment dice before the roll, and turns rolled result levels into an outcome.
 * _GetDiceResultList picks each role's check value from the kind of check, lets a defending
 * target's in-battle override replace it, then scales and clamps the value and stores defending
 * rolls on the role. _UpdateRollDiceTmpDiceCount then adds dice from stats and buffs to the
 * targets' records and to RollDice. The two _GetCheckResult overloads compare rolled levels with
 * required levels, and the four-argument one joins both sides of an opposed check.
 */
using UnityEngine;
using System.Threading.Tasks;
using Cysharp.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using Game;
using GamePlayEvent;
using Sirenix.Utilities;
using MOD;

public partial class BattleActiveBehaviorData : BattleActionData
{
    /// <summary>
    /// 出目结果集合，根据检定数据的类型创建，并返回该组出目
    /// </summary>
    /// <param name="roles">检定目标</param>
    /// <param name="isSkillCompareDice">是否是技能对抗骰，区别于被动效果检定</param>
    /// <param name="isTargetDice">是否是对抗骰的受检定-目标被动检定</param>
    private List<DiceResultData> _GetDiceResultList(DiceCheckElementData checkData, List<BattleRole> roles,
        bool isSkillCompareDice, bool isTargetDice, EBattleDefenceType defenceType = EBattleDefenceType.None)
    {
        // The list holds one entry per role, in the order of roles, so callers can pair entries
        // with roles by index; null checkData or roles gives an empty list.
        List<DiceResultData> dices = new List<DiceResultData>();
        if (checkData != null && roles != null)
        {
            for (int i = 0; i < roles.Count; i++)
            {
                DiceResultData diceData = new DiceResultData();
                diceData.Role = roles[i];
                diceData.CheckType = checkData.CheckType;
                int checkValue = 0;
                // id stays 0 for Custom checks, because that branch never sets it.
                int id = 0;
                LocalizationKeyData locKey = new LocalizationKeyData();
                switch (checkData.CheckType)
                {
                    case EDiceValueType.Attr:
                        id = (int)checkData.Attr;
                        // The attribute branch reads a raw attribute value. The skill,
                        // extra-attribute and Unite branches pass only their own field and None
                        // for the rest.
                        checkValue = BattleHelper.GetDiceCheckValue(roles[i], EExploreSkill.None, //传入None，强行忽略技能对属性的增益
                            checkData.Attr, ERoleExtraAttribute.None, EExploreSkill.None, isSkillCompareDice);
                        locKey = BattleHelper.GetLocalizationKeyData(checkData.Attr, false);
                        diceData.OriginAttr = checkData.Attr;
                        break;
                    case EDiceValueType.ExtraAttr:
                        id = (int)checkData.ExtraAttr;
                        checkValue = BattleHelper.GetDiceCheckValue(roles[i], EExploreSkill.None, EHeroAttribute.None,
                            checkData.ExtraAttr, EExploreSkill.None, isSkillCompareDice);
                        locKey = BattleHelper.GetLocalizationKeyData(checkData.ExtraAttr);
                        diceData.OriginExtraAttr = checkData.ExtraAttr;
                        break;
                    case EDiceValueType.Skill:
                        id = (int)checkData.Skill;
                        checkValue = BattleHelper.GetDiceCheckValue(roles[i], checkData.Skill, EHeroAttribute.None,
                            ERoleExtraAttribute.None, EExploreSkill.None, isSkillCompareDice);
                        locKey = BattleHelper.GetLocalizationKeyData(checkData.Skill);
                        diceData.OriginSkill = checkData.Skill;
                        break;
                    // A Custom check takes the skill's configured value first and falls back to
                    // the magic's, adding the role's sanity change to either one. If neither
                    // config exists, the value stays 0 and the name key stays empty.
                    case EDiceValueType.Custom:
                        if (BattleSkillData != null && BattleSkillData.Config != null) //所有BattleSkillData自定义检定都是战斗技能值
                        {
                            checkValue = BattleSkillData.Config.SkillValue + roles[i].Data.GetSanChange();
                            locKey = BattleSkillData.NameKey;
                        }
                        else if (MagicData != null && MagicData.Config != null)
                        {
                            checkValue = MagicData.Config.SkillValue + roles[i].Data.GetSanChange();
                            locKey = MagicData.NameKey;
                        }

                        break;
                    // A Unite check passes both the main skill and UniteSkill, so
                    // GetDiceCheckValue can join them. The record is still tagged with the main
                    // skill's id.
                    case EDiceValueType.Unite:
                        id = (int)checkData.Skill;
                        diceData.UniteSkill = checkData.UniteSkill;
                        checkValue = BattleHelper.GetDiceCheckValue(roles[i], checkData.Skill, EHeroAttribute.None,
                            ERoleExtraAttribute.None, checkData.UniteSkill, isSkillCompareDice);
                        locKey = new LocalizationGlobalKeyData() { InputText = "联合检定" };
                        break;
                }

                // Only a defending target's override applies. Attr wins over Skill, and Skill wins
                // over ExtraAttr. The override replaces the value, id, name and CheckType, but the
                // Origin fields keep what checkData set.
                if (isTargetDice && roles[i].OverridePassiveCheckDataInBattle != null)
                {
                    if (roles[i].OverridePassiveCheckDataInBattle.Attr != EHeroAttribute.None)
                    {
                        EHeroAttribute newAttr = roles[i].OverridePassiveCheckDataInBattle.Attr;
                        id = (int)newAttr;
                        checkValue = BattleHelper.GetDiceCheckValue(roles[i], EExploreSkill.None, //传入None，强行忽略技能对属性的增益
                            newAttr, ERoleExtraAttribute.None, EExploreSkill.None, isSkillCompareDice);
                        locKey = BattleHelper.GetLocalizationKeyData(newAttr, false);
                        diceData.CheckType = EDiceValueType.Attr;
                    }
                    else if (roles[i].OverridePassiveCheckDataInBattle.Skill != EExploreSkill.None)
                    {
                        EExploreSkill newSkill = roles[i].OverridePassiveCheckDataInBattle.Skill;
                        id = (int)newSkill;
                        checkValue = BattleHelper.GetDiceCheckValue(roles[i], newSkill, EHeroAttribute.None,
                            ERoleExtraAttribute.None, EExploreSkill.None, isSkillCompareDice);
                        locKey = BattleHelper.GetLocalizationKeyData(newSkill);
                        diceData.CheckType = EDiceValueType.Skill;
                    }
                    else if (roles[i].OverridePassiveCheckDataInBattle.ExtraAttr != ERoleExtraAttribute.None)
                    {
                        ERoleExtraAttribute newExtra = roles[i].OverridePassiveCheckDataInBattle.ExtraAttr;
                        id = (int)newExtra;
                        checkValue = BattleHelper.GetDiceCheckValue(roles[i], EExploreSkill.None, EHeroAttribute.None,
                            newExtra, EExploreSkill.None, isSkillCompareDice);
                        locKey = BattleHelper.GetLocalizationKeyData(newExtra);
                        diceData.CheckType = EDiceValueType.ExtraAttr;
                    }
                }

                diceData.CheckId = id;
                diceData.CheckNameKey = locKey;
                diceData.IsSkillCompareDice = isSkillCompareDice;
                // The ratio is applied before the clamp, and the int cast truncates. For example,
                // a value of 55 with a ratio of 0.5 gives 27.5, which becomes 27 and is then held
                // between MinCheckValue and MaxCheckValue.
                diceData.CheckValue = Mathf.Clamp((int)(checkValue * checkData.CheckValueRatio),
                    diceData.MinCheckValue, diceData.MaxCheckValue);
                if (checkData.IsOverrideCheck)
                {
                    // An override value of zero or less keeps the computed value. The override
                    // string is copied in every override case.
                    if (checkData.OverrideCheckValue > 0)
                    {
                        diceData.CheckValue = Mathf.Clamp((int)(checkData.OverrideCheckValue * checkData.CheckValueRatio),
                            diceData.MinCheckValue, diceData.MaxCheckValue);
                    }

                    diceData.OverrideCheckString = checkData.OverrideCheckString;
                }
                else
                {
                    diceData.OverrideCheckString = "";
                }

                if (isTargetDice)
                {
                    // This test looks at the check type in checkData, not at any override. It
                    // reads checkValue before the ratio and clamp, so a raw dodge value of 0
                    // forces a GreatFail however the value is scaled.
                    if (checkData.CheckType == EDiceValueType.ExtraAttr && checkData.ExtraAttr == ERoleExtraAttribute.Dodge && checkValue == 0)
                    {
                        diceData.FixedResult = EDiceResult.GreatFail;
                    }
                    // Writing the record into CurrentDefenceData puts the same object on the role,
                    // so any later change to the record also shows up there.
                    roles[i].CurrentDefenceData.RollDice = diceData;
                    roles[i].CurrentDefenceData.DefenceType = defenceType;
                }

                // A role that can't act still gets a record, with its CheckType set to None. Its
                // value and name stay filled in.
                if (roles[i].IsUnableAct)
                {
                    diceData.CheckType = EDiceValueType.None;
                }

                dices.Add(diceData);
            }
        }

        return dices;
    }

    /// <summary>
    /// 在出目前，根据状态为检定数据添加奖惩骰
    /// </summary>
    private async Task _UpdateRollDiceTmpDiceCount(List<DiceResultData> targetDices, List<BattleRole> overrideTargets, bool isAttackAction)
    {
        // Without a roll, or when the roll's check type is None, no dice are added, and that
        // includes the targets' own dice.
        if (RollDice == null || RollDice.CheckType == EDiceValueType.None)
            return;
        // The buff and speed checks below use explicit overrideTargets when any are given.
        // Otherwise they use the roles behind the target records, skipping records with no role.
        List<BattleRole> overrideAllRole = new List<BattleRole>();
        if (overrideTargets != null && overrideTargets.Count > 0)
            overrideAllRole.AddRange(overrideTargets);
        else if (targetDices != null && targetDices.Count > 0)
            overrideAllRole.AddRange(targetDices.Where(o => o.Role != null).Select(o => o.Role));
        if (targetDices != null)
        {
            for (int i = 0; i < targetDices.Count; i++)
            {
                if (targetDices[i].Role != null)
                {
                    // A positive count adds reward dice to that target's own record and a negative
                    // count adds punishment dice. For example, -2 gives 2 punishment dice.
                    int punishCount = targetDices[i].Role.PassiveCheckPunishOrRewardDiceCount;
                    if (punishCount > 0)
                    {
                        targetDices[i].TmpRewardDice += punishCount;
                    }
                    else if (punishCount < 0)
                    {
                        targetDices[i].TmpPunishDice += Mathf.Abs(punishCount);
                    }

                    if (punishCount != 0) GameHelper.MyDebug($"{targetDices[i].Role.Data.Name} 添加战斗内被动检定奖惩骰数量:{punishCount}", 5);
                }
            }
        }

        if (isAttackAction)
        {
            // The attacker's extra dice go onto RollDice, the actor's roll, and not onto the
            // targets' records.
            if (Self.Data.AttackExtraDice.ExDiceCount > 0)
            {
                RollDice.TmpRewardDice+= Self.Data.AttackExtraDice.ExDiceCount;
            }
            else if (Self.Data.AttackExtraDice.ExDiceCount < 0)
            {
                RollDice.TmpPunishDice+= Mathf.Abs(Self.Data.AttackExtraDice.ExDiceCount);
            }

            if (Self.Data.AttackExtraDice.ExDiceCount != 0) GameHelper.MyDebug($"{Self.Data.Name} 添加攻击检定时的奖惩骰数据:{Self.Data.AttackExtraDice.ExDiceCount}", 5);

            // Clearing here uses up the stored attack dice, so a later call doesn't add them a
            // second time.
            Self.Data.AttackExtraDice.ClearTmpDice();
        }

        // This flag is true only for a monster skill aimed at one enemy. It joins ranged and
        // thrown attacks for the cover check below.
        bool DeathTouchCase = (TargetSelectType == ETargetSelect.Enemy_Single) && (BattleSkillData != null && BattleSkillData.IsMonsterSkill);

        //首先处理增加惩罚骰的争端，处理完后，再处理需要减去惩罚骰才能触发的争端
        if (this.IsRangeWeaponAttack || DeathTouchCase || IsThrowItemSkill )
        {
            // Cover adds at most one punishment die, however many targets have it, and it only
            // counts while a battle is running.
            bool isHaveCover = false;
            if (BattleHelper.IsInBattle)
            {
                for (int i = 0; i < overrideAllRole.Count; i++)
                {
                    if (BuffHelper.HaveBuff(overrideAllRole[i], GameConstants.FIND_COVER_BUFF_ID))
                    {
                        isHaveCover = true;
                        break;
                    }
                }
            }

            if (isHaveCover)
            {
                RollDice.TmpPunishDice++;
                GameHelper.MyDebug("目标有掩体buff，添加1惩罚骰", 5);
            }
        }

        // One target slower than the actor is enough for a single reward die; the loop stops at
        // the first one it finds.
        if (this.IsRangeWeaponAttack)
        {
            for (int i = 0; i < overrideAllRole.Count; i++)
            {
                if (Self.Data != null && overrideAllRole[i].Data != null &&
                    Self.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.Speed) >
                    overrideAllRole[i].Data.GetRoleExtraAttrValue(ERoleExtraAttribute.Speed))
                {
                    RollDice.TmpRewardDice++;
                    GameHelper.MyDebug("枪械类攻击的目标速度小于己方，添加1奖励骰", 5);
                    break;
                }
            }
        }

        if (BattleHelper.IsInBattle)
        {
            // The escape skill gains one reward die for each layer of the prepare-escape buff on
            // the actor. Monster skills with the same id are left out.
            if (BattleSkillData != null && !BattleSkillData.IsMonsterSkill && BattleSkillData.Id == GameConstants.ESCAPE_SKILL_ID)
            {
                BuffData prepareEscape = BuffHelper.GetBuff(Self, GameConstants.PREPARE_ESCAPE_BUFF_ID);
                if (prepareEscape != null && prepareEscape.CurLayer > 0)
                {
                    RollDice.TmpRewardDice += prepareEscape.CurLayer;
                }
            }

            if (this.IsAttackAction) //目标有弱点buff，添加奖励骰
            {
                // Weak-point layers add up across all targets. For example, targets with 2 and 1
                // layers give 3 reward dice.
                int weakPointLayer = 0;
                for (int i = 0; i < overrideAllRole.Count; i++)
                {
                    if (BuffHelper.HaveBuff(overrideAllRole[i], GameConstants.WEAK_POINT_BUFF_ID))
                    {
                        int curLayerCount = BuffHelper.GetBuff(overrideAllRole[i], GameConstants.WEAK_POINT_BUFF_ID)
                            .CurLayer;
                        weakPointLayer += curLayerCount;
                    }
                }

                if (weakPointLayer > 0)
                {
                    RollDice.TmpRewardDice += weakPointLayer;
                    GameHelper.MyDebug("目标有弱点buff，添加" + weakPointLayer + "奖励骰", 5);
                }
            }

            if (BuffHelper.HaveBuff(Self, GameConstants.ATTACK_PREPARE_BUFF_ID) && IsAttackAction) //为攻击且自身有攻击准备buff，添加奖励骰
            {
                RollDice.TmpRewardDice++;
                GameHelper.MyDebug("为攻击类行动且自身有攻击准备buff，添加1奖励骰", 5);
            }

            if (this.IsRangeWeaponAttack || IsThrowItemSkill)
            {
                // Each of these two buffs counts once if any target has it: one punishment die for
                // the ranged penalty, two reward dice for a huge target.
                if (overrideAllRole.Find(o => BuffHelper.HaveBuff(o, GameConstants.REMOTE_REDUCE_BUFF_ID)) != null) //远程攻击且目标有远程减益buff
                {
                    RollDice.TmpPunishDice++;
                    GameHelper.MyDebug("目标有远程减益buff，添加1惩罚骰", 5);
                }

                if (overrideAllRole.Find(o => BuffHelper.HaveBuff(o, GameConstants.HUGE_BUFF_ID)) !=
                    null) //远程攻击且目标有巨大buff
                {
                    RollDice.TmpRewardDice+=2;
                    GameHelper.MyDebug("目标有巨大buff，添加2奖励骰", 5);
                }
            }
        }
    }

    /// <summary>
    /// 获取检定结果
    /// </summary>
    private EDiceResult _GetCheckResult(EDiceResult curResult, EDiceResult targetResult)
    {
        // GetLevel ranks the results. This overload returns None when the required level falls
        // between Fail and Success.
        EDiceResult checkResult = EDiceResult.None;
        // A required level at or above Success means the roll must reach that level.
        if (BattleHelper.GetLevel(targetResult) >= BattleHelper.GetLevel(EDiceResult.Success))
        {
            if (BattleHelper.GetLevel(curResult) >= BattleHelper.GetLevel(targetResult))
            {
                // When the requirement is plain Success, the roll's own level is kept. For a
                // higher requirement that is met, the result is Success, raised to GreatSuccess
                // only when the roll is GreatSuccess and the requirement was lower than that. For
                // example, requiring GreatSuccess and rolling it gives Success.
                if (targetResult == EDiceResult.Success)
                {
                    checkResult = curResult;
                }
                else
                {
                    checkResult = EDiceResult.Success;
                    if (targetResult != EDiceResult.GreatSuccess && curResult == EDiceResult.GreatSuccess)
                    {
                        checkResult = EDiceResult.GreatSuccess;
                    }
                }
            }
            else
            {
                // A roll below the requirement is returned as it is rolled.
                checkResult = curResult;
            }
        }
        else if (BattleHelper.GetLevel(targetResult) <= BattleHelper.GetLevel(EDiceResult.Fail))
        {
            // A requirement at or below Fail reverses the test: the check succeeds when the roll
            // ranks at or below the requirement, and fails otherwise.
            if (BattleHelper.GetLevel(curResult) <= BattleHelper.GetLevel(targetResult))
            {
                checkResult = EDiceResult.Success;
            }
            else
            {
                checkResult = EDiceResult.Fail;
            }
        }

        return checkResult;
    }

    /// <summary>
    /// 获取检定结果
    /// </summary>
    private EDiceResult _GetCheckResult(EDiceResult selfResult, EDiceResult selfTargetResult,
        EDiceResult targetResult, EDiceResult targetTargetResult)
    {
        EDiceResult checkResult = EDiceResult.None;
        // This case is the opposed check, where the actor must succeed and the opponent must fail,
        // so the two rolls are ranked against each other directly.
        if (selfTargetResult == EDiceResult.Success && targetTargetResult == EDiceResult.Fail)
        {
            // The actor wins only by ranking strictly higher, so a tie goes to the opponent. A
            // winning Fail counts as Success, and any other winning level is kept.
            if (BattleHelper.GetLevel(selfResult) > BattleHelper.GetLevel(targetResult))
            {
                if (selfResult == EDiceResult.Fail)
                {
                    checkResult = EDiceResult.Success;
                }
                else
                {
                    checkResult = selfResult;
                }
            }
            else
            {
                // A loss is Fail, made worse to GreatFail only when the actor rolled GreatFail and
                // the opponent did not.
                checkResult = EDiceResult.Fail;
                if (selfResult == EDiceResult.GreatFail && targetResult != EDiceResult.GreatFail)
                {
                    checkResult = EDiceResult.GreatFail;
                }
            }
        }
        else
        {
            // In every other case each side is judged on its own against its requirement, and the
            // whole check succeeds only if both sides reach Success or better.
            EDiceResult Result = _GetCheckResult(selfResult, selfTargetResult);
            EDiceResult TargetResult = _GetCheckResult(targetResult, targetTargetResult);
            if (BattleHelper.GetLevel(Result) >= BattleHelper.GetLevel(EDiceResult.Success)
                && BattleHelper.GetLevel(TargetResult) >= BattleHelper.GetLevel(EDiceResult.Success))
            {
                checkResult = EDiceResult.Success;
            }
            else
            {
                checkResult = EDiceResult.Fail;
            }
        }

        return checkResult;
    }
}
