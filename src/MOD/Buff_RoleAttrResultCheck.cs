/*
 * Decides whether a role-change event matches the configured filters. It walks the ChangeInfoData
 * in args[3] and looks for one change entry that passes every enabled filter. The filters cover
 * all base attributes, all skills, all extra attributes, or one specific attribute, skill or extra
 * attribute, and each can be limited to increases or decreases. The editor hides conflicting
 * choices, but the method applies every enabled filter in turn. After the walk, it can also
 * require the role in args[0] to be on the same side as the buff's target, or on the opposite
 * side.
 */
using Game;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("属性变化检测（仅响自身属性变化和战斗中其他角色属性变化的触发节点）")]
    public class Buff_RoleAttrResultCheck : BaseBuffCheck
    {
        [ShowIf("@IncludeAllAttr == false && IncludeAllSkill == false && IncludeAllExtraAttr == false")]
        [LabelText("基础属性")]
        public EHeroAttribute CheckAttr = EHeroAttribute.None;
        [ShowIf("@CheckAttr == EHeroAttribute.None && IncludeAllSkill == false && IncludeAllExtraAttr == false")]
        [LabelText("仅检查所有属性")]
        public bool IncludeAllAttr = false;
        [ShowIf("@IncludeAllAttr == false && IncludeAllSkill == false && IncludeAllExtraAttr == false")]
        [LabelText("技能")]
        public GamePlayEvent.EExploreSkill CheckSkill = GamePlayEvent.EExploreSkill.None;
        [ShowIf("@CheckSkill == EExploreSkill.None && IncludeAllAttr == false && IncludeAllExtraAttr == false")]
        [LabelText("仅检查所有技能")]
        public bool IncludeAllSkill = false;
        [ShowIf("@IncludeAllAttr == false && IncludeAllSkill == false && IncludeAllExtraAttr == false")]
        [LabelText("额外属性")]
        public ERoleExtraAttribute CheckEx = ERoleExtraAttribute.None;
        [ShowIf("@CheckEx == ERoleExtraAttribute.None && IncludeAllSkill == false && IncludeAllAttr == false")]
        [LabelText("仅检查所有额外技能")]
        public bool IncludeAllExtraAttr = false;
        [LabelText("检查数值变化情况")]
        public bool CheckValueChangeType = false;
        [ShowIf("@CheckValueChangeType == true")]
        [LabelText("是否为增加")]
        public bool IsAdd = false;
        [LabelText("检查属性变化目标")]
        public bool CheckChangeTarget = false;
        [ShowIf("@CheckChangeTarget == true")]
        [LabelText("是否为友方")]
        public bool IsAlly = false;
        public override bool IsReach(BuffData buff, params object[] args)
        {
            if (null != buff && null != buff.TargetRole)
            {
                // The change data sits at index 3, so fewer than four arguments fails.
                if (args.Length > 3)
                {
                    // The source role may be null, in which case the side filter below is skipped.
                    BattleRole roleSource = args[0] as BattleRole;
                    ChangeInfoData changeInfoData = args[3] as ChangeInfoData;
                    if(null == changeInfoData)
                    {
                        return false;
                    }
                    bool isReach = false;
                    // Null Datas leaves isReach false.
                    if(null != changeInfoData.Datas)
                    {
                        // Each entry is tested on its own. A filter that rejects the entry moves
                        // on to the next one, and the first entry that survives every filter sets
                        // isReach and ends the loop.
                        for(int i = 0; i < changeInfoData.Datas.Count; ++i)
                        {
                            BaseChangeData changeData = changeInfoData.Datas[i];
                            // The all-attributes filter accepts only RoleAttrChange entries and
                            // rejects every other change type.
                            if (IncludeAllAttr)
                            {
                                if (changeData is RoleAttrChange)
                                {
                                    RoleAttrChange roleAttrChange = changeData as RoleAttrChange;
                                    // Direction rule: with IsAdd a decrease is rejected, and
                                    // without it an increase is rejected, while an unchanged value
                                    // passes either way; e.g. UpVaule 10 and NextVaule 8 with
                                    // IsAdd true is rejected.
                                    if (CheckValueChangeType && ((IsAdd && roleAttrChange.NextVaule < roleAttrChange.UpVaule) || (!IsAdd && roleAttrChange.NextVaule > roleAttrChange.UpVaule)))
                                    {
                                        continue;
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            // The all-skills filter admits only SkillChange entries, using the
                            // same direction rule.
                            if (IncludeAllSkill)
                            {
                                if (changeData is SkillChange)
                                {
                                    SkillChange skillChange = changeData as SkillChange;
                                    if (CheckValueChangeType && ((IsAdd && skillChange.NextVaule < skillChange.UpVaule) || (!IsAdd && skillChange.NextVaule > skillChange.UpVaule)))
                                    {
                                        continue;
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            // The all-extra-attributes filter admits only RoleExtraChange entries,
                            // using the same direction rule.
                            if (IncludeAllExtraAttr)
                            {
                                if (changeData is RoleExtraChange)
                                {
                                    RoleExtraChange extraChange = changeData as RoleExtraChange;
                                    if (CheckValueChangeType && ((IsAdd && extraChange.NextVaule < extraChange.UpVaule) || (!IsAdd && extraChange.NextVaule > extraChange.UpVaule)))
                                    {
                                        continue;
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            // A specific attribute needs a RoleAttrChange whose AttrType matches,
                            // and the direction rule still applies.
                            if (CheckAttr != EHeroAttribute.None)
                            {
                                if(changeData is RoleAttrChange)
                                {
                                    RoleAttrChange roleAttrChange = changeData as RoleAttrChange;
                                    if (CheckAttr != roleAttrChange.AttrType || (CheckValueChangeType && ((IsAdd && roleAttrChange.NextVaule < roleAttrChange.UpVaule) || (!IsAdd && roleAttrChange.NextVaule > roleAttrChange.UpVaule)))) 
                                    {
                                        continue;
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            // A specific skill needs a SkillChange whose SkillType equals
                            // CheckSkill.
                            if (CheckSkill!= GamePlayEvent.EExploreSkill.None)
                            {
                                if (changeData is SkillChange)
                                {
                                    SkillChange skillChange = changeData as SkillChange;
                                    if (CheckSkill != skillChange.SkillType || (CheckValueChangeType && ((IsAdd && skillChange.NextVaule < skillChange.UpVaule) || (!IsAdd && skillChange.NextVaule > skillChange.UpVaule))))
                                    {
                                        continue;
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            // A specific extra attribute needs a RoleExtraChange whose ExtraType
                            // equals CheckEx.
                            if (CheckEx != ERoleExtraAttribute.None)
                            {
                                if (changeData is RoleExtraChange)
                                {
                                    RoleExtraChange extraChange = changeData as RoleExtraChange;
                                    if (CheckEx != extraChange.ExtraType || (CheckValueChangeType && ((IsAdd && extraChange.NextVaule < extraChange.UpVaule) || (!IsAdd && extraChange.NextVaule > extraChange.UpVaule))))
                                    {
                                        continue;
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            // With no filter enabled, the first entry of any type matches.
                            isReach = true;
                            break;
                        }
                    }
                    // This filter runs after the loop and can only clear isReach. IsAlly true
                    // requires the source and target to be on the same side, and false requires
                    // opposite sides; e.g. an ally target with an enemy source and IsAlly true
                    // gives false.
                    if(CheckChangeTarget && null != roleSource)
                    {
                        if(IsAlly)
                        {
                            if(buff.TargetRole.IsAlly != roleSource.IsAlly)
                            {
                                isReach = false;
                            }
                        }
                        else
                        {
                            if (buff.TargetRole.IsAlly == roleSource.IsAlly)
                            {
                                isReach = false;
                            }
                        }
                    }

                    if (isReach)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
