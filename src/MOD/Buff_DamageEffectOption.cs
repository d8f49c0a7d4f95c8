/*
 * Sends one hit event to two lists of nested buff options, using the RoleHitData in paramArgs[0].
 * AttackerOptions run with the attacker as target, and HitTargetOptions run with the hit role.
 * AttackerOptFirst sets which side runs first. Within a side, options run one after another, each
 * awaited, with the same buff and arguments. OnRemove passes removal to every nested option of
 * both lists, attacker list first. It uses the target it was given, not the roles of any hit.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sirenix.OdinInspector;

namespace MOD
{
	[LabelText("伤害后续效果(目前只响应被击时和造成伤害时的触发)")]
	public class Buff_DamageEffectOption : BaseBuffOption
	{
		[LabelText("受击方效果")]
		public List<BaseBuffOption> HitTargetOptions = new List<BaseBuffOption>();

		[LabelText("攻击方效果")]
		public List<BaseBuffOption> AttackerOptions = new List<BaseBuffOption>();

		[LabelText("攻击方效果优先执行")]
		public bool AttackerOptFirst = false;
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
			#region 战斗中被击,才触发buff
			// Outside a fight, or without a RoleHitData as the first argument, the call does
			// nothing.
			if (BattleHelper.FightContent != null)
			{
				//攻击方 与 受击方
				if (paramArgs != null && paramArgs.Length > 0 && paramArgs[0] is Game.RoleHitData)
				{
					Game.RoleHitData hitData = paramArgs[0] as Game.RoleHitData;

					var hitTarget = hitData.Target;
					var attacker = hitData.Attacker;
					// The two branches differ only in order, so a change to one side's handling
					// has to be made in both.
					if (AttackerOptFirst)
					{
						#region 攻击方触发		
						// A side whose role is null is skipped while the other side still runs.
						if (attacker != null)
						{
							if (this.AttackerOptions != null && this.AttackerOptions.Count > 0)
							{
								for (int i = 0; i < this.AttackerOptions.Count; i++)
								{
									await this.AttackerOptions[i].OnAction(buff, attacker, paramArgs);
								}
							}
						}
						#endregion

						#region 被击方触发
						if (hitTarget != null)
						{
							if (this.HitTargetOptions != null && this.HitTargetOptions.Count > 0)
							{
								for (int i = 0; i < this.HitTargetOptions.Count; i++)
								{
									await this.HitTargetOptions[i].OnAction(buff, hitTarget, paramArgs);
								}
							}
						}
						#endregion
					}
					else
                    {
						#region 被击方触发
						if (hitTarget != null)
						{
							if (this.HitTargetOptions != null && this.HitTargetOptions.Count > 0)
							{
								for (int i = 0; i < this.HitTargetOptions.Count; i++)
								{
									await this.HitTargetOptions[i].OnAction(buff, hitTarget, paramArgs);
								}
							}
						}
						#endregion						

						#region 攻击方触发		
						if (attacker != null)
						{
							if (this.AttackerOptions != null && this.AttackerOptions.Count > 0)
							{
								for (int i = 0; i < this.AttackerOptions.Count; i++)
								{
									await this.AttackerOptions[i].OnAction(buff, attacker, paramArgs);
								}
							}
						}
						#endregion
						
						
                    }
				}
			}
			#endregion
		}

		public override async Task OnRemove(BuffData buff, Game.BattleRole target)
		{
			#region 攻击方触发		
			// AttackerOptFirst is not consulted here.
			if (this.AttackerOptions != null && this.AttackerOptions.Count > 0)
			{
				for (int i = 0; i < this.AttackerOptions.Count; i++)
				{
					await this.AttackerOptions[i].OnRemove(buff, target);
				}
			}
			#endregion

			#region 被击方触发
			if (this.HitTargetOptions != null && this.HitTargetOptions.Count > 0)
			{
				for (int i = 0; i < this.HitTargetOptions.Count; i++)
				{
					await this.HitTargetOptions[i].OnRemove(buff, target);
				}
			}
			#endregion

		}
	}
}
