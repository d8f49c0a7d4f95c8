/*
 * Hides or shows target models by playing a named model animation: "Hide" when IsHide is set and
 * "Idle" otherwise.
 */
using GamePlayEvent.TimeLine;
using Sirenix.OdinInspector;
using System.Threading.Tasks;

namespace BattleSkillEvent
{
    [LabelText("隐藏模型")]
    [HelpLink("https://help.example/cgigk7/depersonal/iit00h7p2pf38qdh#DnIkS")]
    public class ChangeModelAlphaOption : BattleSkillBaseOption
    {
        [Sirenix.OdinInspector.LabelText("是否隐藏")]
        public bool IsHide;

        [LabelText("目标类型")]
        public ETargetType TargetType;

        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            var targets = GetTargets(data, TargetType, param);
            if (targets.Count > 0)
            {
                for (int i = 0; i < targets.Count; i++)
                {
                    // Targets without a Model are skipped without error, so a mixed target list
                    // still affects the targets that have one.
                    if(targets[i].Model != null)
                    {
                        if (IsHide)
                        {
                            targets[i].Model.PlayModelAnim("Hide");
                        }
                        else
                        {
                            // Showing always plays "Idle", so a model returns to its idle
                            // animation whatever it was playing before it was hidden.
                            targets[i].Model.PlayModelAnim("Idle");
                        }
                    }
                }
            }
        }
    }
}
