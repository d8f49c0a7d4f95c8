/*
 * Base type for battle skill option steps. Run and OnClear are empty async hooks that subclasses
 * may override, and GetTargets turns a target type into a list of battle roles. GetTargets reads
 * the acting role, its chosen targets, its dice-check targets and the skill or magic
 * target-selection settings from BattleActiveBehaviorData. It reads the live rosters from the
 * static BattleHelper. Sides are relative: a role is on the ally side when it is an ally and not
 * charmed, or an enemy and charmed. Charm therefore swaps which roster counts as allies and which
 * as enemies.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Game;
using MOD;
using UnityEngine;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine.UI;

namespace BattleSkillEvent
{
    public class BattleSkillBaseOption : MOD_ES3Data
    {
        /// <summary>
        /// The body is empty, and an async method with no await returns an already completed task.
        /// Callers can therefore await any option the same way.
        /// </summary>
        public virtual async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
        }

        /// <summary>
        /// Also returns a completed task unless a subclass overrides it.
        /// </summary>
        public virtual async Task OnClear(BattleActiveBehaviorData data)
        {
        }

        /// <summary>
        /// Returns a new list on every call. The list is empty when data or data.Self is null, when
        /// the type has no case, or when nothing qualifies. Dead roles are left out unless the
        /// target-selection settings allow them or isClear is true. A param carrying Target-sourced
        /// data overrides every type except Self.
        /// </summary>
        public List<BattleRole> GetTargets(BattleActiveBehaviorData data, ETargetType type,
            ParamTransmitionData param = null, bool isClear = false)
        {
            var result = new List<BattleRole>();
            if (data == null || data.Self == null)
            {
                return result;
            }

            //目标筛选类型是否为选敌
            var isTargetSelectEnemy = data.TargetSelectType == ETargetSelect.Enemy_All ||
                                      data.TargetSelectType == ETargetSelect.Enemy_Random ||
                                      data.TargetSelectType == ETargetSelect.Enemy_Single;
            // Skill settings take priority. Magic settings are read only when the skill has no
            // valid target-selection data, and only then is isMagic set, which later turns on the
            // MagicImmu exclusion. With neither present, dead roles are excluded and isMagic stays
            // false.
            var canChooseDeathRole = false;
            var isMagic = false;
            if (data.BattleSkillData != null && data.BattleSkillData.CurValidTargetSelectData != null)
            {
                canChooseDeathRole = data.BattleSkillData.CurValidTargetSelectData.CanChooseDeathRole;
            }
            else if (data.MagicData != null && data.MagicData.CurValidTargetSelectData != null)
            {
                canChooseDeathRole = data.MagicData.CurValidTargetSelectData.CanChooseDeathRole;
                isMagic = true;
            }

            // isClear overrides the settings, so every branch below also keeps dead roles.
            if (isClear)
            {
                canChooseDeathRole = true;
            }

            //是否魅惑
            var isCharm = data.Self.HaveRoleTag(ERoleTag.BeCharmed);
            // A Target-sourced param skips the switch entirely. Its ParamData is read as a
            // List<BattleRole> and returned as it is, with no death, charm, selectability or
            // immunity checks. Self ignores param and still returns data.Self.
            if (type != ETargetType.Self && param != null && param.ParamData != null && param.SourceType == ParamTransmitionData.EDataSourceType.Target)
            {
                var roles = param.ParamData as List<BattleRole>;
                result.AddRange(roles);
                return result;
            }
            switch (type)
            {
                case ETargetType.Self:
                    if (!data.Self.IsDeath || canChooseDeathRole)
                    {
                        result.Add(data.Self);
                    }

                    break;
                // A living target is skipped in two cases: under single-enemy selection when
                // CheckCanBeSelectedAsTarget rejects it for Self, or for magic aimed at enemies
                // when it has MagicImmu. A dead target skips both checks and is kept only when
                // canChooseDeathRole is true. Example: magic with Enemy_All and targets [A alive,
                // B alive with MagicImmu, C dead], with dead roles not allowed, gives [A].
                case ETargetType.SelectTarget:
                    if (data.Targets != null)
                    {
                        for (var i = 0; i < data.Targets.Count; i++)
                        {
                            if (!data.Targets[i].IsDeath)
                            {
                                if (data.TargetSelectType == ETargetSelect.Enemy_Single &&
                                    !data.Targets[i].CheckCanBeSelectedAsTarget(data.Self, false))
                                {
                                    continue;
                                }

                                if (isMagic && isTargetSelectEnemy &&
                                    data.Targets[i].HaveRoleTag(ERoleTag.MagicImmu))
                                {
                                    continue;
                                }

                                result.Add(data.Targets[i]);
                            }
                            else if (canChooseDeathRole)
                            {
                                result.Add(data.Targets[i]);
                            }
                        }
                    }

                    break;
                // In battle, the side test picks Allies or CurWaveEnemies. Outside battle, the
                // hero team list is used whatever Self's side or charm. Example: a charmed enemy
                // role gets the Allies roster here.
                case ETargetType.AllAlly:
                    if (BattleHelper.IsInBattle)
                    {
                        if ((data.Self.IsAlly && !isCharm) || (!data.Self.IsAlly && isCharm))
                        {
                            for (var i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                            {
                                if (!BattleHelper.FightContent.Allies[i].IsDeath || canChooseDeathRole)
                                {
                                    result.Add(BattleHelper.FightContent.Allies[i]);
                                }
                            }
                        }
                        else
                        {
                            for (var i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                            {
                                if (!BattleHelper.FightContent.CurWaveEnemies[i].IsDeath || canChooseDeathRole)
                                {
                                    result.Add(BattleHelper.FightContent.CurWaveEnemies[i]);
                                }
                            }
                        }
                    }
                    else
                    {
                        var team = BattleHelper.GetHeroTeamRoleList();
                        for (var i = 0; i < team.Count; i++)
                        {
                            if (!team[i].IsDeath || canChooseDeathRole)
                            {
                                result.Add(team[i]);
                            }
                        }
                    }

                    break;
                // The mirror of AllAlly with the rosters swapped. It has no out-of-battle branch,
                // so it returns nothing outside battle.
                case ETargetType.AllEnemy:
                    if (BattleHelper.IsInBattle)
                    {
                        if ((data.Self.IsAlly && !isCharm) || (!data.Self.IsAlly && isCharm))
                        {
                            for (var i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                            {
                                if (!BattleHelper.FightContent.CurWaveEnemies[i].IsDeath || canChooseDeathRole)
                                {
                                    result.Add(BattleHelper.FightContent.CurWaveEnemies[i]);
                                }
                            }
                        }
                        else
                        {
                            for (var i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                            {
                                if (!BattleHelper.FightContent.Allies[i].IsDeath || canChooseDeathRole)
                                {
                                    result.Add(BattleHelper.FightContent.Allies[i]);
                                }
                            }
                        }
                    }

                    break;
                // Applies the same filtering as SelectTarget to CurDiceCheckTargets. The
                // single-enemy and MagicImmu checks are still keyed on TargetSelectType and
                // isMagic.
                case ETargetType.CurDiceTarget:
                    if (data.CurDiceCheckTargets != null)
                    {
                        for (var i = 0; i < data.CurDiceCheckTargets.Count; i++)
                        {
                            if (!data.CurDiceCheckTargets[i].IsDeath)
                            {
                                if (data.TargetSelectType == ETargetSelect.Enemy_Single &&
                                    !data.CurDiceCheckTargets[i].CheckCanBeSelectedAsTarget(data.Self, false))
                                {
                                    continue;
                                }

                                if (isMagic && isTargetSelectEnemy &&
                                    data.CurDiceCheckTargets[i].HaveRoleTag(ERoleTag.MagicImmu))
                                {
                                    continue;
                                }

                                result.Add(data.CurDiceCheckTargets[i]);
                            }
                            else if (canChooseDeathRole)
                            {
                                result.Add(data.CurDiceCheckTargets[i]);
                            }
                        }
                    }
                    break;
                // Candidates are enemy-side roles that are not in data.Targets. When data.Targets
                // is null, the condition fails for every role, so nothing is picked. Outside
                // battle there are no candidates. One candidate is chosen by the index that
                // BattleHelper.RandomRange(0, Count) returns.
                case ETargetType.RandomEnemyExceptSelectTarget:
                    var randomEnemyCandidates = new List<BattleRole>();
                    if (BattleHelper.IsInBattle)
                    {
                        if ((data.Self.IsAlly && !isCharm) || (!data.Self.IsAlly && isCharm))
                        {
                            for (var i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                            {
                                if ((!BattleHelper.FightContent.CurWaveEnemies[i].IsDeath || canChooseDeathRole) &&
                                    data.Targets != null && !data.Targets.Contains(BattleHelper.FightContent.CurWaveEnemies[i]))
                                {
                                    randomEnemyCandidates.Add(BattleHelper.FightContent.CurWaveEnemies[i]);
                                }
                            }
                        }
                        else
                        {
                            for (var i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                            {
                                if ((!BattleHelper.FightContent.Allies[i].IsDeath || canChooseDeathRole) &&
                                    data.Targets != null && !data.Targets.Contains(BattleHelper.FightContent.Allies[i]))
                                {
                                    randomEnemyCandidates.Add(BattleHelper.FightContent.Allies[i]);
                                }
                            }
                        }
                    }

                    if (randomEnemyCandidates.Count > 0)
                    {
                        var index = BattleHelper.RandomRange(0, randomEnemyCandidates.Count);
                        result.Add(randomEnemyCandidates[index]);
                    }

                    break;
                // The AllAlly pool minus members of data.Targets. A null data.Targets empties the
                // result in every branch, including outside battle.
                case ETargetType.AllAllyExceptSelectTarget:
                    var otherAllies = new List<BattleRole>();
                    if (BattleHelper.IsInBattle)
                    {
                        if ((data.Self.IsAlly && !isCharm) || (!data.Self.IsAlly && isCharm))
                        {
                            for (var i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                            {
                                if ((!BattleHelper.FightContent.Allies[i].IsDeath || canChooseDeathRole) &&
                                    data.Targets != null && !data.Targets.Contains(BattleHelper.FightContent.Allies[i]))
                                {
                                    otherAllies.Add(BattleHelper.FightContent.Allies[i]);
                                }
                            }
                        }
                        else
                        {
                            for (var i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                            {
                                if ((!BattleHelper.FightContent.CurWaveEnemies[i].IsDeath || canChooseDeathRole) &&
                                    data.Targets != null && !data.Targets.Contains(BattleHelper.FightContent.CurWaveEnemies[i]))
                                {
                                    otherAllies.Add(BattleHelper.FightContent.CurWaveEnemies[i]);
                                }
                            }
                        }
                    }
                    else
                    {
                        var team = BattleHelper.GetHeroTeamRoleList();
                        for (var i = 0; i < team.Count; i++)
                        {
                            if ((!team[i].IsDeath || canChooseDeathRole) &&
                                data.Targets != null && !data.Targets.Contains(team[i]))
                            {
                                otherAllies.Add(team[i]);
                            }
                        }
                    }

                    result.AddRange(otherAllies);
                    break;
                // The AllEnemy pool minus members of data.Targets. Like AllEnemy, it returns
                // nothing outside battle, and a null data.Targets gives nothing.
                case ETargetType.AllEnemyExceptSelectTarget:
                    var otherEnemies = new List<BattleRole>();
                    if (BattleHelper.IsInBattle)
                    {
                        if ((data.Self.IsAlly && !isCharm) || (!data.Self.IsAlly && isCharm))
                        {
                            for (var i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                            {
                                if ((!BattleHelper.FightContent.CurWaveEnemies[i].IsDeath || canChooseDeathRole) &&
                                    data.Targets != null && !data.Targets.Contains(BattleHelper.FightContent.CurWaveEnemies[i]))
                                {
                                    otherEnemies.Add(BattleHelper.FightContent.CurWaveEnemies[i]);
                                }
                            }
                        }
                        else
                        {
                            for (var i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                            {
                                if ((!BattleHelper.FightContent.Allies[i].IsDeath || canChooseDeathRole) &&
                                    data.Targets != null && !data.Targets.Contains(BattleHelper.FightContent.Allies[i]))
                                {
                                    otherEnemies.Add(BattleHelper.FightContent.Allies[i]);
                                }
                            }
                        }
                    }

                    result.AddRange(otherEnemies);
                    break;
                // The grabbed role is added without a death check, so canChooseDeathRole has no
                // effect here.
                case ETargetType.GrabbedRole:
                    if (data.Self.GrabData != null && data.Self.GrabData.Role != null)
                    {
                        result.Add(data.Self.GrabData.Role);
                    }

                    break;
                // Draws one role from the pool that AllAlly would return, including the hero team
                // outside battle. An empty pool adds nothing.
                case ETargetType.RandomAlly:
                    var allyCandidates = new List<BattleRole>();
                    if (BattleHelper.IsInBattle)
                    {
                        if ((data.Self.IsAlly && !isCharm) || (!data.Self.IsAlly && isCharm))
                        {
                            for (var i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                            {
                                if (!BattleHelper.FightContent.Allies[i].IsDeath || canChooseDeathRole)
                                {
                                    allyCandidates.Add(BattleHelper.FightContent.Allies[i]);
                                }
                            }
                        }
                        else
                        {
                            for (var i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                            {
                                if (!BattleHelper.FightContent.CurWaveEnemies[i].IsDeath || canChooseDeathRole)
                                {
                                    allyCandidates.Add(BattleHelper.FightContent.CurWaveEnemies[i]);
                                }
                            }
                        }
                    }
                    else
                    {
                        var team = BattleHelper.GetHeroTeamRoleList();
                        for (var i = 0; i < team.Count; i++)
                        {
                            if (!team[i].IsDeath || canChooseDeathRole)
                            {
                                allyCandidates.Add(team[i]);
                            }
                        }
                    }

                    if (allyCandidates.Count > 0)
                    {
                        var index = BattleHelper.RandomRange(0, allyCandidates.Count);
                        result.Add(allyCandidates[index]);
                    }

                    break;
                // Draws one role from the pool that AllEnemy would return. That pool is empty
                // outside battle, so nothing is added there.
                case ETargetType.RandomEnemy:
                    var enemyCandidates = new List<BattleRole>();
                    if (BattleHelper.IsInBattle)
                    {
                        if ((data.Self.IsAlly && !isCharm) || (!data.Self.IsAlly && isCharm))
                        {
                            for (var i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                            {
                                if (!BattleHelper.FightContent.CurWaveEnemies[i].IsDeath || canChooseDeathRole)
                                {
                                    enemyCandidates.Add(BattleHelper.FightContent.CurWaveEnemies[i]);
                                }
                            }
                        }
                        else
                        {
                            for (var i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                            {
                                if (!BattleHelper.FightContent.Allies[i].IsDeath || canChooseDeathRole)
                                {
                                    enemyCandidates.Add(BattleHelper.FightContent.Allies[i]);
                                }
                            }
                        }
                    }

                    if (enemyCandidates.Count > 0)
                    {
                        var index = BattleHelper.RandomRange(0, enemyCandidates.Count);
                        result.Add(enemyCandidates[index]);
                    }

                    break;
                // Copied without death, charm or immunity checks.
                case ETargetType.FilterRoles:
                    if (data.FilterRoles != null)
                    {
                        result.AddRange(data.FilterRoles);
                    }

                    break;
            }

            return result;
        }

        /// <summary>
        /// ES3NonSerializable keeps Easy Save from serializing this type. Its one field holds a
        /// source role.
        /// </summary>
        [ES3NonSerializable]
        public class BattleSkillTmpRecordBaseData
        {
            public BattleRole SourceRole;
        }
    }
}
