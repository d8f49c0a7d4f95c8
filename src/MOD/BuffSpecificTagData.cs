/*
 * Data type derived from MOD_ES3Data that holds a Not flag and a list of role tags.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;

namespace MOD
{
    /// <summary>
    /// 特定标签的目标
    /// </summary>
    public class BuffSpecificTagData : MOD_ES3Data
    {
        [LabelText("取反")]public bool Not;
        [LabelText("角色tag")]public List<ERoleTag> Tags = new List<ERoleTag>();
    }
}
