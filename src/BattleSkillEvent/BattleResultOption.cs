/*
 * Writes the configured fight result into the shared fight context when one exists and marks the
 * fight over for any result other than None.
 */
using GamePlayEvent.TimeLine;
using Sirenix.OdinInspector;
using System.Threading.Tasks;

namespace BattleSkillEvent
{
    [LabelText("设置战斗结果")]
    [HelpLink("https://help.example/cgigk7/depersonal/iit00h7p2pf38qdh#UHQ5k")]
    public class BattleResultOption : BattleSkillBaseOption
    {
        /// <summary>
        /// 战斗结果
        /// </summary>
        [LabelText("战斗结果")]
        public Game.EFightResult Result;

        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            if (BattleHelper.FightContent == null)
            {
                return;
            }
            BattleHelper.FightContent.CurrentResult = Result;
            // Choosing None sets IsFightOver back to false, so this option can also clear an
            // earlier over flag.
            BattleHelper.FightContent.IsFightOver = Result != Game.EFightResult.None;
        }
    }
}
