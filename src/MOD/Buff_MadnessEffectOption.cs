/*
 * Keeps a buff and its layer count in step across the target's side. OnAction collects comparison
 * roles, either from the configured target type or from every ally or enemy of the target. It then
 * gives each role the synced buff and matches that buff's layers to the source buff. OnRemove runs
 * only on the hero and strips the synced buffs from the same side again, unless NotSyncOnRemove is
 * set.
 */
using Game;
using System.Collections.Generic;
using System.Threading.Tasks;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("同步buff及层数")]
    public class Buff_MadnessEffectOption : BaseBuffOption
    {
        [LabelText("指定同步目标")] public bool SpecificTarget;
        [ShowIf("@SpecificTarget == true")] [LabelText("目标类型额外配置")]public BuffTargetAdditionalData TargetAddData = new BuffTargetAdditionalData();
        
        [ShowIf("@SpecificTarget == true")] [LabelText("目标类型")] public EBuffOptionTargetType TargetType;
        [LabelText("指定同步buff")] public bool SpecificBuff;
        [ShowIf("@SpecificBuff == true")] [LabelText("指定buff Id")] [ValueDropdown("@MODHelper.EditorConfigBuffList")]public int SpecificBuffId;
        [LabelText("移除时不同步")] public bool NotSyncOnRemove;
        
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (buff == null || target == null)
                return;
            var toCompareRoles = new List<BattleRole>();

            if (this.SpecificTarget)
            {
                // Roles from the configured target type are used as returned, apart from dropping
                // the target itself and any repeats.
                var targetRoles = this.GetTargets(buff, target, this.TargetType, this.TargetAddData);
                for (var i = 0; i < targetRoles.Count; i++)
                {
                    var role = targetRoles[i];
                    if (role == target)
                        continue;
                    if (!toCompareRoles.Contains(role))
                        toCompareRoles.Add(role);
                }
            }
            else
            {
                // Without a specific target, the side follows the target's own allegiance: an ally
                // syncs with allies, and any other role syncs with enemies.
                if (target.IsAlly)
                {
                    if (BattleHelper.IsInBattle)
                    {
                        for (var i = 0; i < BattleHelper.FightContent.AllAllies.Count; i++)
                        {
                            var role = BattleHelper.FightContent.AllAllies[i];
                            if (role == target)
                                continue;
                            if (!toCompareRoles.Contains(role))
                                toCompareRoles.Add(role);
                        }

                        // Escaped allies are included as well, so a role that has fled still
                        // receives the sync.
                        for (var i = 0; i < BattleHelper.FightContent.EscapeAllies.Count; i++)
                        {
                            var role = BattleHelper.FightContent.EscapeAllies[i];
                            if (role == target)
                                continue;
                            if (!toCompareRoles.Contains(role))
                                toCompareRoles.Add(role);
                        }
                    }
                    else
                    {
                        // Outside battle the whole team list is added directly, without the self
                        // and duplicate checks used in battle.
                        toCompareRoles.AddRange(BattleHelper.GetAllTeamRoleList());
                    }
                }
                else
                {
                    // An enemy target outside battle collects no roles, so nothing is synced.
                    if (BattleHelper.IsInBattle)
                    {
                        for (var i = 0; i < BattleHelper.FightContent.AllEnemies.Count; i++)
                        {
                            var role = BattleHelper.FightContent.AllEnemies[i];
                            if (role == target)
                                continue;
                            if (!toCompareRoles.Contains(role))
                                toCompareRoles.Add(role);
                        }

                        for (var i = 0; i < BattleHelper.FightContent.EscapeEnemies.Count; i++)
                        {
                            var role = BattleHelper.FightContent.EscapeEnemies[i];
                            if (role == target)
                                continue;
                            if (!toCompareRoles.Contains(role))
                                toCompareRoles.Add(role);
                        }
                    }
                }
            }

            if (toCompareRoles.Count > 0)
            {
                 int sourceBuffId = buff.Id;
                 int targetBuffId = sourceBuffId;
                // SpecificBuff changes which buff the other roles receive, while the layer count
                // still comes from the source buff. With SpecificBuff off, or an id of zero or
                // less, the other roles get the same buff id.
                if (SpecificBuff && SpecificBuffId > 0)
                {
                    targetBuffId = SpecificBuffId;
                }
                for (var i = 0; i < toCompareRoles.Count; i++)
                {
                    BattleRole role = toCompareRoles[i];
                    //自己添加的buff
                    if (BuffHelper.HaveBuff(target, sourceBuffId) )
                    {
                        ////自己有这个buff,但是比对值这个buff没有
                        if (!BuffHelper.HaveBuff(role, targetBuffId))
                        {
                            await BuffHelper.AddBuff(role, role, targetBuffId);
                        }

                        BuffData targetBuff = BuffHelper.GetBuff(role, targetBuffId);
                        // Layers are synced only when the received buff stacks by layer; any other
                        // buff is just added.
                        if (targetBuff != null && targetBuff.Config != null &&
                            targetBuff.Config.OverlayType == EBuffOverlyingType.OverlyLayer)
                        {
                            if (targetBuff.CurLayer != buff.CurLayer)
                            {
                                // The layer change is relative. With the source at 5 layers and
                                // the role's copy at 2, dif is 3; a copy at 7 gets -2.
                                int dif = buff.CurLayer - targetBuff.CurLayer;
                                await targetBuff.ChangeLayer(role, dif);
                            }
                        }
                    }
                }
            }
        }

        public override async Task OnRemove(BuffData buff, BattleRole target)
        {
            if(buff == null||target == null)
            {
                return;
            }

            // The removal sync runs only for the hero: in battle the role must be the fight's
            // Hero, and outside battle it must have IsHero set.
            if (BattleHelper.IsInBattle)
            {
                if (BattleHelper.FightContent.Hero != target)
                    return;
            }
            else
            {
                if (!target.IsHero)
                    return;
            }

            if (!this.NotSyncOnRemove)
            {
                var toRemoveBuffRoles = new List<BattleRole>();
                // Roles are gathered as in OnAction but always from the target's own side,
                // ignoring SpecificTarget and TargetType.
                if (target.IsAlly)
                {
                    if (BattleHelper.IsInBattle)
                    {
                        for (var i = 0; i < BattleHelper.FightContent.AllAllies.Count; i++)
                        {
                            var role = BattleHelper.FightContent.AllAllies[i];
                            if (role != target && !toRemoveBuffRoles.Contains(role))
                                toRemoveBuffRoles.Add(role);
                        }

                        for (var i = 0; i < BattleHelper.FightContent.EscapeAllies.Count; i++)
                        {
                            var role = BattleHelper.FightContent.EscapeAllies[i];
                            if (role != target && !toRemoveBuffRoles.Contains(role))
                                toRemoveBuffRoles.Add(role);
                        }
                    }
                    else
                    {
                        // Outside battle the team list is taken whole, without excluding the
                        // target.
                        toRemoveBuffRoles.AddRange(BattleHelper.GetAllTeamRoleList());
                    }
                }
                else
                {
                    // An enemy target outside battle gathers no roles.
                    if (BattleHelper.IsInBattle)
                    {
                        for (var i = 0; i < BattleHelper.FightContent.AllEnemies.Count; i++)
                        {
                            var role = BattleHelper.FightContent.AllEnemies[i];
                            if (role != target && !toRemoveBuffRoles.Contains(role))
                                toRemoveBuffRoles.Add(role);
                        }

                        for (var i = 0; i < BattleHelper.FightContent.EscapeEnemies.Count; i++)
                        {
                            var role = BattleHelper.FightContent.EscapeEnemies[i];
                            if (role != target && !toRemoveBuffRoles.Contains(role))
                                toRemoveBuffRoles.Add(role);
                        }
                    }
                }

                // Each gathered role loses the source buff id and, if set, the specific buff id,
                // so either form of the synced buff is cleared.
                for (var i = 0; i < toRemoveBuffRoles.Count; i++)
                {
                    var role = toRemoveBuffRoles[i];
                    await BuffHelper.RemoveBuff(role, buff.Id);
                    if (this.SpecificBuff && this.SpecificBuffId > 0)
                    {
                        await BuffHelper.RemoveBuff(role, this.SpecificBuffId);
                    }
                }
            }
        }
    }
}
