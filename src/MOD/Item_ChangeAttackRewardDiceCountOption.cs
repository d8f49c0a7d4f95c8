/*
 * Item option that adds extra reward or penalty dice to the source role's attack checks, or
 * removes them. Dice are keyed by the item's SourceKey so that a later removal deletes the same
 * entries. When AddOnce is set, an add is skipped if dice under that key already exist, which
 * stops repeated runs from stacking.
 */
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;

namespace MOD
{
    /// <summary>
    /// 改变检定时的奖惩骰
    /// </summary>
    [LabelText("改变攻击检定时的奖惩骰")]
    public class Item_ChangeAttackRewardDiceCountOption: ItemBaseOption
    {
        [LabelText("是否为移除")]
        public bool IsRemove;

        [LabelText("仅添加一次")]
        [ShowIf("@IsRemove == false")]
        public bool AddOnce;
        [LabelText("数量")]
        [ShowIf("@IsRemove == false")]
        public int Count;
        [LabelText("是否为临时骰")]
        public bool IsTemp;
        
        ///脚本入口函数
        public override async Task Run(MOD_Dynamic_Item item, BattleRole source, BattleRole target, MOD_Dynamic_Item sourceItem = null)
        {
            if (source != null)
            {
                if (IsRemove)
                {
                    // Removal works by key only, so Count and AddOnce play no part here.
                    source.Data.AttackExtraDice.RemoveDice(item.SourceKey);
                }
                else
                {
                    var canAddFlag = true;

                    if (AddOnce)
                    {
                        if (source.Data.AttackExtraDice.HaveDiceKey(item.SourceKey))
                        {
                            canAddFlag =  false;
                        }
                    }

                    if (canAddFlag)
                    {
                        source.Data.AttackExtraDice.AddDice(IsTemp,Count,item.SourceKey);
                    }
                }
            }
        }
    }
}
