/*
 * Removes summoned roles from the current fight, either all summons at once or those on chosen
 * sides, optionally narrowed to configured character ids. The chosen roles first start their death
 * animations. After a fixed wait, each is taken out of the fight's control, ally and enemy lists,
 * triggers the matching quit-team buffs, and is then uninstalled.
 */
using Game;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("移除战斗中召唤物")]
    public class Buff_RemoveSummonRoleInBattleOption : BaseBuffOption
    {
        [ValueDropdown("@MODHelper.EditorConfigCharacterList")] [ShowIf("@IsRemoveAll == false",true)][LabelText("指定角色")]
        public List<int> CharacterIds = new List<int>();

        [LabelText("移除所有")] public bool IsRemoveAll;
        [ShowIf("@IsRemoveAll == false && IsRemoveEnemy == false",true)][LabelText("移除友方")]public bool IsRemoveAlly;
        [ShowIf("@IsRemoveAll == false && IsRemoveAlly == false",true)][LabelText("移除敌方")]public bool IsRemoveEnemy;
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (!BattleHelper.IsInBattle || target == null)
                return;
            if (this.IsRemoveAll)
            {
                await BattleHelper.FightContent.RemoveAllSummonRoles(true);
                return;
            }
            var roles = new List<BattleRole>();
            // Sides are relative to the target. IsRemoveAlly keeps only the target's own side,
            // IsRemoveEnemy keeps only the opposing side, and with neither set, summons from both
            // sides are collected.
            if (target.IsAlly)
            {
                if(!this.IsRemoveAlly)
                    roles.AddRange(BattleHelper.FightContent.AllEnemies.Where(o=>o.IsSummonRole).ToList());
                if(!this.IsRemoveEnemy)
                    roles.AddRange(BattleHelper.FightContent.AllAllies.Where(o=>o.IsSummonRole).ToList());
            }
            else
            {
                if(!this.IsRemoveAlly)
                    roles.AddRange(BattleHelper.FightContent.AllAllies.Where(o=>o.IsSummonRole).ToList());
                if(!this.IsRemoveEnemy)
                    roles.AddRange(BattleHelper.FightContent.AllEnemies.Where(o=>o.IsSummonRole).ToList());
            }
            // A null or empty id list keeps every collected summon; otherwise a role needs Data
            // and a ConfigId found in the list.
            if (this.CharacterIds != null && this.CharacterIds.Count > 0)
                roles = roles.Where(o=>o.Data!=null&&CharacterIds.Contains(o.Data.ConfigId)).ToList();
            if (roles.Count <= 0)
                return;
            for (var i = 0; i < roles.Count; i++)
            {
                if (roles[i].Model != null)
                {
                    roles[i].Model.PlayDeathModelAnim();
                }
            }
            // Removal starts 1.3 seconds after all death animations have been started.
            await new UnityEngine.WaitForSeconds(1.3f);
            for (var i = 0; i < roles.Count; i++)
            {
                // During the action stage, a controllable summon still queued for this round is
                // dropped from the control list, and the control position is recalculated.
                if (BattleHelper.FightContent.CurrentPhase == EFightPhase.ActionStage)
                {
                    if (roles[i].Data != null && roles[i].Data.CanControlAI && BattleHelper.FightContent.CurRoundControlRoleList.Contains(roles[i]))
                    {
                        BattleHelper.FightContent.CurRoundControlRoleList.Remove(roles[i]);
                        BattleHelper.FightContent.UpdateCurrentRoundControlPosition();
                    }
                }

                if (BattleHelper.FightContent.Allies.Contains(roles[i]))
                {
                    BattleHelper.FightContent.Allies.Remove(roles[i]);
                }

                if (BattleHelper.FightContent.AllAllies.Contains(roles[i]))
                {
                    BattleHelper.FightContent.AllAllies.Remove(roles[i]);
                    // This buff trigger fires only for a role that was in AllAllies, after it has
                    // left that list; enemies get EnemyQuitTeamInBattle the same way below.
                    await roles[i].TriggerBuffs(EBuffTriggerType.QuitTeam);
                }

                if (BattleHelper.FightContent.CurWaveEnemies.Contains(roles[i]))
                {
                    BattleHelper.FightContent.CurWaveEnemies.Remove(roles[i] as BattleNpcRole);
                }

                if (BattleHelper.FightContent.AllEnemies.Contains(roles[i]))
                {
                    BattleHelper.FightContent.AllEnemies.Remove(roles[i] as BattleNpcRole);
                    await roles[i].TriggerBuffs(EBuffTriggerType.EnemyQuitTeamInBattle);
                }

                // UnInstall runs for every collected role, whichever lists it was found in.
                roles[i].UnInstall();
            }

            roles = null;
        }
    }
}
