/*
 * Changes one randomly chosen extra attribute on every target by the configured Delta and logs the
 * change each target actually received.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;
using UnityEngine;

namespace BattleSkillEvent
{
    [LabelText("随机改变目标的额外属性")]
    [HelpLink("https://wiki.example/battle-skill-options#y2HZ6")]
    public class SetSecondaryAttributeOption : BattleSkillBaseOption
    {
        [LabelText("随机池")]
        public List<ERoleExtraAttribute> ExtraAttrs = new List<ERoleExtraAttribute>();

        /// <summary>
        /// Text passed on as the change value; it is not parsed here.
        /// </summary>
        [LabelText("改变的数值")]
        public string Delta;
        
        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            List<ERoleExtraAttribute> list = new List<ERoleExtraAttribute>();
            list.AddRange(ExtraAttrs);
            
            // One attribute is drawn for the whole run, so all targets change the same attribute,
            // and the single change object is reused for each of them.
            ERoleExtraAttribute changeType = list[BattleHelper.RandomRange(0,list.Count)];
            MOD.ChangeAttrData change = new MOD.ChangeAttrData();
            change.RoleExAttr.Type = changeType; 
            
            change.RoleExAttr.Value = Delta;
            
            for (int i = 0; i < data.Targets.Count; i++)
            {
                BattleRole target = data.Targets[i];
                change.RoleExAttr.Type = changeType; 
                // The logged value is after minus before rather than Delta itself. Example: 10
                // before and 13 after logs 3.
                int preValue = target.Data.GetRoleExtraAttrValue(changeType);
                // Each target's change is awaited before its new value is read.
                await target.Data.ChangeAttr( true, change, "", true, true, data.Self);
                int targetValue = target.Data.GetRoleExtraAttrValue(changeType);

                if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null)
                {
                    BattleSkillEffectLogData log = new BattleSkillEffectLogData()
                    {
                        LogType = EBattleLogType.BattleSkill, EffectType = EBattleLogEffectType.ValueChange
                    };
                    BattleHelper.FightContent.LogRecorder.AddBattleSkillEffectLog(log, target, change.GetArrtNameData(), targetValue - preValue);
                }
            }
        }
    }
}
