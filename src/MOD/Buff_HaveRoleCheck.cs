using MOD;
using Sirenix.OdinInspector;
using UnityEngine;

#if UNITY_EDITOR
#else
using Game;
#endif

namespace MOD
{
	/// <summary>
	/// 角色检查
	/// </summary>
	[LabelText("角色检查")]
	public class Buff_HaveRoleCheck : BaseBuffCheck
	{
		[LabelText("角色id")]
		[ValueDropdown("@MODHelper.EditorConfigCharacterList")]
		public int CharacterId;

		[LabelText("取反")]
		public bool Not;

		public override bool IsReach(BuffData buff, params object[] args)
		{
			if (!BattleHelper.IsInBattle)
				return false;

			BattleRole role = null;
			role = BattleHelper.FightContent.Allies.Find(o => o.Data != null && o.Data.ConfigId == CharacterId);
			if (role == null)
			{
				role = BattleHelper.FightContent.CurWaveEnemies.Find(o => o.Data != null && o.Data.ConfigId == CharacterId);
			}
			if (Not)
			{
				return role == null;
			}
			else
			{
				return role != null;
			}
		}
	}
}
