using MOD;
using Sirenix.OdinInspector;
using UnityEngine;

#if UNITY_EDITOR
#else
using Game;
#endif

namespace MOD
{
	[LabelText("检查规则模组阶段信息")]
	public class Buff_RuleModuleStageCheck : BaseBuffCheck
	{
		[LabelText("阶段key")]
		[ValueDropdown("@CreatorHelper.ModuleEditorInfo.RuleModuleStageKeys")]
		public string StageKey;

		[LabelText("取反")]
		public bool Not;
		public override bool IsReach(BuffData buff, params object[] args)
		{
			if (Not)
			{
				return BattleHelper.Record.RuleModuleStageKey != StageKey;
			}
			return BattleHelper.Record.RuleModuleStageKey == StageKey;
		}
	}
}
