/*
 * Defines editor-configurable battle skill event options. Each one is a BattleSkillBaseOption
 * whose async Run receives the acting behaviour data (Self, Targets, skill or magic source) plus
 * transmitted parameters, and applies one effect. The reward/punish dice option turns each
 * configured entry into a signed dice count, picks targets through the base class GetTargets, and
 * adds or removes dice tagged with the skill's source key. GetDiceChangeCount gives a static sum
 * of the same configuration for one dice category. The other options take targets' weapons, play
 * role animations, show a timed screen effect, move the user, play a sound, or redirect targets'
 * single-target attacks onto the user, keeping no state beyond their configured fields.
 */
using Game;
using Game.SkillData;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using Sirenix.OdinInspector;
using MOD;
using GamePlayEvent;

namespace BattleSkillEvent
{

    #region 奖惩状态相关
    /// <summary>
    /// 奖惩状态相关
    /// </summary>
    [LabelText("奖励惩罚骰变化")]
    [HelpLink("https://docs.example/battle-skill-events#ZFXDB")]
    public class RewardAndPunishDiceOption : BattleSkillBaseOption
    {
        /// <summary>
        /// 奖惩骰配置列表
        /// </summary>
        [LabelText("奖惩骰配置列表")]
        public List<DiceChangeData> DiceChangeList = new List<DiceChangeData>();

        /// <summary>
        /// 奖惩骰配置
        /// </summary>
        [LabelText("奖惩骰配置")]
        public class DiceChangeData : MOD_ES3Data
        {
            /// <summary>
            /// 变化类型
            /// </summary>
            [LabelText("变化类型")]
            public EAddChangeMode ChangeType;

            /// <summary>
            /// 骰子类型
            /// </summary>
            [LabelText("骰子类型")]
            public EDiceType DiceType;

            /// <summary>
            /// 目标类型
            /// </summary>
            [LabelText("目标类型")]
            public ETargetType TargetType;

            /// <summary>
            /// 使用目标数量
            /// </summary>
            [LabelText("根据目标数量变化")]
            public bool UseTargetCount;

            /// <summary>
            /// 使用当前骰子检定判定次数
            /// </summary>
            [LabelText("根据当回合已检定次数")]
            public bool UseDiceCheckedCount;

            /// <summary>
            /// 使用自定义的累计骰子
            /// </summary>
            [LabelText("使用自定义累计奖惩骰数量")]
            public bool UseCustomRoundDice;

            /// <summary>
            /// 使用当前线索的数量
            /// </summary>
            [LabelText("根据已有线索数量确定")]
            public bool UseCurrentClueCount;

            /// <summary>
            /// 变化数量
            /// </summary>
            [LabelText("变化数量")]
            [ShowIf("@UseTargetCount == false && UseDiceCheckedCount == false  && UseCurrentClueCount == false")]
            public int DiceCount;

            /// <summary>
            /// 类型
            /// </summary>
            [LabelText("奖惩骰限制")]
            public EDiceAddType AddType;

            /// <summary>
            /// 基础属性
            /// </summary>
            [LabelText("基础属性")]
            [ShowIf("@AddType == EDiceAddType.SpecificAttr")]
            public EHeroAttribute Attribute;

            /// <summary>
            /// 技能
            /// </summary>
            [LabelText("技能")]
            [ShowIf("@AddType == EDiceAddType.SpecificSkill")]
            public EExploreSkill Skill;

            /// <summary>
            /// 额外属性
            /// </summary>
            [LabelText("额外属性")]
            [ShowIf("@AddType == EDiceAddType.SpecificExtraAttr")]
            public ERoleExtraAttribute ExtraAttr;
            /// <summary>
            /// 自定义累计骰子
            /// </summary>
            [LabelText("自定义累计奖惩骰列表")]
            public Dictionary<int, int> CustomRoundDiceTable = new Dictionary<int, int>();
            /// <summary>
            /// 线索数量除数
            /// </summary>
            [LabelText("线索数量除数")]
            public int ClueCountBase = 1;
        }

