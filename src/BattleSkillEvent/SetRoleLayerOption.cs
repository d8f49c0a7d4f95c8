/*
 * Sets the sorting order of the caster's sprite renderer to Layer, so Unity draws it above
 * renderers with lower orders in the same sorting layer.
 */
using UnityEngine;
using Game;
using Sirenix.OdinInspector;
using System.Threading.Tasks;

namespace BattleSkillEvent
{
    [LabelText("修改人物模型层级")]
    [HelpLink("https://help.example/battle-skill-options#R4ZdC")]
    public class SetRoleLayerOption : BattleSkillBaseOption
    {
        [LabelText("层级")]
        public int Layer;
        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        { 
            data.Self.Model.SpriteRender.sortingOrder = this.Layer;
        }
    }
}
