/*
 * Buff option that scales a damage value carried in the trigger arguments and rounds the scaled
 * result up to a whole number. Its removal does nothing.
 */
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;
using UnityEngine;


namespace MOD
{
    [LabelText("修改战斗行为伤害倍数(仅与战斗行为造成伤害的触发节点搭配生效)")]
    public class Buff_BattleBehaviorDamageAddDataOption : BaseBuffOption
    {
        /// <summary>
        /// Legacy integer ratio: any value other than 1 overrides NewDamageRatio.
        /// </summary>
        [HideInInspector, LabelText("伤害倍数(旧)")]
        public int DamageRatio = 1;
        
        [LabelText("伤害倍数")]
        public float NewDamageRatio = 1;
        
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (buff == null) return; 
            // Acts only when the second argument is a DamageValueData; any other call leaves
            // damage unchanged.
            if (paramArgs != null && paramArgs.Length > 1 &&
                paramArgs[1] is Game.FubenCreator.DamageValueData damageValue)
            {
                if (damageValue != null)
                {
                    float tempDamageRatio = 1;
                    if (DamageRatio != 1)
                    {
                        tempDamageRatio = DamageRatio;
                    }
                    else
                    {
                        tempDamageRatio = NewDamageRatio;
                    }
                    
                    // Example: Value 10 with ratio 1.25 gives 12.5, which CeilToInt rounds up to
                    // 13.
                    damageValue.Value = Mathf.CeilToInt(damageValue.Value * tempDamageRatio);
                }
            }
        }

        public override async Task OnRemove(BuffData buff, BattleRole target)
        {
        }
    }
}
