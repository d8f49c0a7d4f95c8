/*
 * Buff option holding a float Size setting; its action only reads whether a battle is currently
 * running.
 */
using Game;
using System.Threading.Tasks;
using UnityEngine;

namespace MOD
{
    public class Buff_ChangeBattleRoomCamBuff : BaseBuffOption
    {
        public float Size;
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            bool inBattle = BattleHelper.IsInBattle;
        }
    }
}
