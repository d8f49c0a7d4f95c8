/*
 * Plays a sprite or model animation on a target role and returns an int status. A context without
 * a model gives -1. With instanceIgnoreCheck set, the custom processor plays the animation and the
 * sum of its emitted values is returned. Otherwise an operation check call has to answer 2, after
 * which completeCallback runs and 1 is returned.
 */
using System;

namespace Battle.CoreLogic
{
    public partial class BattleSkillEvent
    {
        [Serializable]
        public class PlayRoleAnimationOption : BattleSkillBaseOption
        {
            //目标类型
            public ETargetType TargetType;
            //动画效果(SpriteAnimaion)
            public string SpriteAnim;
            //动画效果(ModelAnimaion)
            public string ModelAnim;
            /// 是否等待
            public bool IsWait;
        }

        public int PlayRoleAnimationEvent(BattleSkillBaseOption optionBase, bool instanceIgnoreCheck = false,
            Action completeCallback = null)
        {
            var option = optionBase as PlayRoleAnimationOption;
            // Forwards the PlayRoleAnimationOption fields unchanged; optionBase is expected to be
            // that type.
            return PlayRoleAnimationEvent(option.TargetType, option.SpriteAnim, option.ModelAnim, option.IsWait,
                instanceIgnoreCheck, completeCallback);
        }

        public int PlayRoleAnimationEvent(ETargetType targetType, string spriteAnim, string modelAnim,
            bool isWait, bool instanceIgnoreCheck = false, Action completeCallback = null)
        {
            // Both paths depend on the context model, so it is checked before either one runs.
            if (_context.Model == null)
            {
                return -1;
            }

            if (instanceIgnoreCheck)
            {
                var id = 0;
                // int.MinValue is passed as on the effect path; completeCallback goes to the
                // processor, and id holds only the values emitted before the method returns.
                _context.CustomBattleSkillProcessor
                    .ProcessPlayRoleAnimationEvent(targetType, spriteAnim, modelAnim, isWait, int.MinValue, completeCallback)
                    .Subscribe(ret => { id += ret; });

                return id;
            }

            // Uses the same packed role key as the effect call, which is the role id shifted left
            // 16 bits OR the model.
            int response = OperationExecConfig.InstanceCheckCall(EOperationValueIds.CustomBattleSkillProcessor,
                (_context.RoleClient.id << 16) | _context.RoleClient.model,
                EDataUpdateOperation.PlayRoleAnimationEvent, _context.Id,
                (int)targetType,
                spriteAnim,
                modelAnim,
                isWait,
                BattleEffectPlayGetter.GetTargetRoleId(_context.Source),
                BattleEffectPlayGetter.GetTargetRoleId(_context.Target),
                BattleEffectPlayGetter.GetTargetRoleModelType(_context.Source),
                BattleEffectPlayGetter.GetTargetRoleModelType(_context.Target),
                false);
            // A failed check returns -1 and never invokes completeCallback.
            if (response != 2)
            {
                return -1;
            }

            completeCallback?.Invoke();
            return 1;
        }
    }
}
