/*
 * Item effect that gives items to the target or removes them from it. With IsRemove and IsSelf
 * both set, it instead removes the used item from its own holder. The ids come from Items as
 * listed, or from RandomCount random picks out of Items, and an id that appears repeatedly is
 * acted on repeatedly. Each change made during the battle result stage is recorded in the fight
 * log. GetOptionLocalization describes the listed items one unit each.
 */
using Game;
using GamePlayEvent;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MOD
{
    [LabelText("增加物品")]
    public class Item_AddItemOption : ItemBaseOption
    {
        [LabelText("移除道具")] public bool IsRemove;
        [LabelText("仅移除自身")] public bool IsSelf;
        [ShowIf("@IsSelf == false"),LabelText("道具ID"), ValueDropdown("@MODHelper.EditorConfigItemList")] public List<int> Items = new List<int>();
        [LabelText("随机")] public bool IsRandom;
        [ShowIf("@IsRandom"), LabelText("随机个数")] public int RandomCount;

        public override async Task Run(MOD_Dynamic_Item item, Game.BattleRole source, Game.BattleRole target, MOD_Dynamic_Item sourceItem = null)
        {
            // A null item, source or target ends the call with nothing changed, including on the
            // self-removal path.
            if(item == null || source == null || target == null)
            {
                return;
            }

            // Self-removal ignores Items and the random settings and returns right after logging.
            if (IsRemove && IsSelf)
            {
                // Removal needs the item's holder. The log step below runs whether or not a holder
                // was found.
                if (item.SourceRole != null)
                {
                    //移除自身
                    await item.RemoveItem(item.SourceRole);
                }

                //输出记录
                if (BattleHelper.IsInBattle && BattleHelper.FightContent.CurrentPhase == EFightPhase.ResultStage && BattleHelper.FightContent.LogRecorder != null)
                {
                    LocalizationKeyData name = new LocalizationKeyData();
                    var itemInfo = Singleton<ResManager>.Instance.ItemFactory.Find(item.Id);
                    if (itemInfo != null)
                    {
                        name = itemInfo.ItemName;
                    }
                    BattleSkillEffectLogData logData = new BattleSkillEffectLogData() { LogType = EBattleLogType.BattleSkill, EffectType = EBattleLogEffectType.ItemChange };
                    BattleHelper.FightContent.LogRecorder.AddBattleSkillEffectLog(logData, item.SourceRole, false, name);
                }
                return;
            }

            List<int> items = new List<int>();
            // Picks are independent, so the same id can be drawn more than once. Items must be
            // non-empty whenever RandomCount is above zero, since every pick indexes into it.
            if (IsRandom)
            {
                //随机赋予道具
                for (int i = 0; i < RandomCount; i++)
                {
                    int itemId = Items[BattleHelper.RandomRange(0, Items.Count - 1)];
                    items.Add(itemId);
                }
            }
            else
            {
                //固定道具
                items.AddRange(Items);
            }

            // Each entry is handled once, so an id listed twice is added twice, or has its removal
            // run twice.
            for (int i = 0; i < items.Count; i++)
            {
                int itemId = items[i];
                //移除道具
                if (IsRemove)
                {
                    // Removal takes away every copy of this id the target holds, not just one. An
                    // id the target lacks is skipped with no log entry.
                    List<MOD_Dynamic_Item> curItems = target.GetCurrentAllItem().FindAll(o => o.Id == itemId);
                    if (curItems != null && curItems.Count > 0)
                    {
                        for (int j = 0; j < curItems.Count; j++)
                        {
                            await curItems[j].RemoveItem(target);
                        }

                        //输出记录
                        if (BattleHelper.IsInBattle && BattleHelper.FightContent.CurrentPhase == EFightPhase.ResultStage && BattleHelper.FightContent.LogRecorder != null)
                        {
                            LocalizationKeyData name = new LocalizationKeyData();
                            var itemInfo = Singleton<ResManager>.Instance.ItemFactory.Find(itemId);
                            if (itemInfo != null)
                            {
                                name = itemInfo.ItemName;
                            }
                            BattleSkillEffectLogData logData = new BattleSkillEffectLogData() { LogType = EBattleLogType.BattleSkill, EffectType = EBattleLogEffectType.ItemChange };
                            BattleHelper.FightContent.LogRecorder.AddBattleSkillEffectLog(logData, target, false, name);
                        }
                    }
                }
                else
                {
                    //增加道具
                    await target.Data.AddItem(itemId, null, true, true, true);

                    //输出记录
                    if (BattleHelper.IsInBattle && BattleHelper.FightContent.CurrentPhase == EFightPhase.ResultStage && BattleHelper.FightContent.LogRecorder != null)
                    {
                        // Additions are logged with the added flag true and removals with false,
                        // both against target.
                        LocalizationKeyData name = new LocalizationKeyData();
                        var itemInfo = Singleton<ResManager>.Instance.ItemFactory.Find(itemId);
                        if (itemInfo != null)
                        {
                            name = itemInfo.ItemName;
                        }
                        BattleSkillEffectLogData logData = new BattleSkillEffectLogData() { LogType = EBattleLogType.BattleSkill, EffectType = EBattleLogEffectType.ItemChange };
                        BattleHelper.FightContent.LogRecorder.AddBattleSkillEffectLog(logData, target, true, name);
                    }
                }
            }
        }

        public override string GetOptionLocalization()
        {
            string showContent = "";
            // Self-removal gets no description text, because it names no item.
            if (!IsSelf)
            {
                //显示道具名称
                List<string> descs = new List<string>();

                var items = Singleton<ResManager>.Instance.ItemFactory.Items;
                for (int i = 0; i < Items.Count; i++)
                {

                    // Items are matched by GetUniqueId, and ids with no match are left out.
                    var item = items.Find(o => o.GetUniqueId() == Items[i]);
                    if (item != null)
                    {
                        string name = item.GetUniqueId().ToString();
                        if (!string.IsNullOrEmpty(item.ItemName.InputText))
                        {
                            name = item.ItemName.GetValue();
                        }
                        // Each listed id is described as a change of one unit, whichever mode Run
                        // uses.
                        string desc = (IsRemove ? Singleton<LocalizationHandler>.Instance.GetGlobalValue("减少") : Singleton<LocalizationHandler>.Instance.GetGlobalValue("增加")) + " 1 " + name;
                        descs.Add(desc);
                    }
                }

                for (int i = 0; i < descs.Count; i++)
                {
                    showContent += descs[i];
                    if (i < descs.Count - 1)
                    {
                        showContent += ",";
                    }
                }
            }

            return showContent;
        }
    }

}
