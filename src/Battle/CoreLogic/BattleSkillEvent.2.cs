/*
 * Opens an item selection. It pushes a skill event that carries the owner id, the current item
 * client info, the item type and the converted filters, and then records the selection settings on
 * the context filter.
 */
using System;
using MOD;
using System.Collections.Generic;

namespace Battle.CoreLogic
{
    public partial class BattleSkillEvent
    {
        [Serializable]
        public partial class OpenItemSelectOption : BattleSkillBaseOption
        {
            //刷新前执行的过滤
            public List<ItemFilterData> ItemFilterList;
            //需要展示的道具
            public EItemType ItemType;
            //是否技能消耗行为
            public bool IsSkillConsume;
            //是否为无耗尽使用
            public bool IsNoCost;
        }

        public void OpenItemSelectEvent(BattleSkillBaseOption optionBase)
        {
            var option = optionBase as OpenItemSelectOption;

            // Each ItemFilterData is turned into its socket command in list order; the item list
            // is built from the item proxy at the moment of the push.
            _context.BattleProxy.PushSkillEvent(new Proto.MessageItemSelectSkillEvent
            {
                OwnerId = _context.OwnerId,
                ItemList = _context.ItemProxy.CreateItemClientInfo(),
                ItemType = option.ItemType,
                ItemDataList = option.ItemFilterList.ConvertAll(o => o.ToSocketCommand()),
            });

            // Stores the current event with the consume and no-cost flags on the filter's
            // ItemSelect, after the message has been pushed.
            _context.Filter.ItemSelect.Set(_event, option.IsSkillConsume, option.IsNoCost);
        }
    }
}
