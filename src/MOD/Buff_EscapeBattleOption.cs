/*
 * Makes the roles chosen by TargetType and TargetAddData escape the current battle one at a time,
 * awaiting each escape before the next. Outside battle it does nothing.
 */
using System;
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;

namespace MOD
{
    /// <summary>
    /// 脱离战斗buff效果
    /// </summary>
    [LabelText("战场逃脱效果")]
    public class Buff_EscapeBattleOption:BaseBuffOption
    {
        [LabelText("目标类型")]
        public EBuffOptionTargetType TargetType;
        
        /// <summary>
        /// buff效果执行时触发
        /// </summary>
        /// <param name="buff">当前buff</param>
        /// <param name="target">buff附加目标</param>
        /// <param name="paramArgs">额外参数</param>
        /// <returns>异步协程 无返回值</returns>
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (BattleHelper.IsInBattle == false)
            {
                return;
            }

            var targets = GetTargets(buff, target, TargetType, TargetAddData);

            if (targets.Count > 0)
            {
                for (int i = 0; i < targets.Count; i++)
                {
                    var escapeTarget = targets[i];
                    // The second argument tells EscapeBattle whether the escaping role is the
                    // buff's own target.
                    await BattleHelper.FightContent.EscapeBattle(escapeTarget, escapeTarget == target);
                    // Once the fight has a result, the remaining targets are skipped, so no role
                    // escapes after the result is set.
                    if (BattleHelper.FightContent.CurrentResult != EFightResult.None)
                    {
                        break;
                    }
                }
            }
        }

        [LabelText("目标类型额外配置")]
        public BuffTargetAdditionalData TargetAddData = new BuffTargetAdditionalData();
    }
}
