/*
 * Buff option that lets the player pick a role, then wakes a sleeping crazy trait on it or puts an
 * awake one to sleep. OnAction waits for the choice and keeps only the crazy traits in the state
 * opposite to the wanted one. It then takes TraitId or a random trait and converts it. The
 * callback Opt runs only after a trait has been put to sleep.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
	[LabelText("沉睡唤醒疯狂特质")]
	public class Buff_SleepOrWakeCrazyTraitOption : BaseBuffOption
	{
		[LabelText("随机")] public bool IsRandom = false;
		[ShowIf("@!IsRandom", true)] [LabelText("特质id")] [ValueDropdown("@MODHelper.EditorTraitIdList")]
		public int TraitId;
		[LabelText("沉睡")] public bool IsSleep = false;
		[LabelText("成功后回调")] public BaseBuffOption Opt = new BaseBuffOption();

		public override async Task OnAction(BuffData buff, Game.BattleRole target, object[] paramArgs = null)
		{
			await BattleHelper.ChooseCheckRole("选择目标角色",false);
			// The chosen role is read from the dice panel singleton after the await. If no role
			// was chosen, the call ends.
			if (PrefabSingleton<UIMultipleDicePanel>.Instance.ChooseRole != null)
			{
				var selectRole = PrefabSingleton<UIMultipleDicePanel>.Instance.ChooseRole.Data;
				if (selectRole != null && selectRole.Traits.Count > 0)
				{
					List<MOD_Dynamic_Trait> crazyTrait = new List<MOD_Dynamic_Trait>();
					if (!IsSleep)
					{
						// Waking looks among sleeping traits, and sleeping looks among awake ones.
						crazyTrait = selectRole.Traits.Where(o => o.IsCrazyTrait && o.CurrentState == ETraitState.Sleepy).ToList();
					}
					else
					{
						crazyTrait = selectRole.Traits.Where(o => o.IsCrazyTrait && o.CurrentState == ETraitState.Wake).ToList();
					}
					
					if (crazyTrait.Count > 0)
					{
						MOD_Dynamic_Trait waitConvertCrazyTrait = null;
						if (!IsRandom)
						{
							// With a fixed id, nothing happens if that trait is absent or already
							// in the wanted state.
							waitConvertCrazyTrait = crazyTrait.Find(o => o.Id == TraitId && o.IsCrazyTrait);
						}
						else
						{
							waitConvertCrazyTrait = crazyTrait[BattleHelper.RandomRange(0, crazyTrait.Count)];
						}

						if (waitConvertCrazyTrait != null)
						{
							if (!IsSleep)
							{
								await waitConvertCrazyTrait.AwakeTrait(true);
							}
							else
							{
								await waitConvertCrazyTrait.SleepTrait();
								if (Opt != null)
								{
									await Opt.OnAction(buff, target,paramArgs);
								}
							}
						}
					}
				}
			}
		}
	}
}
