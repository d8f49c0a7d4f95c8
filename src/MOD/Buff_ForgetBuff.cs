/*
 * Lowers every one of the target's role skills by 5 while the buff is active and takes that change
 * back when the buff is removed. Both methods build the same list, with one source-tracked entry
 * per skill type, and pass it to ChangeAttr under the buff's SourceKey. Only the first flag
 * differs: it is true when applying and false when removing.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("遗忘")]
    public class Buff_ForgetBuff:BaseBuffOption
    {
        /// <summary>
        /// 主要行为方法（持续性增益效果）
        /// </summary>
        /// <param name="buff">所属Buff数据</param>
        /// <param name="target">作用目标</param>
        /// <param name="paramArgs">可变参数</param>
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            List<ChangeAttrData> attrs = new List<ChangeAttrData>();
            for (int i = 0; i < target.Data.RoleSkills.Count; i++)
            {
                ChangeAttrData attr = new ChangeAttrData();
                attr.IsTrackSource = true;
                attr.RoleSkill.Type = target.Data.RoleSkills[i].SkillType;
                // The amount is passed as text, so it becomes the string form of -5.
                attr.RoleSkill.Value = (-5).ToString();
                attrs.Add(attr);
            }
            await target.Data.ChangeAttr(true, attrs, buff.SourceKey, true, true);
        }

        /// <summary>
        /// 移除方法（清理时执行）
        /// </summary>
        public override async Task OnRemove(BuffData buff, BattleRole target)
        {
            // The list is rebuilt from the skills the role has at removal time. It matches the
            // entries made in OnAction only if the role's skills have not changed in between.
            List<ChangeAttrData> attrs = new List<ChangeAttrData>();
            for (int i = 0; i < target.Data.RoleSkills.Count; i++)
            {
                ChangeAttrData attr = new ChangeAttrData();
                attr.IsTrackSource = true;
                attr.RoleSkill.Type = target.Data.RoleSkills[i].SkillType;
                attr.RoleSkill.Value = (-5).ToString();
                attrs.Add(attr);
            }
            await target.Data.ChangeAttr(false, attrs, buff.SourceKey, true, true);
        }
    }
}
