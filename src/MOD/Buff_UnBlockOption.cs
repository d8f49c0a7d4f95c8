/*
 * Starts every option in Opts in list order with the same buff, target and arguments, awaiting
 * none, so OnAction returns without waiting for them.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;
using Sirenix.Serialization;


namespace MOD
{
    public class Buff_UnBlockOption :BaseBuffOption
    {
        public List<BaseBuffOption> Opts = new List<BaseBuffOption>();
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            for(int i=0;i<Opts.Count;i++)
            {
                Opts[i].OnAction(buff, target, paramArgs);
            }
        }
    }
}
