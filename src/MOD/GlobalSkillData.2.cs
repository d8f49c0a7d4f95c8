using UnityEngine;
using System;

namespace MOD
{
    /// <summary>
    /// 技能设定数据
    /// </summary>
    [Serializable]
    public class GlobalSkillData
    {
        /// <summary>
        /// 图标路径
        /// </summary>
        public string IconPath;

        /// <summary>
        /// 配套图标路径引用
        /// </summary>
        public TextureResourceReference IconPathReference;

        /// <summary>
        /// 名称多语言Key
        /// </summary>
        public LocalizationBaseRuleDataKeyData Name;

        /// <summary>
        /// 描述多语言Key
        /// </summary>
        public LocalizationBaseRuleDataKeyData Des;

        /// <summary>
        /// Identifies this skill setting; it is serialized between the localization keys and the
        /// owner enum.
        /// </summary>
        public int Id;

        /// <summary>
        /// 从属于谁
        /// </summary>
        public EIdBelongsTo EIdBelongsTo;
    }
}
