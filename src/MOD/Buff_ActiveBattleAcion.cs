/*
 * Buff option that turns one battle action type off or back on for the target. When Open is false,
 * OnAction adds the action to the role's off actions; when Open is true, it takes the action out.
 * OnRemove always takes the action out.
 */
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
	[LabelText("开关战斗行为")]
	public class Buff_ActiveBattleAcion : BaseBuffOption
	{
		public EBattleActionType type;
		[LabelText("打开")]
		public bool Open = true;

		public override async Task OnAction(BuffData buff, Game.BattleRole target, object[] paramArgs = null)
		{
			if (target == null)
			{
				return;
			}

			if (!Open)
			{
				target.AddOffAction(type);
			}
			else
			{
				target.RemoveOffAction(type);
			}
		}

		public override async Task OnRemove(BuffData buff, Game.BattleRole target)
		{
			if (target == null)
			{
				return;
			}

			target.RemoveOffAction(type);
		}
	}
}
