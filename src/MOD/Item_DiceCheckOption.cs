/*
 * Runs a dice check when an item option fires, then runs one of four configured option lists
 * depending on the outcome. Run stores a per-source record in _diceRecords, and DiceCheckProcess
 * fills it through _UpdateDiceData, which picks roles with _GetDiceCheckTargets and builds dice
 * with _GetDiceResultList. DiceShowAndTriggerEffectProcess then rolls, animates and logs the dice
 * in battle, or opens the dice panel outside battle, and resolves outcomes with the two
 * _GetCheckResult overloads. _ActionEffectProcess maps each outcome to an option list, and Run
 * removes the record once the whole chain has finished, so every helper only finds data while a
 * Run call is in progress.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Game;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;
using Sirenix.Serialization;

namespace MOD
{
    //骰子检定
    [LabelText("骰子检定")]
    public class Item_DiceCheckOption : ItemBaseOption
    {
        //骰子配置
        [LabelText("骰子配置")]
        public DiceCheckConfigData DiceConfig = new DiceCheckConfigData();

        //检定成功行为
        [LabelText("检定成功行为")]
        public List<ItemBaseOption> SuccessOptions = new List<ItemBaseOption>();

        //检定大成功行为
        [LabelText("检定大成功行为")]
        public List<ItemBaseOption> GreatSuccessOptions = new List<ItemBaseOption>();

        //检定失败行为
        [LabelText("检定失败行为")]
        public List<ItemBaseOption> FailOptions = new List<ItemBaseOption>();

        //检定大失败行为
        [LabelText("检定大失败行为")]
        public List<ItemBaseOption> GreatFailOptions = new List<ItemBaseOption>();

        /// <summary>
        /// Normal judges dice against their configured required results; CompareDice judges by
        /// comparing the self dice level against each target's level, and also marks the target
        /// dice as compare dice when they are built.
        /// </summary>
        [LabelText("骰子类型")]
        public EDiceType DiceType;

        /// <summary>
        /// AllTogether rolls, animates and logs every dice at once before judging; any other value
        /// handles each living target with its own roll, animation, log and judgement.
        /// </summary>
        [LabelText("投点检测类型")]
        public EDiceCheckType DiceCheckType;

        /// <summary>
        /// Read only on the in-battle AllTogether path: All yields a single Success or Fail for the
        /// whole check, while Any runs the option lists once per living target with that target's
        /// own outcome.
        /// </summary>
        [LabelText("投点结果类型")]
        public EDiceResultCheckType ResultCheckType;

        /// <summary>
        /// Holds one temporary record per source role for the length of one Run call; every helper
        /// looks its record up by source role, so calls for different sources keep separate dice
        /// state. Marked ES3NonSerializable so it is left out of saves.
        /// </summary>
        [ES3NonSerializable]
        private List<ItemDiceRecordData> _diceRecords = new List<ItemDiceRecordData>();

        /// <summary>
        /// Entry point for the option. Returns at once when either role is null, so no record is
        /// made and no option list runs.
        /// </summary>
        public override async Task Run(MOD_Dynamic_Item item, BattleRole source, BattleRole target, MOD_Dynamic_Item sourceItem = null)
        {
            if(source == null || target == null)
            {
                return;
            }

            // A record already held for this source is reused rather than duplicated, and its item
            // and target are overwritten with this call's values.
            ItemDiceRecordData data = _diceRecords.Find(o => o.SourceRole == source);
            if(data == null)
            {
                // A new record starts with its dice fields unset; DiceCheckProcess fills them
                // before anything reads them.
                data = new ItemDiceRecordData();
                data.SourceRole = source;
                _diceRecords.Add(data);
            }
            data.Item = item;
            data.Target = target;

            // Everything below reads the record through the source role, so the record must be in
            // the list before this await and stay there until it completes.
            await DiceCheckProcess(source);

            // Removing the record after the await ends this source's check; later lookups for the
            // same source find nothing until Run is called again.
            _diceRecords.Remove(data);
        }

        /// <summary>
        /// Resets the record's dice fields, builds fresh dice, resolves and acts on them, then
        /// clears the dice. Does nothing when no record exists for sourceRole, which is the case
        /// whenever no Run call for that source is in progress.
        /// </summary>
        public async Task DiceCheckProcess(BattleRole sourceRole)
        {
            ItemDiceRecordData data = _diceRecords.Find(o => o.SourceRole == sourceRole);

            if(data != null)
            {
                // The reset matters because a record can be reused for the same source; without
                // it, dice from an earlier check could be read again and new target dice would be
                // appended to old ones.
                data.SelfDice = null;
                // A fresh empty list is needed because _UpdateDiceData appends to it with AddRange
                // rather than assigning it.
                data.TargetDices = new List<DiceResultData>();
                data.SelfDiceTargetResult = EDiceResult.None;
                data.TargetDiceTargetResult = EDiceResult.None;

                await _UpdateDiceData(sourceRole);

                await DiceShowAndTriggerEffectProcess(sourceRole);

                // Clear is called only after both the build and the show steps have finished,
                // since the show step reads Result and other fields from these dice.
                if(data.SelfDice != null)
                {
                    data.SelfDice.Clear();
                }

                if(data.TargetDices != null && data.TargetDices.Count > 0)
                {
                    // Each target dice is cleared individually; the list itself stays in the
                    // record until the next reset.
                    data.TargetDices.ForEach(o => o.Clear());
                }
            }
        }

        /// <summary>
        /// Builds the self dice and the target dice from DiceConfig. When DiceConfig is null both
        /// parts stay null, so the record keeps no self dice, an empty target list and None as both
        /// required results, and the show step finds nothing to roll.
        /// </summary>
        private async Task _UpdateDiceData(BattleRole sourceRole)
        {
            ItemDiceRecordData itemData = _diceRecords.Find(o => o.SourceRole == sourceRole);

            if (itemData != null)
            {
                DiceCheckData checkData = new DiceCheckData();

                if (DiceConfig != null)
                {
                    checkData.SelfData = DiceConfig.SelfDiceData;
                    checkData.TargetData = DiceConfig.TargetDiceData;
                }

                // The compare flag is only passed when building the target dice; the self dice are
                // always built with false.
                checkData.IsCompareDice = DiceType == EDiceType.CompareDice;

                if (checkData.SelfData != null)
                {
                    DiceCheckElementData data = checkData.SelfData;

                    // The configured target type decides who rolls the self dice; for example Self
                    // gives the source role and SelectTarget gives the record's target.
                    List<BattleRole> checkRole = _GetDiceCheckTargets(sourceRole, data.TargetType);

                    List<DiceResultData> resultList = _GetDiceResultList(data, checkRole, false);

                    if (resultList != null && resultList.Count > 0)
                    {
                        //投骰角色只会有一个
                        itemData.SelfDice = resultList[0];
                    }

                    // The required result is stored whenever SelfData exists, even when no self
                    // dice was built.
                    itemData.SelfDiceTargetResult = data.TargetResult;
                }

                if (checkData.TargetData != null)
                {
                    DiceCheckElementData data = checkData.TargetData;

                    List<BattleRole> checkRole = _GetDiceCheckTargets(sourceRole, data.TargetType);

                    // Every role returned for the target side gets its own dice, except roles that
                    // cannot act, which are left out; with AllEnemy, for instance, each enemy that
                    // can act adds one dice.
                    List<DiceResultData> resultList = _GetDiceResultList(data, checkRole, checkData.IsCompareDice);

                    // Appends to the list that DiceCheckProcess reset just before this call.
                    itemData.TargetDices.AddRange(resultList);

                    itemData.TargetDiceTargetResult = data.TargetResult;
                }
            }
        }

        /// <summary>
        /// Returns the roles chosen by type relative to the record's source. In battle the source's
        /// own side is the Allies list when the source is an ally and not charmed, or an enemy that
        /// is charmed; otherwise its own side is the current wave's enemies, and the other list is
        /// the opposing side. Returns an empty list when no record exists or the type has no case
        /// below.
        /// </summary>
        private List<BattleRole> _GetDiceCheckTargets(BattleRole sourceRole, BattleSkillEvent.ETargetType type)
        {
            List<BattleRole> resultRole = new List<BattleRole>();
            ItemDiceRecordData data = _diceRecords.Find(o => o.SourceRole == sourceRole);

            if (data != null)
            {
                // Charm swaps sides: a charmed ally treats CurWaveEnemies as its own side and
                // Allies as the opposing side, and a charmed enemy does the reverse.
                bool isCharmed = data.SourceRole.HaveRoleTag(ERoleTag.BeCharmed);

                switch (type)
                {
                    case BattleSkillEvent.ETargetType.Self:
                        {
                            resultRole.Add(data.SourceRole);
                        }
                        break;
                    case BattleSkillEvent.ETargetType.SelectTarget:
                    case BattleSkillEvent.ETargetType.CurDiceTarget:
                        {
                            // Both target types yield the record's target, which Run set from its
                            // target argument.
                            resultRole.Add(data.Target);
                        }
                        break;
                    case BattleSkillEvent.ETargetType.AllAlly:
                        {
                            if (BattleHelper.IsInBattle)
                            {
                                if ((data.SourceRole.IsAlly && !isCharmed) || (!data.SourceRole.IsAlly && isCharmed))
                                {
                                    for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                                    {
                                        resultRole.Add(BattleHelper.FightContent.Allies[i]);
                                    }
                                }
                                else
                                {
                                    for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                                    {
                                        resultRole.Add(BattleHelper.FightContent.CurWaveEnemies[i]);
                                    }
                                }
                            }
                            else if (data.SourceRole.IsAlly)
                            {
                                // Outside battle only an ally source gets a list, the hero team; a
                                // non-ally source outside battle gets no roles.
                                resultRole.AddRange(BattleHelper.GetHeroTeamRoleList());
                            }
                        }
                        break;
                    // Opposing-side case; it has no out-of-battle branch, so outside battle it
                    // returns an empty list.
                    case BattleSkillEvent.ETargetType.AllEnemy:
                        {
                            if (BattleHelper.IsInBattle)
                            {
                                if ((data.SourceRole.IsAlly && !isCharmed) || (!data.SourceRole.IsAlly && isCharmed))
                                {
                                    for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                                    {
                                        resultRole.Add(BattleHelper.FightContent.CurWaveEnemies[i]);
                                    }
                                }
                                else
                                {
                                    for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                                    {
                                        resultRole.Add(BattleHelper.FightContent.Allies[i]);
                                    }
                                }
                            }
                        }
                        break;
                    // Picks one role at random from the opposing side after removing the record's
                    // target, so it never returns the selected target; with one enemy that is also
                    // the target, roleList is empty and nothing is returned.
                    case BattleSkillEvent.ETargetType.RandomEnemyExceptSelectTarget:
                        {
                            List<BattleRole> roleList = new List<BattleRole>();

                            if (BattleHelper.IsInBattle)
                            {
                                if ((data.SourceRole.IsAlly && !isCharmed) || (!data.SourceRole.IsAlly && isCharmed))
                                {
                                    for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                                    {
                                        if (BattleHelper.FightContent.CurWaveEnemies[i] != data.Target)
                                        {
                                            roleList.Add(BattleHelper.FightContent.CurWaveEnemies[i]);
                                        }
                                    }
                                }
                                else
                                {
                                    for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                                    {
                                        if (BattleHelper.FightContent.Allies[i] != data.Target)
                                        {
                                            roleList.Add(BattleHelper.FightContent.Allies[i]);
                                        }
                                    }
                                }
                            }

                            // The random index is only taken when at least one role remains, so
                            // RandomRange is never called with an empty candidate list.
                            if (roleList.Count > 0)
                            {
                                int index = BattleHelper.RandomRange(0, roleList.Count);
                                resultRole.Add(roleList[index]);
                            }
                        }
                        break;
                    // Every member of the source's own side except the record's target; outside
                    // battle an ally source uses the hero team with the same exclusion.
                    case BattleSkillEvent.ETargetType.AllAllyExceptSelectTarget:
                        {
                            List<BattleRole> roleList = new List<BattleRole>();

                            if (BattleHelper.IsInBattle)
                            {
                                if ((data.SourceRole.IsAlly && !isCharmed) || (!data.SourceRole.IsAlly && isCharmed))
                                {
                                    for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                                    {
                                        if (BattleHelper.FightContent.Allies[i] != data.Target)
                                        {
                                            roleList.Add(BattleHelper.FightContent.Allies[i]);
                                        }
                                    }
                                }
                                else
                                {
                                    for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                                    {
                                        if (BattleHelper.FightContent.CurWaveEnemies[i] != data.Target)
                                        {
                                            roleList.Add(BattleHelper.FightContent.CurWaveEnemies[i]);
                                        }
                                    }
                                }
                            }
                            else if (data.SourceRole.IsAlly)
                            {
                                List<BattleRole> allyRoleList = BattleHelper.GetHeroTeamRoleList();
                                for (int i = 0; i < allyRoleList.Count; i++)
                                {
                                    if (allyRoleList[i] != data.Target)
                                    {
                                        roleList.Add(allyRoleList[i]);
                                    }
                                }
                            }
                            // The filtered list is returned whole rather than sampled, so every
                            // remaining role rolls.
                            resultRole.AddRange(roleList);
                        }
                        break;
                    // Every member of the opposing side except the record's target; empty outside
                    // battle.
                    case BattleSkillEvent.ETargetType.AllEnemyExceptSelectTarget:
                        {
                            List<BattleRole> roleList = new List<BattleRole>();

                            if (BattleHelper.IsInBattle)
                            {
                                if ((data.SourceRole.IsAlly && !isCharmed) || (!data.SourceRole.IsAlly && isCharmed))
                                {
                                    for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                                    {
                                        if (BattleHelper.FightContent.CurWaveEnemies[i] != data.Target)
                                        {
                                            roleList.Add(BattleHelper.FightContent.CurWaveEnemies[i]);
                                        }
                                    }
                                }
                                else
                                {
                                    for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                                    {
                                        if (BattleHelper.FightContent.Allies[i] != data.Target)
                                        {
                                            roleList.Add(BattleHelper.FightContent.Allies[i]);
                                        }
                                    }
                                }
                            }
                            resultRole.AddRange(roleList);
                        }
                        break;
                    // Yields the role held in the source's grab data, or nothing when the source
                    // holds no grab data or it names no role.
                    case BattleSkillEvent.ETargetType.GrabbedRole:
                        {
                            if (data.SourceRole.GrabData != null && data.SourceRole.GrabData.Role != null)
                            {
                                resultRole.Add(data.SourceRole.GrabData.Role);
                            }
                        }
                        break;
                    // One random member of the source's own side, chosen from the hero team
                    // outside battle when the source is an ally.
                    case BattleSkillEvent.ETargetType.RandomAlly:
                        {
                            List<BattleRole> roleList = new List<BattleRole>();

                            if (BattleHelper.IsInBattle)
                            {
                                if ((data.SourceRole.IsAlly && !isCharmed) || (!data.SourceRole.IsAlly && isCharmed))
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
                            else if (data.SourceRole.IsAlly)
                            {
                                roleList.AddRange(BattleHelper.GetHeroTeamRoleList());
                            }

                            if (roleList.Count > 0)
                            {
                                int index = BattleHelper.RandomRange(0, roleList.Count);
                                resultRole.Add(roleList[index]);
                            }
                        }
                        break;
                    // One random member of the opposing side; outside battle the candidate list
                    // stays empty and no role is returned.
                    case BattleSkillEvent.ETargetType.RandomEnemy:
                        {
                            List<BattleRole> roleList = new List<BattleRole>();

                            if (BattleHelper.IsInBattle)
                            {
                                if ((data.SourceRole.IsAlly && !isCharmed) || (!data.SourceRole.IsAlly && isCharmed))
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

                            if (roleList.Count > 0)
                            {
                                int index = BattleHelper.RandomRange(0, roleList.Count);
                                resultRole.Add(roleList[index]);
                            }
                        }
                        break;
                }
            }
            return resultRole;
        }

        /// <summary>
        /// Builds one dice for each role that can act, choosing the checked value from
        /// checkData.CheckType and scaling it by CheckValueRatio. Returns an empty list when
        /// checkData or role is null. isSkillCompareDice is passed on to every value lookup and
        /// stored on each dice.
        /// </summary>
        private List<DiceResultData> _GetDiceResultList(DiceCheckElementData checkData, List<BattleRole> role, bool isSkillCompareDice)
        {
            List<DiceResultData> result = new List<DiceResultData>();

            if (checkData != null && role != null)
            {
                for (int i = 0; i < role.Count; i++)
                {
                    // A role that cannot act gets no entry in the result, so it rolls no dice and
                    // is not judged later.
                    if (role[i].IsUnableAct)
                    {
                        DiceResultData data = new DiceResultData();
                        data.Role = role[i];
                        data.CheckType = EDiceValueType.None;
                    }
                    else
                    {
                        DiceResultData dataItem = new DiceResultData();
                        dataItem.Role = role[i];
                        dataItem.CheckType = checkData.CheckType;

                        // When CheckType matches none of the three cases and no override applies,
                        // id and dataValue stay 0 and the name key stays empty, so the dice is
                        // still added with a check value built from 0.
                        int dataValue = 0;
                        int id = 0;
                        LocalizationKeyData nameKeyData = new LocalizationKeyData();
                        switch (checkData.CheckType)
                        {
                            case EDiceValueType.Attr:
                                {
                                    id = (int)checkData.Attr;
                                    dataValue = BattleHelper.GetDiceCheckValue(role[i], GamePlayEvent.EExploreSkill.None, checkData.Attr, ERoleExtraAttribute.None, GamePlayEvent.EExploreSkill.None, isSkillCompareDice);
                                    nameKeyData = BattleHelper.GetLocalizationKeyData(checkData.Attr);
                                    // OriginAttr, and OriginExtraAttr and OriginSkill below, keep
                                    // the configured check even if an override later changes
                                    // CheckType, CheckId and the value.
                                    dataItem.OriginAttr = checkData.Attr;
                                }
                                break;
                            case EDiceValueType.ExtraAttr:
                                {
                                    id = (int)checkData.ExtraAttr;
                                    dataValue = BattleHelper.GetDiceCheckValue(role[i], GamePlayEvent.EExploreSkill.None, EHeroAttribute.None, checkData.ExtraAttr, GamePlayEvent.EExploreSkill.None, isSkillCompareDice);
                                    nameKeyData = BattleHelper.GetLocalizationKeyData(checkData.ExtraAttr);
                                    dataItem.OriginExtraAttr = checkData.ExtraAttr;
                                }
                                break;
                            case EDiceValueType.Skill:
                                {
                                    id = (int)checkData.Skill;
                                    dataValue = BattleHelper.GetDiceCheckValue(role[i], checkData.Skill, EHeroAttribute.None, ERoleExtraAttribute.None, GamePlayEvent.EExploreSkill.None, isSkillCompareDice);
                                    nameKeyData = BattleHelper.GetLocalizationKeyData(checkData.Skill);
                                    dataItem.OriginSkill = checkData.Skill;
                                }
                                break;
                        }

                        //判定失败，转换为其他检定标签
                        if (role[i].OverridePassiveCheckDataInBattle != null)
                        {
                            // Override order is Attr, then Skill, then ExtraAttr: the first
                            // nonzero field replaces the configured check and later fields are
                            // ignored. For example, an override with both Attr and Skill set uses
                            // only Attr.
                            if (role[i].OverridePassiveCheckDataInBattle.Attr != 0)
                            {
                                EHeroAttribute type = role[i].OverridePassiveCheckDataInBattle.Attr;
                                id = (int)type;
                                dataValue = BattleHelper.GetDiceCheckValue(role[i], GamePlayEvent.EExploreSkill.None, type, ERoleExtraAttribute.None, GamePlayEvent.EExploreSkill.None, isSkillCompareDice);
                                nameKeyData = BattleHelper.GetLocalizationKeyData(type);

                                // CheckType is rewritten to match the override so the
                                // out-of-battle branch can turn CheckId back into the right enum.
                                dataItem.CheckType = EDiceValueType.Attr;
                            }
                            else if (role[i].OverridePassiveCheckDataInBattle.Skill != 0)
                            {
                                GamePlayEvent.EExploreSkill type = role[i].OverridePassiveCheckDataInBattle.Skill;
                                id = (int)type;
                                dataValue = BattleHelper.GetDiceCheckValue(role[i], type, EHeroAttribute.None, ERoleExtraAttribute.None, GamePlayEvent.EExploreSkill.None, isSkillCompareDice);
                                nameKeyData = BattleHelper.GetLocalizationKeyData(type);

                                dataItem.CheckType = EDiceValueType.Skill;
                            }
                            else if (role[i].OverridePassiveCheckDataInBattle.ExtraAttr != 0)
                            {
                                ERoleExtraAttribute type = role[i].OverridePassiveCheckDataInBattle.ExtraAttr;
                                id = (int)type;
                                dataValue = BattleHelper.GetDiceCheckValue(role[i], GamePlayEvent.EExploreSkill.None, EHeroAttribute.None, type, GamePlayEvent.EExploreSkill.None, isSkillCompareDice);
                                nameKeyData = BattleHelper.GetLocalizationKeyData(type);

                                dataItem.CheckType = EDiceValueType.ExtraAttr;
                            }
                        }

                        // CheckId holds the numeric enum value of whichever check was finally
                        // used; DiceShowAndTriggerEffectProcess casts it back according to
                        // CheckType.
                        dataItem.CheckId = id;
                        dataItem.CheckNameKey = nameKeyData;
                        dataItem.IsSkillCompareDice = isSkillCompareDice;
                        // The value is the looked-up number times the ratio, truncated by the int
                        // cast and then kept within the dice's own MinCheckValue and
                        // MaxCheckValue. For example, a value of 7 with a ratio of 0.5 gives 3.5,
                        // cast to 3, which is then clamped.
                        dataItem.CheckValue = dataItem.CheckValue = Mathf.Clamp((int)(dataValue * checkData.CheckValueRatio), dataItem.MinCheckValue, dataItem.MaxCheckValue);
                        result.Add(dataItem);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Rolls and presents the record's dice and resolves outcomes into option lists. In battle
        /// it follows DiceCheckType and ResultCheckType; outside battle it hands the self dice's
        /// check to the dice panel. Does nothing when sourceRole has no record.
        /// </summary>
        public async Task DiceShowAndTriggerEffectProcess(BattleRole sourceRole)
        {
            ItemDiceRecordData data = _diceRecords.Find(o => o.SourceRole == sourceRole);

            if (data != null)
            {
                EDiceType type = DiceType;
                EDiceCheckType checkType = DiceCheckType;
                EDiceResultCheckType resultType = ResultCheckType;

                //战斗中
                if (BattleHelper.IsInBattle)
                {
                    // All dice are gathered so a single update call, one animation and one log
                    // cover them; judging happens only after the log has been shown.
                    if(checkType == EDiceCheckType.AllTogether)
                    {
                        //骰子信息
                        List<DiceResultData> countDatas = new List<DiceResultData>();
                        //自己的骰子信息
                        if (data.SelfDice != null && data.SelfDice.CheckType != EDiceValueType.None)
                        {
                            // The self dice is only included when it has a check type; a dice with
                            // None is left out of the roll.
                            countDatas.Add(data.SelfDice);
                        }
                        //目标的骰子信息
                        if (data.TargetDices != null)
                        {
                            countDatas.AddRange(data.TargetDices);
                        }
                        // The Result values compared below are read after this update, so it must
                        // come before any judgement.
                        await BattleHelper.UpdateDiceResultData(countDatas, false, false);

                        //常规投骰子
                        if (type == EDiceType.Normal)
                        {
                            await PrefabSingleton<UIBattlePanel>.Instance.PlayDiceAnim(data.SelfDice, data.TargetDices);
                        }
                        else
                        {
                            if(data.TargetDices != null)
                            {
                                // The flag passed to each compare animation is true only when
                                // there is exactly one target dice.
                                bool lastSkillTarget = data.TargetDices.Count == 1;

                                for (int i = 0; i < data.TargetDices.Count; i++)
                                {
                                    // These calls are not awaited, so all compare animations start
                                    // together; the fixed 1.8 second wait below holds the flow
                                    // until they have had time to play.
                                    PrefabSingleton<UIBattlePanel>.Instance.PlayCompareDiceAnim(data.SelfDice, data.TargetDices[i], lastSkillTarget);
                                }

                                await new WaitForSeconds(1.8f);
                            }
                        }

                        // The battle log is only shown when a log recorder exists and the battle
                        // panel is in its ActionPerform show mode; otherwise judging follows
                        // straight after the animation.
                        if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null && PrefabSingleton<UIBattlePanel>.Instance.ShowType == UIBattlePanel.EShowType.ActionPerform)
                        {
                            // The recorder is given the dice type and every dice so GetBuffLog can
                            // return the text for this roll.
                            BattleHelper.FightContent.LogRecorder.SetBuffDiceLogData(type, data.SelfDice, data.TargetDices);
                            string log = BattleHelper.FightContent.LogRecorder.GetBuffLog(false);

                            await PrefabSingleton<UIBattlePanel>.Instance.ShowBattleLog(log);
                        }

                        //清除动画数据
                        data.SelfDice?.ClearDiceResultList();
                        data.TargetDices.ForEach(o => o.ClearDiceResultList());

                        // Stays None if no branch below assigns it; a None outcome matches no case
                        // in _ActionEffectProcess, so no options would run.
                        EDiceResult result = EDiceResult.None;

                        // All mode: a self dice with no targets is judged alone; otherwise the
                        // targets are judged together and the outcome is only ever Success or
                        // Fail, never a great outcome.
                        if (resultType == EDiceResultCheckType.All)
                        {
                            //仅丢骰子，判定成败
                            if (data.SelfDice != null && data.SelfDice.CheckType != EDiceValueType.None && (data.TargetDices == null || data.TargetDices.Count == 0))
                            {
                                result = _GetCheckResult(data.SelfDice.Result, data.SelfDiceTargetResult);

                                await _ActionEffectProcess(sourceRole, result);
                            }
                            //最大检定
                            else if (data.TargetDices != null)
                            {
                                // Starts as passing, so only a failing living target can turn the
                                // combined outcome into Fail.
                                bool isSuccess = true;
                                for (int i = 0; i < data.TargetDices.Count; i++)
                                {
                                    // Targets with no role or a dead role are skipped, so they
                                    // neither pass nor fail the combined check.
                                    if (data.TargetDices[i].Role != null && !data.TargetDices[i].Role.IsDeath)
                                    {
                                        if (type == EDiceType.Normal)
                                        {
                                            if (data.SelfDice != null && data.SelfDice.CheckType != EDiceValueType.None)
                                            {
                                                // With a self dice, each target is judged by the
                                                // four-value overload; anything below Success level
                                                // stops the loop and fails the whole check.
                                                if (BattleHelper.GetLevel(_GetCheckResult(data.SelfDice.Result, data.SelfDiceTargetResult, data.TargetDices[i].Result, data.TargetDiceTargetResult)) >= BattleHelper.GetLevel(EDiceResult.Success))
                                                {
                                                    continue;
                                                }
                                                else
                                                {
                                                    isSuccess = false;
                                                    break;
                                                }
                                            }
                                            else
                                            {
                                                // Without a usable self dice, each target's own roll
                                                // is judged against the target required result.
                                                if (BattleHelper.GetLevel(_GetCheckResult(data.TargetDices[i].Result, data.TargetDiceTargetResult)) >= BattleHelper.GetLevel(EDiceResult.Success))
                                                {
                                                    continue;
                                                }
                                                else
                                                {
                                                    isSuccess = false;
                                                    break;
                                                }
                                            }
                                        }
                                        else if (type == EDiceType.CompareDice)
                                        {
                                            // CompareDice in All mode needs the self level to be
                                            // strictly higher than every living target; a tie or a
                                            // missing self dice fails. For example, self and
                                            // target both at Success level gives Fail.
                                            if (data.SelfDice == null || BattleHelper.GetLevel(data.SelfDice.Result) <= BattleHelper.GetLevel(data.TargetDices[i].Result))
                                            {
                                                isSuccess = false;
                                                break;
                                            }
                                        }
                                    }
                                }

                                if (isSuccess)
                                {
                                    result = EDiceResult.Success;
                                }
                                else
                                {
                                    result = EDiceResult.Fail;
                                }

                                // The option list runs once for the combined outcome, even when
                                // several targets were checked.
                                await _ActionEffectProcess(sourceRole, result);
                            }
                        }
                        else if (resultType == EDiceResultCheckType.Any)
                        {
                            //仅丢骰子，判定成败
                            if (data.SelfDice != null && data.SelfDice.CheckType != EDiceValueType.None && (data.TargetDices == null || data.TargetDices.Count == 0))
                            {
                                result = _GetCheckResult(data.SelfDice.Result, data.SelfDiceTargetResult);

                                await _ActionEffectProcess(sourceRole, result);
                            }
                            //最大检定
                            else if (data.TargetDices != null)
                            {
                                // Any mode runs _ActionEffectProcess once per living target, in
                                // list order, each with that target's own outcome; three living
                                // targets can therefore run option lists three times. Every run
                                // still passes the record's single target to the options.
                                for (int i = 0; i < data.TargetDices.Count; i++)
                                {
                                    if (data.TargetDices[i].Role != null && !data.TargetDices[i].Role.IsDeath)
                                    {
                                        if (type == EDiceType.Normal)
                                        {
                                            if (data.TargetDices[i].Role != null && !data.TargetDices[i].Role.IsDeath)
                                            {
                                                if (data.SelfDice != null && data.SelfDice.CheckType != EDiceValueType.None)
                                                {
                                                    // Here the four-value overload's outcome is used
                                                    // directly, so Success, GreatSuccess, Fail or
                                                    // GreatFail can each reach _ActionEffectProcess.
                                                    result = _GetCheckResult(data.SelfDice.Result, data.SelfDiceTargetResult, data.TargetDices[i].Result, data.TargetDiceTargetResult);
                                                    await _ActionEffectProcess(sourceRole, result);
                                                }
                                                else
                                                {
                                                    result = _GetCheckResult(data.TargetDices[i].Result, data.TargetDiceTargetResult);
                                                    await _ActionEffectProcess(sourceRole, result);
                                                }
                                            }
                                        }
                                        else if (type == EDiceType.CompareDice)
                                        {
                                            // A strictly higher self level wins; a tie or a
                                            // missing self dice gives Fail for that target.
                                            if(data.SelfDice != null && BattleHelper.GetLevel(data.SelfDice.Result) > BattleHelper.GetLevel(data.TargetDices[i].Result))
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
                    else
                    {
                        //逐个目标检定
                        if (data.TargetDices != null && data.TargetDices.Count > 0)
                        {
                            // Per-target mode: each living target gets its own roll update,
                            // animation, log and judgement before the next target starts.
                            for (int i = 0; i < data.TargetDices.Count; i++)
                            {
                                if (data.TargetDices[i].Role == null || data.TargetDices[i].Role.IsDeath)
                                {
                                    continue;
                                }

                                // Kept in a local so the single-dice lists built below all refer
                                // to this one target.
                                DiceResultData targetDice = data.TargetDices[i];

                                if (type == EDiceType.Normal)
                                {
                                    List<DiceResultData> countDatas = new List<DiceResultData>();
                                    if (data.SelfDice != null && data.SelfDice.CheckType != EDiceValueType.None)
                                    {
                                        countDatas.Add(data.SelfDice);
                                    }
                                    countDatas.Add(targetDice);
                                    await BattleHelper.UpdateDiceResultData(countDatas, false, false);

                                    // Only this one target's dice is animated against the self
                                    // dice, so each pass shows a single pairing.
                                    await PrefabSingleton<UIBattlePanel>.Instance.PlayDiceAnim(data.SelfDice, new List<DiceResultData>() { targetDice }, false);

                                    if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null && PrefabSingleton<UIBattlePanel>.Instance.ShowType == UIBattlePanel.EShowType.ActionPerform)
                                    {
                                        BattleHelper.FightContent.LogRecorder.SetBuffDiceLogData(type, data.SelfDice, new List<DiceResultData>() { targetDice });
                                        string log = BattleHelper.FightContent.LogRecorder.GetBuffLog(false);

                                        await PrefabSingleton<UIBattlePanel>.Instance.ShowBattleLog(log);
                                    }

                                    data.SelfDice?.ClearDiceResultList();
                                    targetDice.ClearDiceResultList();

                                    if (data.SelfDice != null && data.SelfDice.CheckType != EDiceValueType.None)
                                    {
                                        EDiceResult result = _GetCheckResult(data.SelfDice.Result, data.SelfDiceTargetResult, targetDice.Result, data.TargetDiceTargetResult);
                                        await _ActionEffectProcess(sourceRole, result);
                                    }
                                    else
                                    {
                                        EDiceResult result = _GetCheckResult(targetDice.Result, data.TargetDiceTargetResult);
                                        await _ActionEffectProcess(sourceRole, result);
                                    }
                                }
                                else if (type == EDiceType.CompareDice && data.SelfDice != null && data.SelfDice.CheckType != EDiceValueType.None)
                                {
                                    // A compare pass needs a self dice with a check type; without
                                    // one, the target is skipped entirely with no roll and no
                                    // option run. Both dice are updated together before the
                                    // comparison.
                                    await BattleHelper.UpdateDiceResultData(new List<DiceResultData>() { data.SelfDice, targetDice }, false, false);

                                    await PrefabSingleton<UIBattlePanel>.Instance.PlayCompareDiceAnim(data.SelfDice, targetDice, true);

                                    if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null && PrefabSingleton<UIBattlePanel>.Instance.ShowType == UIBattlePanel.EShowType.ActionPerform)
                                    {
                                        BattleHelper.FightContent.LogRecorder.SetBuffDiceLogData(type, data.SelfDice, new List<DiceResultData>() { targetDice });
                                        string log = BattleHelper.FightContent.LogRecorder.GetBuffLog(false);

                                        await PrefabSingleton<UIBattlePanel>.Instance.ShowBattleLog(log);
                                    }

                                    data.SelfDice.ClearDiceResultList();
                                    targetDice.ClearDiceResultList();

                                    // A strictly higher self level gives Success and anything else
                                    // gives Fail; great outcomes never arise from a compare.
                                    if (BattleHelper.GetLevel(data.SelfDice.Result) > BattleHelper.GetLevel(targetDice.Result))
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
                        //仅丢骰子，判定成败
                        else if (data.SelfDice != null && data.SelfDice.CheckType != EDiceValueType.None)
                        {
                            // Reached only when there are no target dice; the self dice is rolled
                            // alone and judged against its required result.
                            await BattleHelper.UpdateDiceResultData(new List<DiceResultData>() { data.SelfDice }, false, false);

                            await PrefabSingleton<UIBattlePanel>.Instance.PlayDiceAnim(data.SelfDice, false);

                            if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null && PrefabSingleton<UIBattlePanel>.Instance.ShowType == UIBattlePanel.EShowType.ActionPerform)
                            {
                                BattleHelper.FightContent.LogRecorder.SetBuffDiceLogData(type, data.SelfDice, null);
                                string log = BattleHelper.FightContent.LogRecorder.GetBuffLog(false);

                                await PrefabSingleton<UIBattlePanel>.Instance.ShowBattleLog(log);
                            }

                            data.SelfDice.ClearDiceResultList();

                            // Uses the two-value overload, so the outcome can be Success,
                            // GreatSuccess, the rolled result itself, or None, depending on the
                            // required result.
                            EDiceResult result = _GetCheckResult(data.SelfDice.Result, data.SelfDiceTargetResult);
                            await _ActionEffectProcess(sourceRole, result);
                        }
                    }
                }
                else
                {
                    // Outside battle the record's target rolls through the dice panel, with the
                    // self dice's check turned back into the matching enum.
                    CheckDiceData targetDiceData = null;
                    if (data.SelfDice != null)
                    {
                        EHeroAttribute heroAttr = EHeroAttribute.None;
                        GamePlayEvent.EExploreSkill skill = GamePlayEvent.EExploreSkill.None;
                        ERoleExtraAttribute roleAttr = ERoleExtraAttribute.None;

                        // CheckId was stored as the enum's integer value, so casting by CheckType
                        // restores the check; a None type leaves all three enums at None.
                        switch (data.SelfDice.CheckType)
                        {
                            case EDiceValueType.Attr:
                                {
                                    heroAttr = (EHeroAttribute)data.SelfDice.CheckId;
                                }
                                break;
                            case EDiceValueType.Skill:
                                {
                                    skill = (GamePlayEvent.EExploreSkill)data.SelfDice.CheckId;
                                }
                                break;
                            case EDiceValueType.ExtraAttr:
                                {
                                    roleAttr = (ERoleExtraAttribute)data.SelfDice.CheckId;
                                }
                                break;
                        }

                        // Builds the panel's dice data for the record's target, asking for compare
                        // mode when DiceType is CompareDice; the source and display name come from
                        // the self dice.
                        targetDiceData = BattleHelper.GetDiceData(data.Target, skill, heroAttr, roleAttr, type == EDiceType.CompareDice);
                        targetDiceData.Source = data.SelfDice.Role;
                        // TypeName is the localized name of the self dice's check, read from the
                        // key stored when the dice was built.
                        targetDiceData.TypeName = data.SelfDice.CheckNameKey.GetValue();

                    }

                    //常规投骰子
                    if (type == EDiceType.Normal)
                    {
                        // Outside battle only Normal with a self dice rolls; in every other case
                        // no panel is shown and no option list runs.
                        if (data.SelfDice != null)
                        {
                            await PrefabSingleton<UIDicePanel>.Instance.Roll(EDiceShowType.None, targetDiceData, true);

                            // The outcome comes straight from the panel's CurrentResult after the
                            // roll finishes, so no _GetCheckResult call is made here.
                            await _ActionEffectProcess(sourceRole, PrefabSingleton<UIDicePanel>.Instance.CurrentResult);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Judges one result against a required result through BattleHelper.GetLevel. A requirement
        /// at or above Success level passes when the result reaches it; a requirement at or below
        /// Fail level passes when the result is at or below it. A requirement in neither range
        /// yields None.
        /// </summary>
        private EDiceResult _GetCheckResult(EDiceResult curResult, EDiceResult targetResult)
        {
            EDiceResult result = EDiceResult.None;

            //大成功、成功、普通都算，其他的(失败、大失败)都不算
            if (BattleHelper.GetLevel(targetResult) >= BattleHelper.GetLevel(EDiceResult.Success))
            {
                //大于等于
                if (BattleHelper.GetLevel(curResult) >= BattleHelper.GetLevel(targetResult))
                {
                    // Meeting a requirement gives Success; for example, Success required and
                    // Success rolled gives Success.
                    result = EDiceResult.Success;

                    //如果自己骰子为大成功，为大成功
                    if (targetResult != EDiceResult.GreatSuccess && curResult == EDiceResult.GreatSuccess)
                    {
                        // A rolled GreatSuccess is kept as GreatSuccess when the requirement was
                        // something other than GreatSuccess, so it can reach GreatSuccessOptions.
                        result = EDiceResult.GreatSuccess;
                    }
                }
                else
                {
                    // Falling short passes the rolled result through unchanged, so a rolled Fail
                    // or GreatFail keeps its own value for _ActionEffectProcess.
                    result = curResult;
                }
            }
            //反过来，目标要小于或等于失败
            else if (BattleHelper.GetLevel(targetResult) <= BattleHelper.GetLevel(EDiceResult.Fail))
            {
                // For a Fail-type requirement the roll must be no higher; for example, Fail
                // required and Fail rolled gives Success, and the outcome here is only ever
                // Success or Fail.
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
        /// Judges a self roll and a target roll together, each with its own required result.
        /// </summary>
        private EDiceResult _GetCheckResult(EDiceResult selfResult, EDiceResult selfTargetResult, EDiceResult targetResult, EDiceResult targetTargetResult)
        {
            // When the self must succeed and the target must fail, the raw levels are compared
            // head to head; any other pairing requires both sides to pass their own single checks.
            EDiceResult finalResult = EDiceResult.None;

            //成功+失败的情况下，比较差值
            if (selfTargetResult == EDiceResult.Success && targetTargetResult == EDiceResult.Fail)
            {
                //自己大
                if (BattleHelper.GetLevel(selfResult) > BattleHelper.GetLevel(targetResult))
                {
                    // Self strictly higher gives Success, raised to GreatSuccess when the self
                    // rolled GreatSuccess.
                    finalResult = EDiceResult.Success;

                    if (selfResult == EDiceResult.GreatSuccess)
                    {
                        finalResult = EDiceResult.GreatSuccess;
                    }
                }
                //目标大
                else
                {
                    // A tie also lands here, so the self side needs a strictly higher level to
                    // win.
                    finalResult = EDiceResult.Fail;

                    if (selfResult == EDiceResult.GreatFail && targetResult != EDiceResult.GreatFail)
                    {
                        // The self's GreatFail is kept only when the target did not also roll
                        // GreatFail; two GreatFails give plain Fail.
                        finalResult = EDiceResult.GreatFail;
                    }
                }
            }
            else
            {
                // For example, a self that must reach Success and rolls Success passes, but if the
                // target's own check yields Fail or None the pairing is Fail.
                EDiceResult mySelfLevel = _GetCheckResult(selfResult, selfTargetResult);

                EDiceResult targetMySelfLevel = _GetCheckResult(targetResult, targetTargetResult);

                // Both sides pass only if each single check reaches Success level.
                if (BattleHelper.GetLevel(mySelfLevel) >= BattleHelper.GetLevel(EDiceResult.Success) && BattleHelper.GetLevel(targetMySelfLevel) >= BattleHelper.GetLevel(EDiceResult.Success))
                {
                    // Only plain Success comes out of this branch; great outcomes from the single
                    // checks are not carried through.
                    finalResult = EDiceResult.Success;
                }
                else
                {
                    finalResult = EDiceResult.Fail;
                }
            }
            return finalResult;
        }
  
        /// <summary>
        /// Runs the option list for one outcome, awaiting each option's Enter in order with the
        /// record's item, the source role and a list holding the record's target. Does nothing when
        /// no record exists or the outcome is None.
        /// </summary>
        private async Task _ActionEffectProcess(BattleRole sourceRole, EDiceResult result)
        {
            ItemDiceRecordData itemData = _diceRecords.Find(o => o.SourceRole == sourceRole);

            if (itemData != null)
            {
                switch (result)
                {
                    case EDiceResult.Success:
                        {
                            if (SuccessOptions.Count > 0)
                            {
                                for (int i = 0; i < SuccessOptions.Count; i++)
                                {
                                    // The same null argument is passed for every option in every
                                    // list.
                                    await SuccessOptions[i].Enter(itemData.Item, null, sourceRole, new List<BattleRole>() { itemData.Target });
                                }
                            }
                        }
                        break;
                    case EDiceResult.GreatSuccess:
                        {
                            // An empty GreatSuccessOptions list falls back to SuccessOptions, so a
                            // great success with no great-success options behaves like a plain
                            // success.
                            if (GreatSuccessOptions.Count > 0)
                            {
                                for (int i = 0; i < GreatSuccessOptions.Count; i++)
                                {
                                    await GreatSuccessOptions[i].Enter(itemData.Item, null, sourceRole, new List<BattleRole>() { itemData.Target });
                                }
                            }
                            else if (SuccessOptions.Count > 0)
                            {
                                for (int i = 0; i < SuccessOptions.Count; i++)
                                {
                                    await SuccessOptions[i].Enter(itemData.Item, null, sourceRole, new List<BattleRole>() { itemData.Target });
                                }
                            }
                        }
                        break;
                    case EDiceResult.Fail:
                        {
                            // A plain Fail has no fallback; with FailOptions empty, nothing runs.
                            if (FailOptions.Count > 0)
                            {
                                for (int i = 0; i < FailOptions.Count; i++)
                                {
                                    await FailOptions[i].Enter(itemData.Item, null, sourceRole, new List<BattleRole>() { itemData.Target });
                                }
                            }
                        }
                        break;
                    case EDiceResult.GreatFail:
                        {
                            // An empty GreatFailOptions list falls back to FailOptions in the same
                            // way.
                            if (GreatFailOptions.Count > 0)
                            {
                                for (int i = 0; i < GreatFailOptions.Count; i++)
                                {
                                    await GreatFailOptions[i].Enter(itemData.Item, null, sourceRole, new List<BattleRole>() { itemData.Target });
                                }
                            }
                            else if (FailOptions.Count > 0)
                            {
                                for (int i = 0; i < FailOptions.Count; i++)
                                {
                                    await FailOptions[i].Enter(itemData.Item, null, sourceRole, new List<BattleRole>() { itemData.Target });
                                }
                            }
                        }
                        break;
                }
            }
        }

        //骰子检测临时数据
        [ES3NonSerializable]
        public class ItemDiceRecordData : ItemTmpRecordBaseData
        {
            /// <summary>
            /// The item passed to Run; handed to every option's Enter.
            /// </summary>
            public MOD_Dynamic_Item Item;
            /// <summary>
            /// The role passed as Run's target; used for SelectTarget-style lookups, exclusions,
            /// the out-of-battle roll and the options' target list.
            /// </summary>
            public BattleRole Target;
            /// <summary>
            /// Dice rolled for the self side; null when there is no self data or no role that can
            /// act.
            /// </summary>
            public DiceResultData SelfDice;
            /// <summary>
            /// Dice for the target side in role order; replaced with a new empty list at the start
            /// of each check.
            /// </summary>
            public List<DiceResultData> TargetDices;

            /// <summary>
            /// Required result for the self dice, taken from the configured self data.
            /// </summary>
            public EDiceResult SelfDiceTargetResult;
            /// <summary>
            /// Required result shared by all target dice.
            /// </summary>
            public EDiceResult TargetDiceTargetResult;
        }
    }
}
