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
	/// 检测徒手攻击的武器id
	/// </summary>
	[LabelText("检测徒手武器Id")]
	public class Buff_BaseWeaponIDCheck : BaseBuffCheck
	{
		[LabelText("道具id")]
		[ValueDropdown("@MODHelper.EditorConfigItemList")]
		public int ItemId;

		public override bool IsReach(BuffData buff, params object[] args)
		{
			if (buff.TargetRole.Data.BaseWeapon == null)
				return false;

			if (buff.TargetRole.Data.BaseWeapon.Id == ItemId)
				return true;
			return false;
		}
	}
}
