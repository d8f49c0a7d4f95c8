/*
 * Condition that ignores the acting role and defers entirely to the shared GameRecordManager's
 * CheckModuleFight result, so it gives the same answer for every role.
 */
using MOD;
using Sirenix.OdinInspector;
using UnityEngine;

namespace BattleSkillEvent
{
    /// <summary>
    /// 模组中是否有胜利战斗检查
    /// </summary>
    [LabelText("模组中是否有胜利战斗检查")]
    [HelpLink("https://docs.example/battle-skill#Khc4C")]
    public class HaveSuccessBattleInModel : BattleSkillBaseCheck
    {
        [HideInInspector] public int Id;

        public override bool IsReach(Game.BattleRole source)
        {
            return Singleton<GameRecordManager>.Instance.CheckModuleFight();
        }
    }
}
