/*
 * Item effect that turns on the buff immunity described by Data for the target, keyed by the
 * item's SourceKey, through BuffHelper.ActiveImmunizationBuff.
 */
using Game;
using System.Threading.Tasks;
using UnityEngine;
using GamePlayEvent;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("免疫Buff效果")]
    public class Item_ImmuneBuffOption : ItemBaseOption
    {
        public ImmunBuffData Data = new ImmunBuffData();

        public override async Task Run(MOD_Dynamic_Item item, BattleRole source, BattleRole target, MOD_Dynamic_Item sourceItem = null)
        {
            await BuffHelper.ActiveImmunizationBuff(target, item.SourceKey, Data);
        }
    }

}
