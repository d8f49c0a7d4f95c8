/*
 * Records a fixed dice result for one exploration interaction (RelationId) on the target under the
 * buff's source key. IsRemove in OnAction, and OnRemove, both clear every such record under that
 * key.
 */
using System.Threading.Tasks;
using Sirenix.OdinInspector;

namespace MOD
{
	[LabelText("探索中的交互行动固定结果")]
	public class Buff_ExploreSkillFixedResultOption : BaseBuffOption
	{
		[LabelText("交互id")]
		[ValueDropdown("@MODHelper.EditorConfigRelationList")]
		public int RelationId = 0;

		[LabelText("固定结果")]
		public EDiceResult FixedResult = EDiceResult.None;

		[LabelText("是否移除")]
		public bool IsRemove = false;

		public override async Task OnAction(BuffData buff, Game.BattleRole target, object[] paramArgs = null)
		{
			if(buff != null && target != null)
            {
				if(this.IsRemove)
                {
					target.RemoveExploreSkillFixedResultRecord(buff.SourceKey);
				}
				else
                {
					// Adding does not first clear an earlier record under the same source key.
					target.AddExploreSkillFixedResultRecord(buff.SourceKey, this.RelationId, FixedResult);
                }
            }
        }

		public override async Task OnRemove(BuffData buff, Game.BattleRole target)
		{
			if(buff != null && target != null)
            {
				target.RemoveExploreSkillFixedResultRecord(buff.SourceKey);
            }
		}
	}
}
