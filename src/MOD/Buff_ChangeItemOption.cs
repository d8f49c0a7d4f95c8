/*
 * Buff option that adds or removes the listed items for the roles GetTargets returns. With
 * AddProcessItem set, it instead gives each of those roles the item id passed as the first trigger
 * argument and opens an item-change tip for it.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("修改道具")]
    public class Buff_ChangeItemOption : BaseBuffOption
    {
        [LabelText("目标类型")]
        public EBuffOptionTargetType TargetType;
        [LabelText("目标类型额外配置")]
        public BuffTargetAdditionalData TargetAddData = new BuffTargetAdditionalData();
        [ShowIf("@AddProcessItem == false"), ValueDropdown("@MODHelper.EditorConfigItemList"), LabelText("道具id")]
        public List<int> ItemIds = new List<int>();
        [LabelText("修改类型")]
        public EAddChangeMode ChangeType;
        /// <summary>
        /// The editor shows this only for Add, but OnAction reads it whatever ChangeType is.
        /// </summary>
        [ShowIf("@ChangeType == EAddChangeMode.Add"), LabelText("添加加工成功所得道具（只能和加工成功后的触发节点使用）")]
        public bool AddProcessItem;

        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (AddProcessItem)
            {
                // Without an argument to read the item id from, nothing is given.
                if (paramArgs == null || paramArgs.Length == 0) return;
            }
            
            var hpBottomTargets = GetTargets(buff, target, TargetType, TargetAddData);
            for (int i = 0; i < hpBottomTargets.Count; i++)
            {
                var role = hpBottomTargets[i];
                if (role.Data != null)
                {
                    if (AddProcessItem)
                    {
                        // Unboxing cast: the first argument must be a boxed int item id. ItemIds
                        // is ignored on this path.
                        int addItemId = (int)paramArgs[0];
                        await role.Data.AddItem(addItemId);
                        // The tip opens once per target role, after that role's item is added.
                        await PrefabSingleton<UIRoleChangeInfoTipPanel>.Instance
                            .OpenOnceDefaultItemChange(addItemId);
                    }
                    else
                    {
                        // Ids are applied in list order, each one awaited; a repeated id is added
                        // or removed once per entry.
                        for (int j = 0; j < ItemIds.Count; j++)
                        {
                            // Change modes other than Add and Remove do nothing.
                            switch (ChangeType)
                            {
                                case EAddChangeMode.Add:
                                    await role.Data.AddItem(ItemIds[j]);
                                    break;
                                case EAddChangeMode.Remove:
                                    await role.Data.RemoveItem(ItemIds[j]);
                                    break;
                            }
                        }
                    }
                }
            }
        }
    }
}
