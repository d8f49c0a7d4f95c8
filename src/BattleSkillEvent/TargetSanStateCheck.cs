/*
 * Compares the source's own sanity state, not any target's, with SanState, and Not switches the
 * test to inequality. No battle-state check comes first.
 */
using Game;
using Sirenix.OdinInspector;
using UnityEngine;

namespace BattleSkillEvent
{
    [LabelText("自身精神状态检查")]
    [HelpLink("https://wiki.example/battle-checks#midhS")]
    public class TargetSanStateCheck : BattleSkillBaseCheck
    {
        [LabelText("精神状态")]
        public ESanState SanState;
        
        [LabelText("取反")]
        public bool Not;
        
        public override bool IsReach(Game.BattleRole source)
        {
            if (Not)
            {
                return source.Data.SanState != SanState;
            }
            return source.Data.SanState == SanState;
        }
    }
}
