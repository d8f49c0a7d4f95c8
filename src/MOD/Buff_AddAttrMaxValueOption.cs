/*
 * Changes the upper limit of one hero attribute, exploration skill or secondary attribute on the
 * target's data by calling ChangeMaxValue under the buff's source key. OnAction works out the
 * amount in one of three ways: a share of the current maximum, AddValue times a capped count of
 * matching buffs, or AddValue as written. It passes !IsRemove as the add-or-remove flag. OnRemove
 * makes the same call in removing mode for the same source key and the same three target fields.
 */
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
	[LabelText("属性或技能的上限修改")]
	public class Buff_AddAttrMaxValueOption : BaseBuffOption
	{
		/// <summary>
		/// The inspector shows each of these three target fields only while the other two are None,
		/// so normally only one is set. At run time Attribute is checked first, then Skill, then
		/// ExtraAttr.
		/// </summary>
		[ShowIf("@Skill == EExploreSkill.None && ExtraAttr == ERoleExtraAttribute.None")]
		[LabelText("基础属性")]
		public EHeroAttribute Attribute = 0;

		[ShowIf("@Attribute == EHeroAttribute.None && ExtraAttr == ERoleExtraAttribute.None")]
		[LabelText("技能")]
		public global::GamePlayEvent.EExploreSkill Skill = 0;
		[ShowIf("@Skill == EExploreSkill.None && Attribute == EHeroAttribute.None")]
		[LabelText("二级属性")]
		public ERoleExtraAttribute ExtraAttr = 0;
		[LabelText("按buff个数变化")]
		public bool IsBuffType = false;

		[ShowIf("@IsRemove == false")]
		[LabelText("按比例变化")]
		public bool ChangeByRatio = false;

		[ShowIf("@ChangeByRatio == true && IsRemove == false")]
		[LabelText("变化比例")]
		public float ChangeRatio = 1;

		[ShowIf("@IsBuffType")]
		[LabelText("buff类型")]
		public EBuffEffectType BuffEffectType = EBuffEffectType.None;
		
		[ShowIf("@IsBuffType")]
		public int MaxCount = 0;
		
		[ShowIf("@ChangeByRatio == false && IsRemove == false")]
		[LabelText("变化值")]
		public string AddValue;
		[LabelText("是否移除")]
		public bool IsRemove = false;

		public override async Task OnAction(BuffData buff, Game.BattleRole target, object[] paramArgs = null)
		{
			if(buff == null ||target == null || target.Data == null)
			{
				return;
			}
			string tmpAddValue = "";
			// Ratio mode is tested before buff-count mode, so when both flags are set the ratio
			// wins.
			if(this.ChangeByRatio)
            {
				int maxValue = 0;
				if (this.Attribute != 0)
                {
					maxValue = target.Data.GetAttributeMaxValue(this.Attribute);
				}
				else if(this.Skill != 0)
                {
					maxValue = target.Data.GetSkillMaxValue(Skill);
				}
				else if (this.ExtraAttr != 0)
                {
					maxValue = target.Data.GetRoleExtraAttrMaxValue(this.ExtraAttr);
				}

				// Rounds up: a maximum of 15 with ChangeRatio 0.5 gives 7.5, so the amount is 8.
				// If none of the three fields is set, the maximum stays 0 and the amount is "0".
				int ct = Mathf.CeilToInt(maxValue * this.ChangeRatio);
				tmpAddValue = ct.ToString();
			}
			else if (this.IsBuffType)
            {
				int buffCount = target.Data.BuffList.FindAll(o => o.Config.BuffEffectType == this.BuffEffectType).Count;
				// A MaxCount of 0 means no cap. With AddValue "2", five matching buffs and
				// MaxCount 3, the amount is 2 * 3 = 6. int.Parse throws if AddValue is null or not
				// a whole number.
				if(this.MaxCount != 0 && buffCount > this.MaxCount)
                {
					buffCount = this.MaxCount;
                }
				tmpAddValue = (int.Parse(this.AddValue) * buffCount).ToString();
            }
			else
            {
				tmpAddValue = this.AddValue;
			}
			await target.Data.ChangeMaxValue(!this.IsRemove,tmpAddValue, buff.SourceKey, this.Attribute, this.Skill, this.ExtraAttr);
		}

		public override async Task OnRemove(BuffData buff, Game.BattleRole target)
		{
			if(buff == null || target == null)
			{
				return ;
			}
			await target.Data.ChangeMaxValue(false, "1", buff.SourceKey, this.Attribute, this.Skill, this.ExtraAttr);
		}
	}
}
