/*
 * Raises the layer count of the scene hero's open-up effect buff to match the number of active
 * rule-module clues whose state is On. This happens only when the map is a Rule module.
 * CheckCurModule limits the count to clues of the current module. The buff and the clue list
 * always come from the scene hero, not from the target argument.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sirenix.OdinInspector;
namespace MOD
{
	[LabelText("开辟效果")]
	public class Buff_OpenUpEffectOption : BaseBuffOption
	{
		[LabelText("仅检查当前模组线索数量")]
		public bool CheckCurModule = false;


		public override async Task OnAction(BuffData buff, Game.BattleRole target, object[] paramArgs = null)
		{
			if(!BattleHelper.MapContent.CheckModuleType(EModuleType.Rule))
            {
				return;
            }

			List<RuleModuleClueRecord> clueList = new List<RuleModuleClueRecord>();
			if (this.CheckCurModule)
            {
				clueList.AddRange(BattleHelper.SceneHeroData.Info.RuleModuleClueDatas.FindAll(o =>
				{
					if(o == null)
                    {
						return false;
                    }
					if(o.ModuleKey == BattleHelper.WorldContent.GetModuleData().ModuleKey && o.Active && o.State == EModuleProgressEventState.On)
                    {
                        return true;
                    }
					return false;
				}));

			}
			else
            {
				clueList.AddRange(BattleHelper.SceneHeroData.Info.RuleModuleClueDatas.FindAll(o =>
				{
					if (o == null)
					{
						return false;
					}
					if (o.Active && o.State == EModuleProgressEventState.On)
					{
						return true;
					}
					return false;
				}));
			}
			//获取开辟效果buff
			if (clueList.Count > 0)
            {
				BuffData openUpBuff = BuffHelper.GetBuff(BattleHelper.SceneHeroInfo, GameConstants.OPENUP_EFFECT_BUFF_ID);
				// Layers only go up. With 5 clues and 3 layers the change is +2; with 2 clues and
				// 3 layers nothing changes.
				if(openUpBuff != null && clueList.Count > openUpBuff.CurLayer)
                {
					int changeValue = clueList.Count - openUpBuff.CurLayer;
					await openUpBuff.ChangeLayer(BattleHelper.SceneHeroInfo, changeValue);
				}
			}
		}
	}
}
