/*
 * Item effect that runs the listed game-play options through BattleHelper.TriggerOpts on the
 * source role's map model, without using target. ModuleKey is not read by Run.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using GamePlayEvent;
using Sirenix.OdinInspector;
using Game;

namespace MOD
{
    [LabelText("转接游戏功能")]
    public class Item_ToGameFuntionOption : ItemBaseOption
    {
        public List<GamePlayEvent.BaseOption> Opts = new List<GamePlayEvent.BaseOption>();
        [LabelText("模组标识"), ValueDropdown("@MODHelper.Modules")]
        public string ModuleKey;
        public override async Task Run(MOD_Dynamic_Item item, Game.BattleRole source, Game.BattleRole target, MOD_Dynamic_Item sourceItem = null)
        {
            await BattleHelper.TriggerOpts(Opts, source.Model.MapModel);
        }
    }

}
