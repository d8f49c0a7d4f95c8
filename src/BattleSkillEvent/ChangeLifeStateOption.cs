/*
 * Sets the configured life state on each target resolved from TargetType, one target at a time,
 * awaiting each change before starting the next.
 */
using GamePlayEvent.TimeLine;
using Sirenix.OdinInspector;
using System.Threading.Tasks;

namespace BattleSkillEvent
{
    [LabelText("改变生命状态")]
    [HelpLink("https://help.example/cgigk7/depersonal/iit00h7p2pf38qdh#sx4QX")]
    public class ChangeLifeStateOption : BattleSkillBaseOption
    {
        [Sirenix.OdinInspector.LabelText("生命状态")]
        public ELifeState LifeState;

        [LabelText("目标类型")]
        public ETargetType TargetType;

        [LabelText("重伤或死亡时是否添加骨折")]
        public bool EnableFracture = true;

        /// <summary>
        /// EnableFracture goes to SetLiftState as its third argument. The second argument is always
        /// false here. When no target resolves, nothing happens.
        /// </summary>
        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            var targets = GetTargets(data, TargetType, param);
            if (targets.Count > 0)
            {
                for (int i = 0; i < targets.Count; i++)
                {
                    await targets[i].SetLiftState(LifeState, false, EnableFracture);
                }
            }
        }
    }
}
