/*
 * Sets chosen stats of each target to a fixed value or to a fraction of their maximum. For every
 * TargetDatas entry and every target from GetTargets, OnAction reads the current value, turns the
 * goal into a delta and applies it through ChangeAttr with the buff's SourceKey. OnRemove looks
 * only at entries with TrackSource set and makes one more ChangeAttr call per target for them.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    [LabelText("更改角色数据到特定值")]
    public class Buff_SetRoleToValueOption : BaseBuffOption
    {
        /// <summary>
        /// One value-setting rule; the ShowIf conditions only hide fields in the editor, and
        /// nothing in the code stops several kinds from being set on one entry.
        /// </summary>
        public class RoleTargetValueData : MOD_ES3Data
        {
            /// <summary>
            /// Passed into each ChangeAttrData; only entries with it set are handled by OnRemove.
            /// </summary>
            [LabelText("追踪来源")]
            public bool TrackSource;

            [ShowIf("@Skill == EExploreSkill.None && ExtraAttr == ERoleExtraAttribute.None")]
            [LabelText("基础属性")]
            public EHeroAttribute Attribute;

            [ShowIf("@Attribute == EHeroAttribute.None && ExtraAttr == ERoleExtraAttribute.None")]
            [LabelText("技能")]
            public GamePlayEvent.EExploreSkill Skill;

            [ShowIf("@Attribute == EHeroAttribute.None && Skill == EExploreSkill.None")]
            [LabelText("额外属性")]
            public ERoleExtraAttribute ExtraAttr;

            /// <summary>
            /// Absolute value to reach; ignored when ChangeByRatio is set.
            /// </summary>
            [ShowIf("@ChangeByRatio == false")]
            [LabelText("目标值")]
            public int TargetValue;

            [LabelText("根据最大值比例变化")]
            public bool ChangeByRatio;

            /// <summary>
            /// Fraction of the stat's maximum to reach, rounded up. Example: max 15 and Ratio 0.5
            /// give CeilToInt(7.5) = 8.
            /// </summary>
            [ShowIf("@ChangeByRatio == true")]
            [LabelText("变化比例")]
            public float Ratio;
        }

        [LabelText("指定值配置")]
        public List<RoleTargetValueData> TargetDatas = new List<RoleTargetValueData>();

        [LabelText("目标类型")]
        public EBuffOptionTargetType TargetType;

        [LabelText("目标类型额外配置")]
        public BuffTargetAdditionalData TargetAddData = new BuffTargetAdditionalData();

        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (buff == null)
            {
                return;
            }

            // Targets are resolved once per call and reused for every TargetDatas entry.
            var targets = GetTargets(buff, target, TargetType, TargetAddData);

            for (int i = 0; i < TargetDatas.Count; i++)
            {
                var data = TargetDatas[i];
                var isRatio = data.ChangeByRatio;
                var changeRatio = data.Ratio;

                for (int j = 0; j < targets.Count; j++)
                {
                    //本次修改前的数值
                    int lastValue = 0;
                    //需要修改的量
                    int changeValue = 0;

                    //防止头铁写了两个或两个以上属性 以最后一次修改为准
                    var changeAttrData = new ChangeAttrData();
                        
                    // ChangeAttr receives a delta, not the goal: changeValue is the goal minus the
                    // current value. Example: current 3 and goal 8 give 5; current 10 and goal 8
                    // give -2.
                    if (data.Attribute != EHeroAttribute.None)
                    {
                        lastValue = targets[j].Data.GetAttributeValue(data.Attribute);

                        if (isRatio)
                        {
                            changeValue =
                                Mathf.CeilToInt(targets[j].Data.GetAttributeMaxValue(data.Attribute) * changeRatio) -
                                lastValue;
                        } 
                        else
                        {
                            changeValue = data.TargetValue - lastValue;
                        }

                        changeAttrData = new ChangeAttrData(data.Attribute, changeValue.ToString(), data.TrackSource);
                    }
                                            
                    if (data.Skill != GamePlayEvent.EExploreSkill.None)
                    {
                        lastValue = targets[j].Data.GetSkillValue(data.Skill);

                        if (isRatio)
                        {
                            changeValue =
                                Mathf.CeilToInt(targets[j].Data.GetSkillMaxValue(data.Skill) * changeRatio) -
                                lastValue;
                        }
                        else
                        {
                            changeValue = data.TargetValue - lastValue;
                        }
                        
                        changeAttrData = new ChangeAttrData(data.Skill, changeValue.ToString(), data.TrackSource);
                    }
                                            
                    if (data.ExtraAttr != ERoleExtraAttribute.None)
                    {
                        lastValue = targets[j].Data.GetRoleExtraAttrValue(data.ExtraAttr);

                        if (isRatio)
                        {
                            changeValue =
                                Mathf.CeilToInt(targets[j].Data.GetRoleExtraAttrMaxValue(data.ExtraAttr) * changeRatio) -
                                lastValue;
                        }
                        else
                        {
                            changeValue = data.TargetValue - lastValue;
                        }

                        changeAttrData = new ChangeAttrData(data.ExtraAttr, changeValue.ToString(), data.TrackSource);
                    }
                                            
                    // The buff's SourceKey goes with every change; an entry with none of the three
                    // kinds set still calls ChangeAttr, with the default ChangeAttrData.
                    await targets[j].Data.ChangeAttr(true, changeAttrData, buff.SourceKey, true, true, target);
                }
            }
        }

        /// <summary>
        /// Targets are resolved again with GetTargets here rather than kept from OnAction.
        /// </summary>
        public override async Task OnRemove(BuffData buff, BattleRole target)
        {
            if (buff == null)
            {
                return;
            }
            
            var targets = GetTargets(buff, target, TargetType, TargetAddData);
            
            for (int i = 0; i < TargetDatas.Count; i++)
            {
                var data = TargetDatas[i];
                
                if(data.TrackSource)
                {
                    for (int j = 0; j < targets.Count; j++)
                    {
                        //防止头铁写了两个或两个以上属性 以最后一次修改为准
                        ChangeAttrData changeAttrData  = new ChangeAttrData();
                        
                        if (data.Attribute != EHeroAttribute.None)
                        {
                            // Builds the data with the fixed value string "1" instead of the delta
                            // applied in OnAction, and it is sent with false as the first
                            // ChangeAttr argument and the same SourceKey.
                            changeAttrData = new ChangeAttrData(data.Attribute, "1", data.TrackSource);
                        }
                                        
                        if (data.Skill != GamePlayEvent.EExploreSkill.None)
                        {
                            changeAttrData = new ChangeAttrData(data.Skill, "1", data.TrackSource);
                        }
                                        
                        if (data.ExtraAttr != ERoleExtraAttribute.None)
                        {
                            changeAttrData = new ChangeAttrData(data.ExtraAttr, "1", data.TrackSource);
                        }
                                        
                        await targets[j].Data.ChangeAttr(false, changeAttrData, buff.SourceKey, true, true, null);
                    }
                }
            }
        }
    }
}
