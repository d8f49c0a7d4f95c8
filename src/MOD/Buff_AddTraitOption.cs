/*
 * Gives the trait TraitId to every role that GetTargets returns for TargetType and TargetAddData,
 * awaiting each AddTrait in turn.
 */
using System.Threading.Tasks;
using Sirenix.OdinInspector;
namespace MOD
{
	[LabelText("添加特质")]
	public class Buff_AddTraitOption : BaseBuffOption
	{
		[LabelText("目标类型")]
        public BaseBuffOption.EBuffOptionTargetType TargetType = BaseBuffOption.EBuffOptionTargetType.BuffTarget;

        [LabelText("目标类型额外配置")]
        public BaseBuffOption.BuffTargetAdditionalData TargetAddData = new BaseBuffOption.BuffTargetAdditionalData();

		[ValueDropdown("@MODHelper.EditorTraitIdList")]
		[LabelText("特质id")]
		public int TraitId = 0;

		public override async Task OnAction(BuffData buff, Game.BattleRole target, object[] paramArgs = null)
		{
			var targets = GetTargets(buff, target, TargetType, TargetAddData);
			for (int i = 0; i < targets.Count; i++)
			{
				var Tartgt = targets[i];

				bool isSceneHero = false;
				// Casting both sides to object makes this a reference comparison, so only the
				// exact scene hero instance sets the two scene-hero flags passed to AddTrait.
				if ((object)Tartgt == (object)BattleHelper.SceneHeroInfo)
				{
					isSceneHero = true;
				}

				await TraitHelper.AddTrait(Tartgt, TraitId, isSceneHero, isSceneHero, false, false);
			}
		}
	}
}
