/*
 * Picks one entry from ConfigData at random, weighted by TarRandomValue, and runs that entry's
 * skill options in list order. Selection keeps a running sum of weights and takes the first entry
 * whose cumulative weight exceeds a roll in the range zero to total. OnClear, by contrast, clears
 * the options of every entry, whether or not it was picked.
 */
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Game;
using MOD;
using Game.SkillData;
using UnityEngine.UI;

namespace BattleSkillEvent
{
    [LabelText("技能效果随机执行")]
    public class BattleSkillRandom : BattleSkillBaseOption
    {
        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            if (ConfigData == null || ConfigData.Count <= 0)
                return;

            int sumValue = 0;
            for (int i = 0; i < ConfigData.Count; i++)
            {
                sumValue += ConfigData[i].TarRandomValue;
            }
            // The integer overload of Range excludes its upper bound, so with weights 2, 3 and 5
            // the roll falls in 0 to 9; if every weight is 0 the roll is 0 and the loop below
            // picks nothing.
            int rollValue = UnityEngine.Random.Range(0, sumValue);
            int tempSumValue = 0;
            BattleSkillRandomData tarRunData = null;
            for (int i = 0; i < ConfigData.Count; i++)
            {
                BattleSkillRandomData value = ConfigData[i];
                tempSumValue += value.TarRandomValue;
                // With weights 2, 3 and 5, a roll of 4 passes the first entry (running sum 2) and
                // stops at the second (running sum 5); an entry of weight 0 adds nothing to the
                // sum, so it can never be chosen.
                if (rollValue < tempSumValue)
                {
                    tarRunData = value;
                    break;
                }
            }

            if (tarRunData != null && tarRunData.SkillOpts != null && tarRunData.SkillOpts.Count > 0)
            {
                for (int i = 0; i < tarRunData.SkillOpts.Count; i++)
                {
                    BattleSkillBaseOption tempOpt = tarRunData.SkillOpts[i];
                    if (tempOpt == null)
                        continue;
                    // Each option is awaited before the next starts, so they complete strictly in
                    // list order.
                    await tempOpt.Run(data, param);
                }
            }
        }

        public override async Task OnClear(BattleActiveBehaviorData data)
        {
            // Every entry is cleared, not just the one Run chose, because Run's choice is not
            // stored.
            if (ConfigData != null && ConfigData.Count > 0)
            {
                for (int i = 0; i < ConfigData.Count; i++)
                {
                    if (ConfigData[i].SkillOpts != null && ConfigData[i].SkillOpts.Count > 0)
                    {
                        for (int k = 0; k < ConfigData[i].SkillOpts.Count; k++)
                        {
                            // As in Run, null options are skipped.
                            if (ConfigData[i].SkillOpts[k] == null)
                                continue;
                            await ConfigData[i].SkillOpts[k].OnClear(data);
                        }
                    }
                }
            }
        }

        [LabelText("配置数据")]
        public List<BattleSkillRandomData> ConfigData = new List<BattleSkillRandomData>();
    }
}
