/*
 * Plays either a common effect chosen by id or a configured EffectShowData, and returns an int
 * status. An invalid configuration returns -1. With instanceIgnoreCheck set, the effect is queued
 * or handed straight to the custom processor. Otherwise an operation check call is made, and only
 * a response of 2 counts as success, which returns 1. completeCallback runs on the common-effect
 * path and after a successful check; otherwise it is handed to the processor.
 */
using System;
using MOD;
using UnityEngine;

namespace Battle.CoreLogic
{
    public partial class BattleSkillEvent
    {
        [Serializable]
        public class PlayEffectShowOption : BattleSkillBaseOption
        {
            //目标类型
            public ETargetType TargetType;
            //是否使用常用特效
            public bool UseCommonEffect;
            //常用特效id
            public int CommonEffectId;
            //播放特效
            public EffectShowData EffectShow;
            //阻断flag
            public bool IsUnBlock;
        }

        public int PlayEffectShowEvent(BattleSkillBaseOption optionBase, bool instanceIgnoreCheck = false,
            Action completeCallback = null)
        {
            var option = optionBase as PlayEffectShowOption;

            // Unpacks a PlayEffectShowOption into the overload below; optionBase is expected to be
            // that type.
            return PlayEffectShowEvent(option!.TargetType, option.UseCommonEffect, option.CommonEffectId, option.EffectShow, option.IsUnBlock,
                instanceIgnoreCheck, completeCallback);
        }

        public int PlayEffectShowEvent(ETargetType targetType, bool UseCommonEffect, int CommonEffectId,
            EffectShowData EffectShow, bool isUnBlock = false, bool instanceIgnoreCheck = false, Action completeCallback = null)
        {
            // A common effect needs a positive id; e.g. UseCommonEffect with CommonEffectId 0
            // returns -1 before anything is pushed or called.
            if (UseCommonEffect && CommonEffectId <= 0)
            {
                return -1;
            }

            // A custom effect whose type is None has nothing to show and also returns -1.
            if (!UseCommonEffect && EffectShow.type == EffectShowType.None)
            {
                return -1;
            }

            if (instanceIgnoreCheck)
            {
                var id = 0;

                if (UseCommonEffect)
                {
                    // A common effect is only queued late and returns 0 at once, after invoking
                    // completeCallback.
                    _context.Proxy.PushSkillEventLate(new MessagePlayEffectSkillEvent
                    {
                        Id = CommonEffectId,
                        IsUnBlock = isUnBlock
                    });
                    completeCallback?.Invoke();
                    return 0;
                }

                // Passes int.MinValue and adds each value the processor emits to id; only values
                // emitted before the return below reach the result.
                _context.CustomBattleSkillProcessor.ProcessPlayEventShow(
                    targetType, EffectShow, isUnBlock, int.MinValue, completeCallback).Subscribe(ret => { id += ret; });

                return id;
            }

            // The second argument packs the role id into the upper 16 bits and the model into the
            // lower ones; e.g. id 3 and model 5 give 196608 | 5 = 196613.
            int response = OperationExecConfig.InstanceCheckCall(EOperationValueIds.CustomBattleSkillProcessor,
                (_context.RoleClient.id << 16) | _context.RoleClient.model,
                EDataUpdateOperation.PlayEffectShowEvent1, _context.Id,
                (int)targetType,
                UseCommonEffect,
                CommonEffectId,
                (int)EffectShow.type, EffectShow.resource.id,
                EffectShow.vector.ethreeType,
                isUnBlock,
                BattleEffectPlayGetter.GetTargetRoleId(_context.Source),
                BattleEffectPlayGetter.GetTargetRoleId(_context.Target),
                BattleEffectPlayGetter.GetTargetRoleModelType(_context.Source),
                BattleEffectPlayGetter.GetTargetRoleModelType(_context.Target),
                false,
                Vector3.zero);
            // Any response other than 2 returns -1 and skips completeCallback.
            if (response != 2)
            {
                return -1;
            }

            completeCallback?.Invoke();

            return 1;
        }
    }
}
