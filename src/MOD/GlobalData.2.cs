using UnityEngine;
using System;
using System.Collections.Generic;

namespace MOD
{
    /// <summary>
    /// 全局数值数据  非Table
    /// </summary>
    [Serializable]
    public class GlobalData
    {
        /// <summary>
        /// 技能设定  显示在世界说明书上
        /// </summary>
        public List<GlobalSkillData> Skills;

        /// <summary>
        /// 角色设定  显示在世界说明书上
        /// </summary>
        public List<GlobalRoleAttrData> RoleAttrs;
    }
}
