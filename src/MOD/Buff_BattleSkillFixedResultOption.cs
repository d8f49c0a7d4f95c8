/*
 * Records a fixed dice result for battle skills on the target, keyed by the buff's source key. The
 * record covers either one chosen skill Id or every battle skill whose configured action type is
 * in ActionTypeList. GetBattleSkillId feeds the inspector dropdown for Id from the magic,
 * monster-skill or role-skill list, according to the flags. Removal, through IsRemove or OnRemove,
 * clears all records under that source key, including every per-skill record added by action type.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Game.SkillData;
using Sirenix.OdinInspector;

namespace MOD
{
	[LabelText("战斗行动固定结果")]
	public class Buff_BattleSkillFixedResultOption : BaseBuffOption
	{
		[ShowIf("@ChangeByActionType == false")]
		[LabelText("技能id")]
		[ValueDropdown("GetBattleSkillId")]
		public int Id = 0;

		[ShowIf("@IsMagic == false && IsMonsterSkill == false")]
		[LabelText("是否按照技能类型修改")]
        public bool ChangeByActionType = false;

		[ShowIf("@IsMonsterSkill == false")]
		[LabelText("是否为法术")]
		public bool IsMagic = false;

		[ShowIf("@IsMagic == false")]
		[LabelText("是否为怪物技能")]
		public bool IsMonsterSkill = false;

		[LabelText("固定结果")]
		public EDiceResult FixedResult = EDiceResult.None;

		[ShowIf("@IsMagic == false && IsMonsterSkill == false && ChangeByActionType == true")]
		[LabelText("技能类型筛选")]
		public List<EBattleActionType> ActionTypeList = new List<EBattleActionType>();

		[LabelText("是否移除")]
		public bool IsRemove = false;

		public ValueDropdownList<int> GetBattleSkillId()
		{
			ValueDropdownList<int> idList = new ValueDropdownList<int>();
			// IsMagic is checked before IsMonsterSkill, so the magic list wins if both are set.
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
			if(buff != null && target != null)
            {
				if(this.IsRemove)
                {
					target.RemoveBattleSkillFixedResultRecord(buff.SourceKey);
				}
				else
                {
					//根据类型判断
					if(this.ChangeByActionType && this.ActionTypeList.Count > 0)
                    {
						// Reached only when ChangeByActionType is set and the list is non-empty.
						// With an empty list, the else branch records the single Id instead.
						for( int i=0;i< this.ActionTypeList.Count;i++)
                        {
							// Skills with no Config are skipped. Each match is recorded with its
							// own Id and IsMonsterSkill flag, and with the magic flag false
							// whatever IsMagic says.
							var typeList = target.Data.BattleSkills.Where(o=>o.Config != null && o.Config.ActionType == this.ActionTypeList[i]).ToList();

							if (typeList.Count > 0)
							{
								for (int j = 0; j < typeList.Count; j++)
								{
									target.AddBattleSkillFixedResultRecord(buff.SourceKey, typeList[j].Id, false, typeList[j].IsMonsterSkill, FixedResult);
								}
							}
						}
					}
                    else
                    {
						//当前行为则追加
						target.AddBattleSkillFixedResultRecord(buff.SourceKey, this.Id, this.IsMagic, this.IsMonsterSkill, FixedResult);
					}
					
				}

            }
        }

		public override async Task OnRemove(BuffData buff, Game.BattleRole target)
		{
			if(buff != null && target != null)
            {
				target.RemoveBattleSkillFixedResultRecord(buff.SourceKey);
			}
		}
	}
}
