/*
 * Runs one option picked at random, with equal chance, from a configured group.
 */
using System;
using System.Collections.Generic;
using MOD;

namespace Battle.CoreLogic
{
    public partial class BattleSkillEvent
    {
        [Serializable]
        public class RandomOption : BattleSkillBaseOption
        {
            /// <summary>
            /// 随机组
            /// </summary>
            public List<BattleSkillBaseOption> RandomList;
        }

        // 随机组
        public void RandomGroupEvent(BattleSkillBaseOption optionBase)
        {
            var option = optionBase as RandomOption;
            if (option == null) return;
            // An empty group does nothing.
            if (option.RandomList.Count == 0) return;

            var total = option.RandomList.Count;
            // Unity's integer Range excludes the upper bound, so with 3 entries the index is 0, 1
            // or 2.
            var randonNum = UnityEngine.Random.Range(0, total);
            // A null entry at the picked index ends the event without another pick.
            if (option.RandomList[randonNum] == null) return;
            // The pick runs under the group's own TargetType, wrapped in a one-item list.
            _battleSkillOption(option.TargetType, new List<BattleSkillBaseOption>() { option.RandomList[randonNum] });
        }
    }
}
