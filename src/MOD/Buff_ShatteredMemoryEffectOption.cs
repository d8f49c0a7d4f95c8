/*
 * Trait-specific buff option that moves a role's value in one career skill to a skill outside its
 * career. OnAction draws a random id from Career.SkillIdsAtMost. If the role has that skill, it
 * subtracts the skill's full value and adds the same amount to a random role skill whose id is not
 * in that list. Both changes carry buff.SourceKey.
 */
using System.Linq;
using System.Threading.Tasks;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("破碎记忆特质效果(非通用效果)")]
    public class Buff_ShatteredMemoryEffectOption : BaseBuffOption
    {
        public override async Task OnAction(BuffData buff, Game.BattleRole target, object[] paramArgs = null)
        {
            if (target == null || target.Data == null || target.Data.RoleSkills == null || target.Data.Career == null)
            {
                return;
            }

            int index = BattleHelper.RandomRange(0, target.Data.Career.SkillIdsAtMost.Count);
            int skillId = target.Data.Career.SkillIdsAtMost[index];
            // The id is matched by casting each skill's SkillType to int. If the role lacks that
            // skill, nothing changes.
            var type = target.Data.RoleSkills.Find(o => (int)o.SkillType == skillId);
            if (type != null)
            {
                // For example, a career skill at 40 gets a -40 change and a random non-career
                // skill gets +40.
                var p = target.Data.GetSkillValue(type.SkillType);
                ChangeAttrData pData = new ChangeAttrData(type.SkillType, (-p).ToString());
                await target.Data.ChangeAttr(true, pData, buff.SourceKey);
                var valueList =target.Data.RoleSkills.Where(o => !target.Data.Career.SkillIdsAtMost.Contains((int)o.SkillType))
                    .ToList();
                if (valueList != null && valueList.Count > 0)
                {
                    var addIndex = BattleHelper.RandomRange(0, valueList.Count);
                    ChangeAttrData data = new ChangeAttrData(valueList[addIndex].SkillType, p.ToString());
                    await target.Data.ChangeAttr(true, data, buff.SourceKey);
                }
            }
        }

        public override async Task OnRemove(BuffData buff, Game.BattleRole target)
        {
            if (target == null || target.Data == null || target.Data.RoleSkills == null)
            {
                return;
            }

            // Every role skill is reverted because neither drawn skill is stored.
            for (int i = 0; i < target.Data.RoleSkills.Count; i++)
            {
                ChangeAttrData data = new ChangeAttrData(target.Data.RoleSkills[i].SkillType, "1");
                await target.Data.ChangeAttr(false, data, buff.SourceKey);
            }
        }
    }
}
