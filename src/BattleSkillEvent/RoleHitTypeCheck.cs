/*
 * Passes when the source's recorded hit types include the configured damage type. No battle-state
 * check is made, so HitTypes is read as it stands.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace BattleSkillEvent
{
    [LabelText("受到伤害类型检测")]
    [HelpLink("https://wiki.example/battle-checks#EU93N")]
    public class RoleHitTypeCheck : BattleSkillBaseCheck
    {
        [LabelText("伤害类型")]
        public Game.SkillData.EDamageType DamageTyp;
        public override bool IsReach(Game.BattleRole source)
        {
            return source.HitTypes.Contains(this.DamageTyp);
        }
    }
}
