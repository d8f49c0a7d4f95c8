/*
 * Pauses the buff's action for DelayTime seconds by awaiting a WaitForSeconds; buff, target and
 * paramArgs are unused.
 */
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    [LabelText("延迟效果")]
    public class Buff_DelayOption:BaseBuffOption
    {
        public float DelayTime;
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            await new WaitForSeconds(DelayTime);
        }
    }
}