        /// <summary>
        /// 奖惩骰限制类型
        /// </summary>
        public enum EDiceAddType
        {
            /// <summary>
            /// 通用骰
            /// </summary>
            [LabelText("通用奖惩骰")]
            All = 0,
            /// <summary>
            /// 所有属性
            /// </summary>
            [LabelText("所有属性奖惩骰")]
            AllAttr = 1,
            /// <summary>
            /// 所有技能
            /// </summary>
            [LabelText("所有技能奖惩骰")]
            AllSkill = 2,
            /// <summary>
            /// 指定属性
            /// </summary>
            [LabelText("指定属性奖惩骰")]
            SpecificAttr = 3,
            /// <summary>
            /// 指定技能
            /// </summary>
            [LabelText("指定技能奖惩骰")]
            SpecificSkill = 4,
            /// <summary>
            /// 额外属性
            /// </summary>
            [LabelText("指定额外属性奖惩骰")]
            SpecificExtraAttr = 5,
            /// <summary>
            /// 自定义的技能奖惩
            /// </summary>
            [LabelText("自定义技能的奖惩骰")]
            CustomSkill = 6,
            /// <summary>
            /// 当前的投点奖惩骰
            /// </summary>
            [LabelText("当前投点使用的奖惩骰(仅对技能使用者生效)")]
            CurDiceCheck = 7,
            /// <summary>
            /// 被动消耗奖惩骰
            /// </summary>
            [LabelText("被动检定的奖惩骰")]
            PassiveDiceCheck = 8,
        }

        /// <summary>
        /// 奖惩骰类型
        /// </summary>
        public enum EDiceType
        {
            /// <summary>
            /// 奖励骰
            /// </summary>
            [LabelText("奖励骰")]
            Reward,
            /// <summary>
            /// 惩罚骰
            /// </summary>
            [LabelText("惩罚骰")]
            Punish,
            /// <summary>
            /// 临时奖励骰
            /// </summary>
            [LabelText("临时奖励骰")]
            TempReward,
            /// <summary>
            /// 临时惩罚骰
            /// </summary>
            [LabelText("临时惩罚骰")]
            TempPunish
        }

        /// <summary>
        /// 执行技能事件流程，实时性的逻辑放于AttackState中处理
        /// </summary>
        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            // A null DiceChangeList or null behaviour data makes the event do nothing; no dice are
            // added or removed.
            if (data == null || DiceChangeList == null)
            {
                return;
            }

