/*
 * Disables the configured buffs on the chosen targets by registering this buff's element list
 * under its source key in each role's disabled-buff data. When a listed buff is already on the
 * role, its disable effect runs and a BuffChange event is raised. Removal takes the entry away and
 * re-enables only those buffs that no longer report being disabled. With IsRemove set, OnAction
 * performs that removal instead of adding.
 */
using Game;
using GamePlayEvent;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

namespace MOD
{
    /// <summary>
    /// 令buff失效
    /// </summary>
    [LabelText("令buff失效")]
    public class Buff_DisableBuffOption : BaseBuffOption
    {
        /// <summary>
        /// 目标类型
        /// </summary>
        [LabelText("目标类型")]
        public EBuffOptionTargetType TargetType;

        /// <summary>
        /// 失效buff配置 
        /// </summary>
        [LabelText("失效buff配置")]
        public List<DisableBuffElementData> Datas = new List<DisableBuffElementData>();

        /// <summary>
        /// 目标类型额外配置 
        /// </summary>
        [LabelText("目标类型额外配置")]
        public BuffTargetAdditionalData TargetAddData = new BuffTargetAdditionalData();

        /// <summary>
        /// 是否移除
        /// </summary>
        [LabelText("是否移除")]
        public bool IsRemove;

        /// <summary>
        /// IsRemove lets this option lift a disable from inside another effect list, using the same
        /// source key.
        /// </summary>
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (IsRemove)
            {
                await OnRemove(buff,target);
                return;
            }

            // Roles with no data or no disabled-buff store are skipped silently.
            var targets = GetTargets(buff, target, TargetType, TargetAddData);
            for (int i = 0; i < targets.Count; i++)
            {
                var role = targets[i];
                if (role != null && role.Data != null && role.Data.DisableBuffsData != null)
                {
                    // The entry is keyed by this buff's source key, so removal takes out only what
                    // this source added.
                    role.Data.DisableBuffsData.Add(buff.SourceKey, Datas);

                    for (int elementCounter = 0; elementCounter < Datas.Count; ++elementCounter)
                    {
                        var element = Datas[elementCounter];
                        //配置中存在buff 存在buff则先触发sameBuff的失效效果
                        BuffData sameBuff = BuffHelper.GetBuff(role, element.Id);
                        if (sameBuff != null)
                        {
                            // Buffs that are not on the role yet get no effect now; the registered
                            // entry is what covers them later.
                            await sameBuff.TriggerBuffDisableEffect();

                            await Singleton<GameEventManager>.Instance.TriggerEvent<EGameEvent_Role>
                                (EGameEvent_Role.BuffChange, role, false, sameBuff.Id, false, sameBuff.CurLayer);
                        }
                    }
                }
            }
           
        }

        /// <summary>
        /// Recomputes the targets and, for each one, undoes this source's disable entry.
        /// </summary>
        public override async Task OnRemove(BuffData buff, BattleRole target)
        {
            var targets = GetTargets(buff, target, TargetType, TargetAddData);
            for (int i = 0; i < targets.Count; i++)
            {
                var role = targets[i];
                if (role != null && role.Data != null && role.Data.DisableBuffsData != null)
                {
                    // Buffs still flagged as disabled are collected before the entry is removed;
                    // these are the only ones that can need re-enabling.
                    List<BuffData> disableBuffs = new List<BuffData>();
                    
                    for (int elementCounter = 0; elementCounter < Datas.Count; ++elementCounter)
                    {
                        var element = Datas[elementCounter];
                        //配置中存在buff 存在buff则先触发sameBuff的生效效果
                        BuffData sameBuff = BuffHelper.GetBuff(role, element.Id);
                        if (sameBuff != null && sameBuff.DisableBuff)
                        {
                            disableBuffs.Add(sameBuff);
                        }
                    }

                    // After the entry is gone, a buff disabled by some other source still reports
                    // DisableBuff.
                    role.Data.DisableBuffsData.Remove(buff.SourceKey);
                    //重新使buff有效
                    for(int j = 0; j < disableBuffs.Count; j++)
                    {
                        // A buff still disabled here gets no enable effect and no event, so
                        // another source's disable remains in force.
                        if (!disableBuffs[j].DisableBuff)
                        {
                            await disableBuffs[j].TriggerBuffEnableEffect();
                            await Singleton<GameEventManager>.Instance.TriggerEvent<EGameEvent_Role>
                      (EGameEvent_Role.BuffChange, role, true, disableBuffs[j].Id, false, disableBuffs[j].CurLayer);
                        }
                    }
                }
            }
            await Task.CompletedTask;

        }

    }
}
