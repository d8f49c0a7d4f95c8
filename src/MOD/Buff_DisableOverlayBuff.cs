/*
 * Blocks layer stacking for the listed buff ids on the target for as long as this buff lasts. The
 * list is registered in the role's overlay store under this buff's source key and is taken out by
 * the same key on removal.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Game;
using GamePlayEvent;
using Sirenix.OdinInspector;

namespace MOD
{
    /// <summary>
    /// 禁止buff层数叠加
    /// </summary>
    [LabelText("禁止buff层数叠加")]
    public class Buff_DisableOverlayBuff : BaseBuffOption
    {
        /// <summary>
        /// 禁止层数叠加的buff id集合
        /// </summary>
        [ValueDropdown("@MODHelper.EditorConfigBuffList")]
        [LabelText("buff 列表")]
        public List<int> Buffs = new List<int>();
        /// <summary>
        /// A null buff, target or role data, or a missing store, skips the registration without
        /// error.
        /// </summary>
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (buff != null && target != null && target.Data != null && target.Data.DisableOverlayBuffData != null)
            {
                // The configured list object is stored directly, keyed by the source key of this
                // buff.
                target.Data.DisableOverlayBuffData.Add(buff.SourceKey, Buffs);
            }

            await Task.CompletedTask;
        }

        public override async Task OnRemove(BuffData buff, BattleRole target)
        {
            if (buff != null && target != null && target.Data != null && target.Data.DisableOverlayBuffData != null)
            {
                // Removal by key leaves lists registered by other sources in place.
                target.Data.DisableOverlayBuffData.Remove(buff.SourceKey);
            }

            await Task.CompletedTask;
        }
    }
}
