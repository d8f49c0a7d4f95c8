using UnityEngine;
using System;
using System.Collections.Generic;
using Game.SkillData;

namespace MOD
{
    /// <summary>
    /// 是否Buff类型免疫数据
    /// </summary>
    [Serializable]
    public class ImmunBuffData
    {
        /// <summary>
        /// 是否开启免疫
        /// </summary>
        public bool IsOpen;

        /// <summary>
        /// Buff类型
        /// </summary>
        public EBuffType BuffType;

        /// <summary>
        /// Buff效果类型
        /// </summary>
        public EBuffEffectType BuffEffectType;

        /// <summary>
        /// Buff模板Id集合
        /// </summary>
        public List<int> BuffList;
    }
}