            // Each entry is handled on its own: its count is derived, signed, and then applied to
            // every target chosen by that entry's TargetType.
            for (int i = 0; i < DiceChangeList.Count; i++)
            {
                var changeData = DiceChangeList[i];
                // The temp flag is passed through to the add calls. Punish types make the final
                // count negative, so storage receives one signed value rather than separate reward
                // and punish amounts.
                bool isTemp = changeData.DiceType == EDiceType.TempPunish || changeData.DiceType == EDiceType.TempReward;
                bool isPunish = changeData.DiceType == EDiceType.Punish || changeData.DiceType == EDiceType.TempPunish;
                // Count sources are tried in a fixed priority: living targets, then the checks
                // made this turn, then the clue count, then the fixed DiceCount. Only the first
                // enabled flag is used.
                var count = 0;
                //获取目标数量
                if (changeData.UseTargetCount)
                {
                    // This counts living members of data.Targets, not of the list TargetType
                    // selects below, so the two can differ. For example, three targets with one
                    // dead gives count 2.
                    var targets = data.Targets;
                    for (int j = 0; j < targets.Count; j++)
                    {
                        if (targets[j].IsDeath == false)
                        {
                            count++;
                        }
                    }
                }
                else if (changeData.UseDiceCheckedCount)
                {
                    //使用自定义累计骰子
                    if (changeData.UseCustomRoundDice && changeData.CustomRoundDiceTable.Count > 0)
                    {
                        // The table is keyed by the upcoming check number. With DiceCheckedCount 2
                        // the key looked up is 3, and a missing key yields 0, so the entry is
                        // skipped.
                        var idx = data.DiceCheckedCount + 1;

                        if (changeData.CustomRoundDiceTable.ContainsKey(idx))
                        {
                            count = changeData.CustomRoundDiceTable[idx];
                        }
                        else
                        {
                            count = 0;
                        }
                    }
                    else
                    {
                        // Without a custom table, the number of checks already made this turn
                        // becomes the count, so the first check (0 so far) adds nothing.
                        count = data.DiceCheckedCount;
                    }
                }
                else if (changeData.UseCurrentClueCount)
                {
                    // Clue counting applies only when the user is an ally or is the scene hero
                    // itself. Any other user leaves count at 0 and the entry is skipped.
                    if (data.Self.IsAlly || data.Self == BattleHelper.SceneHeroInfo)
                    {
                        var heroData = BattleHelper.SceneHeroData;
                        if (heroData != null)
                        {
                            // The clue total is the recorded clues plus every rule-module clue
                            // that is non-null, Active and in the On state.
                            var clueCount = heroData.Info.ClueRecords.Count;
                            if (heroData.Info.RuleModuleClueDatas != null)
                            {
                                var clues = BattleHelper.SceneHeroData.Info.RuleModuleClueDatas;
                                for (int m = 0; m < clues.Count; m++)
                                {
                                    var clue = clues[m];
                                    if (clue != null && clue.Active && clue.State == MOD.EModuleProgressEventState.On)
                                    {
                                        clueCount++;
                                    }
                                }
                            }

                            // Integer division truncates, so 7 clues with ClueCountBase 3 gives 2.
                            // ClueCountBase must not be zero, or the division throws.
                            count = clueCount / changeData.ClueCountBase;
                        }
                    }
                }
                else
                {
                    count = changeData.DiceCount;
                }

                if (isPunish)
                {
                    // Negating here stores punish entries as negative counts; for example, Punish
                    // with DiceCount 2 becomes -2.
                    count = -count;
                }

                // Zero counts are skipped before targets are fetched. This also means a Remove
                // entry needs a nonzero derived count to have any effect.
                if (count == 0)
                {
                    continue;
                }

                //获取释放目标
                var targetList = GetTargets(data, changeData.TargetType, param);
                // The source key tags every die added and is the only handle Remove uses, so
                // removal clears what was added under the same skill or magic source. When neither
                // source is present, the key stays empty.
                string sourceKey = "";
                if (data.BattleSkillData != null)
                {
                    sourceKey = data.BattleSkillData.SourceKey;
                }
                else if (data.MagicData != null)
                {
                    sourceKey = data.MagicData.SourceKey;
                }

                // A continue inside the switch below skips only the current target and moves on to
                // the next one.
                for (int j = 0; j < targetList.Count; j++)
                {
                    switch (changeData.AddType)
                    {
                        // The general option touches the attribute, skill and custom categories
                        // plus the CurrentSan and Dodge extra attributes. Remove mirrors exactly
                        // those five calls.
                        case EDiceAddType.All:
                            if (changeData.ChangeType == EAddChangeMode.Add)
                            {
                                targetList[j].Data.AddExDice(EDiceValueType.Attr, count, isTemp, sourceKey);
                                targetList[j].Data.AddExDice(EDiceValueType.Skill, count, isTemp, sourceKey);
                                targetList[j].Data.AddExDice(EDiceValueType.Custom, count, isTemp, sourceKey);
                                targetList[j].Data.AddExtraAttrExDice(ERoleExtraAttribute.CurrentSan, count, isTemp, sourceKey);
                                targetList[j].Data.AddExtraAttrExDice(ERoleExtraAttribute.Dodge, count, isTemp, sourceKey);
                            }
                            else if (changeData.ChangeType == EAddChangeMode.Remove)
                            {
                                targetList[j].Data.RemoveExDice(EDiceValueType.Attr, sourceKey);
                                targetList[j].Data.RemoveExDice(EDiceValueType.Skill, sourceKey);
                                targetList[j].Data.RemoveExDice(EDiceValueType.Custom, sourceKey);
                                targetList[j].Data.RemoveExtraAttrExDice(ERoleExtraAttribute.CurrentSan, sourceKey);
                                targetList[j].Data.RemoveExtraAttrExDice(ERoleExtraAttribute.Dodge, sourceKey);
                            }
                            break;
                        case EDiceAddType.AllAttr:
                            if (changeData.ChangeType == EAddChangeMode.Add)
                            {
                                targetList[j].Data.AddExDice(EDiceValueType.Attr, count, isTemp, sourceKey);
                            }
                            else if (changeData.ChangeType == EAddChangeMode.Remove)
                            {
                                targetList[j].Data.RemoveExDice(EDiceValueType.Attr, sourceKey);
                            }
                            break;
                        case EDiceAddType.AllSkill:
                            if (changeData.ChangeType == EAddChangeMode.Add)
                            {
                                targetList[j].Data.AddExDice(EDiceValueType.Skill, count, isTemp, sourceKey);
                            }
                            else if (changeData.ChangeType == EAddChangeMode.Remove)
                            {
                                targetList[j].Data.RemoveExDice(EDiceValueType.Skill, sourceKey);
                            }
                            break;
                        case EDiceAddType.SpecificAttr:
                            // None means no attribute was chosen, so the target is skipped instead
                            // of being looked up in AttrDict.
                            if (changeData.Attribute == EHeroAttribute.None)
                            {
                                continue;
                            }
                            // Specific attributes store dice on the attribute entry itself rather
                            // than in the role-level ExDice categories.
                            var attrData = targetList[j].Data.Attribute.AttrDict[changeData.Attribute];
                            if (changeData.ChangeType == EAddChangeMode.Add)
                            {
                                attrData.AddDice(isTemp, count, sourceKey);
                            }
                            else if (changeData.ChangeType == EAddChangeMode.Remove)
                            {
                                attrData.RemoveDice(sourceKey);
                            }
                            break;
                        case EDiceAddType.SpecificSkill:
                            if (changeData.Skill == EExploreSkill.None)
                            {
                                continue;
                            }
                            // Targets that lack the configured exploration skill are skipped; the
                            // first matching skill's value receives the dice.
                            var skillData = targetList[j].Data.RoleSkills.Find(o => o.SkillType == changeData.Skill);
                            if (skillData == null)
                            {
                                continue;
                            }
                            var skillValue = skillData.SkillValue;
                            if (changeData.ChangeType == EAddChangeMode.Add)
                            {
                                skillValue.AddDice(isTemp, count, sourceKey);
                            }
                            else if (changeData.ChangeType == EAddChangeMode.Remove)
                            {
                                skillValue.RemoveDice(sourceKey);
                            }
                            break;
                        case EDiceAddType.SpecificExtraAttr:
                            // Extra attributes go through the role-level extra-attribute dice
                            // calls, keyed by the chosen ERoleExtraAttribute.
                            if (changeData.ExtraAttr == ERoleExtraAttribute.None)
                            {
                                continue;
                            }
                            if (changeData.ChangeType == EAddChangeMode.Add)
                            {
                                targetList[j].Data.AddExtraAttrExDice(changeData.ExtraAttr, count, isTemp, sourceKey);
                            }
                            else if (changeData.ChangeType == EAddChangeMode.Remove)
                            {
                                targetList[j].Data.RemoveExtraAttrExDice(changeData.ExtraAttr, sourceKey);
                            }
                            break;
                        // Custom-skill dice go into the same Custom category that the general
                        // option also writes.
                        case EDiceAddType.CustomSkill:
                            if (changeData.ChangeType == EAddChangeMode.Add)
                            {
                                targetList[j].Data.AddExDice(EDiceValueType.Custom, count, isTemp, sourceKey);
                            }
                            else if (changeData.ChangeType == EAddChangeMode.Remove)
                            {
                                targetList[j].Data.RemoveExDice(EDiceValueType.Custom, sourceKey);
                            }
                            break;
                        case EDiceAddType.CurDiceCheck:
                            {
                                // Current-roll dice apply only when the entry targets Self, the
                                // target has a current behaviour, and the dice type is temporary.
                                // Otherwise this target is left unchanged.
                                if (changeData.TargetType == ETargetType.Self && targetList[j].CurrentBehaviourData != null && isTemp)
                                {
                                    if (changeData.ChangeType == EAddChangeMode.Add)
                                    {
                                        if (count > 0)
                                        {
                                            // The sign picks the field: positive counts raise
                                            // TmpRewardDice, and negative ones raise TmpPunishDice
                                            // by their magnitude. For example, TempPunish with
                                            // DiceCount 2 gives count -2 and adds 2 punish dice.
                                            targetList[j].CurrentBehaviourData.RollDice.TmpRewardDice += count;
                                        }
                                        else if (count < 0)
                                        {
                                            targetList[j].CurrentBehaviourData.RollDice.TmpPunishDice += Mathf.Abs(count);
                                        }
                                    }
                                    else if (changeData.ChangeType == EAddChangeMode.Remove)
                                    {
                                        // Remove subtracts the same magnitude from the matching
                                        // field instead of using a source key, so it only undoes
                                        // an Add made with the same settings.
                                        if (count > 0)
                                        {
                                            targetList[j].CurrentBehaviourData.RollDice.TmpRewardDice -= count;
                                        }
                                        else if (count < 0)
                                        {
                                            targetList[j].CurrentBehaviourData.RollDice.TmpPunishDice -= Mathf.Abs(count);
                                        }
                                    }
                                }
                            }
                            break;
                        case EDiceAddType.PassiveDiceCheck:
                            if (changeData.ChangeType == EAddChangeMode.Add)
                            {
                                // Passive checks keep one signed total per target. Reward entries
                                // raise it and punish entries, already negative, lower it; Remove
                                // subtracts the same signed value.
                                targetList[j].PassiveCheckPunishOrRewardDiceCount += count;
                            }
                            else if (changeData.ChangeType == EAddChangeMode.Remove)
                            {
                                targetList[j].PassiveCheckPunishOrRewardDiceCount -= count;
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 获取配置上的奖惩骰变化值（这里检查一个骰子类型的变化）
        /// </summary>
        /// <param name="type">骰子类型的变化，例如属性，技能，额外属性等</param>
        /// <param name="id">枚举ID</param>
        public int GetDiceChangeCount(EDiceValueType type, int id)
        {
            // Produces the configured dice total for one category and id without battle context.
            // Entries are evaluated as if for the first check of a turn and matched only against
            // type and id; ChangeType is not consulted.
            var count = 0;

            for (int i = 0; i < DiceChangeList.Count; i++)
            {
                var changeData = DiceChangeList[i];
                bool isPunish = changeData.DiceType == EDiceType.Punish || changeData.DiceType == EDiceType.TempPunish;
                var changeCount = 0;
                // Only UseDiceCheckedCount is recognised here. Entries flagged for target or clue
                // counts fall through and contribute their DiceCount field.
                if (changeData.UseDiceCheckedCount)
                {
                    //使用自定义累计骰子
                    if (changeData.UseCustomRoundDice && changeData.CustomRoundDiceTable.Count > 0)
                    {
                        // Key 1 matches what Run looks up for the first check of a turn (0 checks
                        // done, plus one).
                        var idx = 1;

                        if (changeData.CustomRoundDiceTable.ContainsKey(idx))
                        {
                            changeCount = changeData.CustomRoundDiceTable[idx];
                        }
                        else
                        {
                            changeCount = 0;
                        }
                    }
                    else
                    {
                        // Without a custom table the checked count is taken as 0, so the entry
                        // contributes nothing.
                        changeCount = 0;
                    }
                }
                else
                {
                    changeCount = changeData.DiceCount;
                }

                if (isPunish)
                {
                    changeCount = -changeCount;
                }

                if (changeCount == 0)
                {
                    continue;
                }

                // For example, a Reward entry of 2 for AllSkill and a Punish entry of 1 for All
                // make a Skill query return 2 + (-1) = 1, while an Attr query returns -1.
                switch (changeData.AddType)
                {
                    // Passive-check dice never count toward this configured total.
                    case EDiceAddType.PassiveDiceCheck:
                        break;
                    // General and current-roll entries add to every query, whatever the type and
                    // id.
                    case EDiceAddType.All:
                    case EDiceAddType.CurDiceCheck:
                        count += changeCount;
                        break;
                    case EDiceAddType.AllAttr:
                        if (type == EDiceValueType.Attr)
                        {
                            count += changeCount;
                        }
                        break;
                    case EDiceAddType.AllSkill:
                        // Unite queries are treated as skill queries, both here and in the
                        // specific-skill case.
                        if (type == EDiceValueType.Skill || type == EDiceValueType.Unite)
                        {
                            count += changeCount;
                        }
                        break;
                    case EDiceAddType.SpecificAttr:
                        // Specific entries match only when the query type fits and the enum's
                        // integer value equals id; a None selection never matches.
                        if (type == EDiceValueType.Attr && changeData.Attribute != EHeroAttribute.None && (int)changeData.Attribute == id)
                        {
                            count += changeCount;
                        }
                        break;
                    case EDiceAddType.SpecificSkill:
                        if ((type == EDiceValueType.Skill || type == EDiceValueType.Unite) && changeData.Skill != EExploreSkill.None && (int)changeData.Skill == id)
                        {
                            count += changeCount;
                        }
                        break;
                    case EDiceAddType.SpecificExtraAttr:
                        if (type == EDiceValueType.ExtraAttr && changeData.ExtraAttr != ERoleExtraAttribute.None && (int)changeData.ExtraAttr == id)
                        {
                            count += changeCount;
                        }

                        break;
                }
            }
            // Returns the signed sum: positive means net reward dice, negative means net punish
            // dice, and 0 means nothing applied.
            return count;
        }
    }
    #endregion

    #region 缴械
    /// <summary>
    /// 缴械
    /// </summary>
    [LabelText("缴械效果")]
    [HelpLink("https://docs.example/battle-skill-events#Ge65H")]
    public class DisarmOption : BattleSkillBaseOption
    {
        /// <summary>
        /// ID
        /// </summary>
        [HideInInspector]
        public string Id;

        /// <summary>
        /// 执行技能事件流程，实时性的逻辑放于AttackState中处理
        /// </summary>
        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            // Only the behaviour data is null-checked; Self and Targets are then used directly.
            if (data == null) return;

            if (data.Self.Model != null)
            {
                // The user's attack animation starts once, before any target is processed, and is
                // not awaited.
                data.Self.Model.PlayAttack();
            }

            for (int i = 0; i < data.Targets.Count; i++)
            {
                // g records whether any weapon was taken and desc holds the name of the last
                // weapon taken; both go into the log entry.
                var g = false;
                var desc = new LocalizationKeyData();

                var target = data.Targets[i];
                // Dead targets keep their weapons but still get a log entry with g false.
                if (target.IsDeath == false)
                {
                    if (target.Data.Weapons != null)
                    {
                        MOD_Dynamic_Item weapon = null;
                        // Only the first two weapon slots are considered. Each weapon taken is
                        // unequipped, removed from the target and then added to the user, with
                        // each step awaited in that order.
                        if (target.Data.Weapons.Count >= 1)
                        {
                            weapon = target.Data.Weapons[0];
                            if (weapon != null)
                            {
                                await weapon.UnEquipWeapon(target);
                                await weapon.RemoveItem(target);
                                await data.Self.Data.AddItem(weapon, null, true);
                                desc = weapon.Config.ItemName;
                                g = true;
                            }
                        }
                        // This count is read only after the first weapon's transfer has been
                        // awaited.
                        if (target.Data.Weapons.Count == 2)
                        {
                            weapon = target.Data.Weapons[1];
                            if (weapon != null)
                            {
                                await weapon.UnEquipWeapon(target);
                                await weapon.RemoveItem(target);
                                await data.Self.Data.AddItem(weapon, null, true);
                                // When the second weapon is also taken, its name replaces the
                                // first in desc, so the log shows the second weapon.
                                desc = weapon.Config.ItemName;
                                g = true;
                            }
                        }
                    }
                }

                //添加缴械效果
                if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null)
                {
                    // A log entry is written only while a battle is running and a log recorder
                    // exists. It records the user, the target, the success flag and the weapon
                    // name.
                    var logData = new BattleSkillEffectLogData()
                    {
                        LogType = EBattleLogType.BattleSkill,
                        EffectType = EBattleLogEffectType.Disarm
                    };

                    BattleHelper.FightContent.LogRecorder.AddBattleSkillEffectLog(logData, data.Self, target, g, desc);
                }
            }
        }
    }
    #endregion

    #region 角色动画
    /// <summary>
    ///  角色动画
    /// </summary>
    [LabelText("播放角色动画")]
    [HelpLink("https://docs.example/battle-skill-events#SR9N5")]
    public class PlayRoleAnimationOption : BattleSkillBaseOption
    {
        /// <summary>
        /// 目标类型
        /// </summary>
        [LabelText("目标类型")]
        public ETargetType TargetType;
        /// <summary>
        /// 序列帧动画
        /// </summary>
        [LabelText("序列帧动画")]
        [ValueDropdown("@ConfigureFactory.Instance.RoleAnimList")]
        public string SpriteAnim;

        /// <summary>
        /// Animator state name played on each target model; unlike the sprite animation, it is not
        /// checked for existence first.
        /// </summary>
        [LabelText("状态机动画")]
        [ValueDropdown("@ConfigureFactory.Instance.RoleAnimtorList")]
        public string ModelAnim;

        /// <summary>
        /// 是否需要等待动画播放
        /// </summary>
        [LabelText("等待动画播放完毕")]
        public bool IsWait;

        /// <summary>
        /// 执行技能事件流程，实时性的逻辑放于AttackState中处理
        /// </summary>
        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            if (data == null) return;

            // Targets come from the configured TargetType through the base class, not directly
            // from data.Targets.
            var targets = GetTargets(data, TargetType, param);
            var sAnim = SpriteAnim;
            var mAnim = ModelAnim;
            for (int i = 0; i < targets.Count; i++)
            {
                // Targets without a model are skipped without any effect.
                if (targets[i].Model != null)
                {
                    // A sprite animation plays only if its name is set and the model reports that
                    // it exists, so unknown names are ignored.
                    if (string.IsNullOrEmpty(sAnim) == false && targets[i].Model.CheckSpriteAnimExist(sAnim))
                    {
                        // With IsWait, the loop pauses until this target's sprite animation
                        // completes before its model animation and the next target run, so targets
                        // animate one after another. Without it, all targets start together.
                        if (IsWait)
                        {
                            await targets[i].Model.PlaySpriteAnim(sAnim, false);
                        }
                        else
                        {
                            targets[i].Model.PlaySpriteAnim(sAnim);
                        }
                    }

                    if (string.IsNullOrEmpty(mAnim) == false)
                    {
                        // The model animation starts after the sprite animation call; with IsWait,
                        // that means after the sprite animation has finished.
                        targets[i].Model.PlayModelAnim(mAnim);
                    }
                }
            }
        }
    }
    #endregion

