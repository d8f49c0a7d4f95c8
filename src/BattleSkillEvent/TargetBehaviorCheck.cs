/*
 * During the fight's result stage, checks what kind of targets each of the source's targets is
 * itself aiming at. With TargetCountCheck, every target that has behaviour data must match.
 * Single-enemy mode accepts random or single enemy selection; otherwise only all-enemies selection
 * is accepted.
 */
using Game;
using Sirenix.OdinInspector;
namespace BattleSkillEvent
{
    [LabelText("目标行为检查")]
    [HelpLink("https://wiki.example/battle-checks#Oq6F1")]
    public class TargetBehaviorCheck : BattleSkillBaseCheck
    {
        public enum ETaretCheckType
        {
            None,
            [LabelText("目标的行动目标数量检查")]
            TargetCountCheck,
        }
        [LabelText("行为检查类型")]
        public ETaretCheckType CheckType;
        [ShowIf("@CheckType == ETaretCheckType.TargetCountCheck")]
        [LabelText("是否为单一敌方目标")]
        public bool IsSingleEnemyTarget;

        public override bool IsReach(Game.BattleRole source)
        {
            bool result = false;
            if (this.CheckType == ETaretCheckType.TargetCountCheck)
            {
                // Starts true, so the check passes outside battle, outside the result stage,
                // without behaviour data, or with no targets. Targets without behaviour data are
                // skipped rather than failing it.
                bool isResult = true;
                //暂定只考虑战斗中
                if (BattleHelper.IsInBattle && BattleHelper.FightContent.CurrentPhase == EFightPhase.ResultStage &&
                    source.CurrentBehaviourData != null)
                {
                    for (int i = 0; i < source.CurrentBehaviourData.Targets.Count; i++)
                    {
                        BattleRole target = source.CurrentBehaviourData.Targets[i];
                        if (target.CurrentBehaviourData != null)
                        {
                            ETargetSelect select = target.CurrentBehaviourData.TargetSelectType;
                            bool isSingleEnemyTarget =
                                select == ETargetSelect.Enemy_Random || select == ETargetSelect.Enemy_Single;
                            bool isMultiEnemyTarget = select == ETargetSelect.Enemy_All;
                            bool singleMatch = this.IsSingleEnemyTarget && isSingleEnemyTarget;
                            bool multiMatch = !this.IsSingleEnemyTarget && isMultiEnemyTarget;
                            // One mismatching target fails the whole check. Example: with
                            // IsSingleEnemyTarget off, a target aiming at a single enemy fails it.
                            if (!singleMatch && !multiMatch)
                            {
                                isResult = false;
                                break;
                            }
                        }
                    }
                }
                result = isResult;
            }
            // With CheckType None this returns false.
            return result;
        }
    }
}
