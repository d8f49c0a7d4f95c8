using MOD;
using Sirenix.OdinInspector;
using UnityEngine;

#if UNITY_EDITOR
using System;
#else
using Game;
#endif

namespace MOD
{
	/// <summary>
	/// 检测武器类型
	/// </summary>
	[LabelText("检测武器类型")]
	public class Buff_WeaponTypeCheck : BaseBuffCheck
	{
		public EWeaponType WeaponType;

		public override bool IsReach(BuffData buff, params object[] args)
		{
			if (buff.TargetRole.Data.Weapons != null)
			{
				for (int i = 0; i < buff.TargetRole.Data.Weapons.Count; i++)
				{
					var weapon = buff.TargetRole.Data.Weapons[i];
					if (weapon != null)
					{
						if (weapon.Config != null && weapon.Config.Weapon != null && weapon.Config.Weapon.WeaponTypes.Contains(WeaponType))
						{
							return true;
						}
					}
				}
			}
			return false;
		}
	}
}
