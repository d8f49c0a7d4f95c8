/*
 * Runs a configurable dice check as a buff option and then runs one of four lists of child
 * options, chosen by the outcome. OnAction opens a record for a role, and DiceCheckProcess then
 * works through that record. First, _UpdateDiceData picks roles with _GetDiceCheckTargets and
 * builds their dice with _GetDiceResultList. Next, DiceShowAndTriggerEffectProcess rolls,
 * animates, logs and resolves the dice through the _GetCheckResult overloads. Last,
 * _ActionEffectProcess runs the matching options. Every step finds its state by role in
 * _buffDiceCheckRecords, so these steps only do work while OnAction holds that record. In battle
 * the rolls go through the battle panel; outside battle only a self dice is rolled, through the
 * dice panel.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    /// <summary>
    /// 骰子检定;
    /// </summary>
    [LabelText("骰子检定")]
    public class Buff_DiceCheckOption : BaseBuffOption
    {
        /// <summary>
        /// Per-role state for one check in progress: the buff that started it, the self dice, the
        /// target dice, and the result each side has to reach. SourceRole comes from the base
        /// record type and is the key every method uses to find this record. The attribute keeps
        /// the type out of Easy Save serialization.
        /// </summary>
        [ES3NonSerializable]
        public class BuffDiceCheckRecordData : BuffOptionRecordBaseData
        {
            /// <summary>
            /// The buff given to OnAction when this record was created. It is handed to every child
            /// option that _ActionEffectProcess runs. A record that OnAction reuses keeps the buff
            /// it was first created with.
            /// </summary>
            public BuffData Buff;

            /// <summary>
            /// Dice of the first role picked by the self configuration. It is null when that
            /// configuration is absent or when no picked role was allowed to roll. In the resolve
            /// logic, a self dice whose CheckType is None is treated the same as having no self
            /// dice.
            /// </summary>
            public DiceResultData SelfDice;
            /// <summary>
            /// Holds one entry for each role that the target configuration picked and that was
            /// allowed to roll. DiceCheckProcess replaces it with a fresh list before each check.
            /// </summary>
            public List<DiceResultData> TargetDices;

            /// <summary>
            /// The required result the self roll is judged against in _GetCheckResult. It is copied
            /// from the self configuration's TargetResult and left at None when there is no self
            /// configuration.
            /// </summary>
            public EDiceResult SelfDiceTargetResult;
            /// <summary>
            /// The required result each target roll is judged against. It is copied from the target
            /// configuration and stays None when that configuration is null.
            /// </summary>
            public EDiceResult TargetDiceTargetResult;
        }

        /// <summary>
        /// Normal judges each roll against its required result. CompareDice builds the target dice
        /// in compare mode, plays the compare animation, and succeeds only when the self result
        /// ranks strictly above the target's. Outside battle, only Normal rolls anything.
        /// </summary>
        [LabelText("骰子类型")]
        public EDiceType DiceType;

        /// <summary>
        /// AllTogether rolls every dice in one call and resolves them as a group using
        /// ResultCheckType. OneByOne rolls and resolves each target in turn, paired with the self
        /// dice. Any other value takes the same per-target path as OneByOne. This setting is not
        /// read outside battle.
        /// </summary>
        [LabelText("投点检测类型")]
        public EDiceCheckType DiceCheckType;

        /// <summary>
        /// Read only in the in-battle AllTogether path. All produces one combined outcome. Any
        /// produces an outcome for each eligible target, so the option lists can run several times
        /// in one check.
        /// </summary>
        [LabelText("投点结果类型")]
        public EDiceResultCheckType ResultCheckType;

        /// <summary>
        /// Lets dead roles roll and be resolved. It decides which roles get a dice in
        /// _GetDiceResultList and which targets are resolved. It is also forwarded to
        /// UpdateDiceResultData and the dice animations.
        /// </summary>
        [LabelText("允许死亡角色检定")]
        public bool EnableDeathCheck;

        /// <summary>
        /// Supplies the self and target dice settings: target type, check kind, value ratio and
        /// required result. If this is null, neither side gets dice and no outcome option runs.
        /// </summary>
        [LabelText("骰子配置")]
        public DiceCheckConfigData DiceConfig = new DiceCheckConfigData();

        /// <summary>
        /// Runs on Success. It also runs on GreatSuccess when GreatSuccessOptions is empty.
        /// OnRemove is forwarded to this list whether or not it ever ran.
        /// </summary>
        [LabelText("检定成功行为")]
        public List<BaseBuffOption> SuccessOptions = new List<BaseBuffOption>();

        /// <summary>
        /// Runs on GreatSuccess when not empty; otherwise a great success falls back to
        /// SuccessOptions.
        /// </summary>
        [LabelText("检定大成功行为")]
        public List<BaseBuffOption> GreatSuccessOptions = new List<BaseBuffOption>();

        /// <summary>
        /// Runs on Fail. It also runs on GreatFail when GreatFailOptions is empty.
        /// </summary>
        [LabelText("检定失败行为")]
        public List<BaseBuffOption> FailOptions = new List<BaseBuffOption>();

        /// <summary>
        /// Runs on GreatFail when not empty; otherwise a great failure falls back to FailOptions.
        /// </summary>
        [LabelText("检定大失败行为")]
        public List<BaseBuffOption> GreatFailOptions = new List<BaseBuffOption>();

        /// <summary>
        /// Holds the checks in progress, keyed only by role and not by buff. Find returns the first
        /// record whose SourceRole matches, so each lookup sees at most one record per role. The
        /// list is excluded from Easy Save, so no pending check is saved.
        /// </summary>
        [ES3NonSerializable]
        private List<BuffDiceCheckRecordData> _buffDiceCheckRecords = new List<BuffDiceCheckRecordData>();

        /// <summary>
        /// Entry point. It creates a record for target, or reuses an existing one while keeping
        /// that record's original Buff, then runs the whole check and removes the record. A null
        /// buff or target does nothing. Because the record is gone once this returns,
        /// DiceCheckProcess and DiceShowAndTriggerEffectProcess only act on a role while an
        /// OnAction for it is awaiting.
        /// </summary>
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (buff == null || target == null)
            {
                return;
            }

            var record = _buffDiceCheckRecords.Find(o => o.SourceRole == target);
            if (record == null)
            {
                var data = new BuffDiceCheckRecordData();
                data.SourceRole = target;
                data.Buff = buff;
                _buffDiceCheckRecords.Add(data);
                record = data;
            }

            // Awaited so the record stays in the list until every roll, animation, log and child
            // option has finished. If the record were removed earlier, _ActionEffectProcess would
            // find nothing and skip every outcome.
            await DiceCheckProcess(target);
            _buffDiceCheckRecords.Remove(record);
        }

        /// <summary>
        /// Forwards removal to every child option in all four lists, in the order success, great
        /// success, fail, great fail. Each call is awaited in turn, so cleanups do not overlap. It
        /// then drops any record still held for target. Null or empty lists are skipped.
        /// </summary>
        public override async Task OnRemove(BuffData buff, BattleRole target)
        {
            if (SuccessOptions != null && SuccessOptions.Count > 0)
            {
                for (var i = 0; i < SuccessOptions.Count; i++)
                {
                    await SuccessOptions[i].OnRemove(buff, target);
                }
            }

            if (GreatSuccessOptions != null && GreatSuccessOptions.Count > 0)
            {
                for (var i = 0; i < GreatSuccessOptions.Count; i++)
                {
                    await GreatSuccessOptions[i].OnRemove(buff, target);
                }
            }

            if (FailOptions != null && FailOptions.Count > 0)
            {
                for (var i = 0; i < FailOptions.Count; i++)
                {
                    await FailOptions[i].OnRemove(buff, target);
                }
            }

            if (GreatFailOptions != null && GreatFailOptions.Count > 0)
            {
                for (var i = 0; i < GreatFailOptions.Count; i++)
                {
                    await GreatFailOptions[i].OnRemove(buff, target);
                }
            }

            // Drops a record that is still present, for example when removal happens while an
            // OnAction for this role is awaiting.
            var record = _buffDiceCheckRecords.Find(o => o.SourceRole == target);
            if (record != null)
            {
                _buffDiceCheckRecords.Remove(record);
            }
        }

        /// <summary>
        /// Resets the record, builds fresh dice, rolls and resolves them, then calls Clear on every
        /// dice. It returns at once when no record exists for sourceRole, so calling it outside
        /// OnAction does nothing unless a record was added some other way.
        /// </summary>
        public async Task DiceCheckProcess(BattleRole sourceRole)
        {
            var record = _buffDiceCheckRecords.Find(o => o.SourceRole == sourceRole);
            if (record == null)
            {
                return;
            }

            // The reset is needed because a reused record still holds the previous check's dice
            // and required results. TargetDices must be a list here, not null, because
            // _UpdateDiceData appends to it.
            record.SelfDice = null;
            record.TargetDices = new List<DiceResultData>();
            record.SelfDiceTargetResult = EDiceResult.None;
            record.TargetDiceTargetResult = EDiceResult.None;
            await _UpdateDiceData(sourceRole);

            await DiceShowAndTriggerEffectProcess(sourceRole);

            // Clear runs only after DiceShowAndTriggerEffectProcess has resolved everything, so
            // the outcome options have already run on the results.
            if (record.SelfDice != null)
            {
                record.SelfDice.Clear();
            }

            if (record.TargetDices != null && record.TargetDices.Count > 0)
            {
                record.TargetDices.ForEach(o => { o.Clear(); });
            }
        }

        /// <summary>
        /// Copies both dice settings from DiceConfig, selects roles for each side and stores their
        /// dice on the record. Self dice are always built with compare mode off. Target dice use
        /// compare mode only when DiceType is CompareDice.
        /// </summary>
        private async Task _UpdateDiceData(BattleRole sourceRole)
        {
            var record = _buffDiceCheckRecords.Find(o => o.SourceRole == sourceRole);
            if (record == null)
            {
                return;
            }

            var checkData = new DiceCheckData();
            if (DiceConfig != null)
            {
                checkData.SelfData = DiceConfig.SelfDiceData;
                checkData.TargetData = DiceConfig.TargetDiceData;
            }

            checkData.IsCompareDice = DiceType == EDiceType.CompareDice;

            // With no self configuration, SelfDice stays null and SelfDiceTargetResult stays None,
            // so the check is resolved from target dice alone.
            var selfData = checkData.SelfData;
            if (selfData != null)
            {
                var targets = _GetDiceCheckTargets(sourceRole, selfData.TargetType);
                var datas = _GetDiceResultList(selfData, targets, false);
                if (datas != null && datas.Count > 0)
                {
                    // Only the first dice is kept for the self side. Example: with a self
                    // TargetType of AllAlly and three allies able to roll, the first ally's dice
                    // becomes SelfDice and the other two are dropped. If no role could roll,
                    // SelfDice stays null while SelfDiceTargetResult is still set below.
                    record.SelfDice = datas[0];
                }

                record.SelfDiceTargetResult = selfData.TargetResult;
            }

            var targetData = checkData.TargetData;
            if (targetData != null)
            {
                var targets = _GetDiceCheckTargets(sourceRole, targetData.TargetType);
                var datas = _GetDiceResultList(targetData, targets, checkData.IsCompareDice);
                // Appends to the list reset in DiceCheckProcess. An empty result leaves
                // TargetDices empty, which the resolve code treats as a self-only check.
                record.TargetDices.AddRange(datas);
                record.TargetDiceTargetResult = targetData.TargetResult;
            }
        }

        /// <summary>
        /// Turns a target type into roles relative to the record's role. The team counted as
        /// friendly is IsAlly XOR charmed. Unhandled types, or a role with no record, give an empty
        /// list. Death and control are not filtered here; _GetDiceResultList handles them.
        /// </summary>
        private List<BattleRole> _GetDiceCheckTargets(BattleRole sourceRole, BattleSkillEvent.ETargetType type)
        {
            var ret = new List<BattleRole>();
            var record = _buffDiceCheckRecords.Find(o => o.SourceRole == sourceRole);
            if (record != null)
            {
                // Charm flips which team counts as friendly. Example: a charmed ally asking for
                // AllAlly gets the current wave's enemies. A charmed enemy asking for AllEnemy
                // also gets the current wave's enemies.
                var beCharmed = record.SourceRole.HaveRoleTag(ERoleTag.BeCharmed);
                switch (type)
                {
                    // Self, SelectTarget and CurDiceTarget all resolve to the record's own role,
                    // which is the role OnAction was called for.
                    case BattleSkillEvent.ETargetType.Self:
                    case BattleSkillEvent.ETargetType.SelectTarget:
                    case BattleSkillEvent.ETargetType.CurDiceTarget:
                    {
                        ret.Add(record.SourceRole);
                        break;
                    }
                    case BattleSkillEvent.ETargetType.AllAlly:
                    {
                        if (BattleHelper.IsInBattle)
                        {
                            if (record.SourceRole.IsAlly && !beCharmed || !record.SourceRole.IsAlly && beCharmed)
                            {
                                for (var i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                                {
                                    ret.Add(BattleHelper.FightContent.Allies[i]);
                                }
                            }
                            else
                            {
                                for (var i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                                {
                                    ret.Add(BattleHelper.FightContent.CurWaveEnemies[i]);
                                }
                            }
                        }
                        else
                        {
                            // Outside battle only the hero team is looked at: an ally gets the
                            // hero team list, and an enemy gets nothing. Charm is not considered
                            // in this branch.
                            if (record.SourceRole.IsAlly)
                            {
                                ret.AddRange(BattleHelper.GetHeroTeamRoleList());
                            }
                        }

                        break;
                    }
                    // There is no out-of-battle branch here, so AllEnemy gives an empty list
                    // outside battle.
                    case BattleSkillEvent.ETargetType.AllEnemy:
                    {
                        if (BattleHelper.IsInBattle)
                        {
                            if (record.SourceRole.IsAlly && !beCharmed || !record.SourceRole.IsAlly && beCharmed)
                            {
                                for (var i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                                {
                                    ret.Add(BattleHelper.FightContent.CurWaveEnemies[i]);
                                }
                            }
                            else
                            {
                                for (var i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                                {
                                    ret.Add(BattleHelper.FightContent.Allies[i]);
                                }
                            }
                        }

                        break;
                    }
                    // Picks one role at random from the opposing team, with the record's own role
                    // removed from the pool. An empty pool adds nothing, and outside battle the
                    // pool is always empty.
                    case BattleSkillEvent.ETargetType.RandomEnemyExceptSelectTarget:
                    {
                        var allEnemy = new List<BattleRole>();
                        if (BattleHelper.IsInBattle)
                        {
                            if (record.SourceRole.IsAlly && !beCharmed || !record.SourceRole.IsAlly && beCharmed)
                            {
                                for (var i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                                {
                                    if (BattleHelper.FightContent.CurWaveEnemies[i] != record.SourceRole)
                                    {
                                        allEnemy.Add(BattleHelper.FightContent.CurWaveEnemies[i]);
                                    }
                                }
                            }
                            else
                            {
                                for (var i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                                {
                                    if (BattleHelper.FightContent.Allies[i] != record.SourceRole)
                                    {
                                        allEnemy.Add(BattleHelper.FightContent.Allies[i]);
                                    }
                                }
                            }
                        }

                        if (allEnemy.Count > 0)
                        {
                            // The random value is used directly as an index into allEnemy, so its
                            // range must stay within 0..Count-1.
                            var randomIndex = BattleHelper.RandomRange(0, allEnemy.Count);
                            ret.Add(allEnemy[randomIndex]);
                        }

                        break;
                    }
                    // Uses the same team as AllAlly but leaves out the record's own role. Outside
                    // battle it leaves that role out of the hero team list instead.
                    case BattleSkillEvent.ETargetType.AllAllyExceptSelectTarget:
                    {
                        var allAlly = new List<BattleRole>();
                        if (BattleHelper.IsInBattle)
                        {
                            if (record.SourceRole.IsAlly && !beCharmed || !record.SourceRole.IsAlly && beCharmed)
                            {
                                for (var i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                                {
                                    if (BattleHelper.FightContent.Allies[i] != record.SourceRole)
                                    {
                                        allAlly.Add(BattleHelper.FightContent.Allies[i]);
                                    }
                                }
                            }
                            else
                            {
                                for (var i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                                {
                                    if (BattleHelper.FightContent.CurWaveEnemies[i] != record.SourceRole)
                                    {
                                        allAlly.Add(BattleHelper.FightContent.CurWaveEnemies[i]);
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (record.SourceRole.IsAlly)
                            {
                                var allHeroTeam = BattleHelper.GetHeroTeamRoleList();
                                for (var i = 0; i < allHeroTeam.Count; i++)
                                {
                                    if (allHeroTeam[i] != record.SourceRole)
                                    {
                                        allAlly.Add(allHeroTeam[i]);
                                    }
                                }
                            }
                        }

                        ret.AddRange(allAlly);
                        break;
                    }
                    // Takes the opposing team with the record's own role removed. It is empty
                    // outside battle.
                    case BattleSkillEvent.ETargetType.AllEnemyExceptSelectTarget:
                    {
                        var allEnemy = new List<BattleRole>();
                        if (BattleHelper.IsInBattle)
                        {
                            if (record.SourceRole.IsAlly && !beCharmed || !record.SourceRole.IsAlly && beCharmed)
                            {
                                for (var i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                                {
                                    if (BattleHelper.FightContent.CurWaveEnemies[i] != record.SourceRole)
                                    {
                                        allEnemy.Add(BattleHelper.FightContent.CurWaveEnemies[i]);
                                    }
                                }
                            }
                            else
                            {
                                for (var i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                                {
                                    if (BattleHelper.FightContent.Allies[i] != record.SourceRole)
                                    {
                                        allEnemy.Add(BattleHelper.FightContent.Allies[i]);
                                    }
                                }
                            }
                        }

                        ret.AddRange(allEnemy);
                        break;
                    }
                    // Returns the role held in GrabData when both GrabData and its Role are set;
                    // otherwise it returns nothing.
                    case BattleSkillEvent.ETargetType.GrabbedRole:
                    {
                        if (record.SourceRole.GrabData != null)
                        {
                            if (record.SourceRole.GrabData.Role != null)
                            {
                                ret.Add(record.SourceRole.GrabData.Role);
                            }
                        }

                        break;
                    }
                    // Makes one random pick from the same pool AllAlly would return, which still
                    // includes the record's own role. An empty pool adds nothing.
                    case BattleSkillEvent.ETargetType.RandomAlly:
                    {
                        var allTarget = new List<BattleRole>();
                        if (BattleHelper.IsInBattle)
                        {
                            if (record.SourceRole.IsAlly && !beCharmed || !record.SourceRole.IsAlly && beCharmed)
                            {
                                for (var i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                                {
                                    allTarget.Add(BattleHelper.FightContent.Allies[i]);
                                }
                            }
                            else
                            {
                                for (var i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                                {
                                    allTarget.Add(BattleHelper.FightContent.CurWaveEnemies[i]);
                                }
                            }
                        }
                        else
                        {
                            if (record.SourceRole.IsAlly)
                            {
                                allTarget.AddRange(BattleHelper.GetHeroTeamRoleList());
                            }
                        }

                        if (allTarget.Count > 0)
                        {
                            var randomIndex = BattleHelper.RandomRange(0, allTarget.Count);
                            ret.Add(allTarget[randomIndex]);
                        }

                        break;
                    }
                    // Makes one random pick from the opposing team. Nothing is added outside
                    // battle.
                    case BattleSkillEvent.ETargetType.RandomEnemy:
                    {
                        var allEnemy = new List<BattleRole>();
                        if (BattleHelper.IsInBattle)
                        {
                            if (record.SourceRole.IsAlly && !beCharmed || !record.SourceRole.IsAlly && beCharmed)
                            {
                                for (var i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                                {
                                    allEnemy.Add(BattleHelper.FightContent.CurWaveEnemies[i]);
                                }
                            }
                            else
                            {
                                for (var i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                                {
                                    allEnemy.Add(BattleHelper.FightContent.Allies[i]);
                                }
                            }
                        }

                        if (allEnemy.Count > 0)
                        {
                            var randomIndex = BattleHelper.RandomRange(0, allEnemy.Count);
                            ret.Add(allEnemy[randomIndex]);
                        }

                        break;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Builds one DiceResultData for each eligible role. The configured check supplies the id,
        /// value and name key, and a role's in-battle passive override can replace all three. The
        /// value is then scaled by CheckValueRatio and clamped. Roles that cannot act get no entry,
        /// so the returned list can be shorter than the role list.
        /// </summary>
        private List<DiceResultData> _GetDiceResultList(DiceCheckElementData checkData, List<BattleRole> role, bool isSkillCompareDice)
        {
            var ret = new List<DiceResultData>();
            if (checkData != null && role != null)
            {
                for (var i = 0; i < role.Count; i++)
                {
                    //角色被控制或者死亡则不参与投点
                    if (role[i].IsUnableAct)
                    {
                        // The one exception to skipping roles that cannot act: a dead role still
                        // rolls when EnableDeathCheck is on. A living role that cannot act is
                        // skipped whatever EnableDeathCheck says.
                        if (!role[i].IsDeath || !EnableDeathCheck)
                        {
                            var data = new DiceResultData();
                            data.Role = role[i];
                            data.CheckType = EDiceValueType.None;
                            continue;
                        }
                    }

                    var result = new DiceResultData();
                    result.Role = role[i];
                    result.CheckType = checkData.CheckType;
                    var checkValue = 0;
                    var checkId = 0;
                    var checkNameKey = new LocalizationKeyData();
                    // A CheckType outside these three cases keeps id 0, value 0 and a fresh name
                    // key, and that CheckType stays on the result.
                    switch (checkData.CheckType)
                    {
                        case EDiceValueType.Attr:
                        {
                            // The enum value is stored as CheckId so the out-of-battle path can
                            // cast it back to the enum that matches CheckType.
                            checkId = (int)checkData.Attr;
                            checkValue = BattleHelper.GetDiceCheckValue(role[i], GamePlayEvent.EExploreSkill.None, checkData.Attr, ERoleExtraAttribute.None, GamePlayEvent.EExploreSkill.None, isSkillCompareDice);
                            checkNameKey = BattleHelper.GetLocalizationKeyData(checkData.Attr, false);
                            // The Origin fields record the configured check and are left unchanged
                            // by the passive override below. After an override, CheckType and
                            // CheckId can therefore differ from the Origin field.
                            result.OriginAttr = checkData.Attr;
                            break;
                        }
                        case EDiceValueType.ExtraAttr:
                        {
                            checkId = (int)checkData.ExtraAttr;
                            checkValue = BattleHelper.GetDiceCheckValue(role[i], GamePlayEvent.EExploreSkill.None, EHeroAttribute.None, checkData.ExtraAttr, GamePlayEvent.EExploreSkill.None, isSkillCompareDice);
                            checkNameKey = BattleHelper.GetLocalizationKeyData(checkData.ExtraAttr);
                            result.OriginExtraAttr = checkData.ExtraAttr;
                            break;
                        }
                        case EDiceValueType.Skill:
                        {
                            checkId = (int)checkData.Skill;
                            checkValue = BattleHelper.GetDiceCheckValue(role[i], checkData.Skill, EHeroAttribute.None, ERoleExtraAttribute.None, GamePlayEvent.EExploreSkill.None, isSkillCompareDice);
                            checkNameKey = BattleHelper.GetLocalizationKeyData(checkData.Skill);

                            result.OriginSkill = checkData.Skill;
                            break;
                        }
                    }

                    ////临时数据来源被动技能
                    if (role[i].OverridePassiveCheckDataInBattle != null)
                    {
                        // Override priority is attribute, then skill, then extra attribute, and
                        // only the first one that is not None applies. It replaces id, value, name
                        // key and CheckType whatever the configured check was.
                        if (role[i].OverridePassiveCheckDataInBattle.Attr != EHeroAttribute.None)
                        {
                            var checkAttr = role[i].OverridePassiveCheckDataInBattle.Attr;
                            checkId = (int)checkAttr;
                            checkValue = BattleHelper.GetDiceCheckValue(role[i], GamePlayEvent.EExploreSkill.None, checkAttr, ERoleExtraAttribute.None, GamePlayEvent.EExploreSkill.None, isSkillCompareDice);
                            checkNameKey = BattleHelper.GetLocalizationKeyData(checkAttr, false);

                            //修改类型
                            result.CheckType = EDiceValueType.Attr;
                        }
                        else if (role[i].OverridePassiveCheckDataInBattle.Skill != GamePlayEvent.EExploreSkill.None)
                        {
                            var checkSkill = role[i].OverridePassiveCheckDataInBattle.Skill;
                            checkId = (int)checkSkill;
                            checkValue = BattleHelper.GetDiceCheckValue(role[i], checkSkill, EHeroAttribute.None, ERoleExtraAttribute.None, GamePlayEvent.EExploreSkill.None, isSkillCompareDice);
                            checkNameKey = BattleHelper.GetLocalizationKeyData(checkSkill);

                            //修改类型
                            result.CheckType = EDiceValueType.Skill;
                        }
                        else if (role[i].OverridePassiveCheckDataInBattle.ExtraAttr != ERoleExtraAttribute.None)
                        {
                            var checkExtraAttribute = role[i].OverridePassiveCheckDataInBattle.ExtraAttr;
                            checkId = (int)checkExtraAttribute;
                            checkValue = BattleHelper.GetDiceCheckValue(role[i], GamePlayEvent.EExploreSkill.None, EHeroAttribute.None, checkExtraAttribute, GamePlayEvent.EExploreSkill.None, isSkillCompareDice);
                            checkNameKey = BattleHelper.GetLocalizationKeyData(checkExtraAttribute);

                            //修改类型
                            result.CheckType = EDiceValueType.ExtraAttr;
                        }
                    }

                    result.CheckId = checkId;
                    result.CheckNameKey = checkNameKey;
                    result.IsSkillCompareDice = isSkillCompareDice;
                    // The int cast truncates the scaled value. Example: 45 with a ratio of 1.5
                    // gives 67.5, which is stored as 67. The clamp then keeps it inside the
                    // result's MinCheckValue..MaxCheckValue range.
                    checkValue = (int)(checkValue * checkData.CheckValueRatio);
                    result.CheckValue = result.CheckValue = UnityEngine.Mathf.Clamp(checkValue, result.MinCheckValue, result.MaxCheckValue);
                    ret.Add(result);
                }
            }

            return ret;
        }

        /// <summary>
        /// Rolls, shows, logs and resolves the record's dice, then runs the outcome options. In
        /// battle the flow depends on DiceCheckType. Outside battle, only a Normal check with a
        /// self dice rolls, through the dice panel. Without a record it does nothing.
        /// </summary>
        public async Task DiceShowAndTriggerEffectProcess(BattleRole sourceRole)
        {
            var record = _buffDiceCheckRecords.Find(o => o.SourceRole == sourceRole);
            if (record != null)
            {
                var diceType = DiceType;
                var diceCheckType = DiceCheckType;
                var resultCheckType = ResultCheckType;

                if (BattleHelper.IsInBattle)
                {
                    if (diceCheckType == EDiceCheckType.AllTogether)
                    {
                        // A self dice whose CheckType is None is left out of the roll. Target dice
                        // are added as they are, because _GetDiceResultList only produced dice for
                        // roles allowed to roll.
                        var allDice = new List<DiceResultData>();
                        if (record.SelfDice != null)
                        {
                            if (record.SelfDice.CheckType != EDiceValueType.None)
                            {
                                allDice.Add(record.SelfDice);
                            }
                        }

                        if (record.TargetDices != null)
                        {
                            allDice.AddRange(record.TargetDices);
                        }

                        // Rolls every dice in one call. The Result of each dice is read afterwards
                        // to resolve the check.
                        await BattleHelper.UpdateDiceResultData(allDice, EnableDeathCheck, false);
                        if (diceType == EDiceType.Normal)
                        {
                            await PrefabSingleton<UIBattlePanel>.Instance.PlayDiceAnim(record.SelfDice, record.TargetDices, EnableDeathCheck);
                        }
                        else
                        {
                            if (record.TargetDices != null)
                            {
                                // The flag passed to each compare animation is true only when
                                // there is exactly one target. The animations are started without
                                // awaiting, and one 1.8 second wait then covers all of them.
                                var check = record.TargetDices.Count == 1;
                                for (var i = 0; i < record.TargetDices.Count; i++)
                                {
                                    PrefabSingleton<UIBattlePanel>.Instance.PlayCompareDiceAnim(record.SelfDice, record.TargetDices[i], check);
                                }

                                await new WaitForSeconds(1.8f);
                            }
                        }

                        // The battle log line is written only while a LogRecorder exists and the
                        // panel is in ActionPerform mode. Otherwise the roll is resolved without a
                        // log line.
                        if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null && PrefabSingleton<UIBattlePanel>.Instance.ShowType == UIBattlePanel.EShowType.ActionPerform)
                        {
                            BattleHelper.FightContent.LogRecorder.SetBuffDiceLogData(diceType, record.SelfDice, record.TargetDices);
                            var str = BattleHelper.FightContent.LogRecorder.GetBuffLog(false);

                            await PrefabSingleton<UIBattlePanel>.Instance.ShowBattleLog(str);
                        }

                        record.SelfDice?.ClearDiceResultList();
                        record.TargetDices.ForEach(o => { o.ClearDiceResultList(); });

                        // Stays None unless a branch below sets it. A None outcome runs no
                        // options.
                        var result = EDiceResult.None;
                        if (resultCheckType == EDiceResultCheckType.All)
                        {
                            // This branch handles self-only checks, where TargetDices is null or
                            // an empty list.
                            if (record.SelfDice != null && record.SelfDice.CheckType != EDiceValueType.None && (record.TargetDices == null || record.TargetDices.Count == 0))
                            {
                                result = _GetCheckResult(record.SelfDice.Result, record.SelfDiceTargetResult);
                                await _ActionEffectProcess(sourceRole, result);
                            }
                            else
                            {
                                if (record.TargetDices != null)
                                {
                                    // For All, every eligible target must pass. Targets with no
                                    // role, or dead targets while EnableDeathCheck is off, are
                                    // skipped. With no eligible targets, all stays true and
                                    // Success runs. This branch only produces Success or Fail, so
                                    // the great option lists never run from it.
                                    var all = true;
                                    for (var i = 0; i < record.TargetDices.Count; i++)
                                    {
                                        if (record.TargetDices[i].Role != null)
                                        {
                                            if (!record.TargetDices[i].Role.IsDeath || EnableDeathCheck)
                                            {
                                                if (diceType == EDiceType.Normal)
                                                {
                                                    if (record.SelfDice != null && record.SelfDice.CheckType != EDiceValueType.None)
                                                    {
                                                        // Self and target are judged together by the
                                                        // four-argument _GetCheckResult. Any result whose
                                                        // level is below the level of Success fails the
                                                        // whole group at once.
                                                        if (BattleHelper.GetLevel(_GetCheckResult(record.SelfDice.Result, record.SelfDiceTargetResult, record.TargetDices[i].Result, record.TargetDiceTargetResult)) < BattleHelper.GetLevel(EDiceResult.Success))
                                                        {
                                                            all = false;
                                                            break;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (BattleHelper.GetLevel(_GetCheckResult(record.TargetDices[i].Result, record.TargetDiceTargetResult)) < BattleHelper.GetLevel(EDiceResult.Success))
                                                        {
                                                            all = false;
                                                            break;
                                                        }
                                                    }
                                                }
                                                else if (diceType == EDiceType.CompareDice)
                                                {
                                                    // Compare mode needs the self result to rank
                                                    // strictly above each target's. A tie, or a missing
                                                    // self dice, fails the group.
                                                    if (record.SelfDice == null || BattleHelper.GetLevel(record.SelfDice.Result) <= BattleHelper.GetLevel(record.TargetDices[i].Result))
                                                    {
                                                        all = false;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    if (all)
                                    {
                                        result = EDiceResult.Success;
                                    }
                                    else
                                    {
                                        result = EDiceResult.Fail;
                                    }

                                    await _ActionEffectProcess(sourceRole, result);
                                }
                            }
                        }
                        else if (resultCheckType == EDiceResultCheckType.Any)
                        {
                            if (record.SelfDice != null && record.SelfDice.CheckType != EDiceValueType.None && (record.TargetDices == null || record.TargetDices.Count == 0))
                            {
                                result = _GetCheckResult(record.SelfDice.Result, record.SelfDiceTargetResult);
                                await _ActionEffectProcess(sourceRole, result);
                            }
                            else
                            {
                                if (record.TargetDices != null)
                                {
                                    // For Any, each eligible target produces its own outcome. With
                                    // three eligible targets the option lists can run three times,
                                    // mixing success and failure lists.
                                    for (var i = 0; i < record.TargetDices.Count; i++)
                                    {
                                        if (record.TargetDices[i].Role != null)
                                        {
                                            if (!record.TargetDices[i].Role.IsDeath || EnableDeathCheck)
                                            {
                                                if (diceType == EDiceType.Normal)
                                                {
                                                    if (record.TargetDices[i].Role != null)
                                                    {
                                                        // In Normal mode a dead target is skipped here even
                                                        // when EnableDeathCheck let it through the check
                                                        // above.
                                                        if (!record.TargetDices[i].Role.IsDeath)
                                                        {
                                                            if (record.SelfDice != null && record.SelfDice.CheckType != EDiceValueType.None)
                                                            {
                                                                result = _GetCheckResult(record.SelfDice.Result, record.SelfDiceTargetResult, record.TargetDices[i].Result, record.TargetDiceTargetResult);
                                                                await _ActionEffectProcess(sourceRole, result);
                                                            }
                                                            else
                                                            {
                                                                result = _GetCheckResult(record.TargetDices[i].Result, record.TargetDiceTargetResult);
                                                                await _ActionEffectProcess(sourceRole, result);
                                                            }
                                                        }
                                                    }
                                                }
                                                else if (diceType == EDiceType.CompareDice)
                                                {
                                                    // Compare mode resolves each target on its own:
                                                    // Success when self ranks strictly higher, otherwise
                                                    // Fail. A missing self dice always gives Fail.
                                                    if (record.SelfDice != null && BattleHelper.GetLevel(record.SelfDice.Result) > BattleHelper.GetLevel(record.TargetDices[i].Result))
                                                    {
                                                        await _ActionEffectProcess(sourceRole, EDiceResult.Success);
                                                    }
                                                    else
                                                    {
                                                        await _ActionEffectProcess(sourceRole, EDiceResult.Fail);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (diceCheckType == EDiceCheckType.OneByOne)
                    {
                        //一一投点;
                        if (record.TargetDices != null && record.TargetDices.Count > 0)
                        {
                            // Each target is rolled, animated, logged and resolved before the next
                            // one. The outcome options from one target therefore finish before the
                            // next target rolls.
                            for (var i = 0; i < record.TargetDices.Count; i++)
                            {
                                //角色被控制或者死亡则不参与投点
                                if (record.TargetDices[i].Role != null)
                                {
                                    if (!record.TargetDices[i].Role.IsDeath || EnableDeathCheck)
                                    {
                                        var act = record.TargetDices[i];
                                        if (diceType == EDiceType.Normal)
                                        {
                                            var allTargetDices = new List<DiceResultData>();
                                            if (record.SelfDice != null)
                                            {
                                                if (record.SelfDice.CheckType != EDiceValueType.None)
                                                {
                                                    allTargetDices.Add(record.SelfDice);
                                                }
                                            }

                                            allTargetDices.Add(act);

                                            // The self dice, when usable, is passed to
                                            // UpdateDiceResultData again for every target, paired
                                            // each time with only that target's dice.
                                            await BattleHelper.UpdateDiceResultData(allTargetDices, false, EnableDeathCheck);
                                            await PrefabSingleton<UIBattlePanel>.Instance.PlayDiceAnim(record.SelfDice, new List<DiceResultData>() {act}, EnableDeathCheck);
                                            if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null && PrefabSingleton<UIBattlePanel>.Instance.ShowType == UIBattlePanel.EShowType.ActionPerform)
                                            {
                                                BattleHelper.FightContent.LogRecorder.SetBuffDiceLogData(diceType, record.SelfDice, new List<DiceResultData>() {act});
                                                var str = BattleHelper.FightContent.LogRecorder.GetBuffLog(false);
                                                await PrefabSingleton<UIBattlePanel>.Instance.ShowBattleLog(str);
                                            }

                                            record.SelfDice?.ClearDiceResultList();
                                            act.ClearDiceResultList();

                                            // With a usable self dice, the pair is judged by the
                                            // four-argument _GetCheckResult. Otherwise the target
                                            // alone is judged against TargetDiceTargetResult.
                                            if (record.SelfDice != null && record.SelfDice.CheckType != EDiceValueType.None)
                                            {
                                                var tempResult = _GetCheckResult(record.SelfDice.Result, record.SelfDiceTargetResult, act.Result, record.TargetDiceTargetResult);
                                                await _ActionEffectProcess(sourceRole, tempResult);
                                            }
                                            else
                                            {
                                                var tempResult = _GetCheckResult(act.Result, record.TargetDiceTargetResult);
                                                await _ActionEffectProcess(sourceRole, tempResult);
                                            }
                                        }
                                        else if (diceType == EDiceType.CompareDice)
                                        {
                                            // Compare mode without a usable self dice skips this
                                            // target entirely and runs no options for it.
                                            if (record.SelfDice != null)
                                            {
                                                if (record.SelfDice.CheckType != EDiceValueType.None)
                                                {
                                                    await BattleHelper.UpdateDiceResultData(new List<DiceResultData>() {record.SelfDice, act}, EnableDeathCheck, false);
                                                    await PrefabSingleton<UIBattlePanel>.Instance.PlayCompareDiceAnim(record.SelfDice, act, true);
                                                    if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null && PrefabSingleton<UIBattlePanel>.Instance.ShowType == UIBattlePanel.EShowType.ActionPerform)
                                                    {
                                                        BattleHelper.FightContent.LogRecorder.SetBuffDiceLogData(diceType, record.SelfDice, new List<DiceResultData>() {act});
                                                        var str = BattleHelper.FightContent.LogRecorder.GetBuffLog(false);
                                                        await PrefabSingleton<UIBattlePanel>.Instance.ShowBattleLog(str);
                                                    }

                                                    record.SelfDice.ClearDiceResultList();
                                                    act.ClearDiceResultList();

                                                    // Ties go to Fail, because self must rank strictly
                                                    // above the target.
                                                    if (BattleHelper.GetLevel(record.SelfDice.Result) > BattleHelper.GetLevel(act.Result))
                                                    {
                                                        await _ActionEffectProcess(sourceRole, EDiceResult.Success);
                                                    }
                                                    else
                                                    {
                                                        await _ActionEffectProcess(sourceRole, EDiceResult.Fail);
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
                            //自投自用
                            if (record.SelfDice != null)
                            {
                                // With no target dice, only the self dice is rolled and judged
                                // against SelfDiceTargetResult. A self dice of type None runs
                                // nothing.
                                if (record.SelfDice.CheckType != EDiceValueType.None)
                                {
                                    await BattleHelper.UpdateDiceResultData(new List<DiceResultData>() {record.SelfDice}, false, EnableDeathCheck);
                                    await PrefabSingleton<UIBattlePanel>.Instance.PlayDiceAnim(record.SelfDice, EnableDeathCheck);
                                    if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null && PrefabSingleton<UIBattlePanel>.Instance.ShowType == UIBattlePanel.EShowType.ActionPerform)
                                    {
                                        BattleHelper.FightContent.LogRecorder.SetBuffDiceLogData(diceType, record.SelfDice, null);
                                        var str = BattleHelper.FightContent.LogRecorder.GetBuffLog(false);
                                        await PrefabSingleton<UIBattlePanel>.Instance.ShowBattleLog(str);
                                    }

                                    record.SelfDice.ClearDiceResultList();
                                    var finalCheckResult = _GetCheckResult(record.SelfDice.Result, record.SelfDiceTargetResult);
                                    await _ActionEffectProcess(sourceRole, finalCheckResult);
                                }
                            }
                        }
                    }
                    else
                    {
                        //自投自用
                        if (record.TargetDices != null && record.TargetDices.Count > 0)
                        {
                            // Any DiceCheckType other than AllTogether and OneByOne follows this
                            // per-target flow, the same as OneByOne.
                            for (var i = 0; i < record.TargetDices.Count; i++)
                            {
                                if (record.TargetDices[i].Role != null)
                                {
                                    if (!record.TargetDices[i].Role.IsDeath || EnableDeathCheck)
                                    {
                                        var act = record.TargetDices[i];
                                        if (diceType == EDiceType.Normal)
                                        {
                                            var allTargetDices = new List<DiceResultData>();
                                            if (record.SelfDice != null)
                                            {
                                                if (record.SelfDice.CheckType != EDiceValueType.None)
                                                {
                                                    allTargetDices.Add(record.SelfDice);
                                                }
                                            }

                                            allTargetDices.Add(act);

                                            await BattleHelper.UpdateDiceResultData(allTargetDices, false, EnableDeathCheck);
                                            await PrefabSingleton<UIBattlePanel>.Instance.PlayDiceAnim(record.SelfDice, new List<DiceResultData>() {act}, EnableDeathCheck);
                                            if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null && PrefabSingleton<UIBattlePanel>.Instance.ShowType == UIBattlePanel.EShowType.ActionPerform)
                                            {
                                                BattleHelper.FightContent.LogRecorder.SetBuffDiceLogData(diceType, record.SelfDice, new List<DiceResultData>() {act});
                                                var str = BattleHelper.FightContent.LogRecorder.GetBuffLog(false);
                                                await PrefabSingleton<UIBattlePanel>.Instance.ShowBattleLog(str);
                                            }

                                            record.SelfDice?.ClearDiceResultList();
                                            act.ClearDiceResultList();

                                            if (record.SelfDice != null && record.SelfDice.CheckType != EDiceValueType.None)
                                            {
                                                var tempResult = _GetCheckResult(record.SelfDice.Result, record.SelfDiceTargetResult, act.Result, record.TargetDiceTargetResult);
                                                await _ActionEffectProcess(sourceRole, tempResult);
                                            }
                                            else
                                            {
                                                var tempResult = _GetCheckResult(act.Result, record.TargetDiceTargetResult);
                                                await _ActionEffectProcess(sourceRole, tempResult);
                                            }
                                        }
                                        else if (diceType == EDiceType.CompareDice)
                                        {
                                            if (record.SelfDice != null)
                                            {
                                                if (record.SelfDice.CheckType != EDiceValueType.None)
                                                {
                                                    await BattleHelper.UpdateDiceResultData(new List<DiceResultData>() {record.SelfDice, act}, EnableDeathCheck, false);
                                                    await PrefabSingleton<UIBattlePanel>.Instance.PlayCompareDiceAnim(record.SelfDice, act, true);
                                                    if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null && PrefabSingleton<UIBattlePanel>.Instance.ShowType == UIBattlePanel.EShowType.ActionPerform)
                                                    {
                                                        BattleHelper.FightContent.LogRecorder.SetBuffDiceLogData(diceType, record.SelfDice, new List<DiceResultData>() {act});
                                                        var str = BattleHelper.FightContent.LogRecorder.GetBuffLog(false);
                                                        await PrefabSingleton<UIBattlePanel>.Instance.ShowBattleLog(str);
                                                    }

                                                    record.SelfDice.ClearDiceResultList();
                                                    act.ClearDiceResultList();

                                                    if (BattleHelper.GetLevel(record.SelfDice.Result) > BattleHelper.GetLevel(act.Result))
                                                    {
                                                        await _ActionEffectProcess(sourceRole, EDiceResult.Success);
                                                    }
                                                    else
                                                    {
                                                        await _ActionEffectProcess(sourceRole, EDiceResult.Fail);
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
                            // This is the same self-only fallback as in the OneByOne branch: it
                            // rolls the self dice alone and judges it against
                            // SelfDiceTargetResult.
                            if (record.SelfDice != null)
                            {
                                if (record.SelfDice.CheckType != EDiceValueType.None)
                                {
                                    await BattleHelper.UpdateDiceResultData(new List<DiceResultData>() {record.SelfDice}, false, EnableDeathCheck);
                                    await PrefabSingleton<UIBattlePanel>.Instance.PlayDiceAnim(record.SelfDice, EnableDeathCheck);
                                    if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null && PrefabSingleton<UIBattlePanel>.Instance.ShowType == UIBattlePanel.EShowType.ActionPerform)
                                    {
                                        BattleHelper.FightContent.LogRecorder.SetBuffDiceLogData(diceType, record.SelfDice, null);
                                        var str = BattleHelper.FightContent.LogRecorder.GetBuffLog(false);
                                        await PrefabSingleton<UIBattlePanel>.Instance.ShowBattleLog(str);
                                    }

                                    record.SelfDice.ClearDiceResultList();
                                    var finalCheckResult = _GetCheckResult(record.SelfDice.Result, record.SelfDiceTargetResult);
                                    await _ActionEffectProcess(sourceRole, finalCheckResult);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Outside battle, the dice panel works from CheckDiceData built from the self
                    // dice alone. Target dice are never rolled on this path.
                    CheckDiceData diceData = null;
                    if (record.SelfDice != null)
                    {
                        var attrType = EHeroAttribute.None;
                        var skillType = GamePlayEvent.EExploreSkill.None;
                        var extraAttrType = ERoleExtraAttribute.None;
                        switch (record.SelfDice.CheckType)
                        {
                            case EDiceValueType.Attr:
                            {
                                // CheckId is cast back to the enum that matches CheckType. Any
                                // other CheckType leaves all three as None.
                                attrType = (EHeroAttribute)record.SelfDice.CheckId;
                                break;
                            }
                            case EDiceValueType.Skill:
                            {
                                skillType = (GamePlayEvent.EExploreSkill)record.SelfDice.CheckId;
                                break;
                            }
                            case EDiceValueType.ExtraAttr:
                            {
                                extraAttrType = (ERoleExtraAttribute)record.SelfDice.CheckId;
                                break;
                            }
                        }

                        // The dice data is built for the record's role, while Source is set to the
                        // self dice's own role. The two differ when the self TargetType picks
                        // another role.
                        diceData = BattleHelper.GetDiceData(record.SourceRole, skillType, attrType, extraAttrType, diceType == EDiceType.CompareDice);
                        diceData.Source = record.SelfDice.Role;
                        diceData.TypeName = record.SelfDice.CheckNameKey.GetValue();
                    }

                    // Only Normal checks roll here. A CompareDice check, or a missing self dice,
                    // runs no options outside battle.
                    if (diceType == EDiceType.Normal)
                    {
                        if (record.SelfDice != null)
                        {
                            await PrefabSingleton<UIDicePanel>.Instance.Roll(EDiceShowType.None, diceData, true);
                            // The outcome is the dice panel's CurrentResult used as it is, with no
                            // _GetCheckResult step against a required result.
                            await _ActionEffectProcess(sourceRole, PrefabSingleton<UIDicePanel>.Instance.CurrentResult);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Judges one roll against a required result. When the requirement ranks at or above
        /// Success, reaching it gives Success, and falling short returns the roll itself unchanged.
        /// When the requirement ranks at or below Fail, the test is inverted: rolling at or below
        /// it counts as Success and above it as Fail. A requirement ranked strictly between those
        /// two yields None.
        /// </summary>
        private EDiceResult _GetCheckResult(EDiceResult curResult, EDiceResult targetResult)
        {
            var result = EDiceResult.None;
            if (BattleHelper.GetLevel(targetResult) >= BattleHelper.GetLevel(EDiceResult.Success))
            {
                if (BattleHelper.GetLevel(curResult) >= BattleHelper.GetLevel(targetResult))
                {
                    result = EDiceResult.Success;
                    // Example: with Success required and a GreatSuccess rolled, if GreatSuccess
                    // ranks at or above Success the roll reaches the requirement and is upgraded
                    // to GreatSuccess. With GreatSuccess required, a GreatSuccess roll stays plain
                    // Success.
                    if (targetResult != EDiceResult.GreatSuccess && curResult == EDiceResult.GreatSuccess)
                    {
                        result = EDiceResult.GreatSuccess; //大成功替换普通成功;
                    }
                }
                else
                {
                    result = curResult;
                }
            }
            else if (BattleHelper.GetLevel(targetResult) <= BattleHelper.GetLevel(EDiceResult.Fail))
            {
                if (BattleHelper.GetLevel(curResult) <= BattleHelper.GetLevel(targetResult))
                {
                    result = EDiceResult.Success;
                }
                else
                {
                    result = EDiceResult.Fail;
                }
            }

            return result;
        }

        /// <summary>
        /// Judges a self roll and a target roll together. The pair of requirements Success for self
        /// and Fail for target makes an opposed roll. Every other pair judges each side alone
        /// against its own requirement and needs both to succeed.
        /// </summary>
        private EDiceResult _GetCheckResult(EDiceResult selfResult, EDiceResult selfTargetResult, EDiceResult targetResult, EDiceResult targetTargetResult)
        {
            var result = EDiceResult.None;
            if (selfTargetResult == EDiceResult.Success && targetTargetResult == EDiceResult.Fail)
            {
                // Self must rank strictly above the target; equal levels fall through to Fail.
                if (BattleHelper.GetLevel(selfResult) > BattleHelper.GetLevel(targetResult))
                {
                    result = EDiceResult.Success;
                    if (selfResult == EDiceResult.GreatSuccess)
                    {
                        result = EDiceResult.GreatSuccess; //大成功替换普通成功;
                    }
                }
                else
                {
                    result = EDiceResult.Fail;
                    // A loss becomes GreatFail only when self rolled GreatFail and the target did
                    // not. If both rolled GreatFail, the result stays plain Fail.
                    if (selfResult == EDiceResult.GreatFail && targetResult != EDiceResult.GreatFail)
                    {
                        result = EDiceResult.GreatFail; //大失败替换普通失败;
                    }
                }
            }
            else
            {
                // Each side goes through the two-argument overload, so inverted requirements keep
                // their inverted meaning here. Any side that comes back None, Fail or GreatFail
                // makes the pair fail.
                var selfCheckResult = _GetCheckResult(selfResult, selfTargetResult);
                var targetCheckResult = _GetCheckResult(targetResult, targetTargetResult);
                //这里不需要判断大成功;
                if (BattleHelper.GetLevel(selfCheckResult) >= BattleHelper.GetLevel(EDiceResult.Success) && BattleHelper.GetLevel(targetCheckResult) >= BattleHelper.GetLevel(EDiceResult.Success))
                {
                    result = EDiceResult.Success;
                }
                else
                {
                    result = EDiceResult.Fail;
                }
            }

            return result;
        }

        /// <summary>
        /// Maps an outcome to its option list and awaits each option's OnAction in list order. Each
        /// call gets the record's Buff, sourceRole and no extra arguments. GreatSuccess and
        /// GreatFail fall back to the plain lists when their own list is empty. None, or any other
        /// value, runs nothing.
        /// </summary>
        private async Task _ActionEffectProcess(BattleRole sourceRole, EDiceResult result)
        {
            var record = _buffDiceCheckRecords.Find(o => o.SourceRole == sourceRole);
            if (record != null) //模拟状态也要执行这个操作;
            {
                switch (result)
                {
                    case EDiceResult.Success:
                    {
                        // Count is read here without a null check, so each list has to be non-null
                        // at this point; the field initializers create empty lists.
                        if (SuccessOptions.Count > 0)
                        {
                            for (var i = 0; i < SuccessOptions.Count; i++)
                            {
                                await SuccessOptions[i].OnAction(record.Buff, sourceRole, null);
                            }
                        }

                        break;
                    }
                    case EDiceResult.GreatSuccess:
                    {
                        if (GreatSuccessOptions.Count > 0)
                        {
                            for (var i = 0; i < GreatSuccessOptions.Count; i++)
                            {
                                await GreatSuccessOptions[i].OnAction(record.Buff, sourceRole, null);
                            }
                        }
                        else if (SuccessOptions.Count > 0)
                        {
                            for (var i = 0; i < SuccessOptions.Count; i++)
                            {
                                await SuccessOptions[i].OnAction(record.Buff, sourceRole, null);
                            }
                        }

                        break;
                    }
                    case EDiceResult.Fail:
                    {
                        if (FailOptions.Count > 0)
                        {
                            for (var i = 0; i < FailOptions.Count; i++)
                            {
                                await FailOptions[i].OnAction(record.Buff, sourceRole, null);
                            }
                        }

                        break;
                    }
                    case EDiceResult.GreatFail:
                    {
                        if (GreatFailOptions.Count > 0)
                        {
                            for (var i = 0; i < GreatFailOptions.Count; i++)
                            {
                                await GreatFailOptions[i].OnAction(record.Buff, sourceRole, null);
                            }
                        }
                        else if (FailOptions.Count > 0)
                        {
                            for (var i = 0; i < FailOptions.Count; i++)
                            {
                                await FailOptions[i].OnAction(record.Buff, sourceRole, null);
                            }
                        }

                        break;
                    }
                }
            }
        }
    }
}
