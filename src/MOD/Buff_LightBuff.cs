/*
 * Deals damage from the buffed role to the first enemy in the fight whose config id equals
 * EnemyId, scaled by the buff's layer count.
 */
using System;
using Game;
using System.Threading.Tasks;
using Game.SkillData;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("光明的被动效果")]
    public class Buff_LightBuff : BaseBuffOption
    {
        [LabelText("伤害值")]
        public int DamageValue;
        [LabelText("敌人ID")]
        public int EnemyId;
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            // Example: 3 layers and DamageValue 10 give 30, which is used as the hit value, the
            // displayed value string and the amount passed to SetDamage.
            int damage = buff.CurLayer * DamageValue;
            // If no enemy has that config id, nothing happens.
            BattleNpcRole role = BattleHelper.FightContent.AllEnemies.Find((o) => { return o.Data.ConfigId == EnemyId; });
            if (role != null)
            {
                RoleHitData hitData = new RoleHitData(new DamageData() { Value = damage.ToString(), DamageType = EDamageType.Ordinary }, new DamageAdditionalData(), damage, 0, false);
                hitData.Attacker = target;
                hitData.Target = role;
                await role.SetDamage((uint)damage, true, true, hitData);
            }
        }
    }
}
