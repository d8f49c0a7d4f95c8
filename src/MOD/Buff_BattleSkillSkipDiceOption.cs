/*
 * Records, under the buff's source key, that one battle skill (Id plus the magic and monster-skill
 * flags) skips its dice check on the target. IsRemove in OnAction and OnRemove both clear every
 * record under that key. GetBattleSkillId picks the inspector dropdown list for Id, checking
 * IsMagic before IsMonsterSkill.
 */
using System.Threading.Tasks;
using Sirenix.OdinInspector;

namespace MOD
{
	[LabelText("战斗行动跳过检定")]
	public class Buff_BattleSkillSkipDiceOption : BaseBuffOption
	{
		[LabelText("技能id")]
		[ValueDropdown("GetBattleSkillId")]
		public int Id = 0;
		[LabelText("是否为法术")]
		public bool IsMagic = false;

		[LabelText("是否为怪物技能")]
		public bool IsMonsterSkill = false;

		[LabelText("是否移除")]
		public bool IsRemove = false;

		public ValueDropdownList<int> GetBattleSkillId()
		{
			ValueDropdownList<int> idList = new ValueDropdownList<int>();
			if (IsMagic)
			{
				idList = MODHelper.EditorMagicIdList;
			}
			else if (IsMonsterSkill)
			{
				idList = MODHelper.EditorMonsterSkillIdList;
			}
			else
			{
				idList = MODHelper.EditorRoleSkillIdList;
			}
			return idList;
		}

		public override async Task OnAction(BuffData buff, Game.BattleRole target, object[] paramArgs = null)
		{
			if (buff != null && target != null)
			{
				if (this.IsRemove)
				{
					target.RemoveBattleSkillSkipDiceRecord(buff.SourceKey);
				}
				else
				{
					target.AddBattleSkillSkipDiceRecord(buff.SourceKey, Id, IsMagic, IsMonsterSkill);
				}
			}
		}

		public override async Task OnRemove(BuffData buff, Game.BattleRole target)
		{
			if (buff != null && target != null)
			{
				target.RemoveBattleSkillSkipDiceRecord(buff.SourceKey);
			}
		}
	}
}	
