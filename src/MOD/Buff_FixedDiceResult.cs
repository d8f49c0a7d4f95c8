/*
 * Attaches or detaches a set of fixed dice-result elements on the target's data, keyed by the
 * buff's SourceKey.
 */
using System.Collections.Generic;
using Game;
using System.Threading.Tasks;
using UnityEngine;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("检定固定结果")]
    public class Buff_FixedDiceResult : BaseBuffOption
    {
        [LabelText("改变方式")]
        public EAddChangeMode ChangeType;
        [LabelText("固定结果设置")]
        public List<FixedDiceResultData.FixedResultElement> Elements = new List<FixedDiceResultData.FixedResultElement>();
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if(target != null && Elements != null)
            {
                switch (ChangeType)
                {
                    case EAddChangeMode.Add:
                        // The configured Elements list is passed along with SourceKey, which later
                        // identifies the entry for removal.
                        target.Data.FixedDiceResults.Add(buff.SourceKey, Elements);
                        break;
                    case EAddChangeMode.Remove:
                        target.Data.FixedDiceResults.Remove(buff.SourceKey);
                        break;
                }
            }
        }
        /// <summary>
        /// Removal drops the SourceKey entry in either mode, so a Remove-mode option also attempts
        /// a removal when its own buff ends; a null Elements list skips it.
        /// </summary>
        public override async Task OnRemove(BuffData buff, BattleRole target)
        {
            if (target != null && Elements != null)
            {
                target.Data.FixedDiceResults.Remove(buff.SourceKey);
            }
        }
    }
}
