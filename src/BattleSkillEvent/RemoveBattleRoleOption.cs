/*
 * Replaces the first current-dice target with a summoned character. The target is removed first,
 * the key reported by that removal is passed to the summon, and the summon gets the configured
 * effect.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;
using UnityEngine;
using Object = UnityEngine.Object;

namespace BattleSkillEvent
{
    [LabelText("碾压删除角色特效(非通用效果)")]
    public class RemoveBattleRoleOption : BattleSkillBaseOption
    {
        [ValueDropdown("@MODHelper.EditorConfigCharacterList")]
        [LabelText("召唤物id")]
        public int CharacterId;

        [LabelText("持续时间")]
        public float Duration;

        [LabelText("特效")]
        public PrefabResoureReference FxReference = new PrefabResoureReference()
        {
            ReferenceType = EPrefabReferenceType.Effect
        };
        
        [LabelText("挂载位置")]
        public ERolePointType PointType;
        
        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
          string coverRoleKey = ($"");
          // Only targets[0] is used and any further targets are ignored. An empty list ends Run
          // without change.
          List <BattleRole> targets = GetTargets(data, ETargetType.CurDiceTarget, param);
          if (targets.Count > 0)
          {
              // Must run before AddSummonRole, since coverRoleKey is assigned only by this call's
              // callback.
              await BattleHelper.FightContent.RemoveBattleRole(targets[0],o => coverRoleKey = o );
              await BattleHelper.FightContent.AddSummonRole(data.Self, CharacterId, false, false, coverRoleKey,
                  targets[0], AddFxToRole);
          }           
        }
        
        /// <summary>
        /// 为角色添加特效
        /// </summary>
        public async void AddFxToRole(BattleRole self)
        {
            // Passed to AddSummonRole as a callback. It plays FxReference on the given role for
            // Duration at PointType, and because it is async void, the summon call cannot wait for
            // it.
            await self.Model.PlayFx(FxReference, Duration, PointType);
        }
    }
}
