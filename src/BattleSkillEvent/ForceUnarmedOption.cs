/*
 * Makes the current skill take effect through the weapon item Id by calling ForceUnarmed on the
 * skill data with the caster. Does nothing when there is no skill data.
 */
using UnityEngine;
using Game;
using Sirenix.OdinInspector;
using System.Threading.Tasks;

namespace BattleSkillEvent
{
    [LabelText("强制切换技能的生效武器")]
    [HelpLink("https://help.example/battle-skill-options#sC33G")]
    public class ForceUnarmedOption : BattleSkillBaseOption
    {
        [LabelText("武器id")]
        [ValueDropdown("@MODHelper.EditorConfigItemList")]
        public int Id;

        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            if(data != null && data.BattleSkillData != null)
            {
                data.BattleSkillData.ForceUnarmed(data.Self, this.Id);
            }
        }
    }
}
