using System.Linq;
using MOD;
using Sirenix.OdinInspector;
using UnityEngine;

#if UNITY_EDITOR
#else
using Game;
#endif

namespace MOD
{
	[LabelText("检查自身是否为当前回合最后行动的")]
	public class Buff_SelfLastActionCheck : BaseBuffCheck
	{
		[HideInInspector]
		public int Id;
		public override bool IsReach(BuffData buff, params object[] args)
		{
			if (!BattleHelper.IsInBattle || buff.TargetRole == null)
				return false;
			if (BattleHelper.FightContent.SequenceList != null && BattleHelper.FightContent.SequenceList.Count > 0)
			{
				BattleHelper.FightContent.CheckActionSequence();
				var releaseLogicRoles = BattleHelper.FightContent.SequenceList.Where(o => o.CurrentBehaviourData != null && (o.CurrentBehaviourData.BattleSkillData != null || o.CurrentBehaviourData.MagicData != null)).ToList();
				if(releaseLogicRoles != null)
				{
					for (int i = releaseLogicRoles.Count - 1; i >= 0; i--)
					{
                        if (i == (releaseLogicRoles.Count - 1) &&  buff.TargetRole == releaseLogicRoles[i])
						{
							//检查是技能释放还是道具使用
							if (buff.TargetRole.CurrentBehaviourData != null && 
                                (buff.TargetRole.CurrentBehaviourData.BattleSkillData != null || buff.TargetRole.CurrentBehaviourData.MagicData != null))
							{
								return true;
							}
						}
					}
				}
			}
			return false;
		}
	}
}
