/*
 * Heals one side of a hit by a share of its damage. The hit is read from the first extra argument,
 * so the option acts only when fired with a Game.RoleHitData during a running fight.
 */
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    [LabelText("伤害吸血效果(需搭配伤害相关的触发节点使用)")]
    public class Buff_SuckBloodByDamageOption : BaseBuffOption
    {
        [LabelText("吸血比例")]
        public float Ratio = 1;
        
        /// <summary>
        /// The two flags hide each other in the inspector; if both are set, the attacker is healed,
        /// and with neither set nothing changes.
        /// </summary>
        [ShowIf("@AddToBeHitPlayer == false")]
        [LabelText("攻击方加血")]
        public bool AddToAttacker;
        
        [ShowIf("@AddToAttacker == false")]
        [LabelText("受击方加血")]
        public bool AddToBeHitPlayer;
        
        public override async Task OnAction(BuffData buff, Game.BattleRole target, object[] paramArgs = null)
        {
            //需配合伤害结尾或伤害开头使用
            if (BattleHelper.FightContent != null && paramArgs != null && paramArgs.Length != 0 && paramArgs[0] is Game.RoleHitData)
            {
                var tmpData = paramArgs[0] as Game.RoleHitData;
                var beHit = tmpData.Target;
                var attacker = tmpData.Attacker;
                // The heal rounds up: damage 7 with ratio 0.5 gives 3.5 and heals 4.
                var changeVal = Mathf.CeilToInt(tmpData.Damage * Ratio);
                ChangeAttrData changeAttrData = new ChangeAttrData(ERoleExtraAttribute.CurrentHp, changeVal.ToString());
                if (AddToAttacker)
                {
                    if (attacker != null)
                    {
                        // A missing attacker or hit role skips the heal.
                        await attacker.Data.ChangeAttr(true, changeAttrData);
                    }
                }
                else if (AddToBeHitPlayer)
                {
                    if (beHit != null)
                    {
                        await beHit.Data.ChangeAttr(true, changeAttrData);
                    }
                }
            }
        }
    }
}