    #region 播放全屏特效
    /// <summary>
    /// 全屏特效显示
    /// </summary>
    [LabelText("显示屏幕特效")]
    [HelpLink("https://docs.example/battle-skill-events#iipYg")]
    public class ShowFXSreenOption : BattleSkillBaseOption
    {
        /// <summary>
        /// Resource path handed to GameHelper.Alloc to create the FXScreenTip instance.
        /// </summary>
        [LabelText("特效路径")]
        [ResourcePath(typeof(FXScreenTip))]
        public string Fx;
        /// <summary>
        /// 是否不等待检查完毕
        /// </summary>
        [LabelText("是否等待特效播放完毕")]
        public bool IsUnBlock = false;

        /// <summary>
        /// Run always waits DelayLenth. With IsUnBlock true it starts recycling without awaiting it
        /// and returns; with false it also waits out the rest of the animation. For example, with
        /// AnimLenth 2 and DelayLenth 0.5, IsUnBlock returns after 0.5 s, otherwise after 2 s, and
        /// UnInstall runs at 2 s either way.
        /// </summary>
        public async override Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            FXScreenTip obj = null;
            // The instance arrives through the callback; if obj is never set, the effect is
            // skipped entirely.
            await GameHelper.Alloc<FXScreenTip>(Fx, (o) => obj = o);
            if (obj != null)
            {
                await new UnityEngine.WaitForSeconds(obj.DelayLenth);
                if (IsUnBlock)
                {
                    //执行特效回收
                    RecycleObj(obj);
                }
                else
                {
                    await RecycleObj(obj);
                }
            }
        }

