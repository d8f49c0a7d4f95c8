/*
 * Adds items to, or removes items from, the acting role (data.Self), repeating the step
 * ChangeCount times. Each repetition picks one item by id, tag, keyword or damage attribute. Adds
 * take the first matching entry in the global item table, and removes search the role's current
 * items. After the loop, at most one log entry is written, naming the item from the last
 * successful change.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MOD;
using Sirenix.OdinInspector;

namespace BattleSkillEvent
{
    [LabelText("道具变化")]
    [HelpLink("https://docs.example/battle-skill-events#ywfLS")]
    public class ItemChangeOption : BattleSkillBaseOption
    {
        /// <summary>
        /// Selects which of ItemId, ItemTag, ItemAttr or DamageAttr is used to match an item.
        /// </summary>
        public enum EItemChangeType
        {
            [LabelText("道具id")] ItemId,
            [LabelText("道具标签")] ItemTag,
            [LabelText("道具关键词")] ItemAttr,
            [LabelText("道具额外属性")] DamageAttr,
        }

        [LabelText("变化类型")]
        public EAddChangeMode ChangeType;

        [LabelText("道具筛选类型")]
        public EItemChangeType ItemType;

        [ShowIf("@ItemType == EItemChangeType.ItemId", true)]
        [ValueDropdown("@MODHelper.EditorConfigItemList")]
        [LabelText("道具id")]
        public int ItemId;

        /// <summary>
        /// Matched with Contains against the item's TagList, both in the item table and in the
        /// role's item configs.
        /// </summary>
        [ShowIf("@ItemType == EItemChangeType.ItemTag", true)]
        [LabelText("道具标签")]
        public string ItemTag;

        [ShowIf("@ItemType == EItemChangeType.ItemAttr", true)]
        [LabelText("道具关键词")]
        public EItemAttr ItemAttr;

        [ShowIf("@ItemType == EItemChangeType.DamageAttr", true)]
        [LabelText("道具额外属性")]
        public EDamageAttr DamageAttr;
        
        /// <summary>
        /// Number of repetitions. A value of 0 or less changes nothing and writes no log.
        /// </summary>
        [LabelText("变化数量")]
        public int ChangeCount;
        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            if (data == null)
            {
                return;
            }

            // canAddLog becomes true after any successful repetition. finalItemId is overwritten
            // on each success, so only the last item is named in the log.
            var canAddLog = false;
            var finalItemId = 0;
            var itemTable = Singleton<ResManager>.Instance.ItemFactory.Items;
            for (int i = 0; i < ChangeCount; i++)
            {
                // Change types other than Add and Remove, such as SetLayer, make every repetition
                // do nothing.
                if (ChangeType == EAddChangeMode.Add)
                {
                    switch (ItemType)
                    {
                        case EItemChangeType.ItemId:
                            canAddLog = true;
                            finalItemId = ItemId;
                            await data.Self.Data.AddItem(ItemId);
                            break;
                        case EItemChangeType.ItemTag:
                            // Find returns the first table entry carrying the tag, so every
                            // repetition adds the same item. For example, ChangeCount 3 adds that
                            // item three times.
                            var taggedItem = itemTable.Find((o) => o.TagList.Contains(ItemTag));
                            if (taggedItem == null)
                            {
                                // This continue is inside a switch, so it moves on to the next
                                // repetition of the for loop.
                                continue;
                            }
                            canAddLog = true;
                            finalItemId = taggedItem.GetUniqueId();
                            await data.Self.Data.AddItem(taggedItem.GetUniqueId());
                            break;
                        case EItemChangeType.ItemAttr:
                            var attrItem = itemTable.Find((o) => o.ItemAttrValue.Contains(ItemAttr));
                            if (attrItem == null)
                            {
                                continue;
                            }
                            canAddLog = true;
                            finalItemId = attrItem.GetUniqueId();
                            await data.Self.Data.AddItem(attrItem.GetUniqueId());
                            break;
                        case EItemChangeType.DamageAttr:
                            var damageAttrItem = itemTable.Find((o) => o.GetConfigDamageAttr().Contains(DamageAttr));
                            if (damageAttrItem == null)
                            {
                                continue;
                            }
                            canAddLog = true;
                            finalItemId = damageAttrItem.GetUniqueId();
                            await data.Self.Data.AddItem(damageAttrItem.GetUniqueId());
                            break;
                    }
                }
                else if (ChangeType == EAddChangeMode.Remove)
                {
                    // Fetched again on every repetition, and each repetition removes at most one
                    // matching item.
                    var allEquipItems = data.Self.GetCurrentAllItem();
                    MOD_Dynamic_Item itemData = null;
                    switch (ItemType)
                    {
                        case EItemChangeType.ItemId:
                            // Matches the dynamic item's Id. The log lookup later compares that id
                            // with GetUniqueId in the item table.
                            itemData = allEquipItems.Find((o) => o.Id == ItemId);
                            break;
                        case EItemChangeType.ItemTag:
                            itemData = allEquipItems.Find((o) => o.Config.TagList.Contains(ItemTag));
                            break;
                        case EItemChangeType.ItemAttr:
                            itemData = allEquipItems.Find((o) => o.Config.ItemAttrValue.Contains(ItemAttr));
                            break;
                        case EItemChangeType.DamageAttr:
                            itemData = allEquipItems.Find((o) => o.HaveWeaponDamageAttr(DamageAttr));
                            break;
                    }

                    if (itemData != null)
                    {
                        canAddLog = true;
                        finalItemId = itemData.Id;
                        await itemData.RemoveItem(data.Self);
                    }
                }
            }

            if (canAddLog)
            {
                var attrName = new LocalizationKeyData();
                // If no table entry matches, the name stays an empty key. The entry always names
                // data.Self, and its add or remove direction comes from ChangeType.
                var itemKey = itemTable.Find((o) => o.GetUniqueId() == finalItemId);
                if (itemKey != null)
                {
                    attrName = itemKey.ItemName;
                }
                if (BattleHelper.IsInBattle)
                {
                    if (BattleHelper.FightContent.LogRecorder != null)
                    {
                        var log = new BattleSkillEffectLogData { LogType = EBattleLogType.BattleSkill, EffectType = EBattleLogEffectType.ItemChange  };
                        BattleHelper.FightContent.LogRecorder.AddBattleSkillEffectLog(log, data.Self, ChangeType == EAddChangeMode.Add, attrName);
                    }
                }
            }
        }
    }
}
