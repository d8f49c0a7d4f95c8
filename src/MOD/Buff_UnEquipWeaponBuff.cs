/*
 * Unequips every non-null weapon in the target's weapon list one at a time, awaiting each
 * UnEquipWeapon call before starting the next.
 */
using System;
using Game;
using System.Threading.Tasks;
using UnityEngine;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("卸下武器")]
    public class Buff_UnEquipWeaponBuff : BaseBuffOption
    {
        [HideInInspector]
        public int Id;
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            //检查角色
            if (target != null)
            {
                // The weapon count is read again on each pass, and null slots are skipped.
                for (int i = 0; i < target.Data.Weapons.Count; i++)
                {
                    if (target.Data.Weapons[i] != null)
                    {
                        await target.Data.Weapons[i].UnEquipWeapon(target);
                    }
                }
            }
        }
    }
}
