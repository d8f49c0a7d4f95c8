/*
 * Buff option that reacts when the role it runs for (target) causes another role's attributes to
 * change. It checks the change record and which side the changed role is on, then runs either its
 * success or its failure option list. The trigger must pass exactly three arguments: the changed
 * role first and a ChangeInfoData third; the second is not read here but is passed on. Both checks
 * start as passed and only their enabled settings can fail them, and the chosen list runs against
 * the changed role, not target.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("自身导致角色属性变化的后续处理（仅适用于自身导致角色属性变化的触发点）")]
    public class Buff_CauseAttrChangeEffect : BaseBuffOption
    {
        [LabelText("检查具体属性变化")]
        public bool CheckAttr;
        /// <summary>
        /// Attribute, Skill and ExtraAttr are alternatives. The editor shows each only while the
        /// other two are None, and the code tests them in that order, so a set Attribute wins over
        /// the others.
        /// </summary>
        [ShowIf("@CheckAttr == true && Skill == EExploreSkill.None && ExtraAttr == ERoleExtraAttribute.None"), LabelText("基础属性")]
        public EHeroAttribute Attribute;
        [ShowIf("@CheckAttr == true && Attribute == EHeroAttribute.None && ExtraAttr == ERoleExtraAttribute.None"), LabelText("技能")]
        public GamePlayEvent.EExploreSkill Skill;
        [ShowIf("@CheckAttr == true && Attribute == EHeroAttribute.None && Skill == EExploreSkill.None"), LabelText("额外属性")]
        public ERoleExtraAttribute ExtraAttr;
        /// <summary>
        /// When set, a record counts only if its next value is strictly greater than its previous
        /// value.
        /// </summary>
        [ShowIf("@CheckAttr == true"), LabelText("检查是否为增加数值")]
        public bool CheckIsAddValue;
        
        [LabelText("检查目标角色")]
        public bool CheckTarget;
        [ShowIf("@CheckTarget == true"), LabelText("是否为友方")]
        public bool IsAlly;
        /// <summary>
        /// Read only when IsAlly is set. When enemies are required, target never matches itself,
        /// since it is on its own side.
        /// </summary>
        [ShowIf("@CheckTarget == true && IsAlly"), LabelText("包含自身")]
        public bool IncludeSelf;

        [LabelText("检查成功效果")]
        public List<BaseBuffOption> SuccessOpts = new List<BaseBuffOption>();
        [LabelText("检查失败效果")]
        public List<BaseBuffOption> FailOpts = new List<BaseBuffOption>();

        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            // Any other argument count, or a null target, makes the option do nothing and run
            // neither list.
            if (target != null && paramArgs != null && paramArgs.Length == 3)
            {
                BattleRole targetRole = null;
                if (paramArgs[0] is BattleRole)
                {
                    targetRole = paramArgs[0] as BattleRole;
                }

                ChangeInfoData data = null;
                if (paramArgs[2] is ChangeInfoData)
                {
                    data = paramArgs[2] as ChangeInfoData;
                }
                
                // A wrong type in either argument slot also ends here without running any options.
                if (targetRole == null || data == null) return;
                
                //是否检查成功
                bool isSuccess = true;
                //是否检查具体属性变化
                if (CheckAttr && data.Datas != null)
                {
                    BaseChangeData changeData = null;
                    //查找基础属性变化
                    if (Attribute != EHeroAttribute.None)
                    {
                        if (CheckIsAddValue)
                        {
                            changeData = data.Datas.Find(o =>
                                o is RoleAttrChange && (o as RoleAttrChange).AttrType == Attribute &&
                                (o as RoleAttrChange).NextVaule > (o as RoleAttrChange).UpVaule);
                        }
                        else
                        {
                            changeData = data.Datas.Find(o =>
                                o is RoleAttrChange && (o as RoleAttrChange).AttrType == Attribute);
                        }
                    }
                    //查找技能属性变化
                    else if (Skill != GamePlayEvent.EExploreSkill.None)
                    {
                        if (CheckIsAddValue)
                        {
                            changeData = data.Datas.Find(o =>
                                o is SkillChange && (o as SkillChange).SkillType == Skill &&
                                (o as SkillChange).NextVaule > (o as SkillChange).UpVaule);
                        }
                        else
                        {
                            changeData = data.Datas.Find(o =>
                                o is SkillChange && (o as SkillChange).SkillType == Skill);
                        }
                    }
                    //查找额外属性变化
                    else if (ExtraAttr != ERoleExtraAttribute.None)
                    {
                        if (CheckIsAddValue)
                        {
                            changeData = data.Datas.Find(o =>
                                o is RoleExtraChange && (o as RoleExtraChange).ExtraType == ExtraAttr &&
                                (o as RoleExtraChange).NextVaule > (o as RoleExtraChange).UpVaule);
                        }
                        else
                        {
                            changeData = data.Datas.Find(o =>
                                o is RoleExtraChange && (o as RoleExtraChange).ExtraType == ExtraAttr);
                        }
                    }

                    // No match fails the check. This includes CheckAttr set with all three
                    // selectors left None, since no search runs then.
                    if (changeData == null)
                    {
                        isSuccess = false;
                    }
                }
                
                //是否检查目标角色
                bool isTargetSuccess = true;
                if (CheckTarget)
                {
                    if (IsAlly)
                    {
                        if (IncludeSelf)
                        {
                            // Same side counts, so target changing its own attributes passes.
                            isTargetSuccess = target.IsAlly == targetRole.IsAlly;
                        }
                        else
                        {
                            //自身不行
                            if (target != targetRole) isTargetSuccess = target.IsAlly == targetRole.IsAlly;
                            else isTargetSuccess = false;
                        }
                    }
                    else
                    {
                        // Example: target on the ally side and the changed role on the enemy side
                        // passes; two roles on the same side fail.
                        isTargetSuccess = target.IsAlly != targetRole.IsAlly;
                    }
                }

                //执行
                if (isSuccess && isTargetSuccess)
                {
                    //执行成功效果
                    for (int i = 0; i < SuccessOpts.Count; i++)
                    {
                        // Options run one after another, each awaited before the next, and receive
                        // the changed role and the original arguments.
                        await SuccessOpts[i].OnAction(buff, targetRole, paramArgs);
                    }
                }
                else
                {
                    //执行失败效果
                    for (int i = 0; i < FailOpts.Count; i++)
                    {
                        // Failure options get the same inputs, so this list can react to a change
                        // that did not meet the rules.
                        await FailOpts[i].OnAction(buff, targetRole, paramArgs);
                    }
                }
            }
        }
    }
}
