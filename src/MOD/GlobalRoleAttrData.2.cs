using UnityEngine;
using System;

namespace MOD
{
    /// <summary>
    /// 角色设定数据
    /// </summary>
    [Serializable]
    public class GlobalRoleAttrData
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
        /// 额外描述
        /// </summary>
        public LocalizationBaseRuleDataKeyData ExtraDes;

        /// <summary>
        /// Identifies this role setting; it is serialized last, after the localization keys.
        /// </summary>
        public int Id;
    }
}
