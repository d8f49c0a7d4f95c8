/*
 * Changes the charge of one configured item on each role that GetTargets returns for TargetType
 * and TargetAddData. OnAction looks up the item by ItemId on every such role. _SetCharge then
 * turns CalculateType and Value into a new charge and passes it to the item's SetCharge along with
 * EnableReplaceConfig.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    [LabelText("修改道具充能")]
    public class Buff_ItemChargeChangeOption : BaseBuffOption
    {
        [LabelText("目标类型")]
        public EBuffOptionTargetType TargetType;

        [ValueDropdown("@MODHelper.EditorConfigItemList")] 
        [LabelText("道具ID")]
        public int ItemId = 0;

        [LabelText("计算方式")] 
        public ECalculationType CalculateType;

        [LabelText("改变值")] 
        public int Value = 0;

        [LabelText("仅修改装备中的道具充能")] 
        public bool ChangeEquipItem = false;
        
        [LabelText("允许替代充能效果")] 
        public bool EnableReplaceConfig = false;
        
        [LabelText("目标类型额外配置")] 
        public BuffTargetAdditionalData TargetAddData = new BuffTargetAdditionalData();
        
        public override async Task OnAction(BuffData buff, Game.BattleRole target, object[] paramArgs = null)
        {
            List<Game.BattleRole> targets = GetTargets(buff, target, TargetType, TargetAddData);

            for (int i = 0; i < targets.Count; i++)
            {
                MOD_Dynamic_Item item = null;
                if (ChangeEquipItem)
                {
                    // With ChangeEquipItem set, matching items still in the bag are passed over.
                    // Either way Find takes only the first match, so at most one item per role
                    // changes.
                    item = targets[i].AllItem.Find(o => o.Id == ItemId && o.InState != EItemInState.InBag);
                }
                else
                {
                    item = targets[i].AllItem.Find(o => o.Id == ItemId);

                }

                if (item != null)
                {
                    await _SetCharge(targets[i], item);
                }
            }
        }

        private async Task _SetCharge(Game.BattleRole target, MOD_Dynamic_Item item)
        {
            int value = 0;
            // Example with Value 3 and a current charge of 5: Assignment gives 3, Increase gives 8
            // and Reduce gives 2. None, or any type not listed here, leaves value at 0, and
            // SetCharge is still called with it.
            switch (CalculateType)
            {
                case ECalculationType.Assignment:
                    value = Value;
                    break;
                case ECalculationType.Increase:
                    value = item.GetCharge(target.Data) + Value;
                    break;
                case ECalculationType.Reduce:
                    value = item.GetCharge(target.Data) - Value;
                    break;
                case ECalculationType.None:
                    break;
            }

            await item.SetCharge(target, value, EnableReplaceConfig);
        }
    }
}
