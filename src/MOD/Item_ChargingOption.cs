/*
 * Item option that changes an item's charge when used. The item is either the one that owns this
 * option, on its holder, or an item found by ItemId in each target's inventory. Enter picks the
 * holder and item pairs, skipping Eat-tagged uses on roles whose system attribute forbids food.
 * _SetCharge then turns the calculation type and value into an absolute charge and passes it to
 * SetCharge. GetOptionLocalization only describes the non-self case without replacement config,
 * naming the configured item and the amount.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    /// <summary>
    /// 道具充能修改
    /// </summary>
    [LabelText("道具充能修改")]
    public class Item_ChargingOption : ItemBaseOption
    {
        [LabelText("为自身")]
        public bool IsSelf;
        [ShowIf("@IsSelf == false")]
        [LabelText("道具ID")]
        [ValueDropdown("@MODHelper.EditorConfigItemList")]
        public int ItemId;
        [LabelText("计算方式")]
        public ECalculationType CalculateType;
        [LabelText("改变值")]
        public int Value;
        /// <summary>
        /// Forwarded to SetCharge as its third argument. When set, GetOptionLocalization returns an
        /// empty description.
        /// </summary>
        [LabelText("允许替代充能效果")]
        public bool EnableReplaceConfig = false;
        ///脚本入口函数
        public override async Task Enter(MOD_Dynamic_Item item, ItemInfoData infoData, BattleRole source, List<BattleRole> targets,
            MOD_Dynamic_Item sourceItem = null)
        {
            if (IsSelf)
            {
                if (item.SourceRole != null)
                {
                    // In the self case an Eat use is skipped only when the holder has data, cannot
                    // take food, and infoData is present and tagged Eat. A null infoData never
                    // blocks.
                    if (item.SourceRole.Data != null && !item.SourceRole.Data.SystemAttribute.IsCanFood.Value && infoData != null && infoData.UseTag == EItemUseTag.Eat)
                    {
                        return;
                    }
                    await this._SetCharge(item.SourceRole, item);
                }
            }
            else if(targets != null)
            {
                for (int i = 0; i < targets.Count; i++)
                {
                    BattleRole role = targets[i];
                    // Mirror of the self check: the target is processed unless it has data, cannot
                    // eat, and the use is tagged Eat.
                    if (role.Data == null || role.Data.SystemAttribute.IsCanFood.Value || infoData == null || infoData.UseTag != EItemUseTag.Eat)
                    {
                        // Only the first held item whose Id equals ItemId is charged. Targets that
                        // do not hold it are skipped.
                        MOD_Dynamic_Item targetItem = role.AllItem.Find(o => { return o.Id == ItemId; });
                        if (targetItem != null)
                        {
                            await this._SetCharge(role, targetItem);
                        }
                    }
                }
            }
        }

        private async Task _SetCharge(BattleRole target,MOD_Dynamic_Item item )
        {
            if (target == null || item ==null)
            {
                return;
            }

            // A calculation type not listed below leaves value at 0, so the charge is set to 0.
            int value = 0;
            switch (this.CalculateType)
            {
                case ECalculationType.Assignment:
                    value = this.Value;
                    break;
                case ECalculationType.Increase:
                    // Relative modes start from this holder's current charge. For example, charge
                    // 3 with Value 2 gives 5 under Increase and 1 under Reduce; no clamping
                    // happens here.
                    value = item.GetCharge(target.Data) + this.Value;
                    break;
                case ECalculationType.Reduce:
                    value = item.GetCharge(target.Data) - this.Value;
                    break;
            }
            await item.SetCharge(target, value,EnableReplaceConfig);
        }

        public override string GetOptionLocalization()
        {
            if (!IsSelf)
            {
                if (!EnableReplaceConfig)
                {
                    var item = Singleton<ResManager>.Instance.ItemFactory.Items.Find((o) => { return o.GetUniqueId() == ItemId; });
                    if (item != null)
                    {
                            string itemName = item.GetUniqueId().ToString();
                            if (!string.IsNullOrEmpty(item.ItemName.InputText))
                            {
                                itemName = item.ItemName.GetValue();
                            }

                            string type = "";
                            switch (CalculateType)
                            {
                                case ECalculationType.Assignment:
                                    type = Singleton<LocalizationHandler>.Instance.GetGlobalValue("设置");
                                    break;
                                case ECalculationType.Increase:
                                    type = Singleton<LocalizationHandler>.Instance.GetGlobalValue("增加");
                                    break;
                                case ECalculationType.Reduce:
                                    type = Singleton<LocalizationHandler>.Instance.GetGlobalValue("减少");
                                    break;
                            }

                            // The amount is shown as an absolute value, and its direction comes
                            // only from the verb chosen by CalculateType.
                            return $"{itemName} {type} {Mathf.Abs(Value)} {Singleton<LocalizationHandler>.Instance.GetGlobalValue("充能")}";
                    }
                }
            }

            // Self targeting, replacement config or an item id missing from the item table all
            // give an empty description.
            return "";
        }
    }
}
