/*
 * Handles NyarlathotepAvatarSkillOption for a source that is a RoleModel. A present source buff
 * removes an FSM state, loses one count and runs the success options. A present target buff loses
 * one count independently of that.
 */
using System;
using System.Collections.Generic;
using Cysharp.Text;
using UnityEngine;

namespace Battle.CoreLogic
{
    public partial class BattleSkillEvent
    {
        [Serializable]
        public class NyarlathotepAvatarSkillOption : BattleSkillBaseOption
        {
            public int SourceBuffId;
            public int TargetBuffId;
            public List<BattleSkillBaseOption> SuccessOpts;
        }

        /// <summary>
        /// 奈亚拉托提普化身逻辑
        /// </summary>
        /// <param name="optionBase"></param>
        private void NyarlathotepAvatarSkillEvent(BattleSkillBaseOption optionBase)
        {
            var option = optionBase as NyarlathotepAvatarSkillOption;
            var sourceRole = _context.GetActor(ETargetType.Source);

            if (sourceRole is not RoleModel)
            {
                return;
            }

            var sourceBuff = _context.GetBuff(option.SourceBuffId);
            // The state is removed and the count dropped before SuccessOpts run under the option's
            // TargetType; a null or empty list runs nothing.
            if (sourceBuff != null)
            {
                (sourceRole as RoleModel)!.FsmComponent.FsmController.RemoveState(false, E_ButtleRole_State.NyarlathotepAvatarAnyTime);
                sourceBuff.RemoveBuffCount(1);
                if (option.SuccessOpts != null && option.SuccessOpts.Count > 0)
                {
                    _battleSkillOption(optionBase.TargetType, option.SuccessOpts);
                }
            }

            // This is checked apart from the source buff, so the target buff loses a count even
            // when the source buff is absent.
            var targetBuff = _context.GetBuff(option.TargetBuffId);
            if (targetBuff != null)
            {
                targetBuff.RemoveBuffCount(1);
            }
        }
    }
}
