/*
 * Adds or removes each listed role tag on the target. On buff removal it can undo that change by
 * applying the opposite operation to the same tags.
 */
using System.Collections.Generic;
using Game;
using System.Threading.Tasks;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("改变角色tag")]
    public class Buff_ChangeRoleTag : BaseBuffOption
    {
        [LabelText("改变类型")]
        public EAddChangeMode ChangeType;
        /// <summary>
        /// OnRemove undoes the change only when this is set; otherwise tags changed by OnAction
        /// stay after the buff ends.
        /// </summary>
        [LabelText("清理时还原")]
        public bool RecoverOnRemove;
        [LabelText("tag列表")]
        public List<ERoleTag> Tags = new List<ERoleTag>();
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (target != null && Tags != null)
            {
                for (int i = 0; i < Tags.Count; i++)
                {
                    // Modes other than Add and Remove match no case and leave the tags untouched.
                    switch (ChangeType)
                    {
                        case EAddChangeMode.Add:
                            target.AddRoleTag(Tags[i]);
                            break;
                        case EAddChangeMode.Remove:
                            target.RemoveRoleTag(Tags[i]);
                            break;
                    }
                }
            }
        }
        public override async Task OnRemove(BuffData buff, BattleRole target)
        {
            // Reversal calls RemoveRoleTag for every listed tag in Add mode and AddRoleTag in
            // Remove mode, without checking which tags the action actually changed.
            if (target != null && Tags != null && RecoverOnRemove)
            {
                for (int i = 0; i < Tags.Count; i++)
                {
                    switch (ChangeType)
                    {
                        case EAddChangeMode.Add:
                            target.RemoveRoleTag(Tags[i]);
                            break;
                        case EAddChangeMode.Remove:
                            target.AddRoleTag(Tags[i]);
                            break;
                    }
                }
            }
        }
    }
}
