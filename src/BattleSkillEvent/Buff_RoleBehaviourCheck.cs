/*
 * Looks at the targets of the source's current behaviour to see whether a target has not acted
 * yet. Every branch inside the loop returns, except when the target has an action and
 * ActionNotFinish is off; only then is the next target examined. In practice the first target
 * usually decides the result.
 */
using Game;
using Sirenix.OdinInspector;
using UnityEngine;

namespace BattleSkillEvent
{
    [LabelText("目标是否尚未行动检测")]
    [HelpLink("https://wiki.example/battle-checks#CrcGu")]
    public class Buff_RoleBehaviourCheck : BattleSkillBaseCheck
    {
        [HideInInspector]
        public int Id;
        
        [LabelText("无行动")]
        public bool ActionNull;
        
        [LabelText("行动尚未触发")]
        public bool ActionNotFinish;
        
        public override bool IsReach(Game.BattleRole source)
        {  
            // Without current behaviour there are no targets to inspect, so the check fails.
            if (source.CurrentBehaviourData == null)
            {
                return false;
            }
            else
            {
                for (int i = 0; i < source.CurrentBehaviourData.Targets.Count; i++)
                {
                    BattleRole target = source.CurrentBehaviourData.Targets[i];  //判断对象
                    // A target with no behaviour data counts as having no action. The result then
                    // depends only on ActionNull, and no later target is looked at.
                    if (target.CurrentBehaviourData == null)
                    {
                        if (ActionNull)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }

                    // Behaviour data with neither a magic nor a battle skill is treated the same
                    // as no action.
                    if (target.CurrentBehaviourData.MagicData == null &&
                        target.CurrentBehaviourData.BattleSkillData == null)
                    {
                        if (ActionNull)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }

                    // Reached only when the target has an action. With ActionNotFinish set, the
                    // answer is whether that action has not finished yet.
                    if (ActionNotFinish)
                    {
                        if (target.CurrentBehaviourData.ActionFinish)
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
                // Reached when there are no targets, or when every target has an action and
                // ActionNotFinish is off.
                return false;
            }
        }
    }
}
