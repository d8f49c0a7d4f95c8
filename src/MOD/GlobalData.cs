/*
 * Holds the editor-configured global lists of role skill settings and role attribute settings,
 * saved through the MOD_ES3Data base.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    public class GlobalData : MOD_ES3Data
    {
        #region 角色技能配置
        
        [TabGroup("角色技能")]
        [LabelText("角色技能基本配置")]
        public List<GlobalSkillData> Skills = new List<GlobalSkillData>();
        #endregion

        #region 角色属性配置
        [TabGroup("角色属性")]
        [LabelText("角色属性基本配置")]
        public List<GlobalRoleAttrData> RoleAttrs = new List<GlobalRoleAttrData>();

        #endregion
    }
}
