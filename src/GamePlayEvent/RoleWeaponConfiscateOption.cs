/*
 * Confiscates a target role's weapons. Run resolves the role and passes each of its first two
 * weapon slots to ConfiscateWeapon, which decides for each weapon whether to unequip it or remove
 * it.
 */
using Sirenix.OdinInspector;
using System.Threading.Tasks;

namespace GamePlayEvent
{
    [LabelText("没收角色武器")]
    public class RoleWeaponConfiscateOption : BaseOption
    {
        [LabelText("目标人物")]
        public TargetData Target_Role = new TargetData();

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_Role role = null;


            if (Target_Role != null)
            {
                var target = Target_Role.GetTarget(element);
                if (target != null)
                {
                    role = target.Role;
                }
            }

            if (role == null)
            {
                return;
            }

            RoleData Data = role.GetRoleData();
            // Slot 0 is processed whenever the list has entries and the slot is non-null.
            if (Data.Weapons.Count > 0 && Data.Weapons[0] != null)
            {
                var weapon = Data.Weapons[0];
                await ConfiscateWeapon(weapon, Data.Role);

            }
            // Slot 1 is processed only when the list holds exactly two entries.
            if (Data.Weapons.Count == 2 && Data.Weapons[1] != null)
            {
                var weapon = Data.Weapons[1];
                await ConfiscateWeapon(weapon, Data.Role);

            }



        }
        public async Task ConfiscateWeapon(MOD_Dynamic_Item weapon, Game.BattleRole role)
        {
            // Mythical weapons are only unequipped, not removed. Any other weapon is removed as an
            // item.
            if (weapon.HaveAttr(EItemAttr.Mythical))
            {

                await weapon.UnEquipWeapon(role, false);

            }
            else
            {
                await weapon.RemoveItem(role);

            }

        }

    }
}
