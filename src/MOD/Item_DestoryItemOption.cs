/*
 * Item option that destroys items. It removes either the item running this option from its holder,
 * or one of each listed item id from the target's data. During the battle result stage, each
 * listed-id removal also writes an item-change entry to the battle log, named from the item table
 * when the id is found there. GetOptionLocalization builds a comma-joined "reduce 1 name" phrase
 * for each listed id that exists in the item table, and returns nothing in the self case.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;

namespace MOD
{
   
    [LabelText("销毁物品")]
    public class Item_DestoryItemOption: ItemBaseOption
    {
        /// <summary>
        /// When set, Items is hidden in the inspector and Run ignores it.
        /// </summary>
        [LabelText("为自身")]
        public bool IsSelf;

        [ShowIf("@IsSelf == false")]
        [LabelText("道具ID")]
        [ValueDropdown("@MODHelper.EditorConfigItemList")]
        public List<int> Items = new List<int>();

        ///脚本入口函数
        public override async Task Run(MOD_Dynamic_Item item, BattleRole source, BattleRole target, MOD_Dynamic_Item sourceItem = null)
        {
            if (IsSelf)
            {
                if (item.SourceRole != null && item.SourceRole.Data != null)
                {
                    // Removes this exact item instance, with false passed through as RemoveItem's
                    // first argument.
                    await item.SourceRole.Data.RemoveItem(false, item);
                }
            }
            else
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    // Each list entry removes by id once, so an id listed twice is removed twice.
                    await target.Data.RemoveItem(Items[i]);
                    if (BattleHelper.IsInBattle && BattleHelper.FightContent.CurrentPhase == EFightPhase.ResultStage &&  BattleHelper.FightContent.LogRecorder != null)
                    {
                        // The log name stays as empty key data when the id is not in the item
                        // table.
                        LocalizationKeyData name = new LocalizationKeyData();
                        ItemData itemData= Singleton<ResManager>.Instance.ItemFactory.Find(Items[i]);
                        if (itemData != null)
                        {
                            name = itemData.ItemName;
                        }
                        var log = new BattleSkillEffectLogData()
                        {
                            LogType = EBattleLogType.BattleSkill,
                            EffectType = EBattleLogEffectType.ItemChange,
                        };
                        // Logged after each listed removal, whatever RemoveItem did for that id.
                        BattleHelper.FightContent.LogRecorder.AddBattleSkillEffectLog(log,target,false,name);
                    }
                }
            }
        }
        
               public override string GetOptionLocalization()
               {
                   var desc = "";
                   if (!IsSelf)
                   {
                       var descList = new List<string>();
                       List<ItemData> templist = Singleton<ResManager>.Instance.ItemFactory.Items;
                       for (int i = 0; i < Items.Count; i++)
                       {
                           ItemData item = templist.Find((o=>{return o.GetUniqueId() == Items[i];}));
                           if (item != null)
                           {
                               
                               // The numeric id is the fallback name when the item has no name
                               // text.
                               string itemName =  item.GetUniqueId().ToString();
                               if (!string.IsNullOrEmpty(item.ItemName.InputText))
                               {
                                   itemName = item.ItemName.GetValue();
                               }
                               
                               
                               
                               string addDesc = $"{Singleton<LocalizationHandler>.Instance.GetGlobalValue("减少")} 1 {itemName}";
                               descList.Add(addDesc);
                           }
                       }

                       // For example, two found ids give their two phrases joined by one comma.
                       // Ids missing from the item table are left out of the text.
                       for (int i = 0; i < descList.Count; i++)
                       {
                           desc += descList[i];
                           if (i < descList.Count - 1)
                           {
                               desc += ",";
                           }
                       }
                   }

                   return desc;
               }
    }
}
