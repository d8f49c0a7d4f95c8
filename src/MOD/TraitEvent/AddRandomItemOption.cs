/*
 * Gives a role items from ItemPool. If AddCount covers the whole pool, every entry is added once
 * in pool order; otherwise AddCount pool positions are drawn at random without replacement.
 */
using Sirenix.OdinInspector;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

namespace MOD.TraitEvent
{
    [LabelText("添加随机道具")]
    public class AddRandomItemOption:BaseTraitOption
    {
        [ValueDropdown("@MODHelper.EditorConfigItemList")]
        [LabelText("道具池")]
        public List<int> ItemPool = new List<int>();
        [LabelText("添加数量")]
        public int AddCount;
        
        public override async Task Active(RoleData role, MOD_Dynamic_Trait trait, params object[] param)
        {
            if(AddCount>0)
            {
                List<int> toAdd = new List<int>();
                // Draws remove entries from this copy, not from ItemPool, so the configured pool
                // stays intact across activations.
                toAdd.AddRange(ItemPool);
                if(AddCount>= ItemPool.Count)
                {
                    for (int i = 0; i < ItemPool.Count; i++)
                    {
                        int itemId = ItemPool[i];
                        await role.AddItem(itemId);
                    }
                }
                else
                {
                    // Example: pool [5, 8, 9] with AddCount 2 draws one index from three entries,
                    // removes it, then draws from the remaining two; an id listed twice in the
                    // pool can still be added twice.
                    for (int i = 0; i < AddCount; i++)
                    {
                        int randomIndex = BattleHelper.RandomRange(0, toAdd.Count);
                        int itemId = toAdd[randomIndex];
                        await role.AddItem(itemId);
                        toAdd.RemoveAt(randomIndex);
                    }
                }
            }
        }
    }
}
