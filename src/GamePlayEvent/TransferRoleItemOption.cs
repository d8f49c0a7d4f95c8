/*
 * Moves all possessions from one role to another. Both roles are resolved from their TargetData,
 * and every item in the giver's AllItem is added to the heir's bag. The giver's items and its
 * weapon, equipment and bag lists are then cleared. Gold, bullets, parts and moon light stones are
 * added to the heir and set to zero on the giver.
 */
using Sirenix.OdinInspector;
using System;
using System.Threading.Tasks;
using UnityEngine;

namespace GamePlayEvent
{
    [LabelText("角色继承物品")]
    [HelpLink("https://docs.example/mod-guide#l6vuM")]
    public class TransferRoleItemOption : BaseOption
    {
        [LabelText("发起人")]
        public TargetData TransferRole = new TargetData { ShowType = TargetData.EShowType.Npc };
        [LabelText("继承人")]
        public TargetData TransferTarget = new TargetData { ShowType = TargetData.EShowType.Npc };
   
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MOD_Entity_Role transferRole = null;


            if (TransferRole != null)
            {
                var target = TransferRole.GetTarget(element);
                if (target != null)
                {
                    transferRole = target.Role;
                }
            }

            MOD_Entity_Role targetRole = null;
            if (TransferTarget != null)
            {
                var target = TransferTarget.GetTarget(element);
                if (target != null)
                {
                    targetRole = target.Role;
                }
            }

            // If either role is missing, a message is logged and nothing changes.
            if (transferRole==null||targetRole == null)
            {
                Debug.Log("角色为空无法转移");
                return;
            }

            //卸载并还原身上的道具到包里
            var transData = transferRole.GetRoleData();
            var targetData = targetRole.GetRoleData();

            // Items are added to the heir before the giver's items and lists are cleared.
            var unEquipTempBag = transData.Role.AllItem;

            for (var i = 0; i < unEquipTempBag.Count; i++)
            {
                targetData.BagItems.Add(unEquipTempBag[i]);
            }
            await transData.ClearAllItem();
            // The three lists are also cleared explicitly after ClearAllItem.
            transData.Weapons.Clear();
            transData.Equips.Clear();
            transData.BagItems.Clear();

            // Each amount is added, then zeroed. For example, a giver with 30 gold and an heir
            // with 10 leaves the heir with 40 and the giver with 0. If both targets resolve to the
            // same role, the amount doubles and is then reset to 0.
            targetData.Gold += transData.Gold;
            transData.Gold = 0;

            targetData.Bullet += transData.Bullet;
            transData.Bullet = 0;

            targetData.Parts += transData.Parts;
            transData.Parts = 0;

            targetData.MoonLightStone += transData.MoonLightStone;
            transData.MoonLightStone = 0;

        }
    }
}
