/*
 * Sets target.IsMaxMagicDamage to IsMax. OnRemove sets it to false regardless of IsMax or of any
 * other buff.
 */
using System.Threading.Tasks;
using Sirenix.OdinInspector;
namespace MOD
{
	[LabelText("法术必定造成最大伤害")]
	public class Buff_MagicMaxDamageOption : BaseBuffOption
	{
        [LabelText("是否必定造成最大伤害")]
        public bool IsMax = false;

		public override async Task OnAction(BuffData buff, Game.BattleRole target, object[] paramArgs = null)
		{
			if(target == null)
			{
				return ;
			}
			target.IsMaxMagicDamage = this.IsMax;
		}

		public override async Task OnRemove(BuffData buff, Game.BattleRole target)
		{
			if(target == null)
			{
				return ;
			}
			target.IsMaxMagicDamage = false;
		}
	}
}
