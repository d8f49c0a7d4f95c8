/*
 * Lends the role a configured item as its weapon for one battle action, then puts its old weapons
 * back. The current weapons are copied to a list and all of them are unequipped. The item built
 * from ItemId is equipped in slot 0, and a Buff_TriggerBattleActionEffect replays the last
 * recorded action on the last action's targets. Afterwards each old weapon is re-equipped from the
 * bag at its old slot index, and the lent item is removed from the bag.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sirenix.OdinInspector;

namespace MOD
{
    public class Buff_ExchangeOption : BaseBuffOption
    {
        [LabelText("角色技能id")]
        [ValueDropdown("@MODHelper.EditorRoleSkillIdList")]
        public int BattleSkillId;
        
        [LabelText("道具id")]
        [ValueDropdown("@MODHelper.EditorConfigItemList")]
        public int ItemId;

        public override async Task OnAction(BuffData buff, Game.BattleRole target, object[] paramArgs = null)
        {
            //卸下旧武器，装备新道具
            List<MOD_Dynamic_Item> weapons = new List<MOD_Dynamic_Item>();
            // The copy keeps the old weapons and their slot order for re-equipping after the
            // action.
            weapons.AddRange(target.Data.Weapons);
            for (var i = 0; i < target.Data.Weapons.Count; i ++)
            {
                var tmpData = target.Data.Weapons[i];
                if (tmpData != null)
                {
                    await tmpData.UnEquipWeapon(target, false);
                }
            }
            var tempWeapon = Singleton<ResManager>.Instance.ItemFactory.GetData(ItemId);
            await tempWeapon.EquipWeapon(target, 0, true);

            await new Buff_TriggerBattleActionEffect()
            {
                TargetType = EBuffOptionTargetType.BuffTarget,
                UseLastRecord = true,
                UseLastActionTargets = true
            }.OnAction(buff, target, paramArgs);

            for (var i = 0; i < weapons.Count; i++)
            {
                var tmpData = weapons[i];
                if (tmpData != null)
                {
                    var tmpRes = target.Data.BagItems.Find(o => o.Id == tmpData.Id);
                    if (tmpRes != null)
                    {
                        await tmpRes.EquipWeapon(target, i, true);
                    }
                }
            }

            var bagItem = target.Data.BagItems.Find(o => o.Id == ItemId);
            if (bagItem != null)
            {
                await bagItem.RemoveItem(target);
            }
        }
    }
}
