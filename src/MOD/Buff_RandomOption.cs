/*
 * Buff option that holds a pool of other options and, on each OnAction, runs one of them chosen at
 * random with the same arguments.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    [LabelText("随机生效效果")]
    public class Buff_RandomOption : BaseBuffOption
    {
        [LabelText("效果池")]
        public List<BaseBuffOption> Opts = new List<BaseBuffOption>();

        public override async Task OnAction(BuffData buff, Game.BattleRole target, object[] paramArgs = null)
        {
            if (Opts == null || Opts.Count == 0)
            {
                return;
            }

            var index = BattleHelper.RandomRange(0, Opts.Count);
            var opt = Opts[index];
            await opt.OnAction(buff, target, paramArgs);
        }

        /// <summary>
        /// Removal calls OnRemove on every option in the pool, because the one that ran is not
        /// remembered. Options that never ran still get their removal called.
        /// </summary>
        public override async Task OnRemove(BuffData buff, Game.BattleRole target)
        {
            if (Opts != null && Opts.Count > 0)
            {
                for (int i = 0; i < Opts.Count; i++)
                {
                    await Opts[i].OnRemove(buff, target);
                }
            }
        }
    }
}
