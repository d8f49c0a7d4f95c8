/*
 * Opens a target role's bag for taking items. It resolves the role from Target, shows a narrator
 * message, and then opens the item storage panel with only the stealable items.
 */
using Cysharp.Threading.Tasks;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;


namespace GamePlayEvent
{
    [LabelText("打开角色背包")]
    public class OpenRoleBagPanel : BaseOption
    {
        public TargetData Target = new TargetData { ShowType = TargetData.EShowType.Npc };
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            var role = Target.GetTargetRole(element);
            if (role == null)
            {
                // If no role can be resolved, nothing is shown.
                return;
            }
            var roleData = role.GetRoleData();
            // Items flagged IsCannotBeStolen are left out. FindAll builds a new list, so the
            // role's bag is not changed here.
            List<MOD_Dynamic_Item> itemList = roleData.BagItems.FindAll((o) => { return o.IsCannotBeStolen == false; });
            // The narrator panel is awaited first, so the storage panel opens only after it. The
            // localized text is formatted with the role's name as argument 0.
            await PrefabSingleton<UINarratorPanel>.Instance.Open(string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("偷窃成功", ""), roleData.Name),null,"",false);
            await PrefabSingleton<UIItemStoragePanel>.Instance.Open(role, itemList,false,true,false);

        }
    }
}
