/*
 * Item effect that turns on the damage-type immunity described by Data for the target, keyed by
 * the item's SourceKey.
 */
using Game;
using System.Threading.Tasks;
using UnityEngine;
using GamePlayEvent;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("免疫伤害类型效果")]
    public class Item_ImmuneDamageOption : ItemBaseOption
    {
        public ImmunDamageData Data = new ImmunDamageData();

        public override async Task Run(MOD_Dynamic_Item item, BattleRole source, BattleRole target, MOD_Dynamic_Item sourceItem = null)
        {
            BuffHelper.ActiveImmunizationDamageType(target, item.SourceKey, Data);
        }
    }

}
