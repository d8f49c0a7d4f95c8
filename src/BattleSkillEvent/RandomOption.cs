/*
 * Runs one option from the pool, at the index BattleHelper.RandomRange(0, RandomList.Count)
 * returns.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sirenix.OdinInspector;

namespace BattleSkillEvent
{
    /// <summary>
    /// 随机触发效果
    /// </summary>
    [LabelText("随机触发")]
    [HelpLink("https://docs.example/battle-skill-options#cSklN")]
    public class RandomOption : BattleSkillBaseOption
    {
        /// <summary>
        /// 效果池
        /// </summary>
        [LabelText("效果池")]
        public List<BattleSkillBaseOption> RandomList = new List<BattleSkillBaseOption>();

        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            // The returned value indexes RandomList directly, so the pool needs at least one
            // option.
            await RandomList[BattleHelper.RandomRange(0,RandomList.Count)].Run(data, param);
        }
    }
}
