/*
 * Adds ChangeValue to every skill in the target's good-at list while the buff applies, and
 * reverses it on removal. OnAction and OnRemove build the same list: one entry per good-at skill
 * id cast to EExploreSkill, with IsTrackSource set. They pass it to ChangeAttr with true to apply
 * or false to revert.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;
using Sirenix.Serialization;


namespace MOD
{
    /// <summary>
    /// 修改角色技能
    /// </summary>
    [LabelText("修改职业技能")]
    public class Buff_RoleGoodSkillOption : BaseBuffOption
    {
        [LabelText("改变的值")]  public int ChangeValue;

        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            List<ChangeAttrData> ds = new List<ChangeAttrData>();
            // The good-at list is read at call time in both methods, so a list that changes
            // between apply and removal reverts a different set of skills; an empty list yields an
            // empty change.
            var goodAtSkillList = target.Data.GoodAtSkills;
            for (int i = 0; i < goodAtSkillList.Count; i++)
            {
                ChangeAttrData att = new ChangeAttrData();
                att.RoleSkill = new RoleParamVariableData<GamePlayEvent.EExploreSkill>();
                att.RoleSkill.Value = ChangeValue.ToString();
                att.RoleSkill.Type = (GamePlayEvent.EExploreSkill)goodAtSkillList[i];
                ds.Add(att);
                att.IsTrackSource = true;
            }
            await target.Data.ChangeAttr(true, ds, buff.SourceKey, true, true, buff.TargetRole);
        }
        
        public override async Task OnRemove(BuffData buff,  BattleRole target)
        {
            List<ChangeAttrData> ds = new List<ChangeAttrData>();
            var goodAtSkillList = target.Data.GoodAtSkills;
            for (int i = 0; i < goodAtSkillList.Count; i++)
            {
                ChangeAttrData att = new ChangeAttrData();
                att.RoleSkill = new RoleParamVariableData<GamePlayEvent.EExploreSkill>();
                att.RoleSkill.Value = ChangeValue.ToString();
                att.RoleSkill.Type = (GamePlayEvent.EExploreSkill)goodAtSkillList[i];
                ds.Add(att);               
                att.IsTrackSource = true;
            }
            // Unlike OnAction, no buff.TargetRole argument is passed.
            await target.Data.ChangeAttr(false, ds, buff.SourceKey, true, true);
        }
    }
}
