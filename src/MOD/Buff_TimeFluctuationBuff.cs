/*
 * Ends the game for the target when the buff's layer count reaches TriggerLayer. The role is set
 * to dead. In battle, the fight is marked over as an enemy win; outside battle, the death panel
 * opens. Removing the buff has no effect.
 */
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("时间波动")]
    public class Buff_TimeFluctuationBuff:BaseBuffOption
    {
        /// <summary>
        /// With the default of 0, any non-negative layer count triggers the effect on the first
        /// action.
        /// </summary>
        [LabelText("触发层数")]
        public int TriggerLayer;
        /// <summary>
        /// 主要行为方法（持续性增益效果）
        /// </summary>
        /// <param name="buff">所属Buff数据</param>
        /// <param name="target">作用目标</param>
        /// <param name="paramArgs">可变参数</param>
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (buff.CurLayer >= TriggerLayer)
            {
                await target.SetLiftState(ELifeState.Death, false);
                if (BattleHelper.IsInBattle)
                {
                    BattleHelper.FightContent.CurrentResult = EFightResult.EnemeyWin;
                    BattleHelper.FightContent.IsFightOver = true;
                }
                else
                {
                    PrefabSingleton<UIDeathPanel>.Instance.Open();
                }
            }
        }

        /// <summary>
        /// 移除方法（清理时执行）
        /// </summary>
        public override async Task OnRemove(BuffData buff, BattleRole target)
        {
            
        }
    }
}
