/*
 * Random event effect that changes buffs on the target. ChangeType picks the operation, and
 * BuffChangeType selects which one of BuffId, BuffType or BuffEffectType names the buffs; the
 * inspector shows only the chosen field. IgnoreCannotAdd is shown only when adding by type.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    /// <summary>
    /// 随机事件效果 - buff改变
    /// </summary>
    [Serializable]
    public class BattleRandomEvent_BuffChangeOption : BattleRandomEventBaseOption
    {
        /// <summary>
        /// buff添加 移除 计数添加 计数设置
        /// </summary>
        [LabelText("buff改变类型")]
        public EAddChangeMode ChangeType = EAddChangeMode.Add;

        /// <summary>
        /// Selects the buff filter; for example, EqualToType shows BuffType and, when ChangeType is
        /// Add, IgnoreCannotAdd, while BuffId and BuffEffectType are hidden but keep their values.
        /// </summary>
        [LabelText("buff改变方式")]
        public EBuffChangeType BuffChangeType = EBuffChangeType.EqualToId;

        /// <summary>
        /// 加入特定的一个Id
        /// </summary>
        [LabelText("buffId")]
        [ShowIf("@BuffChangeType == EBuffChangeType.EqualToId")]
        public int BuffId = 0;

        /// <summary>
        /// 加入所有某个类型的Buff
        /// </summary>
        [LabelText("buff类型")]
        [ShowIf("@BuffChangeType == EBuffChangeType.EqualToType")]
        public EBuffType BuffType = EBuffType.None;

        /// <summary>
        /// 加入所有某个效果类型的Buff
        /// </summary>
        [LabelText("buff效果类型")]
        [ShowIf("@BuffChangeType == EBuffChangeType.EqualToEffectType")]
        public EBuffEffectType BuffEffectType = EBuffEffectType.None;

        /// <summary>
        /// 按类型添加Buff时，是否忽略无法添加的Buff
        /// </summary>
        [LabelText("忽略无法添加")]
        [ShowIf("@ChangeType == EAddChangeMode.Add && BuffChangeType == EBuffChangeType.EqualToType")]
        public bool IgnoreCannotAdd = false;

        /// <summary>
        /// buff改变方式
        /// </summary>
        public enum EBuffChangeType
        {
            /// <summary>
            /// The ShowIf expressions above compare against these members as text, so renaming a
            /// member means updating those strings by hand.
            /// </summary>
            [LabelText("指定Id")]
            EqualToId = 0,
            [LabelText("指定类型")]
            EqualToType = 1,
            [LabelText("指定效果类型")]
            EqualToEffectType = 2,
        }
        
    }
}
