using UnityEngine;
using System;
using System.Collections.Generic;
using Game.SkillData;

namespace MOD
{
    /// <summary>
    /// 伤害免疫数据
    /// </summary>
    [Serializable]
    public class ImmunDamageData
    {
        /// <summary>
        /// 是否开启免疫
        /// </summary>
        public bool IsOpen;

        /// <summary>
        /// 是否免疫最大伤害
        /// </summary>
        public bool ImmuMaxDamage;

        /// <summary>
        /// 是否免疫坠落
        /// </summary>
        public bool ImmuFall;

        /// <summary>
        /// 是否限制范围
        /// </summary>
        public bool IsRangeLimit;

        /// <summary>
        /// 范围最大值
        /// </summary>
        public int MaxRangeValue;

        /// <summary>
        /// 范围结果
        /// </summary>
        public int RangeResult;

        /// <summary>
        /// 是否只免疫敌方伤害
        /// </summary>
        public bool OnlyImmuEnemyDamage;

        /// <summary>
        /// 伤害类型集合
        /// </summary>
        public List<EDamageType> DamageTypeList;

        /// <summary>
        /// 伤害减免集合
        /// </summary>
        public List<DamageReductionData> ReductionList;

        /// <summary>
        /// 角色伤害减免集合
        /// </summary>
        public List<RoleReductionData> RoleReductionList;
    }

    /// <summary>
    /// 伤害减免坐标限制
    /// </summary>
    [Serializable]
    public class DamageReductionData
    {
        /// <summary>
        /// Start of a reduction span; no ordering against EndValue is enforced here.
        /// </summary>
        public float BgnValue;
        /// <summary>
        /// End of the reduction span.
        /// </summary>
        public float EndValue;
        /// <summary>
        /// Reduction amount applied within the span, stored as a whole number.
        /// </summary>
        public int Value;
    }
}
