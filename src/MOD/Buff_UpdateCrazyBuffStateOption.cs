/*
 * Buff option that, on both apply and remove, refreshes the target's crazy buff layers from its
 * count of awake crazy traits through TraitHelper.
 */
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    [LabelText("根据疯狂特质状况刷新陷入疯狂层数")]
    public class Buff_UpdateCrazyBuffStateOption : BaseBuffOption
    {
        public override async Task OnAction(BuffData buff, Game.BattleRole target, object[] paramArgs = null)
        {
            await _UpdateCrazyBuffLayer(target);
        }

        public override async Task OnRemove(BuffData buff, Game.BattleRole target)
        {
            await _UpdateCrazyBuffLayer(target);
        }

        private async Task _UpdateCrazyBuffLayer(Game.BattleRole target)
        {
            // Only the scene hero, with data and traits present, is refreshed. Any other role is
            // ignored.
            if (target != BattleHelper.SceneHeroInfo || target.Data == null || target.Data.Traits == null)
            {
                return;
            }

            await TraitHelper.UpdateCrazyBuffLayerByWakeCrazyTraitCount(target);
        }
    }
}
