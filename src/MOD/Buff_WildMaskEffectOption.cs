/*
 * Raises every role skill of the target by AddSkillValue for each negative buff it carries,
 * applied through ChangeAttr under the buff's source key. Each OnAction call first runs the same
 * removal pass as OnRemove, which calls ChangeAttr in removing mode for every role skill under
 * that key. Only then does it apply the new total, unless IsRemove is set.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sirenix.OdinInspector;
namespace MOD
{
	[LabelText("狂气假面效果")]
	public class Buff_WildMaskEffectOption: BaseBuffOption
	{
		[LabelText("改变的技能值")]
		public int AddSkillValue = 0;
		[LabelText("移除效果")]
		public bool IsRemove = false;


		public override async Task OnAction(BuffData buff, Game.BattleRole target, object[] paramArgs = null)
		{
			if(target == null || buff == null)
			{
				return ;
			}
			await _RemoveCurrentEffect(buff,target);
			if(!this.IsRemove)
			{
				//统计负面buff数量
				List<BuffData> allBuffs = target.Data?.BuffList?.Where(o=>o.Config != null && o.Config.BuffEffectType == EBuffEffectType.Negative).ToList();
				if(allBuffs != null)
				{
					// Buffs without Config are not counted. With no negative buffs, nothing is
					// added after the removal pass.
					int bellStrikerCount = allBuffs.Count;
					if(bellStrikerCount > 0 )
					{
						if(target.Data.RoleSkills != null)
						{
							// Three negative buffs with AddSkillValue 5 give 15, which is added to
							// each role skill.
							int totalAddValue = bellStrikerCount*AddSkillValue;
							for(int i=0;i<target.Data.RoleSkills.Count;i++)
							{
								RoleSkill tmpSkill = target.Data.RoleSkills[i];
								if(tmpSkill != null)
								{
									await target.Data.ChangeAttr(true,new ChangeAttrData(tmpSkill.SkillType,totalAddValue.ToString(),true), buff.SourceKey);
								}
							}
						}
					}
				}
			}

		}

		public override async Task OnRemove(BuffData buff, Game.BattleRole target)
		{
			await _RemoveCurrentEffect(buff, target);
		}

		private async Task _RemoveCurrentEffect(BuffData buff, Game.BattleRole target)
		{
			if(target == null || buff == null)
			{
				return ;
			}
			if(target.Data != null &&  target.Data.RoleSkills != null)
			{
				for(int i=0;i<target.Data.RoleSkills.Count;i++)
				{
					RoleSkill tmpSkill = target.Data.RoleSkills[i];
					if(tmpSkill != null)
					{
						await target.Data.ChangeAttr(false, new ChangeAttrData(tmpSkill.SkillType,"1",true), buff.SourceKey);
					}
				}
			}
		}
	}
}
