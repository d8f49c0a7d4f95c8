/*
 * Timeline option that plays a death sequence by building three options in code and handing them,
 * in one list, to BattleHelper.TriggerOpts with the same element.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

namespace GamePlayEvent.TimeLine
{
    [LabelText("角色播放死亡灰烬特效")]
    public class PlayDeathFxOption : BaseOption
    {
        public TargetData Target_Role = new TargetData() { ShowType = TargetData.EShowType.Npc };

        #region ActionZone

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            List<BaseOption> list = new List<BaseOption>();
            
            // IsUnBlock is set, so this option does not wait out its three-second shader effect on
            // Target_Role, and the options after it can start while the effect runs.
            var shader = new PlayShaderFxOption()
            {
                Target_Role = Target_Role,
                Duartion = 3,
                FX = "Effect/FX/AshFX/AshFXParticle",
                IsNoBackDefaultAnim = true,
                Type = ERolePointType.Base,
                IsUnBlock = true
            };
            
            var delay = new DelayOption()
            {
                 Duration = 0.8f,
            };
            
            
            var animOption = new GamePlayEvent.NPC.PlayAnimtorOption()
            {
                Target_Role = Target_Role,
                AnimName = "Death"
            };
            
            // List order is shader effect, then a 0.8 second delay, then the Death animation on
            // the same target as the shader.
            list.Add(shader);
            list.Add(delay);
            list.Add(animOption);

            await BattleHelper.TriggerOpts(list, element);
            
        }

        #endregion
    }
}
