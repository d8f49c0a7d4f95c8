/*
 * Kills the target once the buff's layer count reaches DeathLayer, first playing a hit reaction
 * and an optional sound. Below that threshold the buff does nothing, and removing it has no
 * effect.
 */
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("寄生")]
    public class Buff_ParasitismBuff:BaseBuffOption
    {
        public int DeathLayer = 3;
        public AudioClipData Audio;
        /// <summary>
        /// 主要行为方法（持续性增益效果）
        /// </summary>
        /// <param name="buff">所属Buff数据</param>
        /// <param name="target">作用目标</param>
        /// <param name="paramArgs">可变参数</param>
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (buff.CurLayer >= DeathLayer)
            {
                target.Model.PlayHit();
                if (Audio != null)
                {
                    PrefabSingleton<AudioManager>.Instance.PlaySound(Audio);
                }

                // Dealing one more than maximum HP makes the hit lethal whatever the current HP
                // is. The life state is then set to Death explicitly.
                await target.SetDamage((uint)target.Data.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentHp) + 1);
                await target.SetLiftState(ELifeState.Death, false);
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
