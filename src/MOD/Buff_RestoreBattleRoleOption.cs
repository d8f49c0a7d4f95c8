/*
 * Buff option that asks FightContent to restore the role stored as CoverRoleKey on the buff's
 * target role, on the side given by IsAlly. An empty key does nothing.
 */
using Game;
using Sirenix.OdinInspector;
using System.Threading.Tasks;
using UnityEngine;

namespace MOD
{
	[LabelText("恢复被移除的角色")]
	public class Buff_RestoreBattleRoleOption : BaseBuffOption
	{
		public override async Task OnAction(BuffData buff, Game.BattleRole target, object[] paramArgs = null)
		{
			var coverRoleKey = buff.TargetRole.CoverRoleKey;
			if (!string.IsNullOrEmpty(coverRoleKey))
			{
				await BattleHelper.FightContent.RestoreBattleRole(coverRoleKey, buff.TargetRole.IsAlly);
			}
		}
	}
}
