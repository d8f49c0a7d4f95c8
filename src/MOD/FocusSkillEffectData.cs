using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = System.Object;

namespace MOD
{
    /// <summary>
    /// 关注技能数据
    /// </summary>
    [Serializable]
    public class FocusSkillEffectData
    {
        /// <summary>
        /// 一阶 描述
        /// </summary>
        public LocalizationCareerKeyData Loc;

        /// <summary>
        /// 一阶 可选技能选项
        /// </summary>
        public List<CareerBaseOption> BaseOpts;

        /// <summary>
        /// 二阶 描述
        /// </summary>
        public LocalizationCareerKeyData AdvanceLoc;

        /// <summary>
        /// 二阶 可选技能选项
        /// </summary>
        public List<CareerBaseOption> AdvanceOpts;
    }
}
