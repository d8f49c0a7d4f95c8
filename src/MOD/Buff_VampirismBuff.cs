/*
 * Picks the living enemy with the lowest current HP in the current wave, then runs SelfOption on
 * the buffed role followed by TargetOption on that enemy. Nothing runs if there is no fight
 * content, the wave is empty, or every enemy in it is dead.
 */
using System;
using Game;
using System.Threading.Tasks;
using Game.SkillData;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("吸取血量最低的敌人血量")]
    public class Buff_VampirismBuff : BaseBuffOption
    {
        public BaseBuffOption SelfOption;
        public BaseBuffOption TargetOption;
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (BattleHelper.FightContent != null && BattleHelper.FightContent.CurWaveEnemies.Count > 0)
            {
                BattleNpcRole role;
                BattleNpcRole finalTarget = null;
                for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                {
                    role = BattleHelper.FightContent.CurWaveEnemies[i];
                    if (role.Data.LifeState != ELifeState.Death)
                    {
                         // The comparison is strictly less-than, so the earliest enemy wins a tie.
                         // Example: current HP of 30, 12 and 12 selects the second enemy.
                         if(finalTarget == null || finalTarget != null && role.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp) < finalTarget.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp))
                        {
                            finalTarget = role;
                        }
                    }
                }
                if (finalTarget != null && finalTarget.Data.LifeState != ELifeState.Death)
                {
                    // Both nested options receive this buff's data and a null argument list, and
                    // SelfOption completes before TargetOption starts.
                    await SelfOption.OnAction(buff, target, null);
                    await TargetOption.OnAction(buff, finalTarget, null);
                }
            }
        }
    }
}
