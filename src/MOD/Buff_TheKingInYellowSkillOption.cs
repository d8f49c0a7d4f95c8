/*
 * Forces the target role to use a configured skill on a random teammate, then hands back the
 * action it was about to take. Any unfinished skill or magic action is first saved as copies,
 * together with its target selection, action type and targets. A living teammate other than the
 * role itself that passes the role's target check is chosen at random. The priority skill is
 * tried, then the backup skill, and the first usable one is equipped, aimed at that teammate and
 * run with dice skipped. Afterwards the saved action is equipped again; when no teammate can be
 * picked, FailTargetOpt runs instead.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    [LabelText("黄衣之王技能效果（非通用效果）")]
    public class Buff_TheKingInYellowSkillOption : BaseBuffOption
    {
        [LabelText("首选技能")]
        [ValueDropdown("@MODHelper.EditorRoleSkillIdList")]
        public int PrioritySkill;
        
        [LabelText("备用技能")]
        [ValueDropdown("@MODHelper.EditorRoleSkillIdList")]
        public int BackupSkill;
        
        /// <summary>
        /// This fallback runs with the same arguments when no teammate qualifies; the default
        /// instance is a bare BaseBuffOption.
        /// </summary>
        [LabelText("无可用目标时的效果")]
        public BaseBuffOption FailTargetOpt = new BaseBuffOption();
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (buff == null || target == null)
            {
                return;
            }
            // The buff's source key names the skip-dice record that is added before the forced
            // skill and removed after it.
            var key = buff.SourceKey;
            var curTarget = target;
            BattleRole atkTarget = null;
            EBattleActionType actionType = EBattleActionType.None;
            Game.SkillData.BattleSkillData battleSkillData = null;
            Game.SkillData.MagicSkillData magicData = null;
            ETargetSelect targetSelectType = ETargetSelect.None;
            var oldTargets = new List<BattleRole>();
            // Only an action that has not finished and holds a battle skill or magic is saved;
            // otherwise nothing is restored later.
            if (curTarget.CurrentBehaviourData != null && (!curTarget.CurrentBehaviourData.ActionFinish))
            {
                if (curTarget.CurrentBehaviourData.BattleSkillData != null || curTarget.CurrentBehaviourData.MagicData != null)
                {
                    actionType = curTarget.CurrentBehaviourData.ActionType;
                    if (curTarget.CurrentBehaviourData.BattleSkillData != null)
                    {
                        // Copies, config included, are kept so the interrupted skill or magic can
                        // be equipped again once the forced skill has run.
                        battleSkillData = GameHelper.Clone<Game.SkillData.BattleSkillData>(curTarget.CurrentBehaviourData.BattleSkillData);
                        battleSkillData.Config = GameHelper.Clone<BattleSkillTableData>(curTarget.CurrentBehaviourData.BattleSkillData.Config);
                    }

                    if (curTarget.CurrentBehaviourData.MagicData != null)
                    {
                        magicData = GameHelper.Clone<Game.SkillData.MagicSkillData>(curTarget.CurrentBehaviourData.MagicData);
                        magicData.Config = GameHelper.Clone<MagicData>(curTarget.CurrentBehaviourData.MagicData.Config);
                    }

                    targetSelectType = curTarget.CurrentBehaviourData.TargetSelectType;
                    oldTargets.AddRange(curTarget.CurrentBehaviourData.Targets);
                }
            }
            if (curTarget.IsAlly)
            {
                // Candidates are living same-side roles, other than the acting one, that pass its
                // target check; an empty list leaves atkTarget null.
                var tmpList = BattleHelper.FightContent.Allies.Where(o => !o.IsDeath && o != curTarget && o.CheckCanBeSelectedAsTarget(curTarget)).ToList();
                if (tmpList.Count > 0)
                {
                    var randomIndex = BattleHelper.RandomRange(0, tmpList.Count);
                    atkTarget = tmpList[randomIndex];
                }
            }
            else
            {
                var tmpList = BattleHelper.FightContent.CurWaveEnemies.Where(o => !o.IsDeath && o != curTarget && o.CheckCanBeSelectedAsTarget(curTarget)).ToList();
                if (tmpList.Count > 0)
                {
                    var randomIndex = BattleHelper.RandomRange(0, tmpList.Count);
                    atkTarget = tmpList[randomIndex];
                }
            }
            if (atkTarget != null)
            {
                //优先技能
                var found = false;
                // Only a non-monster skill with a config and exactly this id is used, and it must
                // be one the role already has.
                var newSkill = curTarget.Data.BattleSkills.Find(o => o.Config != null && !o.IsMonsterSkill && o.Id == PrioritySkill);
                if (newSkill != null)
                {
                    var allReach = true;
                    var reachOne = false;
                    // With no ShowCheck list the skill counts as usable. Otherwise, without
                    // AnyCheckReach, the first failing check stops the loop and rejects the skill.
                    // With AnyCheckReach, one passing check is enough: checks [fail, pass] give
                    // allReach false and reachOne true, so the skill is accepted.
                    if (newSkill.Config.ShowCheck != null)
                    {
                        for (var i = 0; i < newSkill.Config.ShowCheck.Count; i ++)
                        {
                            if (!newSkill.Config.ShowCheck[i].IsReach(curTarget))
                            {
                                allReach = false;
                                if (newSkill.Config.AnyCheckReach)
                                {
                                    continue;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            reachOne = true;
                        }
                    }
                    if (allReach || (newSkill.Config.AnyCheckReach && reachOne))
                    {
                        found = true;
                        // Dice are skipped for this skill id, under the buff's key, for the forced
                        // use.
                        curTarget.AddBattleSkillSkipDiceRecord(key, newSkill.Id, false, newSkill.IsMonsterSkill);
                    }
                    else
                    {
                        found = false;
                    }
                }
                else
                {
                    found = false;
                }
                //备用技能
                if (!found)
                {
                    // The backup skill is tried only when the priority skill is missing or fails
                    // its checks, and it uses the same rules.
                    newSkill = curTarget.Data.BattleSkills.Find(o => o.Config != null && !o.IsMonsterSkill && o.Id == BackupSkill);
                    if (newSkill != null)
                    {
                        var allReach = true;
                        var reachOne = false;
                        if (newSkill.Config.ShowCheck != null)
                        {
                            for (var i = 0; i < newSkill.Config.ShowCheck.Count; i ++)
                            {
                                if (!newSkill.Config.ShowCheck[i].IsReach(curTarget))
                                {
                                    allReach = false;
                                    if (newSkill.Config.AnyCheckReach)
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                reachOne = true;
                            }
                        }
                        if (allReach || (newSkill.Config.AnyCheckReach && reachOne))
                        {
                            found = true;
                            curTarget.AddBattleSkillSkipDiceRecord(key, newSkill.Id, false, newSkill.IsMonsterSkill);
                        }
                        else
                        {
                            found = false;
                        }
                    }
                }
                if (found && atkTarget != null)
                {
                    // The current action is cleared so the forced skill replaces it; the target
                    // selection type comes from the skill's valid selection data, and the teammate
                    // is the only target.
                    await curTarget.CurrentBehaviourData.Clear();
                    await curTarget.CurrentBehaviourData.EquipSkill(newSkill);
                    newSkill.UpdateValidTargetSelectData(curTarget);
                    var selectData = newSkill.CurValidTargetSelectData;
                    curTarget.CurrentBehaviourData.TargetSelectType = selectData.TargetType;
                    curTarget.CurrentBehaviourData.ActionType = newSkill.Config.ActionType;
                    curTarget.CurrentBehaviourData.Targets.Add(atkTarget);
                    await curTarget.CurrentBehaviourData.Run();
                }
                // The skip-dice record is dropped whether or not a skill ran.
                curTarget.RemoveBattleSkillSkipDiceRecord(key);
                // A saved battle skill wins over saved magic when both exist, and the old target
                // type, action type and targets are put back.
                if (battleSkillData != null || magicData != null)
                {
                    await curTarget.CurrentBehaviourData.Clear();
                    if (battleSkillData != null)
                    {
                        await curTarget.CurrentBehaviourData.EquipSkill(battleSkillData);
                    }
                    else if (magicData != null)
                    {
                        await curTarget.CurrentBehaviourData.EquipMagic(magicData);
                    }
                    curTarget.CurrentBehaviourData.TargetSelectType = targetSelectType;
                    curTarget.CurrentBehaviourData.ActionType = actionType;
                    curTarget.CurrentBehaviourData.Targets.AddRange(oldTargets);
                }
            }
            else
            {
                // With no teammate to attack, no skill runs and no skip-dice record is added; only
                // the fallback option runs.
                if (FailTargetOpt != null)
                {
                    await FailTargetOpt.OnAction(buff, target, paramArgs);
                }
            }
        }
    }
}
