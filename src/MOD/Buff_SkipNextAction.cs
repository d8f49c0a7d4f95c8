/*
 * Sets SkipBattleAction to true on the target and ignores a null target; the flag is assigned
 * rather than toggled, so applying it twice has the same effect as once.
 */
using Game;
using System.Threading.Tasks;
using Game.SkillData;
using UnityEngine;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("取消下次行动")]
    public class Buff_SkipNextAction : BaseBuffOption
    {
        [HideInInspector]
        public int Id;
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            //检查角色
            if (target != null)
            {
                target.SkipBattleAction = true;
            }
        }
    }
}
