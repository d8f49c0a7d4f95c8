/*
 * Reward option that gives items to, or takes them from, each target from GetTargets. It can pick
 * the item from a pool, equip it on gain and queue it for removal when the battle ends. For each
 * target it picks one item id and repeats the add or remove ChangeCount times. It then records the
 * end-of-battle removal in FightContent.RemoveItemsOnBattleEnd and writes a single item-change log
 * entry. The item's display name comes from the ResManager item table, looked up by unique id.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Game;
using GamePlayEvent;
using Sirenix.OdinInspector;

namespace MOD
{
    /// <summary>
    /// 【Task化】MOD 配置【战斗触发机制】随机事件 道具变化
    /// </summary>
    [LabelText("道具变化")]
    public class BattleRandomEvent_ItemChangeOption : BattleRandomEventBaseOption
    {
        /// <summary>
        /// Used when UseRandomPool is off, and also when the pool is empty.
        /// </summary>
        [ShowIf("@UseRandomPool == false"), ValueDropdown("@MODHelper.EditorConfigItemList"), LabelText("道具id")]
        public int ItemId;
        [ShowIf("@UseRandomPool == true"), ValueDropdown("@MODHelper.EditorConfigItemList"), LabelText("随机道具池")]
        public List<int> ItemPool = new List<int>();
        [LabelText("使用随机池")]
        public bool UseRandomPool;
        
        /// <summary>
        /// Number of times the add or remove is repeated per target; zero or less changes nothing
        /// and logs nothing, though the end-of-battle removal can still be queued.
        /// </summary>
        [LabelText("变化数量")]
        public int ChangeCount = 1;
        
        [LabelText("变化类型")]
        public EAddChangeMode ChangeType;
        
        [LabelText("目标类型")]
        public ETargetType TargetType;

        /// <summary>
        /// Read only in Add mode; after each add it equips the first matching item the target
        /// holds.
        /// </summary>
        [ShowIf("@ChangeType == EAddChangeMode.Add")]
        [LabelText("直接装备")]
        public bool EquipOnGet;
        
        [LabelText("战斗结束后移除")]
        public bool RemoveOnBattleEnd;
        
        public override async Task Run(BattleRole role)
        {
            if (role == null)
            {
                return;
            }
            
            List<ItemData> ItemTable = Singleton<ResManager>.Instance.ItemFactory.Items;

            var targets = GetTargets(role, TargetType);
            for (int i = 0; i < targets.Count; i++)
            {
                var target = targets[i];
                bool canAddLog = false;
                int finalItemId = 0;
                // The pool is drawn once per target, so different targets can get different items,
                // while all ChangeCount repeats for one target use the same id.
                if (UseRandomPool && ItemPool.Count > 0)
                {
                    var random = BattleHelper.RandomRange(0, ItemPool.Count);
                    finalItemId = ItemPool[random];
                }
                else
                {
                    finalItemId = ItemId;
                }

                for (int j = 0; j < ChangeCount; j++)
                {
                    if (ChangeType == EAddChangeMode.Add)
                    {
                        canAddLog = true;
                        await target.Data.AddItem(finalItemId);
                        if (EquipOnGet)
                        {
                            // The added item is found again by id among the target's current
                            // items; Find returns the first match, so with duplicates the earliest
                            // held copy is the one equipped.
                            var cur = target.GetCurrentAllItem();
                            MOD_Dynamic_Item filterItem = cur.Find(o => o.Id == finalItemId);
                            if (filterItem != null && filterItem.Config != null)
                            {
                                if (filterItem.Config.ItemType == EItemType.Equipe)
                                {
                                    await filterItem.EquipItem(target);
                                }
                                else if (filterItem.Config.ItemType == EItemType.Weapon)
                                {
                                    //处理武器
                                    if (target.Data.Weapons != null)
                                    {
                                        // A single held weapon is always unequipped; with two
                                        // held, slot 0 is cleared, and slot 1 is cleared only when
                                        // the new weapon's DoubleWeapon flag is set.
                                        if (target.Data.Weapons.Count == 1)
                                        {
                                            if (target.Data.Weapons[0] != null)
                                            {
                                                await target.Data.Weapons[0].UnEquipWeapon(target);
                                            }
                                        }
                                        else if (target.Data.Weapons.Count == 2)
                                        {
                                            if (target.Data.Weapons[0] != null)
                                            {
                                                await target.Data.Weapons[0].UnEquipWeapon(target);
                                            }
                                            if (filterItem.Config.Weapon.DoubleWeapon)
                                            {
                                                if (target.Data.Weapons[1] != null)
                                                {
                                                    await target.Data.Weapons[1].UnEquipWeapon(target);
                                                }
                                            }
                                        }
                                    }

                                    // The new weapon always goes into slot 0.
                                    await filterItem.EquipWeapon(target, 0);
                                }
                            }
                        }
                    }
                    else if (ChangeType == EAddChangeMode.Remove)
                    {
                        var cur = target.GetCurrentAllItem();
                        MOD_Dynamic_Item filterItem = null;
                        filterItem = cur.Find(o => o.Id == finalItemId);
                        // Removing an item the target doesn't hold is skipped quietly; if nothing
                        // is removed in any repeat, no log is written.
                        if (filterItem != null)
                        {
                            canAddLog = true;
                            await filterItem.RemoveItem(target);
                        }
                    }
                }

                // Ids of 0 or below, such as the default ItemId, are never queued for removal.
                if (finalItemId > 0)
                {
                    //战后移除
                    if (RemoveOnBattleEnd)
                    {
                        // One list per target, created on first use; the Contains check keeps each
                        // id in it at most once, even when several events add the same item.
                        if (BattleHelper.FightContent.RemoveItemsOnBattleEnd.ContainsKey(target) == false)
                        {
                            BattleHelper.FightContent.RemoveItemsOnBattleEnd[target] = new List<int>();
                        }

                        if (BattleHelper.FightContent.RemoveItemsOnBattleEnd[target].Contains(finalItemId) == false)
                        {
                            BattleHelper.FightContent.RemoveItemsOnBattleEnd[target].Add(finalItemId);
                        }
                    }
                }

                // One log entry per target, whatever ChangeCount is; the entry names the item but
                // not the count.
                if (canAddLog)
                {
                    LocalizationKeyData itemName = new LocalizationKeyData();
                    var item = ItemTable.Find(o => o.GetUniqueId() == finalItemId);
                    // An id missing from the item table still logs, using a default
                    // LocalizationKeyData name.
                    if (item != null)
                    {
                        itemName = item.ItemName;
                    }
                    if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null)
                    {
                        BattleSkillEffectLogData log = new BattleSkillEffectLogData()
                        {
                            LogType = EBattleLogType.BattleSkill,
                            EffectType = EBattleLogEffectType.ItemChange,
                        };
                        BattleHelper.FightContent.LogRecorder.AddBattleSkillEffectLog(log, target, ChangeType == EAddChangeMode.Add, itemName);
                    }
                }
            }
        }
    }
}
