/*
 * Item option that, when run, flags its own item as dealing a fixed damage type and stores
 * DamageType on that item; source and target are not used.
 */
using System.Threading.Tasks;
using Game;
using Game.SkillData;
using Sirenix.OdinInspector;

namespace MOD
{
    /// <summary>
    /// 改变固定伤害属性
    /// </summary>
    [LabelText("改变伤害类型")]
    public class Item_ChangeFixedDamageTypeOption : ItemBaseOption
    {
        [LabelText("伤害类型")]
        public EDamageType DamageType;

        ///脚本入口函数
        public override async Task Run(MOD_Dynamic_Item item, BattleRole source, BattleRole target,
            MOD_Dynamic_Item sourceItem = null)
        {
            if (item != null)
            {
                item.IsFixedDamageType = true;
                item.FixedDamageType = DamageType;
            }
        }
    }
}
