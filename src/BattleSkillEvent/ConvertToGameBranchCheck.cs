/*
 * Adapts an exploration branch check for battle by running the configured Check against the
 * source's map model. It returns false if the check, source, model or map model is missing.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using Game;
using MOD;

namespace BattleSkillEvent
{
    [LabelText("转化为探索中的检测配置")]
    [HelpLink("https://wiki.example/battle-checks#wfwhB")]
    public class ConvertToGameBranchCheck : BattleSkillBaseCheck
    {
        [LabelText("检测配置")]
        public BaseBranchCheck Check;
        public override bool IsReach(BattleRole source)
        {
            if (this.Check != null && source != null && source.Model != null && source.Model.MapModel != null)
            {
                return this.Check.IsReach(source.Model.MapModel);
            }

            return false;
        }
    }
}
