/*
 * Moves each selected role during battle, either one step toward the front or back of its side's
 * line-up, or straight to the first or last slot. Allies and enemies use different index layouts.
 * Allies run from 0 at the back up to count-1 at the front, while enemies start at index 4 for the
 * front and count up toward the back. For each target the method works out one destination index
 * and, when a move is needed, awaits FightContent.InsertRoleToPosition, so moves happen one after
 * another in target order.
 */
using System.Threading.Tasks;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("战斗中改变站位")]
    public class Buff_ChangeRolePositionInBattleOption : BaseBuffOption
    {
        [LabelText("目标类型")]
        public EBuffOptionTargetType TargetType;
        
        [LabelText("目标类型额外配置")]
        public BuffTargetAdditionalData TargetAddData = new BuffTargetAdditionalData();
        
        /// <summary>
        /// The four move flags are meant to be exclusive: each is hidden in the inspector once
        /// another is set, and OnAction checks them in the order front, back, first, last, so only
        /// the first true flag takes effect.
        /// </summary>
        [ShowIf("@ChangeToBack == false && ChangeToFirstPos == false && ChangeToLastPos == false")]
        [LabelText("向前移动一位")]
        public bool ChangeToFront;
        
        [ShowIf("@ChangeToFront == false && ChangeToFirstPos == false && ChangeToLastPos == false")]
        [LabelText("向后移动一位")]
        public bool ChangeToBack;
        
        [ShowIf("@ChangeToBack == false && ChangeToFront == false && ChangeToLastPos == false")]
        [LabelText("移动到最前排")]
        public bool ChangeToFirstPos;
        
        [ShowIf("@ChangeToBack == false && ChangeToFirstPos == false && ChangeToFront == false")]
        [LabelText("移动到最后排")]
        public bool ChangeToLastPos;
        
        public override async Task OnAction(BuffData buff, Game.BattleRole target, object[] paramArgs = null)
        {
            // Outside a battle the option returns at once and no target is looked up.
            if (!BattleHelper.IsInBattle)
            {
                return;
            }
            var targets = GetTargets(buff, target, TargetType, TargetAddData);
            for (var i = 0; i < targets.Count; i ++)
            {
                var tmp = targets[i];
                // action stays false, and no move is made, when no flag is set or the role already
                // sits where the chosen flag would send it.
                var action = false;
                var targetPos = 0;
                if (tmp.IsAlly)
                {
                    //如果只有你一个人没有必要
                    if (BattleHelper.FightContent.Allies.Count == 1)
                    {
                        continue;
                    }
                    //4 3 2 1 0
                    var alliesCount = BattleHelper.FightContent.Allies.Count;
                    if (ChangeToFront)
                    {
                        //如果已经是最前面的一位就不动
                        if (tmp.PositionInBattle == alliesCount - 1)
                        {
                            continue;
                        }

                        // Example with 4 allies: the front is index 3, so a role at 1 moves to 2,
                        // while a role at 3 was skipped above.
                        if (tmp.PositionInBattle < alliesCount - 1)
                        {
                            targetPos = tmp.PositionInBattle + 1;
                            action = true;
                        }
                    }
                    else if (ChangeToBack)
                    {
                        //如果已经是最后面的一位就不动
                        if (tmp.PositionInBattle == 0)
                        {
                            continue;
                        }

                        if (tmp.PositionInBattle > 0)
                        {
                            targetPos = tmp.PositionInBattle - 1;
                            action = true;
                        }
                    }
                    else if (ChangeToFirstPos)
                    {
                        //如果已经是最前面的一位就不动
                        if (tmp.PositionInBattle == alliesCount - 1)
                        {
                            continue;
                        }
                        targetPos = alliesCount - 1;
                        action = true;
                    }
                    else if (ChangeToLastPos)
                    {
                        //如果已经是最后面的一位就不动
                        if (tmp.PositionInBattle == 0)
                        {
                            continue;
                        }
                        targetPos = 0;
                        action = true;
                    }
                }
                else
                {
                    //如果只有你一个人没有必要
                    if (BattleHelper.FightContent.CurWaveEnemies.Count == 1)
                    {
                        continue;
                    }
                    //4 3 2 1 0
                    var enemiesCount = BattleHelper.FightContent.CurWaveEnemies.Count;
                    if (ChangeToFront)
                    {
                        //如果已经是最前面的一位就不动
                        if (tmp.PositionInBattle == 4)
                        {
                            continue;
                        }

                        // The enemy front slot is 4, so stepping forward subtracts one; with 3
                        // enemies holding 4, 5 and 6, a role at 6 goes to 5.
                        if (tmp.PositionInBattle > 4)
                        {
                            targetPos = tmp.PositionInBattle - 1;
                            action = true;
                        }
                    }
                    else if (ChangeToBack)
                    {
                        //如果已经是最后面的一位就不动
                        if (tmp.PositionInBattle == enemiesCount - 1 + 4)
                        {
                            continue;
                        }

                        // The last enemy slot is enemiesCount - 1 + 4; with 3 enemies that is 6,
                        // so a role at 6 stays and one at 5 moves to 6.
                        if (tmp.PositionInBattle < enemiesCount - 1 + 4)
                        {
                            targetPos = tmp.PositionInBattle + 1;
                            action = true;
                        }
                    }
                    else if (ChangeToFirstPos)
                    {
                        //如果已经是最前面的一位就不动
                        if (tmp.PositionInBattle == 4)
                        {
                            continue;
                        }
                        targetPos = 4;
                        action = true;
                    }
                    else if (ChangeToLastPos)
                    {
                        //如果已经是最后面的一位就不动
                        if (tmp.PositionInBattle == enemiesCount - 1 + 4)
                        {
                            continue;
                        }
                        targetPos = enemiesCount - 1 + 4;
                        action = true;
                    }
                }
                // Each insert is awaited before the next target is handled, so moves never
                // overlap.
                if (action)
                {
                    await BattleHelper.FightContent.InsertRoleToPosition(tmp, targetPos);
                }
            }
        }
    }
}
