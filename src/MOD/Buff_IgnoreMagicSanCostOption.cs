/*
 * Sets target.IgnoreMagicSanCost to IsIgnore. OnRemove sets it to false whatever IsIgnore was,
 * because it is one flag with no per-source tracking.
 */
using System.Threading.Tasks;
using Sirenix.OdinInspector;
namespace MOD
{
	[LabelText("法术无需消耗精神值")]
	public class Buff_IgnoreMagicSanCostOption : BaseBuffOption
	{
        [LabelText("是否忽略精神值消耗")]
        public bool IsIgnore = false;

		public override async Task OnAction(BuffData buff, Game.BattleRole target, object[] paramArgs = null)
		{
            if(target == null)
            {
                return;
            }
			target.IgnoreMagicSanCost = this.IsIgnore;
		}

		public override async Task OnRemove(BuffData buff, Game.BattleRole target)
		{
			if(target == null)
			{
				return;
			}
			target.IgnoreMagicSanCost = false;
		}
    }
}
