/*
 * Overwrites the check type and the combined skill on the dice element the target is currently
 * using in battle.
 */
using Game;
using GamePlayEvent;
using Sirenix.OdinInspector;
using System;
using System.Threading.Tasks;
using UnityEngine;

namespace MOD
{
    /// <summary>
    /// 更改战斗中骰子信息
    /// </summary>
    [LabelText("更改战斗中骰子信息")]
    public class Buff_ChangeBattleDiceElementDataBuff : BaseBuffOption
    {
        public EDiceValueType CheckType;
        public EExploreSkill Skill;

        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            // With no current behaviour or dice element, nothing changes and the task still
            // completes.
            if (target.CurrentBehaviourData != null && target.CurrentBehaviourData.CurrentDiceElementData != null)
            {
                target.CurrentBehaviourData.CurrentDiceElementData.CheckType = CheckType;
                target.CurrentBehaviourData.CurrentDiceElementData.UniteSkill = Skill;
            }

            await Task.CompletedTask;
        }
    }
}
