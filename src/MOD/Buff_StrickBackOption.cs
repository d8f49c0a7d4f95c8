using System.Threading.Tasks;
using Sirenix.OdinInspector;
using GamePlayEvent.Record;

namespace MOD
{
	[LabelText("反击效果(目前只响应被击时和造成伤害时的触发)")]
	public class Buff_StrickBackOption : BaseBuffOption
	{
		/// <summary>
		/// HitEventOptPool 被击时才生效
		/// </summary>
		/// <param name="buff"></param>
		/// <param name="target">被攻击方</param>
		/// <param name="paramArgs">
		/// paramArgs[0] :RoleHitData(最大性) 
		/// hitData.Attacker 攻击方Role
		/// hitData.Target 被攻击方Role
		/// </param>
		public override async Task OnAction(BuffData buff, Game.BattleRole target, object[] paramArgs = null)
		{
			#region 战斗中被击,才触发
			// Counterattack needs an active fight and a RoleHitData carrying both roles; otherwise
			// nothing happens.
			if (BattleHelper.FightContent != null)
			{
				//攻击方 与 受击方
				if (paramArgs != null && paramArgs.Length > 0 && paramArgs[0] is Game.RoleHitData)
				{
					Game.RoleHitData hitData = paramArgs[0] as Game.RoleHitData;

					var hitTarget = hitData.Target; //被击方
					var attacker = hitData.Attacker;//攻击方
					if (hitTarget != null && attacker != null)
					{
						// The hit target strikes back at the attacker.
						await BattleHelper.StrickBackProcess(hitTarget, attacker, false);
					}
				}
			}
			#endregion
		}
	}
}
