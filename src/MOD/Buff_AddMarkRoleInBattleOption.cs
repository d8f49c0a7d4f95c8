/*
 * Chooses roles for a buff to mark during battle and stores them in the buff's MarkedRoles,
 * replacing any earlier marks. With IsRemove set it only clears them, and with MarkByTargetType
 * set it marks whatever GetTargets returns. Otherwise it builds a pool of allies and/or
 * current-wave enemies relative to the target, drops the target and dead roles unless allowed, and
 * asks _GetFilterResultData and _FilterBestAndBackupRole for one extreme candidate per configured
 * attribute, skill and extra attribute. Candidates without IgnoreBuffs are preferred, and the
 * single candidate with the lowest or highest value is marked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("战斗中标记角色")]
    public class Buff_AddMarkRoleInBattleOption:BaseBuffOption
    {
        /// <summary>
        /// One candidate per filter criterion: the chosen role, its value for that criterion, and
        /// whether it carries none of the ignore buffs.
        /// </summary>
        public class FilterResultData
        {
            public BattleRole Role;

            /// <summary>
            /// Read from the role after selection; values from different criteria are later
            /// compared with each other directly.
            /// </summary>
            public int Value;
            public bool IsBestRole;
        }

        /// <summary>
        /// When true, the attribute, skill and side filters are skipped, and TargetType with
        /// TargetAddData alone decide the marked roles.
        /// </summary>
        [ShowIf("@IsRemove == false", true)]
        [LabelText("依据目标类型标记")]
        public bool MarkByTargetType;

        [ShowIf("@IsRemove == false && MarkByTargetType == false", true)]
        [LabelText("属性限制")]
        public List<EHeroAttribute> Attributes = new List<EHeroAttribute>();

        [ShowIf("@IsRemove == false && MarkByTargetType == false", true)]
        [LabelText("技能限制")] 
        public List<GamePlayEvent.EExploreSkill> Skills = new List<GamePlayEvent.EExploreSkill>();

        [ShowIf("@IsRemove == false && MarkByTargetType == false", true)]
        [LabelText("额外属性限制")]
        public List<ERoleExtraAttribute> ExtraAttrs = new List<ERoleExtraAttribute>();
        
        [ShowIf("@MarkByTargetType == true", true)]
        [LabelText("目标类型")]
        public EBuffOptionTargetType TargetType;

        [ShowIf("@MarkByTargetType == true", true)]
        [LabelText("目标类型额外配置")]
        public BuffTargetAdditionalData TargetAddData = new BuffTargetAdditionalData();
        
        /// <summary>
        /// The editor shows SelectMin and SelectMax as exclusive; if neither is set,
        /// _FilterBestAndBackupRole picks no role and nothing gets marked.
        /// </summary>
        [ShowIf("@IsRemove == false && MarkByTargetType == false && SelectMax == false", true)]
        [LabelText("选取最小")]
        public bool SelectMin;

        [ShowIf("@IsRemove == false && MarkByTargetType == false && SelectMin == false", true)]
        [LabelText("选取最大")]
        public bool SelectMax;

        /// <summary>
        /// Sides are relative to the buff target: SelectAlly takes the target's own side,
        /// SelectEnemy the opposing side, and with neither set both sides are pooled.
        /// </summary>
        [ShowIf("@IsRemove == false && MarkByTargetType == false && SelectEnemy == false", true)]
        [LabelText("从友方中选取")]
        public bool SelectAlly;

        [ShowIf("@IsRemove == false && MarkByTargetType == false && SelectAlly == false", true)]
        [LabelText("从敌方中选取")]
        public bool SelectEnemy;

        /// <summary>
        /// Roles carrying any of these buff ids are used only as a fallback, when no criterion
        /// finds a role without them.
        /// </summary>
        [ShowIf("@IsRemove == false && MarkByTargetType == false", true)]
        [LabelText("优先排除带有以下buff的角色")]
        [ValueDropdown("@MODHelper.EditorConfigBuffList")]
        public List<int> IgnoreBuffs = new List<int>();

        [ShowIf("@IsRemove == false && MarkByTargetType == false", true)]
        [LabelText("可以标记buff目标本身")]
        public bool CanMarkSelf;

        [ShowIf("@IsRemove == false && MarkByTargetType == false", true)]
        [LabelText("可以标记死亡角色")]
        public bool CanMarkDeathRole;

        /// <summary>
        /// Checked before every other option: when set, OnAction only leaves MarkedRoles empty.
        /// </summary>
        [LabelText("清理标记角色信息")]
        public bool IsRemove;


        /// <summary>
        /// buff效果执行时触发
        /// </summary>
        /// <param name="buff">当前buff</param>
        /// <param name="target">buff附加目标</param>
        /// <param name="paramArgs">额外参数</param>
        /// <returns>异步协程 无返回值</returns>
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (buff == null || target == null || BattleHelper.IsInBattle == false)
            {
                return;
            }
            
            // Earlier marks are dropped first, so every path below starts from an empty
            // MarkedRoles.
            buff.MarkedRoles.Clear();

            if (IsRemove)
            {
                buff.MarkedRoles.Clear();
                return;
            }

            if (MarkByTargetType)
            {
                var marks = GetTargets(buff, target, TargetType, TargetAddData);

                if (marks.Count > 0)
                {
                    buff.MarkedRoles.AddRange(marks);
                }
                
                return;
            }


            // filterRoles is a fresh list, so the in-place sorts in _GetFilterResultData reorder
            // it and not the FightContent role lists.
            var filterRoles = new List<BattleRole>();
            BattleRole markRole = null;

            if (SelectAlly)
            {
                if (target.IsAlly)
                {
                    filterRoles.AddRange(BattleHelper.FightContent.Allies);
                }
                else
                {
                    filterRoles.AddRange(BattleHelper.FightContent.CurWaveEnemies);
                }
            }
            else if (SelectEnemy)
            {
                if (target.IsAlly)
                {
                    filterRoles.AddRange(BattleHelper.FightContent.CurWaveEnemies);
                }
                else
                {
                    filterRoles.AddRange(BattleHelper.FightContent.Allies);
                }
            }
            else
            {
                filterRoles.AddRange(BattleHelper.FightContent.Allies);
                filterRoles.AddRange(BattleHelper.FightContent.CurWaveEnemies);
            }
            
            if (CanMarkSelf == false)
            {
                if (filterRoles.Contains(target))
                {
                    filterRoles.Remove(target);
                }
            }

            if (CanMarkDeathRole == false)
            {
                filterRoles = filterRoles.Where(o => o.IsDeath == false).ToList();
            }
            
            // Gets one result per configured attribute, skill and extra attribute, in that order;
            // each call passes None for the other two kinds, so only one criterion is sorted and
            // read.
            var attrMarks = new List<FilterResultData>();

            for (int i = 0; i < Attributes.Count; i++)
            {
                var attrMark = _GetFilterResultData(filterRoles,Attributes[i],GamePlayEvent.EExploreSkill.None,ERoleExtraAttribute.None);

                if (attrMark != null)
                {
                    attrMarks.Add(attrMark);
                }
            }
            
            for (int i = 0; i < Skills.Count; i++)
            {
                var skillMark = _GetFilterResultData(filterRoles,EHeroAttribute.None,Skills[i],ERoleExtraAttribute.None);

                if (skillMark != null)
                {
                    attrMarks.Add(skillMark);
                }
            }
            
            for (int i = 0; i < ExtraAttrs.Count; i++)
            {
                 var extraMark = _GetFilterResultData(filterRoles,EHeroAttribute.None, GamePlayEvent.EExploreSkill.None,ExtraAttrs[i]);

                if (extraMark != null)
                {
                    attrMarks.Add(extraMark);
                }
            }

            if (attrMarks.Count > 0)
            {
                // Candidates without ignore buffs win outright; backups are looked at only when no
                // criterion produced a best role.
                var bestMarks = attrMarks.Where(o => o.IsBestRole).ToList();

                if (bestMarks.Count > 0)
                {
                    // Ascending by value across all criteria, so First is the smallest and Last
                    // the largest. Example: SelectMax with an attribute best at 12 and a skill
                    // best at 7 sorts to [7, 12] and marks the role valued 12.
                    bestMarks.Sort((x, y) => x.Value.CompareTo(y.Value));

                    if (SelectMin)
                    {
                        markRole = bestMarks.First().Role;
                    }
                    else if (SelectMax)
                    {
                        markRole = bestMarks.Last().Role;                    
                    }
                }
                else
                {
                    var backupMarks = attrMarks.Where(o => o.IsBestRole == false).ToList();

                    if (backupMarks.Count > 0)
                    {
                        backupMarks.Sort((x, y) => x.Value.CompareTo(y.Value));
                        
                        if (SelectMin)
                        {
                            markRole = backupMarks.First().Role;
                        }
                        else if (SelectMax)
                        {
                            markRole = backupMarks.Last().Role;                    
                        }
                    }
                }
            }

            if (markRole != null)
            {
                buff.MarkedRoles.Add(markRole);
            }
        }

        /// <summary>
        /// Returns the best candidate for one criterion, else its backup, else an empty result with
        /// a null Role; a null or empty pool gives the empty result.
        /// </summary>
        private FilterResultData _GetFilterResultData(List<BattleRole> originRoles,EHeroAttribute attr, GamePlayEvent.EExploreSkill skill, ERoleExtraAttribute extraAttr)
        {
            FilterResultData result = new FilterResultData();
            if (originRoles != null && originRoles.Count > 0)
            {
                FilterResultData best = new FilterResultData();
                FilterResultData backup = new FilterResultData();
                if (attr != EHeroAttribute.None)
                {
                    // Sorts the caller's pool in place by the chosen criterion, ascending, so the
                    // scan can start from either end; each call re-sorts the same list for its own
                    // criterion.
                    originRoles.Sort((x,y) => x.Data.GetAttributeValue(attr).CompareTo(y.Data.GetAttributeValue(attr)));
                }
                else if (skill != GamePlayEvent.EExploreSkill.None)
                {
                    originRoles.Sort((x,y) => x.Data.GetSkillValue(skill).CompareTo(y.Data.GetSkillValue(skill)));
                }
                else if (extraAttr != ERoleExtraAttribute.None)
                {
                    originRoles.Sort((x,y) => x.Data.GetRoleExtraAttrValue(extraAttr).CompareTo(y.Data.GetRoleExtraAttrValue(extraAttr)));
                }
                    
                _FilterBestAndBackupRole(originRoles, attr, skill, extraAttr, out best, out backup);
                
                if (best.Role != null)
                {
                    result = best;
                }
                else if(backup.Role != null)
                {
                    result = backup;
                }
            }

            return result;
        }

        /// <summary>
        /// Walks from the high end for SelectMax and from the low end for SelectMin. Best is the
        /// first role reached that carries none of the ignore buffs. Backup is the first role
        /// reached that carries any of the ignore buffs. Example: SelectMax over values [3, 5, 9],
        /// where the 9-role has an ignore buff: the 9-role becomes backup and the 5-role best.
        /// </summary>
        private void _FilterBestAndBackupRole(List<BattleRole> originRoles,
            EHeroAttribute attr,GamePlayEvent.EExploreSkill skill, ERoleExtraAttribute extraAttr,out FilterResultData bestData,out FilterResultData backupData)
        {
            // Both outputs start as empty objects, so callers can read Role on them without
            // checking the objects for null.
            bestData = new FilterResultData();
            backupData = new FilterResultData();
            
            if (originRoles.Count > 0)
            {
                if (SelectMax)
                {
                    for (int i = originRoles.Count - 1; i >= 0; i--)
                    {
                        // Stops once both slots are filled; with no ignore buffs the backup slot
                        // is never filled, so the scan runs to the end after best is taken.
                        if (bestData.Role != null && backupData.Role != null)
                        {
                            break;
                        }
                        
                        var role = originRoles[i];

                        // Only the first role reached that has an ignore buff becomes backup;
                        // later ones are passed over.
                        if (IgnoreBuffs.Count > 0)
                        {
                            for (int j = 0; j < IgnoreBuffs.Count; j++)
                            {
                                if (BuffHelper.HaveBuff(role, IgnoreBuffs[j]) && backupData.Role == null)
                                {
                                    backupData.Role = role;
                                    backupData.IsBestRole = false;
                                    break;
                                }
                            }
                        }

                        // All over an empty IgnoreBuffs is true, so without ignore buffs the first
                        // role reached becomes best.
                        if (bestData.Role == null && IgnoreBuffs.All(o => BuffHelper.HaveBuff(role, o) == false))
                        {
                            bestData.Role = role;
                            bestData.IsBestRole = true;
                        }
                    }
                }
                else if (SelectMin)
                {
                    // Same scan as the SelectMax branch, walking up from the lowest value.
                    for (int i = 0; i < originRoles.Count; i++)
                    {
                        if (bestData.Role != null && backupData.Role != null)
                        {
                            break;
                        }
                        
                        var role = originRoles[i];
                        
                        if (IgnoreBuffs.Count > 0)
                        {
                            for (int j = 0; j < IgnoreBuffs.Count; j++)
                            {
                                if (BuffHelper.HaveBuff(role, IgnoreBuffs[j]) && backupData.Role == null)
                                {
                                    backupData.Role = role;
                                    backupData.IsBestRole = false;
                                    break;
                                }
                            }
                        }

                        if (bestData.Role == null && IgnoreBuffs.All(o => BuffHelper.HaveBuff(role, o) == false))
                        {
                            bestData.Role = role;
                            bestData.IsBestRole = true;
                        }
                    }
                }
            }

            // Value is read with the same criterion the pool was sorted by; it stays 0 when all
            // three criteria are None.
            if (bestData.Role !=null)
            {
                if (attr != EHeroAttribute.None)
                {
                   bestData.Value = bestData.Role.Data.GetAttributeValue(attr);
                }
                else if (skill != GamePlayEvent.EExploreSkill.None)
                {
                    bestData.Value = bestData.Role.Data.GetSkillValue(skill);
                }
                else if(extraAttr != ERoleExtraAttribute.None)
                {
                    bestData.Value = bestData.Role.Data.GetRoleExtraAttrValue(extraAttr);
                }
            }
            
            if (backupData.Role != null)
            {
                if (attr != EHeroAttribute.None)
                {
                    backupData.Value = backupData.Role.Data.GetAttributeValue(attr);
                }
                else if (skill != GamePlayEvent.EExploreSkill.None)
                {
                    backupData.Value = backupData.Role.Data.GetSkillValue(skill);
                }
                else if(extraAttr != ERoleExtraAttribute.None)
                {
                    backupData.Value = backupData.Role.Data.GetRoleExtraAttrValue(extraAttr);
                }
            }
        }
    }
}