        /// <summary>
        /// 回收特效对象
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public async Task RecycleObj(FXScreenTip obj)
        {
            // Waits only the part of the animation left after the delay Run already spent, so
            // UnInstall happens AnimLenth after the effect was allocated.
            await new UnityEngine.WaitForSeconds(obj.AnimLenth - obj.DelayLenth);
            obj.UnInstall();
        }
    }
    #endregion

    #region 移动位置

    /// <summary>
    /// 移动位置
    /// </summary>
    [LabelText("移动位置")]
    [HelpLink("https://docs.example/battle-skill-events#uInXP")]
    public class TransformRolePostionOption : BattleSkillBaseOption
    {
        /// <summary>
        /// 是否返回
        /// </summary>
        [LabelText("返回原位置")]
        public bool IsBack;

        /// <summary>
        /// 距离
        /// </summary>
        [LabelText("移动距离")]
        public float Distance;

        /// <summary>
        /// 执行技能事件流程，实时性的逻辑放于AttackState中处理
        /// </summary>
        public async override Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            // Requires data, at least one target, and models on both the first target and the
            // user.
            if (IsBack == false)
            {
                var p = data.Targets[0].Model.Trans_Center.position;
                // The user is placed Distance along world x from the first target's center point,
                // at the target's root height and the center's z. A negative Distance places it on
                // the other side.
                data.Self.Model.transform.position = new Vector3(p.x + Distance, data.Targets[0].Model.transform.position.y, p.z);
            }
            else
            {
                // Returning resets the local position to zero, which puts the user on its parent
                // transform's origin wherever it was moved from.
                data.Self.Model.transform.localPosition = new Vector3(0, 0, 0);
            }
        }
    }

    #endregion

    #region 播放音效
    /// <summary>
    /// 播放音效
    /// </summary>
    [LabelText("播放音效")]
    [HelpLink("https://docs.example/battle-skill-events#BabNm")]
    public class PlayAudioOption : BattleSkillBaseOption
    {
        /// <summary>
        /// 音效
        /// </summary>
        [LabelText("音效配置")]
        public AudioClipData AudioData = null;

        /// <summary>
        /// 执行技能事件流程，实时性的逻辑放于AttackState中处理
        /// </summary>
        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            if (data == null || AudioData == null) return;

            // The sound plays once per event, whatever the targets, through the shared
            // AudioManager instance; Run does not wait for it.
            PrefabSingleton<AudioManager>.Instance.PlaySound(AudioData);
        }
    }
    #endregion

    #region 拦截效果

    /// <summary>
    /// 拦截效果
    /// </summary>
    [LabelText("拦截效果")]
    [HelpLink("https://docs.example/battle-skill-events#LZeW7")]
    public class InterceptOption : BattleSkillBaseOption
    {
        /// <summary>
        /// 目标类型
        /// </summary>
        [LabelText("目标类型")]
        public ETargetType TargetType = ETargetType.AllEnemy;

        /// <summary>
        /// 是否强制拦截
        /// </summary>
        [LabelText("强制拦截")]
        public bool ForceIntercept = false;

        /// <summary>
        /// 执行技能事件流程，实时性的逻辑放于AttackState中处理
        /// </summary>
        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            if (data == null) return;

            // Interception affects the targets picked by TargetType, all enemies by default.
            var target = GetTargets(data, TargetType, param);
            for (int i = 0; i < target.Count; i++)
            {
                var t = target[i];
                // Forced interception redirects every target whatever it is doing; each target is
                // expected to have a current behaviour.
                if (ForceIntercept)
                {
                    t.CurrentBehaviourData.InterceptTarget = data.Self;
                }
                else
                {
                    // Otherwise, only targets whose current action is an Attack or All skill aimed
                    // with single, random-enemy or single-except-self selection are redirected.
                    // Other selections and non-skill actions are left alone.
                    if (t.CurrentBehaviourData.BattleSkillData != null)
                    {
                        var skillData = t.CurrentBehaviourData.BattleSkillData;
                        if (skillData.Config != null)
                        {
                            if (skillData.Config.SkillType == ESkillType.Attack || skillData.Config.SkillType == ESkillType.All)
                            {
                                if (t.CurrentBehaviourData.TargetSelectType == ETargetSelect.All_Single ||
                                t.CurrentBehaviourData.TargetSelectType == ETargetSelect.Enemy_Single ||
                                t.CurrentBehaviourData.TargetSelectType == ETargetSelect.Enemy_Random ||
                                t.CurrentBehaviourData.TargetSelectType == ETargetSelect.All_Single_ExceptSelf)
                                {
                                    // Setting InterceptTarget to the user is the only effect; a
                                    // later intercept assigning the same field replaces it.
                                    t.CurrentBehaviourData.InterceptTarget = data.Self;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    #endregion
}
