/*
 * While the buff is active, the target role holds the buff's source key as a relation pass key.
 * OnAction adds the key and OnRemove takes the same key away, and both do nothing when no target
 * is given.
 */
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    [LabelText("通用交互免于检定")]
    public class Buff_AddRelationSkillPassDataOption : BaseBuffOption
    {
        [HideInInspector]
        public int Id;
        
        public override async Task OnAction(BuffData buff, Game.BattleRole target, object[] paramArgs = null)
        {
            if (target == null)
            {
                return;
            }
            target.AddRelationPassKey(buff.SourceKey);
        }

        public override async Task OnRemove(BuffData buff, Game.BattleRole target)
        {
            if (target == null)
            {
                return;
            }
            target.RemoveRelationPassKey(buff.SourceKey);
        }
    }
}
