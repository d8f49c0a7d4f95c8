/*
 * Hands the first of the target's battle skills whose Id equals SkillId to the target AI's
 * OnSelectAction; if none matches, nothing is selected.
 */
using System;
using Game;
using System.Threading.Tasks;
using Game.SkillData;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("更换选择的战斗技能")]
    public class Buff_SetBattleSkill : BaseBuffOption
    {
        [LabelText("技能ID")]
        public int SkillId;
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            BattleSkillData bs = target.Data.BattleSkills.Find((o) => { return o.Id == SkillId; });
            if (bs != null)
            {
                await target.Data.AI.OnSelectAction(bs);
            }
        }
    }
}
