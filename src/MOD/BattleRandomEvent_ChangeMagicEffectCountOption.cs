/*
 * Random battle event option that sets, rather than adds to, the acting role's current behaviour
 * MagicEffectCount to EffectCount; a null role is ignored.
 */
using System.Threading.Tasks;
using GamePlayEvent;
using Game;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("改变法术生效次数")]
    public class BattleRandomEvent_ChangeMagicEffectCountOption : BattleRandomEventBaseOption
    {
        [LabelText("生效次数")]
        public int EffectCount;

        public override async Task Run(BattleRole role)
        {
            if (role == null)
            {
                return;
            }

            role.CurrentBehaviourData.MagicEffectCount = EffectCount;
        }
    }
}
