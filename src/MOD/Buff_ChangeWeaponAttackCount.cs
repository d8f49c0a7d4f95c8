/*
 * Adds an extra continuous-attack count, keyed by the buff's source key, to the main-hand and
 * off-hand weapons of the target's current battle skill. It is taken off again through IsRemove or
 * OnRemove. Both methods do nothing unless the target has a current behaviour with battle skill
 * data. Each hand is handled only if a weapon is present there.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sirenix.OdinInspector;
namespace MOD
{
	[LabelText("修改武器连续攻击次数")]
	public class Buff_ChangeWeaponAttackCount : BaseBuffOption
	{
		[ShowIf("@IsRemove == false")]
		[LabelText("次数")]
		public int Count = 0;
		[LabelText("是否移除")]
		public bool IsRemove = false;
		
		public override async Task OnAction(BuffData buff, Game.BattleRole target, object[] paramArgs = null)
		{
			if(buff == null ||target == null || target.CurrentBehaviourData == null || target.CurrentBehaviourData.BattleSkillData == null)
			{
				return ;
			}

			// With Count 2 under source key K, each present weapon gets the entry K → 2. Removal
			// deletes only K, so entries from other sources stay.
			if(target.CurrentBehaviourData.BattleSkillData.MasterHandWeapon != null)
            {
				var item = target.CurrentBehaviourData.BattleSkillData.MasterHandWeapon;
				if (this.IsRemove)
				{
					item.ExtraContinuousAttackCount.Remove(buff.SourceKey);
				}
				else
				{
					item.ExtraContinuousAttackCount.Add(buff.SourceKey, this.Count);
				}
			}

			if (target.CurrentBehaviourData.BattleSkillData.OffHandWeapon != null)
            {
				var item = target.CurrentBehaviourData.BattleSkillData.OffHandWeapon;
				if (this.IsRemove)
				{
					item.ExtraContinuousAttackCount.Remove(buff.SourceKey);
				}
				else
				{
					item.ExtraContinuousAttackCount.Add(buff.SourceKey, this.Count);
				}
			}
		}
		
		public override async Task OnRemove(BuffData buff, Game.BattleRole target)
		{
			if(buff == null ||target == null || target.CurrentBehaviourData == null || target.CurrentBehaviourData.BattleSkillData == null)
			{
				return ;
			}
			//重置武器连续攻击次数
			if(target.CurrentBehaviourData.BattleSkillData.MasterHandWeapon != null)
            {
				// OnRemove ignores IsRemove and Count and removes this source key's entry from
				// both hands.
				target.CurrentBehaviourData.BattleSkillData.MasterHandWeapon.ExtraContinuousAttackCount.Remove(buff.SourceKey);
			}
			if (target.CurrentBehaviourData.BattleSkillData.OffHandWeapon != null)
			{
				target.CurrentBehaviourData.BattleSkillData.OffHandWeapon.ExtraContinuousAttackCount.Remove(buff.SourceKey);
			}
		}
	}
}
