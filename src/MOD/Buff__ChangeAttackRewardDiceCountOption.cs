/*
 * Adds or removes attack-check extra dice on the target's data under the buff's SourceKey, with an
 * option to add only once per key.
 */
using Game;
using System.Threading.Tasks;
using Game.SkillData;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("改变攻击检定时的奖惩骰")]
    public class Buff__ChangeAttackRewardDiceCountOption : BaseBuffOption
    {
        [LabelText("是否为移除")]
        public bool IsRemove;
        [LabelText("仅添加一次")]
        [ShowIf("@IsRemove == false")]
        public bool AddOnce;
        [LabelText("数量")]
        [ShowIf("@IsRemove == false")]
        public int Count;
        [LabelText("是否为临时骰")]
        public bool IsTemp;
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (target != null)
            {
                if (IsRemove)
                {
                    target.Data.AttackExtraDice.RemoveDice(buff.SourceKey);
                }
                else
                {
                    bool add = true;
                    // With AddOnce, an existing entry for this SourceKey blocks a second add, so
                    // repeated triggers do not stack; without it, each trigger calls AddDice
                    // again.
                    if (AddOnce && target.Data.AttackExtraDice.HaveDiceKey(buff.SourceKey))
                    {
                        add = false;
                    }
                    if (add)
                    {
                        // Count and the temporary flag are passed to AddDice together with
                        // SourceKey, which RemoveDice later uses to find these dice.
                        target.Data.AttackExtraDice.AddDice(IsTemp, Count, buff.SourceKey);
                    }
                }
            }
        }
    }
}
