/*
 * Checks whether the fight's creation info lists the configured trigger key, with Not flipping the
 * result. Outside battle, or when the creation info or its key collection is missing, it returns
 * false even with Not set.
 */
using MOD;
using Sirenix.OdinInspector;
using UnityEngine;

namespace BattleSkillEvent
{
    [LabelText("检查事件传递标识")]
    [HelpLink("https://wiki.example/battle-checks#lWZ3x")]
    public class BattleTriggerKeyCheck : BattleSkillBaseCheck
    {
        [LabelText("事件传递标识")]
        public string Key;
        
        [LabelText("取反")]
        public bool Not;
        
        public override bool IsReach(Game.BattleRole source)
        {
            if (BattleHelper.IsInBattle == false) return false;
            if (BattleHelper.FightContent.CreateInfo != null && BattleHelper.FightContent.CreateInfo.BattleTriggerKeys != null)
            {
                if (Not)
                {
                    return !BattleHelper.FightContent.CreateInfo.BattleTriggerKeys.Contains(Key);
                }
                
                return BattleHelper.FightContent.CreateInfo.BattleTriggerKeys.Contains(Key);
            }

            return false;
        }
    }
}
