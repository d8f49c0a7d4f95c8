using UnityEngine;
using System.Collections.Generic;
using System;

namespace MOD
{
    /// <summary>
    /// 帮助系统数据
    /// </summary>
    [Serializable]
    public class HelpSystemData
    {
        /// <summary>
        /// 标题SubId
        /// </summary>
        public int Id;

        /// <summary>
        /// 标题
        /// </summary>
        public LocalizationHelpSystemKeyData Title;

        /// <summary>
        /// 子数据集合
        /// </summary>
        public List<HelpSystemSubData> SubDatas;

        /// <summary>
        /// 打开配置表的Key
        /// </summary>
        public string EditorSheetKey;
    }

    /// <summary>
    /// 帮助系统数据
    /// </summary>
    [Serializable]
    public class HelpSystemSubData
    {
        /// <summary>
        /// 中文版图片路径
        /// </summary>
        public string IconPath_CN;

        /// <summary>
        /// 英文图片路径
        /// </summary>
        public string IconPath_EN;

        /// <summary>
        /// 描述
        /// </summary>
        public LocalizationHelpSystemKeyData Des;

        /// <summary>
        /// 图片是否可用
        /// </summary>
        public bool IsPicAvailable;
    }
}
