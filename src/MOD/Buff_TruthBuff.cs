/*
 * Revives a dead target. Its life state returns to Healthy, HP is recovered by the full maximum,
 * and the model, if present, returns to idle. A buff with id
 * GameConstants.TIME_FLUCTUATION_BUFF_ID is then added with the target as its own source, and each
 * buff listed in ClearBuffs is removed. A living target is left untouched.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("真理")]
    public class Buff_TruthBuff:BaseBuffOption
    {
        /// <summary>
        /// Ids are picked from the editor's buff list and removed one at a time in list order. An
        /// empty list skips the clearing.
        /// </summary>
        [ValueDropdown("@MODHelper.EditorConfigBuffList"),LabelText("真理生效时要清理的buff")] 
        public List<int> ClearBuffs = new List<int>();
        
        /// <summary>
        /// 主要行为方法（持续性增益效果）
        /// </summary>
        /// <param name="buff">所属Buff数据</param>
        /// <param name="target">作用目标</param>
        /// <param name="paramArgs">可变参数</param>
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (target.Data.LifeState == ELifeState.Death)
            {
                await target.SetLiftState(ELifeState.Healthy, false);
                await target.RecoverSelf(target.Data.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentHp), false);
                if (target.Model != null)
                {
                    target.Model.PlayIdle();
                }
                await BuffHelper.AddBuff(target,target,GameConstants.TIME_FLUCTUATION_BUFF_ID);
                if (ClearBuffs.Count > 0)
                {
                    for (int i = 0; i < ClearBuffs.Count; i++)
                    {
                        int buffId = ClearBuffs[i];
                        await BuffHelper.RemoveBuff(target, buffId);
                    }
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
