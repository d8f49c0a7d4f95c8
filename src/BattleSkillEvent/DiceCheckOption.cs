/*
 * Runs a configured dice check for a battle skill or magic, then runs the nested option list that
 * matches the outcome. Run stores the caller's behavior data, parameters and a snapshot of the
 * targets in a per-source-role record. It then either goes straight to the success options, when
 * the role has a skip-dice effect, or calls DiceCheckProcess. That process resets the record's
 * dice and has _UpdateDiceData build at most one self dice plus one dice per acting target role,
 * using _GetDiceCheckTargets and _GetDiceResultList; DiceShowAndTriggerEffectProcess then animates
 * the rolls and grades them through the two _GetCheckResult overloads. _ActionEffectProcess maps
 * each grade onto one of the five option lists, and OnClear tears everything down, so Run must
 * come first for a role.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Game;
using GamePlayEvent;
using MOD;
using Sirenix.OdinInspector;
using UnityEngine;

namespace BattleSkillEvent
{
    /// <summary>
    /// 骰子检定行为
    /// </summary>
    [LabelText("骰子检定")]
    [HelpLink("https://docs.example/battle/dice-check")]
    public class DiceCheckOption : BattleSkillBaseOption
    {
        /// <summary>
        /// CompareDice sets IsCompareDice, which is passed to each target value lookup, and turns
        /// the outcome into a strict rank comparison of the self result against each target result.
        /// Normal instead grades each dice against its own configured target result.
        /// </summary>
        [LabelText("骰子类型")]
        public EDiceType DiceType; // 单个或比拼

        /// <summary>
        /// Only AllTogether is tested for: it rolls every dice in one batch, then aggregates by
        /// ResultCheckType. Any other value takes the default branch, which rolls and resolves each
        /// living target one at a time.
        /// </summary>
        [LabelText("投点检测类型")]
        public EDiceCheckType DiceCheckType; // 允许部分成功或全员

        /// <summary>
        /// Its SelfDiceData and TargetDiceData become the self and target halves of the check. If
        /// the whole config is null, neither half is built, so no dice exist and no options run.
        /// </summary>
        [LabelText("骰子配置")]
        public DiceCheckConfigData DiceConfig = new DiceCheckConfigData();

        /// <summary>
        /// Read only by the in-battle AllTogether path. All collapses every living target into one
        /// Success or Fail, while Any grades and runs options once per living target.
        /// </summary>
        [LabelText("投点结果类型")]
        public EDiceResultCheckType ResultCheckType; // 检定结果的判定

        /// <summary>
        /// Also the fallback list for DiffSuc and GreatSuccess when their own lists are empty, and
        /// the list run directly when the source role has a skip-dice effect.
        /// </summary>
        [LabelText("检定成功行为")]
        public List<BattleSkillBaseOption> SuccessOptions = new List<BattleSkillBaseOption>();

        /// <summary>
        /// Run for a DiffSuc grade; when this list is empty, SuccessOptions run in its place.
        /// </summary>
        [LabelText("检定困难成功行为")]
        public List<BattleSkillBaseOption> DiffSuccessOptions = new List<BattleSkillBaseOption>();

        /// <summary>
        /// Run for a GreatSuccess grade; when this list is empty, SuccessOptions run in its place.
        /// </summary>
        [LabelText("检定大成功行为")]
        public List<BattleSkillBaseOption> GreatSuccessOptions = new List<BattleSkillBaseOption>();

        /// <summary>
        /// Has no fallback of its own, so a Fail with an empty list runs nothing. It is also the
        /// fallback for GreatFail.
        /// </summary>
        [LabelText("检定失败行为")]
        public List<BattleSkillBaseOption> FailOptions = new List<BattleSkillBaseOption>();

        /// <summary>
        /// Run for a GreatFail grade; when this list is empty, FailOptions run in its place.
        /// </summary>
        [LabelText("检定大失败行为")]
        public List<BattleSkillBaseOption> GreatFailOptions = new List<BattleSkillBaseOption>();

        /// <summary>
        /// Holds one record per source role, found by comparing SourceRole with ==. Every method
        /// after Run reaches its data through this list, so a role without a record is silently
        /// skipped. It is kept out of saved data.
        /// </summary>
        [ES3NonSerializable]
        private List<DiceCheckRecordData> _diceCheckRecords = new List<DiceCheckRecordData>();

        /// <summary>
        /// Entry point of the option. It prepares the role's record, decides whether the roll is
        /// skipped, and awaits the whole check, including every nested option it triggers, before
        /// returning.
        /// </summary>
        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            // A null data returns before any record is made, so no dice are built and no options
            // run.
            if (data == null)
            {
                return;
            }

            // 骰子检定记录
            var recordData = _diceCheckRecords.Find(o => o.SourceRole == data.Self);
            if (recordData == null)
            {
                recordData = new DiceCheckRecordData();
                recordData.SourceRole = data.Self;
                _diceCheckRecords.Add(recordData);
            }

            recordData.BehaviorData = data;
            recordData.ParamData = param;
            // Targets is a fresh list filled from data.Targets. Later edits to the caller's list
            // therefore do not change which roles _GetDiceCheckTargets returns for SelectTarget or
            // CurDiceTarget.
            recordData.Targets = new List<BattleRole>();
            recordData.Targets.AddRange(data.Targets);
            var _skipDice = false;
            if (data != null)
            {
                if (data.Self != null)
                {
                    // 查自身是否有技能强制成功骰子检定
                    var skillId = 0;
                    var isMagic = false;
                    var isMonster = false;
                    // Skill data wins when both skill and magic data are set. isMagic is true only
                    // when the id comes from MagicData. With neither set, id 0 is queried with
                    // both flags false.
                    if (data.BattleSkillData != null)
                    {
                        skillId = data.BattleSkillData.Id;
                        isMonster = data.BattleSkillData.IsMonsterSkill;
                    }
                    else if (data.MagicData != null)
                    {
                        skillId = data.MagicData.Id;
                        isMagic = true;
                    }

                    // Asks the role whether it holds an effect that skips the roll for this exact
                    // skill or magic id and kind. When data.Self is null, this is not asked and
                    // the roll goes ahead.
                    _skipDice =
                        recordData.SourceRole.HaveBattleSkillSkipDiceData(skillId, isMagic,
                            isMonster);
                }
            }

            if (_skipDice)
            {
                // A skipped roll resolves straight to Success, so only SuccessOptions run, and no
                // dice animation or dice log appears.
                await _ActionEffectProcess(data.Self, EDiceResult.Success);
            }
            else
            {
                // The normal route: reset, build, roll, show and resolve, all keyed by the role
                // whose record was prepared above.
                await DiceCheckProcess(data.Self);
            }
        }

        /// <summary>
        /// Forwards OnClear to every nested option, whether or not it ran, in the order success,
        /// difficult success, great success, fail, great fail, awaiting each. It then removes this
        /// role's record so the next Run starts fresh.
        /// </summary>
        public override async Task OnClear(BattleActiveBehaviorData data)
        {
            int i;
            if (SuccessOptions != null && SuccessOptions.Count > 0)
            {
                for (i = 0; i < SuccessOptions.Count; i++)
                {
                    await SuccessOptions[i].OnClear(data);
                }
            }

            if (DiffSuccessOptions != null && DiffSuccessOptions.Count > 0)
            {
                for (i = 0; i < DiffSuccessOptions.Count; i++)
                {
                    await DiffSuccessOptions[i].OnClear(data);
                }
            }

            if (GreatSuccessOptions != null && GreatSuccessOptions.Count > 0)
            {
                for (i = 0; i < GreatSuccessOptions.Count; i++)
                {
                    await GreatSuccessOptions[i].OnClear(data);
                }
            }

            if (FailOptions != null && FailOptions.Count > 0)
            {
                for (i = 0; i < FailOptions.Count; i++)
                {
                    await FailOptions[i].OnClear(data);
                }
            }

            if (GreatFailOptions != null && GreatFailOptions.Count > 0)
            {
                for (i = 0; i < GreatFailOptions.Count; i++)
                {
                    await GreatFailOptions[i].OnClear(data);
                }
            }

            // Once the record is gone, DiceCheckProcess and _ActionEffectProcess do nothing for
            // this role until Run adds it again.
            var recordData = _diceCheckRecords.Find(o => o.SourceRole == data.Self);
            if (recordData != null)
            {
                _diceCheckRecords.Remove(recordData);
            }
        }

        /// <summary>
        /// Does nothing unless Run has already created a record for sourceRole. The record is
        /// reused across checks, so these resets keep a stale SelfDice, stale target dice or stale
        /// target results from an earlier check from being rolled or graded again.
        /// </summary>
        public async Task DiceCheckProcess(BattleRole sourceRole)
        {
            var record = _diceCheckRecords.Find(o => o.SourceRole == sourceRole);
            if (record != null)
            {
                record.SelfDice = null;
                // A new non-null list is required here because _UpdateDiceData appends target dice
                // with AddRange.
                record.TargetDices = new List<DiceResultData>();
                record.SelfDiceTargetResult = EDiceResult.None;
                record.TargetDiceTargetResult = EDiceResult.None;
                // 更新骰子数据
                await _UpdateDiceData(sourceRole);

                // 骰子展示及效果触发过程
                await DiceShowAndTriggerEffectProcess(sourceRole);
                // After the options have run, each dice used in this check is cleared. The record
                // itself stays until OnClear.
                if (record.SelfDice != null)
                {
                    record.SelfDice.Clear();
                }

                if (record.TargetDices != null && record.TargetDices.Count > 0)
                {
                    record.TargetDices.ForEach(o => { o.Clear(); });
                }
            }
        }

        /// <summary>
        /// 更新骰子数据  <br/>
        /// 1.获取骰子数据原始值(剔除处于填装弹药状态的角色)  <br/>
        /// 2.更新骰子数据最终结果值(可变化效果)  <br/>
        /// </summary>
        /// <param name="sourceRole"></param>
        private async Task _UpdateDiceData(BattleRole sourceRole)
        {
            var record = _diceCheckRecords.Find(o => o.SourceRole == sourceRole);
            if (record != null)
            {
                var skillId = 0;
                var isMagic = false;
                var isMonster = false;
                // result holds an outcome forced on the self dice. It stays None unless the self
                // role has one, and when set it decides the forced outcome of every target dice
                // further down.
                var result = EDiceResult.None;
                var checkData = new DiceCheckData();
                if (this.DiceConfig != null)
                {
                    checkData.SelfData = this.DiceConfig.SelfDiceData;
                    checkData.TargetData = this.DiceConfig.TargetDiceData;
                }

                // Same id rule as in Run: skill data first, then magic data, otherwise id 0 with
                // both flags false.
                if (record.BehaviorData != null)
                {
                    if (record.BehaviorData.BattleSkillData != null)
                    {
                        skillId = record.BehaviorData.BattleSkillData.Id;
                        isMonster = record.BehaviorData.BattleSkillData.IsMonsterSkill;
                    }
                    else if (record.BehaviorData.MagicData != null)
                    {
                        skillId = record.BehaviorData.MagicData.Id;
                        isMagic = true;
                    }
                }

                // 标记是否是比较骰子
                checkData.IsCompareDice = DiceType == EDiceType.CompareDice;
                // The self half is handled before the target half, because a fixed self outcome
                // has to be known when the target dice are built.
                var selfData = checkData.SelfData;
                if (checkData.SelfData != null)
                {
                    // Only the first role's dice becomes SelfDice. With target type Self, that is
                    // the source role; with a multi-role type, the other dice are dropped. Self
                    // dice are built without the compare flag and never take a role's
                    // passive-check override.
                    List<BattleRole> selfRoleList = _GetDiceCheckTargets(sourceRole, selfData.TargetType);
                    List<DiceResultData> dataList = _GetDiceResultList(selfData, selfRoleList, false, false);
                    if (dataList != null && dataList.Count > 0)
                    {
                        record.SelfDice = dataList[0];
                    }

                    // 我处于允许特定行为骰子必定成功状态
                    if (record.SelfDice != null)
                    {
                        if (record.SelfDice.Role != null)
                        {
                            // A role-held fixed outcome for this skill overrides the self dice's
                            // roll; None means the dice is rolled normally and result stays None.
                            var fixedResult =
                                record.SelfDice.Role.GetBattleSkillFixedResult(skillId, isMagic, isMonster);
                            if (fixedResult != EDiceResult.None)
                            {
                                record.SelfDice.FixedResult = fixedResult;
                                result = fixedResult;
                            }
                        }
                    }

                    // Stores the outcome the self dice is meant to reach, which the
                    // _GetCheckResult overloads later grade against.
                    record.SelfDiceTargetResult = selfData.TargetResult;
                }

                var targetData = checkData.TargetData;
                if (checkData.TargetData != null)
                {
                    List<BattleRole> targetRoleList = _GetDiceCheckTargets(sourceRole, targetData.TargetType);
                    // Target dice get the compare flag and isTargetDice true, so each role's
                    // passive-check override may replace the configured check for its own dice.
                    List<DiceResultData> dataList = _GetDiceResultList(targetData, targetRoleList,
                        checkData.IsCompareDice, true);

                    // Relies on DiceCheckProcess having set TargetDices to a new list just before
                    // this call.
                    record.TargetDices.AddRange(dataList);
                    for (int i = 0; i < record.TargetDices.Count; i++)
                    {
                        var tmpData = record.TargetDices[i];
                        // When the self dice is fixed, every target dice is forced the opposite
                        // way. A fixed result ranking at or above Success forces Fail on all
                        // targets, and any fixed result ranking below Success forces Success. For
                        // example, a role fixed at Success against two targets leaves both target
                        // dice fixed at Fail.
                        if (result != EDiceResult.None)
                        {
                            // 锁定结果为成功，对手强制失败
                            if (BattleHelper.GetLevel(result) >= BattleHelper.GetLevel(EDiceResult.Success))
                            {
                                tmpData.FixedResult = EDiceResult.Fail;
                            }
                            // 锁定结果为失败，对手强制成功
                            else
                            {
                                tmpData.FixedResult = EDiceResult.Success;
                            }
                        }
                    }


                    // Stores the outcome each target dice is meant to reach, shared by all target
                    // dice of this check.
                    record.TargetDiceTargetResult = targetData.TargetResult;
                }
            }
        }

        /// <summary>
        /// Turns a target type into the roles that roll for one half of the check. The list is
        /// empty when the role has no record or when the type is not one of the cases below. Random
        /// types add at most one role.
        /// </summary>
        private List<BattleRole> _GetDiceCheckTargets(BattleRole sourceRole, ETargetType type)
        {
            List<BattleRole> roleList = new List<BattleRole>();
            var record = _diceCheckRecords.Find(o => o.SourceRole == sourceRole);
            if (record != null)
            {
                // Being charmed flips sides: the source counts as on the ally side when it IsAlly
                // and is not charmed, or when it is an enemy that is charmed. For example, a
                // charmed enemy asking for AllAlly gets FightContent.Allies, and asking for
                // AllEnemy gets CurWaveEnemies.
                bool isBeCharmed = sourceRole.HaveRoleTag(ERoleTag.BeCharmed);
                switch (type)
                {
                    case ETargetType.Self:
                        roleList.Add(sourceRole);
                        break;
                    // Both types return the Targets snapshot taken in Run, in its order.
                    case ETargetType.SelectTarget: // 当前被选中的目标
                    case ETargetType.CurDiceTarget: // 当前被选中的目标
                        roleList.AddRange(record.Targets);
                        break;
                    case ETargetType.AllAlly:
                        // In battle, the role's current side picks between the allies list and the
                        // current wave's enemies.
                        if (BattleHelper.IsInBattle)
                        {
                            if ((sourceRole.IsAlly && !isBeCharmed) || (!sourceRole.IsAlly && isBeCharmed))
                            {
                                for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                                {
                                    roleList.Add(BattleHelper.FightContent.Allies[i]);
                                }
                            }
                            else
                            {
                                for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                                {
                                    roleList.Add(BattleHelper.FightContent.CurWaveEnemies[i]);
                                }
                            }
                        }
                        else
                        {
                            // Outside battle, only an ally source gets the hero team list; an
                            // enemy source gets an empty list.
                            if (sourceRole.IsAlly)
                            {
                                roleList.AddRange(BattleHelper.GetHeroTeamRoleList());
                            }
                        }

                        break;
                    // AllEnemy has no out-of-battle branch, so outside battle it yields no roles.
                    case ETargetType.AllEnemy:
                        if (BattleHelper.IsInBattle)
                        {
                            if ((sourceRole.IsAlly && !isBeCharmed) || (!sourceRole.IsAlly && isBeCharmed))
                            {
                                for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                                {
                                    roleList.Add(BattleHelper.FightContent.CurWaveEnemies[i]);
                                }
                            }
                            else
                            {
                                for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                                {
                                    roleList.Add(BattleHelper.FightContent.Allies[i]);
                                }
                            }
                        }

                        break;
                    // Picks one random role from the opposing side, excluding only the source role
                    // itself. Outside battle, or with no candidates, nothing is added.
                    case ETargetType.RandomEnemyExceptSelectTarget:
                    {
                        var tmpList = new List<BattleRole>();
                        if (BattleHelper.IsInBattle)
                        {
                            if ((sourceRole.IsAlly && !isBeCharmed) || (!sourceRole.IsAlly && isBeCharmed))
                            {
                                for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                                {
                                    if (BattleHelper.FightContent.CurWaveEnemies[i] != sourceRole)
                                    {
                                        tmpList.Add(BattleHelper.FightContent.CurWaveEnemies[i]);
                                    }
                                }
                            }
                            else
                            {
                                for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                                {
                                    if (BattleHelper.FightContent.Allies[i] != sourceRole)
                                    {
                                        tmpList.Add(BattleHelper.FightContent.Allies[i]);
                                    }
                                }
                            }
                        }

                        if (tmpList.Count > 0)
                        {
                            // The index from BattleHelper.RandomRange(0, Count) is used directly
                            // to pick from tmpList.
                            int index = BattleHelper.RandomRange(0, tmpList.Count);
                            roleList.Add(tmpList[index]);
                        }

                        break;
                    }
                    // Returns every role on the source's own side except the source itself.
                    // Outside battle, an ally source uses the hero team list minus itself.
                    case ETargetType.AllAllyExceptSelectTarget:
                    {
                        var tmpList = new List<BattleRole>();
                        if (BattleHelper.IsInBattle)
                        {
                            if ((sourceRole.IsAlly && !isBeCharmed) || (!sourceRole.IsAlly && isBeCharmed))
                            {
                                for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                                {
                                    if (BattleHelper.FightContent.Allies[i] != sourceRole)
                                    {
                                        tmpList.Add(BattleHelper.FightContent.Allies[i]);
                                    }
                                }
                            }
                            else
                            {
                                for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                                {
                                    if (BattleHelper.FightContent.CurWaveEnemies[i] != sourceRole)
                                    {
                                        tmpList.Add(BattleHelper.FightContent.CurWaveEnemies[i]);
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (sourceRole.IsAlly)
                            {
                                var list = BattleHelper.GetHeroTeamRoleList(); //列队角色
                                for (int i = 0; i < list.Count; i++)
                                {
                                    if (list[i] != sourceRole)
                                    {
                                        tmpList.Add(list[i]);
                                    }
                                }
                            }
                        }


                        roleList.AddRange(tmpList);
                        break;
                    }
                    // Returns every role on the opposing side except the source itself. It is only
                    // filled in battle.
                    case ETargetType.AllEnemyExceptSelectTarget:
                    {
                        var tmpList = new List<BattleRole>();
                        if (BattleHelper.IsInBattle)
                        {
                            if ((sourceRole.IsAlly && !isBeCharmed) || (!sourceRole.IsAlly && isBeCharmed))
                            {
                                for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                                {
                                    if (BattleHelper.FightContent.CurWaveEnemies[i] != sourceRole)
                                    {
                                        tmpList.Add(BattleHelper.FightContent.CurWaveEnemies[i]);
                                    }
                                }
                            }
                            else
                            {
                                for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                                {
                                    if (BattleHelper.FightContent.Allies[i] != sourceRole)
                                    {
                                        tmpList.Add(BattleHelper.FightContent.Allies[i]);
                                    }
                                }
                            }
                        }

                        roleList.AddRange(tmpList);
                        break;
                    }
                    // Yields the role the source is grabbing, or nothing when there is no grab
                    // data or no grabbed role.
                    case ETargetType.GrabbedRole: // 抓取的目标
                        if (sourceRole.GrabData != null)
                        {
                            if (sourceRole.GrabData.Role != null)
                            {
                                roleList.Add(sourceRole.GrabData.Role);
                            }
                        }

                        break;
                    // Picks one random role from the source's own side, which may be the source
                    // itself. Outside battle, an ally source picks from the hero team list.
                    case ETargetType.RandomAlly:
                    {
                        var tmpList = new List<BattleRole>();
                        if (BattleHelper.IsInBattle)
                        {
                            if ((sourceRole.IsAlly && !isBeCharmed) || (!sourceRole.IsAlly && isBeCharmed))
                            {
                                for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                                {
                                    tmpList.Add(BattleHelper.FightContent.Allies[i]);
                                }
                            }
                            else
                            {
                                for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                                {
                                    tmpList.Add(BattleHelper.FightContent.CurWaveEnemies[i]);
                                }
                            }
                        }
                        else
                        {
                            if (sourceRole.IsAlly)
                            {
                                tmpList.AddRange(BattleHelper.GetHeroTeamRoleList());
                            }
                        }

                        if (tmpList.Count > 0)
                        {
                            int index = BattleHelper.RandomRange(0, tmpList.Count);
                            roleList.Add(tmpList[index]);
                        }

                        break;
                    }
                    // Picks one random role from the opposing side. It is only filled in battle,
                    // with no exclusion of the source.
                    case ETargetType.RandomEnemy:
                    {
                        var tmpList = new List<BattleRole>();
                        if (BattleHelper.IsInBattle)
                        {
                            if ((sourceRole.IsAlly && !isBeCharmed) || (!sourceRole.IsAlly && isBeCharmed))
                            {
                                for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                                {
                                    tmpList.Add(BattleHelper.FightContent.CurWaveEnemies[i]);
                                }
                            }
                            else
                            {
                                for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                                {
                                    tmpList.Add(BattleHelper.FightContent.Allies[i]);
                                }
                            }
                        }

                        if (tmpList.Count > 0)
                        {
                            int index = BattleHelper.RandomRange(0, tmpList.Count);
                            roleList.Add(tmpList[index]);
                        }

                        break;
                    }
                }
            }

            return roleList;
        }

        /// <summary>
        /// Builds one DiceResultData per role that can act, holding the check kind, id, name key
        /// and scaled value. The list can be shorter than role or empty, and it is empty when
        /// checkData or role is null. isTargetDice enables the passive-check override.
        /// </summary>
        private List<DiceResultData> _GetDiceResultList(DiceCheckElementData checkData, List<BattleRole> role,
            bool isSkillCompareDice, bool isTargetDice)
        {
            var results = new List<DiceResultData>();
            if (checkData != null && role != null)
            {
                for (var i = 0; i < role.Count; i++)
                {
                    // Roles that are unable to act get no entry in the results, so they are
                    // neither rolled nor counted in any later grading.
                    if (role[i].IsUnableAct)
                    {
                        var tmpData = new DiceResultData();
                        tmpData.Role = role[i];
                        tmpData.CheckType = EDiceValueType.None;
                    }
                    else
                    {
                        var diceData = new DiceResultData();
                        diceData.Role = role[i];
                        diceData.CheckType = checkData.CheckType;
                        // checkValue and checkId stay 0, and nameKey stays a fresh key, if
                        // CheckType is none of the three cases below.
                        var checkValue = 0; // 原始检定数据
                        var checkId = 0; // 检定数据Id
                        var nameKey = new LocalizationKeyData();
                        // Each case asks BattleHelper.GetDiceCheckValue for the role's value with
                        // exactly one of skill, attribute or extra attribute set and the others
                        // None. It keeps the enum as an int CheckId, which the out-of-battle path
                        // casts back.
                        switch (checkData.CheckType)
                        {
                            case EDiceValueType.Attr:
                                checkId = (int) checkData.Attr;
                                checkValue = BattleHelper.GetDiceCheckValue(role[i],
                                    EExploreSkill.None,
                                    checkData.Attr,
                                    ERoleExtraAttribute.None,
                                    EExploreSkill.None,
                                    isSkillCompareDice);
                                nameKey = BattleHelper.GetLocalizationKeyData(checkData.Attr);
                                diceData.OriginAttr = checkData.Attr;
                                break;
                            case EDiceValueType.ExtraAttr:
                                checkId = (int) checkData.ExtraAttr;
                                checkValue = BattleHelper.GetDiceCheckValue(role[i],
                                    EExploreSkill.None,
                                    EHeroAttribute.None,
                                    checkData.ExtraAttr,
                                    EExploreSkill.None,
                                    isSkillCompareDice);
                                nameKey = BattleHelper.GetLocalizationKeyData(checkData.ExtraAttr);
                                diceData.OriginExtraAttr = checkData.ExtraAttr;
                                break;
                            case EDiceValueType.Skill:
                                checkId = (int) checkData.Skill;
                                checkValue = BattleHelper.GetDiceCheckValue(role[i],
                                    checkData.Skill,
                                    EHeroAttribute.None,
                                    ERoleExtraAttribute.None,
                                    EExploreSkill.None,
                                    isSkillCompareDice);
                                nameKey = BattleHelper.GetLocalizationKeyData(checkData.Skill);
                                diceData.OriginSkill = checkData.Skill;
                                break;
                        }

                        // 处理 角色被动投点检定需要数据覆盖
                        if (isTargetDice)
                        {
                            // For target dice only, a role's passive-check override replaces the
                            // configured check. Attr is tried first, then Skill, then ExtraAttr,
                            // and only the first non-None one applies. CheckType is rewritten to
                            // match, so readers of CheckId cast it to the right enum.
                            if (role[i].OverridePassiveCheckDataInBattle != null)
                            {
                                if (role[i].OverridePassiveCheckDataInBattle.Attr != EHeroAttribute.None)
                                {
                                    var attr = role[i].OverridePassiveCheckDataInBattle.Attr;
                                    checkId = (int) attr;
                                    checkValue = BattleHelper.GetDiceCheckValue(role[i],
                                        EExploreSkill.None,
                                        attr,
                                        ERoleExtraAttribute.None,
                                        EExploreSkill.None,
                                        isSkillCompareDice);
                                    nameKey = BattleHelper.GetLocalizationKeyData(attr);
                                    diceData.CheckType = EDiceValueType.Attr;
                                }
                                else if (role[i].OverridePassiveCheckDataInBattle.Skill != EExploreSkill.None)
                                {
                                    var skill = role[i].OverridePassiveCheckDataInBattle.Skill;
                                    checkId = (int) skill;
                                    checkValue = BattleHelper.GetDiceCheckValue(role[i],
                                        skill,
                                        EHeroAttribute.None,
                                        ERoleExtraAttribute.None,
                                        EExploreSkill.None,
                                        isSkillCompareDice);
                                    nameKey = BattleHelper.GetLocalizationKeyData(skill);
                                    diceData.CheckType = EDiceValueType.Skill;
                                }
                                else if (role[i].OverridePassiveCheckDataInBattle.ExtraAttr !=
                                         ERoleExtraAttribute.None)
                                {
                                    var extraAttr = role[i].OverridePassiveCheckDataInBattle.ExtraAttr;
                                    checkId = (int) extraAttr;
                                    checkValue = BattleHelper.GetDiceCheckValue(role[i],
                                        EExploreSkill.None,
                                        EHeroAttribute.None,
                                        extraAttr,
                                        EExploreSkill.None,
                                        isSkillCompareDice);
                                    nameKey = BattleHelper.GetLocalizationKeyData(extraAttr);
                                    diceData.CheckType = EDiceValueType.ExtraAttr;
                                }
                            }
                        }

                        diceData.CheckId = checkId;
                        diceData.CheckNameKey = nameKey;
                        diceData.IsSkillCompareDice = isSkillCompareDice;
                        // The raw value is scaled by CheckValueRatio, truncated toward zero by the
                        // int cast, then clamped to this dice's MinCheckValue and MaxCheckValue.
                        // For example, a raw value of 7 with a ratio of 1.5 gives 10.5, which is
                        // cast to 10 and stays 10 if that lies inside the range.
                        diceData.CheckValue = Mathf.Clamp((int) (checkValue * checkData.CheckValueRatio),
                            diceData.MinCheckValue,
                            diceData.MaxCheckValue);
                        results.Add(diceData);
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// 骰子展示及触发效果过程  <br/>
        /// 展示骰子对应的文本举例: 力量↑检定: (3+1) x1 相较 力量: 6, 难以度为5, 检定成功！
        /// </summary>
        public async Task DiceShowAndTriggerEffectProcess(BattleRole sourceRole)
        {
            var recordData = _diceCheckRecords.Find(o => o.SourceRole == sourceRole);
            if (recordData != null)
            {
                // The configuration is read into locals once, so the whole pass, across all its
                // awaits, uses one dice type, one check type and one result rule.
                var p_diceType = DiceType;
                var p_diceCheckType = DiceCheckType;
                var p_resultCheckType = ResultCheckType;

                // 如果是战斗状态，则立即显示, 如果非战斗状态使用骰子面板
                if (BattleHelper.IsInBattle)
                {
                    // 投点前幸运状态更新
                    if (recordData.SelfDice != null)
                    {
                        if (recordData.SelfDice.Role != null)
                        {
                            // The self dice's role has its luck effect updated before any dice is
                            // rolled or shown.
                            await BattleHelper.UpdateLuckAtkEffect(recordData.SelfDice.Role, recordData.SelfDice);
                        }
                    }

                    // 骰子点数计算(处理需要展示的数据)
                    switch (p_diceCheckType)
                    {
                        // AllTogether rolls the self dice and every target dice in one batch,
                        // plays one round of animation, and then grades by ResultCheckType.
                        case EDiceCheckType.AllTogether:
                        {
                            var diceList = new List<DiceResultData>();
                            if (recordData.SelfDice != null)
                            {
                                if (recordData.SelfDice.CheckType != EDiceValueType.None)
                                {
                                    // A self dice whose CheckType is None is left out of the
                                    // rolled batch and treated as absent when grading.
                                    diceList.Add(recordData.SelfDice);
                                }
                            }

                            if (recordData.TargetDices != null)
                            {
                                diceList.AddRange(recordData.TargetDices);
                            }

                            // All kept dice are updated in a single call, so self and target
                            // results come from the same batch before any animation plays.
                            await BattleHelper.UpdateDiceResultData(diceList, false, false);
                            if (p_diceType == EDiceType.Normal)
                            {
                                // For Normal dice, one awaited animation shows the self dice and
                                // the whole target list together, so grading only starts after it
                                // ends.
                                await PrefabSingleton<UIBattlePanel>.Instance.PlayDiceAnim(recordData.SelfDice,
                                    recordData.TargetDices,
                                    false);
                            }
                            else
                            {
                                if (recordData.TargetDices != null)
                                {
                                    // The compare animations are started for each target without
                                    // being awaited, and one fixed 1.8 second wait covers them.
                                    // isSingle tells the panel whether only one pair is shown.
                                    var isSingle = recordData.TargetDices.Count == 1;
                                    for (int i = 0; i < recordData.TargetDices.Count; i++)
                                    {
                                        PrefabSingleton<UIBattlePanel>.Instance.PlayCompareDiceAnim(recordData.SelfDice,
                                            recordData.TargetDices[i], isSingle);
                                    }

                                    await new WaitForSeconds(1.8f);
                                }
                            }

                            // 目标骰子动画播放完，快速回收骰子
                            if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null)
                            {
                                // The dice log is written and shown only while a log recorder
                                // exists and the battle panel's ShowType is ActionPerform.
                                // Otherwise the check resolves with no log.
                                if (PrefabSingleton<UIBattlePanel>.Instance.ShowType ==
                                    UIBattlePanel.EShowType.ActionPerform)
                                {
                                    // SetBuffDiceLogData records these dice, and GetBuffLog(false)
                                    // then returns the log info that ShowBattleLog displays and is
                                    // awaited on.
                                    BattleHelper.FightContent.LogRecorder.SetBuffDiceLogData(p_diceType,
                                        recordData.SelfDice,
                                        recordData.TargetDices);
                                    var _buffLogInfo = BattleHelper.FightContent.LogRecorder.GetBuffLog(false);
                                    await PrefabSingleton<UIBattlePanel>.Instance.ShowBattleLog(_buffLogInfo);
                                }
                            }

                            // Each dice's displayed result list is cleared once shown; the grading
                            // below reads each dice's Result.
                            recordData.SelfDice?.ClearDiceResultList();
                            recordData.TargetDices.ForEach(o => { o.ClearDiceResultList(); });
                            var res = EDiceResult.None;
                            switch (p_resultCheckType)
                            {
                                case EDiceResultCheckType.All:
                                    // With a usable self dice and no target dice at all, the self
                                    // roll alone is graded against its own target result. This
                                    // keeps graded outcomes such as GreatSuccess.
                                    if (recordData.SelfDice != null && recordData.SelfDice.CheckType !=
                                        EDiceValueType.None &&
                                        (recordData.TargetDices == null || recordData.TargetDices.Count == 0))
                                    {
                                        res = _GetCheckResult(recordData.SelfDice.Result,
                                            recordData.SelfDiceTargetResult);
                                        await _ActionEffectProcess(recordData.SourceRole, res);
                                    }
                                    else
                                    {
                                        if (recordData.TargetDices != null)
                                        {
                                            // allPassed starts true and is cleared only by a
                                            // failing living target. Dead targets and dice without
                                            // a role are skipped, so an empty or all-dead list
                                            // resolves to Success.
                                            var allPassed = true;
                                            for (int i = 0; i < recordData.TargetDices.Count; i++)
                                            {
                                                if (recordData.TargetDices[i].Role != null)
                                                {
                                                    if (!recordData.TargetDices[i].Role.IsDeath)
                                                    {
                                                        if (p_diceType == EDiceType.Normal)
                                                        {
                                                            // With a usable self dice, each target is graded by
                                                            // the four-argument _GetCheckResult. Without one,
                                                            // only the target's roll against its target result
                                                            // counts. The first grade below Success ends the
                                                            // loop.
                                                            if (recordData.SelfDice != null &&
                                                                recordData.SelfDice.CheckType != EDiceValueType.None)
                                                            {
                                                                res = _GetCheckResult(recordData.SelfDice.Result,
                                                                    recordData.SelfDiceTargetResult,
                                                                    recordData.TargetDices[i].Result,
                                                                    recordData.TargetDiceTargetResult);
                                                                if (BattleHelper.GetLevel(res) >=
                                                                    BattleHelper.GetLevel(EDiceResult.Success))
                                                                {
                                                                    continue;
                                                                }
                                                                else
                                                                {
                                                                    allPassed = false;
                                                                    break;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                if (BattleHelper.GetLevel(_GetCheckResult(
                                                                        recordData.TargetDices[i].Result,
                                                                        recordData.TargetDiceTargetResult)) >=
                                                                    BattleHelper.GetLevel(EDiceResult.Success))
                                                                {
                                                                    continue;
                                                                }
                                                                else
                                                                {
                                                                    allPassed = false;
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                        else if (p_diceType == EDiceType.CompareDice)
                                                        {
                                                            // Compare dice pass only when the self result
                                                            // strictly outranks each target's result; a tie or a
                                                            // missing self dice fails. For example, with three
                                                            // living targets where the second ties the self
                                                            // roll, the loop stops there with Fail.
                                                            if (recordData.SelfDice == null ||
                                                                BattleHelper.GetLevel(recordData.SelfDice.Result) <=
                                                                BattleHelper.GetLevel(
                                                                    recordData.TargetDices[i].Result))
                                                            {
                                                                allPassed = false;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }


                                            // This aggregate yields only Success or Fail, and
                                            // _ActionEffectProcess runs once for the whole check.
                                            if (allPassed)
                                            {
                                                res = EDiceResult.Success;
                                            }
                                            else
                                            {
                                                res = EDiceResult.Fail;
                                            }

                                            await _ActionEffectProcess(recordData.SourceRole, res);
                                        }
                                    }

                                    break;
                                // Any grades each living target separately and calls
                                // _ActionEffectProcess once per target. With two living targets,
                                // matching option lists can therefore run twice in one check.
                                case EDiceResultCheckType.Any:
                                    if (recordData.SelfDice != null && recordData.SelfDice.CheckType !=
                                        EDiceValueType.None &&
                                        (recordData.TargetDices == null || recordData.TargetDices.Count == 0))
                                    {
                                        res = _GetCheckResult(recordData.SelfDice.Result,
                                            recordData.SelfDiceTargetResult);
                                        await _ActionEffectProcess(recordData.SourceRole, res);
                                    }
                                    else
                                    {
                                        if (recordData.TargetDices != null)
                                        {
                                            for (int i = 0; i < recordData.TargetDices.Count; i++)
                                            {
                                                if (recordData.TargetDices[i].Role != null)
                                                {
                                                    if (!recordData.TargetDices[i].Role.IsDeath)
                                                    {
                                                        if (p_diceType == EDiceType.Normal)
                                                        {
                                                            if (recordData.TargetDices[i].Role != null &&
                                                                !recordData.TargetDices[i].Role.IsDeath)
                                                            {
                                                                if (recordData.SelfDice != null &&
                                                                    recordData.SelfDice.CheckType !=
                                                                    EDiceValueType.None)
                                                                {
                                                                    // Unlike All, the graded outcome is passed on as is,
                                                                    // so GreatSuccess or GreatFail lists can run from
                                                                    // here.
                                                                    res = _GetCheckResult(
                                                                        recordData.SelfDice.Result,
                                                                        recordData.SelfDiceTargetResult,
                                                                        recordData.TargetDices[i].Result,
                                                                        recordData.TargetDiceTargetResult);
                                                                    await _ActionEffectProcess(recordData.SourceRole,
                                                                        res);
                                                                }
                                                                else
                                                                {
                                                                    res = _GetCheckResult(
                                                                        recordData.TargetDices[i].Result,
                                                                        recordData.TargetDiceTargetResult);
                                                                    await _ActionEffectProcess(recordData.SourceRole,
                                                                        res);
                                                                }
                                                            }
                                                        }
                                                        else if (p_diceType == EDiceType.CompareDice)
                                                        {
                                                            // Strictly greater wins the target; a tie or a
                                                            // missing self dice runs the Fail path for that
                                                            // target.
                                                            if (recordData.SelfDice != null &&
                                                                BattleHelper.GetLevel(recordData.SelfDice.Result) >
                                                                BattleHelper.GetLevel(recordData.TargetDices[i]
                                                                    .Result))
                                                            {
                                                                res = EDiceResult.Success;
                                                                await _ActionEffectProcess(recordData.SourceRole,
                                                                    res);
                                                            }
                                                            else
                                                            {
                                                                res = EDiceResult.Fail;
                                                                await _ActionEffectProcess(recordData.SourceRole,
                                                                    res);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    break;
                            }

                            break;
                        }
                        // Every other check type handles living targets one by one: each target's
                        // dice is updated, animated, logged and graded, and its options are run
                        // before the next target is touched. With no target dice at all, only the
                        // self dice is rolled.
                        default:
                            if (recordData.TargetDices != null && recordData.TargetDices.Count > 0)
                            {
                                for (int i = 0; i < recordData.TargetDices.Count; i++)
                                {
                                    if (recordData.TargetDices[i].Role != null)
                                    {
                                        if (!recordData.TargetDices[i].Role.IsDeath)
                                        {
                                            var tmpTargetDice = recordData.TargetDices[i];
                                            // 展示
                                            if (p_diceType == EDiceType.Normal)
                                            {
                                                // This target's batch holds the usable self dice
                                                // plus this one target dice, so the self dice goes
                                                // through UpdateDiceResultData again for every
                                                // target.
                                                var diceList = new List<DiceResultData>();
                                                if (recordData.SelfDice != null)
                                                {
                                                    if (recordData.SelfDice.CheckType != EDiceValueType.None)
                                                    {
                                                        diceList.Add(recordData.SelfDice);
                                                    }
                                                }

                                                diceList.Add(tmpTargetDice);
                                                await BattleHelper.UpdateDiceResultData(diceList, false, false);
                                                await PrefabSingleton<UIBattlePanel>.Instance.PlayDiceAnim(
                                                    recordData.SelfDice,
                                                    new List<DiceResultData>() {tmpTargetDice},
                                                    false);

                                                // 目标骰子动画播放完，快速回收骰子
                                                if (BattleHelper.IsInBattle &&
                                                    BattleHelper.FightContent.LogRecorder != null)
                                                {
                                                    if (PrefabSingleton<UIBattlePanel>.Instance.ShowType ==
                                                        UIBattlePanel.EShowType.ActionPerform)
                                                    {
                                                        BattleHelper.FightContent.LogRecorder.SetBuffDiceLogData(
                                                            p_diceType,
                                                            recordData.SelfDice,
                                                            new List<DiceResultData>() {tmpTargetDice});
                                                        var _buffLogInfo = BattleHelper.FightContent.LogRecorder
                                                            .GetBuffLog(
                                                                false);
                                                        await PrefabSingleton<UIBattlePanel>.Instance
                                                            .ShowBattleLog(_buffLogInfo);
                                                    }
                                                }

                                                recordData.SelfDice?.ClearDiceResultList();
                                                tmpTargetDice.ClearDiceResultList();
                                                // 逻辑计算
                                                if (recordData.SelfDice != null &&
                                                    recordData.SelfDice.CheckType != EDiceValueType.None)
                                                {
                                                    // A usable self dice is graded together with this
                                                    // target. Otherwise only this target's roll against
                                                    // the shared target result decides.
                                                    var res = _GetCheckResult(recordData.SelfDice.Result,
                                                        recordData.SelfDiceTargetResult,
                                                        tmpTargetDice.Result,
                                                        recordData.TargetDiceTargetResult);
                                                    await _ActionEffectProcess(recordData.SourceRole, res);
                                                }
                                                else
                                                {
                                                    var res = _GetCheckResult(tmpTargetDice.Result,
                                                        recordData.TargetDiceTargetResult);
                                                    await _ActionEffectProcess(recordData.SourceRole, res);
                                                }
                                            }
                                            else if (p_diceType == EDiceType.CompareDice)
                                            {
                                                // Compare needs a usable self dice; without one this
                                                // target is skipped and no options run for it.
                                                if (recordData.SelfDice != null)
                                                {
                                                    if (recordData.SelfDice.CheckType != EDiceValueType.None)
                                                    {
                                                        var diceList = new List<DiceResultData>();
                                                        diceList.Add(recordData.SelfDice);
                                                        diceList.Add(tmpTargetDice);
                                                        // The pair is updated in one call so both results
                                                        // are ready before the compare animation, which is
                                                        // awaited here with isSingle true.
                                                        await BattleHelper.UpdateDiceResultData(diceList, false,
                                                            false);
                                                        await PrefabSingleton<UIBattlePanel>.Instance
                                                            .PlayCompareDiceAnim(
                                                                recordData.SelfDice, tmpTargetDice, true);

                                                        // 目标骰子动画播放完，快速回收骰子
                                                        if (BattleHelper.IsInBattle &&
                                                            BattleHelper.FightContent.LogRecorder != null)
                                                        {
                                                            if (PrefabSingleton<UIBattlePanel>.Instance.ShowType ==
                                                                UIBattlePanel.EShowType.ActionPerform)
                                                            {
                                                                BattleHelper.FightContent.LogRecorder
                                                                    .SetBuffDiceLogData(p_diceType,
                                                                        recordData.SelfDice,
                                                                        new List<DiceResultData>() {tmpTargetDice});
                                                                var _buffLogInfo = BattleHelper.FightContent
                                                                    .LogRecorder.GetBuffLog(false);
                                                                await PrefabSingleton<UIBattlePanel>.Instance
                                                                    .ShowBattleLog(_buffLogInfo);
                                                            }
                                                        }

                                                        recordData.SelfDice.ClearDiceResultList();
                                                        tmpTargetDice.ClearDiceResultList();
                                                        // 逻辑计算
                                                        if (BattleHelper.GetLevel(recordData.SelfDice.Result) >
                                                            BattleHelper.GetLevel(tmpTargetDice.Result))
                                                        {
                                                            // The self result must strictly outrank this
                                                            // target's result for Success; a tie gives Fail.
                                                            await _ActionEffectProcess(recordData.SourceRole,
                                                                EDiceResult.Success);
                                                        }
                                                        else
                                                        {
                                                            await _ActionEffectProcess(recordData.SourceRole,
                                                                EDiceResult.Fail);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Self-only path: with no target dice and no usable self dice,
                                // nothing is rolled and no options run.
                                if (recordData.SelfDice != null)
                                {
                                    if (recordData.SelfDice.CheckType != EDiceValueType.None)
                                    {
                                        var diceList = new List<DiceResultData>();
                                        diceList.Add(recordData.SelfDice);
                                        await BattleHelper.UpdateDiceResultData(diceList, false, false);
                                        // This overload of PlayDiceAnim takes only the self dice,
                                        // and the animation is awaited before grading.
                                        await PrefabSingleton<UIBattlePanel>.Instance.PlayDiceAnim(
                                            recordData.SelfDice,
                                            false);

                                        // 目标骰子动画播放完，快速回收骰子
                                        if (BattleHelper.IsInBattle &&
                                            BattleHelper.FightContent.LogRecorder != null)
                                        {
                                            if (PrefabSingleton<UIBattlePanel>.Instance.ShowType ==
                                                UIBattlePanel.EShowType.ActionPerform)
                                            {
                                                BattleHelper.FightContent.LogRecorder.SetBuffDiceLogData(
                                                    p_diceType, recordData.SelfDice, null);
                                                var _buffLogInfo = BattleHelper.FightContent.LogRecorder
                                                    .GetBuffLog(
                                                        false);
                                                await PrefabSingleton<UIBattlePanel>.Instance
                                                    .ShowBattleLog(_buffLogInfo);
                                            }
                                        }

                                        recordData.SelfDice.ClearDiceResultList();
                                        // The lone self roll is graded against its own target
                                        // result, so GreatSuccess, DiffSuc or GreatFail lists can
                                        // run.
                                        var res = _GetCheckResult(recordData.SelfDice.Result,
                                            recordData.SelfDiceTargetResult);
                                        await _ActionEffectProcess(recordData.SourceRole, res);
                                    }
                                }
                            }

                            break;
                    }
                }
                else
                {
                    // Outside battle, the dice panel performs the roll instead, and only the self
                    // dice takes part. Target dice built earlier are not rolled or graded here.
                    var diceData = (CheckDiceData) null;
                    if (recordData.SelfDice != null)
                    {
                        var _attr = EHeroAttribute.None; // 骰子角色
                        var _skill = EExploreSkill.None;
                        var _exAttr = ERoleExtraAttribute.None;
                        // CheckId was stored as the enum's int value, so it is cast back to the
                        // enum named by CheckType. A CheckType of None leaves all three at None.
                        switch (recordData.SelfDice.CheckType)
                        {
                            case EDiceValueType.Attr:
                                _attr = (EHeroAttribute) recordData.SelfDice.CheckId;
                                break;
                            case EDiceValueType.Skill:
                                _skill = (EExploreSkill) recordData.SelfDice.CheckId;
                                break;
                            case EDiceValueType.ExtraAttr:
                                _exAttr = (ERoleExtraAttribute) recordData.SelfDice.CheckId;
                                break;
                        }

                        // The dice data is built for the record's source role, while Source is set
                        // to the role that owns the self dice. The two differ when the self target
                        // type picks another role.
                        diceData = BattleHelper.GetDiceData(recordData.SourceRole,
                            _skill,
                            _attr,
                            _exAttr,
                            p_diceType == EDiceType.CompareDice);
                        diceData.Source = recordData.SelfDice.Role;
                        diceData.TypeName = recordData.SelfDice.CheckNameKey.GetValue();
                    }

                    // 调用实体骰子，投点后展示骰子结果(展示及逻辑)
                    if (p_diceType == EDiceType.Normal)
                    {
                        // Only Normal dice with a self dice roll here, so outside battle a
                        // CompareDice check, or one without a self dice, runs no options.
                        if (recordData.SelfDice != null)
                        {
                            await PrefabSingleton<UIDicePanel>.Instance.Roll(EDiceShowType.None, diceData);
                            await _ActionEffectProcess(recordData.SourceRole,
                                PrefabSingleton<UIDicePanel>.Instance
                                    .CurrentResult); // 内部已结算，故取面板骰子结果结算
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Grades one roll against the outcome it was meant to reach, using BattleHelper.GetLevel
        /// ranks. A target at or above Success needs the roll to reach it. A target at or below
        /// Fail inverts the test, so the roll has to fail to count.
        /// </summary>
        private EDiceResult _GetCheckResult(EDiceResult curResult, EDiceResult targetResult)
        {
            var res = EDiceResult.None;
            if (BattleHelper.GetLevel(targetResult) >= BattleHelper.GetLevel(EDiceResult.Success))
            {
                if (BattleHelper.GetLevel(curResult) >= BattleHelper.GetLevel(targetResult))
                {
                    res = EDiceResult.Success;
                    // A GreatSuccess roll that meets the target stays GreatSuccess, unless the
                    // target itself was GreatSuccess. For example, a GreatSuccess roll against a
                    // GreatSuccess target has equal ranks and counts as a plain Success.
                    if (targetResult != EDiceResult.GreatSuccess && curResult == EDiceResult.GreatSuccess)
                    {
                        res = EDiceResult.GreatSuccess;
                    }
                }
                else
                {
                    // Falling short of a success target returns the roll itself, so a Fail or
                    // GreatFail roll keeps its grade.
                    res = curResult;
                }
            }
            else if (BattleHelper.GetLevel(targetResult) <= BattleHelper.GetLevel(EDiceResult.Fail))
            {
                // The roll succeeds when it ranks at or below the failure target. Reaching this
                // branch with target Fail means Fail ranks below Success, so a Fail roll gives
                // Success and a Success roll gives Fail.
                if (BattleHelper.GetLevel(curResult) <= BattleHelper.GetLevel(targetResult))
                {
                    res = EDiceResult.Success;
                }
                else
                {
                    res = EDiceResult.Fail;
                }
            }

            // A target ranking strictly between Fail and Success leaves None, for which
            // _ActionEffectProcess runs nothing.
            return res;
        }

        /// <summary>
        /// Grades the self roll together with one target's roll. When self aims for Success and the
        /// target for Fail, it is an opposed check decided by which roll ranks higher. Every other
        /// pairing needs both rolls to meet their own targets through the two-argument overload.
        /// </summary>
        private EDiceResult _GetCheckResult(EDiceResult selfResult, EDiceResult selfTargetResult,
            EDiceResult targetResult,
            EDiceResult targetTargetResult)
        {
            var res = EDiceResult.None;
            if (selfTargetResult == EDiceResult.Success && targetTargetResult == EDiceResult.Fail)
            {
                // The self roll must strictly outrank the target's roll, so a tie fails. A winning
                // GreatSuccess self roll stays GreatSuccess.
                if (BattleHelper.GetLevel(selfResult) > BattleHelper.GetLevel(targetResult))
                {
                    res = EDiceResult.Success;
                    if (selfResult == EDiceResult.GreatSuccess)
                    {
                        res = EDiceResult.GreatSuccess;
                    }
                }
                else
                {
                    res = EDiceResult.Fail;
                    // A losing GreatFail self roll stays GreatFail, unless the target also rolled
                    // GreatFail; in that case it is a plain Fail.
                    if (selfResult == EDiceResult.GreatFail && targetResult != EDiceResult.GreatFail)
                    {
                        res = EDiceResult.GreatFail;
                    }
                }
            }
            else
            {
                var selfCheckResult = _GetCheckResult(selfResult, selfTargetResult);
                var targetCheckResult = _GetCheckResult(targetResult, targetTargetResult);
                // Only Success or Fail come out of this branch, so great or difficult grades from
                // either side are dropped. For example, a self GreatSuccess that meets its Success
                // target, with a target roll that meets its own target, gives Success.
                if (BattleHelper.GetLevel(selfCheckResult) >= BattleHelper.GetLevel(EDiceResult.Success) &&
                    BattleHelper.GetLevel(targetCheckResult) >= BattleHelper.GetLevel(EDiceResult.Success))
                {
                    res = EDiceResult.Success;
                }
                else
                {
                    res = EDiceResult.Fail;
                }
            }

            return res;
        }

        /// <summary>
        /// Runs the option list for a result with the behavior data and params stored by Run;
        /// nothing happens if the role has no record. Options in a list run in order, each awaited
        /// before the next. DiffSuc and GreatSuccess fall back to SuccessOptions, GreatFail falls
        /// back to FailOptions, and None or any other result runs nothing.
        /// </summary>
        private async Task _ActionEffectProcess(BattleRole sourceRole, EDiceResult result)
        {
            var record = _diceCheckRecords.Find(o => o.SourceRole == sourceRole);
            if (record != null)
            {
                switch (result)
                {
                    case EDiceResult.Success:
                        if (SuccessOptions.Count > 0)
                        {
                            for (int i = 0; i < SuccessOptions.Count; i++)
                            {
                                await SuccessOptions[i].Run(record.BehaviorData, record.ParamData);
                            }
                        }

                        break;
                    case EDiceResult.DiffSuc:
                        if (DiffSuccessOptions.Count > 0)
                        {
                            for (int i = 0; i < DiffSuccessOptions.Count; i++)
                            {
                                await DiffSuccessOptions[i].Run(record.BehaviorData, record.ParamData);
                            }
                        }
                        else
                        {
                            if (SuccessOptions.Count > 0)
                            {
                                for (int i = 0; i < SuccessOptions.Count; i++)
                                {
                                    await SuccessOptions[i].Run(record.BehaviorData, record.ParamData);
                                }
                            }
                        }

                        break;
                    case EDiceResult.GreatSuccess:
                        if (GreatSuccessOptions.Count > 0)
                        {
                            for (int i = 0; i < GreatSuccessOptions.Count; i++)
                            {
                                await GreatSuccessOptions[i].Run(record.BehaviorData, record.ParamData);
                            }
                        }
                        else
                        {
                            if (SuccessOptions.Count > 0)
                            {
                                for (int i = 0; i < SuccessOptions.Count; i++)
                                {
                                    await SuccessOptions[i].Run(record.BehaviorData, record.ParamData);
                                }
                            }
                        }

                        break;
                    case EDiceResult.Fail:
                        if (FailOptions.Count > 0)
                        {
                            for (int i = 0; i < FailOptions.Count; i++)
                            {
                                await FailOptions[i].Run(record.BehaviorData, record.ParamData);
                            }
                        }

                        break;
                    case EDiceResult.GreatFail:
                        if (GreatFailOptions.Count > 0)
                        {
                            for (int i = 0; i < GreatFailOptions.Count; i++)
                            {
                                await GreatFailOptions[i].Run(record.BehaviorData, record.ParamData);
                            }
                        }
                        else
                        {
                            if (FailOptions.Count > 0)
                            {
                                for (int i = 0; i < FailOptions.Count; i++)
                                {
                                    await FailOptions[i].Run(record.BehaviorData, record.ParamData);
                                }
                            }
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Per-role state of one dice check: created by Run, reset and refilled by
        /// DiceCheckProcess, read by every later step, and removed by OnClear.
        /// </summary>
        [ES3NonSerializable]
        public class DiceCheckRecordData : BattleSkillTmpRecordBaseData
        {
            /// <summary>
            /// Kept so that _ActionEffectProcess can hand the same behavior data and params to the
            /// nested options.
            /// </summary>
            public BattleActiveBehaviorData BehaviorData;
            public ParamTransmitionData ParamData;

            /// <summary>
            /// At most one dice, taken from the self half. It stays null when there is no self
            /// config or when none of its roles can act.
            /// </summary>
            public DiceResultData SelfDice;

            /// <summary>
            /// Replaced with a new list at the start of each DiceCheckProcess and filled only from
            /// the target half.
            /// </summary>
            public List<DiceResultData> TargetDices;

            /// <summary>
            /// The outcome the self dice is meant to reach, from SelfDiceData.TargetResult; reset
            /// to None when there is no self half.
            /// </summary>
            public EDiceResult SelfDiceTargetResult;

            /// <summary>
            /// The outcome each target dice is meant to reach, from TargetDiceData.TargetResult;
            /// reset to None when there is no target half.
            /// </summary>
            public EDiceResult TargetDiceTargetResult;

            /// <summary>
            /// The snapshot of the caller's targets taken in Run, used by the SelectTarget and
            /// CurDiceTarget types.
            /// </summary>
            public List<BattleRole> Targets = new List<BattleRole>();
        }
    }
}
