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
	/// 检测技能武器的ID 
	/// </summary>
	[LabelText("检测技能武器Id")]
	public class Buff_WeaponIDCheck : BaseBuffCheck
	{
		[LabelText("道具id")]
		[ValueDropdown("@MODHelper.EditorConfigItemList")]
		public int ItemId;

		public override bool IsReach(BuffData buff, params object[] args)
		{
			if (buff.TargetRole.CurrentBehaviourData == null
				|| buff.TargetRole.CurrentBehaviourData.BattleSkillData == null
				|| buff.TargetRole.CurrentBehaviourData.BattleSkillData.CurrentWeapon == null)
				return false;

			if (buff.TargetRole.CurrentBehaviourData.BattleSkillData.CurrentWeapon.Id == ItemId)
				return true;
			return false;
		}
	}
}
