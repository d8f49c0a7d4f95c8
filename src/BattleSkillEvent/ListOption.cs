/*
 * Groups several options into one. Run and OnClear each go through the list in order and await
 * every child before starting the next.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sirenix.OdinInspector;

namespace BattleSkillEvent
{
    /// <summary>
    /// 列表效果
    /// </summary>
    [LabelText("触发列表效果")]
    [HelpLink("https://docs.example/battle-skill-options#GPmE0")]
    public class ListOption : BattleSkillBaseOption
    {
        /// <summary>
        /// 效果列表
        /// </summary>
        [LabelText("效果列表")]
        public List<BattleSkillBaseOption> List= new List<BattleSkillBaseOption>();

        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            // Children run one after another, so each sees what the ones before it did. An empty
            // list does nothing.
            for (int i = 0; i < List.Count; i++)
            {
                await List[i].Run(data, param);
            }
        }

        public override async Task OnClear(BattleActiveBehaviorData data)
        {
            for (int i = 0; i < List.Count; i++)
            {
               await List[i].OnClear(data);
            }
        }
    }
}
